/*
 * Static range checks for numeric feature inputs, each returning true when a value lies in its
 * allowed interval. The bounds are shared constants. Most upper limits are an exclusive
 * 10000000.0, while lower limits vary by kind, and whether each end is open or closed is set by
 * the comparison in each method.
 */
namespace com.renvonix.design{
	
	using AngleUV = com.renvonix.geometry.AngleUV;
	using Angle = com.renvonix.geometry.AngleUV;
	using ScaleFactor = com.renvonix.geometry.ScaleFactor;
	using VectorXYZ = com.renvonix.geometry.VectorXYZ;
	
	public class BoundsChecker
	{
		
		private const double MAX_DOUBLE_VALUE = 10000000.0;
		private const double MIN_DOUBLE_VALUE = 0.01;
		private const double MIN_DISTANCE_VALUE = - 10000000.0;
		private const double MIN_OFFSET_VALUE = 0.0;
		private const double MIN_RADIUS_VALUE = 0.00001;
		private const int MIN_COUNT_VALUE = 0;
		private const int MIN_COUNTFROMONE_VALUE = 1;
		private static readonly int MIN_INTEGER_VALUE = System.Int32.MinValue;
		/// <summary>
		/// Every comparison with this limit is strict, so Int32.MaxValue never passes checkCount,
		/// checkCountFromOne or checkInteger.
		/// </summary>
		private static readonly int MAX_INTEGER_VALUE = System.Int32.MaxValue;
		
		public static bool checkAngle(AngleUV value)
		{
			return true;
		}
		/// <summary>
		/// Zero is accepted and any negative angle fails.
		/// </summary>
		public static bool checkAngleFromZero(AngleUV value)
		{
			return ((value.Radians >= 0.0));
		}
		public static bool checkCount(int value)
		{
			return ((value >= MIN_COUNT_VALUE) && (value < MAX_INTEGER_VALUE));
		}
		public static bool checkCountFromOne(int value)
		{
			return ((value >= MIN_COUNTFROMONE_VALUE) && (value < MAX_INTEGER_VALUE));
		}
		/// <summary>
		/// Both ends are exclusive, so -10000000.0 and 10000000.0 themselves fail.
		/// </summary>
		public static bool checkDistance(double value)
		{
			return ((value > MIN_DISTANCE_VALUE) && (value < MAX_DOUBLE_VALUE));
		}
		public static bool checkDistanceFromZero(double value)
		{
			return ((value >= 0.0) && (value < MAX_DOUBLE_VALUE));
		}
		public static bool checkDistancePositiveNonZero(double value)
		{
			return ((value > 0.0) && (value < MAX_DOUBLE_VALUE));
		}
		/// <summary>
		/// The lower end is exclusive at 0.01, so 0.01 fails and 0.011 passes.
		/// </summary>
		public static bool checkDouble(double value)
		{
			return ((value < MAX_DOUBLE_VALUE) && (value > MIN_DOUBLE_VALUE));
		}
		public static bool checkInteger(int value)
		{
			return ((value < MAX_INTEGER_VALUE) && (value >= MIN_INTEGER_VALUE));
		}
		public static bool checkRadius(double value)
		{
			return ((value > MIN_RADIUS_VALUE) && (value < MAX_DOUBLE_VALUE));
		}
		/// <summary>
		/// One radius must pass checkRadius and the other may be zero. For r1 = 0 and r2 = 5, the
		/// first test fails, r2 passes checkRadius and r1 is at least 0, so the result is true. For
		/// r1 = 0 and r2 = 0, both tests fail. If r1 passes checkRadius but r2 is out of range, the
		/// else branch is skipped and the result is false.
		/// </summary>
		public static bool checkVariableRadiusFillet(double r1, double r2)
		{
			if (BoundsChecker.checkRadius(r1))
			{
				if (r2 >= 0.0 && r2 < MAX_DOUBLE_VALUE)
				{
					return true;
				}
			}
			else if (BoundsChecker.checkRadius(r2))
			{
				if (r1 >= 0.0 && r1 < MAX_DOUBLE_VALUE)
				{
					return true;
				}
			}
			return false;
		}
		public static bool checkOffset(double value)
		{
			return true;
		}
	}
}
