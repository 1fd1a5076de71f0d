/*
 * Describes a sketch axis producer based on one reference point.
 */
using com.renvonix.net;
using com.renvonix.constraint;

namespace com.renvonix.design
{
	public interface IPointNormalSketchAxisProducer:ISketchGeometryProducer,IRemote
	{
		IReferencePointUV ReferencePoint
		{
			get;
		}
	}
}
