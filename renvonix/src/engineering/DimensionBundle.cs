/*
 * Holds the settings for drawing one dimension: two arrowheads, flags that hide each side's
 * dimension and extension lines, several gap, overshoot and shoulder distances, and two integer
 * placement codes. Every property is a plain virtual get/set over a private field, with no checks,
 * so any value, including a negative distance or a null arrowhead, is stored as given. The
 * parameterless constructor fills in defaults from DimensionConstants by chaining to the full
 * constructor. Clone copies the bundle and replaces both arrowhead references with the results of
 * ArrowHead.Clone.
 */
using System;

namespace com.renvonix.engineering
{
	[Serializable]
	public class DimensionBundle : ICloneable
	{
		public virtual int AnnotationPlacement
		{
			get
			{
				return annotationPlacement;
			}
			
			set
			{
				annotationPlacement = value;
			}
			
		}
		public virtual int DimLinePlacement
		{
			get
			{
				return dimLinePlacement;
			}
			
			set
			{
				dimLinePlacement = value;
			}
			
		}
		public virtual double DimLineOvershoot
		{
			get
			{
				return dimLineOvershoot;
			}
			
			set
			{
				dimLineOvershoot = value;
			}
			
		}
		public virtual double ExtensionGap
		{
			get
			{
				return extensionGap;
			}
			
			set
			{
				extensionGap = value;
			}
			
		}
		public virtual double ExtensionOvershoot
		{
			get
			{
				return extensionOvershoot;
			}
			
			set
			{
				extensionOvershoot = value;
			}
			
		}
		public virtual double ShoulderLength
		{
			get
			{
				return shoulderLength;
			}
			
			set
			{
				shoulderLength = value;
			}
			
		}
		public virtual ArrowHead FirstArrowHead
		{
			get
			{
				return firstArrowHead;
			}
			
			set
			{
				firstArrowHead = value;
			}
			
		}
		public virtual ArrowHead SecondArrowHead
		{
			get
			{
				return secondArrowHead;
			}
			
			set
			{
				secondArrowHead = value;
			}
			
		}
		public virtual bool SuppressFirstDimensionLine
		{
			get
			{
				return suppressFirstDimensionLine;
			}
			
			set
			{
				suppressFirstDimensionLine = value;
			}
			
		}
		public virtual bool SuppressFirstExtensionLine
		{
			get
			{
				return suppressFirstExtensionLine;
			}
			
			set
			{
				suppressFirstExtensionLine = value;
			}
			
		}
		public virtual bool SuppressSecondDimensionLine
		{
			get
			{
				return suppressSecondDimensionLine;
			}
			
			set
			{
				suppressSecondDimensionLine = value;
			}
			
		}
		public virtual bool SuppressSecondExtensionLine
		{
			get
			{
				return suppressSecondExtensionLine;
			}
			
			set
			{
				suppressSecondExtensionLine = value;
			}
			
		}
		public virtual double TextGap
		{
			get
			{
				return textGap;
			}
			
			set
			{
				textGap = value;
			}
			
		}
		/// <summary>
		/// The two arrowheads are the only reference-typed fields. Clone relies on this, because
		/// MemberwiseClone already copies the bools, ints and doubles by value.
		/// </summary>
		private ArrowHead firstArrowHead;
		private ArrowHead secondArrowHead;
		/// <summary>
		/// These flags start false in the parameterless constructor, so nothing is suppressed by
		/// default.
		/// </summary>
		private bool suppressFirstDimensionLine;
		private bool suppressFirstExtensionLine;
		private bool suppressSecondDimensionLine;
		private bool suppressSecondExtensionLine;
		private int annotationPlacement;
		private int dimLinePlacement;
		private double dimLineOvershoot;
		private double extensionGap;
		private double extensionOvershoot;
		private double shoulderLength;
		private double textGap;
		
		/// <summary>
		/// The doubles come before the two ints, so positional callers must pass overshoot,
		/// extension gap, extension overshoot, shoulder and text gap, then annotation placement and
		/// dimension-line placement. Arrowheads are stored by reference, not copied.
		/// </summary>
		public DimensionBundle(ArrowHead firstArrowHead, ArrowHead secondArrowHead, bool suppressFirstDimensionLine, bool suppressFirstExtensionLine, bool suppressSecondDimensionLine, bool suppressSecondExtensionLine, double dimLineOvershoot, double extensionGap, double extensionOvershoot, double shoulderLength, double textGap, int annotationPlacement, int dimLinePlacement)
		{
			this.firstArrowHead = firstArrowHead;
			this.secondArrowHead = secondArrowHead;
			this.suppressFirstDimensionLine = suppressFirstDimensionLine;
			this.suppressFirstExtensionLine = suppressFirstExtensionLine;
			this.suppressSecondDimensionLine = suppressSecondDimensionLine;
			this.suppressSecondExtensionLine = suppressSecondExtensionLine;
			this.dimLineOvershoot = dimLineOvershoot;
			this.extensionGap = extensionGap;
			this.extensionOvershoot = extensionOvershoot;
			this.shoulderLength = shoulderLength;
			this.textGap = textGap;
			this.annotationPlacement = annotationPlacement;
			this.dimLinePlacement = dimLinePlacement;
		}
		/// <summary>
		/// Two separate ArrowHead instances are built with the same default length and width, so
		/// the default bundle's arrowheads are not one shared object.
		/// </summary>
		public DimensionBundle() : this(new ArrowHead(DimensionConstants.DEFAULT_ARROW_LENGTH, DimensionConstants.DEFAULT_ARROW_WIDTH, 0), new ArrowHead(DimensionConstants.DEFAULT_ARROW_LENGTH, DimensionConstants.DEFAULT_ARROW_WIDTH, 0), false, false, false, false, DimensionConstants.DEFAULT_DIMENSION_LINE_OVERSHOOT, DimensionConstants.DEFAULT_EXTENSION_GAP, DimensionConstants.DEFAULT_EXTENSION_OVERSHOOT, DimensionConstants.DEFAULT_SHOULDER_LENGTH, DimensionConstants.DEFAULT_TEXT_GAP, DimensionConstants.DEFAULT_DIMENSION_ANNOTATION_PLACEMENT, DimensionConstants.DEFAULT_DIMENSION_LINE_PLACEMENT)
		{
		}
		
		public virtual System.Object Clone()
		{
			try
			{
				// At this point the copy still shares both ArrowHead objects with the original.
				DimensionBundle newBundle = (DimensionBundle) MemberwiseClone();
				// If either arrowhead is null, this call throws and the catch below makes Clone
				// return null instead of a copy.
				newBundle.FirstArrowHead = (ArrowHead) FirstArrowHead.Clone();
				newBundle.SecondArrowHead = (ArrowHead) SecondArrowHead.Clone();
				return newBundle;
			}
			catch (System.Exception)
			{
				// Any exception ends up here, not only an unsupported clone. The message is
				// printed and control falls through to return null, so callers have to check the
				// result for null.
				System.Console.Error.WriteLine("CloneNotSupportedException!");
			}
			return null;
		}
	}
}
