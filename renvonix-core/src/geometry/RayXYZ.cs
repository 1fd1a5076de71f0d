/*
 * Stores a ray as two fixed points and derives its direction as end minus start. The direction
 * constructor adds the vector to the start point: start (1,2,3) with direction (0,0,5) gives end
 * (1,2,8) and Vector (0,0,5). Equality and hashing both use the two points. transform maps both
 * points and returns a new ray.
 */
namespace com.renvonix.geometry
{

      using System;

	/// <summary>
	/// An infinite line in xyz
	/// </summary>
      [Serializable]
      public class RayXYZ
      {
        /// <summary>
        /// Starting point of the ray.
        /// </summary>
        public readonly PointXYZ start;
        /// <summary>
        /// End point of the ray.
        /// </summary>
        public readonly PointXYZ end;

        public RayXYZ(PointXYZ start, VectorXYZ direction) : this(start, start.add(direction.asPoint()))
        {
        }

        public RayXYZ(PointXYZ start, PointXYZ end)
        {
          this.start = start;
          this.end = end;
        }

        /// <summary>
        /// Two rays on the same line but with different end points are not equal.
        /// </summary>
        public override bool Equals(object obj)
        {
          if (!(obj is RayXYZ))
            return false;

          RayXYZ other = (RayXYZ) obj;

          return start.Equals(other.start) && end.Equals(other.end);
        }

        /// <summary>
        /// Vector from start to end point. 
        /// </summary>
        public virtual VectorXYZ Vector
        {
          get
          {
            return new VectorXYZ(end.x - start.x, end.y - start.y, end.z - start.z);
          }
        }

        /// <summary>
        /// Sums the two point hashes, using the same fields as Equals.
        /// </summary>
        public override int GetHashCode()
        {
            return start.GetHashCode() + end.GetHashCode();
        }

        public override String ToString()
        {
          String s = "RayXYZ(     start: " + start.x + "," + start.y + "," + start.z + ")\n";
          VectorXYZ vector = Vector;
          s += "        direction: " + vector.x + "," + vector.y + "," + vector.z + ")";

          return s;
        }

        public virtual RayXYZ transform(TransformXYZ transform)
        {
          return new RayXYZ(transform.transform(start), transform.transform(end));
        }

      } // RayXYZ
} // namespace com.renvonix.geometry
