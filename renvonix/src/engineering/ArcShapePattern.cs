/*
 * Lays copies of one 2D shape out along a circular arc. This class holds the radius, pitch angle
 * and rotate flag, while the start angle, shape and count come from the base pattern.
 * PatternShapes turns these values into a map of transformed shapes, and the IndexedParameters
 * setter lets parameters replace the radius and pitch.
 */
using Pair = com.objectspace.jgl.Pair;
using HashMap = com.objectspace.jgl.HashMap;
using IAngleParameter = com.renvonix.parametrics.IAngleParameter;
using IDoubleParameter = com.renvonix.parametrics.IDoubleParameter;
using IParameter = com.renvonix.parametrics.IParameter;
using AngleUV = com.renvonix.geometry.AngleUV;
using VectorUV = com.renvonix.geometry.VectorUV;
namespace com.renvonix.engineering
{
	public class ArcShapePattern:Standard2DShapePattern
	{
		virtual public AngleUV PitchAngle
		{
			get
			{
				return pitchAngle;
			}
			
			set
			{
				pitchAngle = value;
			}
			
		}
		virtual public double Radius
		{
			get
			{
				return radius;
			}
			
			set
			{
				radius = value;
			}
			
		}
		/// <summary>
		/// The start angle is the base class's Angle, so both names read and write the same value.
		/// </summary>
		virtual public AngleUV StartAngle
		{
			get
			{
				return Angle;
			}
			
			set
			{
				Angle = value;
			}
			
		}
		/// <summary>
		/// When true, each copy is rotated by its position angle; when false, every copy is given a
		/// zero angle.
		/// </summary>
		virtual public bool AngleVector
		{
			get
			{
				return applyAngleVector;
			}
			
			set
			{
				applyAngleVector = value;
			}
			
		}
		/// <summary>
		/// Builds a new map on each get. Copy i sits at the start angle plus i pitches, offset from
		/// the shape's origin move vector by the radius along that angle, and is keyed by Pair(0,
		/// i). With radius 10, start 0, pitch 90 degrees and three shapes, the offsets are (10,0),
		/// (0,10) and (-10,0). A count of zero or less returns an empty map.
		/// </summary>
		public override HashMap PatternShapes
		{
			get
			{
				// Create the new hash map
				HashMap patternShapes = new HashMap();
				
				// Get the related shape mapping info		
				int tempNumShapes = NumShapes;
				double tempRadius = Radius;
				AngleUV patternStartAngle = StartAngle;
				AngleUV tempPitchAngle = PitchAngle;
				
				// Now, go through and create new shapes
				AngleUV tempCurrentPitchAngle = null;
				Standard2DShape shape = Shape;
				VectorUV origShapeOriginMoveVector = shape.computeShapeOriginMoveVector();
				for (int i = 0; i < tempNumShapes; i++)
				{
					if (i == 0)
					{
						tempCurrentPitchAngle = patternStartAngle;
					}
					else
					{
						// The angle accumulates by adding the pitch to the previous copy's angle.
						tempCurrentPitchAngle = tempCurrentPitchAngle.add(tempPitchAngle);
					}
					VectorUV tempArcShapePatternLayoutVector = new VectorUV(tempCurrentPitchAngle.Cosine * tempRadius, tempCurrentPitchAngle.Sine * tempRadius);
					AngleUV tempCurrentShapeAngle = AngleVector?tempCurrentPitchAngle:AngleUV.ZERO;
					VectorUV tempVec = origShapeOriginMoveVector.add(tempArcShapePatternLayoutVector);
					Standard2DShape tempShape = shape.transform(tempVec, tempCurrentShapeAngle);
					patternShapes.add(new Pair(0, i), tempShape);
				}
				return patternShapes;
			}
			
		}
		private double radius;
		private AngleUV pitchAngle;
		private bool applyAngleVector;
		
		public ArcShapePattern(Standard2DShape shape, double radius, AngleUV startAngle, AngleUV pitchAngle, int shapeCount, bool applyAngleVector):base(shape, startAngle, shapeCount)
		{
			this.pitchAngle = pitchAngle;
			this.radius = radius;
			this.applyAngleVector = applyAngleVector;
		}
		
		public override HashMap IndexedParameters
		{
			set
			{
				// The base setter runs first. The radius and pitch are replaced only when their
				// keys are present; otherwise the current values stay.
				base.IndexedParameters = value;
				
				IDoubleParameter tempRadiusParam = (IDoubleParameter) value.get(ARC_PATTERN_RADIUS_KEY);
				if (tempRadiusParam != null)
				{
					radius = ((IParameter) tempRadiusParam).DoubleValue;
				}
				
				IAngleParameter tempAnglePitchParam = (IAngleParameter) value.get(ARC_PATTERN_PITCH_ANGLE_KEY);
				if (tempAnglePitchParam != null)
				{
					pitchAngle = tempAnglePitchParam.Angle;
				}
			}
			
		}
	}
}
