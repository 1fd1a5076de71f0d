/*
 * Holds one selected face, with its optional owning member, for a point defined on a toroidal
 * face. Only curved-surface picks are offered, and only until a face is chosen. A face counts as
 * valid only if it reports Toroidal.
 */
namespace com.renvonix.design
{
	public class ToroidPointInfoHolder : PointInfoHolder
	{
		private IMember faceMember;
		private com.renvonix.topology.IFace face;
		public ToroidPointInfoHolder(IMember faceMember, com.renvonix.topology.IFace face)
		{
			this.faceMember = faceMember;
			this.face = face;
		}
		public override bool canCommit()
		{
			return (face != null && face.Toroidal);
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
		public virtual IMember FaceMember
		{
			get
			{
				return faceMember;
			}
		}
		public virtual com.renvonix.topology.IFace Face
		{
			get
			{
				return face;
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
				return (Face == null);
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
				// Face is known to be non-null here because CanSelectCurvedSurface is false;
				// otherwise && stops before Toroidal is read.
				return (!CanSelectCurvedSurface && !Face.Toroidal);
			}
		}
		public override string StatusMessage
		{
			get
			{
				// A toroidal face, like no face at all, falls back to the base message.
				if (Face != null && !Face.Toroidal)
					return com.renvonix.executive.locale.LString.getLocalizedString("MSG_INVALID_TOROID_FACE");
				
				return base.StatusMessage;
			}
		}
	}
}
