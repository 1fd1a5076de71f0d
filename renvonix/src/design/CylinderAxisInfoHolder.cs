namespace com.renvonix.design
{
	/// <summary>
	/// The class holds all the information related to the selection of an axis or a cylinder
	/// face.  This class is not to be confused with com.renvonix.design.Axis.  The latter class is
	/// a representation of an axis and its properties.  This one is a holder of information related
	/// to the selection of an axis, and the conversion of this selection into a real instance of an
	/// axis.  This class is used by both Part Modelling and Assembly Modelling at different stages.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(true)]
	public class CylinderAxisInfoHolder : com.renvonix.design.AxisInfoHolder
	{
		private IMember curvedSurfaceMember = null;
		private com.renvonix.topology.IFace curvedSurface = null;

		/// <summary>
		/// Either argument may be null; both are stored without checks.
		/// </summary>
		public CylinderAxisInfoHolder(IMember curvedSurfaceMember, com.renvonix.topology.IFace curvedSurface)
			: base()
		{
			this.curvedSurface = curvedSurface;
			this.curvedSurfaceMember = curvedSurfaceMember;
		}


		/// <summary>
		/// The curved surface on which the axis lies.
		/// </summary>
		public virtual com.renvonix.topology.IFace CurvedSurface
		{
			get
			{
				return (curvedSurface);
			}
		}


		/// <summary>
		/// The computer representation of the curved surface member.  This is the actual, selectable
		/// curved surface in the design that is not topologically connected to any other entity.  A
		/// member increases efficiency and robustness across various applications.
		/// </summary>
		public virtual IMember CurvedSurfaceMember
		{
			get
			{
				return (curvedSurfaceMember);
			}
		}


		/// <summary>
		/// This value is false when editing a cylinder axis because we do not currently support
		/// including an angle constraint on the selection of a cylinder axis.
		/// </summary>
		public override bool AngleVisible
		{
			get
			{
				return (false);
			}
		}


		/// <summary>
		/// This value is false when editing a cylinder axis because we do not currently support
		/// including a distance constraint on the selection of a cylinder axis.
		/// </summary>
		public override bool DistanceVisible
		{
			get
			{
				return (false);
			}
		}


		/// <summary>
		/// Always true: the face given at construction is enough, and no angle or distance entry is
		/// needed.
		/// </summary>
		public override bool canCommit()
		{
			return (true);
		}
	}
}
