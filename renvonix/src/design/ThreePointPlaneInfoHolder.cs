/*
 * Holds three selected points, each with an optional owning member, for a plane through them, and
 * tells the UI which picks remain and whether the set is usable. Only point picks are offered, and
 * only until all three slots are filled. After that, threePointsOnSameLine decides validity:
 * collinear points give no single plane, so canCommit refuses, and the status text and invalid
 * flag report it.
 */
namespace com.renvonix.design
{
	public class ThreePointPlaneInfoHolder : PlaneInfoHolder
	{
		private IMember point1Member;
		private IMember point2Member;
		private IMember point3Member;
		private com.renvonix.net.IRemote point1;
		private com.renvonix.net.IRemote point2;
		private com.renvonix.net.IRemote point3;
		public ThreePointPlaneInfoHolder(
			IMember point1Member,
			com.renvonix.net.IRemote point1,
			IMember point2Member,
			com.renvonix.net.IRemote point2,
			IMember point3Member,
			com.renvonix.net.IRemote point3)
		{
			this.point1 = point1;
			this.point2 = point2;
			this.point3 = point3;
			this.point1Member = point1Member;
			this.point2Member = point2Member;
			this.point3Member = point3Member;
		}
		
		public override bool canCommit()
		{
			if (Point1 == null || Point2 == null || Point3 == null)
				return false;
			
			return !threePointsOnSameLine();
		}
		
		public virtual com.renvonix.net.IRemote Point1
		{
			get
			{
				return point1;
			}
		}
		public virtual com.renvonix.net.IRemote Point2
		{
			get
			{
				return point2;
			}
		}
		public virtual com.renvonix.net.IRemote Point3
		{
			get
			{
				return point3;
			}
		}
		public virtual IMember Point1Member
		{
			get
			{
				return point1Member;
			}
		}
		public virtual IMember Point2Member
		{
			get
			{
				return point2Member;
			}
		}
		public virtual IMember Point3Member
		{
			get
			{
				return point3Member;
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
				return (Point1 == null || Point2 == null || Point3 == null);
			}
		}
		public override bool HasInvalidSelection
		{
			get
			{
				// Invalid only once all three points are chosen; an incomplete set is not an
				// error.
				return (!CanSelectPoint && threePointsOnSameLine());
			}
		}
		public override string StatusMessage
		{
			get
			{
				// Missing points are reported before collinearity, so the line test only runs on a
				// full set.
				if (CanSelectPoint)
					return com.renvonix.executive.locale.LString.getLocalizedString("MSG_SELECT_THREE_POINTS");
				
				if (threePointsOnSameLine())
					return com.renvonix.executive.locale.LString.getLocalizedString("MSG_COLLINEAR_POINTS");
				
				return base.StatusMessage;
			}
		}
		
		/// <summary>
		/// Moves each point to world space with its member transform, then compares the vectors
		/// from point2 to point1 and from point2 to point3. Example: (0,0,0), (1,1,1) and (2,2,2)
		/// give (-1,-1,-1) and (1,1,1), which are parallel, so the points are reported as lying on
		/// one line.
		/// </summary>
		private bool threePointsOnSameLine()
		{
			com.renvonix.geometry.PointXYZ point1Ws = makePoint(point1);
			com.renvonix.geometry.PointXYZ point2Ws = makePoint(point2);
			com.renvonix.geometry.PointXYZ point3Ws = makePoint(point3);
			if (point1Member != null)
				point1Ws = point1Member.getTransform().transform(point1Ws);
			if (point2Member != null)
				point2Ws = point2Member.getTransform().transform(point2Ws);
			if (point3Member != null)
				point3Ws = point3Member.getTransform().transform(point3Ws);
			
			return (point1Ws.subtract(point2Ws).asVector().isParallel(
			        point3Ws.subtract(point2Ws).asVector()));
		}
	}
}
