namespace com.renvonix.engineering;

using com.renvonix.utils;
using com.renvonix.geometry;
using com.renvonix.executive.locale;

/// <summary>
/// Default values of the dimension style and dimension options, and the ids shared by the
/// dimension classes. Lengths are in millimetres; each imperial default is a whole multiple of
/// 0.127 mm (1/200 inch), as in AnnotationConstants.
/// </summary>
public class DimensionConstants
{
    /// <summary>
    /// Which handle of a dimension is being dragged.
    /// </summary>
    public enum DragPointID
    {
        Undefined,
        FalseStart,
        FalseEnd,
        FalseCenter,
        LinearJog
    }

    /// <summary>
    /// Which figures of other dimensions cut gaps into a dimension: only their arrow lines, or
    /// all their lines and arcs.
    /// </summary>
    public enum DimensionGapStyle
    {
        ArrowLines,
        AllFigures
    }

    public const string DEFAULT_DEFAULT_DIMENSION_STYLE_NAME = "Default";

    public static double DEFAULT_ARROW_LENGTH = 1.524;
    public static double DEFAULT_ARROW_WIDTH = 0.635;
    public static double DEFAULT_DIMENSION_LINE_OVERSHOOT = 0.0;
    public static double DEFAULT_EXTENSION_GAP = 0.762;
    public static double DEFAULT_EXTENSION_OVERSHOOT = 1.524;
    public static double DEFAULT_SHOULDER_LENGTH = 3.175;
    public static double DEFAULT_TEXT_GAP = 0.762;
    public static double DEFAULT_INTERSECTION_GAP_WIDTH = 0.762;

    /// <summary>0: horizontal (see DimensionStyle.dimLinePlacement)</summary>
    public const int DEFAULT_DIMENSION_LINE_PLACEMENT = 0;
    /// <summary>0: centered (see DimensionStyle.annotationPlacement)</summary>
    public const int DEFAULT_DIMENSION_ANNOTATION_PLACEMENT = 0;
    /// <summary>0: normal (see DimensionStyle.diametricDimensionOption)</summary>
    public const int DEFAULT_DIAMETRIC_DIMENSION = 0;

    public const int DEFAULT_CHAMFER_DIMENSION_FORMAT = 0;
    public const int DEFAULT_CHAMFER_DIMENSION_SEPARATOR = 0;
    public const int DEFAULT_CHAMFER_DIMENSION_ANNOTATION_PLACEMENT = 0;

    public const ForeshortenedStyle DEFAULT_RADIAL_FORESHORTENED_STYLE = ForeshortenedStyle.Jogged;
    public const ForeshortenedStyle DEFAULT_LINEAR_FORESHORTENED_STYLE = ForeshortenedStyle.Jogged;
    public const bool DEFAULT_RADIAL_FORESHORTENED_INCLUDE_CENTER_MARK = true;
    public static readonly AngleUV DEFAULT_RADIAL_FORESHORTENED_JOG_ANGLE = AngleUV.fromDegrees(45.0);

    public const bool DEFAULT_CHAINED_ORDINATE = false;
    public const bool DEFAULT_SHOW_NEGATIVE_ORDINATE_VALUES = false;
    public const DimensionGapStyle DEFAULT_DIMENSION_GAP_STYLE = DimensionGapStyle.ArrowLines;

    public static readonly FontDescription DEFAULT_DIMENSION_TEXT_FONT = new FontDescription();

    /// <summary>Prefixes used when no unit options give the diameter or radius symbol.</summary>
    public static readonly string DIAMETER_STRING = UnitOptions.DEFAULT_DIAMETER_SYMBOL;
    public static readonly string RADIUS_STRING = UnitOptions.DEFAULT_RADIUS_SYMBOL;

    //adjust metric-related values here. Keep measurements in mm as the default is imperial
    private static void initializeLocaleSpecificOverrides()
    {
        if (Localizer.useMetric())
        {
            DEFAULT_ARROW_LENGTH = 3.0;
            DEFAULT_ARROW_WIDTH = 1.0;
            DEFAULT_EXTENSION_GAP = 1.0;
            DEFAULT_EXTENSION_OVERSHOOT = 2.0;
            DEFAULT_SHOULDER_LENGTH = 5.0;
            DEFAULT_TEXT_GAP = 1.0;
            DEFAULT_INTERSECTION_GAP_WIDTH = 1.0;
        }
    }

    static DimensionConstants()
    {
        try
        {
            initializeLocaleSpecificOverrides();
        }
        catch (System.Exception ex)
        {
            ApplicationContext.logException(ex);
        }
    }
}
