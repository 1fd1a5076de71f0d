using System;

using com.renvonix.executive.locale;
using com.renvonix.utils;

using Microsoft.Win32;

namespace com.renvonix.engineering
{
  /// <summary>
  /// This class holds options related to measurements. There are two main pieces of
  /// information that it has to deal with - the system's basic settings and the settings related
  /// to the currently open document. Everywhere in this module, when we say system, we mean exactly that;
  /// when we say document, we mean the model or drawing that's the focus of the current application. In Renvonix
  /// Design, everything is really a system option. However, that's not how this will play out in Renvonix.NET - 
  /// Since there might (and likely will) be many documents open simultaneously, it would be unreasonable to let
  /// many different settings be active (and tear up the UI accordingly) when a new document is selected. Because, however,
  /// we want to preserve the feel of Renvonix Design, we will manage this by monitoring the currently re-focused document and
  /// its module level settings. Then, necessary, immutable information will be stored in this object. <P>
  /// 
  /// Note that whenever you're setting and getting the current, associated measurement factory in this class, there is
  /// a dependency on BaseFormat sitting in the UI to let us know whenever the user had made a UI units change. In other words,
  /// we can't monitor it from here, because only the UI has the intelligence to know what new format to use.
  /// </summary>
  [Serializable]
  public class UnitOptions : OptionsStructure
  {
    public const int APPLY_CHANGES_TO_DOCUMENT = 0;
    public const int APPLY_CHANGES_TO_SYSTEM = 1;
    public const int APPLY_CHANGES_TO_DOCUMENT_AND_SYSTEM = 2;
    public const String DEFAULT_UNITS = "Default Units";
    public const String ANGLE_INCREMENTS = "Angle Increments";
    private const String DISTANCE_INCREMENTS = "Distance Increments";
    public const String DISTANCE_INCREMENTS_V7 = "Distance Increment V7";
    public const String DISTANCE_FORMAT = "Distance Format";
    public const String ANGLE_FORMAT = "Angle Format";
    public const String VOLUME_FORMAT = "Volume Format";
    public const String MASS_FORMAT = "Mass Format";
    public const String DISTANCE_UNIT = "Distance Units";
    public const String ANGLE_UNIT = "Angle Units";
    public const String DISTANCE_PRECISION_KEY = "Distance Precision";
    public const String SEGMENT_FORMAT_KEY = "Segment Format";
    public const String ANGLE_PRECISION_KEY = "Angle Precision";
    public const String SHOW_DIMENSION_UNITS = "Show Dimension Units";
    public const String AUTO_EXPLODE_DISTANCE = "Auto Explode Distance";
    public const String TEXT_SIZE_KEY = "Text Size";
    public const String SHOW_LEADING_ZERO_KEY = "Show Leading Zero";
    public const String TRAILING_ZEROS_STATUS_KEY = "Trailing Zeros Status";
    public const String TEXT_SIZE_IN_POINTS_KEY = "Text Size In Points";
    public const String USE_ADAPTIVE_MESHING = "Use Adaptive Meshing";
    public const String SEGMENTS_PER_CIRCLE = "Segments Per Circle";
    public const String MASS_PROPERTIES_ACCURACY = "Mass Properties Accuracy";
    public const String MASS_UNIT = "Mass Units";
    public const String DENSITY = "Density";
    public const String DENSITY_MASS_UNIT = "Density Mass Units";
    public const String DENSITY_DISTANCE_UNIT = "Density Distance Units";
    public const String USE_DENSITY_MATERIAL = "Use Density Material";
    public const String DENSITY_MATERIAL_NAME = "Density Material Name";
    public const String APPLY_MATERIAL_TO_PART_DATA = "Apply Material to Part Data";
    public const String AD_DEFAULT_MATERIAL = "Default Material";
    public const String DUAL_DISTANCE_FORMAT = "Dual Distance Format";
    public const String SHOW_DUAL_LEADING_ZERO_KEY = "Dual Show Leading Zero";
    public const String DUAL_TRAILING_ZEROS_STATUS_KEY = "Dual Trailing Zeros Status";
    public const String SHOW_DUAL_KEY = "Show Dual Dimensions";
    public const String DUAL_PLACEMENT_KEY = "Dual Placement";
    public const String DUAL_DISTANCE_UNIT_KEY = "Dual Distance Units";
    public const String DUAL_DISTANCE_PRECISION_KEY = "Dual Distance Precision";
    public const String DUAL_SEGMENT_FORMAT_KEY = "Dual Segment Format";
    public const String DUAL_ANGLE_UNIT_KEY = "Dual Angle Untis";
    public const String DUAL_ANGLE_PRECISION_KEY = "Dual Angle Precision";
    public const String DIAMETER_SYMBOL_KEY = "Diameter Symbol";
    public const String RADIUS_SYMBOL_KEY = "Radius Symbol";
    public const String THRU_SYMBOL_KEY = "THRU Symbol";
    public const String MIN_SYMBOL_KEY = "MIN Symbol";
    public const String MAX_SYMBOL_KEY = "MAX Symbol";

    private MeasurementFactory currentDistanceFactory = new MeasurementFactory(new DistanceDelimiterSet(null));
    private MeasurementFactory currentDualDistanceFactory = new MeasurementFactory(new DistanceDelimiterSet(null));
    private MeasurementFactory currentVolumeFactory = new MeasurementFactory(new DistanceDelimiterSet(null));
    private MeasurementFactory currentAngleFactory = new MeasurementFactory(new AngleDelimiterSet(null));
    private MeasurementFactory currentMassFactory = new MeasurementFactory(new MassDelimiterSet(null));
    private double defaultAngleIncrement = DEFAULT_ANGLE_INCREMENT;
    private double defaultDistanceIncrement = DEFAULT_DISTANCE_INCREMENT;
    private double defaultTextSize = DEFAULT_TEXT_SIZE;
    private bool defaultTextSizeInPoints;
    private int currentUnitMode;
    private int currentMassUnits;
    private DimensionStyle localWorkspaceDefaultDimStyle;
    private bool showEquations;
    private DimensionConstants.DimensionGapStyle dimensionGapStyle;

    public static string RENVONIX_STARTUP_MODEL_UNITS;
    public static readonly string RENVONIX_STARTUP_DRAWING_UNITS = IRenvonixUnitsConstants.MILLIMETERS_STRING;
    public static int RENVONIX_STARTUP_DISPLAY_UNITS = INCHES;
    private static string RENVONIX_STARTUP_DISPLAY_UNITS_STRING = DelimiterSet.SPECIAL_INCHES_STRING;
    public static int RENVONIX_STARTUP_ANGLE_UNITS = DEGREES;
    public static int RENVONIX_STARTUP_DUAL_ANGLE_UNITS = RADIANS;
    public static int RENVONIX_STARTUP_DUAL_DISPLAY_UNITS = MILLIMETERS;
    private static string RENVONIX_STARTUP_DUAL_DISPLAY_UNITS_STRING = DelimiterSet.MILLIMETERS_STRING;
    public const int SMART = 0;
    public const int SHOW = 1;
    public const int SUPPRESS = 2;

    public const int METRIC_MODE = 0;
    public const int ENGLISH_MODE = 1;

    public const int INVALID_UNITS = -1;
    public const int MILLIMETERS = 0;
    public const int CENTIMETERS = 1;
    public const int METERS = 2;
    public const int INCHES = 3;
    public const int FEET = 4;
    public const int FEET_AND_INCHES = 5;

    public const int DEGREES = 0;
    public const int DEGREES_MINUTES = 1;
    public const int DEGREES_MINUTES_SECONDS = 2;
    public const int RADIANS = 3;

    public const int KILOGRAMS = 0;
    public const int GRAMS = 1;
    public const int LBM = 2;

    public const double DEFAULT_AUTO_EXPLODE_DISTANCE = .1;

    public const double ACCURACY_LOW = .1;
    public const double ACCURACY_MEDIUM = .01;
    public const double ACCURACY_HIGH = .001;
    public const double ACCURACY_VERYHIGH = .0001;

    public const bool DEFAULT_SHOW_DIMENSION_UNITS = false;
    public static readonly double DEFAULT_TEXT_SIZE = TextConstants.DEFAULT_TEXT_FONTSIZE;
    public static bool DEFAULT_SHOW_LEADING_ZERO = false;
    public const bool DEFAULT_TEXT_SIZE_IN_POINTS = false;
    public static int DEFAULT_TRAILING_ZEROS_STATUS = SHOW;
    public const int DEFAULT_SEGMENTS_PER_CIRCLE = 60;
    public const bool DEFAULT_USE_ADAPTIVE_MESHING = false;

    public const double DEFAULT_DENSITY = 1;
    public const int DEFAULT_MASS_UNIT = 0;
    public const bool DEFAULT_USE_DENSITY_MATERIAL = false;
    public const int DEFAULT_DENSITY_MASS_UNIT = 400; // kg
    public const int DEFAULT_DENSITY_DISTANCE_UNIT = 201; // m
    public const double DEFAULT_MASS_PROPERTIES_ACCURACY = .01;
    public const bool DEFAULT_APPLY_MATERIAL_TO_PART_DATA = true;

    public const int DEFAULT_DISTANCE_PRECISION = 3;
    public const int DEFAULT_SEGMENT_FORMAT = 0;

    public const int DEFAULT_ANGLE_PRECISION = 2;
    public static readonly double DEFAULT_ANGLE_INCREMENT = (Math.PI / 180.0);
    public const double DEFAULT_DISTANCE_INCREMENT = (.1);
    public static readonly string DEFAULT_DIAMETER_SYMBOL = LString.getLocalizedString("RENVONIX_SYMBOL_DIAMETER_DEFAULT");
    public static readonly string DEFAULT_RADIUS_SYMBOL = LString.getLocalizedString("RENVONIX_SYMBOL_RADIUS_DEFAULT");
    public static readonly string DEFAULT_THRU_SYMBOL = LString.getLocalizedString("RENVONIX_SYMBOL_THRU_DEFAULT");
    public static readonly string DEFAULT_MIN_SYMBOL = LString.getLocalizedString("RENVONIX_SYMBOL_MIN_DEFAULT");
    public static readonly string DEFAULT_MAX_SYMBOL = LString.getLocalizedString("RENVONIX_SYMBOL_MAX_DEFAULT");

    public const bool DEFAULT_SHOW_DUAL_DIMENIONS = false;
    public static bool DEFAULT_SHOW_DUAL_LEADING_ZERO = false;
    public static int DEFAULT_DUAL_TRAILING_ZEROS_STATUS = 1; // true
    public const int DEFAULT_DUAL_PLACEMENT = 1;

    public const float MIN_FONT_SIZE_IN_POINTS = 4f;
    public const int MIN_PRECISION = 0;
    public const int MAX_PRECISION = 6;

    public const int MIN_DENOMINATOR = 2;
    public const int MAX_DENOMINATOR = 256;
    public static readonly double EPSILON = (((((double)(1.0)) / Math.Pow(10, 7))));

    /// <summary>
    /// Runs once per type. RENVONIX_STARTUP_MODEL_UNITS is assigned in finally, so it is set to
    /// centimeters even if the registry read or the locale override throws. A registry value is
    /// taken only when DelimiterSet recognises it as a unit.
    /// </summary>
    static UnitOptions()
    {
      string initialModelUnits = DelimiterSet.CENTIMETERS_STRING;

      try
      {
        // This must run before setPrototypeDefaults reads the startup display units and the
        // trailing and leading zero defaults, since it overwrites those statics for metric
        // locales.
        initializeLocaleSpecificOverrides();

        // Get user preferred model units from user profile
        RegistryKey key = ApplicationContext.getRenvonixRegistryKeyFromCurrentUser(false).OpenSubKey("ModelUnits");
        if (key != null)
        {
          String modelUnits = (string)key.GetValue("ModelUnits");
          if (DelimiterSet.getInternalUnitIndex(modelUnits) != -1)
          {
            initialModelUnits = modelUnits;
          }
        }
      }
      catch (Exception ex)
      {
        ApplicationContext.logException(ex);
      }
      finally
      {
        RENVONIX_STARTUP_MODEL_UNITS = initialModelUnits;
      }
    }

    public virtual MeasurementFactory CurrentAngleFactory
    {
      get
      {
        return currentAngleFactory;
      }
      set
      {
        currentAngleFactory = value;
      }
    }


    /// <summary>
    /// Gets the current angle units*
    /// </summary>
    /// <returns> the current angle units </returns>
    public virtual int CurrentAngleUnits
    {
      // These properties delegate to the local default dimension style, which is null until the
      // two-argument initialize has run.
      get
      {
        return localWorkspaceDefaultDimStyle.getExternalAngleUnits(false);
      }
      set
      {
        localWorkspaceDefaultDimStyle.setAngleUnits(value, false);
      }
    }

    public virtual MeasurementFactory CurrentDistanceFactory
    {
      get
      {
        return currentDistanceFactory;
      }
      set
      {
        currentDistanceFactory = value;
      }
    }

    public virtual MeasurementFactory CurrentDualDistanceFactory
    {
      get
      {
        return currentDualDistanceFactory;
      }
      set
      {
        currentDualDistanceFactory = value;
      }
    }

    public virtual MeasurementFactory CurrentVolumeFactory
    {
      get
      {
        return currentVolumeFactory;
      }
      set
      {
        currentVolumeFactory = value;
      }
    }

    public virtual MeasurementFactory CurrentMassFactory
    {
      get
      {
        return currentMassFactory;
      }
      set
      {
        currentMassFactory = value;
      }
    }

    public virtual int CurrentUnitMode
    {
      get
      {
        return currentUnitMode;
      }
      set
      {
        currentUnitMode = value;
      }
    }


    /// <summary>
    /// Gets the default angle increment. This is a double value that represents the default radian
    /// change that occurs between clockwise/counter-clockwise movement during mouse input. </summary>
    /// <returns> the default angle increment, a double value
    /// </returns>

    public virtual double DefaultAngleIncrement
    {
      get
      {
        return defaultAngleIncrement;
      }
      set
      {
        defaultAngleIncrement = value;
      }
    }


    /// <summary>
    /// Gets the default scalar distance increment. <P>
    /// 
    /// This is a double value that represents the default distance change that occurs between 
    /// increase/decrease of the x/y/z coordinate inputs </summary>
    /// <returns> the default distance increment, a double value </returns>

    public virtual double DefaultDistanceIncrement
    {
      get
      {
        return defaultDistanceIncrement;
      }
      set
      {
        defaultDistanceIncrement = value;
      }
    }


    /// <summary>
    /// Gets the default dual dimension positioning flag. <P>
    /// 
    /// This is an integer value that represents if the dual dimension shows above the primary dimension 
    /// or not.  The constant DUAL_DIM_ABOVE_PRIMARY should be used to decipher the value, in the case it is not
    /// obvious.
    /// </summary>
    /// <returns> the default dual dimension positioning flag </returns>
    public virtual int DefaultDualPlacement
    {
      get
      {
        return localWorkspaceDefaultDimStyle.dualDimPosition;
      }
      set
      {
        localWorkspaceDefaultDimStyle.dualDimPosition = value;
      }
    }


    /// <summary>
    /// Gets the default dimension unit display choice. <P>
    /// 
    /// This is a boolean value that represents the display of each dimension's delimeter
    /// in the sketcher.
    /// </summary>
    /// <returns> the default dimension unit display choice </returns>

    public virtual bool DefaultShowDimensionUnits
    {
      get
      {
        return localWorkspaceDefaultDimStyle.showDimensionUnits;
      }
      set
      {
        localWorkspaceDefaultDimStyle.showDimensionUnits = value;
      }
    }


    /// <summary>
    /// Gets the default dual dimension display choice. <P>
    /// 
    /// This is an booleanvalue that represents the display of each dual dimension
    /// in the sketcher.
    /// </summary>
    /// <returns> the default dual dimension display choice </returns>

    public virtual bool DefaultShowDualDimensions
    {
      get
      {
        return localWorkspaceDefaultDimStyle.showDualDimensions;
      }
      set
      {
        localWorkspaceDefaultDimStyle.showDualDimensions = value;
      }
    }


    /// <summary>
    /// Gets the default dual dimension leading zero display choice. <P>
    /// 
    /// This is an booleanvalue that represents the display of each dual dimension's leading zero
    /// in the sketcher.
    /// </summary>
    /// <returns> the default dual dimension leading zero decimal display choice </returns>

    public virtual bool DefaultShowDualLeadingZero
    {
      get
      {
        return localWorkspaceDefaultDimStyle.showDualLeadingZero;
      }
      set
      {
        localWorkspaceDefaultDimStyle.showDualLeadingZero = value;
      }
    }


    /// <summary>
    /// Gets the default leading zero display choice. <P>
    /// 
    /// This is an booleanvalue that represents the display of each dimension's leading zero
    /// in the sketcher.
    /// </summary>
    /// <returns> the default leading zero decimal display choice </returns>

    public virtual bool DefaultShowLeadingZero
    {
      get
      {
        return localWorkspaceDefaultDimStyle.showPrimaryLeadingZero;
      }
      set
      {
        localWorkspaceDefaultDimStyle.showPrimaryLeadingZero = value;
      }
    }


    /// <summary>
    /// Gets the default dimension text size. <P>
    /// 
    /// This is a double value that represents the default font size for a dimension in 
    /// the sketcher.
    /// </summary>
    /// <returns> the default dimensipn text size </returns>

    public virtual double DefaultTextSize
    {
      get
      {
        return defaultTextSize;
      }
    }

    public virtual bool DefaultTextSizeInPoints
    {
      get
      {
        return defaultTextSizeInPoints;
      }
    }

    /// <summary>
    /// Gets the default display choice for trailing zeros. <P>
    /// 
    /// This is an
    /// integer value that represents the presentation of a dimension's trailing zeros
    /// within the current document.
    /// </summary>
    /// <returns> the default trailing zeros display choice </returns>

    public virtual int DefaultTrailingZerosStatus
    {
      // Reports 2 (SUPPRESS) when trailing zeros are hidden and 1 otherwise. The setter treats
      // every value except 1 as hide, so 0 (SMART) and 2 both turn zeros off.
      get
      {
        if (localWorkspaceDefaultDimStyle.showPrimaryDimTrailingZeros == false)
        {
          return 2; // obsolete - kept for conversions backward compatibility only 
        }
        return 1; // otherwise - set it to true
      }
      set
      {
        // obsolete - kept for backward compatibility only
        localWorkspaceDefaultDimStyle.showPrimaryDimTrailingZeros = (value == 1) ? true : false;
      }
    }

    /// <summary>
    /// Gets the default display choice for dual trailing zeros. <P>
    /// 
    /// This is an
    /// integer value that represents the presentation of a dual dimension's trailing zeros
    /// within the current document.
    /// </summary>
    /// <returns> the default trailing zeros display choice </returns>

    public virtual int DefaultDualTrailingZerosStatus
    {
      get
      {
        if (localWorkspaceDefaultDimStyle.showDualDimTrailingZeros == false)
        {
          return 2; // obsolete - kept for conversions backward compatibility only 
        }
        return 1; // otherwise - set it to true
      }
      set
      {
        // obsolete - kept for conversions backward compatibility only
        localWorkspaceDefaultDimStyle.showDualDimTrailingZeros = (value == 1) ? true : false;
      }
    }

    /// <summary>
    /// Gets the display choice for units. <P>
    /// 
    /// this describes if the units are on or off.
    /// </summary>
    /// <returns> the enum choice </returns>
    public virtual bool ShowDimensionUnits
    {
      get
      {
        return localWorkspaceDefaultDimStyle.showDimensionUnits;
      }
    }

    /// <summary>
    /// Gets the display choice for equations. <P>
    /// 
    /// this describes if the equations are on or off.
    /// </summary>
    /// <returns> the enum choice </returns>
    public virtual bool ShowEquations
    {
      get
      {
        return showEquations;
      }
    }


    /// <summary>
    /// Gets the display choice for Dimension Gap Style </summary>
    /// <returns> the enum choice </returns>
    public DimensionConstants.DimensionGapStyle DimensionGapStyle
    {
      get
      {
        return dimensionGapStyle;
      }
    }

    public virtual String DiameterSymbol
    {
      get
      {
        return localWorkspaceDefaultDimStyle.diameterSymbol;
      }
      set
      {
        localWorkspaceDefaultDimStyle.diameterSymbol = value;
      }
    }
    public virtual String RadiusSymbol
    {
      get
      {
        return localWorkspaceDefaultDimStyle.radiusSymbol;
      }
      set
      {
        localWorkspaceDefaultDimStyle.radiusSymbol = value;
      }
    }
    public virtual String THRUSymbol
    {
      get
      {
        return localWorkspaceDefaultDimStyle.thruSymbol;
      }
      set
      {
        localWorkspaceDefaultDimStyle.thruSymbol = value;
      }
    }
    public virtual String MINSymbol
    {
      get
      {
        return localWorkspaceDefaultDimStyle.minSymbol;
      }
      set
      {
        localWorkspaceDefaultDimStyle.minSymbol = value;
      }
    }
    public virtual String MAXSymbol
    {
      get
      {
        return localWorkspaceDefaultDimStyle.maxSymbol;
      }
      set
      {
        localWorkspaceDefaultDimStyle.maxSymbol = value;
      }
    }

    /// <summary>
    /// Profiles from Design versions before 6.100 saved the angle spinner step in degrees. This
    /// rewrites it in radians, for example 5 becomes about 0.0873. Any failure, including an
    /// unparsable value, is swallowed and leaves the profile as it was.
    /// </summary>
    public static void adjustAngleSpinnerIncrement(Profile inputProfile)
    {
      if (inputProfile == null)
      {
        return;
      }

      try
      {
        string version = (string)inputProfile.getValue("stepFileVersion");
        if (version == null)
        {
          return;
        }

        ProductVersion lastVersion = new ProductVersion(version);
        // There was never a Design 6.100
        if ((lastVersion.MajorVersion <= 6) && (lastVersion.MinorVersion < 100))
        {
          // Upgrade Angle Increment value.
          object anglevalue = inputProfile.getValue(UnitOptions.ANGLE_INCREMENTS);
          double? angleInc = null;
          if (anglevalue is double)
          {
            angleInc = (double)anglevalue;
          }
          else if (anglevalue is String)
          {
            // Double.Parse uses the current culture, so a string saved with a different decimal
            // separator throws, and the catch below ends the upgrade silently.
            angleInc = Double.Parse((String)anglevalue);
          }
          if (angleInc == null)
          {
            return;
          }

          double newAngleInc = (Math.PI / 180) * angleInc.Value;
          inputProfile.setValue(UnitOptions.ANGLE_INCREMENTS, newAngleInc);
        }
      }
      catch (Exception)
      {
      }
    }

    // migration behaviors are only expected to execute on the user profile, never the document profile
    public static void migrateToV91(Profile inputProfile)
    {
      if (inputProfile == null)
      {
        return;
      }

      try
      {
        // get the previous product version
        string version = (string)inputProfile.getValue("stepFileVersion");
        ProductVersion lastVersion = null;
        if (version != null)
        {
          lastVersion = new ProductVersion(version);
        }
        if (lastVersion == null)
        {
          // can't determine last version
          // skip migration
          return;
        }

        // migration needed if previous product version was older than 9.1
        if (lastVersion.MajorVersion > 9)
        {
          // skip migration
          return;
        }
        if ((lastVersion.MajorVersion == 9) && (lastVersion.MinorVersion >= 1))
        {
          // skip migration
          return;
        }

        // added default dim style as a user profile setting
        inputProfile.setValue("Default Dimension Style Id", 0);
        inputProfile.setValue("Default Dimension Style Name", DimensionConstants.DEFAULT_DEFAULT_DIMENSION_STYLE_NAME);

        // migrate distance format driven primary dim format settings
        object measurementFormatAsObject = inputProfile.getValue(UnitOptions.DISTANCE_FORMAT);
        if (measurementFormatAsObject is MeasurementFormat)
        {
          MeasurementFormat distanceFormat = (MeasurementFormat)measurementFormatAsObject;
          int distancePrecision = distanceFormat.PrimaryPrecision;
          int distanceSegmentType = distanceFormat.PrimarySegmentType;
          bool showParenthesis = distanceFormat.ShowParenthesis;
          inputProfile.setValue(UnitOptions.DISTANCE_PRECISION_KEY, distancePrecision);
          inputProfile.setValue(UnitOptions.SEGMENT_FORMAT_KEY, distanceSegmentType);
          inputProfile.setValue("Dimension Show Parenthesis", showParenthesis);
        }

        // migrate angle format driven angle precision
        measurementFormatAsObject = inputProfile.getValue(UnitOptions.ANGLE_FORMAT);
        if (measurementFormatAsObject is MeasurementFormat)
        {
          MeasurementFormat angleFormat = (MeasurementFormat)measurementFormatAsObject;
          int anglePrecision = angleFormat.PrimaryPrecision;
          inputProfile.setValue(UnitOptions.ANGLE_PRECISION_KEY, anglePrecision);
        }

        // migrate distance format driven primary dual dim format settings
        measurementFormatAsObject = inputProfile.getValue(UnitOptions.DUAL_DISTANCE_FORMAT);
        if (measurementFormatAsObject is MeasurementFormat)
        {
          MeasurementFormat distanceFormat = (MeasurementFormat)measurementFormatAsObject;
          int distancePrecision = distanceFormat.PrimaryPrecision;
          int distanceSegmentType = distanceFormat.PrimarySegmentType;
          inputProfile.setValue(UnitOptions.DUAL_DISTANCE_PRECISION_KEY, distancePrecision);
          inputProfile.setValue(UnitOptions.DUAL_SEGMENT_FORMAT_KEY, distanceSegmentType);
        }

        // migrate primary dim trailing zeros show/suppress flag
        measurementFormatAsObject = inputProfile.getValue(UnitOptions.TRAILING_ZEROS_STATUS_KEY);
        if (measurementFormatAsObject is int)
        {
          bool showTrailingZeros = ((int)measurementFormatAsObject == 1) ? true : false;
          inputProfile.setValue(UnitOptions.TRAILING_ZEROS_STATUS_KEY, showTrailingZeros);
        }

        // migrate dual dim trailing zeros show/suppress flag
        measurementFormatAsObject = inputProfile.getValue(UnitOptions.DUAL_TRAILING_ZEROS_STATUS_KEY);
        if (measurementFormatAsObject is int)
        {
          bool showTrailingZeros = ((int)measurementFormatAsObject == 1) ? true : false;
          inputProfile.setValue(UnitOptions.DUAL_TRAILING_ZEROS_STATUS_KEY, showTrailingZeros);
        }
      }
      catch (Exception)
      {
      }
    }

    /// <summary>
    /// For profiles from before 6.100, converts the old distance step from its old display unit
    /// into the profile's default model units and stores it under DISTANCE_INCREMENTS_V7. The old
    /// key is left unchanged. If any of the increment, unit or default units is missing, the
    /// conversion is skipped.
    /// </summary>
    public static void adjustDistanceSpinnerIncrement(Profile inputProfile)
    {
      if (inputProfile == null)
      {
        return;
      }

      try
      {
        string version = (string)inputProfile.getValue("stepFileVersion");
        if (version == null)
        {
          return;
        }

        ProductVersion lastVersion = new ProductVersion(version);
        // There was never a Design 6.100
        if ((lastVersion.MajorVersion <= 6) && (lastVersion.MinorVersion < 100))
        {
          // Upgrade Distance Increment value.
          object distancevalue = inputProfile.getValue(UnitOptions.DISTANCE_INCREMENTS);
          double? distInc = null;
          if (distancevalue is double)
          {
            distInc = (double)distancevalue;
          }
          else if (distancevalue is String)
          {
            distInc = Double.Parse((String)distancevalue);
          }
          if (distInc == null)
          {
            return;
          }

          object unitvalue = inputProfile.getValue(UnitOptions.DISTANCE_UNIT);
          int? distUnits = null;
          if (unitvalue is int)
          {
            distUnits = (int)unitvalue;
          }
          else if (unitvalue is String)
          {
            distUnits = Int32.Parse((String)unitvalue);
          }
          if (distUnits == null)
          {
            return;
          }

          object defaultUnits = inputProfile.getValue(UnitOptions.DEFAULT_UNITS);
          string newDefaultUnits = null;
          if (defaultUnits is String)
          {
            newDefaultUnits = (String)defaultUnits;
          }
          if (newDefaultUnits == null)
          {
            return;
          }

          double oldDistanceInc = distInc.Value;
          int oldUnit = DistanceDelimiterSet.getInternalUnitIndexForUnitOptionsTerm(distUnits.Value);
          int newUnit = DelimiterSet.getInternalUnitIndex(newDefaultUnits);
          double factor = DelimiterSet.getConversionFactor(oldUnit, newUnit);
          // For example, with a display unit of inches, model units in centimeters and a
          // conversion factor of 2.54, an old step of 0.1 becomes 0.254.
          double newDistanceInc = oldDistanceInc * factor;
          inputProfile.setValue(UnitOptions.DISTANCE_INCREMENTS_V7, newDistanceInc);
        }
      }
      catch (Exception)
      {
      }
    }

    /// <summary>
    /// Converts a density stored per DEFAULT_DENSITY_MASS_UNIT and distance unit into the target
    /// mass unit per cubed target distance unit. The distance factor is cubed because density is
    /// per volume, so a distance factor of 10 divides the unit conversion by 1000.
    /// </summary>
    public static double getDensity(double density, int targetMassUnit, int targetDistanceUnit, MeasurementFactory distanceFactory)
    {
      // density = targetMassUnit / targetDistanceUnit ^ 3
      // external density unit = DEFAULT_DENSITY_MASS_UNIT / targetDistanceUnit ^ 3
      double unitFactor = DelimiterSet.getConversionFactor(targetMassUnit, DEFAULT_DENSITY_MASS_UNIT);
      double distanceConversion = distanceFactory.Delimiters.getConversionFactor(targetDistanceUnit);
      double newUnitConversion = unitFactor / Math.Pow(distanceConversion, 3);
      // The density is multiplied by the inverse of the combined unit conversion, so a unit
      // conversion of 0.001 scales the density by 1000.
      double factor = 1 / newUnitConversion;
      return density * factor;
    }

    /// <summary>
    /// Turns a power of two into a fraction denominator clamped to
    /// MIN_DENOMINATOR..MAX_DENOMINATOR. For example, power 3 gives 8, power 0 gives 1 and is
    /// raised to 2, and power 9 gives 512 and is capped at 256.
    /// </summary>
    public static int getFromPowerofTwo(int power)
    {
      // EPSILON is added before truncating so that a Math.Pow result a hair below an exact integer
      // still rounds to it.
      int denominator = (int)(Math.Pow(2, power) + EPSILON);

      if (denominator < MIN_DENOMINATOR)
      {
        denominator = MIN_DENOMINATOR;
      }
      else if (denominator > MAX_DENOMINATOR)
      {
        denominator = MAX_DENOMINATOR;
      }

      return denominator;
    }


    /// <summary>
    /// This function checks whether a given denominator is a power of two or not
    /// </summary>
    /// <param name="denominator"> the given denominator </param>
    /// <returns> power of two </returns>
    public static int getThePowerofTwo(int denominator)
    {
      if (denominator < MIN_DENOMINATOR)
      {
        denominator = MIN_DENOMINATOR;
      }
      else if (denominator > MAX_DENOMINATOR)
      {
        denominator = MAX_DENOMINATOR;
      }

      // Dividing by the log of a base just under 2 makes the quotient slightly larger than the
      // exact power, so truncation does not drop an exact power of two (such as log 8 / log 2
      // landing at 2.999...) to one less.
      return (int)(Math.Log(denominator) / Math.Log(2 - EPSILON));
    }

    /// <summary>
    /// FEET and FEET_AND_INCHES both map to the feet string. Unknown codes, including
    /// INVALID_UNITS, fall back to the locale's startup display unit string.
    /// </summary>
    public static string getUnitStringFromUnitInteger(int units)
    {
      switch (units)
      {
        case MILLIMETERS:
          return DelimiterSet.MILLIMETERS_STRING;
        case CENTIMETERS:
          return DelimiterSet.CENTIMETERS_STRING;
        case METERS:
          return DelimiterSet.METERS_STRING;
        case INCHES:
          return DelimiterSet.SPECIAL_INCHES_STRING;
        case FEET:
        case FEET_AND_INCHES:
          return DelimiterSet.SPECIAL_FEET_STRING;
        default:
          return RENVONIX_STARTUP_DISPLAY_UNITS_STRING;
      }//switch

    }//getUnitStringFromUnitInteger

    /// <summary>
    /// Clamps precision into MIN_PRECISION..MAX_PRECISION, for example -1 becomes 0 and 9 becomes
    /// 6.
    /// </summary>
    public static int getValidPrecision(int precision)
    {
      if (precision < MIN_PRECISION)
      {
        precision = MIN_PRECISION;
      }
      else if (precision > MAX_PRECISION)
      {
        precision = MAX_PRECISION;
      }

      return precision;
    }


    /// <summary>
    /// Initializes all unit and measurement information. The document's information is
    /// not initialized here - that happens when a new document is focused (and requires
    /// the help of other document-based objects).
    /// </summary>
    /// <param name="profile"> the Renvonix configuration file.
    /// </param>
    public override void initialize(Profile profile)
    {
      Console.WriteLine("^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^");
      Console.WriteLine("ERROR ...                                          .... ERROR");
      Console.WriteLine("ERROR ... calling UnitOptions.initialize (Profile) .... ERROR");
      Console.WriteLine("ERROR ...                                        ) .... ERROR");
      Console.WriteLine("-------------------------------------------------------------");
    }

    /// <summary>
    /// The default style is copied so that later setters on this object do not change the caller's
    /// DimensionStyle. defaultDimStyle and profile must not be null.
    /// </summary>
    public virtual void initialize(Profile profile, DimensionStyle defaultDimStyle)
    {
      localWorkspaceDefaultDimStyle = new DimensionStyle(defaultDimStyle.Id, defaultDimStyle.Name);
      localWorkspaceDefaultDimStyle.setEqualTo(defaultDimStyle);

      // this is only used to initialize, so it doesn't matter when we use the
      // system-wide configuration or the document settings
      object value = null;
      value = profile.getValue(DEFAULT_UNITS);
      // If DEFAULT_UNITS is missing or not a string, the registry or startup model units are used.
      String unitString = value is String ? value.ToString() : RENVONIX_STARTUP_MODEL_UNITS;

      currentDistanceFactory.resetDelimiters(unitString);
      currentVolumeFactory.resetDelimiters(unitString);
      currentDualDistanceFactory.resetDelimiters(unitString);

      int distanceUnits = DistanceDelimiterSet.getInternalUnitIndexForUnitOptionsTerm(localWorkspaceDefaultDimStyle.getExternalLengthUnits(false));
      currentDistanceFactory.setCurrentFormat(distanceUnits);
      currentVolumeFactory.setCurrentFormat(distanceUnits);

      int dualDistanceUnits = DistanceDelimiterSet.getInternalUnitIndexForUnitOptionsTerm(localWorkspaceDefaultDimStyle.getExternalLengthUnits(true));
      currentDualDistanceFactory.setCurrentFormat(dualDistanceUnits);

      defaultAngleIncrement = getWorkspacePropertyDoubleValue(profile, ANGLE_INCREMENTS, DEFAULT_ANGLE_INCREMENT);

      // this is a bit complicated.
      // convert the default distance increment to internal units.
      double modelToDistanceDelimConversion = DelimiterSet.getConversionFactor(DelimiterSet.getInternalUnitIndex(unitString), distanceUnits);
      double defaultDistanceIncrementvalue = (DEFAULT_DISTANCE_INCREMENT / modelToDistanceDelimConversion);
      defaultDistanceIncrement = getWorkspacePropertyDoubleValue(profile, DISTANCE_INCREMENTS_V7, defaultDistanceIncrementvalue);

      currentMassUnits = getWorkspacePropertyIntValue(profile, MASS_UNIT, KILOGRAMS);

      defaultTextSize = getWorkspacePropertyDoubleValue(profile, TEXT_SIZE_KEY, DEFAULT_TEXT_SIZE);
      defaultTextSizeInPoints = getWorkspacePropertyBooleanValue(profile, TEXT_SIZE_IN_POINTS_KEY, DEFAULT_TEXT_SIZE_IN_POINTS);

      showEquations = getWorkspacePropertyBooleanValue(profile, "Show Equations", false);
      dimensionGapStyle = (DimensionConstants.DimensionGapStyle)getWorkspacePropertyIntValue(profile, "Dimension Gap Style",
          (int)DimensionConstants.DEFAULT_DIMENSION_GAP_STYLE);

      // fill in the angles
      value = profile.getValue(ANGLE_FORMAT);
      if (value is MeasurementFormat)
      {
        // exactCopy keeps the factory from sharing a mutable format object with the profile.
        currentAngleFactory.setCurrentFormat(((MeasurementFormat)value).exactCopy());
        currentAngleFactory.resetDelimiters(DelimiterSet.RADIANS_STRING);

        int angleUnits = AngleDelimiterSet.getInternalUnitIndexForUnitOptionsTerm(localWorkspaceDefaultDimStyle.getExternalAngleUnits(false));
        currentAngleFactory.setCurrentFormat(angleUnits);
      }

      // fill in the distances
      value = profile.getValue(DISTANCE_FORMAT);
      if (value is MeasurementFormat)
      {
        currentDistanceFactory.setCurrentFormat(((MeasurementFormat)value).exactCopy());
        currentDistanceFactory.resetDelimiters(unitString);
        currentDistanceFactory.setCurrentFormat(distanceUnits);
      }

      // fill in the volume
      value = profile.getValue(VOLUME_FORMAT);
      if (value is MeasurementFormat)
      {
        currentVolumeFactory.setCurrentFormat(((MeasurementFormat)value).exactCopy());
        currentVolumeFactory.resetDelimiters(unitString);
        currentVolumeFactory.setCurrentFormat(distanceUnits);
      }

      // fill in the dual distances
      value = profile.getValue(DUAL_DISTANCE_FORMAT);
      if (value is MeasurementFormat)
      {
        currentDualDistanceFactory.setCurrentFormat(((MeasurementFormat)value).exactCopy());
        currentDualDistanceFactory.resetDelimiters(unitString);
        currentDualDistanceFactory.setCurrentFormat(dualDistanceUnits);
      }

      // fill in the masses
      value = profile.getValue(MASS_FORMAT);
      if (value is MeasurementFormat)
      {
        currentMassFactory.setCurrentFormat(((MeasurementFormat)value).exactCopy());
        currentMassFactory.resetDelimiters(MassDelimiterSet.getInternalUnitIndexForUnitOptionsTerm(KILOGRAMS));

        int internalMassIndex = MassDelimiterSet.getInternalUnitIndexForUnitOptionsTerm(currentMassUnits);
        currentMassFactory.setCurrentFormat(internalMassIndex);
      }
    }

    /// <summary>
    /// Both the standard and special spellings of inches and feet are accepted. Null, unrecognised
    /// strings and any other unit fall back to MILLIMETERS.
    /// </summary>
    public static int mapDistanceDelimiterSetToUnitOptions(string value)
    {
      if (value == null)
      {
        return MILLIMETERS; // default
      }

      if (value.Equals(DelimiterSet.MILLIMETERS_STRING))
      {
        return MILLIMETERS;
      }
      else if (value.Equals(DelimiterSet.CENTIMETERS_STRING))
      {
        return CENTIMETERS;
      }
      else if (value.Equals(DelimiterSet.METERS_STRING))
      {
        return METERS;
      }
      else if (value.Equals(DelimiterSet.STANDARD_INCHES_STRING) ||
               value.Equals(DelimiterSet.SPECIAL_INCHES_STRING))
      {
        return INCHES;
      }
      else if (value.Equals(DelimiterSet.STANDARD_FEET_STRING) ||
               value.Equals(DelimiterSet.SPECIAL_FEET_STRING))
      {
        return FEET;
      }

      return MILLIMETERS; // default
    }

    /// <summary>
    /// Translates exchange-file unit codes into the unit constants here. This is the inverse of
    /// mapUnitOptionToImportedUnitCode for the five listed units, and any other code becomes
    /// INCHES.
    /// </summary>
    public static int mapImportedUnitCodeToUnitOption(int unitCode)
    {
      switch (unitCode)
      {
        case 2:
          return (UnitOptions.MILLIMETERS);
        case 1:
          return (UnitOptions.INCHES);
        case 6:
          return (UnitOptions.METERS);
        case 4:
          return (UnitOptions.FEET);
        case 10:
          return (UnitOptions.CENTIMETERS);
        default:
          break;
      }// switch
      return UnitOptions.INCHES; // as a 'safe' default
    }

    ///
    ///<summary>
    ///returns code for the file exchange method setUnitSystem used within StepUtilities.cs
    ///<para/>
    /// <example>
    /// DistanceDelimiterSet.IMPORT_INCHES:
    /// DistanceDelimiterSet.IMPORT_MILLIMETERS:
    /// DistanceDelimiterSet.IMPORT_METERS:
    /// DistanceDelimiterSet.IMPORT_FEET:
    /// DistanceDelimiterSet.IMPORT_CENTIMETERS:
    /// </example>
    /// </summary>
    ///
    public static int mapUnitOptionToImportedUnitCode(int localUnits)
    {
      switch (localUnits)
      {
        case (UnitOptions.INCHES):
          return 1;
        case (UnitOptions.MILLIMETERS):
          return 2;
        case (UnitOptions.FEET):
          return 4;
        case (UnitOptions.METERS):
          return 6;
        case (UnitOptions.CENTIMETERS):
          return 10;
        default:
          break;
      }// switch
      return 2; // as a 'safe' default
    }//mapUnitOptionToImportedUnitCode

		
    public static void setPrototypeDefaults(Profile profile)
    {
      setPrototypeDefaults(profile, null);
    }
    
    /// <summary>
    /// Default startup configuration structure. Some of these values are overrideable in the
    /// application.cfg file, so check the initialization methods to see if what you are about
    /// to change will get automatically overwritten during start-up.
    /// </summary>
    /// <param name="profile"> the Renvonix configuration file. </param>
    public static void setPrototypeDefaults(Profile profile, String overrideModelUnits)
    {
      // A null overrideModelUnits falls back to the startup model units chosen in the static
      // constructor.
      String modelUnits = (overrideModelUnits == null) ? RENVONIX_STARTUP_MODEL_UNITS : overrideModelUnits;
      profile.setValue(DEFAULT_UNITS, modelUnits);

      int distanceUnits = DistanceDelimiterSet.getInternalUnitIndexForUnitOptionsTerm(RENVONIX_STARTUP_DISPLAY_UNITS);

      // handle Design default distance increment
      double modelToDistanceDelimConversion = DelimiterSet.getConversionFactor(DelimiterSet.getInternalUnitIndex(modelUnits), distanceUnits);
      double defaultDistanceIncrementvalue = (DEFAULT_DISTANCE_INCREMENT / modelToDistanceDelimConversion);
      profile.setValue(DISTANCE_INCREMENTS_V7, defaultDistanceIncrementvalue);

      MeasurementFactory dist = new MeasurementFactory(new DistanceDelimiterSet(modelUnits));
      dist.setCurrentFormat(DelimiterSet.getInternalUnitIndex(RENVONIX_STARTUP_DISPLAY_UNITS_STRING),
          DEFAULT_SEGMENT_FORMAT, DEFAULT_DISTANCE_PRECISION, UnitOptions.DEFAULT_TRAILING_ZEROS_STATUS, DEFAULT_SHOW_LEADING_ZERO);
      profile.setValue(DISTANCE_FORMAT, dist.newFormat());

      MeasurementFactory volume = new MeasurementFactory(new VolumeDelimiterSet(modelUnits));
      volume.setCurrentFormat(DelimiterSet.getInternalUnitIndex(RENVONIX_STARTUP_DISPLAY_UNITS_STRING),
          DEFAULT_SEGMENT_FORMAT, DEFAULT_DISTANCE_PRECISION, UnitOptions.DEFAULT_TRAILING_ZEROS_STATUS, DEFAULT_SHOW_LEADING_ZERO);
      profile.setValue(VOLUME_FORMAT, volume.newFormat());

      MeasurementFactory dual = new MeasurementFactory(new DistanceDelimiterSet(modelUnits));
      dual.setCurrentFormat(DelimiterSet.getInternalUnitIndex(RENVONIX_STARTUP_DUAL_DISPLAY_UNITS_STRING),
          DEFAULT_SEGMENT_FORMAT, DEFAULT_DISTANCE_PRECISION, DEFAULT_DUAL_TRAILING_ZEROS_STATUS, DEFAULT_SHOW_DUAL_LEADING_ZERO);
      profile.setValue(DUAL_DISTANCE_FORMAT, dual.newFormat());

      profile.setValue(ANGLE_INCREMENTS, DEFAULT_ANGLE_INCREMENT);
      // Angles are stored in radians and shown in degrees by default, which matches
      // DEFAULT_ANGLE_INCREMENT being one degree expressed in radians.
      MeasurementFactory angles = new MeasurementFactory(new AngleDelimiterSet(DelimiterSet.RADIANS_STRING));
      angles.setCurrentFormat(DelimiterSet.getInternalUnitIndex(DelimiterSet.STANDARD_DEGREES_STRING));
      angles.CurrentTrailingZerosStatus = UnitOptions.DEFAULT_TRAILING_ZEROS_STATUS;
      MeasurementFormat format = angles.newFormat();
      profile.setValue(ANGLE_FORMAT, format);


      profile.setValue(MASS_UNIT, UnitOptions.KILOGRAMS);
      profile.setValue(DENSITY, UnitOptions.DEFAULT_DENSITY);
      profile.setValue(MASS_PROPERTIES_ACCURACY, UnitOptions.DEFAULT_MASS_PROPERTIES_ACCURACY);
      profile.setValue(DENSITY_MASS_UNIT, UnitOptions.DEFAULT_DENSITY_MASS_UNIT);
      profile.setValue(DENSITY_DISTANCE_UNIT, UnitOptions.DEFAULT_DENSITY_DISTANCE_UNIT);
      profile.setValue(USE_DENSITY_MATERIAL, UnitOptions.DEFAULT_USE_DENSITY_MATERIAL);
      profile.setValue(APPLY_MATERIAL_TO_PART_DATA, DEFAULT_APPLY_MATERIAL_TO_PART_DATA);

      profile.setValue(AUTO_EXPLODE_DISTANCE, DEFAULT_AUTO_EXPLODE_DISTANCE);
      profile.setValue(TEXT_SIZE_KEY, DEFAULT_TEXT_SIZE);
      profile.setValue(TEXT_SIZE_IN_POINTS_KEY, DEFAULT_TEXT_SIZE_IN_POINTS);
      profile.setValue(USE_ADAPTIVE_MESHING, DEFAULT_USE_ADAPTIVE_MESHING);
      profile.setValue(SEGMENTS_PER_CIRCLE, DEFAULT_SEGMENTS_PER_CIRCLE);
    }

    /// <summary>
    /// In metric locales, swaps the primary and dual display units to millimeters and inches and
    /// switches both trailing zero defaults to SUPPRESS. Non-metric locales keep the inch and
    /// millimeter initialisers.
    /// </summary>
    private static void initializeLocaleSpecificOverrides()
    {
      if (Localizer.useMetric())
      {
        RENVONIX_STARTUP_DISPLAY_UNITS = MILLIMETERS;
        RENVONIX_STARTUP_DISPLAY_UNITS_STRING = DelimiterSet.MILLIMETERS_STRING;
        RENVONIX_STARTUP_DUAL_DISPLAY_UNITS = INCHES;
        RENVONIX_STARTUP_DUAL_DISPLAY_UNITS_STRING = DelimiterSet.SPECIAL_INCHES_STRING;
        // SUPPRESS is 2, the same value the DefaultTrailingZerosStatus getter returns when
        // trailing zeros are hidden.
        UnitOptions.DEFAULT_TRAILING_ZEROS_STATUS = UnitOptions.SUPPRESS;
        UnitOptions.DEFAULT_SHOW_LEADING_ZERO = true;
        UnitOptions.DEFAULT_DUAL_TRAILING_ZEROS_STATUS = UnitOptions.SUPPRESS;
        UnitOptions.DEFAULT_SHOW_DUAL_LEADING_ZERO = true;
      }
    }

    /// <summary>
    /// Falls back to "SI - N/mm^2 (MPa)" when there is no profile, no "Materials" sub-profile or no
    /// "Materials Unit System" entry, so density lookups always get a unit system string to map.
    /// The sub-profile is cast straight to Profile, so any other stored type throws here.
    /// </summary>
    private static string getMaterialsUnitSystem(Profile userProfile)
    {
      // Ensure unit system default to constant SI_MPa_Metric_1000Kg, in case corrupt/migrating from previous version label
      string materialsUnitSystem = "SI - N/mm^2 (MPa)";

      if (userProfile != null)
      {
        object materialsProfileAsObject = userProfile.getValue("Materials");
        if (materialsProfileAsObject != null)
        {
          object unitSystemAsObject = ((Profile)materialsProfileAsObject).getValue("Materials Unit System");

          if (unitSystemAsObject != null)
            materialsUnitSystem = (string)unitSystemAsObject;
        }
      }

      return materialsUnitSystem;
    }

    /// <summary>
    /// Picks the density unit code for the material library's unit system: English gives 203 for
    /// distance and 402 for mass, and every other system, including unknown ones, gives 202 for
    /// distance and DEFAULT_DENSITY_MASS_UNIT for mass. These codes share a numbering with
    /// DEFAULT_DENSITY_MASS_UNIT (400, kg) and DEFAULT_DENSITY_DISTANCE_UNIT (201, m).
    /// </summary>
    public static int getDensityUnit(DensityUnit unit, Profile userProfile)
    {
      string materialsUnitSystemString = getMaterialsUnitSystem(userProfile);
      RenvonixLibrarySystemUnits renvonixUnitSystem = MaterialPropertyDefinition.Singleton.getSystemUnitForMapKey(materialsUnitSystemString);

      bool isDistance = unit == DensityUnit.Distance;

      switch (renvonixUnitSystem)
      {
        case RenvonixLibrarySystemUnits.SI_KPa:
          return isDistance ? DelimiterSet.METERS : DEFAULT_DENSITY_MASS_UNIT;
        case RenvonixLibrarySystemUnits.English:
          return isDistance ? DelimiterSet.INCHES : DelimiterSet.LBM;
        case RenvonixLibrarySystemUnits.Metric:
          return isDistance ? DelimiterSet.METERS : DEFAULT_DENSITY_MASS_UNIT;
        case RenvonixLibrarySystemUnits.SI_MPa:
          return isDistance ? DelimiterSet.METERS : DEFAULT_DENSITY_MASS_UNIT;
        default:
          return isDistance ? DelimiterSet.METERS : DEFAULT_DENSITY_MASS_UNIT;
      }
    }

    /// <summary>
    /// Returns null rather than a copy, so callers cannot rely on Clone to duplicate these options.
    /// </summary>
    public override Object Clone()
    {
      return null;
    }
  }
}
