/*
 * Holds a curved face and a point, each with an optional owning member, for a plane tangent to the
 * face at that point, and drives the selection UI from what has been picked. The two picks fill
 * independently: each selection flag stays open while its slot is empty, and the status text moves
 * from missing picks to a failed tangent test. HasTangentPlane is the one geometric check, and
 * canCommit, HasInvalidSelection and StatusMessage consult it once both picks exist.
 */
namespace com.renvonix.design
{
	public class TangentPlaneInfoHolder : PlaneInfoHolder
	{
		private IMember curvedSurfaceMember;
		private IMember pointMember;
		private com.renvonix.topology.IFace curvedSurface;
		private com.renvonix.net.IRemote point;
		public TangentPlaneInfoHolder(
			IMember curvedSurfaceMember,
			com.renvonix.topology.IFace curvedSurface,
			IMember pointMember,
			com.renvonix.net.IRemote point)
		{
			this.curvedSurface = curvedSurface;
			this.point = point;
			this.curvedSurfaceMember = curvedSurfaceMember;
			this.pointMember = pointMember;
		}
		/// <summary>
		/// Commit needs both picks and a tangent plane; with either pick missing it returns false
		/// without running any geometry.
		/// </summary>
		public override bool canCommit()
		{
			if (CurvedSurface == null || Point == null)
				return false;
			return HasTangentPlane;
		}
		public virtual com.renvonix.topology.IFace CurvedSurface
		{
			get
			{
				return curvedSurface;
			}
		}
		public virtual com.renvonix.net.IRemote Point
		{
			get
			{
				return point;
			}
		}
		public virtual IMember CurvedSurfaceMember
		{
			get
			{
				return curvedSurfaceMember;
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
		/// <summary>
		/// Plane picks are allowed exactly while the point slot is empty, because this shares the
		/// point slot's rule.
		/// </summary>
		public override bool CanSelectPlane
		{
			get
			{
				return CanSelectPoint;
			}
		}
		public override bool CanSelectCurvedSurface
		{
			get
			{
				return (CurvedSurface == null);
			}
		}
		public override bool CanSelectPoint
		{
			get
			{
				return (Point == null);
			}
		}
		/// <summary>
		/// Reports invalid only when both picks exist and no tangent plane comes back, so an
		/// incomplete selection is never flagged as an error.
		/// </summary>
		public override bool HasInvalidSelection
		{
			get
			{
				if (CurvedSurface == null || Point == null)
					return false;
				return !HasTangentPlane;
			}
		}
		public override string StatusMessage
		{
			get
			{
				if (CurvedSurface == null && Point == null)
					return com.renvonix.executive.locale.LString.getLocalizedString("MSG_SELECT_CYLINDER_POINT");
				
				if (CurvedSurface != null && Point == null)
					return com.renvonix.executive.locale.LString.getLocalizedString("MSG_SELECT_POINT");
				
				if (CurvedSurface == null && Point != null)
					return com.renvonix.executive.locale.LString.getLocalizedString("MSG_SELECT_CYLINDER");
				
				if (!HasTangentPlane)
					return com.renvonix.executive.locale.LString.getLocalizedString("MSG_NON_INTERSECTING_NORMAL");
				
				return base.StatusMessage;
			}
		}
		/// <summary>
		/// Moves the point into world space with its member's transform. It then moves it into the
		/// face's local frame with the inverse of the face member's transform, which is the
		/// identity when there is no member. The face is asked for the tangent plane there, and
		/// that plane is mapped back out; a non-null result means success.
		/// </summary>
		private bool HasTangentPlane
		{
			get
			{
				if (CurvedSurface == null || Point == null)
					return false;
				
				com.renvonix.geometry.PointXYZ pointWs = makePoint(point);
				if (pointMember != null)
					pointWs = pointMember.getTransform().transform(pointWs);
				
				com.renvonix.geometry.TransformXYZ curvedSurfaceTransf = (curvedSurfaceMember != null) ? curvedSurfaceMember.getTransform() : com.renvonix.geometry.TransformXYZ.IDENTITY_TRANSFORM;
				com.renvonix.geometry.PlaneXYZ planeCs = curvedSurface.getSurfaceTangentPlane(curvedSurfaceTransf.invert().transform(pointWs));
				com.renvonix.geometry.PlaneXYZ planeWs = curvedSurfaceTransf.transform(planeCs);
				return (planeWs != null);
			}
		}
	}
}
