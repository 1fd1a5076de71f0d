using com.renvonix.geometry;
using com.renvonix.parametrics;
using com.objectspace.jgl;

namespace com.renvonix.engineering
{
    /// <summary>   A line shape pattern. </summary>
    ///
    /// <remarks>   C10 6/21/2023. </remarks>
    public class LineShapePattern : Standard2DShapePattern
	{
		/// <summary>
		/// The distance between neighbouring shapes along the pattern angle.
		/// </summary>
		private double pitch;

        /// <summary>   Instantiates a line shape pattern. </summary>
        ///
        /// <param name="shape">        The shape. </param>
        /// <param name="pitch">        The pitch. </param>
        /// <param name="angle">        The angle. </param>
        /// <param name="shapeCount">   Number of shapes. </param>
        ///
        /// <seealso cref="LineShapePattern.LineShapePattern(Standard2DShape, double, AngleUV, int)"/>
        public LineShapePattern( Standard2DShape shape, double pitch, AngleUV angle, int shapeCount )
            : base( shape, angle, shapeCount )
		{
			this.pitch = pitch;
		}

        /// <summary>   Gets the pattern shapes. </summary>
        ///
        /// <remarks>   C10 6/21/2023. </remarks>
        ///
        /// <value> The pattern shapes. </value>
        public override HashMap PatternShapes
		{
			get
			{
                HashMap map = new HashMap();
                AngleUV patternAngle = Angle;
                double patternPitch = Pitch;
                int patternNumShapes = NumShapes;
                Standard2DShape shape = Shape;
                // The step between shapes is the pitch along the angle. For example, pitch 10 at
                // 90 degrees gives (0, 10).
                VectorUV step = new VectorUV( patternAngle.Cosine * patternPitch, patternAngle.Sine * patternPitch );
                VectorUV shapeMove = shape.computeShapeOriginMoveVector();
                // Keys are (0, n), one row ordered by index. Shape 0 is only moved to its origin,
                // and shape n is also shifted by n steps.
                map.add( new Pair( 0, 0 ), shape.transform( shapeMove, AngleUV.ZERO ) );
                for ( int n = 1; n < patternNumShapes; n++ )
                {
                    Standard2DShape nthShape = Shape.transform( shapeMove.add( step.scale( n ) ), AngleUV.ZERO );
                    map.add( new Pair( 0, n ), nthShape );
                }
                return map;
			}
		}
        /// <summary>   Gets or sets the pitch. </summary>
        ///
        /// <remarks>   C10 6/21/2023. </remarks>
        ///
        /// <value> The pitch. </value>
        public virtual double Pitch
		{
			get
			{
				return pitch;
			}

			set
			{
				pitch = value;
			}

		}
		public override HashMap IndexedParameters
		{
			set
			{
				base.IndexedParameters = value;
				// The base setter runs first. Pitch changes only if the map holds a pitch
				// parameter, and otherwise the current pitch is kept.
				IDoubleParameter patternPitch = (IDoubleParameter)value.get( LINE_PATTERN_PITCH_KEY );
				if ( patternPitch != null )
				{
					pitch = patternPitch.DoubleValue;
				}
			}

		}
	}
}
