/*
 * Holds a sketch reference point for a sketch axis and passes the sketch and sketch plane to the
 * base; canCommit always returns true, even with a null point.
 */
using com.renvonix.constraint;
using com.renvonix.geometry;

namespace com.renvonix.design {
	public class PointNormalSketchAxisInfoHolder : SketchAxisInfoHolder {

		public PointNormalSketchAxisInfoHolder(IDesignSketch sketch, PlaneXYZ sketchPlane, IReferencePointUV point)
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
