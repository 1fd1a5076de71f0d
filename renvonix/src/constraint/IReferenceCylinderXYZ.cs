/*
 * 3D cylinder figure exposing its cylinder geometry.
 */
namespace com.renvonix.constraint{
	public interface IReferenceCylinderXYZ:IReferenceFigureXYZ{
		geometry.CylinderXYZ Cylinder{get;}
	} // IReferenceCylinderXYZ
} // com.renvonix.constraint
