using System;
using com.renvonix.executive.locale;
using com.renvonix.net;
using com.renvonix.engineering;
using com.renvonix.design;
namespace com.renvonix.design
{
	
	/// <summary> An axis holder subclass that specializes in dealing with
	/// defining an axis by connecting two points.
	/// 
	/// </summary>
	public class TwoPointAxisInfoHolder:AxisInfoHolder
	{
		internal IMember point1Member;
		internal IMember point2Member;
		private IRemote point1;
		private IRemote point2;
		
		/// <summary>
		/// The member fields are internal, so other classes in the assembly can read or replace
		/// them directly.
		/// </summary>
		public TwoPointAxisInfoHolder(IMember point1Member, IRemote point1, IMember point2Member, IRemote point2)
		{
			this.point1 = point1;
			this.point2 = point2;
			this.point1Member = point1Member;
			this.point2Member = point2Member;
		}

		public override bool canCommit()
		{
			// Both points must be picked and must not be the same point on the same member.
			return !CanSelectPoint && !ArePointsOverlapping;
		}
		
		/// <summary> A hook for the first point to connect two points to create an
		/// axis.
		/// </summary>
		/// <returns> The first point to connect two make an axis or null if one has
		/// not been selected yet.
		/// </returns>
		public virtual IRemote Point1
		{
			get
			{
				return point1;
			}

		}
		/// <summary> A hook for the second point to connect two points to create an
		/// axis.
		/// </summary>
		/// <returns> The second point to connect two make an axis or null if one has
		/// not been selected yet.
		/// </returns>
		public virtual IRemote Point2
		{
			get
			{
				return point2;
			}

		}
		/// <summary> A hook to access the member the first point belongs to.
		/// </summary>
		/// <returns> The member the first point belongs to.
		/// </returns>
		public virtual IMember Point1Member
		{
			get
			{
				return point1Member;
			}

		}
		/// <summary> A hook to access the 2nd member the 2nd point belongs to.
		/// </summary>
		/// <returns> The member the 2nd point belongs to.
		/// </returns>
		public virtual IMember Point2Member
		{
			get
			{
				return point2Member;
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
		public override bool CanSelectCurvedSurface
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
				return false;
			}

		}
		public override bool CanSelectPoint
		{
			get
			{
				return (Point1 == null || Point2 == null);
			}

		}
		public override bool HasInvalidSelection
		{
			get
			{
				return ArePointsOverlapping;
			}

		}
		public override System.String StatusMessage
		{
			get
			{
				if (Point1 == null && Point2 == null)
				{
					return LString.getLocalizedString("MSG_SELECT_TWO_POINTS");
				}
				else if (Point1 != null && Point2 == null)
				{
					return LString.getLocalizedString("MSG_SELECT_SECOND_POINT");
				}
				else if (ArePointsOverlapping)
				{
					return LString.getLocalizedString("MSG_INVALID_POINTS_COINCIDENT");
				}
				else
					return base.StatusMessage;
			}

		}
		private bool ArePointsOverlapping
		{
			get
			{
				// With a point missing there is nothing to compare, so this reports no overlap.
				if (CanSelectPoint)
				{
					return false;
				}

				// Points count as coincident only if both members are non-null and equal; with
				// either member null, equal positions are not treated as overlapping.
				bool sameMember = false;
				if (point1Member != null && point2Member != null)
				{
					sameMember = point1Member.Equals(point2Member);
				}
				// The non-short-circuit & builds both points even when the members differ.
				return makePoint(point1).Equals(makePoint(point2)) & sameMember;
			}
		}
	}
}
