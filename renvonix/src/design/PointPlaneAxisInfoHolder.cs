/*
 * Collects a point and a plane for an axis, asking for whichever is missing. Point and plane are
 * each selectable only until held; axes, edges and curved surfaces never are, and the angle and
 * distance inputs stay hidden. Commit needs both remotes, and the members are stored for callers
 * without being checked. No geometric test is made on the pair.
 */
using com.renvonix.net;
using com.renvonix.executive.locale;

namespace com.renvonix.design
{
	public class PointPlaneAxisInfoHolder : AxisInfoHolder
	{
		/// <summary>
		/// Remotes are stored as plain IRemote without casts, so the kind of each selection is not
		/// checked here.
		/// </summary>
		public PointPlaneAxisInfoHolder(IMember pointMember, IRemote point, IMember planeMember, IRemote plane) 
		{
			this.point = point;
			this.plane = plane;
            this.pointMember = pointMember;
            this.planeMember = planeMember;
		}

		public override bool canCommit()
		{
			// Example: with only a point held, this returns false and the status prompt asks for a
			// plane.
			return Plane != null && Point != null;
		}

        public virtual IRemote Plane 
		{
			get
			{
				return plane;
			}
		}

        public virtual IRemote Point 
		{
			get
			{
				return point;
			}
		}

        public virtual IMember PlaneMember
        {
            get
            {
                return planeMember;
            }
        }

        public virtual IMember PointMember
        {
            get
            {
                return pointMember;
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
                return Plane == null;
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
                return Point == null;
            }
        }

        public override string StatusMessage
        {
            get
            {
                // Each combination of held and missing selections gets its own prompt; with both
                // held, the base message is used.
                if (Plane == null && Point == null)
                    return LString.getLocalizedString("MSG_SELECT_POINT_PLANE");
                else if (Plane != null && Point == null)
                    return LString.getLocalizedString("MSG_SELECT_POINT");
                else if (Plane == null && Point != null)
                    return LString.getLocalizedString("MSG_SELECT_PLANE");
                else
                    return base.StatusMessage;
            }
        }
        IMember planeMember;
        IMember pointMember;
		IRemote plane;
		IRemote point;
	}
}
