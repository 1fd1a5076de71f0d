/*
 * Holds a 2D (u,v) polyline on top of the ordered point-holder list kept by PolyPointUV. Copies
 * are rebuilt from a point array, so the new figure gets its own holders. Mesh data is the points
 * as x,y,0 float triples, with a repeated closing point dropped. modifyFigure rebuilds the whole
 * holder list so the first point lands on a given point, and splitPolyLine turns each consecutive
 * pair of points into a LineUV.
 */
namespace com.renvonix.geometry
{

      using System;
      using System.Collections;
      using com.renvonix.utils;
      using Array = com.objectspace.jgl.Array;
      using Sequence = com.objectspace.jgl.Sequence;


      public class PolyLineUV : PolyPointUV
      {
        public PolyLineUV() : base()
        {
        }

        public PolyLineUV(Sequence points) : base(points)
        {
        }

        public PolyLineUV(PointUV[] points) : base(points)
        {
        }

        public override object Clone()
        {
          return copy();
        }

        /// <summary>
        /// Goes through asPoints and the PointUV[] constructor, so the copy gets fresh holders that
        /// it owns rather than sharing this figure's holders.
        /// </summary>
        public override FigureUV copy()
        {
          return new PolyLineUV(asPoints());
        }

        /// <summary>
        /// Writes three floats per point, with z fixed at 0, and passes them to
        /// buildSingleFaceMesh. Example: four holders whose first and last compare equal give
        /// pointCount 3 and a 9-float array.
        /// </summary>
        public override void generateMeshData()
        {
          int count = 0;
          Sequence holders = getPointHolders();
          int pointCount = holders.size();

          // in case the last point of the figure matches the first
          // leave it out of the mesh!
          if (holders.front().Equals(holders.back()))
            pointCount--;

          // The array is sized after the closing point is dropped, so every float holds a point.
          float[] data = new float[pointCount * 3];

          // The closing point is only skipped here; the holder list of the figure is left as it is.
          IEnumerator e = holders.elements();
          // The length test stops the loop before the skipped closing holder is read.
          while (count < data.Length && e.MoveNext())
          {
            OwnedPointHolderUV holder = (OwnedPointHolderUV) e.Current;
            data[count++] = (float)holder.getPoint().u;
            data[count++] = (float)holder.getPoint().v;
            data[count++] = (float) 0;
          }

          buildSingleFaceMesh(data);
        }

        /// <summary>
        /// Sums the distances between consecutive points. With zero or one point the loop never
        /// runs and the result is 0. Example: (0,0),(3,4),(3,10) gives 5 + 6 = 11.
        /// </summary>
        public override double getLength()
        {
          double length = 0;
          Sequence pointHolders = getPointHolders();
          for (int i = 1; i < pointHolders.size(); i++)
            length += ((OwnedPointHolderUV)pointHolders.at(i - 1)).getPoint().distance(((OwnedPointHolderUV)pointHolders.at(i)).getPoint());
          return length;
        }

        public override PointUV ReferencePoint
        {
          get
          {
                    return ((OwnedPointHolderUV)getPointHolders().front()).getPoint();
          }
        }

        public override FigureXYZ mapToFigureXYZ(PlaneXYZ figurePlane)
        {
          return null;
        }

        /// <summary>
        /// Each new point is referencePoint offset by the vector from the old first point to that
        /// point, so the layout is kept while the first point, whose own vector is zero, lands
        /// exactly on referencePoint.
        /// </summary>
        public override void modifyFigure(PointUV referencePoint)
        {
          Sequence newPoints = new Array();
          Sequence pointHolders = getPointHolders();

          for (int i = 0; i < pointHolders.size(); i++)
          {
                PointUV p = ((OwnedPointHolderUV)pointHolders.at(i)).getPoint();
            VectorUV delta = new VectorUV(((OwnedPointHolderUV)pointHolders.front()).getPoint(), p);
            OwnedPointHolderUV holder = new OwnedPointHolderUV();
                holder.setPoint(referencePoint.offset(delta));
            newPoints.add(holder);
          }

          // Replacing the list through setPointHolders also resets the cached data.
          setPointHolders(newPoints);
        }

        /// <summary>
        /// Returns one LineUV per consecutive pair of points, in order, so n points give n − 1
        /// lines; for example, four points give three lines.
        /// </summary>
        public Sequence splitPolyLine()
        {
          Sequence lines = new Array();
          int count = 0;
          Sequence pointHolders = getPointHolders();
          PointUV[] ptArray = new PointUV[pointHolders.size()];
          com.objectspace.jgl.ForwardIterator it = pointHolders.start();

          while (it.hasMoreElements())
          {
            ptArray[count++] = ((OwnedPointHolderUV)it.nextElement()).getPoint();
          }

          PointUV previous = ptArray[0];
          PointUV thisone;

          for (int i = 0; i < count; i++)
          {
            thisone = ptArray[i];
            if (i < count - 1)
            {
              PointUV next = ptArray[i + 1];
              LineUV line = new LineUV(thisone, next);
              lines.add(line);
            }
          }

          return lines;
        } // split PolyLine

        public override void debugDump(String prefix)
        {
          if (prefix == null)
            prefix = "";
          Console.WriteLine(prefix + "PolyLineUV.debugDump(" + ApplicationContext.getShortClassNameAndHash(this) + ")");
          prefix += "   ";
          debugDumpPointHolders(prefix);
        }

      }

    }
