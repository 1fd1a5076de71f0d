/*
 * Abstract base for point-creating holders; it hides the angle and distance inputs for each of
 * them unless a subclass overrides this.
 */
namespace com.renvonix.design
{
    public abstract class PointInfoHolder : GeometryInfoHolder
    {
        public override bool AngleVisible
        {
            get
            {
                return false;
            }
        }
        public override bool DistanceVisible
        {
            get
            {
                return false;
            }
        }
    }
}
