/*
 * Holds one set of dimension drawing settings (arrow heads, spacing distances, placement codes,
 * text font, tolerance and fit values, suppression flags) and fills it from one of three sources:
 * built-in defaults, a DimensionStyle, or a Profile of named keys. Every constructor runs
 * InitBlock first, so the DimensionStyle constructor and initialize overwrite values that already
 * hold defaults. Clone and Equals walk the same fields, while the three equal...Control methods
 * compare narrow subsets of them. The two static migrate methods rewrite a Profile in place.
 * migrateToV7 writes the "Dimension Text Font" key that initialize reads, so it must run first for
 * that value to take effect.
 */
using System;
using com.renvonix.utils;
namespace com.renvonix.engineering
{
	sealed public class DimensionOptions :  OptionsStructure, ICloneable {
		/// <summary>
		/// These placement and diametric codes are plain ints. InitBlock seeds them from
		/// DimensionConstants, and initialize overwrites them from the profile.
		/// </summary>
		public int annotationPlacement, diametricDimensionOption, dimLinePlacement;
		public double dimLineOvershoot;
		public double extensionGap;
		public double extensionOvershoot;
		public double shoulderLength;
		public bool showEquations;
		public double textGap;
		/// <summary>
		/// Each options object holds its own arrow-head instances. InitBlock creates new ones, and
		/// both the DimensionStyle constructor and Clone clone them, so editing one object's arrows
		/// does not change another's.
		/// </summary>
		public ArrowHead firstArrowHead;
		public ArrowHead secondArrowHead;
		public double toleranceLowerValue;
		public int toleranceType;
		public double toleranceUpperValue;
		/// <summary>
		/// The fit-tolerance texts start as empty strings in InitBlock, and initialize falls back
		/// to empty strings too.
		/// </summary>
		public string fitTolHoleDeviation;
		public string fitTolHoleGrade;
		public string fitTolShaftDeviation;
		public string fitTolShaftGrade;
		public int fitTolDisplay;
		public FontDescription dimTextFont;
		/// <summary>
		/// chamferDimensionFormat and the four suppress flags are not set by the constructors,
		/// InitBlock or initialize. They keep 0 and false until a caller assigns them.
		/// </summary>
		public int chamferDimensionFormat;
		public bool suppressFirstDimensionLine;
		public bool suppressFirstExtensionLine;
		public bool suppressSecondDimensionLine;
		public bool suppressSecondExtensionLine;
		/// <summary>
		/// Copies a DimensionStyle into a new object. Every value that InitBlock set is then
		/// replaced from the style. showEquations comes from the argument, not the style. Arrow
		/// heads are cloned and the font is copied, so later edits to the style do not reach this
		/// object.
		/// </summary>
		public DimensionOptions(DimensionStyle dimStyle, bool showEquations) {
			InitBlock();
			firstArrowHead = (ArrowHead) dimStyle.firstArrowHead.Clone();
			secondArrowHead = (ArrowHead) dimStyle.secondArrowHead.Clone();
			annotationPlacement = dimStyle.annotationPlacement;
			diametricDimensionOption = dimStyle.diametricDimensionOption;
			dimLinePlacement = dimStyle.dimLinePlacement;
			dimLineOvershoot = dimStyle.dimLineOvershoot;
			extensionGap = dimStyle.extensionGap;
			extensionOvershoot = dimStyle.extensionOvershoot;
			shoulderLength = dimStyle.shoulderLength;
			this.showEquations = showEquations;
			textGap = dimStyle.textGap;
			dimTextFont = dimStyle.dimTextFont.copy();
			toleranceLowerValue = dimStyle.getToleranceLowerValue(false);
			toleranceUpperValue = dimStyle.getToleranceUpperValue(false);
			toleranceType = dimStyle.toleranceType;
			fitTolHoleDeviation = dimStyle.fitTolHoleDeviation;
			fitTolHoleGrade = dimStyle.fitTolHoleGrade;
			fitTolShaftDeviation = dimStyle.fitTolShaftDeviation;
			fitTolShaftGrade = dimStyle.fitTolShaftGrade;
			fitTolDisplay = dimStyle.fitTolDisplay;
			}


		/// <summary>
		/// Used by Clone. The object keeps the InitBlock defaults until initialize or direct field
		/// writes change them.
		/// </summary>
		public DimensionOptions() {
			InitBlock();
			}

		/// <summary>
		/// Turns an old numeric "Text Size" entry into a "Dimension Text Font" entry built on the
		/// default dimension font. The profile changes only when "stepFileVersion" is present, its
		/// major version is at most 6 and its minor version is below 100. For example, major 6 with
		/// minor 20 qualifies, while major 6 with minor 150 does not, and neither does major 7 with
		/// minor 0.
		/// </summary>
		public static void migrateToV7(Profile inputProfile) {

			try {

				string stringValue = (string) inputProfile.getValue("stepFileVersion");

				ProductVersion stepFileVersion = null;
				if (stringValue != null) {
					stepFileVersion =  new ProductVersion(stringValue);
					}

				if ((stepFileVersion != null) && (stepFileVersion.MajorVersion <= 6) && (stepFileVersion.MinorVersion < 100)) {
					object fontSize = inputProfile.getValue("Text Size");
					// Only a boxed double counts. A missing entry, or a value of any other type,
					// leaves the profile untouched.
					if (fontSize is double) {
						FontDescription fonteDescription = new FontDescription(DimensionConstants.DEFAULT_DIMENSION_TEXT_FONT);
						// The value is unboxed as double before narrowing to float, because a
						// boxed double cannot be unboxed straight to float.
						fonteDescription.Size = (float) (double) fontSize;
						fonteDescription.Units = 3;
						inputProfile.setValue("Dimension Text Font", fonteDescription);
						}

					}
				}
			catch (Exception e) {
				// Any failure in parsing the version or touching the profile is reported here and
				// swallowed, so the method returns normally.
				ApplicationContext.report(e);
				}
			}

		/// <summary>
		/// Adds each of the three chamfer keys only where it is absent. Values already in the
		/// profile are kept, and a second run changes nothing.
		/// </summary>
		public static void migrateToV15(Profile inputProfile) {
			if (inputProfile.getValue("Chamfer Dimension Annotation Placement Key") == null) {
				inputProfile.setValue("Chamfer Dimension Annotation Placement Key",
									  DimensionConstants.DEFAULT_CHAMFER_DIMENSION_ANNOTATION_PLACEMENT);
				}
			if (inputProfile.getValue("Chamfer Dimension Format Key") == null) {
				inputProfile.setValue("Chamfer Dimension Format Key",
									  DimensionConstants.DEFAULT_CHAMFER_DIMENSION_FORMAT);
				}
			 if (inputProfile.getValue("Chamfer Dimension Separator Key") == null) {
				inputProfile.setValue( "Chamfer Dimension Separator Key",
									  DimensionConstants.DEFAULT_CHAMFER_DIMENSION_SEPARATOR);
				}
			}



		/// <summary>
		/// Builds a fresh object through the default constructor and copies fields across. Numbers,
		/// flags and strings are assigned directly.
		/// </summary>
		public override object Clone() {
			DimensionOptions clone = new DimensionOptions();
			clone.annotationPlacement = annotationPlacement;
			clone.diametricDimensionOption = diametricDimensionOption;
			clone.dimLinePlacement = dimLinePlacement;
			clone.dimLineOvershoot = dimLineOvershoot;
			clone.extensionGap = extensionGap;
			clone.extensionOvershoot = extensionOvershoot;
			clone.shoulderLength = shoulderLength;
			clone.showEquations = showEquations;
			clone.textGap = textGap;
			// The font is deep-copied here, as are the arrow heads below. A change made to the
			// clone's font object does not show in the original.
			clone.dimTextFont = dimTextFont.copy();
			clone.toleranceLowerValue = toleranceLowerValue;
			clone.toleranceUpperValue = toleranceUpperValue;
			clone.toleranceType = toleranceType;
			clone.fitTolHoleDeviation = fitTolHoleDeviation;
			clone.fitTolHoleGrade = fitTolHoleGrade;
			clone.fitTolShaftDeviation = fitTolShaftDeviation;
			clone.fitTolShaftGrade = fitTolShaftGrade;
			clone.fitTolDisplay = fitTolDisplay;
			clone.firstArrowHead = (ArrowHead) firstArrowHead.Clone();
			clone.secondArrowHead = (ArrowHead) secondArrowHead.Clone();
			clone.suppressFirstDimensionLine = suppressFirstDimensionLine;
			clone.suppressFirstExtensionLine = suppressFirstExtensionLine;
			clone.suppressSecondDimensionLine = suppressSecondDimensionLine;
			clone.suppressSecondExtensionLine = suppressSecondExtensionLine;
			return clone;
			}

		/// <summary>
		/// Two options are equal when every compared field matches. Doubles go through
		/// equalsDoubleValues, and the font and arrow heads use their own Equals. Any argument that
		/// is not a DimensionOptions, null included, gives false.
		/// </summary>
		public override bool Equals(Object that) {
			if (!(that is DimensionOptions)) {
				return false;
				}
			DimensionOptions thatOptions = (DimensionOptions) that;
			return 	(thatOptions.annotationPlacement == annotationPlacement) &&
					(thatOptions.diametricDimensionOption == diametricDimensionOption) &&
					(thatOptions.dimLinePlacement == dimLinePlacement) &&
					equalsDoubleValues(thatOptions.dimLineOvershoot, dimLineOvershoot) &&
					equalsDoubleValues(thatOptions.extensionGap, extensionGap) &&
					equalsDoubleValues(thatOptions.extensionOvershoot, extensionOvershoot) &&
					equalsDoubleValues(thatOptions.shoulderLength, shoulderLength) &&
					thatOptions.showEquations == showEquations &&
					equalsDoubleValues(thatOptions.textGap, textGap) &&
					thatOptions.dimTextFont.Equals(dimTextFont) &&
					equalsDoubleValues(thatOptions.toleranceLowerValue, toleranceLowerValue) &&
					equalsDoubleValues(thatOptions.toleranceUpperValue, toleranceUpperValue) &&
					thatOptions.toleranceType == toleranceType &&
					thatOptions.firstArrowHead.Equals(firstArrowHead) &&
					thatOptions.secondArrowHead.Equals(secondArrowHead) &&
					thatOptions.suppressFirstDimensionLine == suppressFirstDimensionLine &&
					thatOptions.suppressFirstExtensionLine == suppressFirstExtensionLine &&
					thatOptions.suppressSecondDimensionLine == suppressSecondDimensionLine &&
					thatOptions.suppressSecondExtensionLine ==suppressSecondExtensionLine &&
					thatOptions.fitTolHoleDeviation == fitTolHoleDeviation &&
					thatOptions.fitTolHoleGrade == fitTolHoleGrade &&
					thatOptions.fitTolShaftDeviation == fitTolShaftDeviation &&
					thatOptions.fitTolShaftGrade == fitTolShaftGrade &&
					thatOptions.fitTolDisplay == fitTolDisplay;
			}



		/// <summary>
		/// Compares only the two arrow heads. It returns true even when every other field differs.
		/// </summary>
		public bool equalArrowSizeControl(DimensionOptions that) {
			return firstArrowHead.Equals(that.firstArrowHead) && secondArrowHead.Equals(that.secondArrowHead);
			}

		/// <summary>
		/// Checks just the five gap, overshoot and shoulder distances with equalsDoubleValues.
		/// Placement, arrows and tolerances are ignored.
		/// </summary>
		public bool equalSpacingControl(DimensionOptions that) {
			return 	equalsDoubleValues(dimLineOvershoot, that.dimLineOvershoot) &&
					equalsDoubleValues(extensionGap, that.extensionGap) &&
					equalsDoubleValues(extensionOvershoot, that.extensionOvershoot) &&
					equalsDoubleValues(shoulderLength, that.shoulderLength) &&
					equalsDoubleValues(textGap, that.textGap);
			}


		/// <summary>
		/// True when both the dimension-line and annotation placement codes match.
		/// diametricDimensionOption is not part of this check.
		/// </summary>
		public bool equalPlacementControl(DimensionOptions that) {
			return	dimLinePlacement == that.dimLinePlacement &&
					annotationPlacement == that.annotationPlacement;
			}


		/// <summary>
		/// Reads every setting from the profile, passing a DimensionConstants default, or 0, false
		/// or an empty string, as the fallback for each key. The arrow heads are changed in place
		/// rather than replaced, so this object keeps its own instances. The key strings must match
		/// those stored in the profile character for character.
		/// </summary>
		public override void initialize(Profile properties) {

			// both arrow heads get the same style, length and width
			double arrowLength =
				getWorkspacePropertyDoubleValue(properties, "Arrow Length", DimensionConstants.DEFAULT_ARROW_LENGTH);

			// A fallback style of 0 matches the style that InitBlock gives new arrow heads.
			int arrowStyle = getWorkspacePropertyIntValue(properties, "Arrow Style", 0);

			double arrowWidth = getWorkspacePropertyDoubleValue(properties, "Arrow Width", DimensionConstants.DEFAULT_ARROW_WIDTH);

			firstArrowHead.ArrowStyle = arrowStyle;
			firstArrowHead.Length = arrowLength;
			firstArrowHead.Width = arrowWidth;

			secondArrowHead.ArrowStyle = arrowStyle;
			secondArrowHead.Length = arrowLength;
			secondArrowHead.Width = arrowWidth;

			// placement
			annotationPlacement = getWorkspacePropertyIntValue(properties, "Dimension Annotation Placement",
				DimensionConstants.DEFAULT_DIMENSION_ANNOTATION_PLACEMENT);
			diametricDimensionOption = getWorkspacePropertyIntValue(properties, "Diametric Dimension Option",
				DimensionConstants.DEFAULT_DIAMETRIC_DIMENSION);
			dimLinePlacement = getWorkspacePropertyIntValue(properties,
				"Dimension Line Placement", DimensionConstants.DEFAULT_DIMENSION_LINE_PLACEMENT);

			// spacing
			dimLineOvershoot = getWorkspacePropertyDoubleValue(properties,
				 "Dimension Line Overshoot", DimensionConstants.DEFAULT_DIMENSION_LINE_OVERSHOOT);
			extensionGap = getWorkspacePropertyDoubleValue(properties,
				"Extention Gap", DimensionConstants.DEFAULT_EXTENSION_GAP);
			extensionOvershoot = getWorkspacePropertyDoubleValue(properties,
				"Extention Overshoot", DimensionConstants.DEFAULT_EXTENSION_OVERSHOOT);
			shoulderLength = getWorkspacePropertyDoubleValue(properties,
				"Shoulder Length", DimensionConstants.DEFAULT_SHOULDER_LENGTH);
			showEquations = getWorkspacePropertyBooleanValue(properties, "Show Equations", false);
			textGap = getWorkspacePropertyDoubleValue( properties,
				"Text Gap", DimensionConstants.DEFAULT_TEXT_GAP);
			// This key may have been written by migrateToV7 from an older text size.
			dimTextFont = getWorkspacePropertyFontDescriptionValue(properties, "Dimension Text Font",
				DimensionConstants.DEFAULT_DIMENSION_TEXT_FONT);

			// tolerances
			toleranceLowerValue = getWorkspacePropertyDoubleValue(properties, "Tolerance Lower Value", 0.0);
			toleranceUpperValue = getWorkspacePropertyDoubleValue(properties, "Tolerance Upper Value", 0.0);
			toleranceType = getWorkspacePropertyIntValue(properties, "Tolerance Type", 0);
			fitTolHoleDeviation = getWorkspacePropertyStringValue(properties, "Fit Tolerance Hole Deviation Value", "");
			fitTolHoleGrade = getWorkspacePropertyStringValue(properties, "Fit Tolerance Hole Grade Value", "");
			fitTolShaftDeviation = getWorkspacePropertyStringValue(properties, "Fit Tolerance Shaft Deviation Value", "");
			fitTolShaftGrade = getWorkspacePropertyStringValue(properties, "Fit Tolerance Shaft Grade Value", "");
			fitTolDisplay = getWorkspacePropertyIntValue(properties, "Fit Tolerance Display", 0);
			}


		/// <summary>
		/// Gives every field that the constructors rely on a defined starting value:
		/// DimensionConstants defaults, zero tolerances and empty fit strings. Both arrow heads are
		/// built as separate new instances.
		/// </summary>
		private void InitBlock() {
			this.annotationPlacement = DimensionConstants.DEFAULT_DIMENSION_ANNOTATION_PLACEMENT;
			this.diametricDimensionOption = DimensionConstants.DEFAULT_DIAMETRIC_DIMENSION;
			this.dimLinePlacement = DimensionConstants.DEFAULT_DIMENSION_LINE_PLACEMENT;
			this.dimLineOvershoot = DimensionConstants.DEFAULT_DIMENSION_LINE_OVERSHOOT;
			this.extensionGap = DimensionConstants.DEFAULT_EXTENSION_GAP;
			this.extensionOvershoot = DimensionConstants.DEFAULT_EXTENSION_OVERSHOOT;
			this.shoulderLength = DimensionConstants.DEFAULT_SHOULDER_LENGTH;
			this.textGap = DimensionConstants.DEFAULT_TEXT_GAP;
			this.toleranceLowerValue = 0;
			this.toleranceType = 0;
			this.toleranceUpperValue = 0;
			this.fitTolHoleDeviation = "";
			this.fitTolHoleGrade = "";
			this.fitTolShaftDeviation = "";
			this.fitTolShaftGrade = "";
			this.fitTolDisplay = 0;
			this.dimTextFont = DimensionConstants.DEFAULT_DIMENSION_TEXT_FONT;
			this.firstArrowHead = new ArrowHead(DimensionConstants.DEFAULT_ARROW_LENGTH, DimensionConstants.DEFAULT_ARROW_WIDTH, 0);
			this.secondArrowHead = new ArrowHead(DimensionConstants.DEFAULT_ARROW_LENGTH, DimensionConstants.DEFAULT_ARROW_WIDTH, 0);
		}

		public override int GetHashCode() {
			return base.GetHashCode();
			}

	}
}
