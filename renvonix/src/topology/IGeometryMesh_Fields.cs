/*
 * Autosurface progress codes 0 to 2, and the default mesh unit taken from the engineering METERS
 * constant.
 */
namespace com.renvonix.topology
{
	public struct IGeometryMesh_Fields
	{
		public static readonly int AUTOSURFACE_INCOMPLETE = 0;
		public static readonly int AUTOSURFACE_IN_PROGRESS = 1;
		public static readonly int AUTOSURFACE_COMPLETE = 2;
		
		public static readonly int DEFAULT_MESH_UNITS = com.renvonix.engineering.IRenvonixUnitsConstants.METERS;
	}
}
