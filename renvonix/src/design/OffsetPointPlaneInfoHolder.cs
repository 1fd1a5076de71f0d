/*
 * Collects a plane and a point for a plane offset from the first plane so that it passes through
 * the point, and guides selection until both are held. Plane and point are each selectable only
 * while unset. Axes, edges and curved surfaces are never selectable, and the angle and distance
 * inputs are hidden. Commit needs both remotes; the members are stored for callers but not
 * checked.
 */
using com.renvonix.net;
using com.renvonix.geometry;
using com.renvonix.parametrics;
using com.renvonix.executive.locale;

namespace com.renvonix.design
{
	/// <summary>
	/// Info holder class for generating an offset plane from a plane that passes through a point.
	/// </summary>
	public class OffsetPointPlaneInfoHolder : PlaneInfoHolder
	{
		/// <summary>
		/// Remotes are stored as plain IRemote without casts, so any IRemote is accepted here,
		/// unlike the holders that cast to producer interfaces.
		/// </summary>
		public OffsetPointPlaneInfoHolder(IMember planeMember, IRemote plane, IMember pointMember, IRemote point) 
		{
			this.plane = plane;
			this.point = point;
			this.planeMember = planeMember;
			this.pointMember = pointMember;
		}

		public override bool canCommit()
		{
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
                // The four branches cover every combination of the two selections: both missing,
                // plane missing, point missing, and both present, which falls back to the base
                // message.
                if (Point == null && Plane == null)
                    return LString.getLocalizedString("MSG_SELECT_POINT_PLANE");
                else if (Point != null && Plane == null)
                    return LString.getLocalizedString("MSG_SELECT_PLANE");
                else if (Point == null && Plane != null)
                    return LString.getLocalizedString("MSG_SELECT_POINT");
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
