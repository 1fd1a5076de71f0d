/*
 * Holds the property keys and default values for drawing detailing settings: center marks and
 * lines, automatic annotations, hatching, broken views, hole callouts, detail and section views,
 * and view scale notes. Each group pairs string keys with DEFAULT_ values. Values declared const
 * are fixed, while those declared static can be reassigned; the static constructor does this for
 * metric locales after all field initializers have run. Several defaults are built during type
 * initialization from localized strings, a hatch pattern manager and
 * ViewDefinitionProducer.TEXT_SIZE_FACTOR.
 */
using System;
using com.renvonix.utils;
using com.renvonix.executive.locale;
using com.renvonix.drawing;
using com.renvonix.geometry;

namespace com.renvonix.engineering
{
	public class DetailingConstants
	{
		//Dimension Properties
		public const string CENTER_MARKS_STYLE_KEY              = "Center Marks Style";
		public const string CENTER_MARKS_SIZE_KEY               = "Center Marks Size";
		public const string CENTER_LINES_EXTENSION_KEY          = "Center Lines Extension";
		public const string CENTER_LINES_GAP_KEY                = "Center Lines Gap";
		public const string CENTER_LINES_LONG_DASH_KEY          = "Center Lines Long Dash";

		/// <summary>
		/// The string value, not the constant name, is the key. Several of these read differently
		/// from their names, for example "Show Center Marks", so refer to the constants rather than
		/// retyping the text.
		/// </summary>
		public const string AUTO_CREATE_BEND_CENTERS_KEY               = "Show Bend Centers";
		public const string AUTO_CREATE_CENTER_LINES_KEY               = "Show Center Lines";
		public const string AUTO_CREATE_CENTER_MARKS_KEY               = "Show Center Marks";
		public const string AUTO_PROJECT_DESIGN_DIMENSIONS_KEY         = "Auto Project Design Dimensions";
		public const string AUTO_CREATE_COSMETIC_THREADS_KEY           = "Auto Create Cosmetic Threads";
		public const string AUTO_CREATE_HOLE_CALLOUTS_KEY              = "Auto Create Hole Callouts";
		public const string AUTO_CREATE_EXTERNAL_THREAD_CALLOUTS_KEY   = "Auto Create External Thread Callouts";
		public const string USE_THIRD_ANGLE_PROJECTIONS_KEY			   = "Use Third Angle Projections";
		public const string THREE_QUARTER_CIRCLE_VIEW_KEY			   = "Use Three Quarter Circle View";
		public const string AUTO_CREATE_PCDs_KEY					   = "Show Pitch Circle Diameters";
		public const string PCD_REPRESENTATION_ID_KEY				   = "PCD Representation ID";
		public const string PCD_LAYER_ID_KEY		                   = "PCD Layer ID";
		public const string SHOW_TANGENT_CENTER_MARKS_KEY			   = "Show Tangent Center Marks";
		public const string AUTO_CREATE_LINEAR_PATTERN_CENTERS_KEY     = "Show Linear Pattern Centers";
		public const string ROTATE_LINEAR_PATTERN_CENTERS_KEY          = "Rotate Linear Pattern Centers";
		public const string LINEAR_CENTER_PATTERN_LAYER_ID_KEY         = "Linear Pattern Centers ID";

		public const int    DEFAULT_CENTER_MARKS_STYLE				   = 2;
		public const double DEFAULT_CENTER_MARKS_SIZE                  = 1;
		/// <summary>
		/// Static rather than const because initializeLocaleSpecificOverrides reassigns it, to 1.59
		/// for metric locales.
		/// </summary>
		public static double DEFAULT_CENTER_LINES_EXTENSION   		    = 1.5875;
		/// <summary>
		/// Also reassigned by the metric override, to the same 0.5.
		/// </summary>
		public static double DEFAULT_CENTER_LINES_GAP         		    = 0.5;
		public const  double DEFAULT_CENTER_LINES_LONG_DASH            = 5;
		
		public const bool   DEFAULT_AUTO_CREATE_BEND_CENTERS           = false;
		public const bool   DEFAULT_AUTO_CREATE_CENTER_LINES           = false;
		public const bool   DEFAULT_AUTO_CREATE_CENTER_MARKS           = false;
		public const bool   DEFAULT_AUTO_CREATE_COSMETIC_THREADS       = false;
		public const bool   DEFAULT_AUTO_PROJECT_DESIGN_DIMENSIONS	   = false;
		public const bool   DEFAULT_AUTO_CREATE_HOLE_CALLOUTS          = false;
		public const bool   DEFAULT_AUTO_CREATE_EXTERNAL_THREAD_CALLOUTS = false;
		/// <summary>
		/// True by default; the metric override sets it to false.
		/// </summary>
		public static bool   DEFAULT_USE_THIRD_ANGLE_PROJECTIONS		   = true;
		public const bool   DEFAULT_AUTO_CREATE_PCDs				   = true;
		/// <summary>
		/// Read from PitchCircleDiameterUV during type initialization.
		/// </summary>
		public static int    DEFAULT_PCD_REPRESENTATION_ID             = PitchCircleDiameterUV.BREAK_AT_CENTER;
		public static int    DEFAULT_PCD_LAYER_ID		               = 1; 
		public const bool   DEFAULT_SHOW_TANGENT_CENTER_MARKS		   = false;
		public const bool DEFAULT_AUTO_CREATE_LINEAR_PATTERN_CENTERS   = true;
		public const bool DEFAULT_ROTATE_LINEAR_PATTERN_CENTERS        = true;
		public  static int DEFAULT_LINEAR_PATTERN_CENTER_LAYER_ID      = 1;

		// Hatching Properties
		public const string HATCH_PATTERN_NAME_KEY    = "Hatch Pattern Name";
		public const string HATCH_PATTERN_KEY         = "Hatch Pattern";
		public const string HATCH_CATEGORY_KEY        = "Hatch Category";			
		public const string HATCHING_SCALE_KEY      = "Hatching Scale";
		public const string HATCHING_ANGLE_KEY      = "Hatching Angle";
		public const string HATCHING_WEIGHT_KEY     = "Hatching Line Weight";
		public const string HATCHING_COLOR_KEY      = "Hatching Color";
		public const string HATCHING_START_OFFSET_KEY      = "Hatching Start Offset";		
		public const string HATCH_AUTO_OFFSET_ANGLE_KEY    = "Offset Hatching Angles";
		public const string HATCHING_ANGLE_OFFSET_KEY      = "Hatching Angle Offset";

		/// <summary>
		/// Built by asking a new HatchPatternManager for its default pattern during type
		/// initialization. The metric override asks a second manager and replaces this value.
		/// </summary>
		public static HatchPattern DEFAULT_HATCH_PATTERN = (new HatchPatternManager()).DefaultPattern;
		public const string DEFAULT_HATCH_CATEGORY      = "Material";		
		public const double DEFAULT_HATCHING_SCALE       = 1;
		public const double DEFAULT_HATCHING_ANGLE       = 0;
		public const int    DEFAULT_HATCHING_WEIGHT      = 1;
		public const int    DEFAULT_HATCHING_COLOR       = -16777216;
		public const bool	DEFAULT_AUTO_OFFSET_HATCH_ANGLE = true;
		public const double DEFAULT_HATCHING_ANGLE_OFFSET = 30;
		public const double DEFAULT_HATCHING_START_OFFSET = 0;

		//Broken View Properties
		public const string BROKEN_VIEW_ANNOTATION_OFFSET_KEY		= "Broken View Annotation Offset";
		public const string BROKEN_VIEW_GAP_WIDTH_KEY				= "Broken View Gap Width";

		public const double DEFAULT_BROKEN_VIEW_ANNOTATION_OFFSET	= 2.54;
		public const double DEFAULT_BROKEN_VIEW_GAP_WIDTH			= 7.62;

		//Hole Callout Properties
		public const double DEFAULT_CALLOUT_TEXT_SIZE = 9.0;
		public const double DEFAULT_CALLOUT_DIAMETER = 9.525;

		//Detail View Properties
		public const string DETAIL_VIEW_LAYER_ID_KEY         = "Detail View Layer ID";
		public const string DETAIL_VIEW_ARROW_STYLE_KEY      = "Detail View Arrow Style";
		public const string DETAIL_VIEW_FONT_KEY             = "Detail View Font";
		public const string DETAIL_VIEW_ANNOTATION_FONT_KEY  = "Detail View Annotation Font";
		public const string DETAIL_VIEW_NAME_KEY			 = "Detail View Name";
		
		/// <summary>
		/// Each font default is a separate FontDescription built from
		/// ViewDefinitionProducer.TEXT_SIZE_FACTOR, so no two of these fields share an instance.
		/// </summary>
		public static readonly FontDescription DEFAULT_DETAIL_VIEW_FONT               = new FontDescription(ViewDefinitionProducer.TEXT_SIZE_FACTOR);
		public static readonly FontDescription DEFAULT_DETAIL_VIEW_ANNOTATION_FONT    = new FontDescription(ViewDefinitionProducer.TEXT_SIZE_FACTOR);
		/// <summary>
		/// Static readonly, so unlike the static int layer ids above it cannot be reassigned after
		/// type initialization.
		/// </summary>
		public static readonly int    DEFAULT_DETAIL_VIEW_LAYER_ID                    = 4;
		/// <summary>
		/// A localized prefix plus a {0} placeholder in composite-format style, looked up once
		/// during type initialization.
		/// </summary>
		public static          String DEFAULT_DETAIL_VIEW_NAME                        = LString.getLocalizedString("RENVONIX_DETAIL") + " {0}";

		//Section View Properties
		public const string SECTION_VIEW_STYLE_KEY                     = "Section View Style";
		public const string SECTION_VIEW_FONT_KEY                      = "Section View Font";
		public const string SECTION_VIEW_ANNOTATION_FONT_KEY           = "Section View Annotation Font";
		public const string SECTION_VIEW_NAME_KEY					   = "Section View Name";
		public const string SECTION_VIEW_LAYER_ID_KEY                  = "Section View Layer ID";
		public const string SECTION_VIEW_ARROW_LINKED_TO_FONT_KEY      = "Section View Arrow Linked To Font";
		public const string SECTION_VIEW_ARROW_LENGTH_KEY              = "Section View Arrow Length";
		public const string SECTION_VIEW_ARROW_WIDTH_KEY               = "Section View Arrow Width";
		public const string SECTION_VIEW_ARROW_TAIL_KEY                = "Section View Arrow Tail";
		public const string SECTION_VIEW_TRANSITIONS_WEIGHT_KEY        = "Section View Transitions Weight";
		public const string SECTION_VIEW_TRANSITIONS_LENGTH_KEY        = "Section View Transitions Length";

		public static readonly FontDescription DEFAULT_SECTION_VIEW_FONT              = new FontDescription(ViewDefinitionProducer.TEXT_SIZE_FACTOR);
		public static readonly FontDescription DEFAULT_SECTION_VIEW_ANNOTATION_FONT   = new FontDescription(ViewDefinitionProducer.TEXT_SIZE_FACTOR);
		/// <summary>
		/// 0 by default; the metric override sets it to 2.
		/// </summary>
		public static int    DEFAULT_SECTION_VIEW_STYLE                               = 0;
		/// <summary>
		/// The placeholder appears twice, so under composite formatting a single argument fills
		/// both sides of the hyphen.
		/// </summary>
		public static String DEFAULT_SECTION_VIEW_NAME                                = LString.getLocalizedString("RENVONIX_SECTION") + " {0}-{0}";
		public static readonly int    DEFAULT_SECTION_VIEW_LAYER_ID                   = 0;	
		public const  bool   DEFAULT_SECTION_VIEW_ARROW_LINKED_TO_FONT                = true;
		public const  double DEFAULT_SECTION_VIEW_ARROW_LENGTH                        = 7;
		public const  double DEFAULT_SECTION_VIEW_ARROW_WIDTH                         = 3.5;
		public const  double DEFAULT_SECTION_VIEW_ARROW_TAIL                          = 3.5;
		public const  double DEFAULT_SECTION_VIEW_TRANSITIONS_WEIGHT                  = 1.0;
		public const  double DEFAULT_SECTION_VIEW_TRANSITONS_LENGTH                   = 10.0;

		//View Scale Note Properties
		public const string VIEW_SCALE_NOTE_FONT_KEY                   = "View Scale Note Font";
		public const string VIEW_SCALE_NOTE_CAPTION_KEY                = "View Scale Note Caption";
		public const string VIEW_SCALE_NOTE_SEPARATOR_KEY              = "View Scale Note Separator";

		public static readonly FontDescription DEFAULT_VIEW_SCALE_NOTE_FONT           = new FontDescription(ViewDefinitionProducer.TEXT_SIZE_FACTOR);
		/// <summary>
		/// Localized once at type initialization; the separator beside it is a fixed colon.
		/// </summary>
		public static String DEFAULT_VIEW_SCALE_NOTE_CAPTION                          = LString.getLocalizedString("RENVONIX_VIEW_SCALE"); 
		public const  string DEFAULT_VIEW_SCALE_NOTE_SEPARATOR                        = ":"; 

		/// <summary>
		/// C# runs all the static field initializers above before this body, so the overrides
		/// replace finished defaults. Any exception is logged and swallowed so the type still
		/// initializes, keeping whatever defaults were set before the failure.
		/// </summary>
		static DetailingConstants()
		{
			try
			{
				initializeLocaleSpecificOverrides();
			}
			catch(Exception e)
			{
				ApplicationContext.logException(e);
			}
		}

		private static void initializeLocaleSpecificOverrides()
		{
			// Only the metric branch changes anything; otherwise every declared default stands.
			if(Localizer.useMetric())
			{
				DEFAULT_USE_THIRD_ANGLE_PROJECTIONS = false;
				DEFAULT_SECTION_VIEW_STYLE  = 2;
				DEFAULT_HATCH_PATTERN       = (new HatchPatternManager()).DefaultPattern;
				DEFAULT_CENTER_LINES_EXTENSION = 1.59;
				DEFAULT_CENTER_LINES_GAP       = 0.5;
			}
		}
		
	}
}
