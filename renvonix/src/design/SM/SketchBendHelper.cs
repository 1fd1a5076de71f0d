/*
 * Works out which way a tab extends from a bend line in a sketch. It takes the perpendicular of
 * the bend line as a 2D direction. If another primitive shares an endpoint with the bend line, it
 * flips that direction as needed so it points away from the first such primitive. It then maps the
 * direction onto the sketch plane as a unit 3D vector. With no LineUV bend line or no sketch
 * plane, it returns the X unit normal.
 */
using com.renvonix.engineering;
using com.objectspace.jgl;
using com.renvonix.geometry;
using com.renvonix.design.SM;

namespace com.renvonix.design.SM
{
    public class SketchBendHelper
    {
        // Begin sketch reresh --

        public static VectorXYZ calculateTabDirection(Sequence dispPrimitives, IPrimitive bendLine, PlaneXYZ sketchPlane)
        {
            // This is the result whenever no direction can be mapped onto a plane.
            VectorXYZ retVal = VectorXYZ.UNIT_NORMAL_X;
            LineUV outerBendLine = null;
            VectorUV projectOut = null;

            if (bendLine != null)
            {
                // Throws InvalidCastException if bendLine is not an IBlockPrimitive. If its figure
                // is not a LineUV, outerBendLine is null and the default direction is kept.
                outerBendLine = ((IBlockPrimitive)bendLine).Figure as LineUV;
                if (outerBendLine != null)
                    projectOut = outerBendLine.PerpendicularLine.asVector();
            }

            // The short-circuit means dispPrimitives is only touched once a LineUV bend line has
            // been found. An empty list leaves the perpendicular unflipped.
            if (outerBendLine != null && !dispPrimitives.isEmpty())
            {
                ForwardIterator iter = dispPrimitives.start();
                while (!iter.atEnd())
                {
                    IBlockPrimitive primitive = iter.nextElement() as IBlockPrimitive;
                    if (primitive != bendLine)
                    {
                        FigureUV figure = primitive.Figure;
                        PointUV testPt = null;
                        PointUV testEndPt = null;
                        // Check relationship between bendLine Edge and the Figure, if we are below
                        // the testPt, reverse the test vector
                        if (outerBendLine.Start.equals(figure.Start, 1e-06)
                            || outerBendLine.Start.equals(figure.End, 1e-06))
                        {
                            testPt = outerBendLine.Start;
                            testEndPt = figure.getMidpoint();
                            // When a figure gives no midpoint, the center of its extents is used
                            // instead.
                            if (testEndPt == null)
                                testEndPt = figure.Extents.Center;
                        }
                        else if (outerBendLine.End.equals(figure.Start, 1e-06)
                            || outerBendLine.End.equals(figure.End, 1e-06))
                        {
                            testPt = outerBendLine.End;
                            testEndPt = figure.getMidpoint();
                            if (testEndPt == null)
                                testEndPt = figure.Extents.Center;
                        }
                        if (testPt != null)
                        {
                            VectorUV check = new VectorUV(testPt, testEndPt);
                            // A positive dot product means the perpendicular points toward the
                            // neighboring figure, so it is reversed. For example, a perpendicular
                            // of (0,1) and a check vector of (0,2) give 2 ≥ 1e-06, so projectOut
                            // becomes (0,-1).
                            if (check.dotProduct(projectOut) >= 1e-06)
                            {
                                projectOut = projectOut.reverse();
                            }
                            // Only the first primitive that touches a bend-line endpoint decides
                            // the direction, and any later ones are skipped.
                            break;
                        }
                    }
                }
            }
            if (sketchPlane != null && projectOut != null)
            {
                retVal = sketchPlane.mapUVtoXYZ(projectOut);
                // Normalizing gives the mapped result unit length, the same as the default.
                retVal = retVal.normalize();
            }
            return retVal;
        }
        
    }
}
