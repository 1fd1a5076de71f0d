using System;

namespace com.renvonix.geometry
{

	/// <summary>
	/// Represents a single length segment of a LinePattern.
	/// The size of this object is the magnitude of the segment that it represents
	/// A 2 length segment Pattern [1, 1] would have 2 LengthSegments each of
	/// which's length was equal to 1. 1 + 1 = 2 in this case.
	/// In the case where the LineSegment is an odd number of segments, the final 
	/// LengthSegment MUST have a size of > ZERO+.
	/// </summary>
	[Serializable]
	public class LengthSegment
	{
		virtual public double Length
		{
			get
			{
				return length;
			}
			set
			{
				this.length = value;
			}
		}

		/// <summary>
		/// No range is enforced here, so a zero or negative length is accepted as given.
		/// </summary>
		private double length;

		public LengthSegment()
		{
		}

		public LengthSegment(double length)
		{
			this.length = length;
		}
	}
}
