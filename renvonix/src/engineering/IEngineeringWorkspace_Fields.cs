/*
 * Collects the string keys, int and enum defaults, and bit-flag product codes used for workspace
 * settings, together with two helpers that turn a stored int back into an enum. Each helper checks
 * the int against the enum's declared members and, when none matches, returns a fixed fallback
 * instead of an unnamed enum value. Most keys are const strings, but a group of visual-effect,
 * save-lock and library keys are plain static fields read at run time.
 */
using System;
using com.renvonix.utils;

namespace com.renvonix.engineering
{
	/// <summary>
	/// Engineering workspace Interface
	/// These are the standard workspace keys. client can define addtional properties on the IEngineeringWorkspace
	/// which will implicitly add them to the current document when the application persists.
	/// </summary>
	public struct IEngineeringWorkspace_Fields
	{
		/// <summary>
		/// Converts a stored int to InheritableBooleanProperty: a value equal to a declared member
		/// is cast straight through, anything else becomes Unkown, so an out-of-range value such as
		/// 99 never reaches callers as an unnamed enum value. Enum.IsDefined needs the int to match
		/// the enum's underlying type, otherwise it throws ArgumentException.
		/// </summary>
		public static InheritableBooleanProperty Int_to_InheritableBooleanProperty(int candidate)
		{
            if (Enum.IsDefined(typeof(InheritableBooleanProperty), candidate))
                return (InheritableBooleanProperty) candidate;

			// else
			return InheritableBooleanProperty.Unkown;
		}

		public const int DEFAULT_COSMETIC_THREAD_VISUALIZATION_MODE = 0;
		/// <summary>
		/// The converter above falls back to Unkown, not to this default of Inherit, so a converted
		/// bad value and the default stay distinguishable.
		/// </summary>
		public const InheritableBooleanProperty DEFAULT_WORKSPACE_REAL_TIME_FEATURE_PREVIEW = InheritableBooleanProperty.Inherit;

		public const String DESCRIPTION_KEY = "description";
		public const String NUMBER_KEY = "number";
		public const String SNAPSHOT_KEY = "snapshot";
		public const String SNAPSHOT_OUTDATED_KEY = "snapshot_outdated";
		public const String BROWSER_PROPERTIES_KEY = "Browser Properties";
		public const String NAME_KEY = "name";
		public const String VERSION_COMMENT_KEY = "Version_Comment";
		public const String SECURE_OBJ_TYPE_KEY = "secureObjectType";
		public const String SUB_TYPE_KEY = "subType";
		public const String STEP_FILE_VERSION_KEY = "stepFileVersion";
		public const String CONSTITUENTS_KEY = "constituents";
		public const String STD_DESIGN_PROPERTIES = "standardDesignProperties";
		public const String CUSTOM_ITEM_PROPERTIES = "customItemProperties";
		public const String SHOW_AS_PART_IN_BOM = "show as part in BOM";


		public const String MINOR_VERSION_NUMBER = "__MinorVersionNumber";

		public const String CONSTITUENT_MINOR_VERSIONS = "__ConstituentMinorVersions";

		public const String CUSTOM_SYMBOL_UNITS_KEY = "customSymbolUnits";
		public const String CUSTOM_ORIENTATIONS_KEY = "Orientations";
		public const String VIEW_ORIENTATION_KEY = "viewOrientation";
		public const String CUSTOM_ROTATIONS_KEY = "customRotation";
		public const String VIEW_ROTATION_KEY = "viewRotation";
		public const String VIEW_MODE_KEY = "viewMode";

		public const String DRAWING_ACTIVE_SHEET_INDEX = "DrawingActiveSheetIndex";

		// Locale.
		public const String LOCALE_ID_KEY = "Locale ID";
		public const String CODEPAGE_KEY = "codepage";
		public const String COUNTRY_KEY = "Country Code";

		// Product Types for "SECURE_OBJ_TYPE_KEY"
		public const int PART = 1; // grants parts and assemblies
		public const int ASSEMBLY = 2; // grants assemblies only
		/// <summary>
		/// The product types are distinct powers of two, so a SECURE_OBJ_TYPE_KEY value can carry
		/// several at once: PART | SHEET_METAL is 1 + 4 = 5, and (value &amp; SHEET_METAL) != 0
		/// tests one of them.
		/// </summary>
		public const int SHEET_METAL = 4;
		public const int CATALOG_FEATURE = 8;
		public const int SM_CATALOG_FEATURE = 16;
		public const String BAM_THRESHOLD_KEY = "BAM_Threshold";
		public const String BAM_SHOWPROMPT_KEY = "BAM_Showprompt";
		public const String BAM_COARSEDISPLAY_KEY = "BAM_CoarseDisplay";
		public const String BAM_SIMPLIFIEDMESHES_KEY = "BAM_SimplifiedMeshes";
		public const String BAM_REMOVEDETAILS_KEY = "BAM_RemoveDetails";
		public const String BAM_REMOVEEDGES_KEY = "BAM_RemoveEdges";
		public const String BAM_MOUSEPAUSE_KEY = "BAM_MousePause";
		public const String BAM_PAUSELENGTH_KEY = "BAM_PauseLength";
		public const String BAM_ACTIVE_KEY = "BAM_Active";

		public const String EXPLORER_CONSTRAINTS_EXPAND_KEY = "ExplorerConstraintsExpansion";
		public const String EXPLORER_TREE_NODE_PROPERTIES_KEY = "TreeNodeProperties";
		public const String EXPLORER_TREE_COLLAPSE_ALL_KEY = "TreeNodeCollapseAll";

		public const String FACE_COLOR_KEY = "Face Color";
		public const String EDGE_COLOR_KEY = "Edge Color";
		public const String FACE_REFLECTIVITY_KEY = "Face Reflectivity";

		/// <summary>
		/// These hex literals exceed int.MaxValue, so the unchecked casts keep the same 32 bits as
		/// a negative int instead of failing to compile; the stored values are therefore negative.
		/// </summary>
		public const int DEFAULT_FACE_COLOR = unchecked((int)0xFFE1E1E1);
		public const int DEFAULT_EDGE_COLOR = unchecked((int)0xFF373737);
		public const int DEFAULT_FACE_REFLECTIVITY = 0;
		/// <summary>
		/// From here the keys are static fields, not const: they are read from the field at run
		/// time rather than copied into callers, and they cannot serve as switch case labels or as
		/// defaults of optional parameters.
		/// </summary>
		public static String VIS_AMBIENTOCCLUSION_KEY = "Visual_Effects_AmbientOcclusion";
		public static String VIS_GOUNDSHADOW_KEY = "Visual_Effects_GroundShadow";
		public static String VIS_MODELSHADOW_KEY = "Visual_Effects_ModelShadow";
		public static String VIS_GROUNDREFLECTION_KEY = "Visual_Effects_GroundReflection";
		public static String VIS_TRANSPARENCY_LAYERS_KEY = "Visual_Effects_Transparency_Layers";
		public static String VIS_USE_FRAMERATE_KEY = "Visual_Effects_Use_FrameRate";
		public static String VIS_HIDE_SMALLFACE_THRESHOLD_KEY = "Visual_Effects_Hide_Smallface_Threshold";
		public static String VIS_DELAY_SMALLFACE_THRESHOLD_KEY = "Visual_Effects_Delay_Smallface_Threshold";
		public static String VIS_TARGET_FRAMERATE_KEY = "Visual_Effects_Framerate";
		public static String VIS_SILHOUETTE_TYPE = "Visual_Effects_Silhouette_Type";
		public static String VIS_EXTERIOR_EDGES = "Visual_Effects_Exterior_Edges";
		public static String COSMETIC_THREAD_DISPLAY = "Design Cosmetic Thread Display";
		public static String WORKSPACE_SHOW_REAL_TIME_FEATURE_PREVIEW = "RealTimeFeaturePreview";

		public const String PSO_ENUM_PRINTERNAME_KEY = "PSO_ENUM_PRINTERNAME";

		public const String PSO_CHECK_MODELSIZE_KEY = "PSO_CHECK_MODELSIZE";
		public const String PSO_CHECK_WALLTHICKNESS_KEY = "PSO_CHECK_WALLTHICKNESS";
		public const String PSO_CHECK_GAPTHICKNESS_KEY = "PSO_CHECK_GAPTHICKNESS";
		public const String PSO_CHECK_VOID_KEY = "PSO_CHECK_VOID";
		public const String PSO_CHECK_BOTTLENECK_KEY = "PSO_CHECK_BOTTLENECK";
		public const String PSO_CHECK_OVERHANG_KEY = "PSO_CHECK_OVERHANG";
		public const String PSO_CHECK_MANIFOLD_SOLID_KEY = "PSO_CHECK_MANIFOLD_SOLID_KEY";
		public const String PSO_CHECK_INTERLOCKING_KEY = "PSO_CHECK_INTERLOCKING";

		public const String PSO_PRINTERMODEL_KEY = "PSO_PRINTERMODEL";
		public const String PSO_PRINTERBUILDMODE_KEY = "PSO_PRINTERBUILDMODE";
		public const String PSO_PRINTERDEPTH_KEY = "PSO_PRINTERDEPTH";
		public const String PSO_PRINTERRDMTYPE_KEY = "PSO_PRINTERRDMTYPE";
		public const String PSO_PRINTERMATERIAL_KEY = "PSO_PRINTERMATERIAL";

		public const String PNT_CHECK_VOLUMEBOX_BASEPLANE_KEY = "Volume_box_baseplane";

		// Save lock
		public static SaveLockStateProperty Int_to_SaveLockStateProperty(int candidate)
		{
            // Same pattern as the InheritableBooleanProperty converter, but an undefined int falls
            // back to Normal, which is also DEFAULT_SAVE_LOCK_STATE, so a bad stored value reads
            // as the default state.
            if (Enum.IsDefined(typeof(SaveLockStateProperty), candidate))
                return (SaveLockStateProperty)candidate;

            // else
            return SaveLockStateProperty.Normal;
        }

		public const SaveLockStateProperty DEFAULT_SAVE_LOCK_STATE = SaveLockStateProperty.Normal;
		public static String SAVE_LOCK_STATE = "SaveLockState";
		public static String INTERNAL_MATERIAL_LIBRARY_KEY = "InternalMaterialLibrary";
		public static String TRACING_IMAGE_IMAGES = "Tracing_Image_Images";
		public static String SHOW_CENTER_OF_MASS = "Show Center of Mass";
	}
}
