/*
 * Describes a sketch point producer based on one reference point.
 */
using com.renvonix.net;
using com.renvonix.constraint;

namespace com.renvonix.design
{
	public interface IPointSketchPointProducer:ISketchGeometryProducer,IRemote
	{
		IReferencePointUV ReferencePoint{get;}
	}
}
