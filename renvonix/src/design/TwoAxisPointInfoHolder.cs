using System;
using com.renvonix.executive.locale;
using com.renvonix.geometry;
using com.renvonix.engineering;
using com.renvonix.design;
using com.renvonix.net;

namespace com.renvonix.design
{
	/// <summary> A point holder subclass that specializes in dealing with intersections
	/// between two axes.
	/// </summary>
	public class TwoAxisPointInfoHolder:PointInfoHolder
	{
		private IMember axis1Member;
		private IMember axis2Member;
		private IRemoteAxisProducerXYZ axis1Remote;
		private IRemoteAxisProducerXYZ axis2Remote;
		
		public TwoAxisPointInfoHolder(IMember axis1Member, IRemote axis1, IMember axis2Member, IRemote axis2)
		{
			// Members may be null; a null member means the axis is used untransformed.
			this.axis1Member = axis1Member;
			this.axis2Member = axis2Member;
			// The casts throw if a non-null remote is not an axis producer; null passes through.
			this.axis1Remote = (IRemoteAxisProducerXYZ) axis1;
			this.axis2Remote = (IRemoteAxisProducerXYZ) axis2;
		}
		
		public override bool canCommit()
		{
			// Only an intersecting, non-parallel, coplanar pair can be committed.
			return AreAxesIntersecting;
		}
		
		/// <summary> A hook for the axis the coorindate system is aligned with.
		/// </summary>
		/// <returns> The first selected axis or null if one has not been selected yet.
		/// </returns>
		public virtual IRemoteAxisProducerXYZ Axis1
		{
			get
			{
				return axis1Remote;
			}
		}

		/// <summary> A hook for the second axis involved in the orientation.
		/// </summary>
		/// <returns> The second selected axis or null if one has not been selected yet.
		/// </returns>
		public virtual IRemoteAxisProducerXYZ Axis2
		{
			get
			{
				return axis2Remote;
			}
		}

		/// <summary> A hook for the member intersected by first axis.
		/// </summary>
		/// <returns> The member intersected by the first axis.
		/// </returns>
		public virtual IMember Member1
		{
			get
			{
				return axis1Member;
			}
		}

		/// <summary> A hook for the member intersected by second axis.
		/// </summary>
		/// <returns> The member intersected by the second axis.
		/// </returns>
		public virtual IMember Member2
		{
			get
			{
				return axis2Member;
			}
		}

		/// <summary> A convenience method for determining if the coordinate options
		/// are an available choice.
		/// 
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
		/// <summary> A convenience method for determining if selecting a datum axis
		/// is a valid action.
		/// </summary>
		/// <returns> True if a datum axis is a valid selection for this tool at this
		/// time; false otherwise.
		/// </returns>
		public override bool CanSelectAxis
		{
			get
			{
				// Axes and edges stay selectable until both axis slots are filled.
				return Axis1 == null || Axis2 == null;
				
			}

		}
		/// <summary> A convenience method for determining if selecting an edge
		/// is a valid action.
		/// </summary>
		/// <returns> True if a solid model edge is a valid selection for this tool at this
		/// time; false otherwise.
		/// </returns>
		public override bool CanSelectEdge
		{
			get
			{
				return Axis1 == null || Axis2 == null;
				
			}

		}
		/// <summary> A convenience method for determining if selecting a datum plane
		/// is a valid action.
		/// 
		/// </summary>
		/// <returns> True if a datum plane is a valid selection for this tool at this
		/// time; false otherwise.
		/// </returns>
		public override bool CanSelectPlane
		{
			get
			{
				return false;
			}

		}
		/// <summary> A convenience method for determining if selecting a curved
		/// surface is a valid action.
		/// 
		/// </summary>
		/// <returns> True only if a curved surface is a valid selection for
		/// the current tool.  False otherwise.
		/// </returns>
		public override bool CanSelectCurvedSurface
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
				return false;
			}

		}
		/// <summary> A convenience method for determining if the current selection
		/// completed so far is valid for this tool.
		/// </summary>
		/// <returns> True if the current selection is valid; false otherwise.
		/// </returns>
		public override bool HasInvalidSelection
		{
			get
			{
				// Also true while either axis is still missing, because AreAxesIntersecting is
				// false then.
				return !AreAxesIntersecting;
			}

		}
		public override System.String StatusMessage
		{
			get
			{
				
				// Prompts are checked in order: missing axis first, then no intersection, then the
				// base message.
				if (Axis1 == null || Axis2 == null)
				{
					return LString.getLocalizedString("MSG_SELECT_INTERSECTING_AXIS");
				}
				else if (!AreAxesIntersecting)
				{
					return LString.getLocalizedString("MSG_NO_INTERSECTION_POINT");
				}
				else
					return base.StatusMessage;
			}

		}
		private bool AreAxesIntersecting
		{
			get
			{
				// Both remotes must be present before the next lines dereference them.
				if (axis1Remote == null || axis2Remote == null)
				{
					return false;
				}
				
				// Each axis is read in its own frame and moved into the frame of its member when
				// one is given.
				AxisXYZ axis1 = axis1Remote.getAxis();
				if (axis1Member != null)
				{
					axis1 = axis1Member.getTransform().transform(axis1);
				}
				
				AxisXYZ axis2 = axis2Remote.getAxis();
				if (axis2Member != null)
				{
					axis2 = axis2Member.getTransform().transform(axis2);
				}
				// Two lines meet at one point only when they are not parallel and lie in a common
				// plane; skew or parallel axes fail.
				return ((axis1 != null) && (axis2 != null) && !axis1.direction.isParallel(axis2.direction) && axis1.isPlanarWith(axis2));
			}

		}
	}
}
