/*
 * Holds a string placed at an anchor point with a text bundle, and computes its extents lazily.
 * The result is cached in extents, and every setter and applyTransform clears that cache so the
 * next getExtents call measures again.
 */
namespace com.renvonix.engineering
{
	using System;
	using com.renvonix.executive.locale;
	using com.renvonix.geometry;
	using com.renvonix.utils;
	using com.objectspace.jgl;
	
	[Serializable]
	public class Text
	{
		public virtual PointUV AnchorPoint
		{
			get
			{
				return anchorPoint;
			}
			
			set
			{
				anchorPoint = value;
				extents = null;
			}
			
		}

		public virtual TextBundle Bundle
		{
			get
			{
				return bundle;
			}
			
			set
			{
				bundle = value;
				extents = null;
			}
			
		}

		public virtual ExtentUV Extents
		{
			get
			{
				return getExtents(false);
			}
			
		}

		public virtual string String
		{
			get
			{
				return str;
			}
			
			set
			{
				str = value;
				extents = null;
			}
		}


		private PointUV anchorPoint;
		private TextBundle bundle;
		private string str;
		/// <summary>
		/// Not serialized, so a deserialized Text starts with a null cache and measures again on
		/// its first read.
		/// </summary>
		[NonSerialized]
		private ExtentUV extents;


		public Text(PointUV anchorPoint, TextBundle bundle, string str)
		{
			this.anchorPoint = anchorPoint;
			this.bundle = bundle;
			this.str = str;
		}

		/// <summary>
		/// Moves the anchor and clears the cached extents, so the next read recomputes them at the
		/// new position.
		/// </summary>
		public virtual void  applyTransform(TransformUV transform)
		{
			anchorPoint = transform.transform(anchorPoint);
			extents = null;
		}

		public ExtentUV getExtents(bool useFontScaleFactor)
		{
			// The flag only affects the first computation after a reset; while a cached value
			// exists it is returned whatever flag is passed, and the Extents property always
			// passes false.
			if (extents == null)
			{
				if (str == null || str.Length == 0)
					extents = ExtentUV.EMPTY_UV;
				else
				{
					extents = RichTextHelper.getTextExtents(String, bundle.Format, bundle.Font, useFontScaleFactor);
					// Shifts the measured extents by the anchor point so they sit at the text's
					// position.
					extents = extents.offset(anchorPoint);
				}
			}
			return extents;
		}
	}
}
