/*
 * Wraps a JGL Sequence of UV points, backed by a JGL Array, offering add, count and indexed
 * access. The constructors either copy a given sequence's elements or add one or two points.
 * findAndRemove is a separate static helper for any Array of PointUV.
 */
using com.objectspace.jgl;


namespace com.renvonix.geometry {
	// PointCollection holds lists of Points2d. It has list semantics such
	// as indexed access.
	public class PointCollectionUV {
		internal Sequence points = new Array();

		public PointCollectionUV() {
		}

		public PointCollectionUV(Sequence points) {
			com.objectspace.jgl.algorithms.Copying.copy(points, this.points);
		}

		public PointCollectionUV(PointUV point) {
			addPoint(point);
		}

		public PointCollectionUV(PointUV point1, PointUV point2) {
			addPoint(point1);
			addPoint(point2);
		}

		public virtual void addPoint(PointUV point) {
			points.add(point);
		}

		public void addPoints(Sequence targetPoints) {
			// Elements are added untyped, so anything other than a PointUV makes getPoint throw on
			// its cast.
			var iter = targetPoints.elements();

			while (iter.MoveNext()) {
				points.add(iter.Current);
			}
		}

		public virtual int countPoints() {
			return points.size();
		}

		public virtual PointUV getPoint(int index) {
			return (PointUV)points.at(index);
		}

		/// <summary>
		/// Returns the internal sequence, so changes made through it change this collection.
		/// </summary>
		public virtual Sequence Points {
			get {
				return points;
			}
		}

		public override string ToString() {
			return "(PointCollectionUV : " + points.ToString() + ")";
		}

		public static bool findAndRemove(Array candidatePoints,
							PointUV targetPoint, double tolerance) {
			// Removes only the first point within tolerance and returns false when none matches.
			for (int i = 0; i < candidatePoints.size(); i++) {
				PointUV candidatePoint = (PointUV)candidatePoints.at(i);

				if (candidatePoint.equals(targetPoint, tolerance)) {
					candidatePoints.remove(i);
					return true;
				}
			}

			return false;
		}
	}
}
