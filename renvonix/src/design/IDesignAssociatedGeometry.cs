/*
 * Contract for design geometry driven by a settable geometry producer, exposing its constraint
 * reference set.
 */
namespace com.renvonix.design
{
	public interface IDesignAssociatedGeometry
	{
		IGeometryProducer GeometryProducer
		{
			get;
			set;
		}
		
		bool SourceGeometryAvailable
		{
			get;
		}
		com.renvonix.constraint.IReferenceSetXYZ ReferenceSet
		{
			get;
		}
		bool Constrainable
		{
			get;
		}
	}
}
