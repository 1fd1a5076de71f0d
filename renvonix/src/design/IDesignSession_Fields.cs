/*
 * Supplies shared ObservationAdjective instances that name kinds of design session observations,
 * such as sketch mode changes, configuration changes and assembly feature edits. It also supplies
 * three string constants for a surface clipboard format and its file extension. Each adjective is
 * created once, when the struct's static fields are first initialized, and is only read after
 * that. No member reads another, so entries can be added or reordered freely.
 */
using com.renvonix.utils;


namespace com.renvonix.design
{
    /// <summary>
    /// Declared as a struct but holds only static members, so an instance of it carries no data and
    /// every member is reached through the type name.
    /// </summary>
    public struct IDesignSession_Fields
    {
        /// <summary>
        /// Every adjective except LOADPART is passed a string spelled exactly like its field name,
        /// so renaming a field without its string makes the two differ.
        /// </summary>
        public static readonly ObservationAdjective CHANGECURRENTASSEMBLYEXPLODEDVIEW = new ObservationAdjective("CHANGECURRENTASSEMBLYEXPLODEDVIEW");
        public static readonly ObservationAdjective BEGINSKETCHMODE = new ObservationAdjective("BEGINSKETCHMODE");
        public static readonly ObservationAdjective BEGINSKETCHMODE_INSIDE_FEATURE_EDIT = new ObservationAdjective("BEGINSKETCHMODE_INSIDE_FEATURE_EDIT");
        public static readonly ObservationAdjective ENDSKETCHMODE = new ObservationAdjective("ENDSKETCHMODE");
        public static readonly ObservationAdjective BEGINSKETCHXYZMODE = new ObservationAdjective("BEGINSKETCHXYZMODE");
        public static readonly ObservationAdjective ENDSKETCHXYZMODE = new ObservationAdjective("ENDSKETCHXYZMODE");
        public static readonly ObservationAdjective CHANGECONTEXTOFEDIT = new ObservationAdjective("CHANGECONTEXTOFEDIT");
        public static readonly ObservationAdjective CHANGEGEOMETRYVISIBILITY = new ObservationAdjective("CHANGEGEOMETRYVISIBILITY");
        public static readonly ObservationAdjective REPLACELIGHTPARTWITHPART = new ObservationAdjective("REPLACELIGHTPARTWITHPART");
        public static readonly ObservationAdjective LIGHTLOAD = new ObservationAdjective("LIGHTLOAD");
        public static readonly ObservationAdjective SAVEWORKSPACEPROPERTIES = new ObservationAdjective("SAVEWORKSPACEPROPERTIES");
        public static readonly ObservationAdjective EDITDESIGNBOOLEANASSEMBLY = new ObservationAdjective("EDITDESIGNBOOLEANASSEMBLY");
        public static readonly ObservationAdjective CREATEDEPENDENCYTREE = new ObservationAdjective("CREATEDEPENDENCYTREE");
        public static readonly ObservationAdjective CHANGEINSTANCECONFIGURATION = new ObservationAdjective("CHANGEINSTANCECONFIGURATION");
        /// <summary>
        /// The field and its string both use the spelling CHANGEACTIVECONFIGURATON, and the next
        /// field repeats that spelling as its prefix, so searches must use it as written.
        /// </summary>
        public static readonly ObservationAdjective CHANGEACTIVECONFIGURATON = new ObservationAdjective("CHANGEACTIVECONFIGURATON");
        public static readonly ObservationAdjective CHANGEACTIVECONFIGURATONFORDRAWING = new ObservationAdjective("CHANGEACTIVECONFIGURATONFORDRAWING");
        public static readonly ObservationAdjective CHANGEMESHREFINEMENT = new ObservationAdjective("CHANGEMESHREFINEMENT");
        public static readonly ObservationAdjective IMPRINTFORTRIMSURFACE = new ObservationAdjective("IMPRINTFORTRIMSURFACE");
        public static readonly ObservationAdjective RESTOREINTERDESIGNRELATION = new ObservationAdjective("RESTOREINTERDESIGNRELATION");
        public static readonly ObservationAdjective POST_CLIENT_UPDATE_LAUNCH_COMMAND = new ObservationAdjective("POST_CLIENT_UPDATE_LAUNCH_COMMAND");
        public static readonly ObservationAdjective DESIGNMESH_AUTOSURFACED = new ObservationAdjective("DESIGNMESH_AUTOSURFACED");
        public static readonly ObservationAdjective ADD_ASSEMBLY_FEATURE = new ObservationAdjective("ADD_ASSEMBLY_FEATURE");
        public static readonly ObservationAdjective MODIFY_ASSEMBLY_FEATURE = new ObservationAdjective("MODIFY_ASSEMBLY_FEATURE");
        public static readonly ObservationAdjective MODIFY_ASSM_FEAT_ACTIVATION_STATE = new ObservationAdjective("MODIFY_ASSM_FEAT_ACTIVATION_STATE");
        public static readonly ObservationAdjective REMOVE_ASSM_FEAT_INCLUSION = new ObservationAdjective("REMOVE_ASSM_FEAT_INCLUSION");
        public static readonly ObservationAdjective RESTORE_ASSM_FEAT_INCLUSION = new ObservationAdjective("RESTORE_ASSM_FEAT_INCLUSION");
        public static readonly ObservationAdjective MODIFY_ASSM_FEAT_INCLUSION_CONFIG = new ObservationAdjective("MODIFY_ASSM_FEAT_INCLUSION_CONFIG");
        /// <summary>
        /// The undo and redo adjectives for subsession inclusion configuration form a pair and
        /// differ only in their first word.
        /// </summary>
        public static readonly ObservationAdjective UNDO_ASSM_FEAT_SUBSESSION_INCLUSION_CONFIG = new ObservationAdjective("UNDO_ASSM_FEAT_SUBSESSION_INCLUSION_CONFIG");
        public static readonly ObservationAdjective REDO_ASSM_FEAT_SUBSESSION_INCLUSION_CONFIG = new ObservationAdjective("REDO_ASSM_FEAT_SUBSESSION_INCLUSION_CONFIG");
        public static readonly ObservationAdjective REPLACING_INCLUSION = new ObservationAdjective("REPLACING_INCLUSION");
        public static readonly ObservationAdjective REMOVE_ASSM_FEAT_CONFIG_BASE_CONFIG = new ObservationAdjective("REMOVE_ASSM_FEAT_CONFIG_BASE_CONFIG");
        public static readonly ObservationAdjective RESTORE_ASSM_FEAT_CONFIG_BASE_CONFIG = new ObservationAdjective("RESTORE_ASSM_FEAT_CONFIG_BASE_CONFIG");
        public static readonly ObservationAdjective FOCUS_DESIGN_STATE = new ObservationAdjective("FOCUS_DESIGN_STATE");
		/// <summary>
		/// Uses the parameterless constructor and passes no string, unlike every other adjective in
		/// this struct.
		/// </summary>
		public static readonly ObservationAdjective LOADPART = new ObservationAdjective();
        public static readonly ObservationAdjective CHANGECOSMETICTHREAD = new ObservationAdjective("CHANGECOSMETICTHREAD");
        public static readonly ObservationAdjective MATERIAL_CHANGED = new ObservationAdjective("MATERIAL_CHANGED");

        /// <summary>
        /// These three are const rather than static readonly, so their values are compiled into any
        /// code that uses them, and changing one needs that code to be rebuilt.
        /// </summary>
        public const string RHINO_4_SURFACE_FORMAT_NAME = "Rhino 4.0 3DM Clip global mem";
		public const string RHINO_3_SURFACE_FORMAT_NAME = "Rhino 3.0 3DM Clip global mem";
		/// <summary>
		/// Includes the leading dot, so it can be compared directly against an extension that keeps
		/// its dot.
		/// </summary>
		public const string RHINO_MOI_SURFACE_FORMAT_FILE_EXTENSION = ".3dm";
	}
}
