/*
 * Describes a face operation driven by a single offset parameter.
 */
using com.renvonix.parametrics;

namespace com.renvonix.design
{
	public interface IOffsetFaceOperation:ITopologyOperation
	{
		IDoubleParameter Offset
		{
			get;
		}
	}
}
