/*
 * Holds two selected axes, each with an optional owning member, for a plane through both, and
 * drives the selection UI. Axis and edge picks are both accepted until both slots are filled. Each
 * pick must yield a straight axis through makeAxis, and in world space the two axes must lie in
 * one plane without being collinear. canCommit applies these tests directly, while
 * AreAxesStraight, AreAxesPlanar and AreAxesCollinear feed the status text and the invalid flag.
 */
namespace com.renvonix.design
{
	public class TwoAxesPlaneInfoHolder : PlaneInfoHolder
	{
		private IMember axis1Member;
		private IMember axis2Member;
		private com.renvonix.net.IRemote axis1Remote;
		private com.renvonix.net.IRemote axis2Remote;
		public TwoAxesPlaneInfoHolder(
			IMember axis1Member,
			com.renvonix.net.IRemote axis1,
			IMember axis2Member,
			com.renvonix.net.IRemote axis2)
		{
			this.axis1Member = axis1Member;
			this.axis2Member = axis2Member;
			this.axis1Remote = axis1;
			this.axis2Remote = axis2;
		}
		public virtual com.renvonix.net.IRemote Axis1
		{
			get
			{
				return axis1Remote;
			}
		}
		public virtual com.renvonix.net.IRemote Axis2
		{
			get
			{
				return axis2Remote;
			}
		}
		public virtual IMember Member1
		{
			get
			{
				return axis1Member;
			}
		}
		public virtual IMember Member2
		{
			get
			{
				return axis2Member;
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
				return (Axis1 == null || Axis2 == null);
			}
		}
		public override bool CanSelectEdge
		{
			get
			{
				return (Axis1 == null || Axis2 == null);                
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
				return false;
			}
		}
		public override bool HasInvalidSelection
		{
			get
			{
				// Only a complete pair can be invalid; then a non-straight pick, a non-coplanar
				// pair or a collinear pair each counts.
				return (!CanSelectAxis && (!AreAxesStraight || !AreAxesPlanar ||
					AreAxesCollinear));
			}
		}
		public override string StatusMessage
		{
			get
			{
				// Straightness is checked before completeness, so a single pick that makeAxis
				// cannot turn into an axis is reported at once instead of a prompt for the second
				// axis.
				if (!AreAxesStraight)
					return com.renvonix.executive.locale.LString.getLocalizedString("MSG_INVALID_STRAIGHT_EDGE");
				
				if (CanSelectAxis)
					return com.renvonix.executive.locale.LString.getLocalizedString("MSG_SELECT_TWO_AXES_PLANE");
				
				if (!AreAxesPlanar)
					return com.renvonix.executive.locale.LString.getLocalizedString("MSG_NON_COPLANAR_AXES");
				
				if (AreAxesCollinear)
					return com.renvonix.executive.locale.LString.getLocalizedString("MSG_INVALID_COLLINEAR_AXES");
				
				return base.StatusMessage;
			}
		}
		public override bool canCommit()
		{
			if (Axis1 == null || Axis2 == null)
				return false;
			
			com.renvonix.geometry.AxisXYZ axis1Ws = makeAxis(axis1Remote);
			com.renvonix.geometry.AxisXYZ axis2Ws = makeAxis(axis2Remote);
			
			if (axis1Member != null)
				axis1Ws = axis1Member.getTransform().transform(axis1Ws);
			if (axis2Member != null)
				axis2Ws = axis2Member.getTransform().transform(axis2Ws);
			
			// A null axis after conversion and transform blocks commit before the geometric tests
			// run.
			return (axis1Ws != null && axis2Ws != null && 
			        axis1Ws.isPlanarWith(axis2Ws) && 
			        !axis1Ws.isCollinear(axis2Ws, false));
		}
		private bool AreAxesStraight
		{
			get
			{
				if (Axis1 != null && makeAxis(axis1Remote) == null)
					return false;
				if (Axis2 != null && makeAxis(axis2Remote) == null)
					return false;
				
				return true;
			}
		}
		private bool AreAxesPlanar
		{
			get
			{
				// Returns false until both straight axes exist, so the result only means something
				// alongside the completeness and straightness checks.
				if (!CanSelectAxis && AreAxesStraight)
				{
					com.renvonix.geometry.AxisXYZ axis1Ws = makeAxis(axis1Remote);
					com.renvonix.geometry.AxisXYZ axis2Ws = makeAxis(axis2Remote);
					
					if (axis1Member != null)
						axis1Ws = axis1Member.getTransform().transform(axis1Ws);
					if (axis2Member != null)
						axis2Ws = axis2Member.getTransform().transform(axis2Ws);
					
					return axis1Ws.isPlanarWith(axis2Ws);
				}
				
				return false;
			}
		}
		private bool AreAxesCollinear
		{
			get
			{
				// Like AreAxesPlanar, this yields false until both straight axes are present, so
				// an incomplete pair is never reported as collinear.
				if (!CanSelectAxis && AreAxesStraight)
				{
					com.renvonix.geometry.AxisXYZ axis1Ws = makeAxis(axis1Remote);
					com.renvonix.geometry.AxisXYZ axis2Ws = makeAxis(axis2Remote);
					
					if (axis1Member != null)
						axis1Ws = axis1Member.getTransform().transform(axis1Ws);
					if (axis2Member != null)
						axis2Ws = axis2Member.getTransform().transform(axis2Ws);
					
					return axis1Ws.isCollinear(axis2Ws, false);
				}
				
				return false;
			}
		}
		/// <summary>
		/// Returns null for an empty slot; otherwise it converts the remote and applies the member
		/// transform when there is one.
		/// </summary>
		private com.renvonix.geometry.AxisXYZ getTransformedAxis(IMember axisMember, com.renvonix.net.IRemote axisRemote)
		{
			if (axisRemote == null)
				return null;
			
			com.renvonix.geometry.AxisXYZ axis = makeAxis(axisRemote);
			if (axisMember != null)
				axis = axisMember.getTransform().transform(axis);
			
			return axis;
		}
	}
}
