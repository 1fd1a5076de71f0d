/*
 * Declares a remote edge that also exposes two adjacent edges, a silhouette face and an integer
 * index.
 */
namespace com.renvonix.topology
{
	/// <summary>
	/// Summary description for ISilhouetteEdge.
	/// </summary>
	public interface ISilhouetteEdge : IEdge, ITopologyObject, com.renvonix.net.IRemote
	{
		IEdge PrimaryAdjacentEdge { get; }

		IEdge SecondaryAdjacentEdge { get; }

		IFace SilhouetteFace { get; }

		int IdentifierIndex { get; }
	}
}
