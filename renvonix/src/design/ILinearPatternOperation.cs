/*
 * Describes a feature pattern along two directions, numbered 1 and 2, each with an axis generator,
 * a count, a spacing and a reverse flag.
 */
using com.renvonix.parametrics;
using com.renvonix.net;

namespace com.renvonix.design
{
	public interface ILinearPatternOperation:IPatternOperation
	{
		IDirectedAxisXYZGenerator AxisGenerator1
		{
			get;
		}

		IDirectedAxisXYZGenerator AxisGenerator2
		{
			get;
		}

		IIntegerParameter PatternNo1
		{
			get;
		}

		IIntegerParameter PatternNo2
		{
			get;
		}

		IDoubleParameter Spacing1
		{
			get;
		}

		IDoubleParameter Spacing2
		{
			get;
		}

		bool Reverse1
		{
			get;
		}

		bool Reverse2
		{
			get;
		}
	}
}
