/*
 * Describes a sketch axis producer built from one block primitive and an offset distance.
 */
using com.renvonix.engineering;
using com.renvonix.net;

namespace com.renvonix.design
{
	public interface IOneLineSketchAxisProducer:ISketchGeometryProducer,IRemote
	{
		IBlockPrimitive Primitive
		{
			get;
		}

		double OffsetDistance
		{
			get;
		}
	}
}
