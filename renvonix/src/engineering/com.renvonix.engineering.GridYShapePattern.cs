/*
 * Builds a grid of shape copies keyed by Pair(column, row), computing placements exactly as
 * GridXShapePattern.PatternShapes does.
 */
using com.renvonix.geometry;
using com.objectspace.jgl;

namespace com.renvonix.engineering
{
    public class GridYShapePattern : GridShapePattern
    {
        public GridYShapePattern(Standard2DShape shape, double gridPattern_PX, double gridPattern_PY, com.renvonix.geometry.AngleUV gridPattern_A, int gridPattern_NX, int gridPattern_NY)
            : base(shape, gridPattern_PX, gridPattern_PY, gridPattern_A, gridPattern_NX, gridPattern_NY)
        {
        }

        override public HashMap PatternShapes
        {
            get
            {
                HashMap hashMap = new HashMap();
                com.renvonix.geometry.AngleUV angle = Angle;
                double pitchX = PitchX;
                double pitchY = PitchY;
                double numShapesX = NumShapesX;
                double numShapesY = NumShapesY;
                Standard2DShape shape = Shape;
                VectorUV uV = shape.computeShapeOriginMoveVector();
                // At angle 0 with pitchX 10 and pitchY 5 the steps are (10,0) and (0,5), so cell
                // (1,2) is offset by (10,10).
                VectorUV uV2 = new VectorUV(angle.Cosine * pitchX, angle.Sine * pitchX);
                VectorUV uV3 = new VectorUV(-angle.Sine * pitchY, angle.Cosine * pitchY);
                for (int i = 0; (double)i < numShapesY; i++)
                {
                    for (int j = 0; (double)j < numShapesX; j++)
                    {
                        VectorUV vectorUV = uV2.scale(j).@add(uV3.scale(i));
                        // The origin move vector is added to every cell offset and transform is
                        // passed a zero angle, so the grid rotation comes only from the step
                        // vectors.
                        hashMap.@add(new Pair(j, i), shape.transform(uV.@add(vectorUV), com.renvonix.geometry.AngleUV.ZERO));
                    }
                }
                return hashMap;
            }
        }
    }
}
