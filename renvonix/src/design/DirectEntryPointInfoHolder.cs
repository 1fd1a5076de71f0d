using com.renvonix.executive.locale;
using com.renvonix.geometry;

namespace com.renvonix.design
{
	/// <summary>
	/// The class holds all the information relevant to the selection of a point a full coordinate
	/// point or a ratio point, and just requires the coordinates to complete its creation.
	/// Because either point type can be selected from this holder, the logic for producing the
	/// specific type of point is not performed here.  This class is not to be confused with
	/// com.renvonix.design.Point.  The latter class is a representation of a point and its properties.
	/// This one is a holder of information related to the selection of a point, and the subsequent
	/// conversion of this selection into a real instance of a point.  This class is used by both
	/// Part Modelling and Assembly Modelling at different stages.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(true)]
	public class DirectEntryPointInfoHolder : com.renvonix.design.PointInfoHolder
	{
		/// <summary>
		/// The array is kept as given; callers share it.
		/// </summary>
		private com.renvonix.parametrics.IDoubleParameter[] coordinates = null;

		public DirectEntryPointInfoHolder(com.renvonix.parametrics.IDoubleParameter[] coordinates)
			: base()
		{
			this.coordinates = coordinates;
		}


		/// <summary>
		/// This value is true when editing a direct entry point because a direct entry point is
		/// given by its coordinates (also known as the XYZ coordinates single dimension constraints).
		/// </summary>
		public override bool CoordinateOptionVisible
		{
			get
			{
				return (true);
			}
		}


		/// <summary>
		/// This value is false when editing a direct entry point because we do not currently support
		/// the ratio option (also known as the percentage along an axis) for the selection of a
		/// direct entry point.
		/// </summary>
		public override bool RatioOptionVisible
		{
			get
			{
				return (false);
			}
		}


		/// <summary>
		/// The parameter array.
		/// </summary>
		public virtual com.renvonix.parametrics.IDoubleParameter[] Coordinates
		{
			get
			{
				return (coordinates);
			}
		}


		public override bool canCommit()
		{
			// Committable once an array is supplied; its elements are not checked.
			return (Coordinates != null);
		}

		/// <summary>
		/// Every selection option is off, since the point comes only from typed coordinates.
		/// </summary>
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
				return false;
			}
		}

		public override string StatusMessage
		{
			get { return LString.getLocalizedString("MSG_ENTER_POINT_COORDINATES"); }
		}
	}
}
