using com.renvonix.geometry;
using com.renvonix.engineering;
using com.renvonix.design;
using com.renvonix.net;

namespace com.renvonix.design
{
	/// <summary> A point holder subclass that specializes in deadling with
	/// defining a point as a vertex.
	/// </summary>
	public class VertexPointInfoHolder:PointInfoHolder
	{
		private IMember pointMember;
		private IRemotePointProducerXYZ pointRemote;
		
		/// <summary>
		/// The cast throws if a non-null remote is not a point producer.
		/// </summary>
		public VertexPointInfoHolder(IMember pointMember, IRemote point)
		{
			this.pointMember = pointMember;
			this.pointRemote = (IRemotePointProducerXYZ) point;
		}

		public override bool canCommit()
		{
			// Committing is allowed only once a vertex has been picked.
			return pointRemote != null;
		}
		
		/// <summary> A hook for the member containing the selected vertex.
		/// </summary>
		/// <returns> The member containing the vertex or null if one has not been selected yet.
		/// </returns>
		public virtual IMember PointMember
		{
			get
			{
				return pointMember;
			}

		}
		/// <summary> A hook for the vertex to define a 3D point with.
		/// </summary>
		/// <returns> The selected vertex to define a 3D point with or null if one
		/// has not been selected yet.
		/// </returns>
		public virtual IRemotePointProducerXYZ PointRemote
		{
			get
			{
				return pointRemote;
			}

		}
		/// <summary> A convenience method for determining if the coordinate options
		/// are an available coice.
		/// 
		/// </summary>
		/// <returns> True if the current tool has the option to select the From
		/// Coordinate option for defining its point.
		/// </returns>
		public override bool CoordinateOptionVisible
		{
			get
			{
				return false;
			}

		}
		/// <summary> A convenience method for determining if the ratio options
		/// are an available coice.
		/// 
		/// </summary>
		/// <returns> True if the current tool has the option to select the From
		/// Ratio option for defining its point.
		/// </returns>
		public override bool RatioOptionVisible
		{
			get
			{
				return false;
			}

		}
		/// <summary> A convenience method for determining if selecting a vertex
		/// is a valid action.
		/// </summary>
		/// <returns> True if a valid vertex can be selected; false otherwise.
		/// </returns>
		public override bool CanSelectPoint
		{
			get
			{
				// A vertex can be picked only while none is held; once set it is not replaced
				// through this holder.
				return pointRemote == null;
			}

		}
	}
}
