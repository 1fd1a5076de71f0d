/*
 * Holds the plane, the axis and their members chosen for placing a catalog feature, along with an
 * angle offset and an origin offset vector. It shows the angle and hides the distance. Its commit
 * test works on the raw geometry from makePlane and makeAxis, without applying the members'
 * transforms.
 */
namespace com.renvonix.design{
	using TransformXYZ = com.renvonix.geometry.TransformXYZ;
	using AngleUV = com.renvonix.geometry.AngleUV;
	using AxisXYZ = com.renvonix.geometry.AxisXYZ;
	using PlaneXYZ = com.renvonix.geometry.PlaneXYZ;
	using VectorXYZ = com.renvonix.geometry.VectorXYZ;
	using IRemote = com.renvonix.net.IRemote;
	using IAngleParameter = com.renvonix.parametrics.IAngleParameter;
	
	public class CatalogFeaturePlaneInfoHolder:PlaneInfoHolder
	{
		virtual public com.renvonix.net.IRemote Axis
		{
			get
			{
				return axis;
			}
			
		}
		virtual public com.renvonix.net.IRemote Plane
		{
			get
			{
				return plane;
			}
			
		}
		virtual public IMember AxisMember
		{
			get
			{
				return axisMember;
			}
			
		}
		virtual public IMember PlaneMember
		{
			get
			{
				return planeMember;
			}
			
		}
		override public bool AngleVisible
		{
			get
			{
				return true;
			}
			
		}
		override public bool DistanceVisible
		{
			get
			{
				return false;
			}
			
		}
		/// <summary>
		/// Returned as given to the constructor; no member of this holder reads or changes it.
		/// </summary>
		virtual public VectorXYZ OriginOffset
		{
			get
			{
				return originOffset;
			}
			
		}

		private IMember axisMember;
		private IMember planeMember;
		private com.renvonix.net.IRemote axis;
		private com.renvonix.net.IRemote plane;
		private VectorXYZ originOffset;
		
		public CatalogFeaturePlaneInfoHolder(IMember planeMember, 
			com.renvonix.net.IRemote plane, IMember axisMember, 
			com.renvonix.net.IRemote axis, IAngleParameter angleOffset, 
			VectorXYZ originOffset)
		{
			this.plane = plane;
			this.axis = axis;
			this.planeMember = planeMember;
			this.axisMember = axisMember;
			// The angle offset is stored through the base class Angle property rather than in a
			// field here, so it is read back through Angle.
			base.Angle = angleOffset;
			this.originOffset = originOffset;
		}

		/// <summary>
		/// Commit is refused when the plane normal is parallel to the axis direction. The test uses
		/// the untransformed geometry, and commit is refused when makePlane or makeAxis yields
		/// null.
		/// </summary>
		public override bool canCommit()
		{
			PlaneXYZ myPlane = makePlane(plane);
			AxisXYZ myAxis = makeAxis(axis);
			if (myPlane == null || myAxis == null)
				return false;
			return !(myPlane.normal.isParallel(myAxis.direction));
		}
	}
}
