using com.renvonix.geometry;
using com.renvonix.net;
using com.renvonix.executive.locale;
using IAngleParameter = com.renvonix.parametrics.IAngleParameter;

namespace com.renvonix.design
{
	/// <summary>
	/// Base of the datum point, axis, plane and mesh construction holders. A holder keeps the
	/// picks of one construction method and tells the dialog what may be picked next, which
	/// fields are shown, what the status line says and whether the datum can be made. Every flag
	/// is off here; each method turns on what it uses.
	/// </summary>
	public abstract class GeometryInfoHolder
	{
		private IAngleParameter angle;

		/// <summary>
		/// True when the picks define the datum completely.
		/// </summary>
		public virtual bool canCommit()
		{
			return false;
		}

		/// <summary>
		/// Status line text once the method has nothing to report: a prompt to pick while the
		/// definition is incomplete, else the ready text.
		/// </summary>
		public virtual string StatusMessage
		{
			get
			{
				return canCommit() ? LString.getLocalizedString("MSG_GEOMETRY_READY") : LString.getLocalizedString("MSG_SELECT_GEOMETRY");
			}
		}

		public virtual bool HasInvalidSelection
		{
			get { return false; }
		}

		/// <summary>
		/// True only for the holder that stands for no chosen method.
		/// </summary>
		public virtual bool Null
		{
			get { return false; }
		}

		/// <summary>
		/// The angle parameter of the methods that show the angle field; null when none is set.
		/// </summary>
		public virtual IAngleParameter Angle
		{
			get { return angle; }
			set { angle = value; }
		}

		public virtual bool AngleVisible { get { return false; } }
		public virtual bool DistanceVisible { get { return false; } }
		public virtual bool CoordinateOptionVisible { get { return false; } }
		public virtual bool RatioOptionVisible { get { return false; } }
		public virtual bool DirectionVisible { get { return false; } }
		public virtual bool ReverseVisible { get { return false; } }
		public virtual bool ScaleVisible { get { return false; } }
		public virtual bool ProjectionOptionVisible { get { return false; } }

		public virtual bool CanSelectPoint { get { return false; } }
		public virtual bool CanSelectPlane { get { return false; } }
		public virtual bool CanSelectEdge { get { return false; } }
		public virtual bool CanSelectCurvedSurface { get { return false; } }
		public virtual bool CanSelectAxis { get { return false; } }
		public virtual bool CanSelectSketchXYZ { get { return false; } }

		/// <summary>
		/// Figures drawn beside the preview to show how the datum is found; none by default.
		/// </summary>
		public virtual CompositeFigureXYZ getPreviewHelperFigures(double extent)
		{
			return new CompositeFigureXYZ();
		}

		/// <summary>
		/// The plane of a pick (design plane, planar face), or null when the pick gives none.
		/// </summary>
		protected PlaneXYZ makePlane(IRemote remote)
		{
			if (remote is IPlaneProducerXYZ)
			{
				return ((IPlaneProducerXYZ)remote).getPlane();
			}
			return null;
		}

		/// <summary>
		/// The axis of a pick (design axis, straight edge, cylindrical face), or null when the
		/// pick gives none.
		/// </summary>
		protected AxisXYZ makeAxis(IRemote remote)
		{
			if (remote is IAxisProducerXYZ)
			{
				return ((IAxisProducerXYZ)remote).getAxis();
			}
			return null;
		}

		/// <summary>
		/// The point of a pick (design point, vertex), or null when the pick gives none.
		/// </summary>
		protected PointXYZ makePoint(IRemote remote)
		{
			if (remote is IPointProducerXYZ)
			{
				return ((IPointProducerXYZ)remote).getPoint();
			}
			return null;
		}
	}
}
