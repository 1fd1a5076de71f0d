namespace com.renvonix.engineering
{
	using System;
	using ExtentUV = com.renvonix.geometry.ExtentUV;
	using FigureUV = com.renvonix.geometry.FigureUV;
	using AngleUV = com.renvonix.geometry.AngleUV;
	using PointUV = com.renvonix.geometry.PointUV;
	using IPointProducerXYZ = com.renvonix.geometry.IPointProducerXYZ;
	using TransformUV = com.renvonix.geometry.TransformUV;
	using Sequence = com.objectspace.jgl.Sequence;
	using Array = com.objectspace.jgl.Array;

	/// <summary>
	/// Base of every drawn annotation (Annotation, Redline): the anchor point, the holder that owns
	/// the annotation, and the cached text objects, extents and transformed figure that are built
	/// from the subclass' text and figure. Texts and figures are laid out in points around the
	/// anchor; extents are given in millimetres.
	/// </summary>
	[Serializable]
	public abstract class AbstractAnnotation : ICloneable
	{
		/// <summary>One point is 1/72 inch.</summary>
		public const double MILLIMETER_PER_POINTS = 25.4 / 72.0;
		public const double POINTS_PER_MILLIMETER = 72.0 / 25.4;

		private IPointProducerXYZ anchorPoint;
		[NonSerialized]
		private IAbstractAnnotationHolder annotationHolder;
		[NonSerialized]
		private Sequence textObjects;
		[NonSerialized]
		private ExtentUV extentsWithoutLeader;
		[NonSerialized]
		private FigureUV transformedFigure;

		protected AbstractAnnotation()
		{
		}

		/// <summary>
		/// The holder that owns this annotation (not serialized).
		/// </summary>
		public virtual IAbstractAnnotationHolder AnnotationHolder
		{
			get
			{
				return annotationHolder;
			}
			set
			{
				annotationHolder = value;
			}
		}

		/// <summary>
		/// Text objects of the annotation, built once by createTextObjects and kept until
		/// resetCachedData.
		/// </summary>
		public virtual Sequence TextObjects
		{
			get
			{
				if (textObjects == null)
				{
					textObjects = createTextObjects();
				}
				return textObjects;
			}
		}

		/// <summary>
		/// Extents of the text objects and the visible figure in millimetres, relative to the
		/// anchor point.
		/// </summary>
		public virtual ExtentUV ExtentsInMillimetersWithoutLeader
		{
			get
			{
				if (extentsWithoutLeader == null)
				{
					extentsWithoutLeader = getExtentsForTextAndFigures(TextObjects, getVisibleAnnotationFigure());
				}
				return extentsWithoutLeader;
			}
		}

		public virtual object Clone()
		{
			return MemberwiseClone();
		}

		public virtual IPointProducerXYZ getAnchorPoint()
		{
			return anchorPoint;
		}

		public virtual void setAnchorPoint(IPointProducerXYZ anchorPoint)
		{
			this.anchorPoint = anchorPoint;
		}

		/// <summary>
		/// Anchors the annotation at a fixed point (held in a PointHolderXYZ).
		/// </summary>
		public virtual void setAnchorPoint(com.renvonix.geometry.PointXYZ anchorPoint)
		{
			setAnchorPoint(new com.renvonix.geometry.PointHolderXYZ(anchorPoint));
		}

		/// <summary>
		/// The drafting component (drawing view, sheet ...) whose holder owns this annotation, or
		/// null while the annotation is not held.
		/// </summary>
		public virtual com.renvonix.drawing.IDraftingComponent getOwningDraftingComponent()
		{
			return annotationHolder == null ? null : annotationHolder.Owner;
		}

		/// <summary>
		/// Sets the anchor point as seen from the given holder; by default the holder is not used.
		/// </summary>
		public virtual void setAnchorPoint(IPointProducerXYZ anchorPoint, IAnnotationHolder holder)
		{
			setAnchorPoint(anchorPoint);
		}

		/// <summary>
		/// Union of the extents of the given texts and figure (laid out in points), converted to
		/// millimetres; either may be null. Nothing gives EMPTY_UV.
		/// </summary>
		public virtual ExtentUV getExtentsForTextAndFigures(Sequence texts, FigureUV figure)
		{
			ExtentUV rslt = ExtentUV.EMPTY_UV;
			if (texts != null)
			{
				for (int i = 0; i < texts.size(); i++)
				{
					Text text = texts.at(i) as Text;
					if (text != null)
					{
						rslt = rslt.union(text.Extents);
					}
				}
			}
			if (figure != null)
			{
				rslt = rslt.union(figure.Extents);
			}
			return rslt.Empty ? rslt : rslt.scale(MILLIMETER_PER_POINTS, false);
		}

		public virtual AngleUV getRotationAngle()
		{
			return AngleUV.ZERO;
		}

		public virtual double getScale()
		{
			return 1.0;
		}

		public virtual PointUV getTextPosition(PointUV textPoint)
		{
			return textPoint;
		}

		public virtual FigureUV getTransformedFigure()
		{
			return transformedFigure;
		}

		public abstract FigureUV getVisibleAnnotationFigure();

		/// <summary>
		/// Drops the cached text objects, extents and transformed figure so they are rebuilt on
		/// the next access.
		/// </summary>
		public virtual void resetCachedData()
		{
			textObjects = null;
			extentsWithoutLeader = null;
			transformedFigure = null;
		}

		/// <summary>
		/// Builds the transformed figure at the given scale and moves it to the screen point.
		/// </summary>
		public virtual void setTransformedFigure(PointUV screenPoint, double scale)
		{
			newScale(scale);
			if (transformedFigure != null)
			{
				transformedFigure.applyTransform(TransformUV.newTranslation(screenPoint));
			}
		}

		/// <summary>
		/// Text objects of this annotation; none by default.
		/// </summary>
		protected internal virtual Sequence createTextObjects()
		{
			return new Array();
		}

		/// <summary>
		/// Rebuilds the transformed figure from the visible figure at the given scale, with y
		/// flipped to screen coordinates.
		/// </summary>
		protected internal virtual void newScale(double scale)
		{
			FigureUV figure = getVisibleAnnotationFigure();
			if (figure == null)
			{
				transformedFigure = null;
				return;
			}
			transformedFigure = figure.copy();
			transformedFigure.applyTransform(TransformUV.newScale(scale));
			transformedFigure.applyTransform(TransformUV.newScale(1.0, -1.0));
		}
	}
}
