/*
 * Read-only 2D circle figure exposing its centre, radius, circle value and dependent values.
 */
namespace com.renvonix.constraint{
	public interface IReferenceCircleUV:IReferenceFigureUV{
		objectspace.jgl.Sequence DependentValues{
			get;
		}
		geometry.PointUV Center{get;}
		geometry.CircleUV Circle{get;}
		double Radius{get;}
	} // IReferenceCircleUV
} // com.renvonix.constraint
