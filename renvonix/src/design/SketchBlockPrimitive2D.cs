/*
 * Pairs a sketch with a block primitive as one remote reference whose equality and hash code both
 * depend on the two parts together.
 */
using com.renvonix.engineering;
using com.renvonix.net;

namespace com.renvonix.design
{
    public class SketchBlockPrimitive2D : IRemote
    {
        private readonly IDesignSketch sketch;
        private readonly IBlockPrimitive primitive;

        public SketchBlockPrimitive2D(IDesignSketch sketch, IBlockPrimitive primitive)
        {
            this.sketch = sketch;
            this.primitive = primitive;
        }

        public override bool Equals(object obj)
        {
            // The runtime types must match exactly, so an instance of a subclass never equals an
            // instance of this class.
            if (obj == null || (GetType() != obj.GetType()))
            {
                return false;
            }
            SketchBlockPrimitive2D primitive2D = (SketchBlockPrimitive2D)obj;
            return sketch.Equals(primitive2D.sketch) && primitive.Equals(primitive2D.primitive);
        }
        public override int GetHashCode()
        {
            // OR-combining keeps equal pairs hashing alike, as Equals requires. If either part is
            // null, the object's default hash is used instead.
            if (sketch != null && primitive != null)
                return sketch.GetHashCode() | primitive.GetHashCode();
            return base.GetHashCode();
        }

        public IBlockPrimitive Primitive
        {
            get { return primitive; }
        }

        public IDesignSketch Sketch
        {
            get { return sketch; }
        }
    }
}
