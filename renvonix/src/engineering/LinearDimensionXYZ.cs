using com.renvonix.geometry;
using com.renvonix.parametrics;
using com.renvonix.constraint;
using com.renvonix.utils;

namespace com.renvonix.engineering
{
    /// <summary>   A linear dimension x coordinate z. </summary>
    ///
    /// <remarks>   C10 6/21/2023. </remarks>
    public class LinearDimensionXYZ : DimensionXYZ
	{
		/// <summary>
		/// Start and end holders pair each 3D point with the matching point holder of the 2D
		/// dimension, so both stay in step when the dimension plane changes.
		/// </summary>
		private DimensionPointHolderXYZ startHolder;
		private DimensionPointHolderXYZ endHolder;
		/// <summary>
		/// Null when the dimension measures straight point to point; the calculator and updatePlane
		/// both branch on this.
		/// </summary>
		private DimensionAxisHolderXYZ axisHolder;
		private bool perpendicularAxis;

        /// <summary>   Gets the axis holder. </summary>
        ///
        /// <remarks>   C10 6/21/2023. </remarks>
        ///
        /// <value> The axis holder. </value>
        public virtual IAxisHolderXYZ AxisHolder
		{
			get
			{
				return axisHolder;
			}
		}
        /// <summary>   Gets the linear dimension. </summary>
        ///
        /// <remarks>   C10 6/21/2023. </remarks>
        ///
        /// <value> The linear dimension. </value>
        public virtual LinearDimensionUV LinearDimension
		{
			get
			{
				return (LinearDimensionUV)getDimension();
			}
		}
        /// <summary>   Gets the end holder. </summary>
        ///
        /// <remarks>   C10 6/21/2023. </remarks>
        ///
        /// <value> The end holder. </value>
        public virtual IPointHolderXYZ EndHolder
		{
			get
			{
				return endHolder;
			}
		}
        /// <summary>   Gets the start holder. </summary>
        ///
        /// <remarks>   C10 6/21/2023. </remarks>
        ///
        /// <value> The start holder. </value>
        public virtual IPointHolderXYZ StartHolder
		{
			get
			{
				return startHolder;
			}
		}
        /// <summary>   Gets the axis perpendicular. </summary>
        ///
        /// <remarks>   C10 6/21/2023. </remarks>
        ///
        /// <value> The axis perpendicular. </value>
        public virtual bool AxisPerpendicular
		{
			get
			{
				return perpendicularAxis;
			}
		}

        /// <summary>
        /// Instantiates a linear dimension x coordinate z without
        /// any data.   This constructor is meant for use by Colanyl as
        /// it will call instance.loadPersistentView recreating the
        /// objects with data.
        /// </summary>
        ///
        /// <remarks>   C10 6/21/2023. </remarks>
        public LinearDimensionXYZ()
            :base( null, null, null ) 
		{
            // Placeholder holders at the origin give initialize something to fill in after the
            // dimension is loaded from persistent data.
            startHolder = new DimensionPointHolderXYZ( PointXYZ.ORIGIN_XYZ, null, this );
			endHolder   = new DimensionPointHolderXYZ( PointXYZ.ORIGIN_XYZ, null, this );
			axisHolder  = new DimensionAxisHolderXYZ( AxisXYZ.AXIS_Z, null as IAxisHolderUV, this );
		}

        /// <summary>
        /// Instantiates a linear dimension x coordinate z without
        /// a dimension axis figure and with the default:   perpendicularAxis = false.
        /// </summary>
        ///
        /// <param name="dimension">            The dimension. </param>
        /// <param name="plane">                The plane. </param>
        /// <param name="parameter">            The parameter. </param>
        ///
        /// <seealso cref="LinearDimensionXYZ.LinearDimensionXYZ(LinearDimensionUV, PlaneXYZ, IReferenceFigureXYZ, bool, IParameter)"/>
        public LinearDimensionXYZ(LinearDimensionUV dimension, PlaneXYZ plane, IParameter parameter)
            : this( dimension, plane, (IReferenceFigureXYZ) null, false, parameter)
        { }

        /// <summary>
        /// Instantiates a linear dimension x coordinate z.
        /// </summary>
        ///
        /// <param name="dimension">            The dimension. </param>
        /// <param name="plane">                The plane. </param>
        /// <param name="dimensionAxisFigure">  The dimension axis figure. </param>
        /// <param name="perpendicularAxis">    True if perpendicular axis. </param>
        /// <param name="parameter">            The parameter. </param>
        public LinearDimensionXYZ(LinearDimensionUV dimension, PlaneXYZ plane, IReferenceFigureXYZ dimensionAxisFigure, bool perpendicularAxis, IParameter parameter)
            : base( dimension, plane, parameter )
		{
			// Each 3D point is the plane's mapping of the matching 2D point, so the plane has to
			// belong to the given 2D dimension.
			startHolder = new DimensionPointHolderXYZ( plane.mapUVtoXYZ( dimension.getStartHolder().getPoint() ), dimension.getStartHolder(), this );
			endHolder   = new DimensionPointHolderXYZ( plane.mapUVtoXYZ( dimension.getEndHolder().getPoint() ), dimension.getEndHolder(), this );

			// An axis figure sets the measuring direction directly, while a plane figure measures
			// along its normal. Any other figure, or null, leaves axisHolder null and the
			// dimension measures true distance.
			if ( dimensionAxisFigure is IReferenceAxisXYZ )
			{
				IReferenceAxisXYZ dimAxisFig = (IReferenceAxisXYZ) dimensionAxisFigure;
				axisHolder = new DimensionAxisHolderXYZ( dimAxisFig.getAxis(), dimension.AxisHolder, this );
			}
			if ( dimensionAxisFigure is IReferencePlaneXYZ )
			{
				IReferencePlaneXYZ dimAxisFig = (IReferencePlaneXYZ) dimensionAxisFigure;
				AxisXYZ axis = new AxisXYZ( dimAxisFig.Origin, dimAxisFig.Normal );
				axisHolder = new DimensionAxisHolderXYZ( axis, dimension.AxisHolder, this );
			}
			// Must be set before setCalculator, because the calculator reads this flag every time
			// it runs.
			this.perpendicularAxis = perpendicularAxis;
			setCalculator();
		}

        /// <summary>   Initializes this object. </summary>
        ///
        /// <remarks>   C10 6/21/2023. </remarks>
        ///
        /// <param name="dimension">             The dimension. </param>
        /// <param name="plane">                 The plane. </param>
        /// <param name="parameter">             The parameter. </param>
        /// <param name="start">                 The start. </param>
        /// <param name="end">                   The ending. </param>
        /// <param name="axis">                  The axis. </param>
        /// <param name="perpendicularAxis">     True if perpendicular axis. </param>
        public virtual void initialize(LinearDimensionUV dimension, PlaneXYZ plane, IParameter parameter, PointXYZ start, PointXYZ end, AxisXYZ axis, bool perpendicularAxis)
		{
			setDimension( dimension );
			setPlane( plane );
			setParameter( parameter );
			startHolder.initialize( start, dimension.getStartHolder() );
			endHolder.initialize( end, dimension.getEndHolder() );
			// A null axis clears the holder, so after this the dimension measures point to point.
			if ( axis == null )
			{
				axisHolder = null;
			}
			else
			{
				axisHolder.initialize( axis, dimension.AxisHolder );
			}

			this.perpendicularAxis = perpendicularAxis;
			setCalculator();
		}
        /// <summary>   Modify dimension. </summary>
        ///
        /// <remarks>   C10 6/21/2023. </remarks>
        ///
        /// <param name="dimensionPlane">   The dimension plane. </param>
        /// <param name="startPoint">       The start point. </param>
        /// <param name="endPoint">         The end point. </param>
        /// <param name="textPoint">        The text point. </param>
		public virtual void modifyDimension(PlaneXYZ dimensionPlane, PointXYZ startPoint, PointXYZ endPoint, PointXYZ textPoint)
		{
			// The points are moved before the plane is replaced. The text point is then mapped
			// into the new plane, so it stays at the same 3D position.
			StartHolder.setPoint( startPoint );
			EndHolder.setPoint( endPoint );

			setPlane( dimensionPlane );
			PointUV textUV = dimensionPlane.mapXYZtoUV( textPoint );
			getDimension().TextPoint = textUV;
        }

        /// <summary>   Updates the plane. </summary>
        ///
        /// <remarks>   C10 6/21/2023. </remarks>
        protected internal override void updatePlane()
		{
			if ( getDimension() != null )
			{
				PointUV textPoint = getDimension().TextPoint;
				if ( startHolder != null && endHolder != null && textPoint != null )
				{
					PlaneXYZ oldPlane = getPlane();
					PointXYZ textPointXYZ = oldPlane.mapUVtoXYZ( textPoint );
					PointXYZ startPoint = startHolder.getPoint();
					PointXYZ endPoint = endHolder.getPoint();
					// Skips rebuilding the plane when start and end coincide, or when the text
					// sits on the start point, because three such points cannot define a plane.
					// The holders below are still refreshed.
					if ( startPoint.distance( endPoint ) > 1e-06 && startPoint.distance( textPointXYZ ) > 1e-06 )
					{
						PlaneXYZ newPlane = null;
						if ( axisHolder != null )
						{
							AxisXYZ axis = axisHolder.getAxis();
							// The plane spans the start to end line and the axis direction through
							// start. This keeps the measuring axis in the dimension plane.
							PointXYZ planePointA = endPoint;
							PointXYZ planePointB = startPoint.add( axis.direction.asPoint() );
							// If end coincides with start, or the axis step lands on start,
							// newPlane stays null and the old plane is kept.
							if ( startPoint.distance( planePointA ) > 1e-06 && startPoint.distance( planePointB ) > 1e-06 )
							{
								newPlane = PlaneXYZ.fromThreePoints( startPoint, planePointA, planePointB );
							}
						}
						else
						{
							newPlane = PlaneXYZ.fromThreePoints( startPoint, endPoint, textPointXYZ );
						}
						if ( newPlane != null )
						{
							// If the normal turned by more than 90 degrees, it is reversed, so the
							// dimension text does not mirror while the points are dragged across.
							AngleUV angle = oldPlane.normal.findAngle( newPlane.normal );
							// don't allow the face to basically "flip" during drag
							if ( angle.Degrees > 90 )
							{
								newPlane = new PlaneXYZ( newPlane.origin, newPlane.normal.reverse(), newPlane.Uvector );
							}
							setPlane( newPlane );
						}
					}
					// Runs even when the plane was not rebuilt, so the dependent 2D points always
					// follow the current 3D points.
					startHolder.updateDependentPoint();
					endHolder.updateDependentPoint();
					if ( axisHolder != null )
					{
						axisHolder.updateDependentAxis();
                    }
				}
			}
		}

        /// <summary>   Sets the measurement calculator when no parameter drives the dimension. </summary>
        private void setCalculator()
        {
            // When a parameter drives the dimension, its value is used instead, so no geometric
            // calculator is attached.
            if ( getParameter() == null )
            {
                ((LinearDimensionUV)getDimension()).Calculator = new DimensionXYZMeasurementCalculator( this );
            }
        }

		private class DimensionXYZMeasurementCalculator : DimensionUV.MeasurementCalculator
		{
			public DimensionXYZMeasurementCalculator( LinearDimensionXYZ enclosingInstance )
			{
				InitBlock( enclosingInstance );
            }

			/// <summary>
			/// The measurementID argument is not used. With no axis the result is the straight
			/// distance between the points. With an axis it is the distance between their
			/// projections onto it.
			/// </summary>
			internal override double calculate( int measurementID )
			{
				if ( Enclosing_Instance.axisHolder == null )
				{
					return Enclosing_Instance.startHolder.getPoint().distance( Enclosing_Instance.endHolder.getPoint() );
				}

				AxisXYZ axis = Enclosing_Instance.axisHolder.getAxis();
				// Perpendicular mode projects the axis into the dimension plane and measures along
				// the in-plane direction at a right angle to it, given by the cross product with
				// the plane normal.
				if ( Enclosing_Instance.perpendicularAxis )
				{
					PlaneXYZ plane = Enclosing_Instance.getPlane();
					PointXYZ planePointA = plane.project( axis.origin );
					PointXYZ planePointB = plane.project( axis.origin.add( axis.direction.asPoint() ) );
                    VectorXYZ newDir = new AxisXYZ( planePointA, planePointB ).direction.crossProduct( plane.normal );
                    axis = new AxisXYZ( axis.origin, newDir );
                }

				PointXYZ startPoint = axis.getPointProjection( Enclosing_Instance.startHolder.getPoint() );
				PointXYZ endPoint = axis.getPointProjection( Enclosing_Instance.endHolder.getPoint() );
				return startPoint.distance( endPoint );
			}

            private void InitBlock( LinearDimensionXYZ enclosingInstance )
            {
                this.enclosingInstance = enclosingInstance;
            }
            private LinearDimensionXYZ enclosingInstance;
			public LinearDimensionXYZ Enclosing_Instance
			{
				get
				{
					return enclosingInstance;
				}

			}
        }
	}
}
