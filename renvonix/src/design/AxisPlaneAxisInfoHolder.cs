/*
 * Holds the axis and the plane picked for an axis-plus-plane selection, each with the member whose
 * transform places it. It tells the selection UI what may still be picked, which message to show
 * and whether the pair can be committed. Both geometry checks build the plane and axis with
 * makePlane and makeAxis and map each through its own member's transform, using identity when the
 * member is null. They then test perpendicularity, so HasInvalidSelection and canCommit judge the
 * same transformed geometry. Each kind of pick is closed off once its slot is filled.
 */
namespace com.renvonix.design{
	using System;
	using Point = System.Drawing.Point;
	using TransformXYZ=com.renvonix.geometry.TransformXYZ;
	using AxisXYZ=com.renvonix.geometry.AxisXYZ;
	using PlaneXYZ=com.renvonix.geometry.PlaneXYZ;
	using LString = com.renvonix.executive.locale.LString;
	using IRemote = com.renvonix.net.IRemote;
	
	public class AxisPlaneAxisInfoHolder:AxisInfoHolder
	{
		virtual public com.renvonix.net.IRemote Plane
		{
			get
			{
				return plane;
			}
			
		}
		virtual public com.renvonix.net.IRemote Axis
		{
			get
			{
				return axis;
			}
			
		}
		virtual public IMember PlaneMember
		{
			get
			{
				return planeMember;
			}
			
		}
		virtual public IMember AxisMember
		{
			get
			{
				return axisMember;
			}
			
		}
		/// <summary>
		/// Only a distance is shown for this selection, and it appears once canCommit passes: both
		/// picks are present and they are not perpendicular.
		/// </summary>
		override public bool AngleVisible
		{
			get
			{
				return false;
			}
			
		}
		override public bool DistanceVisible
		{
			get
			{
				return canCommit();
			}
			
		}
		override public bool CanSelectAxis
		{
			get
			{
				return (Axis == null);
			}
			
		}
		/// <summary>
		/// Edges, like axes, are offered only while the axis slot is empty.
		/// </summary>
		override public bool CanSelectEdge
		{
			get
			{
				return (Axis == null);
			}
			
		}
		override public bool CanSelectPlane
		{
			get
			{
				return (Plane == null);
			}
			
		}
		override public bool CanSelectCurvedSurface
		{
			get
			{
				return false;
			}
			
		}
		override public bool CanSelectPoint
		{
			get
			{
				return false;
			}
			
		}
		override public bool HasInvalidSelection
		{
			get
			{
				return AreAxisPlanePerpendicular;
			}
			
		}
		
		/////////////////////////////////////////////////////////////////////////////////////////////////
		//
		// Status Message
		//
		/////////////////////////////////////////////////////////////////////////////////////////////////
		
		
		override public System.String StatusMessage
		{
			get
			{
				// The messages are checked in order: both picks missing, axis missing, plane
				// missing, then the perpendicular case. A valid pair falls through to the base
				// message.
				if ((Plane == null) && (Axis == null))
				{
					return LString.getLocalizedString("MSG_SELECT_PLANE_AXIS");
				}
				else if ((Plane != null) && (Axis == null))
				{
					return LString.getLocalizedString("MSG_SELECT_AXIS");
				}
				else if ((Plane == null) && (Axis != null))
				{
					return LString.getLocalizedString("MSG_SELECT_PLANE");
				}
				else if (AreAxisPlanePerpendicular)
				{
					return LString.getLocalizedString("MSG_INVALID_PERPENDICULAR_AXIS_PLANE");
				}
				return base.StatusMessage;
			}
			
		}
		private bool AreAxisPlanePerpendicular
		{
			get
			{
				// False whenever either pick is missing or cannot be turned into geometry, so an
				// incomplete selection is never reported as invalid.
				if (Plane == null || Axis == null)
				{
					return false;
				}
				PlaneXYZ myPlane = makePlane(plane);
				AxisXYZ myAxis = makeAxis(axis);
				if (myPlane == null || myAxis == null)
				{
					return false;
				}
				// Each piece is moved into common space by its own member's transform before the
				// comparison. A null member means the geometry is used as built.
				PlaneXYZ trfMyPlane = (planeMember == null?TransformXYZ.IDENTITY_TRANSFORM:planeMember.getTransform()).transform(myPlane);
				AxisXYZ trfMyAxis = (axisMember == null?TransformXYZ.IDENTITY_TRANSFORM:axisMember.getTransform()).transform(myAxis);
				return trfMyAxis.isPerpendicular(trfMyPlane);
			}
			
		}
		private IMember axisMember;
		private IMember planeMember;
		private com.renvonix.net.IRemote axis;
		private com.renvonix.net.IRemote plane;
		
		public AxisPlaneAxisInfoHolder(IMember axisMember, com.renvonix.net.IRemote axis, IMember planeMember, com.renvonix.net.IRemote plane)
		{
			this.axis = axis;
			this.plane = plane;
			this.axisMember = axisMember;
			this.planeMember = planeMember;
		}

		/// <summary>
		/// True only for a complete pair whose transformed axis is not perpendicular to the
		/// transformed plane. A null from makePlane or makeAxis also refuses commit.
		/// </summary>
		public override bool canCommit()
		{
			if ((Plane == null || Axis == null))
			{
				return false;
			}

			PlaneXYZ myPlane = makePlane(plane);
			AxisXYZ myAxis = makeAxis(axis);

			if ((myPlane == null || myAxis == null))
			{
				return false;
			}
			TransformXYZ pIdXfrm = (planeMember == null?TransformXYZ.IDENTITY_TRANSFORM:planeMember.getTransform());
			TransformXYZ aIdXfrm = (axisMember == null?TransformXYZ.IDENTITY_TRANSFORM:axisMember.getTransform());
			PlaneXYZ pXfrm = pIdXfrm.transform(myPlane);
			AxisXYZ aXfrm = aIdXfrm.transform(myAxis);

			if (aXfrm.isPerpendicular(pXfrm))
			{
				return false;
			}
			return true;
		}
	}
}
