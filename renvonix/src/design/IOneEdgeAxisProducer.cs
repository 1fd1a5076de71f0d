/*
 * Describes a geometry producer whose axis comes from a directed axis generator.
 */
using com.renvonix.net;

namespace com.renvonix.design
{
	public interface IOneEdgeAxisProducer:IGeometryProducer,IRemote
	{
		IDirectedAxisXYZGenerator AxisGenerator
		{
			get;
		}
	}
}
