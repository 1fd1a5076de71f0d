/*
 * Holds a point, an axis or edge, their members and an adjustable isNormal flag for a plane, and
 * decides when the pair is usable. With isNormal set, any held point and axis commit. Otherwise, a
 * curved IEdge or a point lying on the axis blocks commit, marks the selection invalid and chooses
 * the status message. The on-axis test places both pieces in a common space using each member's
 * transform. The direction input is shown, while angle and distance are hidden.
 */
using com.renvonix.net;
using com.renvonix.geometry;
using com.renvonix.topology;
using com.renvonix.executive.locale;

namespace com.renvonix.design
{
	public class PointAxisPlaneInfoHolder : PlaneInfoHolder
	{

		/// <summary>
		/// Remotes are stored without casts; IsPointOnAxis converts them through makeAxis and
		/// makePoint instead.
		/// </summary>
		public PointAxisPlaneInfoHolder(IMember pointMember, IRemote point, IMember axisMember, IRemote axis, bool isNormal) 
		{
			this.point = point;
			this.axis = axis;
            this.pointMember = pointMember;
            this.axisMember = axisMember;
			this.isNormal = isNormal;
		}

		public override bool canCommit()
		{
			if (Point == null || Axis == null)
            {
				return false;
            }

            // If the plane is normal to the axis, then the axis doesn't have to be straight. Then there is no point in testing further for collinearity.
            // If it is not normal, then we encounter *no* curved edge (arc or circle that is not a ring)
            // or a point that is (part of) the axis if it is not an edge (e.g. a document reference axis).
            if (isNormal)
                return true;
            // Both selections are non-null here; the curved test runs first, and the && keeps the
            // on-axis test from running for a curved edge.
            return (!IsEdgeCurved && !IsPointOnAxis);
		}

        public virtual IRemote Axis 
		{
			get
			{
				return axis;
			}
		}

        public virtual IRemote Point 
		{
			get
			{
				return point;
			}
		}

        public virtual IMember AxisMember
        {
            get
            {
                return axisMember;
            }
        }
        /// <summary>
        /// Changing this flag switches canCommit, HasInvalidSelection and StatusMessage between the
        /// normal and non-normal rules on their next read.
        /// </summary>
        public virtual bool IsNormal
        {
            get
            {
                return isNormal;
            }
            set
            {
                this.isNormal = value;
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
        public override bool DirectionVisible
        {
            get
            {
                return true;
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
                return Axis == null;
            }
        }
        public override bool CanSelectEdge
        {
            get
            {
                return CanSelectAxis;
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
                return Point == null;
            }
        }
        public override bool HasInvalidSelection
        {
            get
            {
                if (isNormal)
                    return false;

                // A curved edge is flagged even before a point is picked, because IsEdgeCurved
                // needs only the axis.
                if (IsEdgeCurved)
                    return true;

                // The on-axis test is reached only when both selections exist.
                if (Point == null || Axis == null)
                    return false;

                return IsPointOnAxis;
            }
        }

        public override string StatusMessage 
		{
			get 
			{
				if (Point == null && Axis == null) 
				{
					return LString.getLocalizedString("MSG_SELECT_AXIS_POINT");
                }
                // The curved-edge message comes before the missing-point prompt, and it is shown
                // only when the plane is not normal to the axis.
                if (!isNormal && IsEdgeCurved)
                {
                    return LString.getLocalizedString("MSG_INVALID_STRAIGHT_EDGE");
                }
                // At this point at least one selection exists, so this check and the next handle a
                // single missing selection, and the collinear check below runs only with both
                // held.
                if (Point == null && Axis != null)
                {
                    return LString.getLocalizedString("MSG_SELECT_POINT");
                }
				if (Point != null && Axis == null) 
				{
					return LString.getLocalizedString("MSG_SELECT_AXIS");
                }
                if (!isNormal && IsPointOnAxis)
                {
                    return LString.getLocalizedString("MSG_COLLINEAR_AXIS");
                }
                return base.StatusMessage;
            }
		}

        private bool IsPointOnAxis
        {
            get
            {
                AxisXYZ a = makeAxis(axis);
                PointXYZ p = makePoint(point);
                // Each transform is applied only when its member exists; otherwise the shape is
                // used as makeAxis or makePoint returned it.
                if (axisMember != null)
                    a = axisMember.getTransform().transform(a);
                if (pointMember != null)
                    p = pointMember.getTransform().transform(p);
                return p.isOnAxis(a);
            }
        }
        private bool IsEdgeCurved
        {
            get
            {
                if (Axis == null)
                    return false;
                // A held axis that is not an IEdge is treated as not curved.
                return (axis is IEdge) && !((IEdge)axis).Straight;
            }
        }

        IMember pointMember;
        IMember axisMember;
		IRemote axis;
		IRemote point;
		bool isNormal;
	}
}
