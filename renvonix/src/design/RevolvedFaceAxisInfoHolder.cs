/*
 * Holds a selected face and its member for an axis derived from a curved surface. Only a curved
 * surface can be picked, and only until one is held. Axis, edge, plane and point picking stay off,
 * and the angle and distance inputs are hidden. Commit depends only on the face being set; the
 * member is not checked.
 */
using com.renvonix.executive.locale;
using com.renvonix.net;
using com.renvonix.topology;

namespace com.renvonix.design
{
	/// <summary>
	/// Info holder class for generating an axis from a curved surface (Cylinder).
	/// </summary>
	public class RevolvedFaceAxisInfoHolder : AxisInfoHolder
	{
		/// <summary>
		/// The face arrives already typed as IFace, so no cast is made here and nothing in this
		/// class confirms that the face is curved.
		/// </summary>
		public RevolvedFaceAxisInfoHolder(IMember curvedSurfaceMember, IFace curvedSurface) 
		{
			this.curvedSurface = curvedSurface;
            this.curvedSurfaceMember = curvedSurfaceMember;
		}

		public override bool canCommit()
		{
            return CurvedSurface != null;
		}

        public virtual IFace CurvedSurface 
		{
			get
			{
				return curvedSurface;
			}
		}

        public virtual IMember CurvedSurfaceMember
        {
            get
            {
                return curvedSurfaceMember;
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
                return CurvedSurface == null;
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
                // Reusing CanSelectCurvedSurface ties the prompt to the selection state: the
                // cylinder prompt shows while no face is held, and the base message shows
                // afterwards.
                if (CanSelectCurvedSurface)
                    return LString.getLocalizedString("MSG_SELECT_CYLINDER");
                else
                    return base.StatusMessage;
            }
        }
        IMember curvedSurfaceMember;
        IFace curvedSurface;
    }
}
