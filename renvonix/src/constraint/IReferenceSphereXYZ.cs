/*
 * 3D sphere figure exposing its sphere geometry.
 */
namespace com.renvonix.constraint{
	public interface IReferenceSphereXYZ:IReferenceFigureXYZ{
		geometry.SphereXYZ Sphere{get;}
	} // IReferenceSphereXYZ
} // com.renvonix.constraint
