/*
 * Defines the string keys for annotation, BOM callout, datum, intersection-decorator and
 * hole-callout settings, together with their default values. The length and size defaults are
 * mutable statics rather than constants so that the static constructor can replace them with
 * metric values when Localizer.useMetric() reports metric. Any exception raised during that check
 * is logged, and the original defaults are kept.
 */
namespace com.renvonix.engineering;

using com.renvonix.utils;
using com.renvonix.executive.locale;

using System.Drawing;

public class AnnotationConstants
{

    /* Annotation keys */
    public const string ANNOTATION_ARROW_LENGTH_KEY = "Annotation Arrow Length";
    public const string ANNOTATION_ARROW_STYLE_KEY = "Annotation Arrow Style";
    public const string ANNOTATION_ARROW_WIDTH_KEY = "Aannotation Arrow Width";
    public const string ANNOTATION_FONT_DESCRIPTION_KEY = "Annotation Font";
    public const string ANNOTATION_FONT_COLOR_KEY = "Annotation Font Color";
    public const string ANNOTATION_BENT_LEADER_KEY = "Annotation Bent Leader";

    public const string BOM_FONT_DESCRIPTION_KEY = "Bom Callout Font";
    public const string BOM_SHAPE_KEY = "Bom Callout Shape";
    public const string BOM_SIZE_KEY = "Callout Diameter";

    public const string DATUM_ARROW_STYLE_KEY = "Datum Arrow Style";
    public const string DATUM_ARROW_WIDTH_KEY = "Datum Arrow Width";
    public const string DATUM_TARGET_ARROW_STYLE_KEY = "Datum Target Arrow Style";

    public const string INTERSECTION_DECORATOR_LAYER_ID_KEY = "Intersection Decorator Layer ID";
    public const string INTERSECTION_DECORATOR_SHAPE_KEY = "Intersection Decorator Shape";
    
    public const string HOLE_CALLOUT_X_FORMAT_KEY = "Hole Callout X Format";

    /* Default annotation options values */
    public const int DEFAULT_ANNOTATION_ARROW_STYLE = 13;
    /// <summary>
    /// Not readonly, so the static constructor can overwrite it; because C# runs an explicit static
    /// constructor before any static member is read, callers only ever see the value after
    /// localisation.
    /// </summary>
    public static double DEFAULT_ANNOTATION_ARROW_LENGTH = 1.524;
    public static double DEFAULT_ANNOTATION_ARROW_WIDTH = 0.635;
    public const bool DEFAULT_ANNOTATION_BENT_LEADER = true;
    /// <summary>
    /// A single shared default-constructed FontDescription instance.
    /// </summary>
    public static readonly FontDescription DEFAULT_ANNOTATION_FONT = new FontDescription();
    /// <summary>
    /// Black in the integer colour form that annotationFontColor holds, produced by ColorScheme.
    /// </summary>
    public static readonly int DEFAULT_ANNOTATION_FONT_COLOR = ColorScheme.convertWFCColorToColorInt(System.Drawing.Color.Black);

    public static readonly int DEFAULT_BOM_CALLOUT_SHAPE = 0;
    public static double DEFAULT_BOM_CALLOUT_SIZE = 9.525;
    public static readonly FontDescription DEFAULT_BOM_CALLOUT_FONT = new FontDescription();

    public const int DEFAULT_DATUM_ARROW_STYLE = 16;
    public static double DEFAULT_DATUM_ARROW_WIDTH = 1.524;
    public const double DATUM_ARROW_LENGTH_RATIO = 0.866;
    public const int DEFAULT_DATUM_TARGET_ARROW_STYLE = 21;

    public const int DEFAULT_INTERSECTION_DECORATOR_LAYER_ID = 1;
    public const int DEFAULT_INTERSECTION_DECORATOR_SHAPE =
        3;
    public const AnnotationOptions.HoleCalloutXFormat DEFAULT_HOLE_CALLOUT_X_FORMAT =
        AnnotationOptions.HoleCalloutXFormat.LowerCaseX;

    //adjust metric-related values here. Keep measurements in mm as the default is imperial
    private static void initializeLocaleSpecificOverrides()
    {
        // Only the two annotation arrow sizes, the datum arrow width and the BOM callout size
        // change; styles, ratios and other defaults stay the same.
        if (Localizer.useMetric()) //if it is metric, regenerate defaults...
        {
            // Annotations
            DEFAULT_ANNOTATION_ARROW_LENGTH = 3.0;
            DEFAULT_ANNOTATION_ARROW_WIDTH = 1.0;

            //Datum Annotations
            DEFAULT_DATUM_ARROW_WIDTH = 3.0;
            DEFAULT_BOM_CALLOUT_SIZE = 10.0;
        }
    }

    static AnnotationConstants()
    {
        try
        {
            // The catch keeps a failed locale check from failing type initialisation, so the class
            // still loads with its unmodified defaults.
            initializeLocaleSpecificOverrides();
        }
        catch (System.Exception ex)
        {
            ApplicationContext.logException(ex);
        }
    }
}
