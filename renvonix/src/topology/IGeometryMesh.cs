/*
 * Declares a remotable triangle mesh with its extents, closure, units, triangle count and native
 * handle, plus state and time-stamp tracking.
 */
namespace com.renvonix.topology
{
	using com.objectspace.jgl;
	using com.renvonix.geometry;
	using com.renvonix.net;
	using com.renvonix.utils;

	public interface IGeometryMesh : com.renvonix.net.IRemote, IGeometryXYZ, com.renvonix.utils.IAdapter
	{
		//ACTIVE ,IN_ACTIVE, SUSPENDED, NOT_EVALUATED, PICKED_COUNT
		int AutosurfaceStatus {get;}
		void checkIntegrity();
		/// <summary>
		/// Returns an int and passes the boundary face indices back as an out Array.
		/// </summary>
		int getBoundaryFaceIndices(out Array faceIndices);
		ExtentXYZ getExtents();
		ExtentXYZ getExtents(int modelUnits);
		int getStateID();

		/// <summary>
		/// The only settable member here; every other property is read-only.
		/// </summary>
		int ImportUnits {set;get;}

		bool IsClosed {get;}
		int MeshUnits {get;}
		string PersistentID {get;}

		string rememberAutograph();

		void resetTimeStamp();
		void ShowAutosurfaceProgress(IBusyBodyContextObject key);
		System.IntPtr SourceHandle {get;}
		int TimeStamp {get;}

		void Transform(TransformXYZ transform);
		long TriangleCount {get;}
	}
}
