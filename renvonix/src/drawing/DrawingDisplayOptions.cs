/*
 * Defines profile keys, defaults and value codes for drawing display settings, and an options
 * object that reads them. PrototypeDefaults writes a value for every key into a profile, each
 * migrateTo method adds one key only when an older profile lacks it, and initialize copies profile
 * values into the public fields, passing each field's current value as the fallback. Clone copies
 * the fields into a new instance.
 */
using System;
using com.renvonix.engineering;
using com.renvonix.utils;

namespace com.renvonix.drawing
{
	[Serializable]
	public class DrawingDisplayConstants
	{
		// Keys
		public const string ENABLE_FHL_KEY = "Enable_FHL";
		public const string SHOW_REFERENCE_NODES_KEY = "Show Reference Nodes";
		public const string FACET_SETTING_KEY = "Facet Setting";
		public const string COSMETIC_THREAD_DISPLAY = "Drawing Cosmetic Thread Display";
		public const string DRAWING_DATE_FORMAT_KEY = "Drawing Date Format";
		public const string DRAWING_DECIMAL_SEPARATOR_KEY = "Drawing Decimal Separator";

		// Defaults
		public const bool DEFAULT_ENABLE_FHL = false;
		public const bool DEFAULT_SHOW_REFERENCE_NODES = true;
		/// <summary>
		/// Const fields may refer to constants declared further down.
		/// </summary>
		public const int DEFAULT_FACET_SETTING = MEDIUM_FACET_SETTING;

		public const int DEFAULT_DRAWING_DATE_FORMAT = DRAWING_DATE_REGIONAL_SETTINGS;
		public const int DEFAULT_DRAWING_DECIMAL_SEPARATOR = DRAWING_DECIMAL_SEPARATOR_REGIONAL_SETTINGS;

		// Values
		public const int LOW_FACET_SETTING = 1;
		public const int MEDIUM_FACET_SETTING = 2;
		public const int HIGH_FACET_SETTING = 3;
		public const int VERY_HIGH_FACET_SETTING = 4;
		public const int FACET_INCREMENTS = 12;
		public const int MAXIMUM_FACETS = 72;

		public const int DRAWING_DATE_REGIONAL_SETTINGS = 1;
		public const int DRAWING_DATE_ISO_8601 = 2;

		public const int DRAWING_DECIMAL_SEPARATOR_REGIONAL_SETTINGS = 1;
		public const int DRAWING_DECIMAL_SEPARATOR_PERIOD = 2;
		public const int DRAWING_DECIMAL_SEPARATOR_COMMA = 3;

	}

	[Serializable]
	public class DrawingDisplayOptions : OptionsStructure, ICloneable
	{

		public bool enableFHL = false;

		public bool enableAdvancedRendering = false;

		/// <summary>
		/// Read from the COSMETIC_THREAD_DISPLAY key, whose prototype value is 2 while initialize
		/// falls back to 0.
		/// </summary>
		public int threadDisplay = 0;

		public static Profile PrototypeDefaults
		{
			set
			{
				value.setValue(DrawingDisplayConstants.ENABLE_FHL_KEY, DrawingDisplayConstants.DEFAULT_ENABLE_FHL);
				value.setValue(DrawingDisplayConstants.SHOW_REFERENCE_NODES_KEY, DrawingDisplayConstants.DEFAULT_SHOW_REFERENCE_NODES);
				value.setValue(DrawingDisplayConstants.FACET_SETTING_KEY, DrawingDisplayConstants.DEFAULT_FACET_SETTING);
				value.setValue(DrawingDisplayConstants.COSMETIC_THREAD_DISPLAY, 2);
				value.setValue(DrawingDisplayConstants.DRAWING_DATE_FORMAT_KEY, DrawingDisplayConstants.DEFAULT_DRAWING_DATE_FORMAT);
				value.setValue(DrawingDisplayConstants.DRAWING_DECIMAL_SEPARATOR_KEY, DrawingDisplayConstants.DEFAULT_DRAWING_DECIMAL_SEPARATOR);
			}
		}

		public static void migrateToV91(Profile inputProfile)
		{
			// Sets the key only when absent, so a value already stored in the profile survives
			// migration.
			if (inputProfile.getValue(DrawingDisplayConstants.ENABLE_FHL_KEY) == null)
			{
				inputProfile.setValue(DrawingDisplayConstants.ENABLE_FHL_KEY, DrawingDisplayConstants.DEFAULT_ENABLE_FHL);
			}
		}

		public static void migrateToV12(Profile inputProfile)
		{
			if (inputProfile.getValue(DrawingDisplayConstants.SHOW_REFERENCE_NODES_KEY) == null)
			{
				inputProfile.setValue(DrawingDisplayConstants.SHOW_REFERENCE_NODES_KEY, DrawingDisplayConstants.DEFAULT_SHOW_REFERENCE_NODES);
			}
		}

		public static void migrateToV15(Profile inputProfile)
		{
			if (inputProfile.getValue(DrawingDisplayConstants.FACET_SETTING_KEY) == null)
			{
				inputProfile.setValue(DrawingDisplayConstants.FACET_SETTING_KEY, DrawingDisplayConstants.DEFAULT_FACET_SETTING);
			}
		}

		public override Object Clone()
		{
			// Copies every public field into a new instance; all are bool or int, so the clone
			// shares no state with this one.
			return new DrawingDisplayOptions()
			{
				enableFHL = enableFHL,
				enableAdvancedRendering = enableAdvancedRendering,
				showReferenceNodes = showReferenceNodes,
				facetSetting = facetSetting,
				threadDisplay = threadDisplay,
				dateFormat = dateFormat,
				decimalSeparator = decimalSeparator
			};
		}

		public override void initialize(Profile properties)
		{
			try
			{
				enableFHL = getWorkspacePropertyBooleanValue(properties, DrawingDisplayConstants.ENABLE_FHL_KEY, enableFHL);
				showReferenceNodes = getWorkspacePropertyBooleanValue(properties, DrawingDisplayConstants.SHOW_REFERENCE_NODES_KEY, showReferenceNodes);
				// This key is a literal with no entry in DrawingDisplayConstants, no prototype
				// value and no migration.
				enableAdvancedRendering = getWorkspacePropertyBooleanValue(properties, "EnableAdvancedRendering", enableAdvancedRendering);
				facetSetting = getWorkspacePropertyIntValue(properties, DrawingDisplayConstants.FACET_SETTING_KEY, facetSetting);
				threadDisplay = getWorkspacePropertyIntValue(properties, DrawingDisplayConstants.COSMETIC_THREAD_DISPLAY, 0);
				dateFormat = getWorkspacePropertyIntValue(properties, DrawingDisplayConstants.DRAWING_DATE_FORMAT_KEY, dateFormat);
				decimalSeparator = getWorkspacePropertyIntValue(properties, DrawingDisplayConstants.DRAWING_DECIMAL_SEPARATOR_KEY, decimalSeparator);
			}
			catch (Exception e)
			{
				// On failure the error is reported; fields read before it keep their new values
				// and the rest keep their old ones.
				ApplicationContext.report(e);
			}
		}

		/// <summary>
		/// Declared after the methods but still set by initialisers before any constructor body
		/// runs.
		/// </summary>
		public bool showReferenceNodes = DrawingDisplayConstants.DEFAULT_SHOW_REFERENCE_NODES;

		public int facetSetting = DrawingDisplayConstants.DEFAULT_FACET_SETTING;

		public int dateFormat = DrawingDisplayConstants.DEFAULT_DRAWING_DATE_FORMAT;
		public int decimalSeparator = DrawingDisplayConstants.DEFAULT_DRAWING_DECIMAL_SEPARATOR;
	}
}
