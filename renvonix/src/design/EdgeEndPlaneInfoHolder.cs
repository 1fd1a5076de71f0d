/*
 * Holds the choices for a plane placed at an edge end, built either from a face and edge or from
 * an edge and a picked point. Only reversal is shown to the user. Edge picking is offered, and
 * prompted for in StatusMessage, just while no edge is set. Commit needs an edge.
 */
using com.renvonix.executive.locale;
using com.renvonix.geometry;
using com.renvonix.net;
using com.renvonix.topology;

namespace com.renvonix.design
{
	public class EdgeEndPlaneInfoHolder:PlaneInfoHolder
	{
		/// <summary>
		/// Returns the same edge object as Edge, so the axis is the edge itself.
		/// </summary>
		virtual public IRemote Axis
		{
			get
			{
				return edge;
			}
			
		}
		virtual public IMember AxisMember
		{
			get
			{
				return edgeMember;
			}
			
		}
		virtual public IRemote Edge
		{
			get
			{
				return edge;
			}
			
		}
		virtual public IMember EdgeMember
		{
			get
			{
				return edgeMember;
			}
			
		}
		virtual public PointXYZ SelectionPoint
		{
			// With no picked point, the edge must be an IEdge, or the cast throws. A null edge
			// throws as well.
			get
			{
				if (selectionPoint != null)
				{
					return selectionPoint;
				}
				return ((IEdge) edge).StartPointWithOutBodyTransf;
			}
			
		}
		virtual public IRemote Face
		{
			get
			{
				return face;
			}
			
		}
		virtual public IMember FaceMember
		{
			get
			{
				return faceMember;
			}
			
		}
		virtual public bool IsReversed
		{
			get
			{
				return isReversed;
			}
			
			set
			{
				isReversed = value;
			}
			
		}
		public override bool AngleVisible
		{
			get
			{
				return false;
			}
			
		}
		public override bool DirectionVisible
		{
			get
			{
				return false;
			}
			
		}
		public override bool DistanceVisible
		{
			get
			{
				return false;
			}
			
		}
		public override bool ReverseVisible
		{
			get
			{
				return true;
			}
			
		}
		public override bool CanSelectAxis
		{
			get
			{
				return false;
			}
			
		}
		public override bool CanSelectEdge
		{
			// Edge picking turns off once an edge is held, so CanSelectEdge doubles as the "still
			// waiting for an edge" state.
			get
			{
				return Edge == null;
			}
			
		}
		public override bool CanSelectPlane
		{
			get
			{
				return false;
			}
			
		}
		public override bool CanSelectCurvedSurface
		{
			get
			{
				return false;
			}
			
		}
		public override bool CanSelectPoint
		{
			get
			{
				return false;
			}
			
		}
		public override string StatusMessage
		{
			get
			{
				// Prompts for an edge only while one is missing; otherwise the base message is
				// shown.
				if (CanSelectEdge)
				{
					return LString.getLocalizedString("MSG_SELECT_EDGE");
				}
				return base.StatusMessage;
			}
			
		}
		private IRemote face;
		private IRemote edge;
		private IMember edgeMember;
		private IMember faceMember;
		private bool isReversed;
		/// <summary>
		/// Internal rather than private, so other code in the assembly can set or replace the
		/// picked point after construction.
		/// </summary>
		internal PointXYZ selectionPoint;
		
		/// <summary>
		/// Leaves selectionPoint null, so SelectionPoint uses the edge start.
		/// </summary>
		public EdgeEndPlaneInfoHolder(IMember faceMember, IRemote face, IMember edgeMember, IRemote edge, bool isReversed):base()
		{
			this.edge = edge;
			this.face = face;
			this.edgeMember = edgeMember;
			this.faceMember = faceMember;
			this.isReversed = isReversed;
		}
		
		/// <summary>
		/// Leaves face and faceMember null; Face and FaceMember return null for objects made this
		/// way.
		/// </summary>
		public EdgeEndPlaneInfoHolder(IMember edgeMember, IRemote edge, PointXYZ selectionPoint, bool isReversed):base()
		{
			this.edge = edge;
			this.edgeMember = edgeMember;
			this.selectionPoint = selectionPoint;
			this.isReversed = isReversed;
		}
		
		public override bool canCommit()
		{
			return Edge != null;
		}
	}
}
