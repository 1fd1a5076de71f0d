/*
 * Holds the outline of a broken-out section as a composite UV figure, together with its depth
 * type, depth and ID. It is drawn as an overridden leader figure rather than as an annotation
 * figure or text. Whenever the anchor is set, the figure is replaced by a copy moved so that its
 * centroid sits on the anchor. updateViewDefinitionFigure rebuilds the figure in sheet space, from
 * block primitives or from itself, and then moves the anchor to the new centroid. Display copies
 * are clipped through the owning view when one can be found, and RestorationData snapshots the
 * scalar state and visibility so they can be put back later.
 */
namespace com.renvonix.drawing;

public class BrokenOutSectionAnnotation : global::com.renvonix.engineering.Annotation, IFigureProducer
{
	/// <summary>
	/// Plain holder of the depth type, depth, ID and visibility, filled by getRestorationData and
	/// written back by applyRestorationData; the geometry is not part of it.
	/// </summary>
	public class RestorationData
	{
		public BrokenOutSectionDepthType depthType;

		public double sectionDepth;

		public int annotationID;

		public bool isVisilbe;

		public RestorationData(BrokenOutSectionDepthType targetDepthType, double targetSectionDepth, int targetAnnotationID, bool targetIsVisible)
		{
			depthType = targetDepthType;
			sectionDepth = targetSectionDepth;
			annotationID = targetAnnotationID;
			isVisilbe = targetIsVisible;
		}
	}

	/// <summary>
	/// setAnchorPoint swaps in a new object here, while applyTransform and
	/// ViewDefinitionSingleFigure change the current object in place.
	/// </summary>
	private global::com.renvonix.geometry.CompositeFigureUV viewDefinitionFigure;

	/// <summary>
	/// When non-null, updateViewDefinitionFigure rebuilds the figure from these primitives. Copies
	/// made by copyTransform share this same sequence object.
	/// </summary>
	private global::com.objectspace.jgl.Sequence viewDefinitionPrimitives;

	private BrokenOutSectionDepthType depthType;

	private double sectionDepth;

	private int annotationID;

	private IDrawingView owningView;

	public virtual global::com.renvonix.geometry.CompositeFigureUV ViewDefinitionFigure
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

	public virtual global::com.objectspace.jgl.Sequence ViewDefinitionPrimitives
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
	/// An existing composite is cleared and reused, so afterwards it holds just the given figure,
	/// and anyone holding that composite sees the change.
	/// </summary>
	public virtual global::com.renvonix.geometry.FigureUV ViewDefinitionSingleFigure
	{
		set
		{
			if (viewDefinitionFigure == null)
			{
				viewDefinitionFigure = new global::com.renvonix.geometry.CompositeFigureUV();
			}
			else
			{
				viewDefinitionFigure.clearFigure();
			}
			viewDefinitionFigure.addFigure(value);
		}
	}

	/// <summary>
	/// Null because the geometry is drawn through the overridden leader figure.
	/// </summary>
	protected internal override global::com.renvonix.geometry.FigureUV AnnotationFigure => null;

	public BrokenOutSectionDepthType DepthType => depthType;

	public double SectionDepth => sectionDepth;

	public int AnnotationID => annotationID;

	/// <summary>
	/// The owning drafting component wins when it is a drawing view; otherwise the view passed to
	/// the constructor is used, which may be null.
	/// </summary>
	private IDrawingView OwningView
	{
		get
		{
			IDraftingComponent owningDraftingComponent = getOwningDraftingComponent();
			if (owningDraftingComponent is IDrawingView)
			{
				return (IDrawingView)(object)owningDraftingComponent;
			}
			return owningView;
		}
	}

	/// <summary>
	/// A composite input is assigned directly and a single figure is wrapped in a new composite.
	/// The anchor is set only after that, because the setAnchorPoint override copies and recenters
	/// the stored figure; here the shift is zero. With a null figure the constructor returns early,
	/// leaving no figure and no anchor set.
	/// </summary>
	public BrokenOutSectionAnnotation(global::com.renvonix.engineering.AnnotationOptions annotationOptions, global::com.renvonix.engineering.EntityHeaderProperties headerProperties, global::com.renvonix.geometry.FigureUV boundingFigure, BrokenOutSectionDepthType targetDepthType, double targetDepth, int targetAnnotationID, IDrawingView targetOwningView = null)
		: base(annotationOptions, headerProperties)
	{
		sectionDepth = targetDepth;
		depthType = targetDepthType;
		annotationID = targetAnnotationID;
		owningView = targetOwningView;
		if (boundingFigure == null)
		{
			return;
		}
		if (boundingFigure is global::com.renvonix.geometry.CompositeFigureUV)
		{
			ViewDefinitionFigure = (global::com.renvonix.geometry.CompositeFigureUV)(object)boundingFigure;
		}
		else
		{
			ViewDefinitionSingleFigure = boundingFigure;
		}
		setAnchorPoint(boundingFigure.Centroid.asXYZ());
	}

	public override void applyTransform(global::com.renvonix.geometry.TransformUV transform)
	{
		// Skipped when no figure is set; otherwise the figure is moved in place before the base
		// transform runs.
		if (viewDefinitionFigure != null)
		{
			viewDefinitionFigure.applyTransform(transform);
		}
		base.applyTransform(transform);
	}

	public override global::com.renvonix.engineering.Annotation copyTransform(global::com.objectspace.jgl.Sequence roots, global::com.renvonix.geometry.PointXYZ shoulder)
	{
		// The copy gets a fresh copy of the figure, the same depth data and ID, and the resolved
		// owning view, and it shares the primitive sequence by reference.
		return new BrokenOutSectionAnnotation(getAnnotationOptions(), HeaderProperties.copy(), ViewDefinitionFigure.copy(), depthType, sectionDepth, annotationID, OwningView)
		{
			ViewDefinitionPrimitives = ViewDefinitionPrimitives
		};
	}

	public virtual global::com.renvonix.geometry.CompositeFigureUV getTransformedFigure(global::com.renvonix.geometry.TransformUV figureTransform)
	{
		// getAnchoredViewDefinitionFigure returns a new recentered copy, so this transform never
		// touches the stored figure.
		global::com.renvonix.geometry.CompositeFigureUV anchoredViewDefinitionFigure = getAnchoredViewDefinitionFigure();
		anchoredViewDefinitionFigure.applyTransform(figureTransform);
		return anchoredViewDefinitionFigure;
	}

	public override bool hasOverriddenLeaderFigure()
	{
		return true;
	}

	/// <summary>
	/// With ignoreVisibility the display figure is returned even when the annotation is hidden;
	/// otherwise a hidden annotation yields null.
	/// </summary>
	public override global::com.renvonix.geometry.CompositeFigureUV getOverriddenLeaderFigure(bool ignoreVisibility)
	{
		if (!ignoreVisibility)
		{
			return OverriddenLeaderFigure;
		}
		return getAnchoredViewDefinitionFigure(forDisplay: true);
	}

	public override global::com.renvonix.geometry.CompositeFigureUV OverriddenLeaderFigure
	{
		get
		{
			if (!Visible)
			{
				return null;
			}
			return getAnchoredViewDefinitionFigure(forDisplay: true);
		}
	}

	/// <summary>
	/// After the base stores the anchor, the figure is replaced by a copy shifted so its centroid
	/// lands on the anchor's XY. For example, centroid (2,3) and anchor (10,5,0) give a shift of
	/// (8,2).
	/// </summary>
	public override void setAnchorPoint(global::com.renvonix.geometry.IPointProducerXYZ anchorPoint)
	{
		base.setAnchorPoint(anchorPoint);
		ViewDefinitionFigure = getAnchoredViewDefinitionFigure();
	}

	/// <summary>
	/// Anchoring on the figure's own centroid makes the recentering in setAnchorPoint a zero shift,
	/// so only the anchor moves.
	/// </summary>
	public void updateAnchorPoint()
	{
		setAnchorPoint(new global::com.renvonix.geometry.PointHolderXYZ(ViewDefinitionFigure.Centroid.asXYZ()));
	}

	/// <summary>
	/// Both branches need a resolvable owning view. With primitives, each figure is copied, tagged
	/// with its primitive's ID as signature and collected in view space. Otherwise the current
	/// figure is first mapped back from sheet to view space, so both branches end with the same
	/// view-to-sheet step.
	/// </summary>
	public virtual void updateViewDefinitionFigure(bool reverseFigure = false)
	{
		global::com.renvonix.geometry.CompositeFigureUV updatedFigure = new global::com.renvonix.geometry.CompositeFigureUV();
		IDrawingView owningView = OwningView;
		if (viewDefinitionPrimitives != null)
		{
			foreach (global::com.renvonix.engineering.IBlockPrimitive primitive in (System.Collections.IEnumerable)viewDefinitionPrimitives)
			{
				global::com.renvonix.geometry.FigureUV primitiveFigure = primitive.Figure.copy();
				primitiveFigure.Signature = primitive.ID.ToString();
				updatedFigure.addFigure(primitiveFigure);
			}
		}
		else
		{
			updatedFigure = (global::com.renvonix.geometry.CompositeFigureUV)(object)ViewDefinitionFigure.copy();
			updatedFigure.applyTransform(owningView.viewToSheet().invert());
		}
		updatedFigure.applyTransform(owningView.viewToSheet());
		ViewDefinitionFigure = updatedFigure;
		updateAnchorPoint();
	}

	/// <summary>
	/// Empty, because this annotation consists of its figure alone.
	/// </summary>
	protected internal override global::com.objectspace.jgl.Sequence createTextObjects()
	{
		return new global::com.objectspace.jgl.Array();
	}

	/// <summary>
	/// The anchor's z is dropped to get the UV center. For display, the centered copy goes through
	/// the view's clipper set and is wrapped again as a composite; without a view it comes back
	/// unclipped.
	/// </summary>
	protected internal virtual global::com.renvonix.geometry.CompositeFigureUV getAnchoredViewDefinitionFigure(bool forDisplay = false)
	{
		global::com.renvonix.geometry.PointXYZ point = getAnchorPoint().getPoint();
		global::com.renvonix.geometry.PointUV newCenter = new global::com.renvonix.geometry.PointUV(point.x, point.y);
		global::com.renvonix.geometry.CompositeFigureUV centeredViewDefinitionFigure = getCenteredViewDefinitionFigure(newCenter);
		if (forDisplay)
		{
			IDrawingView view = OwningView;
			if (view != null)
			{
				return global::com.renvonix.geometry.CompositeFigureUV.makeCompositeFigure(view.clipAndTransformByClipperSet(centeredViewDefinitionFigure, false));
			}
		}
		return centeredViewDefinitionFigure;
	}

	public BrokenOutSectionAnnotation.RestorationData getRestorationData()
	{
		return new BrokenOutSectionAnnotation.RestorationData(depthType, sectionDepth, annotationID, Visible);
	}

	public void applyRestorationData(BrokenOutSectionAnnotation.RestorationData targetData)
	{
		depthType = targetData.depthType;
		sectionDepth = targetData.sectionDepth;
		annotationID = targetData.annotationID;
		Visible = targetData.isVisilbe;
	}

	/// <summary>
	/// Works on a copy shifted by newCenter minus the centroid, so the stored figure stays
	/// untouched; viewDefinitionFigure must be non-null.
	/// </summary>
	private global::com.renvonix.geometry.CompositeFigureUV getCenteredViewDefinitionFigure(global::com.renvonix.geometry.PointUV newCenter)
	{
		global::com.renvonix.geometry.CompositeFigureUV centeredFigure = (global::com.renvonix.geometry.CompositeFigureUV)(object)viewDefinitionFigure.copy();
		global::com.renvonix.geometry.PointUV centroid = centeredFigure.Centroid;
		global::com.renvonix.geometry.TransformUV translation = global::com.renvonix.geometry.TransformUV.newTranslation(newCenter.subtract(centroid));
		centeredFigure.applyTransform(translation);
		return centeredFigure;
	}
}
