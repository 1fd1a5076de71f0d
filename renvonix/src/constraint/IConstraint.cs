/*
 * Base remotely accessible constraint that exposes its referenced figures, status, type and
 * whether it is applied. A companion struct holds the angle flag bits.
 */
using System;
namespace com.renvonix.constraint{
	public interface IConstraint:net.IRemote{
		objectspace.jgl.Sequence ReferenceFigures{
			get;
		}
		int Status{
			get;
		}
		int Type{
			get;
		}
		bool Applied{get;}
	} // IConstraint

	public struct IConstraintAngleUV_Fields
	{
/*
          2nd Quadrant |1st Quadrant
		  	Start     Angle      End
	-------------------------------------
  	3rd Quadrant |4th Quadrant
*/
		public const int START_POSITIVE = 1;
		public const int END_POSITIVE = 2;
		/// <summary>
		/// QUADRANT_MASK is START_POSITIVE|END_POSITIVE (1|2), covering both quadrant bits.
		/// </summary>
		public const int QUADRANT_MASK = 3;

		public const int CLOCK_WISE = 4;

		public const int QUADRANT_SET= 8;

		// Complementary
		public const int CLOCK_WISE_COMP = 11;
		/// <summary>
		/// Each complement is all four flags (1|2|4|8=15) with one flag cleared: 15&amp;~4=11 for
		/// clockwise, 15&amp;~2=13 and 15&amp;~1=14. ANDing a value with one of them clears just
		/// that flag.
		/// </summary>
		public const int END_POSITIVE_COMP = 13;
		public const int START_POSITIVE_COMP = 14;
	}

} // com.renvonix.constraint
