/*
 * Holds the choices for an axis taken at the end of an edge: the edge, its member, and an optional
 * picked point. The angle and distance inputs are always hidden. Commit is allowed with no edge,
 * or with a straight edge.
 */
using com.renvonix.executive.locale;
using com.renvonix.geometry;
using com.renvonix.topology;

namespace com.renvonix.design
{
	public class EdgeEndAxisInfoHolder:AxisInfoHolder
	{
		virtual public IEdge Edge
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
			// Without a picked point, falls back to the edge's start point without body transform.
			// This throws if edge is also null.
			get
			{
				if (selectionPoint != null)
				{
					return selectionPoint;
				}
				return edge.StartPointWithOutBodyTransf;
			}
			
		}
		public override bool AngleVisible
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
		private IMember edgeMember;
		private IEdge edge;
		private PointXYZ selectionPoint;
		
		public EdgeEndAxisInfoHolder(IMember edgeMember, IEdge edge, PointXYZ selectionPoint):base()
		{
			this.edge = edge;
			this.edgeMember = edgeMember;
			this.selectionPoint = selectionPoint;
		}
		
		public override bool canCommit()
		{
			if (edge == null)
			{
				return true;
			}
			return edge.Straight;
		}
	}
}
