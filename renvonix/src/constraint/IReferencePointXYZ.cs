/*
 * 3D point figure with a settable point and dependent point holders; removing a holder returns a
 * bool.
 */
namespace com.renvonix.constraint{
	public interface IReferencePointXYZ:IReferenceFigureXYZ{
		geometry.PointXYZ Point{get;set;}
		void addDependentPoint(geometry.IPointHolderXYZ point);
		bool removeDependentPoint(geometry.IPointHolderXYZ point);
	} // IReferencePointXYZ
} // com.renvonix.constraint
