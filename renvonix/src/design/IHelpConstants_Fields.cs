/*
 * Maps each menu command or feature dialog to a help page path, stored as a static readonly
 * string. A non-empty value is a folder name followed by a page file name, and folder names
 * contain spaces kept as literal characters. Some entries use a forward slash between folder and
 * page and others an escaped backslash, so code that splits or compares these paths sees both
 * separators. Many fields hold the empty string. Static field initializers run in textual order,
 * but none of them reads another, so fields may be moved or inserted anywhere.
 */
namespace com.renvonix.design
{
	/// <summary>
	/// Use constants defined in this class for all URLs, file names,
	/// other garbage etc, complated with picking help topics and launching the 
	/// help system to said locations.
	/// </summary>
	public struct IHelpConstants_Fields
	{
        /// <summary>
        /// Being static readonly rather than const, these values are read from this type at run
        /// time, so changing one reaches other assemblies without rebuilding them.
        /// </summary>
        public static readonly System.String ABOUT_ESOLID_HELP = "introduction/UGIntroduction.htm";
		/// <summary>
		/// Sits in its own folder, separate from the feature dialog pages that follow.
		/// </summary>
		public static readonly System.String CUSTOM_ORIENTATIONS_HELP = "setting up the environment/UGCustom_Orientations.htm";

		// Help page specifiers for help menu items
        public static readonly System.String BOSS_BOX_HELP = "working with features/UGBox.htm";
		/// <summary>
		/// Points into the sketches folder, although most of its neighbours point into the working
		/// with features folder.
		/// </summary>
		public static readonly System.String BOSS_CYLINDER_HELP = "sketches/UGCreating_cylinders.htm";
		public static readonly System.String BOSS_EXTRUDE_HELP = "working with features/UGExtrude_Boss_dialog_box.htm";
		/// <summary>
		/// The page name carries a numeric suffix, and the string must match the help file name
		/// exactly, including that suffix.
		/// </summary>
		public static readonly System.String BOSS_LOFT_HELP = "working with features/UGLoft_Boss_dialog_box00000140.htm";
		public static readonly System.String BOSS_REVOLVE_HELP = "working with features/UGRevolve_Boss_dialog_box.htm";
		public static readonly System.String BOSS_SWEEP_HELP = "working with features/UGSweep_Boss_dialog_box.htm";
		/// <summary>
		/// From here most fields hold the empty string, with non-empty paths interleaved among
		/// them; the non-empty ones are the only values here that name a page.
		/// </summary>
		public static readonly System.String CHAMFER_EDGE_HELP = "";
		public static readonly System.String CHAMFER_VERTEX_HELP = "";
		public static readonly System.String CLOSE_WINDOW_HELP = "";
        /// <summary>
        /// Fields are grouped by command family rather than kept in strict alphabetical order, as
        /// with this entry placed ahead of COLLABORATE_HELP.
        /// </summary>
        public static readonly System.String CREATE_NAMED_BLOCK_HELP = "";
		public static readonly System.String COLLABORATE_HELP = "";
		public static readonly System.String CONNECT_TO_SERVER_HELP = "";
		public static readonly System.String COPY_HELP = "";
		public static readonly System.String CUT_HELP = "";
		public static readonly System.String CUT_BOX_HELP = "";
		public static readonly System.String CUT_CYLINDER_HELP = "";
        /// <summary>
        /// The escaped backslash compiles to a single backslash, so this path uses a different
        /// separator from the forward-slash entries above.
        /// </summary>
        public static readonly System.String CUT_EXTRUDE_HELP = "working with features\\UGExtrude_Cut_dialog_box.htm";
        /// <summary>
        /// Uses the same folder and backslash separator as the extrude cut entry above.
        /// </summary>
        public static readonly System.String CUT_HOLE_HELP = "working with features\\UGInsert_Hole_dialog_box.htm";
		public static readonly System.String CUT_LOFT_HELP = "";
		/// <summary>
		/// Follows the backslash form used for cut dialog pages.
		/// </summary>
		public static readonly System.String CUT_REVOLVE_HELP = "working with features\\UGRevolve_Cut_dialog_box.htm";
		public static readonly System.String CUT_SHELL_HELP = "";
		/// <summary>
		/// Ends with the same dialog box page suffix as the other non-empty cut entries.
		/// </summary>
		public static readonly System.String CUT_SWEEP_HELP = "working with features\\UGSweep_Cut_dialog_box.htm";
		public static readonly System.String DELETE_HELP = "";
		public static readonly System.String DEMO_HELP = "";
		public static readonly System.String DEMO_DCM_HELP = "";
		public static readonly System.String DESIGN_PROPERTIES_HELP = "";
		public static readonly System.String DESIGN_QUERY_HELP = "";
		public static readonly System.String DIMENSION_ATTRIBUTES_HELP = "";
		public static readonly System.String DRAFT_BOSS_HELP = "";
		public static readonly System.String EDIT_CONFIGURATIONS_HELP = "";
		public static readonly System.String EDIT_SKETCH_HELP = "";
		public static readonly System.String EXIT_APPLICATION_HELP = "";
		public static readonly System.String EXPORT_FILE_HELP = "";
		public static readonly System.String IMPORT_FILE_HELP = "";
		public static readonly System.String FILLET_EDGE_HELP = "";
		public static readonly System.String HELP_CONTENTS_HELP = "";
		public static readonly System.String HELP_INDEX_HELP = "";
		public static readonly System.String HELP_SEARCH_HELP = "";
		/// <summary>
		/// The horizontal and vertical dimension fields are split apart, with this one among the H
		/// entries and VERTICAL_DIMENSION_HELP near the end.
		/// </summary>
		public static readonly System.String HORIZONTAL_DIMENSION_HELP = "";
		/// <summary>
		/// Four axis fields follow, one for each way of defining an axis named in their suffixes.
		/// </summary>
		public static readonly System.String AXIS_CENTER_HELP = "";
		public static readonly System.String AXIS_EDGE_HELP = "";
		public static readonly System.String AXIS_PLANES_HELP = "";
		public static readonly System.String AXIS_POINTS_HELP = "";
		public static readonly System.String INSERT_CENTER_MARK_HELP = "";
		public static readonly System.String INSERT_DATUM_HELP = "";
		public static readonly System.String INSERT_DATUM_TARGET_HELP = "";
		public static readonly System.String INSERT_DESIGN_HELP = "";
		public static readonly System.String INSERT_HELIX_HELP = "";
		public static readonly System.String INSERT_NOTE_HELP = "";
		public static readonly System.String INSERT_SYMBOL_HELP = "";
		public static readonly System.String INSERT_THREAD_HELP = "";
		public static readonly System.String INSERT_TOLERANCE_SYMBOL_HELP = "";
		public static readonly System.String INSERT_WELD_HELP = "";
		public static readonly System.String LASSO_HELP = "";
		public static readonly System.String MANAGE_TEAMS_HELP = "";
		public static readonly System.String MATE_DESIGNS_HELP = "";
		public static readonly System.String MIRROR_SKETCH_HELP = "";
		public static readonly System.String MODIFY_SELECTION_HELP = "";
		public static readonly System.String MOLD_CAVITY_HELP = "";
		public static readonly System.String MOVE_PART_HELP = "";
		public static readonly System.String NAMED_BLOCK_HELP = "";
		public static readonly System.String NEW_DESIGN_ASSEMBLY_HELP = "";
		public static readonly System.String NEW_DESIGN_PART_HELP = "";
		public static readonly System.String NEW_DRAWING_HELP = "";
		public static readonly System.String NEW_SKETCH_HELP = "";
		public static readonly System.String NEXT_WINDOW_HELP = "";
		public static readonly System.String OFFSET_SKETCH_HELP = "";
		public static readonly System.String OPEN_DESIGN_HELP = "";
		public static readonly System.String OPEN_MAILBOX_BROWSER_HELP = "";
		public static readonly System.String OPEN_REPOSITORY_BROWSER_HELP = "";
		public static readonly System.String PAGE_SETUP_HELP = "";
		public static readonly System.String PAN_MODE_HELP = "";
		public static readonly System.String PASTE_HELP = "";
		public static readonly System.String PLANE_ANGLE_HELP = "";
		public static readonly System.String PLANE_FACE_HELP = "";
		public static readonly System.String PLANE_OFFSET_HELP = "";
		/// <summary>
		/// Listed among the P entries even though its name starts with TOGGLE, away from the other
		/// TOGGLE fields further down.
		/// </summary>
		public static readonly System.String TOGGLE_COORDINATE_ENTRY_HELP = "";
		public static readonly System.String PREVIOUS_WINDOW_HELP = "";
		public static readonly System.String PRINT_DESIGN_HELP = "";
		public static readonly System.String PRINT_PREVIEW_HELP = "";
		public static readonly System.String PROFILE_OPTIONS_HELP = "";
		public static readonly System.String QUICK_DIMENSION_HELP = "";
		public static readonly System.String REDO_HELP = "";
		public static readonly System.String REGENERATE_HELP = "";
		public static readonly System.String SAVE_DESIGN_HELP = "";
		public static readonly System.String SAVE_DESIGN_AS_HELP = "";
		public static readonly System.String SELECTALL_HELP = "";
		public static readonly System.String SET_FLAT_SHADING_HELP = "";
		public static readonly System.String SET_SHADING_HELP = "";
		public static readonly System.String SET_GRAYLINE_HELP = "";
		public static readonly System.String SET_HIDDEN_HELP = "";
		public static readonly System.String SET_LINE_REMOVED_HELP = "";
		/// <summary>
		/// Nine orientation fields follow, one per named view direction, and all hold the empty
		/// string.
		/// </summary>
		public static readonly System.String SET_ORIENTATION_BACK_HELP = "";
		public static readonly System.String SET_ORIENTATION_BOTTOM_HELP = "";
		public static readonly System.String SET_ORIENTATION_DIMETRIC_HELP = "";
		public static readonly System.String SET_ORIENTATION_FRONT_HELP = "";
		public static readonly System.String SET_ORIENTATION_ISOMETRIC_HELP = "";
		public static readonly System.String SET_ORIENTATION_LEFT_HELP = "";
		public static readonly System.String SET_ORIENTATION_NORMAL_HELP = "";
		public static readonly System.String SET_ORIENTATION_RIGHT_HELP = "";
		public static readonly System.String SET_ORIENTATION_TOP_HELP = "";
		public static readonly System.String SET_ORTHOGRAPHIC_HELP = "";
		public static readonly System.String SET_PERSPECTIVE_HELP = "";
		public static readonly System.String SET_ROTATE_MODE_HELP = "";
		public static readonly System.String SET_SHADED_HELP = "";
		public static readonly System.String SET_WIREFRAME_HELP = "";
		/// <summary>
		/// Thirty sketch tool fields follow, from angle dimension to spline, and all hold the empty
		/// string.
		/// </summary>
		public static readonly System.String SKETCH_ANGLE_DIMENSION_HELP = "";
		public static readonly System.String SKETCH_CHAMFER_HELP = "";
		public static readonly System.String SKETCH_CIRCLE_2POINT_HELP = "";
		public static readonly System.String SKETCH_CIRCLE_3POINT_HELP = "";
		public static readonly System.String SKETCH_CIRCLEARC_CENTER_START_END_HELP = "";
		public static readonly System.String SKETCH_CIRCLEARC_3POINT_HELP = "";
		public static readonly System.String SKETCH_CIRCULAR_PATTERN_HELP = "";
		public static readonly System.String SKETCH_COMPLEX_HELP = "";
		public static readonly System.String SKETCH_COMPOSITE_HELP = "";
		public static readonly System.String SKETCH_DISTANCE_DIMENSION_HELP = "";
		public static readonly System.String SKETCH_DRAG_CIRCLE_HELP = "";
		public static readonly System.String SKETCH_EDIT_HELP = "";
		public static readonly System.String SKETCH_ELLIPSE_HELP = "";
		public static readonly System.String SKETCH_ELLIPSEARC_HELP = "";
		public static readonly System.String SKETCH_EXTEND_HELP = "";
		public static readonly System.String SKETCH_FILLET_HELP = "";
		public static readonly System.String SKETCH_LINE_HELP = "";
		public static readonly System.String SKETCH_LINEAR_PATTERN_HELP = "";
		public static readonly System.String SKETCH_MODE_HELP = "";
		public static readonly System.String SKETCH_NGON_HELP = "";
		public static readonly System.String SKETCH_OPEN_POLYGON_HELP = "";
		public static readonly System.String SKETCH_POLYGON_HELP = "";
		public static readonly System.String SKETCH_POLYLINE_HELP = "";
		public static readonly System.String SKETCH_CONSTRAINTS_HELP = "";
		public static readonly System.String SKETCH_CONSTRAINTS_DISPLAY_HELP = "";
		public static readonly System.String SKETCH_QUICK_DIMENSION_HELP = "";
		public static readonly System.String SKETCH_ORDINATE_DIMENSION_HELP = "";
		public static readonly System.String SKETCH_RECTANGLE_HELP = "";
		public static readonly System.String SKETCH_ROTATED_DISTANCE_HELP = "";
		public static readonly System.String SKETCH_SPLINE_HELP = "";
		/// <summary>
		/// Nine snap mode fields follow, one for each snap type in their names, and all hold the
		/// empty string.
		/// </summary>
		public static readonly System.String SNAP_CENTER_HELP = "";
		public static readonly System.String SNAP_ENDPOINT_HELP = "";
		public static readonly System.String SNAP_GRID_HELP = "";
		public static readonly System.String SNAP_INTERSECTION_HELP = "";
		public static readonly System.String SNAP_MIDPOINT_HELP = "";
		public static readonly System.String SNAP_NEAREST_HELP = "";
		public static readonly System.String SNAP_PERPENDICULAR_HELP = "";
		public static readonly System.String SNAP_QUADRANT_HELP = "";
		public static readonly System.String SNAP_TANGENT_HELP = "";
		public static readonly System.String STORED_FEATURE_HELP = "";
		/// <summary>
		/// Points into the sketches folder with a backslash separator, and the page name ends in
		/// thin_wal, which must be kept as written to match the file.
		/// </summary>
		public static readonly System.String THIN_BOSS_EXTRUDE_HELP = "sketches\\UGExtrude_Boss_dialog_box_thin_wal.htm";
		public static readonly System.String THIN_BOSS_LOFT_HELP = "";
		public static readonly System.String THIN_BOSS_REVOLVE_HELP = "working with features\\UGRevolve_Cut_dialog_box_thin_wall.htm";
		public static readonly System.String THIN_BOSS_SWEEP_HELP = "";
		/// <summary>
		/// Uses the same thin wall page suffix and backslash separator as the extrude cut entry.
		/// </summary>
		public static readonly System.String THIN_CUT_EXTRUDE_HELP = "working with features\\UGExtrude_Cut_dialog_box_thin_wall.htm";
		public static readonly System.String THIN_CUT_LOFT_HELP = "working with features\\UGLoft_Cut_dialog_box.htm";
		public static readonly System.String THIN_CUT_REVOLVE_HELP = "";
		public static readonly System.String THIN_CUT_SWEEP_HELP = "";
        /// <summary>
        /// The TOGGLE fields from here on are kept together and in alphabetical order.
        /// </summary>
        public static readonly System.String TOGGLE_APPLICANTS_WINDOW_HELP = "";
		public static readonly System.String TOGGLE_CENTERS_HELP = "";
		public static readonly System.String TOGGLE_CHAT_WINDOW_HELP = "";
		public static readonly System.String TOGGLE_DESIGN_EXPLORER_HELP = "";
		public static readonly System.String TOGGLE_FREE_PASSES_WINDOW_HELP = "";
		public static readonly System.String TOGGLE_HINT_VIEWER_HELP = "";
		public static readonly System.String TOGGLE_PLANES_HELP = "";
		public static readonly System.String TOGGLE_SELECT_HELP = "";
		public static readonly System.String TOGGLE_SKETCHES_HELP = "";
		public static readonly System.String TOGGLE_WIREFRAME_HELP = "";
		public static readonly System.String TRACE_HELP = "";
		public static readonly System.String TRIM_SKETCH_HELP = "";
		public static readonly System.String TWOD_THREED_HELP = "";
		public static readonly System.String UNDO_HELP = "";
		public static readonly System.String VERTICAL_DIMENSION_HELP = "";
		public static readonly System.String WEB_SITE_HELP = "";
		public static readonly System.String ZOOM_FIT_HELP = "";
		public static readonly System.String ZOOM_IN_HELP = "";
		public static readonly System.String ZOOM_MODE_HELP = "";
		public static readonly System.String ZOOM_OUT_HELP = "";
		public static readonly System.String ZOOM_RECTANGLE_HELP = "";
		/// <summary>
		/// Last field of the struct; new help topics can be appended here or placed within their
		/// family group.
		/// </summary>
		public static readonly System.String ZOOM_SELECTION_HELP = "";
	}
}
