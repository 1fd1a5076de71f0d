/*
 * Holds the drawing parameters for center marks and center lines: a mark style, a direction angle
 * and four lengths (extension, gap, short dash, long dash). CenterLineUV and CenterMarkUV read
 * these values and multiply each length by their paper scale before they build geometry, so the
 * bundle itself keeps unscaled lengths. Copies are made field by field through copy, which Clone
 * also returns, and equals compares two bundles with a tolerance on the lengths.
 */
namespace com.renvonix.geometry
{
	
	using System;
	using ICloneable = System.ICloneable;
	
	[Serializable]
	public class CenterLineBundle : ICloneable
	{
		/// <summary>
		/// These are values for CenterMarkStyle. CenterMarkUV adds the extended lines beyond the
		/// short cross only when the style equals CENTER_MARKS_LINES.
		/// </summary>
		public  const int CENTER_MARKS_MARKS = 1;
		public  const int CENTER_MARKS_LINES = 2;
		public  const System.String CENTER_MARK = "CENTER_MARK";
		public  const System.String CENTER_MARK_LINESTYLE = "CENTER_MARK_LINESTYLE";
		public  const System.String CENTER_MARK_VERTICAL = "CENTER_MARK_VERTICAL";
		public  const System.String CENTER_MARK_LINESTYLE_VERTICAL = "CENTER_MARK_LINESTYLE_VERTICAL";
		public  const System.String CENTER_LINE = "CENTER_LINE";
		public  const System.String CENTER_LINE_VERTICAL = "CENTER_LINE_VERTICAL";
		public  const System.String NO_CENTER_LINE = "NO_CENTER_LINE";
		public  const System.String NO_CENTER_LINE_VERTICAL = "NO_CENTER_LINE_VERTICAL";
		public  const System.String NO_CENTER_MARK = "NO_CENTER_MARK";
		public  const System.String NO_CENTER_MARK_VERTICAL = "NO_CENTER_MARK_VERTICAL";
		private  int centerMarkStyle;
		private  AngleUV direction;
		private  double extension;
		private  double gap;
		private  double shortDash;
		private  double longDash;
		
		public CenterLineBundle(int centerMarkStyle, AngleUV direction, double extension, double gap, double shortDash, double longDash)
		{
			this.centerMarkStyle = centerMarkStyle;
			this.direction = direction;
			this.extension = extension;
			this.gap = gap;
			this.shortDash = shortDash;
			this.longDash = longDash;
		}
		
		public virtual int CenterMarkStyle
		{
			get
			{
				return centerMarkStyle;
			}
			
			set
			{
				this.centerMarkStyle = value;
			}
			
		}
		
		public virtual System.Object Clone()
		{
			return copy();
		}
		
		public virtual CenterLineBundle copy()
		{
			return new CenterLineBundle(centerMarkStyle, direction, extension, gap, shortDash, longDash);
		}
		
		public virtual AngleUV Direction
		{
			get
			{
				return direction;
			}
			
			set
			{
				this.direction = value;
			}
			
		}
		
		/// <summary>
		/// The style must match exactly and the direction must match by AngleUV.Equals, while each
		/// of the four lengths may differ by less than 0.000001. A null argument throws when its
		/// properties are read. This method does not override object.Equals, so code that calls
		/// Equals does not use it.
		/// </summary>
		public bool equals(CenterLineBundle anotherBundle)
		{
			return (centerMarkStyle == anotherBundle.CenterMarkStyle && direction.Equals(anotherBundle.Direction) && areDoubleValuesEqual(extension, anotherBundle.Extension) && areDoubleValuesEqual(gap, anotherBundle.Gap) && areDoubleValuesEqual(shortDash, anotherBundle.ShortDash) && areDoubleValuesEqual(longDash, anotherBundle.LongDash));
		}
		
		public virtual double Extension
		{
			get
			{
				return extension;
			}
			
			set
			{
				this.extension = value;
			}
			
		}
		
		public virtual double Gap
		{
			get
			{
				return gap;
			}
			
			set
			{
				this.gap = value;
			}
			
		}
		
		public virtual double LongDash
		{
			get
			{
				return longDash;
			}
			
			set
			{
				this.longDash = value;
			}
			
		}
		
		public virtual double ShortDash
		{
			get
			{
				return shortDash;
			}
			
			set
			{
				this.shortDash = value;
			}
			
		}
		
		/// <summary>
		/// The test is a strict less-than, so a difference of exactly 0.000001 counts as unequal.
		/// </summary>
		private bool areDoubleValuesEqual(double a, double b)
		{
			return System.Math.Abs(a - b) < 0.000001;
		}
	}
}
