/*
 * Abstract annotation that keeps a composite figure describing a view in sheet coordinates. It
 * rebuilds that figure on request, either from a list of block primitives or from the figure it
 * already holds. updateViewDefinitionFigure gathers the pieces in view coordinates, optionally
 * clips them, and moves them to the sheet with the owning view's transform. It then stores the
 * result and asks the subclass to update the anchor point. setAnchorPoint in turn replaces the
 * figure with the subclass's anchored version.
 */
using com.renvonix.utils;
using com.renvonix.geometry;
using com.renvonix.engineering;

using com.objectspace.jgl;

namespace com.renvonix.drawing
{
	/// <summary>
	/// ViewDefinitionProducer
	/// </summary>
	
	public abstract class ViewDefinitionProducer:Annotation, IFigureProducer
	{
        public static float TEXT_SIZE_FACTOR = 1.3333333f;

        /// <summary>
        /// When a holder is present, the view is the holder's owner if that owner is an
        /// IDrawingView and null otherwise. The owningView given to the constructor is used only
        /// when there is no holder.
        /// </summary>
        protected virtual IDrawingView OwningView
		{
			get
			{
				if (AnnotationHolder != null)
				{
					IDraftingComponent holderOwner = AnnotationHolder.Owner;
					if (holderOwner is IDrawingView)
					{
						return (IDrawingView) holderOwner;
					}
				}
				else
				{
					return owningView;
				}
				return null;
			}
			
		}
		virtual public string Name
		{
			get
			{
				return name;
			}
			set
			{
				this.name = value;
				resetCachedData();
			}
		}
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
		public bool IsFontOverridden
		{
			get
			{
				return isFontOverridden;
			}
			set
			{
				this.isFontOverridden = value;
			}
		}
		public bool TreatAsPreV17
		{
			get
			{
				// A null primitive list always counts as pre-V17 whatever the flag says, and
				// assigning a non-null list clears the flag.
				return treatAsPreV17 || viewDefinitionPrimitives == null;
			}
			set
			{
				treatAsPreV17 = value;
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
				if (value != null)
				{
					TreatAsPreV17 = false;
				}
			}
		}
		protected virtual FigureUV ViewDefinitionSingleFigure
		{
			// Reuses the existing composite when there is one, emptying it first, so afterwards it
			// holds exactly the one given figure.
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
		
		private string name;
		private CompositeFigureUV viewDefinitionFigure;
		private Sequence viewDefinitionPrimitives;
		private bool isFontOverridden;
		private IDrawingView owningView;
		private bool treatAsPreV17;
		
		public ViewDefinitionProducer(AnnotationOptions options, EntityHeaderProperties headerProperties, string name, IDrawingView owningView = null)
            :
			
			base(options, headerProperties)
        {
			this.name = name;
            this.HasLeader = false;
            this.owningView = owningView;
        }

        public override void applyTransform(TransformUV transform)
		{
			viewDefinitionFigure.applyTransform(transform);
		}
		virtual public CompositeFigureUV getTransformedFigure(TransformUV figureTransform)
		{
			CompositeFigureUV tempFigure = getAnchoredViewDefinitionFigure();
			tempFigure.applyTransform(figureTransform);
			return tempFigure;
		}
		public override bool hasChildAnnotations()
		{
			return true;
		}
		public override bool hasOverriddenLeaderFigure()
		{
			return true;
		}
        public override void setAnchorPoint(IPointProducerXYZ anchorPoint)
        {
            base.setAnchorPoint(anchorPoint);
			ViewDefinitionFigure = getAnchoredViewDefinitionFigure();
        }
		virtual public bool shouldClipAndTransformViewDefiningFigure()
		{
			return false;
		}
        virtual public void updateViewDefinitionFigure(bool reverseFigure = false)
		{
            CompositeFigureUV updatedCompositeFigure = new CompositeFigureUV();

            IDrawingView tempView = OwningView;
            // The primitives path builds fresh copies, each tagged with its primitive's ID string
            // as signature. Copies are reversed only for a SectionAnnotation asked to reverse.
            if (viewDefinitionPrimitives != null)
            {
                foreach (IBlockPrimitive tempPrimitive in viewDefinitionPrimitives)
                {
                    FigureUV ownedFigure = tempPrimitive.Figure.copy();
                    ownedFigure.Signature = tempPrimitive.ID.ToString();

                    if (this is SectionAnnotation && reverseFigure)
                    {
                        ownedFigure.reverse();
                    }
                    updatedCompositeFigure.addFigure(ownedFigure);
                }
            }
            else
            {
                updatedCompositeFigure = (CompositeFigureUV)ViewDefinitionFigure.copy();
                // The held figure is already in sheet coordinates, so it is first taken back to
                // view coordinates; otherwise the viewToSheet applied below would act on it twice.
                updatedCompositeFigure.applyTransform(tempView.viewToSheet().invert());
            }
            if (shouldClipAndTransformViewDefiningFigure())
			{
				updatedCompositeFigure = CompositeFigureUV.makeCompositeFigure(tempView.clipAndTransformByClipperSet(updatedCompositeFigure));
			}

            // Every path reaches this line, so an owning view is needed here even when primitives
            // are used and no clipping happens.
            updatedCompositeFigure.applyTransform(tempView.viewToSheet());
            ViewDefinitionFigure = updatedCompositeFigure;
            updateAnchorPoint();
        }
        public abstract void updateAnchorPoint();
        protected internal abstract CompositeFigureUV getAnchoredViewDefinitionFigure(bool forDisplay = false);
	} // ViewDefinitionProducer
}
