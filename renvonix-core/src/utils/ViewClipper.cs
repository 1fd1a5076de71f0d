/*
 * Holds a clipping figure together with an offset point and an exclusive flag. One public
 * constructor takes the flag and uses the origin as offset; the other takes an offset and leaves
 * the flag false. Equality compares the figures with isEquivalent, the flags exactly, and the
 * offsets within 1e-06. OffsetTransform builds a new translation from the offset on each call.
 */
using System;

using com.renvonix.geometry;

namespace com.renvonix.utils
{
	[Serializable]
	public class ViewClipper
	{
		private FigureUV clippingFigure;
		private PointUV offsetPoint;
		private bool isExclusiveInternal;

		public ViewClipper(FigureUV clippingFigure, bool isExclusive) : this(clippingFigure, PointUV.ORIGIN_UV, isExclusive)
		{
		}

		public ViewClipper(FigureUV clippingFigure, PointUV offsetPoint) : this(clippingFigure, offsetPoint, false)
		{
		}

		private ViewClipper(FigureUV clippingFigure, PointUV offsetPoint, bool isExclusive)
		{
			this.clippingFigure = clippingFigure;
			this.isExclusiveInternal = isExclusive;
			this.offsetPoint = offsetPoint;
		}

		public virtual FigureUV ClippingFigure
		{
			get
			{
				return clippingFigure;
			}
		}

		public virtual bool Exclusive
		{
			get
			{
				return isExclusiveInternal;
			}
		}

		public override bool Equals(object obj)
		{
			if (!(obj is ViewClipper))
			{
				return false;
			}
			ViewClipper otherClipper = (ViewClipper) obj;
			// The offsets are compared with a 1e-06 tolerance, so points differing by less than
			// that still count as equal.
			return clippingFigure.isEquivalent(otherClipper.clippingFigure) && this.isExclusiveInternal == otherClipper.isExclusiveInternal && offsetPoint.equals(otherClipper.offsetPoint, 1e-06);
		}

		public virtual PointUV OffsetPoint
		{
			get
			{
				return offsetPoint;
			}
		}

		public virtual TransformUV OffsetTransform
		{
			get
			{
				return TransformUV.newTranslation(offsetPoint);
			}
		}

		public override string ToString()
		{
			return base.ToString() + "\n" + " clippingFigure =\n" + clippingFigure + "\n" + " offsetPoint = " + offsetPoint + "\n";
		}
	}
}
