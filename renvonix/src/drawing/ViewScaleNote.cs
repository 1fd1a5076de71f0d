/*
 * Annotation that shows the owning view's scale as rich text: the caption, numerator, separator
 * and denominator from the view's detailing options and scale. The numbers use a decimal separator
 * chosen by a drawing property. The text is built lazily, kept in a non-serialized cache and
 * rebuilt after resetCachedData. The owning view is taken from the annotation holder's owner, and
 * when that owner is not a drawing view no text is produced.
 */
using System.Globalization;
using System.Runtime.CompilerServices;
using com.renvonix.engineering;
using com.renvonix.executive.locale;
using com.renvonix.geometry;
using com.renvonix.utils;
using com.objectspace.jgl;

namespace com.renvonix.drawing;

public class ViewScaleNote : global::com.renvonix.engineering.Annotation
{
	private static int HORIZONTAL_ALIGNMENT = 2;

	private static string SPACE = " ";

	[System.NonSerialized]
	private string richTextString;

	/// <summary>
	/// A null anchor leaves the anchor unset; otherwise the UV point is lifted onto the XY plane.
	/// </summary>
	public ViewScaleNote(global::com.renvonix.engineering.AnnotationOptions annotationOptions, global::com.renvonix.engineering.EntityHeaderProperties headerProperties, PointUV anchorPointUV = null)
		: base(annotationOptions, headerProperties)
	{
		if (anchorPointUV != null)
		{
			PointXYZ anchorPointXYZ = PlaneXYZ.PLANE_XY.mapUVtoXYZ(anchorPointUV);
			PointHolderXYZ point = new PointHolderXYZ(anchorPointXYZ);
			setAnchorPoint((IPointProducerXYZ)(object)point);
		}
	}

	/// <summary>
	/// The clone gets cloned options, copied header properties and the current anchor's 2D point;
	/// its text cache starts empty and is rebuilt on demand.
	/// </summary>
	public override object Clone()
	{
		return new ViewScaleNote((global::com.renvonix.engineering.AnnotationOptions)getAnnotationOptions().Clone(), this.HeaderProperties.copy(), getAnchorPoint().getPoint().get2DPoint());
	}

	/// <summary>
	/// The copy is placed at the shoulder's 2D point instead of this note's anchor, and superCopy
	/// then carries over the base state.
	/// </summary>
	public override global::com.renvonix.engineering.Annotation copyTransform(Sequence roots, PointXYZ shoulder)
	{
		ViewScaleNote viewScaleNote = new ViewScaleNote((global::com.renvonix.engineering.AnnotationOptions)getAnnotationOptions().Clone(), this.HeaderProperties.copy(), shoulder.get2DPoint());
		superCopy(viewScaleNote);
		return viewScaleNote;
	}

	/// <summary>
	/// Clearing the cache makes the next createTextObjects rebuild the text from the current view
	/// settings.
	/// </summary>
	public override void resetCachedData()
	{
		richTextString = null;
		base.resetCachedData();
	}

	protected internal override FigureUV AnnotationFigure => null;

	/// <summary>
	/// The text is placed at the origin in the view's scale note font; with no text or no view the
	/// sequence is empty.
	/// </summary>
	protected internal override Sequence createTextObjects()
	{
		Sequence textObjects = new global::com.objectspace.jgl.Array();
		string text = getRichTextString();
		if (text != null)
		{
			IDrawingView owningView = getOwningView();
			if (owningView != null)
			{
				TextBundle textProperties = new TextBundle(owningView.getDetailingOptions().viewScaleNoteFont);
				textObjects.add(new global::com.renvonix.engineering.Text(PointUV.ORIGIN_UV, textProperties, text));
			}
		}
		return textObjects;
	}

	private IDrawingView getOwningView()
	{
		IAbstractAnnotationHolder annotationHolder = base.AnnotationHolder;
		if (!(((IAbstractAnnotationHolder)(object)annotationHolder).Owner is IDrawingView))
		{
			return null;
		}
		return (IDrawingView)(object)((IAbstractAnnotationHolder)(object)annotationHolder).Owner;
	}

	private string getRichTextString()
	{
		// A null result is not cached, so the build is tried again on the next call, once a view
		// can be found.
		if (richTextString == null)
		{
			IDrawingView owningView = getOwningView();
			if (owningView != null)
			{
				DetailingOptions detailingOptions = owningView.getDetailingOptions();
				string text = detailingOptions.viewScaleNoteCaption;
				// A non-empty caption gets a trailing space, so the caption "SCALE" becomes "SCALE
				// " before the numbers; an empty caption adds nothing.
				if (text.Length != 0)
				{
					text += SPACE;
				}
				// Defaults to 1 when the property is missing or is not an int. A setting of 3
				// gives a comma, 1 gives the current culture's separator, and any other value
				// gives a period.
				int decimalSeparator = 1;
				if (owningView.Sheet.Owner.Owner.getProperty("Drawing Decimal Separator") is int separatorSetting)
				{
					decimalSeparator = separatorSetting;
				}
				string separatorText = decimalSeparator switch
				{
					3 => ",", 
					1 => CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator, 
					_ => ".", 
				};
				// Both numbers are formatted with the invariant culture and then passed to
				// Localizer.localizeNumber along with the chosen separator text.
				text = text + Localizer.localizeNumber(owningView.ScaleNumerator.ToString(CultureInfo.InvariantCulture), separatorText) + detailingOptions.viewScaleNoteSeparator + Localizer.localizeNumber(owningView.ScaleDenominator.ToString(CultureInfo.InvariantCulture), separatorText);
				richTextString = RichTextHelper.makeRichText(text, HORIZONTAL_ALIGNMENT, detailingOptions.viewScaleNoteFont);
			}
		}
		return richTextString;
	}
}
