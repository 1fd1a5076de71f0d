/*
 * Keeps a selected plane and its member for an offset plane, and drives the selection UI. Only a
 * plane can be picked until one is held, points stay selectable throughout, and the distance input
 * is shown while the angle input is hidden. Committing depends only on the plane being set.
 */
using com.renvonix.executive.locale;
using com.renvonix.net;

namespace com.renvonix.design
{
	/// <summary>
	/// Info holder class for generating offset plane from an existing plane.
	/// </summary>
	public class OffsetPlaneInfoHolder : PlaneInfoHolder
	{
		/// <summary>
		/// Both arguments are stored as given, and either may be null.
		/// </summary>
		public OffsetPlaneInfoHolder(IMember member, IRemote plane) 
		{
			this.plane = plane;
			this.member = member;
		}

		public override bool canCommit()
		{
            // The member is not checked, so a plane with a null member is enough to commit.
            return Plane != null;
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
                return true;
            }
        }
		public virtual IMember Member 
		{
			get
			{
				return member;
			}
		}

		public virtual IRemote Plane 
		{
			get
			{
				return plane;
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
                return Plane == null;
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
                return true;
            }
        }

        public override string StatusMessage
        {
            get
            {
                // Once a plane is held, the prompt moves on to asking for the offset distance.
                if (Plane == null)
                    return LString.getLocalizedString("MSG_SELECT_PLANE");
                else
                    return LString.getLocalizedString("MSG_ENTER_OFFSET_PLANE_DISTANCE");
            }
        }

        IMember member;
		IRemote plane;
	}
}
