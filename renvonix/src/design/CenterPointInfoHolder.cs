/*
 * Holds a single edge pick, with its member, for locating a center point, and accepts only
 * circular edges. Until an edge is held, edges and curved surfaces are the only selectable kinds.
 * The coordinate and ratio options are hidden. canCommit, HasInvalidSelection and StatusMessage
 * all turn on the edge's Circular flag.
 */
namespace com.renvonix.design{
	using TransformXYZ=com.renvonix.geometry.TransformXYZ;
	using PointXYZ=com.renvonix.geometry.PointXYZ;
	using LString = com.renvonix.executive.locale.LString;
	using IEdge = com.renvonix.topology.IEdge;
	
	public class CenterPointInfoHolder:PointInfoHolder
	{
		override public bool CoordinateOptionVisible
		{
			get
			{
				return false;
			}
			
		}
		override public bool RatioOptionVisible
		{
			get
			{
				return false;
			}
			
		}
		virtual public IMember EdgeMember
		{
			get
			{
				return edgeMember;
			}
			
		}
		virtual public IEdge Edge
		{
			get
			{
				return edge;
			}
			
		}
		override public bool CanSelectEdge
		{
			get
			{
				return (Edge == null);
			}
			
		}
		override public bool CanSelectAxis
		{
			get
			{
				return false;
			}
			
		}
		override public bool CanSelectCurvedSurface
		{
			get
			{
				return true;
			}
			
		}
		override public bool CanSelectPlane
		{
			get
			{
				return false;
			}
			
		}
		override public bool CanSelectPoint
		{
			get
			{
				return false;
			}
			
		}
	    override public System.String StatusMessage
	    {
	        get
	        {
	            // The edge is read only after CanSelectEdge has shown that one is held, so a null
	            // edge never reaches the Circular check.
	            if (CanSelectEdge)
	            {
	                return LString.getLocalizedString("MSG_SELECT_CIRCULAR_EDGE_TOROID");
	            }
	            if (!edge.Circular)
	            {
	                return LString.getLocalizedString("MSG_CIRCULAR_EDGE");
	            }
	            return base.StatusMessage;
	        }
	        
	    }
		override public bool HasInvalidSelection
		{
			get
			{
				return ((Edge != null) && (!edge.Circular));
			}
			
		}

		private IMember edgeMember;
		private IEdge edge;
		
		public CenterPointInfoHolder(IMember edgeMember, IEdge edge)
		{
			this.edgeMember = edgeMember;
			this.edge = edge;
		}

		/// <summary>
		/// A null edge or a non-circular edge refuses commit.
		/// </summary>
		public override bool canCommit()
		{
			return ((edge != null) && (edge.Circular));
		}
	}
}
