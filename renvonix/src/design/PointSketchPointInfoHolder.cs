/*
 * Holds a sketch reference point for a sketch point and passes the sketch and sketch plane to the
 * base; canCommit always returns true, whatever the point.
 */
using com.renvonix.constraint;
using com.renvonix.geometry;

namespace com.renvonix.design {
	public class PointSketchPointInfoHolder : SketchPointInfoHolder {

		public PointSketchPointInfoHolder(IDesignSketch sketch, PlaneXYZ sketchPlane, IReferencePointUV point)
			: base (sketch, sketchPlane) {

			this.point = point;
		}

		public override bool canCommit() {
			return true;
		}

        public virtual IReferencePointUV ReferencePoint {
			get {
				return point;
			}
		}

        private IReferencePointUV point;
	}
}
