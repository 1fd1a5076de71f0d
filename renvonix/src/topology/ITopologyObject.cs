/*
 * Declares the shared contract for remotely accessible topology entities: owning body, autograph
 * strings, identifiers, extents, timestamps, section flag, checks and distance queries.
 */
using System;

namespace com.renvonix.topology
{
	/// <summary>
	/// Summary description for ITopologyObject.
	/// </summary>
	public interface ITopologyObject : com.renvonix.net.IRemote	
	{
		ISolidBody OwningBody {get;}

		string Autograph {get;}

		string FullAutograph {get;}

		string AutographAttributes_TopologyAutographSet {get;}

		string Full_AutographAttributes_TopologyAutographSet {get;}

		string PersistantAttributes {get;set;}

		int PersistentID {get;}

		com.renvonix.geometry.ExtentXYZ Extents {get;}

		int SubStateID {get;}

		int TimeStamp {get;}

		bool IsSectioned {get; set;}
		
		void checkIntegrity();

		int getStateID();

		/// <summary>
		/// Each entity is paired with its own transform, with pos1 going with this object and pos2
		/// with entity2.
		/// </summary>
		double getDistance(com.renvonix.geometry.TransformXYZ transform1, ITopologyObject entity2, com.renvonix.geometry.TransformXYZ transform2, com.renvonix.geometry.PointXYZ[] pos1, com.renvonix.geometry.PointXYZ[] pos2);

		void resetTimeStamp();

		string rememberAutograph();

		string rememberAutograph(ISolidBody rememberInBody);

		void check(int checkLevel, com.objectspace.jgl.Sequence badTopologyObjects, CheckTopologyDescription checkTopologyDescription);

		bool belongsToSurface();

		/// <summary>
		/// ISolidBody redeclares an IntPtr SourceHandle, so one public property in a solid body
		/// class satisfies both interfaces.
		/// </summary>
		IntPtr SourceHandle { get; }
	}
} // eof
