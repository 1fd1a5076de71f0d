/*
 * Holds a partial-view boundary as a composite UV figure and keeps that figure centred on the
 * annotation's anchor point. Construction stores the bounding figure and anchors at its centroid.
 * Every later anchor change swaps in a copy translated so its centroid sits on the new anchor. The
 * figure is drawn through the overridden leader figure rather than an annotation figure or text,
 * and owning-view updates map it to sheet space before re-anchoring.
 */
using System;
using com.objectspace.jgl;
using com.renvonix.utils;
using com.renvonix.geometry;
using com.renvonix.engineering;
using com.renvonix.drawing;

namespace com.renvonix.drawing
{
	public class PartialViewAnnotation:Annotation, IFigureProducer
	{
		virtual public CompositeFigureUV ViewDefinitionFigure
		{
			
			get
			{
				return viewDefinitionFigure;
			}
			
			set
			{
				viewDefinitionFigure = value;
			}
			
		}
		virtual public Sequence ViewDefinitionPrimitives
		{
			
			get
			{
				return viewDefinitionPrimitives;
			}
			set
			{
				viewDefinitionPrimitives = value;
			}
			
		}
		/// <summary>
		/// Reuses an existing composite by clearing it, so any other holder of that same composite
		/// sees the replacement.
		/// </summary>
		virtual public FigureUV ViewDefinitionSingleFigure
		{
			
			set
			{
				if (viewDefinitionFigure == null)
				{
					viewDefinitionFigure = new CompositeFigureUV();
				}
				else
				{
					viewDefinitionFigure.clearFigure();
				}
				viewDefinitionFigure.addFigure(value);
			}
			
		}
		/// <summary> Return annotation figure</summary>
		protected internal override FigureUV AnnotationFigure
		{
			
			get
			{
				return null;
			}
			
		}
		
		/// <summary> Create a PartialViewAnnotation.</summary>
		public PartialViewAnnotation(AnnotationOptions annotationOptions, EntityHeaderProperties headerProperties, FigureUV boundingFigure):base(annotationOptions, headerProperties)
		{
			if (boundingFigure != null)
			{
				// A composite is stored as the same object, not copied; any other figure is
				// wrapped in a composite.
				if (boundingFigure is CompositeFigureUV)
				{
					ViewDefinitionFigure = (CompositeFigureUV) boundingFigure;
				}
				else
				{
					ViewDefinitionSingleFigure = boundingFigure;
				}
				this.setAnchorPoint(boundingFigure.Centroid.asXYZ());
			}
		}
		
		public override void  applyTransform(TransformUV transform)
		{
			if (viewDefinitionFigure != null)
			{
				viewDefinitionFigure.applyTransform(transform);
			}
			base.applyTransform(transform);
		}
		
		public override Annotation copyTransform(Sequence roots, PointXYZ shoulder)
		{
			
			// The primitives sequence is shared by reference with the copy, not duplicated.
			PartialViewAnnotation annotation = new PartialViewAnnotation(this.getAnnotationOptions(), HeaderProperties.copy(), ViewDefinitionFigure.copy());
			annotation.ViewDefinitionPrimitives = this.ViewDefinitionPrimitives;
			return annotation;
			
		}
		
		public virtual CompositeFigureUV getTransformedFigure(TransformUV figureTransform)
		{
			// Works on a fresh centred copy, so the stored figure is left untransformed.
			CompositeFigureUV transformedFigure = getAnchoredViewDefinitionFigure();
			transformedFigure.applyTransform(figureTransform);
			return transformedFigure;
		}
		
		public override bool hasOverriddenLeaderFigure()
		{
			return true;
		}
		
		public override CompositeFigureUV OverriddenLeaderFigure
		{
			get
			{
				return (getAnchoredViewDefinitionFigure());
			}
			
		}
		
		/// <summary>
		/// Needs a view definition figure already set, since the re-centred copy is taken from it.
		/// </summary>
		public override void  setAnchorPoint(IPointProducerXYZ anchorPoint)
		{
			base.setAnchorPoint(anchorPoint);
			ViewDefinitionFigure = getAnchoredViewDefinitionFigure();
		}
		
		public void  updateAnchorPoint()
		{
			setAnchorPoint(new PointHolderXYZ(ViewDefinitionFigure.Centroid.asXYZ()));
		}
		
		public virtual void  updateViewDefinitionFigure(bool reverseFigure = false)
		{
			if (ViewDefinitionPrimitives != null)
			{
				IDrawingView drawingView = getOwningDraftingComponent() as IDrawingView;
				if (drawingView != null)
				{
					// Transforms the stored figure in place to sheet space; the anchor is then
					// moved to the new centroid so the later re-centring does not shift it back.
					ViewDefinitionFigure.applyTransform(drawingView.viewToSheet());
					updateAnchorPoint();
				}
			}
		}
		
		
		protected internal override Sequence createTextObjects()
		{
			return new com.objectspace.jgl.Array();
		}
		
		protected internal virtual CompositeFigureUV getAnchoredViewDefinitionFigure()
		{
			PointXYZ anchor = getAnchorPoint().getPoint();
			// Only x and y of the anchor are used; z is dropped.
			PointUV anchorUV = new PointUV(anchor.x, anchor.y);
			return getCenteredViewDefinitionFigure(anchorUV);
		}
		
		private CompositeFigureUV getCenteredViewDefinitionFigure(PointUV newCenter)
		{
			CompositeFigureUV centeredViewDefinition = (CompositeFigureUV) viewDefinitionFigure.copy();
			PointUV centroid = centeredViewDefinition.Centroid;
			// E.g. centroid (2,3) and new centre (10,5) give a translation of (8,2).
			TransformUV creationTransform = TransformUV.newTranslation(newCenter.subtract(centroid));
			centeredViewDefinition.applyTransform(creationTransform);
			return centeredViewDefinition;
		}
		
		private CompositeFigureUV viewDefinitionFigure;
		
		private Sequence viewDefinitionPrimitives;
	}
}
