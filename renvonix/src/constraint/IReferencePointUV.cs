/*
 * 2D point figure with dependent points, and a distance measured to another reference point or to
 * a raw point.
 */
namespace com.renvonix.constraint{
	public interface IReferencePointUV:IReferenceFigureUV{
		objectspace.jgl.Sequence DependentPoints{
			get;
		}
		geometry.PointUV Point{get;}
		double distance(IReferencePointUV point);
		double distance(geometry.PointUV point);
	} // IReferencePointUV
} // com.renvonix.constraint
