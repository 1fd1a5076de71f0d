/*
 * Collects a plane and an axis, each with the member that owns it, for defining a plane through an
 * axis at an angle. It answers the picking UI's questions about what can still be picked, whether
 * the input is invalid and which message to show. All four references are set once in the
 * constructor, so the selection flags depend only on what was passed in there. Commit, the invalid
 * flag and the status message all rest on the same two checks, IsGeometryParallel and
 * IsAngleValid.
 */
using System;
using com.renvonix.net;
using com.renvonix.geometry;
using com.renvonix.utils;
using com.renvonix.topology;
using com.renvonix.executive.locale;

namespace com.renvonix.design
{
    /// <summary>
    /// An info holder for a plane defined by an axis and an angle to a plane.
    /// </summary>
    public class AxisAnglePlaneInfoHolder : PlaneInfoHolder
    {
        private com.renvonix.net.IRemote axis;
        private com.renvonix.net.IRemote plane;
        private IMember axisMember;
        private IMember planeMember;
        private com.renvonix.parametrics.IAngleParameter angleOffset;

        public AxisAnglePlaneInfoHolder(IMember planeMember, IRemote plane, IMember axisMember, IRemote axis)
        {
            this.plane = plane;
            this.axis = axis;
            this.planeMember = planeMember;
            this.axisMember = axisMember;

        }

        /// <summary>
        /// Evaluate whether we have a complete and valid definition
        /// </summary>
        public override bool canCommit()
        {
            if (Axis == null || Plane == null)
            {
                return false;
            }
            // Once both entities are present, commit needs the axis direction parallel to the
            // plane and an angle that is either absent or valid.
            return IsGeometryParallel && IsAngleValid;
        }
        public virtual IRemote Axis
        {
            get { return axis; }
        }
        public virtual IRemote Plane
        {
            get { return plane; }
        }
        public virtual IMember AxisMember
        {
            get { return axisMember; }
        }
        public virtual IMember PlaneMember
        {
            get { return planeMember; }
        }

        public override bool AngleVisible
        { get { return true; } }
        public override bool DistanceVisible
        { get { return false; } }

        #region Abstract Methods Implementation
        public override bool CanSelectAxis
        {
            get { return Axis == null; }
        }
        /// <summary>
        /// Edge picking follows axis picking exactly, so it stays open only while no axis is held.
        /// </summary>
        public override bool CanSelectEdge
        { get { return CanSelectAxis; } }
        public override bool CanSelectPlane
        {
            get
            {
                return Plane == null;
            }
        }
        public override bool CanSelectCurvedSurface
        {
            get { return false; }
        }
        public override bool CanSelectPoint
        {
            get
            {
                return false;
            }
        }
        private bool IsAngleValid
        {
            // A missing angle parameter counts as valid, so only a parameter that reports itself
            // invalid can block commit or flag the selection.
            get {return (Angle == null || Angle.Valid);}
        }

        private bool IsGeometryParallel
        {
            get
            {
                if (Plane == null || Axis == null)
                {
                    return false;
                }
                // Either conversion may yield null, and that counts as not parallel, so commit is
                // refused and the selection is flagged invalid.
                PlaneXYZ tmpPlane = makePlane(plane);
                AxisXYZ tmpAxis = makeAxis(axis);
                if (tmpPlane == null || tmpAxis == null)
                {
                    return false;
                }
                // Each entity is moved by its own member's transform, so both are compared in one
                // frame; a null member leaves that geometry unchanged.
                if (planeMember != null)
                {
                    tmpPlane = planeMember.getTransform().transform(tmpPlane);
                }
                if (axisMember != null)
                {
                    tmpAxis = axisMember.getTransform().transform(tmpAxis);
                }
                // Only the axis direction is tested, so where the axis sits relative to the plane
                // does not change the result.
                return tmpPlane.isParallel(tmpAxis.direction);
            }
        }
        /// <summary>
        /// True once both are selected and they are not parallel or the angle is invalid.
        /// </summary>
        public override bool HasInvalidSelection
        {
            get
            {
                // An incomplete selection is not treated as an error; it shows up only through the
                // status message.
                if (Plane == null || Axis == null)
                {
                    return false;
                }
                if (!IsGeometryParallel)
                {
                    return true;
                }
                if (!IsAngleValid)
                {//Check valid angle
                    return true;
                }
                return false;
            }
        }
        public override String StatusMessage
        {
            get
            {
                if (Plane == null || Axis == null)
                {
                    return LString.getLocalizedString ("MSG_SELECT_PLANE_AXIS");
                }
                if (Plane != null && Axis == null)
                {
                    return LString.getLocalizedString ("MSG_SELECT_PLANE");
                }
                if (Plane == null && Axis != null)
                {
                    return LString.getLocalizedString ("MSG_SELECT_AXIS");
                }
                // The order of these checks sets the priority: a non-parallel pair is reported
                // before a bad angle, the same order HasInvalidSelection uses.
                if (!IsGeometryParallel)
                {
                    return LString.getLocalizedString ("MSG_NON_PARALLEL_AXIS");
                }
                if (!IsAngleValid)
                {//Check valid angle
                    return LString.getLocalizedString ("MSG_INVALID_ANGLE_PARAMETER");
                }
                // When both entities are present and valid, the base class supplies the message.
                return base.StatusMessage;
            }
        }
        #endregion
    }
}
