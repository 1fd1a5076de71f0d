/*
 * 2D ellipse figure exposing its ellipse geometry.
 */
namespace com.renvonix.constraint{
	public interface IReferenceEllipseUV:IReferenceFigureUV{
		geometry.EllipseUV Ellipse{get;}
	} // IReferenceEllipseUV
} // com.renvonix.constraint
