using com.renvonix.constraint;
using com.renvonix.geometry;
using com.objectspace.jgl;

namespace com.renvonix.engineering;

/// <summary> Models a circular pattern of Standard2DShapes </summary>
public class CircleShapePattern : Standard2DShapePattern
{
	//#################################  Methods  ###################################

	/// <summary>
	/// Creates a new instance of circularly patterned Standard2DShape instances
	/// </summary>
	/// <param name="shape">
	/// is the exemplary Standard2DShape instance that will be patterned in a circular array
	/// </param>
	/// <param name="radius">
	/// is the distance between the center of the Pattern and the given shape's origin
	/// </param>
	/// <param name="startAngle">
	/// is the angle of the first shape.  Additional shape angles will be spaced evenly
	/// over 2*PI.  Hence, you can alter the beginning angle of the Pattern by using this parameter
	/// </param>
	/// <param name="shapeCount">
	/// is the number of shapes that will be spaced around the Pattern
	/// </param>
	/// <param name="applyAngleVector">
	/// determines whether the angle that defines the patterning will be additionally added to
	/// each instance of the patterned Standard2DShapes.
	/// </param>
	public CircleShapePattern(Standard2DShape shape, double radius, AngleUV startAngle, int shapeCount, bool applyAngleVector)
		: base(shape, startAngle, shapeCount)
	{
		this.radius = radius;
		this.applyAngleVector = applyAngleVector;
	}

	public override HashMap PatternShapes
	{
		get
		{
			HashMap patternResults = new HashMap();
			int shapeCount = NumShapes;
			double radius = Radius;
			AngleUV angle = StartAngle;
			// Even spacing over a full turn. Example: 4 shapes from 30° are placed at 30°, 120°,
			// 210° and 300°. A shapeCount of zero gives an empty map, since the loop never runs.
			AngleUV angleMove = AngleUV.TWO_PI.divideBy(shapeCount);
			AngleUV angleState = null;
			Standard2DShape exemplaryShape = Shape;
			// Brings the shape's own origin to the pattern center before the radial offset is
			// added, so radius is measured from the pattern center to each shape origin.
			VectorUV shapeDefMoveVector = exemplaryShape.computeShapeOriginMoveVector();
			for (int i = 0; i < shapeCount; i++)
			{
				if (i == 0)
				{
					// Each later angle is the previous one plus one step, so the first shape sits
					// exactly at the start angle.
					angleState = angle;
				}
				else
				{
					angleState = angleState.add(angleMove);
				}
				VectorUV shapeOriginMoveVector = new VectorUV(radius * angleState.Cosine, radius * angleState.Sine);
				// When AngleVector is false every copy keeps the exemplary shape's orientation;
				// only its position is rotated.
				AngleUV shapeAngle = (AngleVector ? angleState : AngleUV.ZERO);
				// Keys are (0, i), a single row with one entry per position around the circle.
				patternResults.add(new Pair(0, i), exemplaryShape.transform(shapeDefMoveVector.add(shapeOriginMoveVector), shapeAngle));
			}
			return patternResults;
		}
	}

	public virtual double Radius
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

	public virtual AngleUV StartAngle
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

	public virtual bool AngleVector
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

	public override HashMap IndexedParameters
	{
		set
		{
			// The base parameters are applied first; the radius is then replaced only when the map
			// has a radius entry, otherwise the current radius stays.
			base.IndexedParameters = value;
			com.renvonix.parametrics.IDoubleParameter radiusParam = (com.renvonix.parametrics.IDoubleParameter)value.get(CIRCLE_PATTERN_RADIUS_KEY);
			if (radiusParam != null)
			{
				radius = radiusParam.DoubleValue;
			}
		}
	}

	//################################  Variables  ##################################
	//#############################  Instance Fields  ###############################
	/// <summary>
	/// the distance between the center of the pattern and the origin
	/// of each element in the pattern
	/// </summary>
	private double radius;

	/// <summary>
	/// whether the angle of each pattern position is additionally applied
	/// to the patterned shape at that position
	/// </summary>
	private bool applyAngleVector;
}
