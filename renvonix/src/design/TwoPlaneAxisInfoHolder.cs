using System;
using com.renvonix.constraint;
using com.renvonix.executive.locale;
using com.renvonix.net;
using com.renvonix.geometry;
using com.renvonix.engineering;
using com.renvonix.design;

namespace com.renvonix.design
{
	
	/// <summary> An axis holder subclass that specializes in dealing with
	/// defining an axis point by intersecting two planes.
	/// </summary>
	public class TwoPlaneAxisInfoHolder:AxisInfoHolder
	{
		private IMember plane1Member;
		private IMember plane2Member;
		private IRemote plane1;
		private IRemote plane2;
		
		/// <summary>
		/// Remotes and members are stored as given; the planes are built from the remotes only when
		/// tested.
		/// </summary>
		public TwoPlaneAxisInfoHolder(IMember plane1Member, IRemote plane1, IMember plane2Member, IRemote plane2)
		{
			this.plane1 = plane1;
			this.plane2 = plane2;
			this.plane1Member = plane1Member;
			this.plane2Member = plane2Member;
		}
		
		public override bool canCommit()
		{
			// Both planes are needed, and parallel planes have no line of intersection.
			return Plane1 != null && Plane2 != null && !makePlane(plane1).isParallel(makePlane(plane2));
		}
		
		/// <summary> A hook for the first plane to be defined with an intersection
		/// of the other second plane to provide the coordinates for an axis.
		/// </summary>
		/// <returns> The first plane to globally locate the axis location or null if
		/// one has not been selected yet.
		/// </returns>
		public virtual IRemote Plane1
		{
			get
			{
				return plane1;
			}

		}
		/// <summary> A hook for the second plane to be definted with an intercetion
		/// of the other first plane to provide the coordinates for an axis.
		/// </summary>
		/// <returns> The second plane to globally locate the axis location or null if
		/// one has not been selected yet.
		/// </returns>
		public virtual IRemote Plane2
		{
			get
			{
				return plane2;
			}

		}
		/// <summary> A hook to access the member the first plane belongs to.
		/// </summary>
		/// <returns> The member the first plane belongs to.
		/// </returns>
		public virtual IMember Plane1Member
		{
			get
			{
				return plane1Member;
			}
		}
		
		/// <summary> A hook to access the member the second plane belongs to.
		/// </summary>
		/// <returns> The member the second plane belongs to.
		/// </returns>
		public virtual IMember Plane2Member
		{
			get
			{
				return plane2Member;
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
		public override bool CanSelectAxis
		{
			get
			{
				return false;
			}

		}
		public override bool CanSelectEdge
		{
			get
			{
				return false;
			}

		}
		public override bool CanSelectPlane
		{
			get
			{
				// Planes stay selectable until both slots are filled.
				return Plane1 == null || Plane2 == null;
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
		public override bool HasInvalidSelection
		{
			get
			{
				// Only a complete but parallel pair counts as invalid; an incomplete pick is not.
				return Plane1 != null && Plane2 != null && makePlane(plane1).isParallel(makePlane(plane2));
			}

		}
		public override System.String StatusMessage
		{
			get
			{
				// The case of only the second plane being set falls through to the invalid check
				// and then the base message.
				if (Plane1 == null && Plane2 == null)
				{
					return LString.getLocalizedString("MSG_SELECT_INTERSECTING_PLANES");
				}
				else if (Plane1 != null && Plane2 == null)
				{
					return LString.getLocalizedString("MSG_SELECT_SECOND_INTERSECTING_PLANE");
				}
				else if (HasInvalidSelection)
				{
					return LString.getLocalizedString("MSG_NO_INTERSECTION_POINT");
				}
				else
					return base.StatusMessage;
			}

		}
	}
}
