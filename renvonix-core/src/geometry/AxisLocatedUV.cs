using System;

namespace com.renvonix.geometry
{
	/// <summary>
	/// A location given by an axis in UV and an offset along it.
	/// </summary>
	[Serializable]
	public sealed class AxisLocatedUV
	{
		public readonly AxisUV axis;

		public readonly double offset;

		public AxisLocatedUV(AxisUV axis, double offset)
		{
			this.axis = axis;
			this.offset = offset;
		}
	}
}
