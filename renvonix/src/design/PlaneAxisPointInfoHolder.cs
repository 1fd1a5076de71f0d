/*
 * Holds a plane and an axis whose intersection defines a point, and checks that the two actually
 * meet. Each selection is kept as a member and as a plane or axis producer. For each geometric
 * test, the producers supply the raw shapes, and each member's transform, or the identity when the
 * member is null, places them in a common space before the parallel test. canCommit and
 * HasParallelAxes each repeat that computation, and both the status message and the invalid flag
 * come from HasParallelAxes.
 */
using com.renvonix.net;
using com.renvonix.geometry;
using com.renvonix.executive.locale;

namespace com.renvonix.design
{
	public class PlaneAxisPointInfoHolder : PointInfoHolder
	{
		public PlaneAxisPointInfoHolder(IMember planeMember, IRemote plane, IMember axisMember, IRemote axis) 
		{
            this.planeMember = planeMember;
            this.axisMember = axisMember;
			// These explicit casts throw InvalidCastException for remotes of the wrong kind; null
			// stays null and is rejected in canCommit.
			planeRemote = (IRemotePlaneProducerXYZ) plane;
			axisRemote = (IRemoteAxisProducerXYZ) axis;
		}

		public override bool canCommit()
		{
			if (planeRemote==null || axisRemote==null) 
			{
				return false;
			}
            // The remotes are checked above, since this step relies on the
            // remotes rather than only the members being set.
            PlaneXYZ planeXYZ = planeRemote.getPlane();
            AxisXYZ axisXYZ = axisRemote.getAxis();
            // If either producer returns null, no transform is applied and the final test below
            // yields false.
            if (planeXYZ != null && axisXYZ != null)
            {
                // Each shape is moved by its own member's transform because a rotation applied to
                // only one of them can change whether the plane and axis are parallel.
                TransformXYZ planeTransform = planeMember == null ? TransformXYZ.IDENTITY_TRANSFORM : planeMember.getTransform();
                TransformXYZ axisTransform = axisMember == null ? TransformXYZ.IDENTITY_TRANSFORM : axisMember.getTransform();
                planeXYZ = planeTransform.transform(planeXYZ);
                axisXYZ = axisTransform.transform(axisXYZ);
            }
            // Committing needs both shapes and a non-parallel pair; a null plane or axis is
            // rejected rather than treated as parallel.
            return (planeXYZ != null && axisXYZ != null && !planeXYZ.isParallel(axisXYZ));
		}

		public virtual IRemotePlaneProducerXYZ Plane 
		{
			get
			{
				return planeRemote;
			}
		}

		public virtual IRemoteAxisProducerXYZ Axis 
		{
			get
			{
				return axisRemote;
			}
		}

        public virtual IMember PlaneMember
        {
            get
            {
                return planeMember;
            }
        }

        public virtual IMember AxisMember
        {
            get
            {
                return axisMember;
            }
        }

        public override bool CoordinateOptionVisible
        {
            get
            {
                return false;
            }
        }
        public override bool RatioOptionVisible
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
                // Axis and plane picking both stay open until both are held, so they can be picked
                // in either order.
                return Plane == null || Axis == null;
            }
        }
        public override bool CanSelectEdge
        {
            get
            {
                // An edge is offered whenever an axis is, and the constructor's cast accepts it as
                // long as it is an IRemoteAxisProducerXYZ.
                return CanSelectAxis;
            }
        }
        public override bool CanSelectPlane
        {
            get
            {
                return Axis == null || Plane == null;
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
                // The three numbered messages cover nothing picked, plane only and axis only; the
                // parallel warning is reached only when both are held.
                if (Plane == null && Axis == null)
                {
                    return LString.getLocalizedString("MSG_SELECT_AXIS_PLANE_INTERSECTION_1");
                }
                else if (Plane != null && Axis == null)
                {
                    return LString.getLocalizedString("MSG_SELECT_AXIS_PLANE_INTERSECTION_2");
                }
                else if (Axis != null && Plane == null)
                {
                    return LString.getLocalizedString("MSG_SELECT_AXIS_PLANE_INTERSECTION_3");
                }
                else if (HasParallelAxes)
                {
                    return LString.getLocalizedString("MSG_PLANE_AXIS_PARALLEL");
                }
                else
                {
                    return base.StatusMessage;
                }
            }
        }

        public override bool HasInvalidSelection
        {
            get
            {
                return HasParallelAxes;
            }
        }

        private bool HasParallelAxes
        {
            get
            {
                // With a selection missing this reports false, so an incomplete selection is never
                // marked invalid.
                if (Axis != null && Plane != null)
                {
                    PlaneXYZ planeXYZ = planeRemote.getPlane();
                    AxisXYZ axisXYZ = axisRemote.getAxis();
                    if (planeXYZ != null && axisXYZ != null)
                    {
                        TransformXYZ planeTransform = planeMember == null ? TransformXYZ.IDENTITY_TRANSFORM : planeMember.getTransform();
                        TransformXYZ axisTransform = axisMember == null ? TransformXYZ.IDENTITY_TRANSFORM : axisMember.getTransform();
                        planeXYZ = planeTransform.transform(planeXYZ);
                        axisXYZ = axisTransform.transform(axisXYZ);
                    }
                    // When a producer yields null this also returns false, so such a pair is
                    // neither committable nor flagged invalid.
                    return (planeXYZ != null && axisXYZ != null && planeXYZ.isParallel(axisXYZ));
                }
                else
                    return false;
            }
        }

        IMember planeMember;
        IMember axisMember;
		IRemotePlaneProducerXYZ planeRemote;
		IRemoteAxisProducerXYZ axisRemote;
	}
}
