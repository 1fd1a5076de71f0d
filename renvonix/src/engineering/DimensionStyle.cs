/*
 * Holds one complete set of dimension drawing options and moves it between a Profile and this
 * object. The options cover arrow heads, line spacing, text placement, symbols, primary and dual
 * unit formats, tolerances, chamfer settings and foreshortened settings. initialize reads the
 * unprefixed profile keys, PrototypeDefaults writes their starting values, and
 * setPrefixedProperties writes them back under a caller-chosen prefix, optionally only where a bit
 * mask selects them. One bit numbering (1 to 45, 58, 59 and 61 to 73) links three methods:
 * setDifferentDimPropBits records which properties differ from another style,
 * newDimStyleFromModifications copies just those from a target, and isEqualTo skips them.
 * setPrefixedUnitOptionsProperties turns the unit fields into MeasurementFactory formats and
 * rescales the distance increment when the length unit changes.
 */
using System;
using System.Collections;
using com.renvonix.geometry;
using com.renvonix.utils;
using com.objectspace.jgl;
namespace com.renvonix.engineering
{

	/// <summary>
	/// Inherits the getWorkspaceProperty...Value readers and equalsDoubleValues from
	/// OptionsStructure. Copies of a style are made with the three-argument constructor or with
	/// setEqualTo, both of which copy field by field.
	/// </summary>
	public class DimensionStyle:OptionsStructure, ICloneable
	{
		//Dimension Style Constants
		public static int DUMP_ARROW_HEADS = 1;
		public static int DUMP_CIRCLE_DIM_OPTION = 2;
		public static int DUMP_LINE_SPACING = 4;
		public static int DUMP_TEXT_FONT_AND_PLACEMENT = 8;
		public static int DUMP_SYMBOLS = 16;
		public static int DUMP_PRIMARY_UNITS = 32;
		public static int DUMP_TOLERANCE_FORMAT = 64;
		public static int DUMP_DUAL_UNITS = 128;
		public static int DUMP_FORESHORTENED_OPTIONS = 256;
		/// <summary>
		/// Each DUMP_ flag is a distinct power of two, so DUMP_ALL is 1+2+4+8+16+32+64+128+256 =
		/// 511 and makes debugDump print every section. Callers combine flags with |; for example
		/// DUMP_LINE_SPACING | DUMP_PRIMARY_UNITS is 4 + 32 = 36 and prints only those two
		/// sections.
		/// </summary>
		public static int DUMP_ALL = DUMP_ARROW_HEADS | DUMP_CIRCLE_DIM_OPTION | DUMP_LINE_SPACING | DUMP_TEXT_FONT_AND_PLACEMENT | DUMP_SYMBOLS | DUMP_PRIMARY_UNITS | DUMP_TOLERANCE_FORMAT | DUMP_DUAL_UNITS | DUMP_FORESHORTENED_OPTIONS;

		// diametricDimensionOption: LOCAL_STYLE lets each circular dimension keep its own option.
		public const int LOCAL_STYLE = 0;
		/// <summary>
		/// RADIAL_LEADER, DIAMATRIC_LINEAR and DIAMATRIC_DEFAULT are the values 1 to 3 of
		/// diametricDimensionOption. The field is stored, copied and compared as a plain int, so
		/// nothing in this class holds it to these four values.
		/// </summary>
		public const int RADIAL_LEADER = 1;
		public const int DIAMATRIC_LINEAR = 2;
		public const int DIAMATRIC_DEFAULT = 3;

		// dimLinePlacement of circular dimensions
		public const int DIM_LINE_PLACE_STANDARD = 0;
		/// <summary>
		/// Codes for dimLinePlacement. This class never checks the field against them; it is
		/// written under 'Dimension Line Placement', copied and compared as a raw int.
		/// </summary>
		public const int DIM_LINE_PLACE_HORIZONTAL = 1;
		public const int DIM_LINE_PLACE_DIAGONAL = 2;

		// annotationPlacement
		public static class ANNOTATION_PLACEMENT
		{
			/// <summary>
			/// Nested in a static class so callers write ANNOTATION_PLACEMENT.PARALLEL and so on.
			/// annotationPlacement keeps the chosen code as a raw int under the key 'Dimension
			/// Annotation Placement'.
			/// </summary>
			public const int PARALLEL = 0;
			public const int HORIZONTAL = 1;
			public const int PARALLEL_ABOVE = 2;
			public const int ABOVE_HORIZONTAL = 3;
			public const int ABOVE_AND_BELOW_HORIZONTAL = 4;
		}

		// chamferDimensionAnnotationPlacement
		public const int ANNOTATION_CENTERED = 0;
		/// <summary>
		/// Codes for chamferDimensionAnnotationPlacement. That field is stored, copied and compared
		/// but not interpreted here, unlike chamferDimensionFormat and chamferDimensionSeparator,
		/// which the getChamferDimension... methods turn into strings and measurement IDs.
		/// </summary>
		public const int ANNOTATION_OUTSIDE = 1;
		public const int ANNOTATION_NONE_OUTSIDE_WITH_TAPER = 2;

		// chamferDimensionFormat 3: "C" leading string, bracketed angle then length
		public const int ChamferDimensionFormat_LBrackAngle_LengthRBrack = 3;

		// toleranceType
		public const int NONE = 0;
		/// <summary>
		/// Codes 0 to 9 for toleranceType. The class only stores, copies and compares the type. The
		/// upper and lower values are kept separately for lengths and angles whatever the type is.
		/// </summary>
		public const int BASIC = 1;
		public const int SYMMETRIC = 2;
		public const int SPLIT_UPPER_LOWER = 3;
		public const int SPLIT_LIMIT = 4;
		public const int ALWAYS_PLUS_PLUS = 5;
		public const int ALWAYS_MINUS_MINUS = 6;
		public const int MAXIMUM = 7;
		public const int MINIMUM = 8;
		public const int FIT = 9;

		/// <summary>
		/// Alias holder: ADDITIVE_BOTH_SIDES is defined as BASIC, so it equals 1 and either name
		/// puts the same value into toleranceType.
		/// </summary>
		public static class TOLERANCE_TYPE
		{
			/// <summary>Basic tolerance: the boxed value, framed on both sides.</summary>
			public const int ADDITIVE_BOTH_SIDES = BASIC;
		}

		// dualDimPosition
		public const int BELOW_THE_PRIMARY_DIM = 0;
		/// <summary>
		/// Codes for dualDimPosition. PrototypeDefaults writes 1 for 'Dual Placement' and
		/// initialize falls back to 1, which is RIGHT_TO_THE_PRIMARY_DIM.
		/// </summary>
		public const int RIGHT_TO_THE_PRIMARY_DIM = 1;
		public const int ABOVE_THE_PRIMARY_DIM = 2;
		
		/// <summary> 
		/// Writes the default dimension style values into the given profile
		/// </summary>
		public static Profile PrototypeDefaults
		{
			// Set-only: assigning a Profile writes each default key into it without a prefix,
			// which is the key set initialize reads. Keys must match initialize and
			// setPrefixedProperties character for character, including 'Extention Gap' and 'Dual
			// Angle Untis', or the value is not found on read. The foreshortened, intersection gap
			// and chained ordinate keys are not written here, so initialize takes their
			// DimensionConstants fallbacks.
			set
			{
				// Dimension Style
				value.setValue("Default Dimension Style Name", DimensionConstants.DEFAULT_DEFAULT_DIMENSION_STYLE_NAME);
				value.setValue("Default Dimension Style Id", 0);
				value.setValue("Arrow Length", DimensionConstants.DEFAULT_ARROW_LENGTH);
				// Arrow style 0 is the same style the constructor gives both ArrowHead objects, so
				// a default profile and a fresh style agree.
				value.setValue("Arrow Style", 0);
				value.setValue("Arrow Width", DimensionConstants.DEFAULT_ARROW_WIDTH);
				// The second arrow starts with the first arrow's default length and width.
				// initialize likewise uses the first arrow's values as the fallback for each
				// missing second-arrow key.
				value.setValue("Arrow Second Length", DimensionConstants.DEFAULT_ARROW_LENGTH);
				value.setValue("Arrow Second Style", 0);
				value.setValue("Arrow Second Width", DimensionConstants.DEFAULT_ARROW_WIDTH);
				value.setValue("Dimension Line Placement", DimensionConstants.DEFAULT_DIMENSION_LINE_PLACEMENT);
				value.setValue("Diametric Dimension Option", DimensionConstants.DEFAULT_DIAMETRIC_DIMENSION);
				value.setValue("Dimension Line Overshoot", DimensionConstants.DEFAULT_DIMENSION_LINE_OVERSHOOT);
				value.setValue("Extention Gap", DimensionConstants.DEFAULT_EXTENSION_GAP);
				value.setValue("Extention Overshoot", DimensionConstants.DEFAULT_EXTENSION_OVERSHOOT);
				value.setValue("Shoulder Length", DimensionConstants.DEFAULT_SHOULDER_LENGTH);
				value.setValue("Text Gap", DimensionConstants.DEFAULT_TEXT_GAP);
				value.setValue("Dimension Text Font", DimensionConstants.DEFAULT_DIMENSION_TEXT_FONT);
				value.setValue("Dimension Annotation Placement", DimensionConstants.DEFAULT_DIMENSION_ANNOTATION_PLACEMENT);
				value.setValue("Show Negative Ordinate Values", DimensionConstants.DEFAULT_SHOW_NEGATIVE_ORDINATE_VALUES);
				value.setValue("Diameter Symbol", UnitOptions.DEFAULT_DIAMETER_SYMBOL);
				value.setValue("Radius Symbol", UnitOptions.DEFAULT_RADIUS_SYMBOL);
				value.setValue("THRU Symbol", UnitOptions.DEFAULT_THRU_SYMBOL);
				value.setValue("MIN Symbol", UnitOptions.DEFAULT_MIN_SYMBOL);
				value.setValue("MAX Symbol", UnitOptions.DEFAULT_MAX_SYMBOL);
				value.setValue("Distance Units", UnitOptions.RENVONIX_STARTUP_DISPLAY_UNITS);
				// Distance precision 3 and angle precision 2 are the same numbers initialize uses
				// when these keys are missing, so a profile built here and an empty one read the
				// same precisions.
				value.setValue("Distance Precision", 3);
				value.setValue("Segment Format", 0);
				value.setValue("Angle Units", 0);
				value.setValue("Angle Precision", 2);
				value.setValue("Show Leading Zero", UnitOptions.DEFAULT_SHOW_LEADING_ZERO);
				// Trailing zero settings are stored as booleans: true when the UnitOptions status
				// code is 1 and false for any other code. setPrefixedUnitOptionsProperties turns
				// them back into status 1 for true and 2 for false.
				value.setValue("Trailing Zeros Status", UnitOptions.DEFAULT_TRAILING_ZEROS_STATUS == 1);
				value.setValue("Show Dimension Units", false); // no companion UnitOption but should be!
				value.setValue("Dimension Show Parenthesis", false); // no companion UnitOption but should be!
				// Tolerance values start at 0.0 and the type at 0 (NONE), the same values the
				// constructor assigns and initialize uses as fallbacks.
				value.setValue("Tolerance Lower Value", 0.0);
				value.setValue("Tolerance Lower Angle Value", 0.0);
				value.setValue("Tolerance Type", 0);
				value.setValue("Tolerance Upper Value", 0.0);
				value.setValue("Tolerance Upper Angle Value", 0.0);
				value.setValue("Tolerance Font", DimensionConstants.DEFAULT_DIMENSION_TEXT_FONT);
				value.setValue("Tolerance Hide Sign on Zero Values", false);
				// Empty fit tolerance strings and display 0 match the constructor's values, so a
				// style read from these defaults and a new style compare equal on bits 66 to 70.
				value.setValue("Fit Tolerance Hole Deviation Value", "");
				value.setValue("Fit Tolerance Hole Grade Value", "");
				value.setValue("Fit Tolerance Shaft Deviation Value", "");
				value.setValue("Fit Tolerance Shaft Grade Value", "");
				value.setValue("Fit Tolerance Display", 0);
				value.setValue("Show Dual Dimensions", false);
				value.setValue("Dual Placement", 1); // no companion UnitOption but should be!
				// The dual length and angle units come from their own UnitOptions startup values
				// and do not follow the primary units.
				value.setValue("Dual Distance Units", UnitOptions.RENVONIX_STARTUP_DUAL_DISPLAY_UNITS);
				value.setValue("Dual Distance Precision", 3);
				value.setValue("Dual Segment Format", 0);
				value.setValue("Dual Angle Untis", UnitOptions.RENVONIX_STARTUP_DUAL_ANGLE_UNITS);
				value.setValue("Dual Angle Precision", 2);
				value.setValue("Dual Show Leading Zero", UnitOptions.DEFAULT_SHOW_DUAL_LEADING_ZERO);
				value.setValue("Dual Trailing Zeros Status", UnitOptions.DEFAULT_DUAL_TRAILING_ZEROS_STATUS == 1);
				// The circular center line flags are written as the literals true and false, the
				// same fallbacks initialize passes for these two keys.
				value.setValue("Enable Circular Center Line Dimension", true);
				value.setValue("Show Circular Center Line Dimension As Diametric", false);
				value.setValue("Chamfer Dimension Format Key", DimensionConstants.DEFAULT_CHAMFER_DIMENSION_FORMAT);
				value.setValue("Chamfer Dimension Separator Key", DimensionConstants.DEFAULT_CHAMFER_DIMENSION_SEPARATOR);
				value.setValue("Chamfer Dimension Annotation Placement Key", DimensionConstants.DEFAULT_CHAMFER_DIMENSION_ANNOTATION_PLACEMENT);
			}
		}
		
		///<summary>Returns ID </summary>
		///<returns> id int identifier 
		///</returns>
		///<summary>Sets identifier </summary>
		///<param name="id"> int identifier
		///</param>
		public virtual System.Nullable<int> Id
		{
			// Nullable: newDimStyleFromModifications builds its styles with a null id, while
			// initialize always stores a value and uses 0 when the key is missing.
			get
			{
				return id;
			}
			
			set
			{
				id = value;
			}
			
		}
		///<summary>Returns name </summary>
		///<returns> string name
		///</returns>
		///<summary>Sets name </summary>
		///<param name="name"> string name
		///</param>
		public virtual string Name
		{
			// setPrefixedProperties writes this under 'Default Dimension Style Name' whatever bit
			// mask it gets.
			get
			{
				return name;
			}
			
			set
			{
				name = value;
			}
			
		}
		
		/// <summary>
		/// Set only by the constructor, initialize and the property setters. setEqualTo never
		/// touches them, so a style filled from another keeps its own id and name.
		/// </summary>
		private System.Nullable<int> id;
		private string name;
		
		////////////////////////////////////////////////////////
		//Arrow Heads and LinePosition attributes
		public ArrowHead firstArrowHead;
		/// <summary>
		/// setEqualTo and newDimStyleFromModifications replace these with new ArrowHead objects,
		/// but initialize changes the existing objects in place. Code that holds a reference to a
		/// head therefore sees initialize's changes but not a later copy's.
		/// </summary>
		public ArrowHead secondArrowHead;
		public int dimLinePlacement; // 0:,Horiz, 1:VERT, 2:Normal(not used), 3:Chain, 4:Parallel(not used), 5:Inline, 6:Centered
		
		///////////////////////////////////////////////////////
		// Circular Dimension Options
		public int diametricDimensionOption;// 0:NORMAL, 1:RADIUS, 2:DIAMETRIC
		
		/////////////////////////////////////////////////////////
		// Foreshortened Options attributes
		public ForeshortenedStyle radialForeshortenedStyle; 
		/// <summary>
		/// Both styles are stored in the profile as int and cast back on read. debugDump prints
		/// DoubleArrow as 'Double Arrow' and any other value as 'Jogged'.
		/// </summary>
		public ForeshortenedStyle linearForeshortenedStyle; 
		public bool radialForeshortenedIncludeCenterMark;
		/// <summary>
		/// Compared through AngleUV.equals with a tolerance of 1e-10 in setDifferentDimPropBits and
		/// isEqualTo, unlike the double fields, which are compared exactly.
		/// </summary>
		public AngleUV radialForeshortenedJogAngle ;
		

		////////////////////////////////////////////////////////
		// Dimension Line Spacing Control attributes
		public double intersectionGapWidth;
		/// <summary>
		/// Its profile key is 'Chained Ordinate' and its bit is 73; showNegativeOrdinateValues uses
		/// bit 72.
		/// </summary>
		public bool chainedOrdiante;
		public bool showNegativeOrdinateValues;
		public bool enableCircularCenterlineDimension;
		public bool showCircularCenterlineDimAsDiametric;
		// Format / Positioning options for Chamfer Dimensions - SAM 1136
		public int chamferDimensionFormat;
		/// <summary>
		/// chamferDimensionFormat picks the leading string and the measurement ID order in
		/// getChamferDimensionLeadingString and getChamferDimensionMeasurementIDs.
		/// chamferDimensionSeparator picks the text from getChamferDimensionSeparatorString. The
		/// bits are 44, 45 and 43 for placement.
		/// </summary>
		public int chamferDimensionSeparator;
		public int chamferDimensionAnnotationPlacement;
		
		////////////////////////////////////////////////////////
		// Dimension Line Spacing Control attributes
		public double dimLineOvershoot;
		/// <summary>
		/// These five spacing values are the only fields equalSpacingControl compares;
		/// intersectionGapWidth is not part of that check.
		/// </summary>
		public double extensionGap;
		public double extensionOvershoot;
		public double shoulderLength;
		public double textGap;
		
		///////////////////////////////////////////////////////
		// Text Font and Placement attributes
		public int annotationPlacement; //  2: Above, 1: Inline, 0:centered, 3:Horiz, 4:Vert, 7: Inline Above
		/// <summary>
		/// setEqualTo and newDimStyleFromModifications give the copy its own FontDescription built
		/// from the source's font. Comparisons use FontDescription.Equals, and debugDump prints
		/// only FontName.
		/// </summary>
		public FontDescription dimTextFont;
		
		///////////////////////////////////////////////////////
		// Symbol attributes
		public string diameterSymbol;
		/// <summary>
		/// The symbol strings are compared with String.CompareOrdinal, so any character or case
		/// difference counts and two null symbols compare as equal.
		/// </summary>
		public string radiusSymbol;
		public string thruSymbol;
		public string minSymbol;
		public string maxSymbol;
		
		///////////////////////////////////////////////////////
		// Primary Dimension Units attributes
		public int lengthPrecision;
		/// <summary>
		/// Private: written through setLengthUnits or directly by initialize. It is read either as
		/// stored through getExternalLengthUnits or mapped through DistanceDelimiterSet by
		/// getInternalLengthUnits.
		/// </summary>
		private int lengthUnit;
		public int lengthFormat;          // 0:Decimal, 1:Scientific, 2:Engineering, 3:Architectural
		
		public int anglePrecision;
		/// <summary>
		/// Private like lengthUnit: written through setAngleUnits or initialize, read as stored by
		/// getExternalAngleUnits or mapped by AngleDelimiterSet in getInternalAngleUnits.
		/// </summary>
		private int angleUnit;
		
		public bool showPrimaryLeadingZero;
		/// <summary>
		/// Kept as a bool here, but MeasurementFactory receives it as status 1 when true and 2 when
		/// false, for both the distance and the angle format.
		/// </summary>
		public bool showPrimaryDimTrailingZeros;
		public bool showParenthesis;
		public bool showDimensionUnits; // this needs to be defaulted ON
		
		///////////////////////////////////////////////////////
		// Tolerance Format attributes
		public int toleranceType; // 0:None, 1:Basic, 2:Symmetrical, 3:Tolerances, 4:Limits
		/// <summary>
		/// The four tolerance values are private and reached through the get/setTolerance...Value
		/// methods, whose bool picks the angle value or the length value.
		/// </summary>
		private double toleranceLowerValue;
		private double toleranceUpperValue;
		private double toleranceLowerAngleValue;
		private double toleranceUpperAngleValue;
		/// <summary>
		/// The fit tolerance strings are compared with != in setDifferentDimPropBits and with
		/// string Equals in isEqualTo. Both compare the text by value, not by reference.
		/// </summary>
		public string fitTolHoleDeviation;
		public string fitTolHoleGrade;
		public string fitTolShaftDeviation;
		public string fitTolShaftGrade;

		/// <summary>
		/// Uses bit 70, and bit 33 covers toleranceFont. The fit tolerance fields and the sign flag
		/// (bit 71) sit above the 0 to 45 range used by the older tolerance bits.
		/// </summary>
		public int fitTolDisplay; //0:None, 1:FitTol, 2:FitTolMetric
		public FontDescription toleranceFont;
		public bool bToleranceHideSignOnZeroValues;

		///////////////////////////////////////////////////////
		// Dual Dimension Units attributes
		public bool showDualDimensions;
		public int dualDimPosition; //0:Below, 1:Right
		/// <summary>
		/// The dual units are private as well. setLengthUnits and setAngleUnits write them when
		/// their dualValue argument is true, and the getters read them the same way.
		/// </summary>
		private int dualLengthUnit;
		public int dualLengthPrecision;
		public int dualLengthFormat;
		
		private int dualAngleUnit;
		public int dualAnglePrecision;
		
		public bool showDualLeadingZero;
		public bool showDualDimTrailingZeros;
		
		/// <summary>
		/// Passes DimStyleBitArray.ALL_DIMENSION_STYLE_BITS as the mask in place of a caller's own
		/// selection.
		/// </summary>
		public virtual void  setPrefixedProperties(Profile profile, System.String prefix)
		{
			setPrefixedProperties(profile, prefix, DimStyleBitArray.ALL_DIMENSION_STYLE_BITS);
		}
		//setPrefixedProperties(Profile)
		public virtual void  setPrefixedProperties(Profile profile, System.String prefix, BitArray modifiedDimPropBits)
		{
			// Name and id are written whatever the mask says. Each other key is written only when
			// its bit is true, so keys for false bits keep whatever the profile already held. Each
			// key is the prefix plus the name initialize reads, so only an empty prefix writes
			// keys initialize will pick up. The mask is indexed up to bit 73, so it needs at least
			// 74 entries or the BitArray indexer throws.
			profile.setValue(prefix + "Default Dimension Style Name", name);
			profile.setValue(prefix + "Default Dimension Style Id", id);

			// Arrow Heads
			if (modifiedDimPropBits[ 1])
				profile.setValue(prefix + "Arrow Length", firstArrowHead.Length);
			if (modifiedDimPropBits[ 3])
				profile.setValue(prefix + "Arrow Style", firstArrowHead.ArrowStyle);
			if (modifiedDimPropBits[ 2])
				profile.setValue(prefix + "Arrow Width", firstArrowHead.Width);
			// Bit 4 covers the whole second arrow head: style, length and width are written
			// together, while setDifferentDimPropBits sets this bit only when the second arrow's
			// style differs.
			if (modifiedDimPropBits[ 4])
			{
				profile.setValue(prefix + "Arrow Second Style", secondArrowHead.ArrowStyle);
				profile.setValue(prefix + "Arrow Second Length", secondArrowHead.Length);
				profile.setValue(prefix + "Arrow Second Width", secondArrowHead.Width);
			}
			if (modifiedDimPropBits[ 5])
				profile.setValue(prefix + "Dimension Line Placement", dimLinePlacement);

			// Foreshortened Options
			if (modifiedDimPropBits[61])
				profile.setValue(prefix + "Radial Foreshortened Style", (int) radialForeshortenedStyle);
			if (modifiedDimPropBits[62])
				profile.setValue(prefix + "Linear Foreshortened Style", (int) linearForeshortenedStyle);
			if (modifiedDimPropBits[63])
				profile.setValue(prefix + "Radial Foreshortened Include Center Mark", radialForeshortenedIncludeCenterMark);
			if (modifiedDimPropBits[64])
				profile.setValue(prefix + "Radial Foreshortened Jog Angle", radialForeshortenedJogAngle);
			if (modifiedDimPropBits[65])
				profile.setValue(prefix + "Intersection Gap Width", intersectionGapWidth);
			// Bits are not grouped by section: the ordinate bits are 72 and 73, the chamfer bits
			// 43 to 45 and the center line bits 58 and 59. Each key is written on its own, so the
			// order of these writes does not change the result.
			if (modifiedDimPropBits[73])
				profile.setValue(prefix + "Chained Ordinate", chainedOrdiante);
			if (modifiedDimPropBits[72])
				profile.setValue(prefix + "Show Negative Ordinate Values", showNegativeOrdinateValues);
			if (modifiedDimPropBits[ 6])
				profile.setValue(prefix + "Diametric Dimension Option", diametricDimensionOption);
			if (modifiedDimPropBits[58])
				profile.setValue(prefix + "Enable Circular Center Line Dimension", enableCircularCenterlineDimension);
			if (modifiedDimPropBits[59])
				profile.setValue(prefix + "Show Circular Center Line Dimension As Diametric", showCircularCenterlineDimAsDiametric);
			if (modifiedDimPropBits[44])
				profile.setValue(prefix + "Chamfer Dimension Format Key", chamferDimensionFormat);
			if (modifiedDimPropBits[45])
				profile.setValue(prefix + "Chamfer Dimension Separator Key", chamferDimensionSeparator);
			if (modifiedDimPropBits[43])
				profile.setValue(prefix + "Chamfer Dimension Annotation Placement Key", chamferDimensionAnnotationPlacement);


			// Dimension Line Spacing Control
			if (modifiedDimPropBits[ 7])
				profile.setValue(prefix + "Dimension Line Overshoot", dimLineOvershoot);
			if (modifiedDimPropBits[ 8])
				profile.setValue(prefix + "Extention Gap", extensionGap);
			if (modifiedDimPropBits[ 9])
				profile.setValue(prefix + "Extention Overshoot", extensionOvershoot);
			if (modifiedDimPropBits[10])
				profile.setValue(prefix + "Shoulder Length", shoulderLength);
			if (modifiedDimPropBits[11])
				profile.setValue(prefix + "Text Gap", textGap);

			// Text Font and Placement
			if (modifiedDimPropBits[13])
				profile.setValue(prefix + "Dimension Text Font", dimTextFont);
			if (modifiedDimPropBits[12])
				profile.setValue(prefix + "Dimension Annotation Placement", annotationPlacement);

			// Symbols
			if (modifiedDimPropBits[14])
				profile.setValue(prefix + "Diameter Symbol", diameterSymbol);
			if (modifiedDimPropBits[15])
				profile.setValue(prefix + "Radius Symbol", radiusSymbol);
			if (modifiedDimPropBits[16])
				profile.setValue(prefix + "THRU Symbol", thruSymbol);
			if (modifiedDimPropBits[17])
				profile.setValue(prefix + "MIN Symbol", minSymbol);
			if (modifiedDimPropBits[18])
				profile.setValue(prefix + "MAX Symbol", maxSymbol);


			// Primary Units
			if (modifiedDimPropBits[20])
				profile.setValue(prefix + "Distance Units", lengthUnit);
			if (modifiedDimPropBits[19])
				profile.setValue(prefix + "Distance Precision", lengthPrecision);
			if (modifiedDimPropBits[21])
				profile.setValue(prefix + "Segment Format", lengthFormat);

			// lengthUnit above and angleUnit here are stored as the external codes, not the
			// internal delimiter set indexes that getInternalLengthUnits and getInternalAngleUnits
			// derive.
			if (modifiedDimPropBits[23])
				profile.setValue(prefix + "Angle Units", angleUnit);
			if (modifiedDimPropBits[22])
				profile.setValue(prefix + "Angle Precision", anglePrecision);

			if (modifiedDimPropBits[24])
				profile.setValue(prefix + "Show Leading Zero", showPrimaryLeadingZero);
			// Written as a bool; the 1 or 2 status codes appear only when
			// setPrefixedUnitOptionsProperties builds the formats.
			if (modifiedDimPropBits[25])
				profile.setValue(prefix + "Trailing Zeros Status", showPrimaryDimTrailingZeros);

			// Display Primary Values
			if (modifiedDimPropBits[27])
				profile.setValue(prefix + "Show Dimension Units", showDimensionUnits);
			if (modifiedDimPropBits[26])
				profile.setValue(prefix + "Dimension Show Parenthesis", showParenthesis);


			// Tolerance
			if (modifiedDimPropBits[29])
				profile.setValue(prefix + "Tolerance Lower Value", toleranceLowerValue);
			if (modifiedDimPropBits[31])
				profile.setValue(prefix + "Tolerance Lower Angle Value", toleranceLowerAngleValue);
			if (modifiedDimPropBits[28])
				profile.setValue(prefix + "Tolerance Type", toleranceType);
			if (modifiedDimPropBits[30])
				profile.setValue(prefix + "Tolerance Upper Value", toleranceUpperValue);
			if (modifiedDimPropBits[32])
				profile.setValue(prefix + "Tolerance Upper Angle Value", toleranceUpperAngleValue);
			if (modifiedDimPropBits[33])
				profile.setValue(prefix + "Tolerance Font", toleranceFont);
			if (modifiedDimPropBits[71])
				profile.setValue(prefix + "Tolerance Hide Sign on Zero Values", bToleranceHideSignOnZeroValues);
			// Fit Tolerance
			if (modifiedDimPropBits[66])
				profile.setValue(prefix + "Fit Tolerance Hole Deviation Value", fitTolHoleDeviation);
			if (modifiedDimPropBits[67])
				profile.setValue(prefix + "Fit Tolerance Hole Grade Value", fitTolHoleGrade);
			if (modifiedDimPropBits[68])
				profile.setValue(prefix + "Fit Tolerance Shaft Deviation Value", fitTolShaftDeviation);
			if (modifiedDimPropBits[69])
				profile.setValue(prefix + "Fit Tolerance Shaft Grade Value", fitTolShaftGrade);
			if (modifiedDimPropBits[70])
				profile.setValue(prefix + "Fit Tolerance Display", fitTolDisplay);

			// Dual Dimensions
			if (modifiedDimPropBits[34])
				profile.setValue(prefix + "Show Dual Dimensions", showDualDimensions);
			if (modifiedDimPropBits[35])
				profile.setValue(prefix + "Dual Placement", dualDimPosition);

			if (modifiedDimPropBits[36])
				profile.setValue(prefix + "Dual Distance Units", dualLengthUnit);
			if (modifiedDimPropBits[37])
				profile.setValue(prefix + "Dual Distance Precision", dualLengthPrecision);
			if (modifiedDimPropBits[38])
				profile.setValue(prefix + "Dual Segment Format", dualLengthFormat);

			if (modifiedDimPropBits[39])
				profile.setValue(prefix + "Dual Angle Untis", dualAngleUnit);
			if (modifiedDimPropBits[40])
				profile.setValue(prefix + "Dual Angle Precision", dualAnglePrecision);

			if (modifiedDimPropBits[41])
				profile.setValue(prefix + "Dual Show Leading Zero", showDualLeadingZero);
			if (modifiedDimPropBits[42])
				profile.setValue(prefix + "Dual Trailing Zeros Status", showDualDimTrailingZeros);
		}
		
		////////////////////////////////////////////////////////////////////////	
		//STATIC: used to convert the distances in one DisplayUnits to another
		public static double convertDistanceIncrements(int oldDisplayUnitsIndex, int newDisplayUnitsIndex, double oldDistanceIncrement)
		{
			// Each unit index is turned into its unit string and then into the default delimiter
			// set's conversion factor. The result equals increment × newFactor / oldFactor. With
			// factors 1 for the old unit and 12 for the new one, scaleRatio is 1/12 and an
			// increment of 0.5 becomes 0.5 / (1/12) = 6. Equal indexes give a ratio of 1 and
			// return the increment unchanged.
			System.String oldDisplayUnitsString = UnitOptions.getUnitStringFromUnitInteger(oldDisplayUnitsIndex);
			System.String newDisplayUnitsString = UnitOptions.getUnitStringFromUnitInteger(newDisplayUnitsIndex);
			double oldDelimiterMultiplier = DistanceDelimiterSet.DEFAULT_SET.getConversionFactor(oldDisplayUnitsString);
			double newDelimiterMultiplier = DistanceDelimiterSet.DEFAULT_SET.getConversionFactor(newDisplayUnitsString);
			
			// Double arithmetic raises no exception here. A new factor of 0 makes the ratio
			// infinite and the result 0, and an old factor of 0 makes the ratio 0, so the division
			// gives infinity or NaN.
			double scaleRatio = oldDelimiterMultiplier / newDelimiterMultiplier;
			return oldDistanceIncrement / scaleRatio;
		}
		
		public virtual void  setPrefixedUnitOptionsProperties(Profile profile, System.String prefix, UnitOptions unitOptions)
		{
			// Read before setPrefixedProperties runs, because with an empty prefix that call
			// overwrites 'Distance Units' with this style's lengthUnit and the previous unit would
			// be lost. The key is read without the prefix whatever prefix is passed. The cast
			// unboxes, so a stored value that is not a boxed int throws InvalidCastException.
			int oldExternalLengthUnits = (int) (System.Object) profile.getValue("Distance Units");
			
			setPrefixedProperties(profile, prefix);
			// A new MeasurementFactory is built around each current UnitOptions factory and then
			// given this style's settings below. Its format is later stored in the profile.
			MeasurementFactory lengthFactory = new MeasurementFactory(unitOptions.CurrentDistanceFactory);
			MeasurementFactory angleFactory = new MeasurementFactory(unitOptions.CurrentAngleFactory);
			MeasurementFactory volumeFactory = new MeasurementFactory(unitOptions.CurrentVolumeFactory);
			MeasurementFactory dualFactory = new MeasurementFactory(unitOptions.CurrentDualDistanceFactory);

			// 'Default Units' is read without the prefix and resets the delimiters of the length,
			// volume and dual factories; the angle factory keeps its own delimiters.
			System.String defaultDelimiterSetName = (System.String) (System.Object) profile.getValue("Default Units");
			lengthFactory.resetDelimiters(defaultDelimiterSetName);
			// Trailing zeros are passed as status 1 when shown and 2 when suppressed. Volume is
			// given the same internal length unit, format, precision and zero flags as length, so
			// the volume and distance formats always change together.
			lengthFactory.setCurrentFormat(getInternalLengthUnits(false), lengthFormat, lengthPrecision, (showPrimaryDimTrailingZeros?1:2), showPrimaryLeadingZero);
			volumeFactory.resetDelimiters(defaultDelimiterSetName);
			volumeFactory.setCurrentFormat(getInternalLengthUnits(false), lengthFormat, lengthPrecision, (showPrimaryDimTrailingZeros?1:2), showPrimaryLeadingZero);
			dualFactory.resetDelimiters(defaultDelimiterSetName);
			// The dual factory gets getInternalLengthUnits(true) together with the dual format,
			// precision and zero flags, so dual settings never take values from the primary ones.
			dualFactory.setCurrentFormat(getInternalLengthUnits(true), dualLengthFormat, dualLengthPrecision, (showDualDimTrailingZeros?1:2), showDualLeadingZero);
			
			
			// The three-argument setCurrentFormat takes no trailing zero status, so the status is
			// set through the property first. The angle format index is fixed at 0, and the
			// primary trailing zero flag also governs angles.
			angleFactory.CurrentTrailingZerosStatus = (showPrimaryDimTrailingZeros?1:2);
			angleFactory.setCurrentFormat(getInternalAngleUnits(false)
											,0 
											,anglePrecision );
			
			double oldDistanceIncrement = unitOptions.DefaultDistanceIncrement;
			// The increment is rescaled from the unit the profile held before this call to the
			// style's external length unit. If the unit did not change, the increment is returned
			// as it was.
			double newDistanceIncrement = convertDistanceIncrements(oldExternalLengthUnits, getExternalLengthUnits(false), oldDistanceIncrement);
			
			// The four formats and the rescaled increment are written under the prefix on every
			// call, whatever bit mask setPrefixedProperties used.
			profile.setValue(prefix + "Volume Format", volumeFactory.newFormat() );
			profile.setValue(prefix + "Distance Format", lengthFactory.newFormat() );
			profile.setValue(prefix + "Angle Format", angleFactory.newFormat() );
			profile.setValue(prefix + "Dual Distance Format", dualFactory.newFormat() );
			
			profile.setValue(prefix + "Distance Increment V7", newDistanceIncrement);
		}
		
		/// <summary>
		/// Delegates with a null source, so setEqualTo returns at once and only the constructor's
		/// defaults and the given id and name apply.
		/// </summary>
		public DimensionStyle(System.Nullable<int> id, System.String name):this(id, name, (DimensionStyle) null)
		{
		}
		/// <summary>
		/// Some fields are not assigned below: the primary and dual unit, precision, format and
		/// zero fields, the parenthesis and units flags, dualDimPosition, the chamfer codes and the
		/// circular center line flags. They keep the C# defaults (0 or false) unless
		/// copyFromDimStyle is given or initialize runs later. id and name are set before
		/// setEqualTo, which leaves them untouched, so the copy keeps the identity passed in.
		/// </summary>
		public DimensionStyle(System.Nullable<int> id, System.String name, DimensionStyle copyFromDimStyle):base()
		{
			// Each arrow gets its own ArrowHead with the default length and width and style 0,
			// which initialize later changes in place.
			firstArrowHead = new ArrowHead(DimensionConstants.DEFAULT_ARROW_LENGTH, DimensionConstants.DEFAULT_ARROW_WIDTH, 0);
			secondArrowHead = new ArrowHead(DimensionConstants.DEFAULT_ARROW_LENGTH, DimensionConstants.DEFAULT_ARROW_WIDTH, 0);
			dimLinePlacement = DimensionConstants.DEFAULT_DIMENSION_LINE_PLACEMENT;
			diametricDimensionOption = DimensionConstants.DEFAULT_DIAMETRIC_DIMENSION;
			radialForeshortenedStyle = DimensionConstants.DEFAULT_RADIAL_FORESHORTENED_STYLE;
			linearForeshortenedStyle = DimensionConstants.DEFAULT_LINEAR_FORESHORTENED_STYLE;
			radialForeshortenedIncludeCenterMark = DimensionConstants.DEFAULT_RADIAL_FORESHORTENED_INCLUDE_CENTER_MARK;
			radialForeshortenedJogAngle = DimensionConstants.DEFAULT_RADIAL_FORESHORTENED_JOG_ANGLE;
			intersectionGapWidth = DimensionConstants.DEFAULT_INTERSECTION_GAP_WIDTH;
			chainedOrdiante = DimensionConstants.DEFAULT_CHAINED_ORDINATE;
			showNegativeOrdinateValues = DimensionConstants.DEFAULT_SHOW_NEGATIVE_ORDINATE_VALUES;
			dimLineOvershoot = DimensionConstants.DEFAULT_DIMENSION_LINE_OVERSHOOT;
			extensionGap = DimensionConstants.DEFAULT_EXTENSION_GAP;
			extensionOvershoot = DimensionConstants.DEFAULT_EXTENSION_OVERSHOOT;
			shoulderLength = DimensionConstants.DEFAULT_SHOULDER_LENGTH;
			textGap = DimensionConstants.DEFAULT_TEXT_GAP;
			annotationPlacement = DimensionConstants.DEFAULT_DIMENSION_ANNOTATION_PLACEMENT;
			dimTextFont = DimensionConstants.DEFAULT_DIMENSION_TEXT_FONT;
			diameterSymbol = UnitOptions.DEFAULT_DIAMETER_SYMBOL;
			radiusSymbol = UnitOptions.DEFAULT_RADIUS_SYMBOL;
			thruSymbol = UnitOptions.DEFAULT_THRU_SYMBOL;
			minSymbol = UnitOptions.DEFAULT_MIN_SYMBOL;
			maxSymbol = UnitOptions.DEFAULT_MAX_SYMBOL;
			toleranceType = 0; // None
			toleranceLowerValue = 0.0;
			toleranceUpperValue = 0.0;
			toleranceLowerAngleValue = 0.0;
			toleranceUpperAngleValue = 0.0;
			toleranceFont = DimensionConstants.DEFAULT_DIMENSION_TEXT_FONT;
			bToleranceHideSignOnZeroValues = false;
			fitTolHoleDeviation = "";
			fitTolHoleGrade = "";
			fitTolShaftDeviation = "";
			fitTolShaftGrade = "";
			fitTolDisplay = 0; // None

			this.id = id;
			this.name = name;
			setEqualTo(copyFromDimStyle);
		}
		/// <summary>
		/// A null source leaves this style unchanged. Otherwise each option field is copied except
		/// id and name. Arrow heads and dimTextFont are rebuilt as new objects, so later in-place
		/// changes to them in one style do not reach the other.
		/// </summary>
		public virtual void  setEqualTo(DimensionStyle targetDimStyle)
		{
			if (targetDimStyle == null) return ;

			// The source's arrow heads and dimTextFont are read member by member, so the source
			// must have them set.
			firstArrowHead = new ArrowHead(targetDimStyle.firstArrowHead.Length, targetDimStyle.firstArrowHead.Width, targetDimStyle.firstArrowHead.ArrowStyle);
			secondArrowHead = new ArrowHead(targetDimStyle.secondArrowHead.Length, targetDimStyle.secondArrowHead.Width, targetDimStyle.secondArrowHead.ArrowStyle);
			
			dimLinePlacement = targetDimStyle.dimLinePlacement;

			// Foreshortened Options
			radialForeshortenedStyle = targetDimStyle.radialForeshortenedStyle;
			linearForeshortenedStyle = targetDimStyle.linearForeshortenedStyle;
			radialForeshortenedIncludeCenterMark = targetDimStyle.radialForeshortenedIncludeCenterMark;
			radialForeshortenedJogAngle = targetDimStyle.radialForeshortenedJogAngle;
			
			// Dimension Line Spacing Control
			intersectionGapWidth = targetDimStyle.intersectionGapWidth;
			chainedOrdiante = targetDimStyle.chainedOrdiante;
			showNegativeOrdinateValues = targetDimStyle.showNegativeOrdinateValues;
			diametricDimensionOption = targetDimStyle.diametricDimensionOption;
			enableCircularCenterlineDimension = targetDimStyle.enableCircularCenterlineDimension;
			showCircularCenterlineDimAsDiametric = targetDimStyle.showCircularCenterlineDimAsDiametric;
			chamferDimensionFormat = targetDimStyle.chamferDimensionFormat;
				chamferDimensionSeparator = targetDimStyle.chamferDimensionSeparator;
				chamferDimensionAnnotationPlacement = targetDimStyle.chamferDimensionAnnotationPlacement;
				dimLineOvershoot = targetDimStyle.dimLineOvershoot;
			extensionGap = targetDimStyle.extensionGap;
			extensionOvershoot = targetDimStyle.extensionOvershoot;
			shoulderLength = targetDimStyle.shoulderLength;
			textGap = targetDimStyle.textGap;

			// Text Font and Placement
			annotationPlacement = targetDimStyle.annotationPlacement;
			dimTextFont = new FontDescription(targetDimStyle.dimTextFont);
			
			// Symbols
			diameterSymbol = targetDimStyle.diameterSymbol;
			radiusSymbol = targetDimStyle.radiusSymbol;
			thruSymbol = targetDimStyle.thruSymbol;
			minSymbol = targetDimStyle.minSymbol;
			maxSymbol = targetDimStyle.maxSymbol;

			// Primary Dimension Units
			lengthPrecision = targetDimStyle.lengthPrecision;
				lengthUnit = targetDimStyle.lengthUnit;
				lengthFormat = targetDimStyle.lengthFormat;
			
				anglePrecision = targetDimStyle.anglePrecision;

				angleUnit = targetDimStyle.angleUnit;

			showPrimaryLeadingZero = targetDimStyle.showPrimaryLeadingZero;
			showPrimaryDimTrailingZeros = targetDimStyle.showPrimaryDimTrailingZeros;
			showParenthesis = targetDimStyle.showParenthesis;
			showDimensionUnits = targetDimStyle.showDimensionUnits;

			// Tolerance Format
			toleranceLowerValue = targetDimStyle.toleranceLowerValue;
			toleranceLowerAngleValue = targetDimStyle.toleranceLowerAngleValue;
				toleranceType = targetDimStyle.toleranceType;
				toleranceUpperValue = targetDimStyle.toleranceUpperValue;
				toleranceUpperAngleValue = targetDimStyle.toleranceUpperAngleValue;

				fitTolHoleDeviation = targetDimStyle.fitTolHoleDeviation;
				fitTolHoleGrade = targetDimStyle.fitTolHoleGrade;
				fitTolShaftDeviation = targetDimStyle.fitTolShaftDeviation;
				fitTolShaftGrade = targetDimStyle.fitTolShaftGrade;
				fitTolDisplay = targetDimStyle.fitTolDisplay;
			toleranceFont = targetDimStyle.toleranceFont;
			bToleranceHideSignOnZeroValues = targetDimStyle.bToleranceHideSignOnZeroValues;

			// Dual Dimension Units
			showDualDimensions = targetDimStyle.showDualDimensions;
			dualDimPosition = targetDimStyle.dualDimPosition;
			
			dualLengthPrecision = targetDimStyle.dualLengthPrecision;
			dualLengthUnit = targetDimStyle.dualLengthUnit;
			dualLengthFormat = targetDimStyle.dualLengthFormat;
			dualAnglePrecision = targetDimStyle.dualAnglePrecision;
			dualAngleUnit = targetDimStyle.dualAngleUnit;

			showDualLeadingZero = targetDimStyle.showDualLeadingZero;
			showDualDimTrailingZeros = targetDimStyle.showDualDimTrailingZeros;
		}
		
		/// <summary> newDimStyleFromModifications Returns a new DimensionStyle object
		/// with modified attributes. 
		/// </summary>
		public virtual DimensionStyle newDimStyleFromModifications(DimensionStyle targetDimStyle, BitArray modifiedDimPropBits)
		{
			// Starts from a full copy of this style with a null id and the name 'local DimStyle'.
			// It then takes each property whose bit is true from targetDimStyle; neither this
			// style nor the target changes. The bits follow setDifferentDimPropBits, so
			// a.newDimStyleFromModifications(b, a.setDifferentDimPropBits(b)) takes b's value for
			// each property flagged as different.
			DimensionStyle modifiedDimStyle = new DimensionStyle(null, "local DimStyle");
			modifiedDimStyle.setEqualTo(this);
			
			// The arrow values are collected in locals because a new ArrowHead is built from
			// length, width and style together, taking each from the target only when its bit (1,
			// 2 or 3) is set.
			double firstArrowLength = modifiedDimStyle.firstArrowHead.Length;
			if (modifiedDimPropBits[ 1]) // firstArrowHeadLength
				firstArrowLength = targetDimStyle.firstArrowHead.Length;
			double firstArrowWidth = modifiedDimStyle.firstArrowHead.Width;
			if (modifiedDimPropBits[ 2]) // firstArrowHeadWidth
				firstArrowWidth = targetDimStyle.firstArrowHead.Width;
			int firstArrowStyle = modifiedDimStyle.firstArrowHead.ArrowStyle;
			if (modifiedDimPropBits[ 3]) // firstArrowHeadStyle
				firstArrowStyle = targetDimStyle.firstArrowHead.ArrowStyle;
			
			int secondArrowStyle = modifiedDimStyle.secondArrowHead.ArrowStyle;
			if (modifiedDimPropBits[ 4]) //  secondArrowHeadStyle
				secondArrowStyle = targetDimStyle.secondArrowHead.ArrowStyle;
			
			modifiedDimStyle.firstArrowHead = new ArrowHead(firstArrowLength, firstArrowWidth, firstArrowStyle);
			// The second head is rebuilt with the first head's resulting length and width and only
			// its own style, which bit 4 controls. The second head's earlier length and width are
			// therefore not kept.
			modifiedDimStyle.secondArrowHead = new ArrowHead(firstArrowLength, firstArrowWidth, secondArrowStyle);
			
			if (modifiedDimPropBits[ 5]) //  Dimension Line Placement
				modifiedDimStyle.dimLinePlacement = targetDimStyle.dimLinePlacement;
			
			// Circular Dimension Options
			if (modifiedDimPropBits[ 6]) // 6:diametricDimensionOption
				modifiedDimStyle.diametricDimensionOption = targetDimStyle.diametricDimensionOption;

			// Foreshortened Dimension ..
			if (modifiedDimPropBits[61]) //61: radialForeshortenedStyle
				modifiedDimStyle.radialForeshortenedStyle = targetDimStyle.radialForeshortenedStyle;
			if (modifiedDimPropBits[62]) //  62: linearForeshortenedStyle
				modifiedDimStyle.linearForeshortenedStyle = targetDimStyle.linearForeshortenedStyle;
			if (modifiedDimPropBits[63]) //  63: radialForeshortenedIncludeCenterMark
				modifiedDimStyle.radialForeshortenedIncludeCenterMark = targetDimStyle.radialForeshortenedIncludeCenterMark;
			if (modifiedDimPropBits[64]) //  64: radialForeshortenedJogAngle
				modifiedDimStyle.radialForeshortenedJogAngle = targetDimStyle.radialForeshortenedJogAngle;

			
			// Dimension Line Spacing Control
			if (modifiedDimPropBits[65]) //  65: intersectionGapWidth
				modifiedDimStyle.intersectionGapWidth = targetDimStyle.intersectionGapWidth;
			if (modifiedDimPropBits[73]) //  73: chainedOrdiante
				modifiedDimStyle.chainedOrdiante = targetDimStyle.chainedOrdiante;
			if (modifiedDimPropBits[72]) //  72: showNegativeOrdinateValues
				modifiedDimStyle.showNegativeOrdinateValues = targetDimStyle.showNegativeOrdinateValues;
			if (modifiedDimPropBits[58])
			{
				//  58: enableCircularCenterlineDimension
				modifiedDimStyle.enableCircularCenterlineDimension = targetDimStyle.enableCircularCenterlineDimension;
			}
			if (modifiedDimPropBits[59])
			{
				//  59: showCircularCenterlineDimAsDiametric
				modifiedDimStyle.showCircularCenterlineDimAsDiametric = targetDimStyle.showCircularCenterlineDimAsDiametric;
			}
			if (modifiedDimPropBits[44])
			{
				// 44: chamferDimensionFormat
				modifiedDimStyle.chamferDimensionFormat = targetDimStyle.chamferDimensionFormat;
			}
			if (modifiedDimPropBits[45])
			{
				// 45: chamferDimensionSeparator
				modifiedDimStyle.chamferDimensionSeparator = targetDimStyle.chamferDimensionSeparator;
			}
			if (modifiedDimPropBits[43])
			{
				// 43: chamferDimensionAnnotationPlacement
				modifiedDimStyle.chamferDimensionAnnotationPlacement = targetDimStyle.chamferDimensionAnnotationPlacement;
			}

			if (modifiedDimPropBits[ 7]) //  dimLineOvershoot
				modifiedDimStyle.dimLineOvershoot = targetDimStyle.dimLineOvershoot;
			if (modifiedDimPropBits[ 8]) //  extensionGap
				modifiedDimStyle.extensionGap = targetDimStyle.extensionGap;
			if (modifiedDimPropBits[ 9]) //  extensionOvershoot
				modifiedDimStyle.extensionOvershoot = targetDimStyle.extensionOvershoot;
			if (modifiedDimPropBits[10]) //  shoulderLength
				modifiedDimStyle.shoulderLength = targetDimStyle.shoulderLength;
			if (modifiedDimPropBits[11]) // textGap
				modifiedDimStyle.textGap = targetDimStyle.textGap;

			// Text Font and Placement
			if (modifiedDimPropBits[12]) // dimAnnotationPlacement
				modifiedDimStyle.annotationPlacement = targetDimStyle.annotationPlacement;
			// When bit 13 is set, a new FontDescription is built from the target's font so the
			// result does not share that font object.
			if (modifiedDimPropBits[13]) // dimTextFont
				modifiedDimStyle.dimTextFont = new FontDescription(targetDimStyle.dimTextFont);

			// Symbols
			if (modifiedDimPropBits[14]) // diameterSymbol 
				modifiedDimStyle.diameterSymbol = targetDimStyle.diameterSymbol;
			if (modifiedDimPropBits[15]) // radiusSymbol
				modifiedDimStyle.radiusSymbol = targetDimStyle.radiusSymbol;
			if (modifiedDimPropBits[16]) // thruSymbol
				modifiedDimStyle.thruSymbol = targetDimStyle.thruSymbol;
			if (modifiedDimPropBits[17]) // minSymbol
				modifiedDimStyle.minSymbol = targetDimStyle.minSymbol;
			if (modifiedDimPropBits[18]) // maxSymbol
				modifiedDimStyle.maxSymbol = targetDimStyle.maxSymbol;

			// Primary Dimension Units
			if (modifiedDimPropBits[19]) // lengthPrecision
				modifiedDimStyle.lengthPrecision = targetDimStyle.lengthPrecision;
			if (modifiedDimPropBits[20]) // lengthUnit
				modifiedDimStyle.lengthUnit = targetDimStyle.lengthUnit;
			if (modifiedDimPropBits[21]) // lengthFormat
				modifiedDimStyle.lengthFormat = targetDimStyle.lengthFormat;
			if (modifiedDimPropBits[22]) // anglePrecision
				modifiedDimStyle.anglePrecision = targetDimStyle.anglePrecision;
			if (modifiedDimPropBits[23]) // angleUnit
				modifiedDimStyle.angleUnit = targetDimStyle.angleUnit;
			if (modifiedDimPropBits[24]) // showPrimaryLeadingZero
				modifiedDimStyle.showPrimaryLeadingZero = targetDimStyle.showPrimaryLeadingZero;
			if (modifiedDimPropBits[25]) // showPrimaryDimTrailingZeros
				modifiedDimStyle.showPrimaryDimTrailingZeros = targetDimStyle.showPrimaryDimTrailingZeros;
			if (modifiedDimPropBits[26]) // showParenthesis
				modifiedDimStyle.showParenthesis = targetDimStyle.showParenthesis;
			if (modifiedDimPropBits[27]) // showDimensionUnits
				modifiedDimStyle.showDimensionUnits = targetDimStyle.showDimensionUnits;

			// Tolerance Format
			if (modifiedDimPropBits[29]) // toleranceLowerValue
				modifiedDimStyle.toleranceLowerValue = targetDimStyle.toleranceLowerValue;
			if (modifiedDimPropBits[31]) // toleranceLowerAngleValue
				modifiedDimStyle.toleranceLowerAngleValue = targetDimStyle.toleranceLowerAngleValue;
			if (modifiedDimPropBits[28]) // toleranceType
				modifiedDimStyle.toleranceType = targetDimStyle.toleranceType;
			if (modifiedDimPropBits[30]) // toleranceUpperValue
				modifiedDimStyle.toleranceUpperValue = targetDimStyle.toleranceUpperValue;
			if (modifiedDimPropBits[32]) // toleranceUpperAngleValue
				modifiedDimStyle.toleranceUpperAngleValue = targetDimStyle.toleranceUpperAngleValue;
			if (modifiedDimPropBits[66])
				modifiedDimStyle.fitTolHoleDeviation = targetDimStyle.fitTolHoleDeviation;
			if (modifiedDimPropBits[67])
				modifiedDimStyle.fitTolHoleGrade = targetDimStyle.fitTolHoleGrade;
			if (modifiedDimPropBits[68])
				modifiedDimStyle.fitTolShaftDeviation = targetDimStyle.fitTolShaftDeviation;
			if (modifiedDimPropBits[69])
				modifiedDimStyle.fitTolShaftGrade = targetDimStyle.fitTolShaftGrade;
			if (modifiedDimPropBits[70])
				modifiedDimStyle.fitTolDisplay = targetDimStyle.fitTolDisplay;
			if (modifiedDimPropBits[33]) // toleranceFont
				modifiedDimStyle.toleranceFont = targetDimStyle.toleranceFont;
			if (modifiedDimPropBits[71])
				modifiedDimStyle.bToleranceHideSignOnZeroValues = targetDimStyle.bToleranceHideSignOnZeroValues;

			// Dual Dimension Units
			if (modifiedDimPropBits[34]) // showDualDimensions
				modifiedDimStyle.showDualDimensions = targetDimStyle.showDualDimensions;
			if (modifiedDimPropBits[35]) // dualDimPosition
				modifiedDimStyle.dualDimPosition = targetDimStyle.dualDimPosition;

			if (modifiedDimPropBits[36]) // dualLengthUnit
				modifiedDimStyle.dualLengthUnit = targetDimStyle.dualLengthUnit;
			if (modifiedDimPropBits[37]) // dualLengthPrecision
				modifiedDimStyle.dualLengthPrecision = targetDimStyle.dualLengthPrecision;
			if (modifiedDimPropBits[38]) // dualLengthFormat
				modifiedDimStyle.dualLengthFormat = targetDimStyle.dualLengthFormat;
			if (modifiedDimPropBits[39]) // dualAngleUnit
				modifiedDimStyle.dualAngleUnit = targetDimStyle.dualAngleUnit;
			if (modifiedDimPropBits[40]) // dualAnglePrecision
				modifiedDimStyle.dualAnglePrecision = targetDimStyle.dualAnglePrecision;
			if (modifiedDimPropBits[41]) // showDualLeadingZero
				modifiedDimStyle.showDualLeadingZero = targetDimStyle.showDualLeadingZero;
			if (modifiedDimPropBits[42]) // showDualDimTrailingZeros
				modifiedDimStyle.showDualDimTrailingZeros = targetDimStyle.showDualDimTrailingZeros;

			// The caller owns the returned style; it is not stored anywhere by this method.
			return modifiedDimStyle;
		}

		//////////////////////////////////////////////////////////////////////////
		//DimensionStyle Object methods
		//////////////////////////////////////////////////////////////////////////
		public override System.Object Clone()
		{
			System.Console.WriteLine("***************** DimensionStyle.clone() should NEVER be called *********************");
			return null;
		}
		
		
		//////////////////////////////////////////////////////////////////////
		//Initialization from Profile Object
		//////////////////////////////////////////////////////////////////////
		public override void initialize(Profile properties)
		{
			// Reads each option from the unprefixed profile keys and uses the given fallback when
			// a key is missing. Prefixed keys are never read here, so values saved under a
			// non-empty prefix are not picked up. The keys match PrototypeDefaults and
			// setPrefixedProperties.
			name = getWorkspacePropertyStringValue(properties, "Default Dimension Style Name", DimensionConstants.DEFAULT_DEFAULT_DIMENSION_STYLE_NAME);
			// The id always comes back non-null, and it is 0 when the key is missing.
			id = (System.Nullable<int>) getWorkspacePropertyIntValue(properties, "Default Dimension Style Id", 0);
			
			double firstArrowLength = getWorkspacePropertyDoubleValue(properties, "Arrow Length", DimensionConstants.DEFAULT_ARROW_LENGTH);
			int firstArrowStyle = getWorkspacePropertyIntValue(properties, "Arrow Style", 0);
			double firstArrowWidth = getWorkspacePropertyDoubleValue(properties, "Arrow Width", DimensionConstants.DEFAULT_ARROW_WIDTH);
			
			// The existing ArrowHead objects are changed in place rather than replaced, so the
			// constructor must already have created them.
			firstArrowHead.ArrowStyle = firstArrowStyle;
			firstArrowHead.Length = firstArrowLength;
			firstArrowHead.Width = firstArrowWidth;
			
			// The second arrow falls back to the first arrow's values just read, not to the
			// constants. A profile with only first-arrow keys therefore gives two identical heads.
			double secondArrowLength = getWorkspacePropertyDoubleValue(properties, "Arrow Second Length", firstArrowLength);
			int secondArrowStyle = getWorkspacePropertyIntValue(properties, "Arrow Second Style", firstArrowStyle);
			double secondArrowWidth = getWorkspacePropertyDoubleValue(properties, "Arrow Second Width", firstArrowWidth);
			
			secondArrowHead.ArrowStyle = secondArrowStyle;
			secondArrowHead.Length = secondArrowLength;
			secondArrowHead.Width = secondArrowWidth;
			
			dimLinePlacement = getWorkspacePropertyIntValue(properties, "Dimension Line Placement", DimensionConstants.DEFAULT_DIMENSION_LINE_PLACEMENT);

			// Foreshortened Options
			radialForeshortenedStyle = (ForeshortenedStyle) getWorkspacePropertyIntValue(properties, "Radial Foreshortened Style", (int) DimensionConstants.DEFAULT_RADIAL_FORESHORTENED_STYLE);
			// Both styles are stored as int by setPrefixedProperties and cast back here. A C# enum
			// cast accepts any int, including one with no named member, without error.
			linearForeshortenedStyle = (ForeshortenedStyle) getWorkspacePropertyIntValue(properties, "Linear Foreshortened Style", (int) DimensionConstants.DEFAULT_LINEAR_FORESHORTENED_STYLE);
			radialForeshortenedIncludeCenterMark = getWorkspacePropertyBooleanValue(properties, "Radial Foreshortened Include Center Mark", DimensionConstants.DEFAULT_RADIAL_FORESHORTENED_INCLUDE_CENTER_MARK);
			radialForeshortenedJogAngle = getWorkspacePropertyAngleUVValue(properties, "Radial Foreshortened Jog Angle", DimensionConstants.DEFAULT_RADIAL_FORESHORTENED_JOG_ANGLE);
			
			// Dimension Line Spacing Control
			intersectionGapWidth = getWorkspacePropertyDoubleValue(properties, "Intersection Gap Width", DimensionConstants.DEFAULT_INTERSECTION_GAP_WIDTH);
			chainedOrdiante = getWorkspacePropertyBooleanValue(properties, "Chained Ordinate", DimensionConstants.DEFAULT_CHAINED_ORDINATE);
			showNegativeOrdinateValues = getWorkspacePropertyBooleanValue(properties, "Show Negative Ordinate Values", DimensionConstants.DEFAULT_SHOW_NEGATIVE_ORDINATE_VALUES);
			diametricDimensionOption = getWorkspacePropertyIntValue(properties, "Diametric Dimension Option", DimensionConstants.DEFAULT_DIAMETRIC_DIMENSION);

			// Literal fallbacks true and false match what PrototypeDefaults writes for these keys.
			enableCircularCenterlineDimension = getWorkspacePropertyBooleanValue(properties, "Enable Circular Center Line Dimension", true);
			showCircularCenterlineDimAsDiametric = getWorkspacePropertyBooleanValue(properties, "Show Circular Center Line Dimension As Diametric", false);
			
			chamferDimensionFormat = getWorkspacePropertyIntValue(properties, "Chamfer Dimension Format Key", DimensionConstants.DEFAULT_CHAMFER_DIMENSION_FORMAT);
			chamferDimensionSeparator = getWorkspacePropertyIntValue(properties,"Chamfer Dimension Separator Key", DimensionConstants.DEFAULT_CHAMFER_DIMENSION_SEPARATOR);
			chamferDimensionAnnotationPlacement = getWorkspacePropertyIntValue(properties,"Chamfer Dimension Annotation Placement Key", DimensionConstants.DEFAULT_CHAMFER_DIMENSION_ANNOTATION_PLACEMENT);
			
			dimLineOvershoot = getWorkspacePropertyDoubleValue(properties, "Dimension Line Overshoot", DimensionConstants.DEFAULT_DIMENSION_LINE_OVERSHOOT);
			extensionGap = getWorkspacePropertyDoubleValue(properties, "Extention Gap", DimensionConstants.DEFAULT_EXTENSION_GAP);
			extensionOvershoot = getWorkspacePropertyDoubleValue(properties, "Extention Overshoot", DimensionConstants.DEFAULT_EXTENSION_OVERSHOOT);
			shoulderLength = getWorkspacePropertyDoubleValue(properties, "Shoulder Length", DimensionConstants.DEFAULT_SHOULDER_LENGTH);
			textGap = getWorkspacePropertyDoubleValue(properties, "Text Gap", DimensionConstants.DEFAULT_TEXT_GAP);

			// Text Font and Placement
			annotationPlacement = getWorkspacePropertyIntValue(properties, "Dimension Annotation Placement", DimensionConstants.DEFAULT_DIMENSION_ANNOTATION_PLACEMENT);
			dimTextFont = getWorkspacePropertyFontDescriptionValue(properties, "Dimension Text Font", DimensionConstants.DEFAULT_DIMENSION_TEXT_FONT);
			
			// Symbols
			diameterSymbol = getWorkspacePropertyStringValue(properties, "Diameter Symbol", UnitOptions.DEFAULT_DIAMETER_SYMBOL);
			radiusSymbol = getWorkspacePropertyStringValue(properties, "Radius Symbol", UnitOptions.DEFAULT_RADIUS_SYMBOL);
			thruSymbol = getWorkspacePropertyStringValue(properties, "THRU Symbol", UnitOptions.DEFAULT_THRU_SYMBOL);
			minSymbol = getWorkspacePropertyStringValue(properties, "MIN Symbol", UnitOptions.DEFAULT_MIN_SYMBOL);
			maxSymbol = getWorkspacePropertyStringValue(properties, "MAX Symbol", UnitOptions.DEFAULT_MAX_SYMBOL);
			
			// Primary Dimension Units
			lengthUnit = getWorkspacePropertyIntValue(properties, "Distance Units", UnitOptions.RENVONIX_STARTUP_DISPLAY_UNITS);
			lengthPrecision = getWorkspacePropertyIntValue(properties, "Distance Precision", 3);
			lengthFormat = getWorkspacePropertyIntValue(properties, "Segment Format", 0);
			anglePrecision = getWorkspacePropertyIntValue(properties, "Angle Precision", 2);
			// A missing angle unit falls back to RENVONIX_STARTUP_ANGLE_UNITS, while
			// PrototypeDefaults writes 0 for this key.
			angleUnit = getWorkspacePropertyIntValue(properties, "Angle Units", UnitOptions.RENVONIX_STARTUP_ANGLE_UNITS);
			showPrimaryLeadingZero = getWorkspacePropertyBooleanValue(properties, "Show Leading Zero", UnitOptions.DEFAULT_SHOW_LEADING_ZERO);
			// The fallback turns the UnitOptions status code into a bool that is true only when
			// the code is 1, the same rule PrototypeDefaults uses.
			showPrimaryDimTrailingZeros = getWorkspacePropertyBooleanValue(properties, "Trailing Zeros Status", UnitOptions.DEFAULT_TRAILING_ZEROS_STATUS == 1);
			showDimensionUnits = getWorkspacePropertyBooleanValue(properties, "Show Dimension Units", false);
			showParenthesis = getWorkspacePropertyBooleanValue(properties, "Dimension Show Parenthesis", false);

			// Tolerance Format
			toleranceLowerValue = getWorkspacePropertyDoubleValue(properties, "Tolerance Lower Value", 0.0);
			toleranceLowerAngleValue = getWorkspacePropertyDoubleValue(properties, "Tolerance Lower Angle Value", 0.0);
			toleranceUpperValue = getWorkspacePropertyDoubleValue(properties, "Tolerance Upper Value",0.0);
			toleranceUpperAngleValue = getWorkspacePropertyDoubleValue(properties, "Tolerance Upper Angle Value", 0.0);
			// Type and values are independent reads, so reading the type after the values does not
			// change the result.
			toleranceType = getWorkspacePropertyIntValue(properties, "Tolerance Type", 0);

			fitTolHoleDeviation = getWorkspacePropertyStringValue(properties, "Fit Tolerance Hole Deviation Value", "");
			fitTolHoleGrade = getWorkspacePropertyStringValue(properties, "Fit Tolerance Hole Grade Value", "");
			fitTolShaftDeviation = getWorkspacePropertyStringValue(properties, "Fit Tolerance Shaft Deviation Value", "");
			fitTolShaftGrade = getWorkspacePropertyStringValue(properties, "Fit Tolerance Shaft Grade Value", "");
			fitTolDisplay = getWorkspacePropertyIntValue(properties, "Fit Tolerance Display", 0);

			toleranceFont = getWorkspacePropertyFontDescriptionValue(properties, "Tolerance Font", DimensionConstants.DEFAULT_DIMENSION_TEXT_FONT);
			bToleranceHideSignOnZeroValues = getWorkspacePropertyBooleanValue(properties, "Tolerance Hide Sign on Zero Values", false);

			// Dual Dimension Units
			showDualDimensions = getWorkspacePropertyBooleanValue(properties, "Show Dual Dimensions", false);
			// A missing 'Dual Placement' falls back to 1, which equals RIGHT_TO_THE_PRIMARY_DIM.
			dualDimPosition = getWorkspacePropertyIntValue(properties, "Dual Placement", 1);

			dualLengthUnit = getWorkspacePropertyIntValue(properties, "Dual Distance Units", UnitOptions.RENVONIX_STARTUP_DUAL_DISPLAY_UNITS);
			dualLengthPrecision = getWorkspacePropertyIntValue(properties, "Dual Distance Precision", 3);
			dualLengthFormat = getWorkspacePropertyIntValue(properties, "Dual Segment Format", 0);

			dualAngleUnit = getWorkspacePropertyIntValue(properties, "Dual Angle Untis", UnitOptions.RENVONIX_STARTUP_DUAL_ANGLE_UNITS);
			dualAnglePrecision = getWorkspacePropertyIntValue(properties, "Dual Angle Precision", 2);

			showDualLeadingZero = getWorkspacePropertyBooleanValue(properties, "Dual Show Leading Zero", UnitOptions.DEFAULT_SHOW_DUAL_LEADING_ZERO);
			showDualDimTrailingZeros = getWorkspacePropertyBooleanValue(properties, "Dual Trailing Zeros Status", UnitOptions.DEFAULT_DUAL_TRAILING_ZEROS_STATUS == 1);
		}
		
		/// <summary>
		/// Returns the stored code exactly as setLengthUnits or initialize left it; dualValue
		/// chooses the dual unit instead of the primary one.
		/// </summary>
		public virtual int getExternalLengthUnits(bool dualValue)
		{
			return (dualValue?dualLengthUnit:lengthUnit);
		}
		/// <summary>
		/// Maps the stored code through DistanceDelimiterSet to the internal index that
		/// setPrefixedUnitOptionsProperties passes to MeasurementFactory.setCurrentFormat.
		/// </summary>
		public virtual int getInternalLengthUnits(bool dualValue)
		{
			return DistanceDelimiterSet.getInternalUnitIndexForUnitOptionsTerm((dualValue?dualLengthUnit:lengthUnit));
		} 
		/// <summary>
		/// When DelimiterSet.isValidDistanceUnits accepts the value it is reduced modulo 200, so an
		/// accepted 203 is stored as 3 and an accepted 3 stays 3. A rejected value is stored
		/// unchanged. C# % keeps the sign of the left operand, so an accepted negative value stays
		/// negative.
		/// </summary>
		public virtual void  setLengthUnits(int targetVal, bool dualValue)
		{
			// now the internal UnitOptions indexes are also valid End User indexes
			// we can't always control what is passed in
			
			if (DelimiterSet.isValidDistanceUnits(targetVal))
			{
				if (dualValue)
					dualLengthUnit = (targetVal % 200);
				else
					lengthUnit = (targetVal % 200);
			}
			else
			{
				if (dualValue)
					dualLengthUnit = targetVal;
				else
					lengthUnit = targetVal;
			}
		}
		
		/// <summary>
		/// Only format 3 (ChamferDimensionFormat_LBrackAngle_LengthRBrack) has a leading string.
		/// Each other format, including unknown codes, returns the empty string.
		/// </summary>
		public virtual System.String getChamferDimensionLeadingString()
		{
			return (chamferDimensionFormat != 3)?(""):(ChamferDimensionUV.C_FORMAT_LEADING_STRING);
		}
		/// <summary>
		/// Returns the measurement IDs in display order. Format 0 gives the two reference
		/// distances, format 2 the distance then the angle, and formats 1 and 3 the angle then the
		/// distance. Any other code gives an empty Sequence rather than null, so callers can
		/// iterate without a null check.
		/// </summary>
		public virtual Sequence getChamferDimensionMeasurementIDs()
		{
			Sequence measurementIDs = new com.objectspace.jgl.Array();
			
			if (chamferDimensionFormat == 0)
			{
				measurementIDs.add(ChamferDimensionUV.FIRST_REFERENCE_DISTANCE_ID);
				measurementIDs.add(ChamferDimensionUV.SECOND_REFERENCE_DISTANCE_ID);
			}
			else if (chamferDimensionFormat == 2)
			{
				measurementIDs.add(ChamferDimensionUV.FIRST_REFERENCE_ANGLE_DISTANCE_ID);
				measurementIDs.add(ChamferDimensionUV.FIRST_REFERENCE_ANGLE_ID);
			}
			else if (chamferDimensionFormat == 1 || chamferDimensionFormat == 3)
			{
				measurementIDs.add(ChamferDimensionUV.FIRST_REFERENCE_ANGLE_ID);
				measurementIDs.add(ChamferDimensionUV.FIRST_REFERENCE_ANGLE_DISTANCE_ID);
			}
			
			return measurementIDs;
		}
		/// <summary>
		/// Codes 0 and 1 select the upper and lower case separators from ChamferDimensionUV; any
		/// other code yields the empty string.
		/// </summary>
		public virtual System.String getChamferDimensionSeparatorString()
		{
			if (chamferDimensionSeparator == 0)
			{
				return ChamferDimensionUV.UPPER_CASE_SEPARATOR;
			}
			else if (chamferDimensionSeparator == 1)
			{
				return ChamferDimensionUV.LOWER_CASE_SEPARATOR;
			}
			else
				return "";
		}
		/// <summary>
		/// Returns the stored angle code as setAngleUnits or initialize left it; dualValue chooses
		/// the dual unit.
		/// </summary>
		public virtual int getExternalAngleUnits(bool dualValue)
		{
			return (dualValue?dualAngleUnit:angleUnit);
		}
		/// <summary>
		/// Maps the stored code through AngleDelimiterSet to the internal index that the angle
		/// MeasurementFactory is given in setPrefixedUnitOptionsProperties.
		/// </summary>
		public virtual int getInternalAngleUnits(bool dualValue)
		{
			return AngleDelimiterSet.getInternalUnitIndexForUnitOptionsTerm((dualValue?dualAngleUnit:angleUnit));
		}
		/// <summary>
		/// The bool selects the angle value; lengths and angles keep separate tolerances, with bits
		/// 30 and 32 for the upper pair and 29 and 31 for the lower pair.
		/// </summary>
		public virtual double getToleranceUpperValue(bool angleValue)
		{
			return (angleValue?toleranceUpperAngleValue:toleranceUpperValue);
		}
		public virtual double getToleranceLowerValue(bool angleValue)
		{
			return (angleValue?toleranceLowerAngleValue:toleranceLowerValue);
		}
		/// <summary>
		/// Writes only one of the pair, leaving the other tolerance value as it was.
		/// </summary>
		public virtual void  setToleranceUpperValue(double targetVal, bool isAngleValue)
		{
			if (isAngleValue)
				toleranceUpperAngleValue = targetVal;
			else
				toleranceUpperValue = targetVal;
		}
		public virtual void  setToleranceLowerValue(double targetVal, bool isAngleValue)
		{
			if (isAngleValue)
				toleranceLowerAngleValue = targetVal;
			else
				toleranceLowerValue = targetVal;
		}
		
		/// <summary>
		/// When DelimiterSet.isValidAngleUnits accepts the value it is reduced modulo 100, so an
		/// accepted 102 is stored as 2 and an accepted 2 stays 2. A rejected value is stored
		/// unchanged.
		/// </summary>
		public virtual void  setAngleUnits(int targetVal, bool dualValue)
		{
			// now the internal UnitOptions indexes are also valid End User indexes
			// we can't always control what is passed in
			
			if (DelimiterSet.isValidAngleUnits(targetVal))
			{
				if (dualValue)
					dualAngleUnit = (targetVal % 100);
				else
					angleUnit = (targetVal % 100);
			}
			else
			{
				if (dualValue)
					dualAngleUnit = targetVal;
				else
					angleUnit = targetVal;
			}
		}
		
		////////////////////////////////////////////////////////////////////////
		//Custom Access Methods
		
		
		/// <summary>Used to make sure UI is using what we have </summary>
		public virtual bool equalSpacingControl(DimensionStyle that)
		{
			// Compares only the five spacing distances, through the inherited equalsDoubleValues
			// rather than ==. setDifferentDimPropBits and isEqualTo compare the same doubles with
			// exact != instead.
			return (equalsDoubleValues(dimLineOvershoot, that.dimLineOvershoot)
				&& equalsDoubleValues(extensionGap, that.extensionGap)
				&& equalsDoubleValues(extensionOvershoot, that.extensionOvershoot)
				&& equalsDoubleValues(shoulderLength, that.shoulderLength)
				&& equalsDoubleValues(textGap, that.textGap));
		}
		
		//////////////////////////////////////////////////////////////////////
		//DiffTool Related Methods
		public virtual BitArray setDifferentDimPropBits(DimensionStyle thatDimStyle)
		{
			// Returns a new 74-bit array, all false at first, with a bit set for each property
			// that differs from thatDimStyle. Bits 0, 46 to 57 and 60 are never set here. The
			// result can go to newDimStyleFromModifications, to setPrefixedProperties to write
			// only the differing keys, or to isEqualTo as a mask of properties to skip.
			BitArray diffBits = new BitArray(74, false);
			
			// Arrow Heads and LinePosition
			if (this.firstArrowHead.Length != thatDimStyle.firstArrowHead.Length)
				diffBits[1] = true;
			if (this.firstArrowHead.Width != thatDimStyle.firstArrowHead.Width)
				diffBits[2] = true;
			if (this.firstArrowHead.ArrowStyle != thatDimStyle.firstArrowHead.ArrowStyle)
				diffBits[3] = true;
			// For the second arrow only the style is compared; a difference in its length or width
			// sets no bit.
			if (this.secondArrowHead.ArrowStyle != thatDimStyle.secondArrowHead.ArrowStyle)
				diffBits[4] = true;
			if (this.dimLinePlacement != thatDimStyle.dimLinePlacement)
				diffBits[5] = true;
			
			// Circular Dimension Options
			if (this.diametricDimensionOption != thatDimStyle.diametricDimensionOption)
				diffBits[6] = true;
			
			// Foreshortened Dimension Options
			if (this.radialForeshortenedStyle != thatDimStyle.radialForeshortenedStyle)
				diffBits[61] = true;
			if (this.linearForeshortenedStyle != thatDimStyle.linearForeshortenedStyle)
				diffBits[62] = true;
			if (this.radialForeshortenedIncludeCenterMark != thatDimStyle.radialForeshortenedIncludeCenterMark)
				diffBits[63] = true;
			// The jog angle uses a tolerance of 1e-10, while the doubles below use exact !=, so
			// even a one-rounding-step difference sets their bits.
			if (!this.radialForeshortenedJogAngle.equals(thatDimStyle.radialForeshortenedJogAngle, 1e-10))
				diffBits[64] = true;
			
			// Dimension Line Spacing Control
			if (this.intersectionGapWidth != thatDimStyle.intersectionGapWidth)
				diffBits[65] = true;
			if (this.chainedOrdiante != thatDimStyle.chainedOrdiante)
				diffBits[73] = true;
			if (this.showNegativeOrdinateValues != thatDimStyle.showNegativeOrdinateValues)
				diffBits[72] = true;
			if (this.enableCircularCenterlineDimension != thatDimStyle.enableCircularCenterlineDimension)
			{
				diffBits[58] = true;
			}
			if (this.showCircularCenterlineDimAsDiametric != thatDimStyle.showCircularCenterlineDimAsDiametric)
			{
				diffBits[59] = true;
			}
			if (this.chamferDimensionFormat != thatDimStyle.chamferDimensionFormat)
			{
				diffBits[44] = true;
			}
			if (this.chamferDimensionSeparator != thatDimStyle.chamferDimensionSeparator)
			{
				diffBits[45] = true;
			}
			if (this.chamferDimensionAnnotationPlacement != thatDimStyle.chamferDimensionAnnotationPlacement)
			{
				diffBits[43] = true;
			}
			// The five spacing distances each get their own bit, 7 to 11, the same numbering
			// setPrefixedProperties and newDimStyleFromModifications use.
			if (this.dimLineOvershoot != thatDimStyle.dimLineOvershoot)
				diffBits[7] = true;
			if (this.extensionGap != thatDimStyle.extensionGap)
				diffBits[8] = true;
			if (this.extensionOvershoot != thatDimStyle.extensionOvershoot)
				diffBits[9] = true;
			if (this.shoulderLength != thatDimStyle.shoulderLength)
				diffBits[10] = true;
			if (this.textGap != thatDimStyle.textGap)
				diffBits[11] = true;
			
			// Text Font and Placement
			if (this.annotationPlacement != thatDimStyle.annotationPlacement)
				diffBits[12] = true;
			// Fonts are compared through FontDescription.Equals, so whether two fonts match
			// depends on how that class defines equality.
			if (! this.dimTextFont.Equals(thatDimStyle.dimTextFont))
				diffBits[13] = true;
			
			// Symbols
			if (String.CompareOrdinal(this.diameterSymbol, thatDimStyle.diameterSymbol) != 0)
				diffBits[14] = true;
			if (String.CompareOrdinal(this.radiusSymbol, thatDimStyle.radiusSymbol) != 0)
				diffBits[15] = true;
			if (String.CompareOrdinal(this.thruSymbol, thatDimStyle.thruSymbol) != 0)
				diffBits[16] = true;
			if (String.CompareOrdinal(this.minSymbol, thatDimStyle.minSymbol) != 0)
				diffBits[17] = true;
			if (String.CompareOrdinal(this.maxSymbol, thatDimStyle.maxSymbol) != 0)
				diffBits[18] = true;
			
			// Primary Units
			if (this.lengthPrecision != thatDimStyle.lengthPrecision)
				diffBits[19] = true;
			if (this.lengthUnit != thatDimStyle.lengthUnit)
				diffBits[20] = true;
			if (this.lengthFormat != thatDimStyle.lengthFormat)
				diffBits[21] = true;
			
			if (this.anglePrecision != thatDimStyle.anglePrecision)
				diffBits[22] = true;
			if (this.angleUnit != thatDimStyle.angleUnit)
				diffBits[23] = true;
			if (this.showPrimaryLeadingZero != thatDimStyle.showPrimaryLeadingZero)
				diffBits[24] = true;
			if (this.showPrimaryDimTrailingZeros != thatDimStyle.showPrimaryDimTrailingZeros)
				diffBits[25] = true;
			
			// Display Primary
			if (this.showParenthesis != thatDimStyle.showParenthesis)
				diffBits[26] = true;
			if (this.showDimensionUnits != thatDimStyle.showDimensionUnits)
				diffBits[27] = true;
			
			// Tolerance Format
			if (this.toleranceType != thatDimStyle.toleranceType)
				diffBits[28] = true;
			if (this.toleranceLowerValue != thatDimStyle.toleranceLowerValue)
				diffBits[29] = true;
			if (this.toleranceUpperValue != thatDimStyle.toleranceUpperValue)
				diffBits[30] = true;
			if (this.toleranceLowerAngleValue != thatDimStyle.toleranceLowerAngleValue)
				diffBits[31] = true;
			if (this.toleranceUpperAngleValue != thatDimStyle.toleranceUpperAngleValue)
				diffBits[32] = true;

			// 9.0 fit tolerance
			if (this.fitTolHoleDeviation != thatDimStyle.fitTolHoleDeviation)
				diffBits[66] = true;
			if (this.fitTolHoleGrade != thatDimStyle.fitTolHoleGrade)
				diffBits[67] = true;
			if (this.fitTolShaftDeviation != thatDimStyle.fitTolShaftDeviation)
				diffBits[68] = true;
			if (this.fitTolShaftGrade != thatDimStyle.fitTolShaftGrade)
				diffBits[69] = true;
			if (this.fitTolDisplay != thatDimStyle.fitTolDisplay)
				diffBits[70] = true;

			if (! this.toleranceFont.Equals(thatDimStyle.toleranceFont))
				diffBits[33] = true;
			if (this.bToleranceHideSignOnZeroValues != thatDimStyle.bToleranceHideSignOnZeroValues)
				diffBits[71] = true;
			
			// Dual Dimension Units
			if (this.showDualDimensions != thatDimStyle.showDualDimensions)
				diffBits[34] = true;
			if (this.dualDimPosition != thatDimStyle.dualDimPosition)
				diffBits[35] = true;
			
			if (this.dualLengthUnit != thatDimStyle.dualLengthUnit)
				diffBits[36] = true;
			if (this.dualLengthPrecision != thatDimStyle.dualLengthPrecision)
				diffBits[37] = true;
			if (this.dualLengthFormat != thatDimStyle.dualLengthFormat)
				diffBits[38] = true;
			
			if (this.dualAngleUnit != thatDimStyle.dualAngleUnit)
				diffBits[39] = true;
			if (this.dualAnglePrecision != thatDimStyle.dualAnglePrecision)
				diffBits[40] = true;
			
			if (this.showDualLeadingZero != thatDimStyle.showDualLeadingZero)
				diffBits[41] = true;
			if (this.showDualDimTrailingZeros != thatDimStyle.showDualDimTrailingZeros)
				diffBits[42] = true;
			
			return diffBits;
		}
		
		/// <summary>
		/// Uses DimensionUV.NO_DIMENSION_STYLE_BITS as the mask of properties to skip.
		/// </summary>
		public virtual bool isEqualTo(DimensionStyle thatDimStyle)
		{
			return isEqualTo(thatDimStyle, DimensionUV.NO_DIMENSION_STYLE_BITS);
		}
		/// <summary>
		/// A true bit means that property is skipped. The checks cover the same bit indexes as
		/// setDifferentDimPropBits and return false at the first difference, so their order changes
		/// speed, not the result. The mask is indexed up to bit 73, so it needs at least 74
		/// entries.
		/// </summary>
		public virtual bool isEqualTo(DimensionStyle thatDimStyle, BitArray ignoreDimPropBits)
		{
			// Primary Units
			if (!ignoreDimPropBits[19] && this.lengthPrecision != thatDimStyle.lengthPrecision)
				return false;
			if (!ignoreDimPropBits[20] && this.lengthUnit != thatDimStyle.lengthUnit)
				return false;
			if (!ignoreDimPropBits[21] && this.lengthFormat != thatDimStyle.lengthFormat)
				return false;
			
			if (!ignoreDimPropBits[22] && this.anglePrecision != thatDimStyle.anglePrecision)
				return false;
			if (!ignoreDimPropBits[23] && this.angleUnit != thatDimStyle.angleUnit)
				return false;
			if (!ignoreDimPropBits[24] && this.showPrimaryLeadingZero != thatDimStyle.showPrimaryLeadingZero)
				return false;
			if (!ignoreDimPropBits[25] && this.showPrimaryDimTrailingZeros != thatDimStyle.showPrimaryDimTrailingZeros)
				return false;
			
			// Display Primary Values
			if (!ignoreDimPropBits[26] && this.showParenthesis != thatDimStyle.showParenthesis)
				return false;
			if (!ignoreDimPropBits[27] && this.showDimensionUnits != thatDimStyle.showDimensionUnits)
				return false;
			
			// Text Font and Placement
			if (!ignoreDimPropBits[12] && this.annotationPlacement != thatDimStyle.annotationPlacement)
				return false;
			if (!ignoreDimPropBits[13] && ! this.dimTextFont.Equals(thatDimStyle.dimTextFont))
				return false;
			
			// Circular Dimension Options
			if (!ignoreDimPropBits[6] && this.diametricDimensionOption != thatDimStyle.diametricDimensionOption)
				return false;
			if (!ignoreDimPropBits[58] && this.enableCircularCenterlineDimension != thatDimStyle.enableCircularCenterlineDimension)
			{
				return false;
			}
			if (!ignoreDimPropBits[59] && this.showCircularCenterlineDimAsDiametric != thatDimStyle.showCircularCenterlineDimAsDiametric)
			{
				return false;
			}
			if (!ignoreDimPropBits[44] && this.chamferDimensionFormat != thatDimStyle.chamferDimensionFormat)
			{
				return false;
			}
			if (!ignoreDimPropBits[45] && this.chamferDimensionSeparator != thatDimStyle.chamferDimensionSeparator)
			{
				return false;
			}
			if (!ignoreDimPropBits[43] && this.chamferDimensionAnnotationPlacement != thatDimStyle.chamferDimensionAnnotationPlacement)
			{
				return false;
			}
			
			// Dual Dimension Units
			if (!ignoreDimPropBits[34] && this.showDualDimensions != thatDimStyle.showDualDimensions)
				return false;
			if (!ignoreDimPropBits[35] && this.dualDimPosition != thatDimStyle.dualDimPosition)
				return false;
			
			if (!ignoreDimPropBits[36] && this.dualLengthUnit != thatDimStyle.dualLengthUnit)
				return false;
			if (!ignoreDimPropBits[37] && this.dualLengthPrecision != thatDimStyle.dualLengthPrecision)
				return false;
			if (!ignoreDimPropBits[38] && this.dualLengthFormat != thatDimStyle.dualLengthFormat)
				return false;
			
			if (!ignoreDimPropBits[39] && this.dualAngleUnit != thatDimStyle.dualAngleUnit)
				return false;
			if (!ignoreDimPropBits[40] && this.dualAnglePrecision != thatDimStyle.dualAnglePrecision)
				return false;
			
			if (!ignoreDimPropBits[41] && this.showDualLeadingZero != thatDimStyle.showDualLeadingZero)
				return false;
			if (!ignoreDimPropBits[42] && this.showDualDimTrailingZeros != thatDimStyle.showDualDimTrailingZeros)
				return false;

			// Tolerance Format
			if (!ignoreDimPropBits[28] && this.toleranceType != thatDimStyle.toleranceType)
				return false;
			if (!ignoreDimPropBits[29] && this.toleranceLowerValue != thatDimStyle.toleranceLowerValue)
				return false;
			if (!ignoreDimPropBits[30] && this.toleranceUpperValue != thatDimStyle.toleranceUpperValue)
				return false;
			if (!ignoreDimPropBits[31] && this.toleranceLowerAngleValue != thatDimStyle.toleranceLowerAngleValue)
				return false;
			if (!ignoreDimPropBits[32] && this.toleranceUpperAngleValue != thatDimStyle.toleranceUpperAngleValue)
				return false;

			// 9.0 fit tolerances
			if (!ignoreDimPropBits[33] && ! this.toleranceFont.Equals(thatDimStyle.toleranceFont))
				return false;
			if (!ignoreDimPropBits[71] && this.bToleranceHideSignOnZeroValues != thatDimStyle.bToleranceHideSignOnZeroValues)
				return false;
			if (!ignoreDimPropBits[66] && ! this.fitTolHoleDeviation.Equals(thatDimStyle.fitTolHoleDeviation))
				return false;
			if (!ignoreDimPropBits[67] && ! this.fitTolHoleGrade.Equals(thatDimStyle.fitTolHoleGrade))
				return false;
			if (!ignoreDimPropBits[68] && ! this.fitTolShaftDeviation.Equals(thatDimStyle.fitTolShaftDeviation))
				return false;
			if (!ignoreDimPropBits[69] && ! this.fitTolShaftGrade.Equals(thatDimStyle.fitTolShaftGrade))
				return false;
			if (!ignoreDimPropBits[70] && ! this.fitTolDisplay.Equals(thatDimStyle.fitTolDisplay))
				return false;

			
			// Arrow Heads and LinePosition
			if (!ignoreDimPropBits[ 1] && this.firstArrowHead.Length != thatDimStyle.firstArrowHead.Length)
				return false;
			if (!ignoreDimPropBits[ 2] && this.firstArrowHead.Width != thatDimStyle.firstArrowHead.Width)
				return false;
			if (!ignoreDimPropBits[ 3] && this.firstArrowHead.ArrowStyle != thatDimStyle.firstArrowHead.ArrowStyle)
				return false;
			if (!ignoreDimPropBits[ 4] && this.secondArrowHead.ArrowStyle != thatDimStyle.secondArrowHead.ArrowStyle)
				return false;
			if (!ignoreDimPropBits[ 5] && this.dimLinePlacement != thatDimStyle.dimLinePlacement)
				return false;
			if (!ignoreDimPropBits[61] && this.radialForeshortenedStyle	 != thatDimStyle.radialForeshortenedStyle)	 return false;
			if (!ignoreDimPropBits[62] && this.linearForeshortenedStyle != thatDimStyle.linearForeshortenedStyle) return false;
			if (!ignoreDimPropBits[63] && this.radialForeshortenedIncludeCenterMark != thatDimStyle.radialForeshortenedIncludeCenterMark) return false;
			// Matches setDifferentDimPropBits: the jog angle uses the 1e-10 tolerance while the
			// spacing doubles that follow are compared exactly.
			if (!ignoreDimPropBits[64] && !this.radialForeshortenedJogAngle.equals(thatDimStyle.radialForeshortenedJogAngle, 1e-10)) return false;
			
			// Dimension Line Spacing Control
			if (!ignoreDimPropBits[ 7] && this.dimLineOvershoot != thatDimStyle.dimLineOvershoot)
				return false;
			if (!ignoreDimPropBits[ 8] && this.extensionGap != thatDimStyle.extensionGap)
				return false;
			if (!ignoreDimPropBits[ 9] && this.extensionOvershoot != thatDimStyle.extensionOvershoot)
				return false;
			if (!ignoreDimPropBits[10] && this.shoulderLength != thatDimStyle.shoulderLength)
				return false;
			if (!ignoreDimPropBits[11] && this.textGap != thatDimStyle.textGap)
				return false;
			if (!ignoreDimPropBits[65] && this.intersectionGapWidth != thatDimStyle.intersectionGapWidth) return false;
			if (!ignoreDimPropBits[73] && this.chainedOrdiante != thatDimStyle.chainedOrdiante) return false;
			if (!ignoreDimPropBits[72] && this.showNegativeOrdinateValues != thatDimStyle.showNegativeOrdinateValues) return false;
			
			// Symbols
			if (!ignoreDimPropBits[14] && String.CompareOrdinal(this.diameterSymbol, thatDimStyle.diameterSymbol) != 0)
				return false;
			if (!ignoreDimPropBits[15] && String.CompareOrdinal(this.radiusSymbol, thatDimStyle.radiusSymbol) != 0)
				return false;
			if (!ignoreDimPropBits[16] && String.CompareOrdinal(this.thruSymbol, thatDimStyle.thruSymbol) != 0)
				return false;
			if (!ignoreDimPropBits[17] && String.CompareOrdinal(this.minSymbol, thatDimStyle.minSymbol) != 0)
				return false;
			if (!ignoreDimPropBits[18] && String.CompareOrdinal(this.maxSymbol, thatDimStyle.maxSymbol) != 0)
				return false;

			return true;
		}
		
		
		////////////////////////////////////////////////////////////////////////
		// Acceptable "Dump" Debug Messages
		public virtual void  debugDump(System.String prefix)
		{
			// Passes DUMP_ALL (511), so every section is printed.
			debugDump(prefix, DimensionStyle.DUMP_ALL);
		}
		public virtual void  debugDump(System.String prefix, int contentFlags)
		{
			// A null prefix is treated as empty. The class line uses the prefix; headings are
			// indented three more spaces and values (ss) three more after that.
			if (prefix == null)
				prefix = "";
			System.Console.Out.WriteLine(prefix + ApplicationContext.getShortClassNameAndHash(this));
			prefix = prefix + "   ";
			
			System.String  ss = prefix + "   ";
			
			// id is nullable; when it has no value its ToString gives an empty string, so the line
			// ends after the equals sign.
			System.Console.Out.WriteLine(prefix + "id =   " + id.ToString());
			System.Console.Out.WriteLine(prefix + "name = " + name);
			
			// A section prints only when all bits of its flag are in contentFlags. For example,
			// flags 36 print line spacing (4) and primary units (32) and nothing else.
			if ((contentFlags & DUMP_ARROW_HEADS) == DUMP_ARROW_HEADS)
			{
				System.Console.Out.WriteLine(prefix + "Arrow Heads and LinePosition");
				System.Console.Out.WriteLine(prefix + "===== ===== === ============");
				System.Console.Out.WriteLine(ss + "dimLinePlacement        = " + dimLinePlacement.ToString());
				System.Console.Out.WriteLine(ss + "firstArrowHead:");
				firstArrowHead.debugDump(ss + "   ");
				System.Console.Out.WriteLine(ss + "secondArrowHead:");
				secondArrowHead.debugDump(ss + "   ");
			}
			
			if ((contentFlags & DUMP_CIRCLE_DIM_OPTION) == DUMP_CIRCLE_DIM_OPTION)
			{
				System.Console.Out.WriteLine(prefix + "Circular Dimension Options");
				System.Console.Out.WriteLine(prefix + "======== ========= =======");
				System.Console.Out.WriteLine(ss + "diametricDimensionOption = " + diametricDimensionOption.ToString());
			}
			
			
			if ((contentFlags & DUMP_LINE_SPACING) == DUMP_LINE_SPACING)
			{
				System.Console.Out.WriteLine(prefix + "Dimension Line Spacing Control");
				System.Console.Out.WriteLine(prefix + "========= ==== ======= =======");
				System.Console.Out.WriteLine(ss + "dimLineOvershoot           = " + ApplicationContext.formatNumber(dimLineOvershoot, 6, 12));
				System.Console.Out.WriteLine(ss + "extensionGap               = " + ApplicationContext.formatNumber(extensionGap, 6, 12));
				System.Console.Out.WriteLine(ss + "extensionOvershoot         = " + ApplicationContext.formatNumber(extensionOvershoot, 6, 12));
				System.Console.Out.WriteLine(ss + "shoulderLength             = " + ApplicationContext.formatNumber(shoulderLength, 6, 12));
				System.Console.Out.WriteLine(ss + "textGap                    = " + ApplicationContext.formatNumber(textGap, 6, 12));
				System.Console.Out.WriteLine(ss + "intersectionGapWidth       = " + ApplicationContext.formatNumber(this.intersectionGapWidth, 6, 12));
				// chainedOrdinate is printed in the line spacing section, while
				// showNegativeOrdinateValues is printed under text font and placement.
				System.Console.Out.WriteLine(ss + "chainedOrdinate            = " + this.chainedOrdiante.ToString());
			}
			
			
			if ((contentFlags & DUMP_TEXT_FONT_AND_PLACEMENT) == DUMP_TEXT_FONT_AND_PLACEMENT)
			{
				System.Console.Out.WriteLine(prefix + "Text Font and Placement");
				System.Console.Out.WriteLine(prefix + "==== ==== === =========");
				System.Console.Out.WriteLine(ss + "annotationPlacement        = " + annotationPlacement.ToString());
				// Only the font's FontName is printed, not the rest of the FontDescription that
				// Equals compares.
				System.Console.Out.WriteLine(ss + "dimTextFont                = " + dimTextFont.FontName);
				System.Console.Out.WriteLine(ss + "showNegativeOrdinateValues = " + this.showNegativeOrdinateValues.ToString());
			}
			
			
			if ((contentFlags & DUMP_SYMBOLS) == DUMP_SYMBOLS)
			{
				System.Console.Out.WriteLine(prefix + "Symbols");
				System.Console.Out.WriteLine(prefix + "=======");
				System.Console.Out.WriteLine(ss + "diameterSymbol             = " + diameterSymbol);
				System.Console.Out.WriteLine(ss + "radiusSymbol               = " + radiusSymbol);
				System.Console.Out.WriteLine(ss + "thruSymbol                 = " + thruSymbol);
				System.Console.Out.WriteLine(ss + "minSymbol                  = " + minSymbol);
				System.Console.Out.WriteLine(ss + "maxSymbol                  = " + maxSymbol);
			}
			
			if ((contentFlags & DUMP_PRIMARY_UNITS) == DUMP_PRIMARY_UNITS)
			{
				System.Console.Out.WriteLine(prefix + "Primary Dimension Units");
				System.Console.Out.WriteLine(prefix + "======= ========= =====");
				System.Console.Out.WriteLine(prefix + "Length:");
				System.Console.Out.WriteLine(ss + "lengthPrecision             = " + lengthPrecision.ToString());
				System.Console.Out.WriteLine(ss + "lengthUnit                  = " + lengthUnit.ToString());
				System.Console.Out.WriteLine(ss + "lengthFormat                = " + lengthFormat.ToString());
				
				System.Console.Out.WriteLine(prefix + "Angle:");
				System.Console.Out.WriteLine(ss + "anglePrecision              = " + anglePrecision.ToString());
				System.Console.Out.WriteLine(ss + "angleUnit                   = " + angleUnit.ToString());
				
				System.Console.Out.WriteLine(prefix + "Zero Suppression:");
				System.Console.Out.WriteLine(ss + "showPrimaryLeadingZero      = " + showPrimaryLeadingZero.ToString());
				System.Console.Out.WriteLine(ss + "showPrimaryDimTrailingZeros = " + showPrimaryDimTrailingZeros.ToString());
				
				System.Console.Out.WriteLine(prefix + "Display:");
				System.Console.Out.WriteLine(ss + "showParenthesis             = " + showParenthesis.ToString());
				System.Console.Out.WriteLine(ss + "showDimensionUnits          = " + showDimensionUnits.ToString());
			}
			
			
			if ((contentFlags & DUMP_TOLERANCE_FORMAT) == DUMP_TOLERANCE_FORMAT)
			{
				System.Console.Out.WriteLine(prefix + "Tolerance Format");
				System.Console.Out.WriteLine(prefix + "========= ======");
				System.Console.Out.WriteLine(ss + "toleranceType                  = " + toleranceType.ToString());
				System.Console.Out.WriteLine(ss + "toleranceLowerValue            = " + ApplicationContext.formatNumber(toleranceLowerValue, 6, 12));
				System.Console.Out.WriteLine(ss + "toleranceLowerAngleValue       = " + ApplicationContext.formatNumber(toleranceLowerAngleValue, 6, 12));
				System.Console.Out.WriteLine(ss + "toleranceUpperValue            = " + ApplicationContext.formatNumber(toleranceUpperValue, 6, 12));
				System.Console.Out.WriteLine(ss + "toleranceUpperAngleValue       = " + ApplicationContext.formatNumber(toleranceUpperAngleValue, 6, 12));
				System.Console.Out.WriteLine(ss + "fitTolHoleDeviation            = " + this.fitTolHoleDeviation);
				System.Console.Out.WriteLine(ss + "fitTolHoleGrade                = " + this.fitTolHoleGrade);
				System.Console.Out.WriteLine(ss + "fitTolShaftDeviation           = " + this.fitTolShaftDeviation);
				System.Console.Out.WriteLine(ss + "fitTolShaftGrade               = " + this.fitTolShaftGrade);
				System.Console.Out.WriteLine(ss + "fitTolDisplay                  = " + this.fitTolDisplay.ToString());
				System.Console.Out.WriteLine(ss + "toleranceFont                  = " + toleranceFont.FontName);
				System.Console.Out.WriteLine(ss + "bToleranceHideSignOnZeroValues = " + this.bToleranceHideSignOnZeroValues.ToString());
			}
			
			if ((contentFlags & DUMP_DUAL_UNITS) == DUMP_DUAL_UNITS)
			{
				System.Console.Out.WriteLine(prefix + "Dual Dimension Units");
				System.Console.Out.WriteLine(prefix + "==== ========= =====");
				System.Console.Out.WriteLine(ss + "showDualDimensions            = " + showDualDimensions.ToString());
				System.Console.Out.WriteLine(ss + "dualDimPosition               = " + dualDimPosition.ToString());
				System.Console.Out.WriteLine(prefix + "Length:");
				System.Console.Out.WriteLine(ss + "dualLengthUnit                = " + dualLengthUnit.ToString());
				System.Console.Out.WriteLine(ss + "dualLengthPrecision           = " + dualLengthPrecision.ToString());
				System.Console.Out.WriteLine(ss + "dualLengthFormat              = " + dualLengthFormat.ToString());
				System.Console.Out.WriteLine(prefix + "Angle:");
				System.Console.Out.WriteLine(ss + "dualAngleUnit                 = " + dualAngleUnit.ToString());
				System.Console.Out.WriteLine(ss + "dualAnglePrecision            = " + dualAnglePrecision.ToString());
				System.Console.Out.WriteLine(prefix + "Zero Suppression:");
				System.Console.Out.WriteLine(ss + "showDualLeadingZero           = " + showDualLeadingZero.ToString());
				System.Console.Out.WriteLine(ss + "showDualDimTrailingZeros      = " + showDualDimTrailingZeros.ToString());
			}

			if ((contentFlags & DUMP_FORESHORTENED_OPTIONS) == DUMP_FORESHORTENED_OPTIONS)
			{
				System.Console.Out.WriteLine(prefix + "Foreshortened Options");
				System.Console.Out.WriteLine(prefix + "============= =======");
				// Prints 'Double Arrow' only for ForeshortenedStyle.DoubleArrow; any other value,
				// named or not, prints as 'Jogged'.
				System.Console.Out.WriteLine(ss + "radialForeshortenedStyle             = " + (this.radialForeshortenedStyle == ForeshortenedStyle.DoubleArrow ? "Double Arrow" : "Jogged"));
				System.Console.Out.WriteLine(ss + "linearForeshortenedStyle             = " + (this.linearForeshortenedStyle == ForeshortenedStyle.DoubleArrow ? "Double Arrow" : "Jogged"));
				System.Console.Out.WriteLine(ss + "radialForeshortenedIncludeCenterMark = " + this.radialForeshortenedIncludeCenterMark.ToString());
				// The jog angle is printed in degrees through AngleUV.Degrees, followed by the
				// '(deg)' label.
				System.Console.Out.WriteLine(ss + "radialForeshortenedJogAngle          = " + this.radialForeshortenedJogAngle.Degrees.ToString() + " (deg)");
			}
		}
	}
}
