/*
 * Annotation that shows a view's title as rich text in its own font, colour and horizontal
 * alignment. The title comes from the owning view's getViewTitleText. It is fed either the
 * identifier and format snapshot taken by setCachedProperties or, when no identifier is cached,
 * the view's current values. The built string stays cached until resetCachedData, so changes to
 * the snapshot or the view appear only after that call. The owning view is non-serialized and must
 * be set, by the full constructor or the OwningView setter, before any text is built.
 */
using System;
using System.Drawing;
using System.Runtime.CompilerServices;
using com.renvonix.engineering;
using com.renvonix.geometry;
using com.renvonix.utils;
using com.objectspace.jgl;

namespace com.renvonix.drawing;

public class ViewTitleNote : global::com.renvonix.engineering.Annotation
{
	public const string VIEW_IDENTIFIER_SYMBOL = "{0}";

	[NonSerialized]
	private IDrawingView owningView;

	/// <summary>
	/// Built lazily by getRichTextString; null means it must be rebuilt.
	/// </summary>
	private string richTextString;

	/// <summary>
	/// Null means the view's live identifier and format are used instead of the cached pair.
	/// </summary>
	private string viewTitleIdentifier;

	private string viewTitleFormat;

	private bool viewTitleOverridden;

	private int horizontalAlignment = 2;

	public IDrawingView OwningView
	{
		set
		{
			owningView = value;
		}
	}

	public int ViewTitleFontColor
	{
		get
		{
			return getFontColor();
		}
		set
		{
			setFontColor(value);
		}
	}

	public FontDescription ViewTitleFontDesc
	{
		get
		{
			return getFont();
		}
		set
		{
			setFont(value);
		}
	}

	public string ViewTitleFormat
	{
		get
		{
			return viewTitleFormat;
		}
		set
		{
			viewTitleFormat = value;
		}
	}

	public string ViewTitleIdentifier
	{
		get
		{
			return viewTitleIdentifier;
		}
		set
		{
			viewTitleIdentifier = value;
		}
	}

	public bool ViewTitleOverridden
	{
		get
		{
			return viewTitleOverridden;
		}
		set
		{
			viewTitleOverridden = value;
		}
	}

	protected internal override FigureUV AnnotationFigure => null;

	/// <summary>
	/// Leaves the owning view, anchor and font unset and the alignment at its default, so
	/// OwningView must be set before text is built.
	/// </summary>
	public ViewTitleNote(global::com.renvonix.engineering.AnnotationOptions annotationOptions, global::com.renvonix.engineering.EntityHeaderProperties headerProperties)
		: base(annotationOptions, headerProperties)
	{
	}

	/// <summary>
	/// The UV anchor is lifted onto the XY plane and set as the anchor.
	/// </summary>
	public ViewTitleNote(global::com.renvonix.engineering.AnnotationOptions annotationOptions, global::com.renvonix.engineering.EntityHeaderProperties headerProperties, PointUV anchorPointUV, IDrawingView owningView, FontDescription viewTitleFontDesc, int viewTitleFontColor, int horizontalAlignment)
		: base(annotationOptions, headerProperties)
	{
		this.owningView = owningView;
		setFont(viewTitleFontDesc);
		setFontColor(viewTitleFontColor);
		this.horizontalAlignment = horizontalAlignment;
		PointXYZ anchorPointXYZ = PlaneXYZ.PLANE_XY.mapUVtoXYZ(anchorPointUV);
		PointHolderXYZ point = new PointHolderXYZ(anchorPointXYZ);
		setAnchorPoint((IPointProducerXYZ)(object)point);
	}

	/// <summary>
	/// The clone shares the owning view but gets its own font copy. The cached identifier, format
	/// and override flag are not passed on, so the clone starts from the view's live values.
	/// </summary>
	public override object Clone()
	{
		return new ViewTitleNote((global::com.renvonix.engineering.AnnotationOptions)getAnnotationOptions().Clone(), this.HeaderProperties.copy(), getAnchorPoint().getPoint().get2DPoint(), owningView, getFont().copy(), getFontColor(), horizontalAlignment);
	}

	/// <summary>
	/// Built like Clone but anchored at the shoulder's 2D point, after which superCopy carries over
	/// the base state.
	/// </summary>
	public override global::com.renvonix.engineering.Annotation copyTransform(Sequence roots, PointXYZ shoulder)
	{
		ViewTitleNote viewTitleNote = new ViewTitleNote((global::com.renvonix.engineering.AnnotationOptions)getAnnotationOptions().Clone(), this.HeaderProperties.copy(), shoulder.get2DPoint(), owningView, getFont().copy(), getFontColor(), horizontalAlignment);
		superCopy(viewTitleNote);
		return viewTitleNote;
	}

	public override void resetCachedData()
	{
		richTextString = null;
		base.resetCachedData();
	}

	/// <summary>
	/// Clears the snapshot so the title follows the view's live settings; resetCachedData must also
	/// run before the shown text changes.
	/// </summary>
	public void resetCachedProperties()
	{
		viewTitleIdentifier = null;
		viewTitleFormat = null;
		viewTitleOverridden = false;
	}

	/// <summary>
	/// Snapshots the view's current identifier, format and override flag, so the owning view must
	/// be non-null here.
	/// </summary>
	public void setCachedProperties()
	{
		viewTitleIdentifier = owningView.ViewIdentifier;
		viewTitleFormat = owningView.ViewTitleFormat;
		viewTitleOverridden = owningView.ViewTitleOverridden;
	}

	/// <summary>
	/// Unlike the scale note, the text uses this note's own font rather than the view's detailing
	/// options.
	/// </summary>
	protected internal override Sequence createTextObjects()
	{
		Sequence textObjects = new global::com.objectspace.jgl.Array();
		string text = getRichTextString();
		if (text != null)
		{
			TextBundle textProperties = new TextBundle(getFont());
			textObjects.add(new global::com.renvonix.engineering.Text(PointUV.ORIGIN_UV, textProperties, text));
		}
		return textObjects;
	}

	private string getRichTextString()
	{
		if (richTextString == null)
		{
			// The choice depends only on whether an identifier is cached: a cached identifier is
			// always paired with the cached format, even when that format is null.
			string text = ((viewTitleIdentifier == null) ? owningView.getViewTitleText(owningView.ViewIdentifier, owningView.ViewTitleFormat) : owningView.getViewTitleText(viewTitleIdentifier, viewTitleFormat));
			// The colour int is converted through ColorScheme before it is passed along with the
			// alignment and font.
			richTextString = RichTextHelper.makeRichText(text, horizontalAlignment, getFont(), (Color?)ColorScheme.convertColorIntToWFCColor(getFontColor()));
		}
		return richTextString;
	}
}
