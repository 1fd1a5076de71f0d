/*
 * Holds a sketch primitive and an adjustable offset for an axis made from a sketch; the sketch and
 * sketch plane go to the base. Commit requires the primitive's figure to be a LineUV.
 */
using com.renvonix.engineering;
using com.renvonix.geometry;

namespace com.renvonix.design {
	public class OneLineSketchAxisInfoHolder : SketchAxisInfoHolder {

		public OneLineSketchAxisInfoHolder(IDesignSketch sketch, PlaneXYZ sketchPlane, IBlockPrimitive primitive, double offset)
			: base (sketch, sketchPlane) {

			this.primitive = primitive;
			this.offset = offset;
		}

		public override bool canCommit() {
			// A null primitive throws NullReferenceException here rather than returning false.
			return ((primitive.Figure is LineUV));
		}

        public virtual double Offset {
			get {
				return offset;
			}
			set {
				this.offset = value;
			}
		}

        public virtual IBlockPrimitive Primitive {
			get {
				return primitive;
			}
		}

		public override bool DistanceVisible {
			get {
				return true;
			}
		}

        private double offset;
		private IBlockPrimitive primitive;
	}
}
