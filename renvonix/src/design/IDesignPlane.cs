/*
 * Declares a design plane that is both a remote plane producer and reference geometry, giving its
 * UV extents and plane either by default or for a chosen configuration.
 */
namespace com.renvonix.design
{

	using com.renvonix.geometry;
	using com.renvonix.net;

	

	////////////////////////////////////////////////////////////////////////////////////////////////
	// Interface IDesignPlane:
	//
	public interface IDesignPlane : IRemotePlaneProducerXYZ, IDesignReferenceGeometry
	{
		////////////////////////////////////////////////////////////////////////////////////////////////
		//property:
		//	Extents:
		//
		ExtentUV Extents { get; }
		/// <summary>
		/// Configuration-specific counterpart of the Extents property; the int? parameter lets
		/// callers pass null.
		/// </summary>
		ExtentUV getExtents(int? configurationID);

		PlaneXYZ getPlane(int? configurationID);
	}


}
