using com.renvonix.net;
using com.renvonix.topology;
using com.renvonix.geometry;
using com.objectspace.jgl;
using com.renvonix.engineering;

namespace com.renvonix.drawing
{
	/// <summary>
	/// An interface that encapsulates an edge in a drawing view. Unlike the original 3d edge on a body all 2d edges contain multiple segments.
	/// </summary>
	public interface IProjectedEdge : IProjectedObject, IRemote
	{
		/// <summary>
		/// Gets the corresponding 3D edge.
		/// </summary>
		IEdge Edge { get; }

		/// <summary>
		/// Gets the corresponding 3D face.
		/// </summary>
		IFace Face { get; }

		/// <summary>
		/// Gets the index of the edge that this instance of an edge is associated with.
		/// </summary>
		int IdentifierIndex { get; }

		/// <summary>
		/// Returns the collection of segments that form this edge.
		/// </summary>
		Sequence Segments { get; }

		/// <summary>
		/// Returns the 3D start point of this edge.
		/// </summary>
		PointXYZ StartPoint { get; }

		/// <summary>
		/// Returns the 3D end point of this edge.
		/// </summary>
		PointXYZ EndPoint { get; }

		/// <summary>
		/// A very important field, This field marks that edge to be a silhouette edge.
		/// This is different from attribute, as any edge can be marked as silhouette
		/// irrespective of the attribute of the edge.
		/// </summary>
		bool Silhouette { get; }

		/// <summary>
		/// If the edge is a tangent edge.
		/// </summary>
		bool Tangent { get; }

		/// <summary>
		/// for debugging.
		/// </summary>
		void debugDump(string prefix);

		/// <summary>
		/// Returns the topology index of this edge.
		/// </summary>
		int TopologyIndex { get; }
	}
}
