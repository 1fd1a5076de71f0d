/*
 * Abstract base for point holders placed by a ratio: it stores the ratio unchecked, lets callers
 * reset it later, and turns the ratio option on.
 */
namespace com.renvonix.design
{
	public abstract class RatioInfoHolder : PointInfoHolder
	{
		public RatioInfoHolder(double ratio)
		{
			this.ratio = ratio;
		}

        public virtual double Ratio
        {
            get
            {
                return ratio;
            }
            set
            {
                this.ratio = value;
            }
        }

        public override bool RatioOptionVisible
        {
            get
            {
                return true;
            }
        }
        double ratio;

	}
}
