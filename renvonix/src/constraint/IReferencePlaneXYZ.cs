/*
 * 3D plane figure that can be reset. It keeps two dependent lists, normal-axis holders and plane
 * holders, each with an add and remove pair, and its remove methods return void.
 */
namespace com.renvonix.constraint{
	public interface IReferencePlaneXYZ:IReferenceFigureXYZ,geometry.IRemotePlaneProducerXYZ{
		geometry.VectorXYZ			Normal{get;}
		geometry.PointXYZ				Origin{get;}
		void setPlane(geometry.PlaneXYZ plane);
		void addDependentNormalAxisHolder(geometry.IAxisHolderXYZ normalHolder);
		void addDependentPlaneHolder(geometry.IPlaneHolderXYZ planeHolder);
		void removeDependentNormalAxisHolder(geometry.IAxisHolderXYZ normalHolder);
		void removeDependentPlaneHolder(geometry.IPlaneHolderXYZ planeHolder);
	} // IReferencePlaneXYZ
} // com.renvonix.constraint
