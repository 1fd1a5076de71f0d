/*
 * 3D cone figure exposing its cone geometry.
 */
namespace com.renvonix.constraint{
	public interface IReferenceConeXYZ:IReferenceFigureXYZ{
		geometry.ConeXYZ Cone{get;}
	} // IReferenceConeXYZ
} // com.renvonix.constraint
