/*
 * Holds two point selections and a ratio for a point placed between them, and tells the selection
 * UI what may be picked, whether the result can be committed and which prompt to show. The ratio
 * lives in the RatioInfoHolder base. Each point is kept both as a member and as a remote point
 * producer, and the coincidence test reads the points from the remotes only.
 */
using System;
using com.renvonix.net;
using com.renvonix.geometry;
using com.renvonix.executive.locale;

namespace com.renvonix.design
{
	/// <summary>
	/// Info holder class for generating mid-point between two points.
	/// </summary>
	public class MidRatioPointInfoHolder : RatioInfoHolder
	{
		/// <summary>
		/// Each IRemote is cast explicitly, so a non-null argument that is not an
		/// IRemotePointProducerXYZ throws InvalidCastException here, while null stays null.
		/// </summary>
		public MidRatioPointInfoHolder(IMember point1Member, IRemote point1, IMember point2Member, IRemote point2, double ratio) : base(ratio)
		{
			this.point1Member = point1Member;
			this.point2Member = point2Member;
			point1Remote = (IRemotePointProducerXYZ) point1;		
			point2Remote = (IRemotePointProducerXYZ) point2;		
		}

		public override bool canCommit()
		{
			// A side counts as present if either its remote or its member is set; a side with
			// neither blocks commit before the coincidence test runs.
			if ((point1Remote==null && point1Member==null) ||
                (point2Remote==null && point2Member==null))
			{
				return false;
			}
            return !PointsOverlapping;
		}

        public override bool CoordinateOptionVisible
        {
            get
            {
                return false;
            }
        }
		public virtual IRemotePointProducerXYZ Point1 
		{
			get
			{
				return point1Remote;
			}
		}

		public virtual IRemotePointProducerXYZ Point2 
		{
			get
			{
				return point2Remote;
			}
		}

		public virtual IMember Member1
		{
			get
			{
				return point1Member;
			}
		}

		public virtual IMember Member2 
		{
			get
			{
				return point2Member;
			}
		}

		public override bool CanSelectPoint
		{
			get
			{
				// Point picking stays open until both remotes are set, and PointsOverlapping
				// relies on this to know that both can be read.
				return Point1 == null || Point2 == null;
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

		public override bool CanSelectCurvedSurface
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

        public override string StatusMessage
        {
            get
            {
                // Prompts run from most to least missing input: nothing picked, one point picked,
                // coincident points, then the base message.
                if (Point1 == null && Point2 == null)
                    return LString.getLocalizedString("MSG_SELECT_TWO_POINTS");
                else if (CanSelectPoint)
                {
                    return LString.getLocalizedString("MSG_SELECT_SECOND_POINT");
                }
                else if (PointsOverlapping)
                {
                    return LString.getLocalizedString("MSG_INVALID_POINTS_COINCIDENT");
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
                return PointsOverlapping;
            }
        }

        private bool PointsOverlapping
        {
            get
            {
                // Returning false while a remote is missing keeps the two getPoint calls below
                // from running on null.
                if (CanSelectPoint)
                    return false;
                PointXYZ p1 = point1Remote.getPoint();
                PointXYZ p2 = point2Remote.getPoint();
                return p1.Equals(p2);
            }
        }

        IMember point1Member;
        IMember point2Member;
		IRemotePointProducerXYZ point1Remote;
		IRemotePointProducerXYZ point2Remote;
	}
}
