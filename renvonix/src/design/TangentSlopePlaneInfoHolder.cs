/*
 * Holds a plane and a curved face, each with an optional owning member, for a plane tangent to the
 * face and constrained by the chosen plane, and reports selection state to the UI. Both picks are
 * needed, and IsSelectionTangent does the geometric test that canCommit, HasInvalidSelection and
 * StatusMessage rely on once both exist. versionID chooses which face query runs and isReversed is
 * passed to one of them; isAxis is only stored and exposed.
 */
namespace com.renvonix.design
{
	public class TangentSlopePlaneInfoHolder : PlaneInfoHolder
	{
		private IMember curvedSurfaceMember;
		private IMember planeMember;
		private com.renvonix.topology.IFace curvedSurface;
		private com.renvonix.net.IRemote plane;
		private bool isAxis;
		private bool isReversed;
		/// <summary>
		/// Zero selects the plain tangent-plane query in IsSelectionTangent; any other value
		/// selects the symmetry-axis query.
		/// </summary>
		private int versionID;
		
		public TangentSlopePlaneInfoHolder(
			IMember planeMember,
			com.renvonix.net.IRemote plane,
			IMember curvedSurfaceMember,
			com.renvonix.topology.IFace curvedSurface,
			bool isAxis, 
			bool isReversed, 
			int versionID)
		{
			this.curvedSurface = curvedSurface;
			this.plane = plane;
			this.curvedSurfaceMember = curvedSurfaceMember;
			this.planeMember = planeMember;
			this.isAxis = isAxis;
			this.isReversed = isReversed;
			this.versionID  = versionID;
		}
		
		public override bool canCommit()
		{
			if (CurvedSurface == null || Plane == null)
				return false;
			
			return IsSelectionTangent;
		}
		
		public virtual com.renvonix.topology.IFace CurvedSurface
		{
			get
			{
				return curvedSurface;
			}
		}
		public virtual com.renvonix.net.IRemote  Plane
		{
			get
			{
				return plane;
			}
		}
		public virtual IMember CurvedSurfaceMember
		{
			get
			{
				return curvedSurfaceMember;
			}
		}
		public virtual IMember PlaneMember
		{
			get
			{
				return planeMember;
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
		public virtual bool IsAxis
		{
			get
			{
				return isAxis;
			}
		}
		public virtual bool IsReversed
		{
			get
			{
				return isReversed;
			}
		}
		public virtual int VersionID
		{
			get
			{
				return versionID;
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
				return (Plane == null);
			}
		}
		public override bool CanSelectCurvedSurface
		{
			get
			{
				return (CurvedSurface == null);
			}
		}
		/// <summary>
		/// Point picks follow the plane slot: they are allowed only while no plane is chosen.
		/// </summary>
		public override bool CanSelectPoint
		{
			get
			{
				return CanSelectPlane;
			}
		}
		public override bool HasInvalidSelection
		{
			get
			{
				if (CurvedSurface == null || Plane == null)
					return false;
				return !IsSelectionTangent;
			}
		}
		public override string StatusMessage
		{
			get
			{
				if (CurvedSurface == null && Plane == null)
					return com.renvonix.executive.locale.LString.getLocalizedString("MSG_SELECT_CYLINDER_PLANE");
				
				if (CurvedSurface != null && Plane == null)
					return com.renvonix.executive.locale.LString.getLocalizedString("MSG_SELECT_PLANE");
				
				if (CurvedSurface == null && Plane != null)
					return com.renvonix.executive.locale.LString.getLocalizedString("MSG_SELECT_CYLINDER");
				
				// Reached only with both picks present, so this message reports a failed tangent
				// test rather than a missing selection.
				if (!IsSelectionTangent)
					return com.renvonix.executive.locale.LString.getLocalizedString("MSG_NON_INTERSECTING_NORMAL");
				
				return base.StatusMessage;
			}
		}
		/// <summary>
		/// Builds the plane from the remote and moves it into world space with its member
		/// transform. It then moves it into the face's local frame with the inverse face transform,
		/// using the identity for any missing member. The face query runs in that frame, and
		/// success means it returned a non-null plane. Example: versionID 3 with isReversed true
		/// calls getSymmetryAxisTangentPlane(planeCs, true).
		/// </summary>
		private bool IsSelectionTangent
		{
			get
			{
				if (CurvedSurface == null || Plane == null)
					return false;
				
				com.renvonix.geometry.PlaneXYZ planeWs = makePlane(plane);
				
				com.renvonix.geometry.TransformXYZ planeTransf = (planeMember == null) ? com.renvonix.geometry.TransformXYZ.IDENTITY_TRANSFORM : planeMember.getTransform();
				com.renvonix.geometry.TransformXYZ curvedSurfaceTransf = (curvedSurfaceMember == null) ? com.renvonix.geometry.TransformXYZ.IDENTITY_TRANSFORM : curvedSurfaceMember.getTransform();
				com.renvonix.geometry.PlaneXYZ planeCs = curvedSurfaceTransf.invert().transform(planeTransf.transform(planeWs));
				
				if (versionID == 0)
				{
					return (curvedSurface.getTangentPlane(planeCs) != null);
				}
				else
				{
					return (curvedSurface.getSymmetryAxisTangentPlane(planeCs, isReversed) != null);
				}
			}
		}
	}
}
