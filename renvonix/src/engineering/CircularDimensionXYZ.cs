/*
 * Presents a two-dimensional circular dimension in three-dimensional space by pairing it with a
 * plane, a center point and the radius of the wrapped dimension. The plane holder sends reads and
 * writes to this object's plane and clears the wrapped dimension's cached data on each change. The
 * arc visitor lets the wrapped dimension ask for its arc in the current plane. Instances are
 * either built from a reference circle and center, or built empty and then filled by initialize;
 * both paths end by installing the arc visitor, which needs the dimension set first.
 */
using com.renvonix.design;
using System;
using com.renvonix.parametrics;
using com.renvonix.geometry;
using com.renvonix.constraint;
namespace com.renvonix.engineering
{
	public class CircularDimensionXYZ : DimensionXYZ
	{
		private DimensionXYZ.DimensionPointHolderXYZ centerHolder;
        
		/// <summary>
		/// Taken directly from the wrapped dimension, so radius changes are shared with it; it
		/// stays null after the parameterless constructor until initialize runs.
		/// </summary>
		private IDoubleValueHolder radiusHolderXYZ;

		private IPlaneHolderXYZ planeHolder;

		public virtual CircularDimensionUV CircularDimension
		{
			get
			{
				return (CircularDimensionUV) getDimension();
			}
		}

		public virtual IDoubleValueHolder RadiusHolder
		{
			get
			{
				return radiusHolderXYZ;
			}
		}

		public virtual IPointHolderXYZ CenterHolder
		{
			get
			{
				return centerHolder;
			}
		}

		public virtual IPlaneHolderXYZ PlaneHolder
		{
			get
			{
				return planeHolder;
			}
		}

		/// <summary>
		/// Returns the center holder, so the start point and the center are the same object.
		/// </summary>
		public virtual IPointHolderXYZ StartHolder
		{
			get
			{
				return centerHolder;
			}
		}

		/// <summary>
		/// Starts on the XY plane at the origin with no linked two-dimensional center holder;
		/// initialize supplies the dimension, radius and arc visitor later.
		/// </summary>
		public CircularDimensionXYZ()
            : base(null, null, null)
		{
			planeHolder = new DimensionPlaneHolderXYZ(PlaneXYZ.PLANE_XY, this);
			centerHolder = new DimensionXYZ.DimensionPointHolderXYZ(PointXYZ.ORIGIN_XYZ, null, this);
		}

		public CircularDimensionXYZ(CircularDimensionUV dimension, IReferenceCircleXYZ refCircle, IReferencePointXYZ refCenter, IParameter parameter)
            : base(dimension, ((PlanarFigureXYZ)refCircle.Circle).getBasePlane(), parameter)
		{
			CircularDimensionUV d = dimension;
			PlaneXYZ e = ((PlanarFigureXYZ)refCircle.Circle).getBasePlane();
			planeHolder = new DimensionPlaneHolderXYZ(e, this);
			centerHolder = new DimensionXYZ.DimensionPointHolderXYZ(refCenter.Point, d.CenterHolder, this);
			radiusHolderXYZ = d.RadiusHolder;
			setArcVisitor();
		}

		public virtual void initialize(CircularDimensionUV dimension, PlaneXYZ plane, IParameter parameter, PointXYZ center)
		{
			// The dimension must be set before setArcVisitor, which reaches it through the
			// CircularDimension cast.
			setDimension(dimension);
			setPlane(plane);
			setParameter(parameter);
			planeHolder.setPlane(plane);
			centerHolder.initialize(center, dimension.CenterHolder);
			radiusHolderXYZ = dimension.RadiusHolder;
			setArcVisitor();
		}

        protected override internal void updatePlane()
        {
        }

		private void setArcVisitor()
		{
			CircularDimension.setArcVisitor(new CircularArcVisitor(this));
		}

        [Serializable]
        protected internal class DimensionPlaneHolderXYZ : OwnedValue, IPlaneHolderXYZ, IPlaneProducerXYZ
        {
            public virtual PlaneXYZ getPlane()
            {
                return Enclosing_Instance.getPlane();
            }

            public virtual void setPlane(PlaneXYZ plane)
            {
                Enclosing_Instance.setPlane(plane);
                if (Enclosing_Instance.getDimension() != null)
                {
                    Enclosing_Instance.getDimension().resetCachedData();
                }
            }

            private CircularDimensionXYZ enclosingInstance;
            public CircularDimensionXYZ Enclosing_Instance
            {
                get
                {
                    return enclosingInstance;
                }
            }
            internal DimensionPlaneHolderXYZ(PlaneXYZ plane, CircularDimensionXYZ owner)
                : base(owner)
            {
                enclosingInstance = owner;
            }
        }

		private class CircularArcVisitor : CircularDimensionUV.ArcVisitor
		{
			private CircularDimensionXYZ enclosingInstance;

			internal override CircularArcUV Arc
			{
				get
				{
					PlaneXYZ d = Enclosing_Instance.getPlane();
					IPlanarFigureProducer e = Enclosing_Instance.CircularDimension.ArcProducer;
					// Returns null when there is no arc producer or no plane, or when the produced
					// figure is not a circular arc.
					if (e == null || d == null)
					{
						return null;
					}
					FigureUV i = e.getPlanarFigure(d);
                    if (i is com.renvonix.geometry.CircularArcUV)
                    {
                        return (CircularArcUV)i;
                    }
                    return null;
				}
			}

			public CircularDimensionXYZ Enclosing_Instance
			{
				get
				{
					return enclosingInstance;
				}
			}

			public CircularArcVisitor(CircularDimensionXYZ enclosingInstance)
			{
				this.enclosingInstance = enclosingInstance;
			}
		}
	}
}
