/*
 * Integer codes for the decimal, fractional and scientific kinds of measurement segment.
 */
namespace com.renvonix.engineering
{
	public abstract class SegmentType
	{
		public const int DECIMAL_SEGMENT = 0;
		public const int FRACTIONAL_SEGMENT = 1;
		public const int SCIENTIFIC_SEGMENT = 2;
		protected SegmentType()
		{
		}
	}
}
