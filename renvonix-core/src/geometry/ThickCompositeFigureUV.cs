/*
 * Builds a flat solid mesh for a composite figure by giving every child figure a width. Each
 * child's vertex run is offset to both sides by half the thickness, and consecutive pairs of
 * offset points are joined into a strip of triangles. generateSolidMeshData walks the open
 * children first and the closed children second, appending all vertices to one shared list so face
 * indices keep counting upward across children. offset2DPolyline does the geometry, emitting one
 * left and right pair per input point with mitred joins at interior points; closed children also
 * get two triangles joining their last pair back to their first.
 */
using System;
using System.Collections.Generic;
using com.objectspace.jgl;

namespace com.renvonix.geometry
{
    public class ThickCompositeFigureUV:CompositeFigureUV
    {
        /// <summary>
        /// Full width of the band; each side is placed half this distance from the centerline.
        /// </summary>
        private double thickness;

        public ThickCompositeFigureUV(double targetThickness)
        {
            thickness = targetThickness;
        }

        public override FigureUV copy()
        {
            // The copy keeps the thickness and receives copies of the child figures through
            // copyFiguresInto.
            ThickCompositeFigureUV thickFigure = new ThickCompositeFigureUV(thickness);
            copyFiguresInto(thickFigure);
            return thickFigure;
        }

        protected internal override void generateSolidMeshData()
        {
            //Need to calculate the parallel lines created at distance thickness apart and make it into a U shape entity
            List<float> solidVertexDataList = new List<float>();
            List<int> solidFaceDataList = new List<int>();
            // Index of the current child's first vertex in the shared list; it carries over into
            // the closed-figure loop so those faces index past the open figures' vertices.
            int lastPrimitiveVertexCount = 0;
            for(ForwardIterator iter = OpenFigures.start(); iter.hasMoreElements(); iter.advance())
            {
                FigureUV figureUV = (FigureUV)iter.get();
                float[] figureVertexData = null;
                // Composites are flattened into one sequential run of xyz triples; other figures
                // have their mesh data ensured before their vertex array is read.
                if (figureUV is CompositeFigureUV)
                {
                    figureVertexData = ((CompositeFigureUV)figureUV).generateSingleCiruitSequentialMeshData();
                }
                else
                {
                    figureUV.checkMeshData();
                    figureVertexData = figureUV.VertexDataInternal;
                }
                //offset and get the coords list
                offset2DPolyline(figureVertexData, thickness, ref solidVertexDataList);
                // Each input point added two vertices, a left one followed by a right one, so
                // pairs start at even offsets from lastPrimitiveVertexCount.
                int currentPrimitiveVertexCount = solidVertexDataList.Count / 3;
                //Generate the Face data
                for (int i = lastPrimitiveVertexCount; i < currentPrimitiveVertexCount - 3; i += 2)
                {
                    //Triangle 1
                    solidFaceDataList.Add(3);
                    // Each face record is a count of 3 followed by every index written twice.
                    // Indices i and i+1 are the left and right vertices of one point and i+2, i+3
                    // those of the next, so triangles (i, i+1, i+3) and (i, i+3, i+2) fill the
                    // quad between them. For a three-point run starting at 0 the vertices are 0 to
                    // 5, i takes 0 and 2, and the quads are 0-1-3-2 and 2-3-5-4.
                    solidFaceDataList.Add(i);
                    solidFaceDataList.Add(i);
                    solidFaceDataList.Add(i + 1);
                    solidFaceDataList.Add(i + 1);
                    solidFaceDataList.Add(i + 3);
                    solidFaceDataList.Add(i + 3);
                    //Triangle 2
                    solidFaceDataList.Add(3);
                    solidFaceDataList.Add(i);
                    solidFaceDataList.Add(i);
                    solidFaceDataList.Add(i + 3);
                    solidFaceDataList.Add(i + 3);
                    solidFaceDataList.Add(i + 2);
                    solidFaceDataList.Add(i + 2);
                }
                // The next child's vertices start where this one's ended.
                lastPrimitiveVertexCount = currentPrimitiveVertexCount;
            }
            for (ForwardIterator iter = ClosedFigures.start(); iter.hasMoreElements(); iter.advance())
            {
                FigureUV figureUV = (FigureUV)iter.get();
                float[] figureVertexData = null;
                if (figureUV is CompositeFigureUV)
                {
                    figureVertexData = ((CompositeFigureUV)figureUV).generateSingleCiruitSequentialMeshData();
                }
                else
                {
                    figureUV.checkMeshData();
                    figureVertexData = figureUV.VertexDataInternal;
                }
                //offset and get the coords list
                offset2DPolyline(figureVertexData, thickness, ref solidVertexDataList);
                // For a closed child offset2DPolyline emits no pair for the repeated final point,
                // so the last pair belongs to the second-to-last input point.
                int currentPrimitiveVertexCount = solidVertexDataList.Count / 3;
                //Generate the Face data
                for (int i = lastPrimitiveVertexCount; i < currentPrimitiveVertexCount - 3; i += 2)
                {
                    //Triangle 1
                    solidFaceDataList.Add(3);
                    solidFaceDataList.Add(i);
                    solidFaceDataList.Add(i);
                    solidFaceDataList.Add(i + 1);
                    solidFaceDataList.Add(i + 1);
                    solidFaceDataList.Add(i + 3);
                    solidFaceDataList.Add(i + 3);
                    //Triangle 2
                    solidFaceDataList.Add(3);
                    solidFaceDataList.Add(i);
                    solidFaceDataList.Add(i);
                    solidFaceDataList.Add(i + 3);
                    solidFaceDataList.Add(i + 3);
                    solidFaceDataList.Add(i + 2);
                    solidFaceDataList.Add(i + 2);
                }
                //the end caps for the polygon
                solidFaceDataList.Add(3);
                // Joins the last pair (current - 2, current - 1) to the child's first pair (last,
                // last + 1) with two triangles of the same winding as the strip, closing the ring.
                solidFaceDataList.Add(currentPrimitiveVertexCount - 2);
                solidFaceDataList.Add(currentPrimitiveVertexCount - 2);
                solidFaceDataList.Add(currentPrimitiveVertexCount - 1);
                solidFaceDataList.Add(currentPrimitiveVertexCount - 1);
                solidFaceDataList.Add(lastPrimitiveVertexCount + 1);
                solidFaceDataList.Add(lastPrimitiveVertexCount + 1);
                solidFaceDataList.Add(3);
                solidFaceDataList.Add(currentPrimitiveVertexCount - 2);
                solidFaceDataList.Add(currentPrimitiveVertexCount - 2);
                solidFaceDataList.Add(lastPrimitiveVertexCount + 1);
                solidFaceDataList.Add(lastPrimitiveVertexCount + 1);
                solidFaceDataList.Add(lastPrimitiveVertexCount);
                solidFaceDataList.Add(lastPrimitiveVertexCount);

                lastPrimitiveVertexCount = currentPrimitiveVertexCount;
            }
            // A zero count ends the face list.
            solidFaceDataList.Add(0);

            SolidVertexDataInternal = solidVertexDataList.ToArray();
            SolidFaceDataInternal = solidFaceDataList.ToArray();
            SolidNormalDataInternal = new float[SolidVertexDataInternal.Length];
            for(int i=0;i< SolidVertexDataInternal.Length;i++)
            {
                // Every vertex gets the normal (0, 0, 1), matching the z = 0 plane all offset
                // points lie in.
                SolidNormalDataInternal[i] = (float)(((i+1) % 3 == 0) ? 1.0 : 0.0);
            }
        }

        /// <summary>
        /// Appends to vertexList, as xyz triples with z = 0, a left and a right offset point for
        /// each point of a flat xyz array, left being the side to the left when walking toward the
        /// last point. At least two points are needed, since the first segment reads indices 3 and
        /// 4.
        /// </summary>
        public static void offset2DPolyline(float[] vertexCoords, double thickness, ref List<float> vertexList )
        {
            double half_dist = thickness / 2.0;
            int count = vertexCoords.Length;

            float startpt_x = vertexCoords[0];
            float startpt_y = vertexCoords[1];
            // count - 3 and count - 2 are the x and y of the final point.
            float endpt_x = vertexCoords[count - 3];
            float endpt_y = vertexCoords[count - 2];

            //Checking is closed boolean. If later differs with +tol or greater, false. If close or less, true
            bool is_closed = Math.Abs(startpt_x - endpt_x) < DEFAULT_CLOSED_FIGURE_TOLERANCE && Math.Abs(startpt_y - endpt_y) < DEFAULT_CLOSED_FIGURE_TOLERANCE;

            //get theta_1 for starting unit vector if it is closed
            double theta_1_x = 0;
            double theta_1_y = 0;


            //offset parallel line start coords for target instance == true .. we can pull the start coords without too much overhead
            double deltaStartX = vertexCoords[3] - startpt_x;
            double deltaStartY = vertexCoords[4] - startpt_y;
            double deltaStartMag = Math.Sqrt(deltaStartX * deltaStartX + deltaStartY * deltaStartY);
            double startUnitX = deltaStartX / deltaStartMag;
            double startUnitY = deltaStartY / deltaStartMag;
            double startNormalUnitX = -startUnitY;
            double startNormalUnitY = startUnitX;
            // An open start is offset along the left normal of the first segment; a first segment
            // along +x with thickness 2 gives (x, y + 1) and (x, y - 1).
            double x_start_offset_plus = startpt_x + half_dist * startNormalUnitX;
            double y_start_offset_plus = startpt_y + half_dist * startNormalUnitY;
            double x_start_offset_min = startpt_x - half_dist * startNormalUnitX;
            double y_start_offset_min = startpt_y - half_dist * startNormalUnitY;

            if (is_closed)
            {
                // Closed case: the final point repeats the start, so the incoming direction comes
                // from the second-to-last point and the start gets a mitred join like an interior
                // point.
                double deltaLastX = startpt_x - vertexCoords[count - 6];
                double deltaLastY = startpt_y - vertexCoords[count - 5];
                double deltaLastMag = Math.Sqrt(deltaLastX * deltaLastX + deltaLastY * deltaLastY);
                theta_1_x = deltaLastX / deltaLastMag;
                theta_1_y = deltaLastY / deltaLastMag;

                //Calculate the sum of the two unit vectors and use that as the vector to find normal
                double temp_x = -theta_1_x + startUnitX;
                double temp_y = -theta_1_y + startUnitY;
                double magnitude = Math.Sqrt(temp_x * temp_x + temp_y * temp_y);
                // A near-zero sum means the incoming and outgoing directions match, a straight
                // continuation, so the outgoing segment's left normal is used instead.
                if (magnitude < 0.0001)
                {
                    temp_x = -startUnitY;
                    temp_y = startUnitX;
                    magnitude = 1.0;
                }
                double temp_theta_x = temp_x / magnitude;
                double temp_theta_y = temp_y / magnitude;
                // Same mitre distance as computed for interior points below.
                double t = half_dist / (temp_theta_y * theta_1_x - temp_theta_x * theta_1_y);

                x_start_offset_plus = startpt_x + t * temp_theta_x;
                y_start_offset_plus = startpt_y + t * temp_theta_y;
                x_start_offset_min = startpt_x - t * temp_theta_x;
                y_start_offset_min = startpt_y - t * temp_theta_y;
            }
            vertexList.Add((float)x_start_offset_plus);
            vertexList.Add((float)y_start_offset_plus);
            vertexList.Add(0);
            vertexList.Add((float)x_start_offset_min);
            vertexList.Add((float)y_start_offset_min);
            vertexList.Add(0);

            // Direction of the segment arriving at the next point the loop handles.
            double prev_theta_x = startUnitX;
            double prev_theta_y = startUnitY;

            //start the loop with a start index of 3 until we reach second last   
            for (int i = 3; i < count; i += 3)
            {
                double startX = (double)vertexCoords[i];
                double startY = (double)vertexCoords[i + 1];

                //offset parallel line start coords
                if (i + 3 < count)
                {
                    double deltaX = (double)vertexCoords[i + 3] - startX;
                    double deltaY = (double)vertexCoords[i + 4] - startY;
                    double deltaMag = Math.Sqrt(deltaX * deltaX + deltaY * deltaY);
                    startUnitX = deltaX / deltaMag;
                    startUnitY = deltaY / deltaMag;

                    //Calculate the sum of the two unit vectors and use that as the vector to find normal
                    double temp_x = -prev_theta_x + startUnitX;
                    double temp_y = -prev_theta_y + startUnitY;
                    double temp_magnitude = Math.Sqrt(temp_x * temp_x + temp_y * temp_y);

                    //Sometimes the middle vertices overlap, in that situation, the norm data will be infinite
                    if (temp_magnitude < 0.0001)
                    {
                        // For incoming and outgoing (1, 0) the sum is zero; the fallback (0, 1)
                        // gives a divisor of 1, so the two points sit exactly half_dist to either
                        // side.
                        temp_x = -startUnitY;
                        temp_y = startUnitX;
                        temp_magnitude = 1.0;
                    }
                    double temp_theta_x = temp_x / temp_magnitude;
                    double temp_theta_y = temp_y / temp_magnitude;
                    // The divisor is the cross product of the incoming direction with the unit
                    // bisector, so the offset point lies half_dist from the incoming segment's
                    // line. For a left turn from (1, 0) to (0, 1) the bisector is about (-0.707,
                    // 0.707), the divisor 0.707, and the left point lands at (x - h, y + h) with h
                    // = half_dist.
                    double parallel_t = half_dist / (temp_theta_y * prev_theta_x - temp_theta_x * prev_theta_y);

                    x_start_offset_plus = startX + parallel_t * temp_theta_x;
                    y_start_offset_plus = startY + parallel_t * temp_theta_y;
                    x_start_offset_min = startX - parallel_t * temp_theta_x;
                    y_start_offset_min = startY - parallel_t * temp_theta_y;

                    // Left point first, right point second; the face loop depends on this order.
                    vertexList.Add((float)x_start_offset_plus);
                    vertexList.Add((float)y_start_offset_plus);
                    vertexList.Add(0);
                    vertexList.Add((float)x_start_offset_min);
                    vertexList.Add((float)y_start_offset_min);
                    vertexList.Add(0);

                    // This segment becomes the incoming direction for the next point.
                    prev_theta_x = startUnitX;
                    prev_theta_y = startUnitY;
                }
                else
                {
                    // The final point of an open run is offset along the last segment's left
                    // normal; in a closed run it repeats the start, which already has its pair, so
                    // it is skipped.
                    if (!is_closed)
                    {
                        startNormalUnitX = -prev_theta_y;
                        startNormalUnitY = prev_theta_x;

                        x_start_offset_plus = startX + half_dist * startNormalUnitX;
                        y_start_offset_plus = startY + half_dist * startNormalUnitY;
                        x_start_offset_min = startX - half_dist * startNormalUnitX;
                        y_start_offset_min = startY - half_dist * startNormalUnitY;

                        vertexList.Add((float)x_start_offset_plus);
                        vertexList.Add((float)y_start_offset_plus);
                        vertexList.Add(0);
                        vertexList.Add((float)x_start_offset_min);
                        vertexList.Add((float)y_start_offset_min);
                        vertexList.Add(0);
                    }
                }
            }
        }
    }
}
