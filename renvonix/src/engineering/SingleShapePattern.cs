/*
 * A pattern of one shape at angle zero: PatternShapes returns a fresh map with a single entry,
 * keyed (0, 0), holding a copy of the shape moved by computeShapeOriginMoveVector.
 */
using com.renvonix.geometry;
using com.objectspace.jgl;

namespace com.renvonix.engineering
{
	public class SingleShapePattern : Standard2DShapePattern
	{
		public SingleShapePattern(Standard2DShape shape) : base(shape, com.renvonix.geometry.AngleUV.ZERO, 1)
		{
		}

		public override HashMap PatternShapes
		{
			get
			{
				HashMap patternShapes = new HashMap();
				Standard2DShape shape = Shape;
				VectorUV moveVector = shape.computeShapeOriginMoveVector();
				patternShapes.add(new Pair(0, 0), shape.transform(moveVector, AngleUV.ZERO));
				return patternShapes;
			}
		}
	}
}
