/*
 * 3D circle figure whose circle is settable, with queries for axis, centre and radius. It keeps
 * two dependent lists, plane holders and radius holders, and its remove methods return void.
 */
namespace com.renvonix.constraint{
	public interface IReferenceCircleXYZ:IReferenceFigureXYZ{
		geometry.CircularFigureXYZ Circle{set;get;}
		geometry.VectorXYZ CircleAxis{get;}
		geometry.PointXYZ CircleCenter{get;}
		double getCircleRadius();
		void addDependentPlaneHolder(geometry.IPlaneHolderXYZ planeHolder);
		void addDependentRadiusHolder(geometry.IDoubleValueHolder radiusHolder);
		void removeDependentPlaneHolder(geometry.IPlaneHolderXYZ planeHolder);
		void removeDependentRadiusHolder(geometry.IDoubleValueHolder radiusHolder);
	} // IReferenceCircleXYZ
} // com.renvonix.constraint
