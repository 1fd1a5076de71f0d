/*
 * Builds the text and figure content of a dimension label from one or more measurements, formatted
 * through a DimensionStyle, with optional upper and lower text, prefix and suffix, parentheses,
 * tolerance text and an optional second, dual annotation. createTextObjects picks a tolerance
 * strategy from the style's toleranceType. Each strategy lays Text objects out left to right by
 * growing an extent, and stores the list in textObjects; setters drop that list through
 * resetCachedTextObjects. The dual annotation is a clone with its own measurement formats; its
 * text and figures are shifted by dualTextOffset, which calculateCachedAnnotationExtents derives
 * from both extents and the style's dual position. While dimStyleId is null, style-level setters
 * write straight into the dimStyle object.
 */
using System;
using System.Collections;
using System.Linq;
using com.objectspace.jgl;
using Array = com.objectspace.jgl.Array;
using com.renvonix.utils;
using com.renvonix.geometry;

namespace com.renvonix.engineering
{

	/// <summary>
	/// Annotation for a dimension. Most members read dimStyle, so a style must be assigned before
	/// text, fonts or formats are requested.
	/// </summary>
	public class DimensionAnnotation : Annotation {

		/// <summary>
		/// Leaves dimStyle, unit options and measurements unset; only the field initialisers run,
		/// so the composite starts empty and the strings start as "".
		/// </summary>
		protected internal DimensionAnnotation () : base ((AnnotationOptions) null, (EntityHeaderProperties) null) {
		}

		/// <summary>
		/// Passes the composite's measurement list on, so each measurement is added one by one to
		/// this instance's own composite rather than sharing the passed composite object; the style
		/// argument is null, so the base defaults stay.
		/// </summary>
		public DimensionAnnotation (UnitOptions unitOptions, EntityHeaderProperties headerProperties,
		                            CompositeMeasurement compositeMeasurement, TextBundle primaryToleranceBundle) :
			this (null, unitOptions, headerProperties, compositeMeasurement.Measurements, primaryToleranceBundle) {
		}

		/// <summary>
		/// Single-measurement form with no style; it forwards through the style overload below,
		/// which wraps the measurement in a sequence.
		/// </summary>
		public DimensionAnnotation (UnitOptions unitOptions, EntityHeaderProperties headerProperties,
		                            Measurement measurement, TextBundle primaryToleranceBundle) :
			this (null, unitOptions, headerProperties, measurement, primaryToleranceBundle) {
		}

		/// <summary>
		/// Wraps the one measurement in a one-element Array so every constructor path ends in the
		/// sequence overload.
		/// </summary>
		public DimensionAnnotation (DimensionStyle dimStyle, UnitOptions unitOptions,
		                            EntityHeaderProperties headerProperties, Measurement measurement, TextBundle primaryToleranceBundle) :
			this (dimStyle, unitOptions, headerProperties, new Array (1, measurement), primaryToleranceBundle) {
		}

		/// <summary>
		/// Main constructor. The order matters: the style is set before unit options because the
		/// show-units flag is written through the style, then measurements and tolerance are filled
		/// in and the anchor is placed at the origin.
		/// </summary>
		public DimensionAnnotation (DimensionStyle dimStyle, UnitOptions unitOptions,
		                            EntityHeaderProperties headerProperties, Sequence measurements, TextBundle primaryToleranceBundle) :
			base (null, headerProperties) {
			{
				// If a dimension style is available, override the default
				if (dimStyle != null) {
					// The DimensionStyle setter also records the style's Id in dimStyleId and
					// resets cached data.
					DimensionStyle = dimStyle;
				}

				// If units are available, override the defaults
				if (unitOptions != null) {
					// The second argument is false when no style was passed, because the
					// ShowDimensionUnits setter writes into dimStyle and there is none to write to
					// in that case.
					setUnitOptions (unitOptions, dimStyle != null);
				}

				// Configure the passed-in measurements
				foreach (Measurement m in measurements) {
					// Measurements are appended in sequence order; the first one becomes
					// PrimaryMeasurement, because that property reads the front of the list.
					compositeMeasurement.addMeasurement (m);
				}

				// Configure the passed-in tolerance
				this.primaryToleranceBundle = primaryToleranceBundle;

				// Starts at the origin; text and figures are laid out relative to it.
				setAnchorPoint (new PointHolderXYZ (PointXYZ.ORIGIN_XYZ));
			}
		}

		/// <summary>
		/// Builds a new annotation under another style from an existing one. The composite
		/// measurement and the dual annotation are taken by reference, so the two annotations share
		/// them and changes through one show in the other.
		/// </summary>
		public DimensionAnnotation (DimensionStyle dimStyle, EntityHeaderProperties headerProperties,
		                            DimensionAnnotation sourceDimensionAnnotation) : base (null, headerProperties) {
			{
				// Apply the dim style
				this.DimensionStyle = dimStyle;

				// Copy the relevent attributes
				compositeMeasurement = sourceDimensionAnnotation.CompositeMeasurement;
				// The tolerance bundle is a reference copy as well, so font changes made through
				// either annotation's bundle affect both.
				primaryToleranceBundle = sourceDimensionAnnotation.PrimaryToleranceBundle;
				// PrefixString returns the rich-text form with paragraph marks stripped, not the
				// raw field, so this stores the formatted text; SuffixString likewise returns rich
				// text without its terminating newline.
				prefixString = sourceDimensionAnnotation.PrefixString;
				suffixString = sourceDimensionAnnotation.SuffixString;

				// Anchor is reset to the origin rather than copied from the source.
				setAnchorPoint (new PointHolderXYZ (PointXYZ.ORIGIN_XYZ));

				// Now copy the display attributes
				lowerText = sourceDimensionAnnotation.LowerText;
				// UpperText and LowerText also return rich text, or "" when the source has none,
				// so the stored strings are the formatted versions.
				upperText = sourceDimensionAnnotation.UpperText;
				// Reads the field directly, so a null dual stays null instead of going through
				// getDualAnnotation.
				dualAnnotation = sourceDimensionAnnotation.dualAnnotation;

				// Unit options are not serialised, so they must be carried over here rather than
				// relying on serialisation.
				unitOptions = sourceDimensionAnnotation.unitOptions;
			}
		}

		/// <summary>
		/// Converts a legacy annotation by copying fields directly, raw strings included, with no
		/// rich-text formatting applied. The cached text objects, brackets and extents come across
		/// as well, so the first render reuses the legacy layout until a setter clears the caches.
		/// </summary>
		public DimensionAnnotation (LegacyDimensionAnnotation legacyAnnotation) : base (
			legacyAnnotation.AnnotationOptionsInternal, legacyAnnotation.HeaderProperties) {
			// Copy everything as is
			lowerText = legacyAnnotation.lowerText;
			upperText = legacyAnnotation.upperText;
			prefixString = legacyAnnotation.prefixString;
			suffixString = legacyAnnotation.suffixString;
			// The legacy primary measurement becomes the only entry of this instance's composite,
			// which starts empty from its initialiser.
			compositeMeasurement.addMeasurement (legacyAnnotation.PrimaryMeasurement);
			primaryToleranceBundle = legacyAnnotation.primaryToleranceBundle;
			textObjects = legacyAnnotation.textObjects;
			dualBrackets = legacyAnnotation.dualBrackets;
			cachedAnnotationExtents = legacyAnnotation.cachedAnnotationExtents;
			parameterString = legacyAnnotation.parameterString;
			unitOptions = legacyAnnotation.unitOptions;
		}

		/// <summary>
		/// Approximate character width as a fraction of text height; getTextMidPointOffset uses it
		/// to estimate half the width of a string.
		/// </summary>
		public const double TEXT_WIDTH_TO_HEIGHT_FACTOR = 0.7;
		/// <summary>
		/// Single-bit flags at bits 16 and 17 (65536 and 131072), so they can be combined by OR
		/// with other flag values.
		/// </summary>
		public const int OVERRIDE_DUAL_DIMTO_PRIMARYDIM_POS = 1 << 16;
		public const int OVERRIDE_TOLERANCE_FONT = 1 << 17;

		/**
     * This is the ratio of padding applied beyond the text to the text height.
     */
		protected internal const double RECTANGLE_PADDING_RATIO = 0.1;

		/**
	 * This is the literal space pad used to keep tolerance text from abutting
	 * each other.
	 */
		private const double TOLERANCE_SPACE_PAD = 2.0;
		/// <summary>
		/// Two doubles closer than this count as equal.
		/// </summary>
		protected internal const double DOUBLE_PRECISION_FACTOR = EpsilonUV.E6;

		/// <summary>
		/// Shared by every lookup of fonts, symbols, precision and tolerance type; most members
		/// dereference it without a null check.
		/// </summary>
		private DimensionStyle dimStyle;
		/// <summary>
		/// Null means the annotation is not bound to a stored style by id; only then do
		/// ShowDimensionUnits, setFont, setToleranceFont and setDualDimToPrimaryDimPosition write
		/// into dimStyle. When set, getToleranceFont hands out copies instead of the style's own
		/// font.
		/// </summary>
		private int? dimStyleId;
		/// <summary>
		/// True only on the annotation made by createDualDimensionAnnotation; it turns off
		/// parentheses, forces units on, chooses the dual sync bits and makes
		/// BasicToleranceStrategy emit only the main text.
		/// </summary>
		private bool isDual;
		private bool showAsReference;
		private TextBundle primaryToleranceBundle;
		[NonSerialized]
		private Sequence textObjects;
		[NonSerialized]
		private Sequence simplifiedTextObjects;
		/// <summary>
		/// The clone shown beside the primary text. It is kept one level deep: setDualAnnotation
		/// and createDualDimensionAnnotation clear the dual's own dual.
		/// </summary>
		private DimensionAnnotation dualAnnotation;
		/// <summary>
		/// Offset of the dual text and figures relative to the primary, computed in
		/// calculateCachedAnnotationExtents and multiplied by POINTS_PER_MILLIMETER before being
		/// applied.
		/// </summary>
		private PointUV dualTextOffset;
		[NonSerialized]
		private ExtentUV cachedAnnotationExtents;
		[NonSerialized]
		public double? postponedSponsorScale;
		[NonSerialized]
		private UnitOptions unitOptions;
		/// <summary>
		/// All four strings start as "" and are treated as absent when null or empty by the has*
		/// checks.
		/// </summary>
		private string upperText = "";
		private string prefixString = "";
		private string suffixString = "";
		private string lowerText = "";
		private CompositeMeasurement compositeMeasurement = new CompositeMeasurement ();
		[NonSerialized]
		private CompositeFigureUV dualBrackets = new CompositeFigureUV ();
		/// <summary>
		/// When non-empty, the strategies return a single Text holding this string instead of the
		/// formatted measurements.
		/// </summary>
		private string parameterString = "";

		/// <summary>
		/// Single-measurement form; wraps the measurement in a one-element Array and runs the
		/// sequence overload.
		/// </summary>
		public static void updateForModifiedDimensionStyle (Measurement measurement, int dimType, UnitOptions unitOptions,
		                                                    bool isRadial, DimensionStyle dimStyle, bool isDual) {
			updateForModifiedDimensionStyle (new Array (1, measurement), dimType, unitOptions, isRadial, dimStyle, isDual);
		}

		/// <summary>
		/// Replaces the tolerance and format of every measurement with values derived from the
		/// style. A dimType of -1 marks a chamfer, whose measurements can be of mixed kinds.
		/// </summary>
		public static void updateForModifiedDimensionStyle (Sequence measurements, int dimType, UnitOptions unitOptions,
		                                                    bool isRadial, DimensionStyle dimStyle, bool isDual) {
			foreach (Measurement m in measurements) {
				// For a chamfer, a measurement in angular units is formatted as angular and any
				// other keeps -1, which getUpdatedMeasurementFormat treats as linear. Example: a
				// chamfer holding a distance and an angle gives a linear format to the first and
				// an angular format to the second.
				int type = (dimType == -1 && m.Format.AngularUnits) ? DimensionUV.ANGULAR_TYPE : dimType;
				bool isForLinearMeasurement = type != DimensionUV.ANGULAR_TYPE;
				// The second argument is true for angular measurements, so the tolerance is built
				// for angles or for lengths from the same style.
				m.Tolerance = new Tolerance (dimStyle, !isForLinearMeasurement);
				// Marks the format as set from the style before the new format is assigned.
				m.DimensionFormatOverriden = true;
				MeasurementFormat measureFormat =
					getUpdatedMeasurementFormat (m, type, unitOptions, isRadial, dimStyle, isDual);
				m.Format = measureFormat;
			}
		}

		/// <summary>
		/// Builds an angular format with the delimiters of the current angle factory, taking
		/// precision, leading-zero and trailing-zero settings from the dual or primary side of the
		/// style.
		/// </summary>
		private static MeasurementFormat getAngularDimensionFormat (UnitOptions unitOptions, DimensionStyle dimStyle,
		                                                            bool isDual) {
			MeasurementFactory factory = new MeasurementFactory (unitOptions.CurrentAngleFactory.Delimiters);

			int precision = isDual ? dimStyle.dualAnglePrecision : dimStyle.anglePrecision;

			// Each recognised unit is set with the chosen precision; a unit value outside these
			// four cases leaves the factory's current format as it was.
			switch (dimStyle.getInternalAngleUnits (isDual)) {
				case MeasurementFormat.DEGREES_UNITS:
					factory.setCurrentFormat (MeasurementFormat.DEGREES_UNITS, 0, precision);
					break;
				case MeasurementFormat.RADIANS_UNITS:
					factory.setCurrentFormat (MeasurementFormat.RADIANS_UNITS, 0, precision);
					break;
				case MeasurementFormat.ARC_DEGREES_UNITS:
					factory.setCurrentFormat (MeasurementFormat.ARC_DEGREES_UNITS, 0, precision);
					break;
				case MeasurementFormat.PERCENT_UNITS:
					factory.setCurrentFormat (MeasurementFormat.PERCENT_UNITS, 0, precision);
					break;
			}

			bool showTrailingZero = isDual ? dimStyle.showDualDimTrailingZeros : dimStyle.showPrimaryDimTrailingZeros;

			factory.CurrentShowLeadingZero = isDual ? dimStyle.showDualLeadingZero : dimStyle.showPrimaryLeadingZero;
			// The boolean style flag is turned into the factory's integer TrailingZero status.
			factory.CurrentTrailingZerosStatus = showTrailingZero ? (int) TrailingZero.ON : (int) TrailingZero.OFF;

			return factory.newFormat ();
		}

		/// <summary>
		/// A circular dimension is formatted like a linear one, with the radius symbol for radial
		/// dimensions or the diameter symbol otherwise put in as the prefix.
		/// </summary>
		private static MeasurementFormat getCircularDimensionFormat (Measurement measurement, DimensionStyle dimStyle,
		                                                             bool isDual, bool isRadial) {
			MeasurementFormat format = getLinearDimensionFormat (measurement, dimStyle, isDual);
			format.PrefixString = isRadial ? dimStyle.radiusSymbol : dimStyle.diameterSymbol;

			return format;
		}

		/// <summary>
		/// Derives a distance format from the measurement's current format, taking units, leading
		/// zero, length format, precision and trailing zeros from the dual or the primary side of
		/// the style.
		/// </summary>
		private static MeasurementFormat getLinearDimensionFormat (Measurement measurement, DimensionStyle dimStyle,
		                                                           bool isDual) {
			return measurement.Format.makeNewDistanceFormat (dimStyle.getInternalLengthUnits (isDual),
			                                                 isDual ? dimStyle.showDualLeadingZero : dimStyle.showPrimaryLeadingZero,
			                                                 isDual ? dimStyle.dualLengthFormat : dimStyle.lengthFormat,
			                                                 isDual ? dimStyle.dualLengthPrecision : dimStyle.lengthPrecision,
			                                                 isDual ? dimStyle.showDualDimTrailingZeros : dimStyle.showPrimaryDimTrailingZeros);
		}

		/// <summary>
		/// Angular and circular types get their own builders; every other value, including 0 for
		/// plain dimensions and -1 for chamfer distances, falls to the linear format.
		/// </summary>
		private static MeasurementFormat getUpdatedMeasurementFormat (Measurement measurement, int dimType,
		                                                              UnitOptions unitOptions, bool isRadial, DimensionStyle dimStyle, bool isDual) {
			MeasurementFormat format = null;

			if (dimType == DimensionUV.ANGULAR_TYPE) {
				format = getAngularDimensionFormat (unitOptions, dimStyle, isDual);
			} else if (dimType == DimensionUV.CIRCULAR_TYPE) {
				format = getCircularDimensionFormat (measurement, dimStyle, isDual, isRadial);
			} else {
				format = getLinearDimensionFormat (measurement, dimStyle, isDual);
			}

			return format;
		}

		/// <summary>
		/// Clears the prefix of every measurement, here and in the dual; the recursion stops at the
		/// dual because its own dual reference is null.
		/// </summary>
		public virtual void cleanFormat () {
			compositeMeasurement.updatePrefixString ("");
			if (dualAnnotation != null) {
				dualAnnotation.cleanFormat ();
			}
		}

		public CompositeMeasurement CompositeMeasurement {
			get { return compositeMeasurement; }
			set { compositeMeasurement = value; }
		}

		/// <summary>
		/// Setting a style binds the annotation to it by id and drops cached data, so text and
		/// extents are rebuilt under the new style.
		/// </summary>
		public virtual DimensionStyle DimensionStyle {
			get { return dimStyle; }
			set {
				// Store the dim style
				dimStyle = value;
				dimStyleId = value.Id;

				// Reset the cache
				resetCachedData ();
			}
		}

		/// <summary>
		/// Returns "" when there is no lower text; otherwise the raw text is wrapped as rich text
		/// with 32 and the style's text font on each read.
		/// </summary>
		public virtual string LowerText {
			get {
				if (!hasLowerText ()) {
					return "";
				}
				// Font comes from PrimaryMeasurementBundle, which is built from the style's dim
				// text font.
				return RichTextHelper.makeRichText (lowerText, 32, PrimaryMeasurementBundle.Font);
			}
			set {
				// Any text change must clear the cached text objects, or the strategies would keep
				// returning the old layout.
				lowerText = value;
				resetCachedTextObjects ();
			}
		}

		/// <summary>
		/// The front of the composite's list, so the first measurement added is the primary one.
		/// </summary>
		public virtual Measurement PrimaryMeasurement {
			get { return (Measurement) compositeMeasurement.Measurements.front (); }
			set {
				// Replaces the whole list with the single value, dropping any other measurements.
				compositeMeasurement.updateMeasurements (new Array (1, value));
				resetCachedTextObjects ();
			}
		}

		public virtual string PrefixString {
			get {
				// The rich-text form has its @"\par " sequences removed so the prefix stays on the
				// same line as the measurement.
				return hasPrefixString () ? StringHelper.stringReplace (RichTextHelper.makeRichText (prefixString, 32,
				                                                                                     PrimaryMeasurementBundle.Font), @"\par ", "") : "";
			}
			set {
				prefixString = value;
				resetCachedTextObjects ();
			}
		}

		public virtual TextBundle PrimaryMeasurementBundle {
			// A new bundle is made on every read from getFont and automatic control, so it always
			// reflects the style's current dim text font.
			get { return new TextBundle (getFont (), TextBundle.CONTROL_AUTO); }
			set {
				primaryToleranceBundle = value;
				resetCachedTextObjects ();
				cachedAnnotationExtents = null;
			}
		}
		/// <summary>
		/// Bundle used for tolerance values and limit texts; setting it clears the cached text.
		/// </summary>
		public virtual TextBundle PrimaryToleranceBundle {
			get { return primaryToleranceBundle; }
			set {
				primaryToleranceBundle = value;
				resetCachedTextObjects ();
			}
		}

		/// <summary>
		/// The dual never gets parentheses; the primary gets them when the style asks for them or
		/// when it is shown as a reference dimension.
		/// </summary>
		public virtual bool ShowParenthesis {
			get {
				if (isDual) {
					return false;
				}
				return dimStyle.showParenthesis || showAsReference;
			}
		}

		/// <summary>
		/// The dual always reports units on. The setter only writes when the annotation is not
		/// bound to a style id, and then it changes the style object itself.
		/// </summary>
		public virtual bool ShowDimensionUnits {
			get {
				if (isDual)
					return true;
				else
					return dimStyle.showDimensionUnits;
			}
			set {
				if (dimStyleId == null)
					dimStyle.showDimensionUnits = value;
			}
		}

		/// <summary>
		/// Rich-text form with its terminating newline removed, so the suffix ends on the
		/// measurement's line.
		/// </summary>
		public virtual string SuffixString {
			get {
				string str = "";
				if (hasSuffixString ()) {
					str = RichTextHelper.makeRichText (suffixString, 32, PrimaryMeasurementBundle.Font);
					str = RichTextHelper.removeTerminatingNewLine (str);
				}
				return str;
			}
			set {
				suffixString = value;
				resetCachedTextObjects ();
			}
		}

		/// <summary>
		/// Returns "" when there is no upper text, otherwise rich text in the primary font.
		/// </summary>
		public virtual string UpperText {
			get {
				if (!hasUpperText ()) {
					return "";
				}
				return RichTextHelper.makeRichText (upperText, 32, PrimaryMeasurementBundle.Font);
			}
			set {
				upperText = value;
				resetCachedTextObjects ();
			}
		}

		/// <summary>
		/// Combines primary and dual text. The primary list is cloned because createTextObjects
		/// returns the cached list, and adding dual texts to it directly would store them in the
		/// cache.
		/// </summary>
		public override Sequence TextObjects {
			get {
				Sequence primaryTextObjects = (Sequence) createTextObjects ().Clone ();
				if (showDualDimension ()) {

					Sequence dualTextObjects = dualAnnotation.createTextObjects ();

					// The offset applied below is only valid once the extents have been
					// calculated.
					if (cachedAnnotationExtents == null) {
						calculateCachedAnnotationExtents ();
					}

					ForwardIterator i = dualTextObjects.start ();

					while (!i.atEnd ()) {
						// Null entries in the dual list are skipped.
						Text text = (Text) i.nextElement ();
						if (text != null) {
							// A new Text is built at the shifted anchor so the dual's cached Text
							// objects are not moved.
							Text t = new Text (text.AnchorPoint.add (dualTextOffset.scale (POINTS_PER_MILLIMETER)),
							                   text.Bundle, text.String);
							primaryTextObjects.add (t);
						}
					}
				}
				return primaryTextObjects;
			}
		}

		/// <summary>
		/// On a real change, both caches and every measurement's cached line string are dropped so
		/// numbers are re-rendered with the new separator. The dual is then given the same value,
		/// even when this one was unchanged.
		/// </summary>
		public override int DecimalSeparator {
			get { return base.DecimalSeparator; }
			set {
				if (DecimalSeparator != value) {
					base.DecimalSeparator = value;
					textObjects = null;
					simplifiedTextObjects = null;
					foreach (Measurement item in this.CompositeMeasurement.Measurements) {
						item.resetLineString ();
					}

					base.DecimalSeparator = value;
				}
				if (showDualDimension ()) {
					this.dualAnnotation.DecimalSeparator = value;
				}
			}
		}

		/// <summary>
		/// Same composition as TextObjects, but built by NoToleranceStrategyForVisualize, which
		/// yields one consolidated line per annotation and uses the separate simplified cache.
		/// </summary>
		public override Sequence SimplifiedTextObjects {
			get {
				// Ignore tolerance and discard any tolerance text (including overridden)
				Sequence primaryTextObjects = (Sequence) NoToleranceStrategyForVisualize.createTextObjects (this).Clone ();
				if (showDualDimension ()) {

					Sequence dualTextObjects = NoToleranceStrategyForVisualize.createTextObjects (dualAnnotation);

					// Should be calculated with primary and dual calculations
					if (cachedAnnotationExtents == null) {
						// Extents are computed with the full strategies, so the dual offset is the
						// same in both views.
						calculateCachedAnnotationExtents ();
					}

					ForwardIterator i = dualTextObjects.start ();

					while (!i.atEnd ()) {
						Text text = (Text) i.nextElement ();
						if (text != null) {
							Text t = new Text (text.AnchorPoint.add (dualTextOffset.scale (POINTS_PER_MILLIMETER)),
							                   text.Bundle, text.String);
							primaryTextObjects.add (t);
						}
					}
				}
				return primaryTextObjects;
			}
		}

		/// <summary>
		/// Setting an equal value, or null over null, returns before the cache is cleared, so
		/// unchanged layouts are kept.
		/// </summary>
		public virtual string ParameterString {
			get { return parameterString; }
			set {
				if (value == null && parameterString == null || value != null && parameterString != null &&
				    value.Equals (parameterString)) {
					return;
				}
				parameterString = value;
				resetCachedTextObjects ();
			}
		}

		/// <summary>
		/// Setting has no effect; bentLeader and showBentLeader below both report false.
		/// </summary>
		public virtual bool BendLeader {
			set { }
		}

		/// <summary>
		/// Set to true on the clone made by createDualDimensionAnnotation.
		/// </summary>
		public virtual bool IsDual {
			get { return isDual; }
			set { isDual = value; }
		}

		/// <summary>
		/// Showing as a reference turns parentheses on for the primary, so the cached text is
		/// cleared.
		/// </summary>
		public virtual bool ShowAsReference {
			get { return showAsReference; }
			set {
				showAsReference = value;
				resetCachedTextObjects ();
			}
		}

		/// <summary>
		/// Applies a font to the style (only when unbound and different, via setFont), to the
		/// tolerance bundle, and to the point size embedded in the upper and lower RTF text, then
		/// drops caches and repeats on the dual.
		/// </summary>
		public virtual com.renvonix.utils.FontDescription TextFont {
			set {
				setFont (value);
				PrimaryToleranceBundle.Font = value;

				if (hasUpperText ()) {
					// The upper and lower strings hold their own RTF size, so it is rewritten
					// here; without this they would keep the old size.
					upperText = RichTextHelper.modifyRTFFontSize (upperText, value.Size);
				}

				if (hasLowerText ()) {
					lowerText = RichTextHelper.modifyRTFFontSize (lowerText, value.Size);
				}

				resetCachedTextObjects ();

				// Extents depend on text size, so they are marked stale along with the text cache.
				cachedAnnotationExtents = null;

				if (dualAnnotation != null) {
					dualAnnotation.TextFont = value;
				}
			}
		}

		/// <summary>
		/// Sets the size of the measurement and tolerance fonts, the scale, and the sizes inside
		/// the upper and lower RTF, then clears caches and repeats on the dual.
		/// </summary>
		public virtual double TextSize {
			set {
				PrimaryMeasurementBundle.Font.Size = (float) value;
				PrimaryToleranceBundle.Font.Size = (float) value;

				// setScale does nothing further when the scale is unchanged.
				setScale (value);

				if (hasUpperText ()) {
					upperText = RichTextHelper.modifyRTFFontSize (upperText, value);
				}

				if (hasLowerText ()) {
					lowerText = RichTextHelper.modifyRTFFontSize (lowerText, value);
				}

				resetCachedTextObjects ();

				cachedAnnotationExtents = null;

				if (dualAnnotation != null) {
					dualAnnotation.TextSize = value;
				}
			}
		}

		/// <summary>
		/// Calculates the extents, and with them the dual offset and brackets, only when none are
		/// cached.
		/// </summary>
		protected internal virtual ExtentUV AnnotationExtents {
			get {
				if (cachedAnnotationExtents == null) {
					return calculateCachedAnnotationExtents ();
				} else {
					return cachedAnnotationExtents;
				}
			}
		}

		/// <summary>
		/// Composes the primary figure with the dual figure and brackets. A null primary figure
		/// (the default here) is simply left out.
		/// </summary>
		protected internal override FigureUV AnnotationFigure {
			get {
				CompositeFigureUV compositeFigure = new CompositeFigureUV ();
				FigureUV primaryFigure = createAnnotationFigure ();
				if (primaryFigure != null) {
					compositeFigure.addFigure (primaryFigure);
				}

				if (showDualDimension ()) {
					CompositeFigureUV dualFigure = new CompositeFigureUV ();
					// The variable is reused for the dual's own figure.
					primaryFigure = dualAnnotation.createAnnotationFigure ();
					if (primaryFigure != null) {
						dualFigure.addFigure (primaryFigure);
					}

					if (cachedAnnotationExtents == null) {
						calculateCachedAnnotationExtents ();
					}
					if (dualBrackets != null){
						// A copy is added so the translation below does not move the cached
						// bracket lines.
						dualFigure.addFigure ((FigureUV)dualBrackets.copy());
					}

					// When the dual side contributed nothing, only the primary composite is
					// returned.
					if (dualFigure == null || dualFigure.countFigures () == 0) {
						return compositeFigure;
					}
					// The dual figure is moved by the same offset, scaled to points, as the dual
					// text.
					dualFigure.applyTransform (
						TransformUV.newTranslation (dualTextOffset.scale (POINTS_PER_MILLIMETER)));
					compositeFigure.addFigure (dualFigure);
				}
				return compositeFigure;
			}
		}

		/// <summary>
		/// Calculates the offset on demand when a dual is shown and none is known yet; without a
		/// dual it returns the stored value, which may be null.
		/// </summary>
		protected internal virtual PointUV DualTextOffset {
			get {
				if (showDualDimension () && dualTextOffset == null)
					calculateCachedAnnotationExtents ();

				return dualTextOffset;
			}
			set { dualTextOffset = value; }
		}

		/// <summary>
		/// True only for a non-null, non-empty parameter string.
		/// </summary>
		protected internal virtual bool HasParameterOveride {
			get {
				String string1 = ParameterString;
				if (string1 != null && string1.Length > 0) {
					return true;
				}
				return false;
			}
		}

		/// <summary>
		/// A new single-element list on each read, with the parameter string as plain text at the
		/// origin in the primary bundle; it is never cached.
		/// </summary>
		protected internal virtual Sequence ParameterTextObjects {
			get {
				Array primaryTextObjects = new Array ();
				primaryTextObjects.add (new Text (PointUV.ORIGIN_UV, PrimaryMeasurementBundle, ParameterString));
				primaryTextObjects.trimToSize ();
				return primaryTextObjects;
			}
		}

		/// <summary>
		/// Lets the nested strategies read and store the shared text cache.
		/// </summary>
		protected internal virtual Sequence TextObjectsInternal {
			get { return textObjects; }
			set { textObjects = value; }
		}

		public override bool bentLeader () {
			return false;
		}

		public override Annotation copyTransform (Sequence roots, PointXYZ shoulder) {
			return null;
		}

		/// <summary>
		/// Picks segment formats from the current angle factory for angular dimensions and from the
		/// dual distance factory for all others, then builds a dual with empty texts.
		/// </summary>
		public virtual DimensionAnnotation createDualDimensionAnnotation (UnitOptions unitOptions, DimensionUV dimension) {
			Sequence measurementSegmentFormats = null;
			if (dimension is AngularDimensionUV) {
				measurementSegmentFormats = unitOptions.CurrentAngleFactory.newFormat ().SegmentFormats;
			} else {
				measurementSegmentFormats = unitOptions.CurrentDualDistanceFactory.newFormat ().SegmentFormats;
			}
			return createDualDimensionAnnotation ("", "", "", "", measurementSegmentFormats);
		}

		/// <summary>
		/// Makes this annotation's dual from a clone of itself. Each text setter also clears the
		/// clone's cached text, so it is laid out again for its own measurements.
		/// </summary>
		public virtual DimensionAnnotation createDualDimensionAnnotation (string upper, string lower, string prefix,
		                                                                  string suffix,
		                                                                  Sequence measurementSegmentFormats) {
			this.dualAnnotation = (DimensionAnnotation) Clone ();
			// The existing extents were computed without this dual, so they are marked stale.
			cachedAnnotationExtents = null;

			this.dualAnnotation.UpperText = upper;
			this.dualAnnotation.LowerText = lower;
			this.dualAnnotation.PrefixString = prefix;
			this.dualAnnotation.SuffixString = suffix;
			this.dualAnnotation.IsDual = true;
			// The dual gets its own copy of the measurements, built with the given segment
			// formats, so its values render in different units from the primary.
			this.dualAnnotation.compositeMeasurement = compositeMeasurement.copy (measurementSegmentFormats, true);
			// Clears the clone's dual reference so the pair stays one level deep.
			this.dualAnnotation.setDualAnnotation (null);
			this.dualAnnotation.ShowDimensionUnits = true;
			return dualAnnotation;
		}

		/// <summary>
		/// Chooses the layout strategy from the style's tolerance type; an unrecognised type is
		/// shown without tolerance. Each strategy first returns the parameter text when there is
		/// one, then the cached list when there is one.
		/// </summary>
		protected internal override Sequence createTextObjects () {
			switch (dimStyle.toleranceType) {
				case DimensionStyle.NONE:
					return NoToleranceStrategy.createTextObjects (this);
				case DimensionStyle.BASIC:
					return BasicToleranceStrategy.createTextObjects (this);
				case DimensionStyle.SPLIT_UPPER_LOWER:
					return PlusMinusToleranceStrategy.createTextObjects (this);
				case DimensionStyle.ALWAYS_PLUS_PLUS:
					return PlusPlusToleranceStrategy.createTextObjects (this);
				case DimensionStyle.ALWAYS_MINUS_MINUS:
					return MinusMinusToleranceStrategy.createTextObjects (this);
				case DimensionStyle.SPLIT_LIMIT:
					return LimitToleranceStrategy.createTextObjects (this);
				case DimensionStyle.SYMMETRIC:
					return SymmetricToleranceStrategy.createTextObjects (this);
				case DimensionStyle.MAXIMUM:
					return MAXToleranceStrategy.createTextObjects (this);
				case DimensionStyle.MINIMUM:
					return MINToleranceStrategy.createTextObjects (this);
				case DimensionStyle.FIT:
					return FitToleranceStrategy.createTextObjects (this);
				default:
					return NoToleranceStrategy.createTextObjects (this);
			}
		}

		/// <summary>
		/// Clone with its own copy of the measurements, no dual and units shown.
		/// </summary>
		public virtual DimensionAnnotation copy () {
			DimensionAnnotation da = (DimensionAnnotation) Clone ();
			da.compositeMeasurement = compositeMeasurement.copy (null, false);
			da.setDualAnnotation (null);
			da.ShowDimensionUnits = true;
			return da;
		}

		/// <summary>
		/// Sets the diameter symbol as prefix on every measurement, here and in the dual.
		/// </summary>
		public virtual void ensureDiametricFormat () {
			compositeMeasurement.updatePrefixString (dimStyle.diameterSymbol);
			if (dualAnnotation != null) {
				dualAnnotation.ensureDiametricFormat ();
			}
		}

		/// <summary>
		/// Same as the diametric form, using the radius symbol.
		/// </summary>
		public virtual void ensureRadialFormat () {
			compositeMeasurement.updatePrefixString (dimStyle.radiusSymbol);
			if (dualAnnotation != null) {
				dualAnnotation.ensureRadialFormat ();
			}
		}

		/// <summary>
		/// Puts "-" in front of every measurement value, here and in the dual.
		/// </summary>
		public virtual void ensureNegativePrefixedValue () {
			compositeMeasurement.updatePrefixString ("-");
			if (dualAnnotation != null) {
				dualAnnotation.ensureNegativePrefixedValue ();
			}
		}

		public Sequence getMeasurements () {
			return CompositeMeasurement.Measurements;
		}

		/// <summary>
		/// The dimension text font always comes from the style.
		/// </summary>
		public override FontDescription getFont () {
			return dimStyle.dimTextFont;
		}

		public virtual FontDescription getToleranceFont () {
			return getToleranceFont (false);
		}

		/// <summary>
		/// Returns a copy when asked, or when bound to a style id, so callers that change the font
		/// do not change the style's own font; the sign texts ask for a copy before renaming the
		/// font.
		/// </summary>
		public virtual FontDescription getToleranceFont (bool forceCopy) {
			if (forceCopy || dimStyleId != null) {
				return dimStyle.toleranceFont.copy ();
			}
			return dimStyle.toleranceFont;
		}

		public virtual UnitOptions getUnitOptions () {
			return unitOptions;
		}

		public virtual bool hasPrefixString () {
			return prefixString != null && !prefixString.Equals ("");
		}

		public virtual bool hasSuffixString () {
			return suffixString != null && !suffixString.Equals ("");
		}

		public virtual bool hasLowerText () {
			return lowerText != null && !lowerText.Equals ("");
		}

		public virtual bool hasUpperText () {
			return upperText != null && !upperText.Equals ("");
		}

		/// <summary>
		/// Takes the primary's bundles and syncs formats, prefix strings and overrides from its
		/// measurements, then clears the cached text.
		/// </summary>
		public virtual void reformatDimensionAnnotation (DimensionAnnotation primaryAnnotation) {
			PrimaryMeasurementBundle = primaryAnnotation.PrimaryMeasurementBundle;
			PrimaryToleranceBundle = primaryAnnotation.PrimaryToleranceBundle;
			compositeMeasurement.syncProperties (primaryAnnotation.compositeMeasurement,
			                                     CompositeMeasurement.SYNC_FORMATS | CompositeMeasurement.SYNC_PREFIX_STRINGS |
			                                     CompositeMeasurement.SYNC_DIM_OVERRIDE);
			resetCachedTextObjects ();
		}

		/// <summary>
		/// Returns a copy of the input bits with bits added, never cleared, for each property that
		/// differs from the other annotation. Dual annotations set the _DUAL bits, primaries the
		/// _PRIMARY bits.
		/// </summary>
		public virtual BitArray setDifferentDimPropBits (BitArray inputDifferentDimPropBits,
		                                                 DimensionAnnotation thatDimensionAnnotation) {
			BitArray differentDimPropBitArray = new BitArray (inputDifferentDimPropBits);
			// Strings are compared ordinally, and only when both sides are non-null; a null on
			// either side sets no bit.
			if (upperText != null && thatDimensionAnnotation.upperText != null &&
			    string.CompareOrdinal (upperText, thatDimensionAnnotation.upperText) != 0) {
				if (!isDual) {
					differentDimPropBitArray[Annotation.SYNC_UPPER_TEXT_PRIMARY] = true;
				} else {
					differentDimPropBitArray[Annotation.SYNC_UPPER_TEXT_DUAL] = true;
				}
			}
			if (lowerText != null && thatDimensionAnnotation.lowerText != null &&
			    string.CompareOrdinal (lowerText, thatDimensionAnnotation.lowerText) != 0) {
				if (!isDual) {
					differentDimPropBitArray[Annotation.SYNC_LOWER_TEXT_PRIMARY] = true;
				} else {
					differentDimPropBitArray[Annotation.SYNC_LOWER_TEXT_DUAL] = true;
				}
			}
			if (prefixString != null && thatDimensionAnnotation.prefixString != null &&
			    string.CompareOrdinal (prefixString, thatDimensionAnnotation.prefixString) != 0) {
				if (!isDual) {
					differentDimPropBitArray[Annotation.SYNC_PREFIX_STRING_PRIMARY] = true;
				} else {
					differentDimPropBitArray[Annotation.SYNC_PREFIX_STRING_DUAL] = true;
				}
			}
			if (suffixString != null && thatDimensionAnnotation.suffixString != null &&
			    string.CompareOrdinal (suffixString, thatDimensionAnnotation.suffixString) != 0) {
				if (!isDual) {
					differentDimPropBitArray[Annotation.SYNC_SUFFIX_STRING_PRIMARY] = true;
				} else {
					differentDimPropBitArray[Annotation.SYNC_SUFFIX_STRING_DUAL] = true;
				}
			}

			// Override state is compared on the primary measurement of each annotation.
			bool thisDimensionOverride = PrimaryMeasurement.IsDimValueOverridden;
			bool thatDimensionOverride = thatDimensionAnnotation.PrimaryMeasurement.IsDimValueOverridden;
			String thisWhatOverride = PrimaryMeasurement.OverrideString;
			String thatWhatOverride = thatDimensionAnnotation.PrimaryMeasurement.OverrideString;
			if (thisDimensionOverride != thatDimensionOverride) {
				if (!isDual) {
					differentDimPropBitArray[Annotation.SYNC_DIM_OVERRIDE_PRIMARY] = true;
				} else {
					differentDimPropBitArray[Annotation.SYNC_DIM_OVERRIDE_DUAL] = true;
				}
			}
			// The override text only counts when this side is overridden. Example: this side
			// overridden with "12.5" and the other side with a null override string sets the
			// override bit; "12.5" against "12.5" sets none.
			if (thisWhatOverride != null & thisDimensionOverride) {
				if (thatWhatOverride == null) {
					if (!isDual) {
						differentDimPropBitArray[Annotation.SYNC_OVERRIDE_PRIMARY] = true;
					} else {
						differentDimPropBitArray[Annotation.SYNC_OVERRIDE_DUAL] = true;
					}
				} else if (string.CompareOrdinal (thisWhatOverride, thatWhatOverride) != 0) {
					if (!isDual) {
						differentDimPropBitArray[Annotation.SYNC_OVERRIDE_PRIMARY] = true;
					} else {
						differentDimPropBitArray[Annotation.SYNC_OVERRIDE_DUAL] = true;
					}
				}
			}

			return differentDimPropBitArray;
		}

		public virtual void setDualDimToPrimaryDimPosition (int dualDimToPrimaryDimPosition) {
			setDualDimToPrimaryDimPosition (dualDimToPrimaryDimPosition, false);
		}

		/// <summary>
		/// Only an unbound annotation with a different position writes into the style; the extents
		/// are then marked stale so the dual offset is recomputed.
		/// </summary>
		public virtual void setDualDimToPrimaryDimPosition (int dualDimToPrimaryDimPosition, bool setOverride) {
			if (dimStyleId == null && dimStyle.dualDimPosition != dualDimToPrimaryDimPosition) {
				dimStyle.dualDimPosition = dualDimToPrimaryDimPosition;
				cachedAnnotationExtents = null;
			}
		}

		/// <summary>
		/// Does nothing when bound to a style id or when the font is equal; otherwise writes the
		/// font into the style and resets cached data for both the dual and this annotation.
		/// </summary>
		public override void setFont (FontDescription font) {
			// If this style is nolonger attached to a dim style, assume that it will still be used exactly as is.
			// If the users hasn't modified this tolerance font, there is no reason to break the dim style now.  But if
			// it has been modified, we will not clear the dim style id until the put is called.  Please ensure your
			// client code honors this expectation.
			if (dimStyleId == null && !dimStyle.dimTextFont.Equals (font)) {
				dimStyle.dimTextFont = font;

				if (getDualAnnotation () != null) {
					getDualAnnotation ().resetCachedData ();
				}

				resetCachedData ();
			}
		}

		/**
     * Apply the text from the sourceDimAnnotation to this dimAnnotation.
     * @param sourceDimAnnotation the source dimension annotation containing the settings to use
     */
		public virtual void setTextStrings (DimensionAnnotation sourceDimAnnotation) {
			prefixString = sourceDimAnnotation.PrefixString;
			suffixString = sourceDimAnnotation.SuffixString;
			upperText = sourceDimAnnotation.UpperText;
			lowerText = sourceDimAnnotation.LowerText;
			parameterString = sourceDimAnnotation.ParameterString;
			PrimaryMeasurement.IsDimValueOverridden = sourceDimAnnotation.PrimaryMeasurement.IsDimValueOverridden;
			PrimaryMeasurement.OverrideString = sourceDimAnnotation.PrimaryMeasurement.OverrideString;
		}

		/// <summary>
		/// Same rule as setFont, for the tolerance font: only unbound annotations with a different
		/// font change the style.
		/// </summary>
		public virtual void setToleranceFont (FontDescription font, bool setOverrideFlag) {

			// If this style is nolonger attached to a dim style, assume that it will still be used exactly as is.
			// If the users hasn't modified this tolerance font, there is no reason to break the ditm style now.  But if
			// it has been modified, we will not clear the dim style id until the put is called.  Please ensure your
			// client code honors this expectation.
			if (dimStyleId == null && !dimStyle.toleranceFont.Equals (font)) {
				dimStyle.toleranceFont = font;

				resetCachedData ();
			}
		}

		/// <summary>
		/// Syncs only the measurement properties selected by the bits; the annotation's own strings
		/// are left alone.
		/// </summary>
		public virtual void syncProperties (DimensionAnnotation sourceDimensionAnnotation, long propertyBits) {
			compositeMeasurement.syncProperties (sourceDimensionAnnotation.compositeMeasurement, propertyBits);
		}

		/// <summary>
		/// Applies the held-back scale once and clears it, so a second call does nothing.
		/// </summary>
		public virtual void performPostponedScale () {
			if (postponedSponsorScale != null) {
				setScale ((double) postponedSponsorScale);
				postponedSponsorScale = null;
			}
		}

		/// <summary>
		/// Sets both fonts to the scale value in pixels. Example: a scale of 3.5 makes both the
		/// measurement and tolerance fonts 3.5 pixels; if getScale already returns 3.5, nothing
		/// changes and the caches are kept.
		/// </summary>
		public virtual void setScale (double scale) {
			if (getScale () != scale) {
				FontDescription font = PrimaryMeasurementBundle.Font;
				font.Size = (float) scale;
				font.Units = FontDescription.SIZE_IN_PIXELS;

				FontDescription toleranceFont = PrimaryToleranceBundle.Font;
				toleranceFont.Size = (float) scale;
				toleranceFont.Units = FontDescription.SIZE_IN_PIXELS;

				resetCachedTextObjects ();
				cachedAnnotationExtents = null;
			}
		}

		public virtual void setUnitOptions (UnitOptions unitOptions) {
			setUnitOptions (unitOptions, true);
		}

		/// <summary>
		/// The show-units flag is copied from the options only when asked, since that setter writes
		/// into the style.
		/// </summary>
		public virtual void setUnitOptions (UnitOptions unitOptions, bool updateShowDimensionUnits) {
			this.unitOptions = unitOptions;
			if (updateShowDimensionUnits) {
				ShowDimensionUnits = unitOptions.ShowDimensionUnits;
			}
		}

		public override bool showBentLeader () {
			return false;
		}

		/// <summary>
		/// Styles are compared by reference; a change through the DimensionStyle setter rebinds the
		/// id and resets caches, here and in the dual.
		/// </summary>
		public virtual void syncDimStyles (DimensionStyle targetDimStyle) {
			if (dimStyle != targetDimStyle) {
				DimensionStyle = targetDimStyle;
			}

			if (dualAnnotation != null && dualAnnotation.DimensionStyle != targetDimStyle) {
				dualAnnotation.DimensionStyle = targetDimStyle;
			}
		}

		/// <summary>
		/// Recomputes tolerance and format of every measurement for the dimension's kind under the
		/// given style, or this annotation's own style when none is given.
		/// </summary>
		public virtual void updateForModifiedDimensionStyle (DimensionUV dimensionUV, DimensionStyle modifiedDimStyle = null, bool recreateCompositeMeasurement = false) {
			// Plain dimensions keep 0, circular and angular get their types, and a chamfer gets -1
			// so its measurements are typed one by one.
			int type = 0;
			if (dimensionUV is AngularDimensionUV) {
				type = DimensionUV.ANGULAR_TYPE;
			} else if (dimensionUV is CircularDimensionUV) {
				type = DimensionUV.CIRCULAR_TYPE;
			} else if (dimensionUV is ChamferDimensionUV) {
				type = -1;
			}

			// Only circular dimensions can be radial; every other kind formats as non-radial.
			bool isRadial = (type == DimensionUV.CIRCULAR_TYPE) ? ((CircularDimensionUV) dimensionUV).isRadial () : false;

			// For a chamfer, the measurement list can be rebuilt from the style before formats are
			// applied.
			if (recreateCompositeMeasurement && dimensionUV is ChamferDimensionUV) {
				// obtain the scaling factors
				double unitConversionFactor = 1.0;

				// Takes the conversion factor of the first measurement in distance units, or 1.0
				// when none exists. Example: with a factor of 2.0 on the first distance
				// measurement and 1.0 in the factory's new format, the rebuilt format uses 2.0.
				foreach (Measurement m in getMeasurements ()) {
					if (m.Format.DistanceUnits) {
						unitConversionFactor = m.Format.ConversionFactor;
						break;
					}
				}

				MeasurementFormat distanceFormat = unitOptions.CurrentDistanceFactory.newFormat ();
				distanceFormat.ConversionFactor *= unitConversionFactor;

				Sequence measurements = ChamferDimensionUV.getChamferDimensionMeasurements (modifiedDimStyle != null ? modifiedDimStyle : dimStyle, distanceFormat,
																			   unitOptions.CurrentAngleFactory.newFormat ());

				// Replaces all measurements, so the formatting below runs on the rebuilt list.
				compositeMeasurement.updateMeasurements (measurements);
			}

			updateForModifiedDimensionStyle (getMeasurements (), type, unitOptions, isRadial, modifiedDimStyle != null ? modifiedDimStyle : dimStyle, isDual);
		}

		public void updateMeasurementFormat (MeasurementFormat measurememtFormat) {
			compositeMeasurement.updateMeasurementFormat (measurememtFormat);
		}

		/// <summary>
		/// Calculates the primary extent and, with a dual shown, the dual offset, the union of
		/// both, and the bracket lines. The result is stored in cachedAnnotationExtents and
		/// returned.
		/// </summary>
		protected internal virtual ExtentUV calculateCachedAnnotationExtents () {
			/*
       * Create the text objects and get the bounding rectangle arround each group of with
       * tight padding applied
       */
			cachedAnnotationExtents =
				getExtentsForTextAndFigures (this.createTextObjects (), this.createAnnotationFigure ());
			// Without a dual the dual extent is empty, which takes the early return below.
			ExtentUV dualExtent = !showDualDimension () ? ExtentUV.EMPTY_UV : getExtentsForTextAndFigures (dualAnnotation.createTextObjects (), dualAnnotation.createAnnotationFigure ());

			// When either side is empty, the primary extent is returned unexpanded and the offset
			// and brackets are left as they were.
			if (cachedAnnotationExtents.Empty || dualExtent.Empty) {
				return cachedAnnotationExtents;
			}

			/*
       * Expand the actual extent by the desired rectangle padding ratio to ensure we don't see
       * any overlapping text with the dual dimension.
       */
			cachedAnnotationExtents = cachedAnnotationExtents.expandAsPercentage (RECTANGLE_PADDING_RATIO);
			dualExtent = dualExtent.expandAsPercentage (RECTANGLE_PADDING_RATIO + 0.05);
	
			/*
       * Based upon the dualDimToPrimaryDimPosition, we can determine how much to offset the
       * dual text res.x respect to the primary.
       */
			int position = getDualDimToPrimaryDimPosition ();
			// Places the dual next to the padded primary. Example for the right position: primary
			// u in [-10, 10] and dual u in [-8, 8] give an offset of 18, moving the dual to [10,
			// 26]. Above and below do the same on v; any other position puts the dual over the
			// primary with no offset.
			switch (position) {

				case DimensionStyle.RIGHT_TO_THE_PRIMARY_DIM:
					dualTextOffset = new PointUV (cachedAnnotationExtents.upper.u - dualExtent.lower.u, 0.0);
					break;

				case DimensionStyle.ABOVE_THE_PRIMARY_DIM:
					dualTextOffset = new PointUV (0.0, cachedAnnotationExtents.upper.v - dualExtent.lower.v);
					break;

				case DimensionStyle.BELOW_THE_PRIMARY_DIM:
					dualTextOffset = new PointUV (0.0, cachedAnnotationExtents.lower.v - dualExtent.upper.v);
					break;

				default:
					dualTextOffset = PointUV.ORIGIN_UV;
					break;
			}

			/*
       * Union dual text respective to the primary text
       */
			cachedAnnotationExtents = cachedAnnotationExtents.union (dualExtent.offset (dualTextOffset));

			/*
       *  Create the dual parenthesis section
       */
			double expandScale = 2.5769506084466713;
			// The bracket outline is built from the scaled dual extent before the offset;
			// AnnotationFigure moves it together with the dual figure.
			ExtentUV parenthesisExtent = dualExtent.scale (expandScale, false);
		        double gap = parenthesisExtent.Height / 4.0;

			// Bracket lines are rebuilt from scratch each time. Two lines join corners 0–1 and
			// 2–3; four ticks of length gap run from corners 0 and 1 in +u and from corners 2 and
			// 3 in −u. Example: an outline 8 high gives ticks 2 long.
			dualBrackets = new CompositeFigureUV ();
			PointUV[] corners = parenthesisExtent.Corners;
			dualBrackets.addFigure (new LineUV (corners[0], corners[1]));
			dualBrackets.addFigure (new LineUV (corners[2], corners[3]));
			dualBrackets.addFigure (new LineUV (corners[0].offset (gap, 0.0), corners[0]));
			dualBrackets.addFigure (new LineUV (corners[1].offset (gap, 0.0), corners[1]));
			dualBrackets.addFigure (new LineUV (corners[2].offset (-gap, 0.0), corners[2]));
			dualBrackets.addFigure (new LineUV (corners[3].offset (-gap, 0.0), corners[3]));

			return cachedAnnotationExtents;
		}

		/// <summary>
		/// No figure here; AnnotationFigure leaves out a null figure.
		/// </summary>
		protected internal virtual FigureUV createAnnotationFigure () {
			return null;
		}

		/// <summary>
		/// An empty list, so mayShowMeasurement hides no angle at this level.
		/// </summary>
		protected virtual Sequence getAngleMeasurementsToHide () {
			return new Array (); // empty override if we ever show dual dimension for Angular
		}

		public virtual DimensionAnnotation getDualAnnotation () {
			return dualAnnotation;
		}

		/// <summary>
		/// The dual position always comes from the style.
		/// </summary>
		protected internal virtual int getDualDimToPrimaryDimPosition () {
			return dimStyle.dualDimPosition;
		}

		protected virtual string getLeadingString () {
			return ""; // empty override if we ever show dual dimension for Angular
		}

		/// <summary>
		/// Without lower text, an empty Text at the origin is still returned so the list keeps a
		/// fixed number of entries. Otherwise the text sits at the left edge of the given extent,
		/// half its own height below the bottom. Example: bottom v -5 and text height 4 give an
		/// anchor v of -7.
		/// </summary>
		protected internal virtual Text getLowerTextObject (ExtentUV primaryExtents) {
			if (!hasLowerText ()) {
				return new Text (PointUV.ORIGIN_UV, PrimaryMeasurementBundle, "");
			}
			string str = LowerText;
			Text t = new Text (PointUV.ORIGIN_UV, PrimaryMeasurementBundle, str);
			ExtentUV extents = t.Extents;
			PointUV p = new PointUV (primaryExtents.lower.u, primaryExtents.lower.v - extents.Height / 2.0);
			t.AnchorPoint = p;
			return t;
		}

		protected virtual string getSeparatorString () {
			return ""; // empty override if we ever show dual dimension for Angular
		}

		/// <summary>
		/// Estimates half a string's width from the scale. Example: scale 10 and 6 characters give
		/// u = -10 × 6 × 0.7 / 2 = -21.
		/// </summary>
		protected internal virtual PointUV getTextMidPointOffset (int numberOfCharacters) {
			return new PointUV (-getScale () * numberOfCharacters * TEXT_WIDTH_TO_HEIGHT_FACTOR / 2.0, 0.0);
		}


		/**
     * Gets a Text object with all the dimension annotation text. Intended to support simplified view where no clutter
     * tolerance should be shown. Derived classes will apply the desired tolerance strategy.
     */
		private Text getConsolidatedTextObject (SimpleDimensionStrategy dimensionStrategy) {
			string displayString = getDisplayString (dimensionStrategy);
			string leftBounding = (IsDual ? "[ " : "") + (ShowParenthesis ? "( " : " ");
			string rightBounding = (ShowParenthesis ? " )" : " ") + (IsDual ? " ]" : "");
			string basicStringWithTolerance = leftBounding + displayString + rightBounding;
			string textString = RichTextHelper.appendRichTextStrings (new string[] { basicStringWithTolerance },
				RichTextHelper.CONTROL_CENTER_ALIGNED, getFont ());
			return new Text (PointUV.ORIGIN_UV, PrimaryMeasurementBundle, textString);
		}

		/// <summary>
		/// Mirror of getLowerTextObject: anchored at the left edge, half its own height above the
		/// top of the extent.
		/// </summary>
		protected internal virtual Text getUpperTextObject (ExtentUV primaryExtents) {
			if (!hasUpperText ()) {
				return new Text (PointUV.ORIGIN_UV, PrimaryMeasurementBundle, "");
			}
			string str = UpperText;
			Text t = new Text (PointUV.ORIGIN_UV, PrimaryMeasurementBundle, str);
			ExtentUV extents = t.Extents;
			PointUV p = new PointUV (primaryExtents.lower.u, primaryExtents.upper.v + extents.Height / 2.0);
			t.AnchorPoint = p;
			return t;
		}

		protected internal virtual void resetAnnotationExtents () {
			cachedAnnotationExtents = null;
		}

		/// <summary>
		/// Clears both the full and the simplified text caches.
		/// </summary>
		protected internal virtual void resetCachedTextObjects () {
			textObjects = null;
			simplifiedTextObjects = null;
		}

		/// <summary>
		/// Clears the incoming annotation's own dual so the chain stays one level deep, and marks
		/// the extents stale because the dual part changed.
		/// </summary>
		protected internal virtual void setDualAnnotation (DimensionAnnotation dualAnnotation) {
			this.dualAnnotation = dualAnnotation;
			if (dualAnnotation != null) {
				this.dualAnnotation.setDualAnnotation (null);
			}
			cachedAnnotationExtents = null;
		}

		/// <summary>
		/// Asking for only the first text and for all but the first at once returns an empty
		/// extent. The list is cloned because popFront would otherwise remove the main text from
		/// the cache.
		/// </summary>
		protected internal virtual ExtentUV getTextSpecificExtents (bool firstOnly, bool eliminateFirst) {
			if (firstOnly && eliminateFirst) {
				return ExtentUV.EMPTY_UV;
			}

			Sequence textList = (Sequence) createTextObjects ().Clone ();
			if (textList == null || textList.isEmpty ()) {
				return ExtentUV.EMPTY_UV;
			}

			ExtentUV returnExtents = ExtentUV.EMPTY_UV;

			if (firstOnly) {
				// The first text's extent is scaled by MILLIMETER_PER_POINTS; the other branch
				// uses getExtentsForTextAndFigures on the remaining texts.
				returnExtents = ((Text) createTextObjects ().front ()).Extents.scale (MILLIMETER_PER_POINTS, false);
			} else {
				if (eliminateFirst) {
					textList.popFront ();
				}
				returnExtents = getExtentsForTextAndFigures (textList, null);
			}

			return returnExtents;
		}

		/// <summary>
		/// A dual counts as shown whenever one is attached.
		/// </summary>
		protected internal virtual bool showDualDimension () {
			return dualAnnotation != null;
		}
		
		internal void updateMeasurementValue(DimensionUV.MeasurementCalculator calculator)
		{
			compositeMeasurement.updateValue(calculator);
		}
	

		/// <summary>
		/// The leading text is added first and the extent grown by it, so the prefix is placed
		/// against the grown extent; suffix, upper and lower text use the same grown extent.
		/// </summary>
		private void addOtherTexts (ExtentUV textObjectsExtents, ref Sequence textObjects) {
			Text t = getLeadingText (textObjectsExtents);
			textObjects.add (t);
			textObjectsExtents = textObjectsExtents.union (t.Extents);

			textObjects.add (getPrefixText (textObjectsExtents));
			textObjects.add (getSuffixText (textObjectsExtents));
			textObjects.add (getUpperTextObject (textObjectsExtents));
			textObjects.add (getLowerTextObject (textObjectsExtents));
		}

		/// <summary>
		/// Concatenates the display pieces, tolerance strings included, into one plain string.
		/// </summary>
		private string getDisplayString (SimpleDimensionStrategy dimensionStrategy) {
			string result = "";
			foreach (string s in getDisplayStrings (dimensionStrategy)) {
				result += s;
			}
			return result;
		}

		/// <summary>
		/// Produces the leading string, then for each shown measurement its value, the strategy's
		/// tolerance strings and a separator. A null strategy adds no tolerance strings, which
		/// BasicToleranceStrategy relies on.
		/// </summary>
		private Sequence getDisplayStrings (SimpleDimensionStrategy dimensionStrategy) {
			Sequence displayStrings = new Array ();
			Sequence measurements = getMeasurements ();

			Sequence anglesToHide = getAngleMeasurementsToHide ();

			displayStrings.add (getLeadingString ());

			for (int i = 0; i < measurements.size (); i++) {
				Measurement m = (Measurement) measurements.at (i);
				if (mayShowMeasurement (m)) {
					// With the culture-based setting, the measurement picks its own separator;
					// otherwise "," or "." is passed explicitly.
					if (DecimalSeparator == RichTextHelper.CONTROL_SEPARATOR_BASED_ON_CULTURE) {
						displayStrings.add (m.getDisplayString (ShowDimensionUnits, false, null));
					} else {
						displayStrings.add (m.getDisplayString (ShowDimensionUnits, true,
						                                        (DecimalSeparator == RichTextHelper.CONTROL_COMMA ? "," : ".")));
					}
					if (dimensionStrategy != null) {
						foreach (string s in dimensionStrategy.getToleranceStrings (m)) {
							displayStrings.add (s);
						}
					}
					// The separator check uses the index of the last measurement, not of the last
					// shown one.
					if (i != measurements.size () - 1) {
						displayStrings.add (getSeparatorString ());
					}
				}
			}
			return displayStrings;
		}

		private Text getLeadingText (ExtentUV textObjectsExtents) {
			string str = RichTextHelper.appendRichTextStrings (new string[] { getLeadingString () },
			                                                   RichTextHelper.CONTROL_LEFT_ALIGNED, getFont ());
			// Placed at the left edge of the laid-out text on the baseline.
			return new Text (new PointUV (textObjectsExtents.lower.u, 0.0), PrimaryMeasurementBundle, str);
		}

		/// <summary>
		/// Prefix and an opening parenthesis, either or both, placed TOLERANCE_SPACE_PAD left of
		/// the text's left edge; when neither applies, an empty Text at the origin keeps the slot.
		/// </summary>
		private Text getPrefixText (ExtentUV textObjectsExtents) {
			string str = null;
			if (hasPrefixString ()) {
				if (ShowParenthesis) {
					str = RichTextHelper.appendRichTextStrings (new string[] { PrefixString, "(" },
					                                            RichTextHelper.CONTROL_LEFT_ALIGNED, getFont ());
				} else {
					str = RichTextHelper.appendRichTextStrings (new string[] { PrefixString },
					                                            RichTextHelper.CONTROL_LEFT_ALIGNED, getFont ());
				}
			} else if (ShowParenthesis) {
				str = RichTextHelper.appendRichTextStrings (new string[] { "(" },
				                                            RichTextHelper.CONTROL_LEFT_ALIGNED, getFont ());
			} else {
				return new Text (PointUV.ORIGIN_UV, PrimaryMeasurementBundle, "");
			}
			return new Text (new PointUV (textObjectsExtents.lower.u - TOLERANCE_SPACE_PAD, 0.0),
			                 PrimaryMeasurementBundle, str);
		}

		/// <summary>
		/// Closing parenthesis and suffix, placed TOLERANCE_SPACE_PAD right of the text's right
		/// edge, with the same empty fallback as the prefix.
		/// </summary>
		private Text getSuffixText (ExtentUV textObjectsExtents) {
			string str = null;
			if (hasSuffixString ()) {
				if (ShowParenthesis) {
					str = RichTextHelper.appendRichTextStrings (new string[] { ")", SuffixString },
					                                            RichTextHelper.CONTROL_RIGHT_ALIGNED, getFont ());
				} else {
					str = RichTextHelper.appendRichTextStrings (new string[] { SuffixString },
					                                            RichTextHelper.CONTROL_RIGHT_ALIGNED, getFont ());
				}
			} else if (ShowParenthesis) {
				str = RichTextHelper.appendRichTextStrings (new string[] { ")" },
				                                            RichTextHelper.CONTROL_RIGHT_ALIGNED, getFont ());
			} else {
				return new Text (PointUV.ORIGIN_UV, PrimaryMeasurementBundle, "");
			}
			return new Text (new PointUV (textObjectsExtents.upper.u + TOLERANCE_SPACE_PAD, 0.0),
			                 PrimaryMeasurementBundle, str);
		}

		/// <summary>
		/// Renders a tolerance value as a positive measurement in the tolerance format, without
		/// units, honouring the decimal separator setting.
		/// </summary>
		private string getToleranceString (double toleranceValue, Measurement measurement) {
			Measurement toleranceMeasurement = new Measurement (toleranceValue,
			                                                    getToleranceFormat (measurement), Dimension.POSITIVE_DIMENSION_TYPE);
			if (DecimalSeparator == RichTextHelper.CONTROL_SEPARATOR_BASED_ON_CULTURE) {
				return toleranceMeasurement.getLineString (false, true);
			}
			return toleranceMeasurement.getLineString (false, true, true,
			                                           (DecimalSeparator == RichTextHelper.CONTROL_COMMA ? "," : "."));
		}

		/// <summary>
		/// Tolerance format derived from the measurement's format with empty strings for both
		/// arguments.
		/// </summary>
		private MeasurementFormat getToleranceFormat (Measurement measurement) {
			return measurement.Format.getToleranceMeasurementFormat ("", "");
		}

		/// <summary>
		/// Only measurements in angular units can be hidden, and only when within
		/// DOUBLE_PRECISION_FACTOR of an angle in the hide list.
		/// </summary>
		private bool mayShowMeasurement (Measurement measurement) {
			if (measurement.Format.AngularUnits) {
				foreach (double angleToHide in getAngleMeasurementsToHide ()) {
					if (Math.Abs (angleToHide - measurement.Value) <= DOUBLE_PRECISION_FACTOR) {
						return false;
					}
				}
			}

			return true;
		}

		/// <summary>
		/// Base for strategies that draw the measurements as a single centred string; by default it
		/// adds no tolerance strings.
		/// </summary>
		private abstract class SimpleDimensionStrategy {
			protected DimensionAnnotation dimensionAnnotation;

			protected SimpleDimensionStrategy (DimensionAnnotation dimensionAnnotation) {
				this.dimensionAnnotation = dimensionAnnotation;
			}

			public virtual Sequence getToleranceStrings (Measurement measurement) {
				return new Array ();
			}

			/// <summary>
			/// Returns the parameter text first, then the cached list. Otherwise it builds five
			/// entries: main text at the origin, then upper, lower, prefix and suffix texts placed
			/// against the main text's extent, and stores the list in the shared cache.
			/// </summary>
			protected internal virtual Sequence createTextObjectsIfNeeded () {
				if (dimensionAnnotation.HasParameterOveride) {
					return dimensionAnnotation.ParameterTextObjects;
				}
				Sequence objects = dimensionAnnotation.TextObjectsInternal;
				if (objects != null) {
					return objects;
				}
				objects = new Array ();
				Text mainDimensionText = new Text (PointUV.ORIGIN_UV, dimensionAnnotation.PrimaryMeasurementBundle,
				                                   getMeasurementString ());
				objects.add (mainDimensionText);
				ExtentUV extents = mainDimensionText.Extents;
				objects.add (dimensionAnnotation.getUpperTextObject (extents));
				objects.add (dimensionAnnotation.getLowerTextObject (extents));
				objects.add (dimensionAnnotation.getPrefixText (extents));
				objects.add (dimensionAnnotation.getSuffixText (extents));
				((Array) objects).trimToSize ();
				dimensionAnnotation.TextObjectsInternal = objects;
				return objects;
			}


			/// <summary>
			/// Passes this strategy to getDisplayStrings so its tolerance strings are joined into
			/// the same centred rich text.
			/// </summary>
			protected internal virtual string getMeasurementString () {
				return RichTextHelper.appendRichTextStrings (dimensionAnnotation.getDisplayStrings (this),
				                                             RichTextHelper.CONTROL_CENTER_ALIGNED,
				                                             dimensionAnnotation.getFont ());
			}
		}

		/// <summary>
		/// No tolerance: the base getToleranceStrings adds nothing, so the string is just the
		/// measurement values.
		/// </summary>
		private class NoToleranceStrategy : SimpleDimensionStrategy {
			private NoToleranceStrategy (DimensionAnnotation dimensionAnnotation) : base (dimensionAnnotation) {
			}

			public static Sequence createTextObjects (DimensionAnnotation dimensionAnnotation) {
				return new NoToleranceStrategy (dimensionAnnotation).createTextObjectsIfNeeded ();
			}

			/// <summary>
			/// Concatenates to plain text first and then wraps the single string, instead of
			/// wrapping each piece.
			/// </summary>
			protected internal override string getMeasurementString () {
				string result = dimensionAnnotation.getDisplayString (this);
				result = RichTextHelper.appendRichTextStrings (new string[] { result },
					RichTextHelper.CONTROL_CENTER_ALIGNED, dimensionAnnotation.getFont ());
				return result;
			}
		}

		/*
		     * Text object string builder strategy for "simplified" text output that assumes NoToleranceStrategy. Nevertheless,
		     * takes main dimension view preferences into account such as dual dimension and unit type, but cuts down all measurement
		     * strings in one line with brackets around the dimension text to indicate primary and dual dimension measurements.
		     */
		private class NoToleranceStrategyForVisualize : SimpleDimensionStrategy {
			private NoToleranceStrategyForVisualize (DimensionAnnotation dimensionAnnotation) : base (dimensionAnnotation) {
			}

			public static Sequence createTextObjects (DimensionAnnotation dimensionAnnotation) {
				return new NoToleranceStrategyForVisualize (dimensionAnnotation).createTextObjectsIfNeeded ();
			}

			/// <summary>
			/// Same parameter and cache checks as the base, but against the simplified cache, with
			/// one consolidated Text and no prefix, suffix, upper or lower entries.
			/// </summary>
			protected internal override Sequence createTextObjectsIfNeeded () {
				if (dimensionAnnotation.HasParameterOveride) {
					return dimensionAnnotation.ParameterTextObjects;
				}

				Sequence objects = dimensionAnnotation.simplifiedTextObjects;
				if (objects != null) {
					return objects;
				}

				objects = new Array ();

				Text dimensionText = dimensionAnnotation.getConsolidatedTextObject (this);

				objects.add (dimensionText);

				((Array) objects).trimToSize ();
				dimensionAnnotation.simplifiedTextObjects = objects;
				return objects;
			}

			protected internal override string getMeasurementString () {
				string result = dimensionAnnotation.getDisplayString (this);
				result = RichTextHelper.appendRichTextStrings (new string[] { result },
					RichTextHelper.CONTROL_CENTER_ALIGNED, dimensionAnnotation.getFont ());
				return result;
			}

			/// <summary>
			/// Adds a short marker for some tolerance types: the max or min symbol after a space,
			/// or "±" and the upper tolerance for symmetric; every other type adds nothing.
			/// </summary>
			public override Sequence getToleranceStrings (Measurement measurement) {
				Sequence displayStrings = new Array ();
				if (dimensionAnnotation.dimStyle.toleranceType == DimensionStyle.MAXIMUM) {
					displayStrings.add (" " + dimensionAnnotation.dimStyle.maxSymbol);
				} else if (dimensionAnnotation.dimStyle.toleranceType == DimensionStyle.MINIMUM) {
					displayStrings.add (" " + dimensionAnnotation.dimStyle.minSymbol);
				} else if (dimensionAnnotation.dimStyle.toleranceType == DimensionStyle.SYMMETRIC) {
					displayStrings.add ("±");
					double upperTolerance = measurement.Tolerance.ToleranceUpper;
					string toleranceString = dimensionAnnotation.getToleranceString (upperTolerance, measurement);
					displayStrings.add (toleranceString);
				}

				return displayStrings;
			}
		}

		/// <summary>
		/// Appends a space and the style's symbol after each measurement value.
		/// </summary>
		private abstract class MAXMINToleranceStrategy : SimpleDimensionStrategy {
			private string toleranceSymbol = "";

			protected MAXMINToleranceStrategy (DimensionAnnotation dimensionAnnotation,
			                                   string toleranceSymbol) : base (dimensionAnnotation) {
				this.toleranceSymbol = toleranceSymbol;
			}

			public override Sequence getToleranceStrings (Measurement measurement) {
				Array displayStrings = new Array ();
				displayStrings.add (" ");
				displayStrings.add (toleranceSymbol);
				return displayStrings;
			}
		}

		/// <summary>
		/// Uses the style's max symbol.
		/// </summary>
		private class MAXToleranceStrategy : MAXMINToleranceStrategy {
			private MAXToleranceStrategy (DimensionAnnotation dimensionAnnotation) :
				base (dimensionAnnotation, dimensionAnnotation.DimensionStyle.maxSymbol) {
			}

			public static Sequence createTextObjects (DimensionAnnotation dimensionAnnotation) {
				return new MAXToleranceStrategy (dimensionAnnotation).createTextObjectsIfNeeded ();
			}
		}

		/// <summary>
		/// Uses the style's min symbol.
		/// </summary>
		private class MINToleranceStrategy : MAXMINToleranceStrategy {
			private MINToleranceStrategy (DimensionAnnotation dimensionAnnotation) :
				base (dimensionAnnotation, dimensionAnnotation.DimensionStyle.minSymbol) {
			}

			public static Sequence createTextObjects (DimensionAnnotation dimensionAnnotation) {
				return new MINToleranceStrategy (dimensionAnnotation).createTextObjectsIfNeeded ();
			}
		}

		private class SymmetricToleranceStrategy : SimpleDimensionStrategy {
			/// <summary>
			/// Built once per type from a one-character string in the RENVONIX_SYMBOLS font.
			/// </summary>
			private static readonly string PLUS_MINUS_SIGN =
				RichTextHelper.simpleMakeRichText ("`", FontDescription.RENVONIX_SYMBOLS, false);
			
			private SymmetricToleranceStrategy (DimensionAnnotation dimensionAnnotation) :
				base (dimensionAnnotation) {
			}

			public static Sequence createTextObjects (DimensionAnnotation dimensionAnnotation) {
				return new SymmetricToleranceStrategy (dimensionAnnotation).createTextObjectsIfNeeded ();
			}

			/// <summary>
			/// One sign followed by the upper tolerance; the lower tolerance is not shown in this
			/// layout.
			/// </summary>
			public override Sequence getToleranceStrings (Measurement measurement) {
				Array displayStrings = new Array ();
				displayStrings.add (PLUS_MINUS_SIGN);

				double toleranceValue = measurement.Tolerance.ToleranceUpper;
				string toleranceString = dimensionAnnotation.getToleranceString (toleranceValue, measurement);
				displayStrings.add (toleranceString);
				return displayStrings;
			}
		}

		/// <summary>
		/// Basic tolerance, not derived from SimpleDimensionStrategy, with the same parameter and
		/// cache checks. The dual gets only the main text.
		/// </summary>
		private class BasicToleranceStrategy {
			public static Sequence createTextObjects (DimensionAnnotation dimensionAnnotation) {
				if (dimensionAnnotation.HasParameterOveride) {
					return dimensionAnnotation.ParameterTextObjects;
				}
				Sequence objects = dimensionAnnotation.TextObjectsInternal;
				if (objects != null) {
					return objects;
				}

				objects = new Array ();

				Text dimensionText = new Text (PointUV.ORIGIN_UV, dimensionAnnotation.PrimaryMeasurementBundle,
				                               getMeasurementString (dimensionAnnotation));

				objects.add (dimensionText);

				if (!dimensionAnnotation.IsDual) {
					ExtentUV textExtent = dimensionText.Extents;
					// Prefix and suffix sit at the edges of the text extent grown by 25%, leaving
					// room for whatever the style draws around a basic dimension.
					ExtentUV paddedTextExtent = textExtent.expandAsPercentage (0.25);
					Text prefixText =
						new Text (new PointUV (paddedTextExtent.lower.u, 0.0), dimensionAnnotation.PrimaryMeasurementBundle,
						          getPrefixString (dimensionAnnotation));
					objects.add (prefixText);
					Text suffixText = new Text (new PointUV (paddedTextExtent.upper.u, 0.0),
					                            dimensionAnnotation.PrimaryMeasurementBundle,
					                            getSuffixString (dimensionAnnotation));
					objects.add (suffixText);
					// Example: text 10 high gives addedHeight 2, pushing upper and lower text
					// further from the main text.
					double addedHeight = textExtent.Height*RECTANGLE_PADDING_RATIO * 2;
					ExtentUV toleranceExtent = textExtent.expand(0.0, addedHeight);
					objects.add (dimensionAnnotation.getUpperTextObject (toleranceExtent));
					objects.add (dimensionAnnotation.getLowerTextObject (toleranceExtent));
				}
				dimensionAnnotation.TextObjectsInternal = objects;
				return objects;
			}

			private static string getMeasurementString (DimensionAnnotation dimensionAnnotation) {
				// Passes a null strategy, so no tolerance strings appear in the value.
				return RichTextHelper.simpleMakeRichText (dimensionAnnotation.getDisplayString (null),
				                                          RichTextHelper.CONTROL_CENTER_ALIGNED,
				                                          dimensionAnnotation.getFont (), 0);
			}

			/// <summary>
			/// Prefix then "(" when parentheses are shown, left-aligned.
			/// </summary>
			private static string getPrefixString (DimensionAnnotation dimensionAnnotation) {
				return RichTextHelper.appendRichTextStrings (new string[] {
					dimensionAnnotation.PrefixString, dimensionAnnotation.ShowParenthesis ? "(" : ""
				}, RichTextHelper.CONTROL_LEFT_ALIGNED, dimensionAnnotation.getFont ());
			}

			/// <summary>
			/// ")" when shown then the suffix, right-aligned.
			/// </summary>
			private static string getSuffixString (DimensionAnnotation dimensionAnnotation) {
				return RichTextHelper.appendRichTextStrings (new string[] {
					dimensionAnnotation.ShowParenthesis ? ")" : "", dimensionAnnotation.SuffixString
				}, RichTextHelper.CONTROL_RIGHT_ALIGNED, dimensionAnnotation.getFont ());
			}
		}

		/// <summary>
		/// Base for layouts that stack two values beside each measurement; the separator text goes
		/// at the right edge of what is laid out so far.
		/// </summary>
		private abstract class DeviationLimitToleranceStrategy {
			protected DimensionAnnotation dimensionAnnotation;

			protected DeviationLimitToleranceStrategy (DimensionAnnotation dimensionAnnotation) {
				this.dimensionAnnotation = dimensionAnnotation;
			}

			protected internal abstract Sequence createTextObjectsIfNeeded ();

			protected Text getSeparatorText (ExtentUV textObjectsExtents) {
				string str =
					RichTextHelper.appendRichTextStrings (
						new string[] { dimensionAnnotation.getSeparatorString () },
						RichTextHelper.CONTROL_RIGHT_ALIGNED, dimensionAnnotation.getFont ());
				return new Text (new PointUV (textObjectsExtents.upper.u, 0.0),
				                 dimensionAnnotation.PrimaryMeasurementBundle, str);
			}
		}

		private class LimitToleranceStrategy : DeviationLimitToleranceStrategy {
			private const int UPPER_LIMIT_TOLERANCE = 0;
			private const int LOWER_LIMIT_TOLERANCE = 1;
			/// <summary>
			/// Vertical offset of each limit line, as a fraction of the scale.
			/// </summary>
			private const double TOLERANCE_LINE_PAD = 0.67;

			private LimitToleranceStrategy (DimensionAnnotation dimensionAnnotation) :
				base (dimensionAnnotation) {
			}

			public static Sequence createTextObjects (DimensionAnnotation dimensionAnnotation) {
				return new LimitToleranceStrategy (dimensionAnnotation).createTextObjectsIfNeeded ();
			}

			/// <summary>
			/// Lays out measurements left to right: the first centre-aligned and later ones
			/// right-aligned, each as an upper and a lower limit anchored at the current right
			/// edge, then the shared extra texts. The result is stored in the shared cache.
			/// </summary>
			protected internal override Sequence createTextObjectsIfNeeded () {
				if (dimensionAnnotation.HasParameterOveride) {
					return dimensionAnnotation.ParameterTextObjects;
				}

				Sequence objects = dimensionAnnotation.TextObjectsInternal;
				if (objects != null) {
					return objects;
				}

				objects = new Array ();
				ExtentUV textObjectsExtents = new ExtentUV (0.0, 0.0, 0.0, 0.0);

				TextBundle bundle = dimensionAnnotation.PrimaryMeasurementBundle;

				Sequence measurements = dimensionAnnotation.getMeasurements ();
				for (int i = 0; i < measurements.size (); i++) {
					Measurement measurement = (Measurement) measurements.at (i);

					int alignment = (i == 0) ? RichTextHelper.CONTROL_CENTER_ALIGNED : RichTextHelper.CONTROL_RIGHT_ALIGNED;
					if (dimensionAnnotation.mayShowMeasurement (measurement)) {
						Text upperText = getLimitToleranceText (dimensionAnnotation, measurement, alignment,
						                                        textObjectsExtents, UPPER_LIMIT_TOLERANCE);

						objects.add (upperText);

						Text lowerText = getLimitToleranceText (dimensionAnnotation, measurement, alignment,
						                                        textObjectsExtents, LOWER_LIMIT_TOLERANCE);
						objects.add (lowerText);

						// The extent grows by both limit texts, so the next measurement or
						// separator starts after the wider of the two.
						textObjectsExtents = textObjectsExtents.union (upperText.Extents.union (lowerText.Extents));

						if (i != measurements.size () - 1) {
							Text separatorText = getSeparatorText (textObjectsExtents);
							objects.add (separatorText);
							textObjectsExtents = textObjectsExtents.union (separatorText.Extents);
						}
					}
				}
				dimensionAnnotation.addOtherTexts (textObjectsExtents, ref objects);
				dimensionAnnotation.TextObjectsInternal = (objects);
				return objects;
			}

			private Text getLimitToleranceText (DimensionAnnotation dimensionAnnotation, Measurement measurement,
			                                    int alignment, ExtentUV textObjectsExtents, int upperOrLowerLimitTolerance) {
				// The upper limit adds ToleranceUpper and the lower limit subtracts
				// ToleranceLower, each divided by the format's ConversionFactor. Example: value
				// 10, factor 1, upper 0.2, lower 0.1 give 10.2 and 9.9.
				double toleranceValue = (upperOrLowerLimitTolerance == UPPER_LIMIT_TOLERANCE)
				                           ? measurement.Tolerance.ToleranceUpper
				                           : measurement.Tolerance.ToleranceLower;
				double positiveOrNegative = (upperOrLowerLimitTolerance == UPPER_LIMIT_TOLERANCE) ? 1 : -1;
				MeasurementFormat measurementFormat = measurement.Format;
				double toleranceAdjustmentValue = toleranceValue / measurementFormat.ConversionFactor;
				// An overridden value is parsed from the override string as display units and
				// divided back to physical units so the limits follow the overridden figure.
				// An override that does not read as a number in the current culture leaves the
				// limits on the measured value.
				double measurementValueForLimitTolerance =
					measurement.IsDimValueOverridden && double.TryParse (measurement.OverrideString, out double overrideValue)
						? overrideValue / measurementFormat.PhysicalToDisplayUnitConversionFactor
						: measurement.Value;

				Measurement modifiedMeasurement = new Measurement (
					upperOrLowerLimitTolerance == UPPER_LIMIT_TOLERANCE ? measurementValueForLimitTolerance + toleranceAdjustmentValue :
					measurementValueForLimitTolerance - toleranceAdjustmentValue,
					measurementFormat, Dimension.POSITIVE_DIMENSION_TYPE);

				bool showUnits = dimensionAnnotation.ShowDimensionUnits;
				string measureString;
				if (dimensionAnnotation.DecimalSeparator == RichTextHelper.CONTROL_SEPARATOR_BASED_ON_CULTURE) {
					measureString = modifiedMeasurement.getLineString (showUnits);
				} else {
					measureString = modifiedMeasurement.getLineString (showUnits, false, true,
					                                                   (dimensionAnnotation.DecimalSeparator == RichTextHelper.CONTROL_COMMA
					                                                    	? "," : "."));
				}
				string textString = RichTextHelper.simpleMakeRichText (measureString, alignment,
				                                                       dimensionAnnotation.getFont ());
				// Upper line above and lower line below the baseline. Example: scale 3 gives
				// ±2.01.
				double yOffset = positiveOrNegative * dimensionAnnotation.getScale () * TOLERANCE_LINE_PAD;
				return new Text (new PointUV (textObjectsExtents.upper.u, yOffset),
				                 dimensionAnnotation.PrimaryToleranceBundle, textString);
			}
		}

		/// <summary>
		/// Deviation layout: each measurement value followed by stacked upper and lower deviations
		/// with their signs, or by fit codes for the fit strategy.
		/// </summary>
		private abstract class DeviationToleranceStrategy : DeviationLimitToleranceStrategy {
			protected DeviationToleranceStrategy (DimensionAnnotation dimensionAnnotation) : base (dimensionAnnotation) {
			}

			protected internal override Sequence createTextObjectsIfNeeded () {
				if (dimensionAnnotation.HasParameterOveride) {
					return dimensionAnnotation.ParameterTextObjects;
				}

				Sequence objects = dimensionAnnotation.TextObjectsInternal;
				if (objects != null) {
					return objects;
				}

				objects = new Array ();
				ExtentUV primaryTextObjectsExtents = new ExtentUV (0.0, 0.0, 0.0, 0.0);

				TextBundle bundle = dimensionAnnotation.PrimaryMeasurementBundle;

				Sequence measurements = dimensionAnnotation.getMeasurements ();
				for (int i = 0; i < measurements.size (); i++) {
					Measurement measurement = (Measurement) measurements.at (i);
					int alignment = (i == 0) ? RichTextHelper.CONTROL_CENTER_ALIGNED : RichTextHelper.CONTROL_RIGHT_ALIGNED;
					if (dimensionAnnotation.mayShowMeasurement (measurement)) {
						Text measurementText =
							new Text (new PointUV (primaryTextObjectsExtents.upper.u, 0.0), bundle,
							          getMeasurementString (measurement, alignment));
						objects.add (measurementText);
						primaryTextObjectsExtents = primaryTextObjectsExtents.union (measurementText.Extents);

						// The fit strategy shows hole and shaft fit codes on the baseline instead
						// of deviations. Example: a valid hole fit and a valid shaft fit give " ",
						// hole deviation, hole grade, "/", shaft deviation, shaft grade; only a
						// shaft fit gives " " then the shaft codes.
						if (this is FitToleranceStrategy) {
							Sequence toleranceFitStrings = new Array ();
							Tolerance tolerance = measurement.Tolerance;

							if (tolerance.hasValidHoleFit ()) {
								toleranceFitStrings.add (" ");
								toleranceFitStrings.add (tolerance.FitTolHoleDeviation);
								toleranceFitStrings.add (tolerance.FitTolHoleGrade);
							}

							if (tolerance.hasValidShaftFit ()) {
								if (tolerance.hasValidHoleFit ()) {
									toleranceFitStrings.add ("/");
								} else {
									toleranceFitStrings.add (" ");
								}

								toleranceFitStrings.add (tolerance.FitTolShaftDeviation);
								toleranceFitStrings.add (tolerance.FitTolShaftGrade);
							}

							if (!toleranceFitStrings.isEmpty ()) {
								String tolFitTextString = RichTextHelper.appendRichTextStrings (toleranceFitStrings,
								                                                                RichTextHelper.CONTROL_RIGHT_ALIGNED, bundle.Font);
								// A copy of the bundle, set to centre alignment, so the shared
								// bundle keeps its own alignment.
								TextBundle tolFitTextBundle = new TextBundle (bundle);
								tolFitTextBundle.setHorizontalAlignment (TextBundle.CENTER);
								Text tolFitText =
									new Text (new PointUV (primaryTextObjectsExtents.upper.u, 0.0),
									          tolFitTextBundle,
									          tolFitTextString);
								objects.add (tolFitText);
								primaryTextObjectsExtents = primaryTextObjectsExtents.union (tolFitText.Extents);
							}
						} else {
							// Signs and values are anchored against the same extent; the values
							// are shifted further right so signs stay in a separate column.
							Text upperSignText = getUpperToleranceSignText (measurement, primaryTextObjectsExtents);
							Text lowerSignText = getLowerToleranceSignText (measurement, primaryTextObjectsExtents);
							if (upperSignText != null) {
								objects.add (upperSignText);
							}
							if (lowerSignText != null) {
								objects.add (lowerSignText);
							}

							Text upperText = getUpperToleranceText (measurement, primaryTextObjectsExtents);
							Text lowerText = getLowerToleranceText (measurement, primaryTextObjectsExtents);

							objects.add (upperText);
							objects.add (lowerText);

							// Only the value texts grow the extent; the sign texts sit left of the
							// values.
							primaryTextObjectsExtents =
								primaryTextObjectsExtents.union (upperText.Extents.union (lowerText.Extents));
						}
						if (i != measurements.size () - 1) {
							Text separatorText = getSeparatorText (primaryTextObjectsExtents);
							objects.add (separatorText);
							primaryTextObjectsExtents = primaryTextObjectsExtents.union (separatorText.Extents);
						}
					}
				}
				dimensionAnnotation.addOtherTexts (primaryTextObjectsExtents, ref objects);
				dimensionAnnotation.TextObjectsInternal = (objects);
				return objects;
			}

			/// <summary>
			/// Value text only, aligned as given, with units when ShowDimensionUnits allows.
			/// </summary>
			private string getMeasurementString (Measurement measurement, int alignment) {
				string measureString;
				if (dimensionAnnotation.DecimalSeparator == RichTextHelper.CONTROL_SEPARATOR_BASED_ON_CULTURE) {
					measureString = measurement.getDisplayString (dimensionAnnotation.ShowDimensionUnits, false, null);
				} else {
					measureString = measurement.getDisplayString (dimensionAnnotation.ShowDimensionUnits, true,
					                                              (dimensionAnnotation.DecimalSeparator == RichTextHelper.CONTROL_COMMA
					                                               	? "," : "."));
				}
				return RichTextHelper.appendRichTextStrings (new string[] { measureString }, alignment,
				                                             dimensionAnnotation.getFont ());
			}

			/// <summary>
			/// Same rendering as the outer getToleranceString: a positive measurement in the
			/// tolerance format, without units.
			/// </summary>
			private string getToleranceString (double toleranceValue, Measurement measurement) {
				Measurement toleranceMeasurement = new Measurement (toleranceValue,
				                                                    dimensionAnnotation.getToleranceFormat (measurement),
				                                                    Dimension.POSITIVE_DIMENSION_TYPE);
				if (dimensionAnnotation.DecimalSeparator == RichTextHelper.CONTROL_SEPARATOR_BASED_ON_CULTURE) {
					return toleranceMeasurement.getLineString (false, true);
				}
				return toleranceMeasurement.getLineString (false, true, true,
				                                           (dimensionAnnotation.DecimalSeparator == RichTextHelper.CONTROL_COMMA
				                                            	? "," : "."));
			}

			/// <summary>
			/// Lower deviation text, placed TOLERANCE_SPACE_PAD plus 0.65 of the tolerance font
			/// size right of the extent and half that size below the baseline. Example: a 10 pt
			/// font gives u = right edge + 8.5 and v = -5.
			/// </summary>
			private Text getLowerToleranceText (Measurement measurement, ExtentUV textObjectExtent) {
				string textString = RichTextHelper.makeRichText (
					getToleranceString (measurement.Tolerance.ToleranceLower, measurement),
					RichTextHelper.CONTROL_RIGHT_ALIGNED, dimensionAnnotation.getToleranceFont ());

				// A zero deviation rendered as " 0" is rewritten as "0" without the leading space.
				if (measurement.Tolerance.ToleranceLower == 0.0
				    && RichTextHelper.getTextFromRTF (textString) == " 0") {
					textString = RichTextHelper.makeRichText ("0", RichTextHelper.CONTROL_RIGHT_ALIGNED,
					                                          dimensionAnnotation.getToleranceFont ());
				}

				float fontSize = dimensionAnnotation.getToleranceFont ().SizeInPoints;

				return new Text (new PointUV (textObjectExtent.upper.u + TOLERANCE_SPACE_PAD + (0.65 * fontSize),
				                              -0.5 * fontSize), dimensionAnnotation.PrimaryToleranceBundle,
				                 textString);
			}

			/// <summary>
			/// Lower sign, or a blank when the value is zero and the style hides signs on zero. A
			/// copied tolerance font under a fixed font name is used, so the style's font is
			/// unchanged.
			/// </summary>
			private Text getLowerToleranceSignText (Measurement measurement, ExtentUV textObjectExtent) {
				bool hideToleranceSign = false;
				if (measurement.Tolerance.ToleranceLower == 0.0 &&
				    dimensionAnnotation.dimStyle.bToleranceHideSignOnZeroValues) {
					hideToleranceSign = true;
				}

				string textString = hideToleranceSign ? " " : getLowerToleranceSign ();

				FontDescription font = dimensionAnnotation.getToleranceFont (true);
				font.FontName = "Consolas";
				textString = RichTextHelper.makeRichText (textString, RichTextHelper.CONTROL_RIGHT_ALIGNED, font);

				PointUV anchorPoint = new PointUV (textObjectExtent.upper.u + TOLERANCE_SPACE_PAD,
				                                   -0.5 * font.SizeInPoints);

				// The bundle takes the copied font together with the tolerance bundle's format and
				// angle.
				TextBundle bundle = new TextBundle (font, dimensionAnnotation.PrimaryToleranceBundle.Format,
				                                    dimensionAnnotation.PrimaryToleranceBundle.getAngle ());

				return new Text (anchorPoint, bundle, textString);
			}

			/// <summary>
			/// Mirror of getLowerToleranceText, half the font size above the baseline.
			/// </summary>
			private Text getUpperToleranceText (Measurement measurement, ExtentUV textObjectExtent) {
				string textString = RichTextHelper.makeRichText (
					getToleranceString (measurement.Tolerance.ToleranceUpper, measurement),
					RichTextHelper.CONTROL_RIGHT_ALIGNED, dimensionAnnotation.getToleranceFont ());

				if (measurement.Tolerance.ToleranceUpper == 0.0
				    && RichTextHelper.getTextFromRTF (textString) == " 0") {
					textString = RichTextHelper.makeRichText ("0", RichTextHelper.CONTROL_RIGHT_ALIGNED,
					                                          dimensionAnnotation.getToleranceFont ());
				}
				float fontSize = dimensionAnnotation.getToleranceFont ().SizeInPoints;

				return new Text (new PointUV (textObjectExtent.upper.u + TOLERANCE_SPACE_PAD + (0.65 * fontSize),
				                              0.5 * fontSize),
				                 dimensionAnnotation.PrimaryToleranceBundle, textString);
			}

			/// <summary>
			/// Mirror of getLowerToleranceSignText for the upper value, half the font size above
			/// the baseline.
			/// </summary>
			private Text getUpperToleranceSignText (Measurement measurement, ExtentUV textObjectExtent) {
				bool hideToleranceSign = false;
				if (measurement.Tolerance.ToleranceUpper == 0.0 &&
				    dimensionAnnotation.dimStyle.bToleranceHideSignOnZeroValues) {
					hideToleranceSign = true;
				}

				string textString = hideToleranceSign ? " " : getUpperToleranceSign ();

				FontDescription font = dimensionAnnotation.getToleranceFont (true);
				font.FontName = "Consolas";
				textString = RichTextHelper.makeRichText (textString, RichTextHelper.CONTROL_RIGHT_ALIGNED, font);

				PointUV anchorPoint = new PointUV (textObjectExtent.upper.u + TOLERANCE_SPACE_PAD,
				                                   0.5 * font.SizeInPoints);

				TextBundle bundle = new TextBundle (font, dimensionAnnotation.PrimaryToleranceBundle.Format,
				                                    dimensionAnnotation.PrimaryToleranceBundle.getAngle ());

				return new Text (anchorPoint, bundle, textString);
			}

			/// <summary>
			/// Sign shown before the upper value; subclasses pick "+" or "-".
			/// </summary>
			protected abstract string getUpperToleranceSign ();

			protected abstract string getLowerToleranceSign ();
		}

		/// <summary>
		/// Both deviations shown with "-".
		/// </summary>
		private class MinusMinusToleranceStrategy : DeviationToleranceStrategy {
			private MinusMinusToleranceStrategy (DimensionAnnotation dimensionAnnotation) :
				base (dimensionAnnotation) {
			}

			public static Sequence createTextObjects (DimensionAnnotation dimensionAnnotation) {
				return new MinusMinusToleranceStrategy (dimensionAnnotation).createTextObjectsIfNeeded ();
			}

			protected override string getUpperToleranceSign () {
				return "-";
			}

			protected override string getLowerToleranceSign () {
				return "-";
			}
		}

		/// <summary>
		/// Upper deviation with "+", lower with "-".
		/// </summary>
		private class PlusMinusToleranceStrategy : DeviationToleranceStrategy {
			private PlusMinusToleranceStrategy (DimensionAnnotation dimensionAnnotation) :
				base (dimensionAnnotation) {
			}

			public static Sequence createTextObjects (DimensionAnnotation dimensionAnnotation) {
				return new PlusMinusToleranceStrategy (dimensionAnnotation).createTextObjectsIfNeeded ();
			}

			protected override string getUpperToleranceSign () {
				return "+";
			}

			protected override string getLowerToleranceSign () {
				return "-";
			}
		}

		/// <summary>
		/// Both deviations shown with "+".
		/// </summary>
		private class PlusPlusToleranceStrategy : DeviationToleranceStrategy {
			private PlusPlusToleranceStrategy (DimensionAnnotation dimensionAnnotation) :
				base (dimensionAnnotation) {
			}

			public static Sequence createTextObjects (DimensionAnnotation dimensionAnnotation) {
				return new PlusPlusToleranceStrategy (dimensionAnnotation).createTextObjectsIfNeeded ();
			}

			protected override string getUpperToleranceSign () {
				return "+";
			}

			protected override string getLowerToleranceSign () {
				return "+";
			}
		}

		/// <summary>
		/// Fit codes are laid out by the fit branch of DeviationToleranceStrategy.
		/// </summary>
		private class FitToleranceStrategy : DeviationToleranceStrategy {
			private FitToleranceStrategy (DimensionAnnotation dimensionAnnotation) : base (dimensionAnnotation) {
			}

			public static Sequence createTextObjects (DimensionAnnotation dimensionAnnotation) {
				return new FitToleranceStrategy (dimensionAnnotation).createTextObjectsIfNeeded ();
			}

			protected override string getUpperToleranceSign () {
				return "+";
			}

			protected override string getLowerToleranceSign () {
				return "+";
			}
		}
	}
}
