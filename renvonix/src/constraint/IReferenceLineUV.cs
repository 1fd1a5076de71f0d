/*
 * Read-only 2D line figure exposing its direction, base point and line value.
 */
namespace com.renvonix.constraint{
	public interface IReferenceLineUV:IReferenceFigureUV{
		geometry.VectorUV Direction{
			get;
		}
		geometry.PointUV BasePoint{
			get;
		}
		geometry.LineUV Line{get;}
	} // IReferenceLineUV
} // com.renvonix.constraint
