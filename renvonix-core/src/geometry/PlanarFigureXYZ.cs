using com.renvonix.geometry;

namespace com.renvonix.geometry
{
	using System;
	
	using ICloneable = System.ICloneable;
	
	/// <summary> This class represents a 3-space figure that has an underlying plane (either a surface or a background). 
	/// The plane can be set using the setBasePlane() method.  The Plane can be queried using the
	/// getBasePlane() method.
	/// 
	/// </summary>
	public class PlanarFigureXYZ:FigureXYZ
	{
		override public PointXYZ Centroid
		{
			get
			{
				// The centroid is always the XYZ origin, wherever the base plane lies. Start and
				// end are the same.
				return new PointXYZ(0, 0, 0);
			}
			
		}
		virtual public VectorXYZ Normal
		{
			
			get
			{
				return basePlaneHolder.getPlane().normal;
			}
			
			set
			{
				// Setting the normal keeps the current plane origin and replaces only the normal.
				setBasePlane(new PlaneXYZ(getBasePlane().origin, value));
			}
			
		}
		public PlaneHolderXYZ basePlaneHolder;
		
		private void  InitBlock()
		{
			// The default plane is PLANE_XY, and its holder is owned by this figure, so plane
			// changes reset this figure's cached data.
			basePlaneHolder = new PlaneHolderXYZ(PlaneXYZ.PLANE_XY, this);
		}
		
		/// <summary> This method constructs a new PlanarFigureXYZ instance given the base plane in which
		/// the this PlanarFigureXYZ will reside...
		/// 
		/// </summary>
		/// <param name="basePlane">the PlaneXYZ instance defining the plane upon which this PlanarFigureXYZ will
		/// remain
		/// </param>
		protected internal PlanarFigureXYZ(PlaneXYZ basePlane)
		{
			// InitBlock must create the holder first, because setBasePlane stores through it.
			InitBlock();
			setBasePlane(basePlane);
		}
		
		/// <summary> This method constructs a default new PlanarFigureXYZ instance.  The base plane of this
		/// figure will be set to the canonic PlaneXYZ.PLANE_XY.
		/// </summary>
		protected internal PlanarFigureXYZ()
		{
			InitBlock();
		}
		
		/// <summary> This method is called to ask this PlanarFigureXYZ to apply a passed-in TransformXYZ
		/// to itself.
		/// 
		/// </summary>
		/// <param name="transform">a TransformXYZ instance that is to be applied to this PlanarFigureXYZ
		/// </param>
		public override void  applyTransform(TransformXYZ transform)
		{
			setBasePlane(transform.transform(getBasePlane()));
		}
		
		/// <summary> This method is a property getter for obtaining the plane upon which this PlanarFigureXYZ will
		/// remain.
		/// 
		/// </summary>
		/// <returns> the PlaneXYZ instance defining the plane upon which this PlanarFigureXYZ will
		/// remain
		/// </returns>
		public virtual PlaneXYZ getBasePlane()
		{
			return basePlaneHolder.getPlane();
		}
		
		/// <summary> This method is a property getter for obtaining the plane holder object that represents
		/// the base plane upon which this PlanarFigureXYZ will remain.
		/// 
		/// </summary>
		/// <returns> the PlaneHolderXYZ instance representing the base plane of this PlanarFigureXYZ
		/// </returns>
		public virtual IPlaneHolderXYZ getBasePlaneHolder()
		{
			return basePlaneHolder;
		}
		
		public override PointXYZ getEnd()
		{
			return new PointXYZ(0, 0, 0);
		}
		
		public override PointXYZ getStart()
		{
			return new PointXYZ(0, 0, 0);
		}
		
		/// <summary> This method is a property setter for defining the plane upon which this PlanarFigureXYZ will
		/// remain.
		/// 
		/// </summary>
		/// <param name="basePlane">the PlaneXYZ instance defining the plane upon which this PlanarFigureXYZ will
		/// remain
		/// </param>
		public virtual void  setBasePlane(PlaneXYZ basePlane)
		{
			basePlaneHolder.setPlane(basePlane);
		}
		/// <summary> This method sets the base plane representation to the one passed
		/// in.  This method should usually only be called when making
		/// a copy of a PlanarFigureXYZ.  The new copy will request the
		/// base plane holder from the old, and set it into its self.
		/// </summary>
		public virtual void  setBasePlaneHolder(PlaneHolderXYZ basePlaneHolder)
		{
			this.basePlaneHolder = basePlaneHolder;
			// The holder is re-owned by this figure, so changes to the plane reset this figure and
			// no longer reset the figure that owned the holder before.
			basePlaneHolder.Owner = this;
		}
		
		public override System.Object Clone()
		{
			return copy();
		}
		
		/// <summary>
		/// The base class draws nothing.
		/// </summary>
		public override void  generateMeshData()
		{
		}
	}
}
