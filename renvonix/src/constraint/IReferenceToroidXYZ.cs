/*
 * 3D toroid figure exposing its toroid geometry.
 */
namespace com.renvonix.constraint{
	public interface IReferenceToroidXYZ:IReferenceFigureXYZ{
		geometry.ToroidXYZ Toroid{get;}
	} // IReferenceToroidXYZ
} // com.renvonix.constraint
