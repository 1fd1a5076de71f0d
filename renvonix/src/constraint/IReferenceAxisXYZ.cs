/*
 * 3D axis figure that can be reset and copied under a transform. It also keeps a list of dependent
 * axis holders, and removing one returns a bool.
 */
namespace com.renvonix.constraint{
	public interface IReferenceAxisXYZ:
		IReferenceFigureXYZ,
		geometry.IRemoteAxisProducerXYZ{
		geometry.VectorXYZ	Direction{get;}
		geometry.PointXYZ		Origin{get;}
		void setAxis(geometry.AxisXYZ axis);
		void addDependentAxis(geometry.IAxisHolderXYZ dependentHolder);
		IReferenceAxisXYZ copyTransform(geometry.TransformXYZ transform);
		bool removeDependentAxis(geometry.IAxisHolderXYZ dependentHolder);
	} // IReferenceAxisXYZ
} // com.renvonix.constraint
