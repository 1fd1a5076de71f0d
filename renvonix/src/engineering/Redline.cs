/*
 * Annotation holding a 2D figure, optional text, a pen width, colour, creator, creation time, an
 * orientation transform and a scale. The figure serves as the visible annotation figure. When text
 * is set, it becomes the only text object.
 */
namespace com.renvonix.engineering
{
	using ExtentUV = com.renvonix.geometry.ExtentUV;
	using FigureUV = com.renvonix.geometry.FigureUV;
	using TransformXYZ = com.renvonix.geometry.TransformXYZ;
	using ApplicationContext = com.renvonix.utils.ApplicationContext;
	using Array = com.objectspace.jgl.Array;
	using Sequence = com.objectspace.jgl.Sequence;
    using System;

	[Serializable]
	public class Redline : AbstractAnnotation, System.ICloneable
	{
        public Redline() : base()
        {
        }

        private TransformXYZ orientation = TransformXYZ.IDENTITY_TRANSFORM;
		private int penWidth = 3;
		private int color = -65536;
		/// <summary>
		/// Set to the local time when the object is constructed.
		/// </summary>
		private System.DateTime creationDate = System.DateTime.Now;
		private FigureUV figure;
		private Text text;
		private string creator;
		public virtual int Color
		{
			get
			{
				return color;
			}
			set
			{
				color = value;
			}
		}

		public virtual DateTime CreationDate
		{
			get
			{
				return creationDate;
			}
			set
			{
				creationDate = value;
			}
		}

		public virtual string Creator
		{
			get
			{
				return creator;
			}
			set
			{
				creator = value;
			}
		}

		public override ExtentUV ExtentsInMillimetersWithoutLeader
		{
			get
			{
				// Divides the base millimetre extent by scale times MILLIMETER_PER_POINTS, so a
				// larger scale gives a smaller extent.
				double factor = getScale() * MILLIMETER_PER_POINTS;
				ExtentUV extent = base.ExtentsInMillimetersWithoutLeader;
				return extent.scale(1.0 / factor, false);
			}
		}

		public virtual TransformXYZ Orientation
		{
			get
			{
				return orientation;
			}
			set
			{
				orientation = value;
			}
		}

		public virtual int PenWidth
		{
			get
			{
				return penWidth;
			}
			set
			{
				penWidth = value;
			}
		}

		public virtual Text Text
		{
			get
			{
				return text;
			}
			set
			{
				text = value;
				// resetCachedData runs after the assignment, so anything it rebuilds sees the new
				// text.
				resetCachedData();
			}
		}

		/// <summary>
		/// The figure is duplicated through copy() and the other fields are assigned directly; text
		/// and scale are not set on the clone. Any exception, such as one from a null figure, is
		/// reported and null is returned.
		/// </summary>
		public override object Clone()
		{
			try
			{
				Redline clone = new Redline();
				clone.Color = color;
				clone.CreationDate = creationDate;
				clone.Creator = creator;
				clone.setFigure(figure.copy());
				clone.Orientation = orientation;
				clone.PenWidth = penWidth;
				return clone;
			}
			catch (Exception e)
			{
				ApplicationContext.Singleton.ProblemReporter.report(e);
			}
			return null;
		}

		public override FigureUV getVisibleAnnotationFigure()
		{
			return figure;
		}

		public override com.renvonix.geometry.AngleUV getRotationAngle()
		{
			return null;
		}

		private double scale;

		public override double getScale()
		{
			return scale;
		}

		public virtual void setFigure(FigureUV figure)
		{
			this.figure = figure;
		}

		public virtual void setScale(double scale)
		{
			this.scale = scale;
		}

		protected internal override Sequence createTextObjects()
		{
			if (text != null)
			{
				return new Array(1, text);
			}
			else
			{
				return new Array();
			}
		}
	}
}
