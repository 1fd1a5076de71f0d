/*
 * Places copies of a shape on a grid rotated by the pattern angle and returns them keyed by
 * Pair(column, row).
 */
using com.renvonix.geometry;
using com.objectspace.jgl;

namespace com.renvonix.engineering
{
    public class GridXShapePattern : GridShapePattern
    {
        public GridXShapePattern(Standard2DShape shape, double pitchX, double pitchY, com.renvonix.geometry.AngleUV patternAngle, int shapeCountX, int shapeCountY)
            : base(shape, pitchX, pitchY, patternAngle, shapeCountX, shapeCountY)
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
                // The X step runs along the pattern angle and the Y step at right angles to it. At
                // 90 degrees with pitchX 10 and pitchY 5 they are (0,10) and (-5,0), so cell (2,1)
                // is offset by (-5,20).
                VectorUV uV2 = new VectorUV(angle.Cosine * pitchX, angle.Sine * pitchX);
                VectorUV uV3 = new VectorUV(-angle.Sine * pitchY, angle.Cosine * pitchY);
                // Counts are compared as doubles, and zero or negative counts give an empty map.
                for (int i = 0; (double)i < numShapesY; i++)
                {
                    for (int j = 0; (double)j < numShapesX; j++)
                    {
                        VectorUV vectorUV = uV2.scale(j).@add(uV3.scale(i));
                        // Each copy is moved by the shape's origin vector plus the cell offset,
                        // and transform is passed a zero angle.
                        hashMap.@add(new Pair(j, i), shape.transform(uV.@add(vectorUV), com.renvonix.geometry.AngleUV.ZERO));
                    }
                }
                return hashMap;
            }
        }
    }
}
