/*
 * Holds one replaceable XYZ point, which can be read, set, or transformed in place; applying a
 * transform to an empty holder leaves the point null.
 */
using System;

namespace com.renvonix.geometry {
	[System.Serializable]
	public class PointHolderXYZ : IPointHolderXYZ, IPointProducerXYZ {
		PointXYZ point;

		public PointHolderXYZ(PointXYZ point) {
			this.point = point;
		}

		public virtual void setPoint(PointXYZ point) {
			this.point = point;
		}

		public virtual PointXYZ getPoint() {
			return point;
		}

		public virtual void applyTransformToHolder(TransformXYZ transform) {
			if (point != null)
				point = transform.transform(point);
		}
	}
}
