/*
 * Immutable torus value whose equality and hash are built from its axis and both radii.
 */
using System;

namespace com.renvonix.geometry
{
	/// <summary>
	/// A torus: the tube of minorRadius swept around the axis at majorRadius from it.
	/// </summary>
	[Serializable]
	public sealed class ToroidXYZ
	{
		public readonly AxisXYZ axis;

		public readonly double majorRadius;

		public readonly double minorRadius;

		public ToroidXYZ(AxisXYZ axis, double majorRadius, double minorRadius)
		{
			this.axis = axis;
			this.majorRadius = majorRadius;
			this.minorRadius = minorRadius;
		}

		public override bool Equals(object obj)
		{
			if (!(obj is ToroidXYZ))
			{
				return false;
			}
			ToroidXYZ toroidXYZ = (ToroidXYZ)obj;
			// The radii compare exactly with no tolerance, and the axis uses AxisXYZ.Equals.
			return axis.Equals(toroidXYZ.axis) && majorRadius == toroidXYZ.majorRadius && minorRadius == toroidXYZ.minorRadius;
		}

		public override int GetHashCode()
		{
			// The axis hash and weighted radii are summed as a double and then truncated to int,
			// so equal toroids give equal hashes.
			return (int)((double)axis.GetHashCode() + majorRadius * 1.5 + minorRadius * 2.5);
		}
	}
}
