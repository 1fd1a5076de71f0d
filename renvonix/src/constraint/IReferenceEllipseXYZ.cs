/*
 * 3D ellipse figure with get and set methods; the setter takes the broader elliptical figure type.
 * Dependent elliptical figures can be added or removed, and removal returns a bool.
 */
namespace com.renvonix.constraint{
	public interface IReferenceEllipseXYZ: IReferenceFigureXYZ{
		geometry.EllipseXYZ getEllipse();
		void setEllipse(geometry.EllipticalFigureXYZ targetEllipticalFigure);
		void addDependentEllipticalFigure(geometry.EllipticalFigureXYZ ellipticalFigure);
		bool removeDependentEllipticalFigure(geometry.EllipticalFigureXYZ ellipticalFigure);
	} // IReferenceEllipseXYZ
} // com.renvonix.constraint
