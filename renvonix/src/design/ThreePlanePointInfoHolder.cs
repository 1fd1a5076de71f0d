/*
 * Holds three selected planes, each with an optional owning member, for a point placed where all
 * three meet, and reports selection state to the UI. Each plane is moved into world space with its
 * member transform before any test. A single point needs two conditions: no two planes are
 * parallel, and the line where two planes meet is not parallel to the remaining plane. The
 * pairwise test always runs first and short-circuits, so intersect is called only on planes
 * already known not to be parallel.
 */
namespace com.renvonix.design
{
	public class ThreePlanePointInfoHolder : PointInfoHolder
	{
		private IMember plane1Member;
		private IMember plane2Member;
		private IMember plane3Member;
		private com.renvonix.geometry.IRemotePlaneProducerXYZ plane1Remote;
		private com.renvonix.geometry.IRemotePlaneProducerXYZ plane2Remote;
		private com.renvonix.geometry.IRemotePlaneProducerXYZ plane3Remote;
		
		public ThreePlanePointInfoHolder(
			IMember plane1Member,
			com.renvonix.net.IRemote plane1,
			IMember plane2Member,
			com.renvonix.net.IRemote plane2,
			IMember plane3Member,
			com.renvonix.net.IRemote plane3)
		{
			this.plane1Member = plane1Member;
			this.plane2Member = plane2Member;
			this.plane3Member = plane3Member;
			// The remotes are cast to plane producers at construction, so a selection that is not
			// one throws here; null remotes pass through.
			this.plane1Remote = (com.renvonix.geometry.IRemotePlaneProducerXYZ) plane1;
			this.plane2Remote = (com.renvonix.geometry.IRemotePlaneProducerXYZ) plane2;
			this.plane3Remote = (com.renvonix.geometry.IRemotePlaneProducerXYZ) plane3;
		}
		public override bool canCommit()
		{
			// A slot counts as empty only when both its remote and its member are null.
			if ((this.plane1Remote == null && this.plane1Member == null) || 
				(this.plane2Remote == null && this.plane2Member == null) || 
				(this.plane3Remote == null && this.plane3Member == null))
				return false;
			return noTwoPlanesAreParallel() && !intersectionAxisParallelToThirdPlane();
		}
		public virtual com.renvonix.geometry.IRemotePlaneProducerXYZ Plane1
		{
			get
			{
				return plane1Remote;
			}
		}
		public virtual com.renvonix.geometry.IRemotePlaneProducerXYZ Plane2
		{
			get
			{
				return plane2Remote;
			}
		}
		public virtual com.renvonix.geometry.IRemotePlaneProducerXYZ Plane3
		{
			get
			{
				return plane3Remote;
			}
		}
		public virtual IMember Member1
		{
			get
			{
				return plane1Member;
			}
		}
		public virtual IMember Member2
		{
			get
			{
				return plane2Member;
			}
		}
		public virtual IMember Member3
		{
			get
			{
				return plane3Member;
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
		public override bool CanSelectPlane
		{
			get
			{
				// Plane picks stay open until all three slots hold a plane.
				return (this.Plane1 == null || this.Plane2 == null || this.Plane3 == null);
			}
		}
		public override bool CanSelectCurvedSurface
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
		public override bool CanSelectAxis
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
				if (this.Plane1 == null || this.Plane2 == null || this.Plane3 == null)
					return com.renvonix.executive.locale.LString.getLocalizedString("MSG_SELECT_INTERSECTING_PLANES_POINT");
				
				if (!noTwoPlanesAreParallel() || intersectionAxisParallelToThirdPlane())
					return com.renvonix.executive.locale.LString.getLocalizedString("MSG_NO_INTERSECTION_POINT");
				
				return base.StatusMessage;
			}
		}
		public override bool HasInvalidSelection
		{
			get
			{
				if (this.Plane1 == null || this.Plane2 == null || this.Plane3 == null)
					return false;
				
				return !noTwoPlanesAreParallel() || intersectionAxisParallelToThirdPlane();
			}
		}
		/// <summary>
		/// Compares every pair of the three world-space planes; any one parallel pair means there
		/// is no single meeting point.
		/// </summary>
		private bool noTwoPlanesAreParallel()
		{
			com.renvonix.geometry.PlaneXYZ plane1Ws = this.plane1Remote.getPlane();
			if (this.plane1Member != null)
				plane1Ws = this.plane1Member.getTransform().transform(plane1Ws);
			
			com.renvonix.geometry.PlaneXYZ plane2Ws = this.plane2Remote.getPlane();
			if (this.plane2Member != null)
				plane2Ws = this.plane2Member.getTransform().transform(plane2Ws);
			
			com.renvonix.geometry.PlaneXYZ plane3Ws = this.plane3Remote.getPlane();
			if (this.plane3Member != null)
				plane3Ws = this.plane3Member.getTransform().transform(plane3Ws);
			
			return (!plane1Ws.isParallel(plane2Ws) && !plane1Ws.isParallel(plane3Ws) && !plane2Ws.isParallel(plane3Ws));
		}
		/// <summary>
		/// Tests the line of plane1 and plane2 against plane3, and the line of plane2 and plane3
		/// against plane1. Example: planes z=0 and x=0 meet along the y-axis. The plane x+z=1 has
		/// normal (1,0,1), which is perpendicular to (0,1,0), so the line runs parallel to that
		/// plane. No single point exists even though no two of the three planes are parallel.
		/// </summary>
		private bool intersectionAxisParallelToThirdPlane()
		{
			com.renvonix.geometry.PlaneXYZ plane1Ws = this.plane1Remote.getPlane();
			if (this.plane1Member != null)
				plane1Ws = this.plane1Member.getTransform().transform(plane1Ws);
			
			com.renvonix.geometry.PlaneXYZ plane2Ws = this.plane2Remote.getPlane();
			if (this.plane2Member != null)
				plane2Ws = this.plane2Member.getTransform().transform(plane2Ws);
			
			com.renvonix.geometry.PlaneXYZ plane3Ws = this.plane3Remote.getPlane();
			if (this.plane3Member != null)
				plane3Ws = this.plane3Member.getTransform().transform(plane3Ws);
			
			return (plane1Ws.intersect(plane2Ws).isParallel(plane3Ws) || 
			        plane2Ws.intersect(plane3Ws).isParallel(plane1Ws));
		}
	}
}
