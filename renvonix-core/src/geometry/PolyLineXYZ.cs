/*
 * Implements a 3D polyline over the point list of PolyPointXYZ. copy passes the bare points from
 * Points back into the sequence constructor, which wraps each point in a new holder. copyTransform
 * builds a new figure point by point through addTail. Mesh data is three floats per point, and
 * unlike the UV polyline no closing point is dropped.
 */
namespace com.renvonix.geometry
{

      using System.Collections;
      using Array = com.objectspace.jgl.Array;
      using Container = com.objectspace.jgl.Container;
      using Sequence = com.objectspace.jgl.Sequence;


      public class PolyLineXYZ : PolyPointXYZ
      {
        public PolyLineXYZ() : base()
        {
        }

        public PolyLineXYZ(Sequence polyPoints) : base(polyPoints)
        {
        }

        /// <summary>
        /// Centre of the extents box, not an average of the points.
        /// </summary>
        public override PointXYZ Centroid
        {
          get
          {
            return Extents.Centroid;
          }
        }

        public override FigureXYZ copy()
        {
          return new PolyLineXYZ(Points);
        }

        public override object Clone()
        {
          return copy();
        }

        public override FigureXYZ copyTransform(TransformXYZ transform)
        {
          // A null transform is treated as the identity, so the result is a plain copy.
          if (transform == null)
            transform = TransformXYZ.IDENTITY_TRANSFORM;

          PolyLineXYZ figure = new PolyLineXYZ();
          IEnumerator e = Points.elements();
          while (e.MoveNext())
          {
            PointXYZ pt = (PointXYZ) e.Current;
            figure.addTail(transform.transform(pt));
          }

          return figure;
        }

        public override void generateMeshData()
        {
          int count = 0;
          Sequence points = Points;
          float[] data = new float[points.size() * 3];

          IEnumerator e = points.elements();
          while (e.MoveNext())
          {
            PointXYZ pt = (PointXYZ) e.Current;
            data[count++] = (float) pt.x;
            data[count++] = (float) pt.y;
            data[count++] = (float) pt.z;
          }

          buildSingleFaceMesh(data);
        }

      }

    }
