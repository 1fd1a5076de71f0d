/*
 * Read-only 2D axis figure exposing its direction, origin, combined axis value and dependent axes.
 */
namespace com.renvonix.constraint{
	public interface IReferenceAxisUV: IReferenceFigureUV{
		objectspace.jgl.Sequence	DependentAxes{
			get;
		}
		geometry.VectorUV			Direction{
			get;
		}
		geometry.PointUV			Origin{
			get;
		}
		geometry.AxisUV				Axis{
			get;
		}
	} // IReferenceAxisUV
} // com.renvonix.constraint
