/*
 * Declares a remote vertex that also produces points, lists its edges and faces, and exposes
 * adjacent directions.
 */
namespace com.renvonix.topology
{
	/// <summary>
	/// Summary description for IVertex.
	/// </summary>
	public interface IVertex : ITopologyObject, com.renvonix.net.IRemote, com.renvonix.geometry.IRemotePointProducerXYZ, IEdgeSource, IFaceSource
	{
		com.renvonix.geometry.PointXYZ LatestPoint {get;}

		com.renvonix.geometry.VectorXYZ[] AdjactiveDirections {get;}
	}
}
