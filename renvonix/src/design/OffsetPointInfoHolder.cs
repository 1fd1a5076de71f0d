/*
 * Holds a picked point and a set of coordinate parameters for placing a point offset from it. The
 * point is asked for first. After that, a missing coordinate array is flagged as an invalid
 * selection and chooses the status prompt. Coordinate entry is shown and the ratio option is
 * hidden.
 */
using com.renvonix.net;
using com.renvonix.geometry;
using com.renvonix.parametrics;
using com.renvonix.executive.locale;

namespace com.renvonix.design
{
	public class OffsetPointInfoHolder : PointInfoHolder
	{
		public OffsetPointInfoHolder(IMember pointMember, IRemote point, IDoubleParameter[] coordinates)
		{
			this.pointMember = pointMember;
			// The explicit cast throws InvalidCastException for a remote that is not a point
			// producer; null passes through.
			pointRemote = (IRemotePointProducerXYZ) point;
			this.coordinates = coordinates;
		}

		public override bool canCommit()
		{
			return (PointRemote != null) && (Coordinates != null);
		}

        public virtual IDoubleParameter[] Coordinates
        {
            get
            {
                return coordinates;
            }
        }

        public virtual IMember PointMember
        {
            get
            {
                return pointMember;
            }
        }

        public virtual IRemotePointProducerXYZ PointRemote {
			get 
			{
				return pointRemote;
			}
		}

        public override bool CoordinateOptionVisible {
            get 
            {
                return true;
            }
        }

        public override bool RatioOptionVisible
        {
            get
            {
                return false;
            }
        }

		public override bool CanSelectPoint {
			get
            {
                return PointRemote == null;
			}
		}

        public override string StatusMessage
        {
            get
            {
                // The point prompt comes first, so a missing coordinate array is reported only
                // once a point exists.
                if (CanSelectPoint)
                    return LString.getLocalizedString("MSG_SELECT_POINT");
                else if (Coordinates == null)
                    return LString.getLocalizedString("MSG_INVALID_COORDINATES");
                else
                    return LString.getLocalizedString("MSG_ENTER_COORDINATES");
            }
        }

        public override bool HasInvalidSelection
        {
            get
            {
                // This matches the middle status branch, so the UI marks the selection invalid
                // exactly when that message is shown.
                return PointRemote != null && Coordinates == null;
            }
        }

        IMember pointMember;
		IRemotePointProducerXYZ pointRemote;
		IDoubleParameter[] coordinates;
	}
}
