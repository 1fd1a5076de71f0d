/*
 * Keeps one table of 49 packed 32-bit colors per scheme, with the public index constants naming
 * the slots, and supplies built-in tables plus helpers that repack colors between integer layouts
 * and System.Drawing.Color. The static constructor wraps seven built-in arrays as ColorScheme
 * objects and stores them, paired with their names, in defaultSchemes; the preview array is
 * reachable only through PreviewScheme. The private constructor and deserialization both run
 * addMissingOrRemoveExtraColors, which pads or trims an array to NUMBER_OF_COLORS from
 * DEFAULT_ARRAY. upgradeColorSchemeToDefaults skips schemes equal to a custom one and otherwise
 * overwrites a scheme with the closest built-in unless it already matches one exactly.
 */
using System;
using com.renvonix.utils;
using System.Windows.Forms;

namespace com.renvonix.utils
{
    /// <summary>
    /// Serializable with colors as its only instance field, so the array of packed ints is all that
    /// a scheme stores; the OnDeserialized hook below repairs its length when a saved scheme was
    /// written with a different number of slots than NUMBER_OF_COLORS.
    /// </summary>
    [Serializable]
	public class ColorScheme : System.ICloneable
	{
		#region ColorInt indexes
		// If any indices are added or deleted, the array must be changed as well!!
		public const int MINIMUM_INDEX_VALUE = 0;
		/// <summary>
		/// Each constant is a position in every colors array, so the value stored at
		/// colors[BACKGROUND_COLOR_INDEX] is the scheme's color for that slot; getColor and
		/// setColor take these numbers directly, and every scheme array below lists its values in
		/// this same order, starting at 0 with no gaps.
		/// </summary>
		public const int BACKGROUND_COLOR_INDEX = 0;
		public const int ROLLOVER_COLOR_INDEX = 1;
		public const int REFERENCE_GEOMETRY_COLOR_INDEX = 2;
		public const int SKETCH_COLOR_INDEX = 3;
		public const int ANNOTATION_COLOR_INDEX = 4;
		public const int DESIGN_DIMENSION_COLOR_INDEX = 5;
		public const int DRAWING_DIMENSION_COLOR_INDEX = 6;
		public const int WIREFRAME_COLOR_INDEX = 7;
		public const int HIGHLIGHT_COLOR_INDEX = 8;
		public const int GRID_COLOR_INDEX = 9;
		public const int PREVIEW_COLOR_INDEX = 10;
		public const int SHADED_COLOR_INDEX = 11;
		public const int VIEWEXTENTS_COLOR_INDEX = 12;
		public const int ACTIVE_VIEW_RECT_COLOR_INDEX = 13;
		public const int HIDDEN_COLOR_INDEX = 14;
		public const int VISIBLE_COLOR_INDEX = 15;
		public const int HATCH_COLOR_INDEX = 16;
		public const int HINT_COLOR_INDEX = 17;
		public const int INFERENCE_COLOR_INDEX = 18;
		public const int PRIMITIVE_COLOR_INDEX = 19;
		public const int AMBIENT_LIGHT_INDEX = 20;
		public const int LIGHT_INDEX = 21;
        public const int PREVIEW_COLOR_LIGHT_INDEX = 22;
		public const int PREVIEW_COLOR_DARK_INDEX = 23;
		public const int PREVIEW_BLOCKSELECT_COLOR_INDEX = 24;
		public const int DESIGN_SECTION_VIEW_COLOR_INDEX = 25;
		public const int INSTANCE_COLOR_INDEX = 26;
		public const int CENTERLINE_COLOR_INDEX = 27;
		public const int SHEET_SIZE_COLOR_INDEX = 28;
		public const int OTHER_REFERENCE_GEOMETRY_COLOR_INDEX = 29;
        public const int SURFACE_GEOMETRY_COLOR_INDEX = 30;
        /// <summary>
        /// This and the next constant are slot indexes like the others (31 and 32) even though
        /// their names lack the _INDEX suffix; the scheme arrays place the elevation guide and base
        /// plane guide values at exactly these positions.
        /// </summary>
        public const int ELEVATION_GUIDE_COLOR = 31;
        public const int BASE_PLANE_GUIDE_COLOR = 32;
        public const int SKETCH3D_BLOCK_FIGURE_COLOR_INDEX = 33;
		public const int SKETCH3D_BLOCK_POINT_COLOR_INDEX = 34;
		public const int BACKGROUND_BOTTOM_COLOR_INDEX = 35;
		public const int TRIADARROW_COLOR_INDEX = 36;
		public const int UNBENT_BENDS_COLOR_INDEX = 37;
		public const int TRUE_HATCH_COLOR_INDEX = 38;
		public const int COSMETIC_THREAD_COLOR_INDEX = 39;
		public const int SKETCH_INFERENCE_LINES_COLOR_INDEX = 40;
		public const int PRIMITIVE_FULLY_DEFINED_COLOR_INDEX = 41;
		public const int PRIMITIVE_MAGNITUDE_DEFINED_COLOR_INDEX = 42;
		public const int PRIMITIVE_MAGNITUDE_UNDEFINED_COLOR_INDEX = 43;
		public const int PRINTABILTY_PROBLEM_COLOR_INDEX = 44;
		public const int REFERENCE_MESH_COLOR_INDEX = 45;
		public const int PRINTABILITY_VOLUMEBOX_COLOR_INDEX = 46;
		public const int CURSOR_COLOR_INDEX = 47;
		public const int REAL_TIME_FEATURE_PREVIEW_COLOR_INDEX = 48;
		/// <summary>
		/// Must equal the highest index above, because NUMBER_OF_COLORS is derived as
		/// MAXIMUM_INDEX_VALUE + 1 and sizes every array; with 48 here each scheme holds 49 colors,
		/// and setColor uses this value as its inclusive upper bound.
		/// </summary>
		public const int MAXIMUM_INDEX_VALUE = 48;

		private const long serialVersionUID = 5354081746219561047L;

        // 2017 scheme default values
        private const int DF_BACKGROUND_COLOR_2017 = unchecked((int)0xFFA6D2FF);
		/// <summary>
		/// Hex literals with the top bit set are uint in C#, so unchecked((int)...) keeps the same
		/// 32 bits while making the value a negative int; every color constant here is written this
		/// way so it can sit in an int[] table. These 2017 values fill slots 0 and 35 of
		/// DEFAULT_ARRAY, with slot 8 taking the highlight value below.
		/// </summary>
		private const int DF_BACKGROUND_BOTTOM_COLOR_2017 = unchecked((int)0xFFE6F0FF);
		private const int DF_HIGHLIGHT_COLOR_2017 = unchecked((int)0xFF45BCF5);
		private const int DF_PREVIEW_COLOR_LIGHT_2017 = unchecked((int)0xFF0000FF);
        private const int DF_ROLLOVER_COLOR_2017 = unchecked((int)0xFF0000FF);
        private const int DF_DESIGN_SECTION_VIEW_COLOR_2017 = unchecked((int)0xFFFF0000);
        private const int DF_SKETCH_COLOR_2017 = unchecked((int)0xFFFF0000);
		private const int DF_REFERENCE_GEOMETRY_COLOR_2017 = unchecked((int)0xFF54940E);

        // 2017 scheme primitive default values
        private const int DF_PRIMITIVE_COLOR_2017 = unchecked((int)0xFFFF0000);
		/// <summary>
		/// The fully defined, magnitude defined and magnitude undefined values on this and the next
		/// two lines fill slots 41, 42 and 43 of DEFAULT_ARRAY.
		/// </summary>
		private const int DF_PRIMITIVE_FULLY_DEFINED_COLOR_2017 = unchecked((int)0xFF000000);
		private const int DF_PRIMITIVE_MAGNITUDE_DEFINED_COLOR_2017 = unchecked((int)0xFFFF8000);
		private const int DF_PRIMITIVE_MAGNITUDE_UNDEFINED_COLOR_2017 = unchecked((int)0xFFFF0000);

        // Colors for the various named schemes
        // DEFAULT color definition
        private const int DF_BACKGROUND_COLOR = unchecked((int)0xFF506385);
        private const int DF_ROLLOVER_COLOR = unchecked((int)0xFFFFFF00);
        private const int DF_DESIGN_SECTION_VIEW_COLOR = unchecked((int)0xFF000080);
        private const int DF_SKETCH_COLOR = unchecked((int)0xFF010DA3);
        private const int DF_REFERENCE_GEOMETRY_COLOR = unchecked((int)0xFF85E916);
        private const int DF_ANNOTATION_COLOR = unchecked((int)0xFF000000);
        private const int DF_DESIGN_DIMENSION_COLOR = unchecked((int)0xFF000000);
        private const int DF_DRAWING_DIMENSION_COLOR = unchecked((int)0xFFFFFFFF);
        private const int DF_WIREFRAME_COLOR = unchecked((int)0xFF0000FF);
        private const int DF_HIGHLIGHT_COLOR = unchecked((int)0xFF00FFFF);
        private const int DF_GRID_COLOR = unchecked((int)0xFF657281);
        private const int DF_PREVIEW_COLOR = unchecked((int)0xFFAAAAAA);
        private const int DF_SHADED_COLOR = unchecked((int)0xFFFFFFFF);
        /// <summary>
        /// Its top byte is 00, unlike most colors here, so getPercentOpacity returns 0 for it;
        /// DEFAULT_2016_ARRAY writes the same value as a bare 0x00000000 literal in slot 12.
        /// </summary>
        private const int DF_VIEWEXTENTS_COLOR = unchecked((int)0x00000000);
        private const int DF_ACTIVE_VIEW_RECT_COLOR = unchecked((int)0xFF00FF00);
        private const int DF_HIDDEN_COLOR = unchecked((int)0XFF808080);
        private const int DF_VISIBLE_COLOR = unchecked((int)0XFFFFFFFF);
        private const int DF_HATCH_COLOR = unchecked((int)0xFF000066);
        private const int DF_TRUE_HATCH_COLOR = unchecked((int)0xFF00FF00);
        private const int DF_HINT_COLOR = unchecked((int)0xFFFFFFFF);
        private const int DF_INFERENCE_COLOR = unchecked((int)0xFFA0A0FF);
        private const int DF_PRIMITIVE_COLOR = unchecked((int)0xFF010DA3);
        private const int DF_PRIMITIVE_FULLY_DEFINED_COLOR = unchecked((int)0xFF000000);
        private const int DF_PRIMITIVE_MAGNITUDE_DEFINED_COLOR = unchecked((int)0xFF010A78);
        private const int DF_PRIMITIVE_MAGNITUDE_UNDEFINED_COLOR = unchecked((int)0xFF0112E7);
        private const int DF_AMBIENT = unchecked((int)0xFF404040);
        private const int DF_LIGHT = unchecked((int)0xFFFFFFFF);
        private const int DF_PREVIEW_COLOR_LIGHT = unchecked((int)0xFFFF8000);
        private const int DF_PREVIEW_COLOR_DARK = unchecked((int)0xFF0000FF);
        private const int DF_PREVIEW_BLOCKSELECT_COLOR = unchecked((int)0xFF00FF00);
        private const int DF_INSTANCE_COLOR = unchecked((int)0xFF000000);
        private const int DF_CENTERLINE_COLOR = unchecked((int)0xFF2F4D2B);
        private const int DF_SHEET_SIZE_COLOR = unchecked((int)0xFF0000FF);
        private const int DF_OTHER_REFERENCE_GEOMETRY_COLOR = unchecked((int)0xFFC87D0F);
        private const int DF_SURFACE_GEOMETRY_COLOR = unchecked((int)0xFFB4B4B4);
        private const int DF_ELEVATION_GUIDE_COLOR = unchecked((int)0xFFFF0080);
        private const int DF_BASE_PLANE_GUIDE_COLOR = unchecked((int)0xFF800080);
        private const int DF_SKETCH3D_BLOCK_FIGURE_COLOR = unchecked((int)0xFFC0C0C0);
        private const int DF_SKETCH3D_BLOCK_POINT_COLOR = unchecked((int)0xFF808080);
        private const int DF_BACKGROUND_BOTTOM_COLOR = unchecked((int)0xFFAFB5C0);
        private const int DF_TRIADARROW_COLOR = unchecked((int)0xFF0000FF);
        private const int DF_UNBENT_BENDS_COLOR = unchecked((int)0xFF588BC9);
        private const int DF_COSMETIC_THREAD_COLOR = unchecked((int)0xFF408080);
        private const int DF_SKETCH_INFERENCE_LINES_COLOR = unchecked((int)0xffff0000);
        private const int DF_PRINTABILTY_PROBLEM_COLOR = unchecked((int)0xFFFF0000);
        private const int DF_REFERENCE_MESH_COLOR = unchecked((int)0xFFB4B4B4);
        private const int DF_PRINTABILITY_VOLUMEBOX_COLOR = unchecked((int)0xFF26425E);
        private const int DF_CURSOR_COLOR = unchecked((int)0xff000000);
        private const int DF_REAL_TIME_FEATURE_PREVIEW_COLOR = unchecked((int)0xFFFAFA32);
        /// <summary>
        /// Read only by DEFAULT_2016_ARRAY for slot 48; DEFAULT_ARRAY uses
        /// DF_REAL_TIME_FEATURE_PREVIEW_COLOR there instead, which is one way the two default
        /// schemes differ.
        /// </summary>
        private const int DF_2016_REAL_TIME_FEATURE_PREVIEW_COLOR = unchecked((int)0xFFFAC828);

        // RENVONIX CLASSIC color definition
        private const int CL_BACKGROUND_COLOR = unchecked((int)0xFFC9DDDD);
		private const int CL_ROLLOVER_COLOR = unchecked((int)0xFF9BB7FF);
		private const int CL_REFERENCE_GEOMETRY_COLOR = unchecked((int)0xFF009F00);
		private const int CL_SKETCH_COLOR = unchecked((int)0xFFA00808);
		private const int CL_ANNOTATION_COLOR = unchecked((int)0xFF050505);
        private const int CL_DESIGN_DIMENSION_COLOR = unchecked((int)0xFF050505);
        private const int CL_DRAWING_DIMENSION_COLOR = unchecked((int)0xFFAABEDC);
		private const int CL_WIREFRAME_COLOR = unchecked((int)0xFF2333FE);
		private const int CL_HIGHLIGHT_COLOR = unchecked((int)0xFF0D50FF);
		private const int CL_GRID_COLOR = unchecked((int)0xFFC8C8C8);
		private const int CL_PREVIEW_COLOR = unchecked((int)0xFF050505);
		private const int CL_SHADED_COLOR = unchecked((int)0xFFC9A069);
		private const int CL_VIEWEXTENTS_COLOR = unchecked((int)0XFF808080);
		private const int CL_ACTIVE_VIEW_RECT_COLOR = unchecked((int)0xFFB80C25);
		private const int CL_HIDDEN_COLOR = unchecked((int)0XFF808080);
		private const int CL_VISIBLE_COLOR = unchecked((int)0XFFFFFFFF);
        private const int CL_HATCH_COLOR = unchecked((int)0xFF050505);
        private const int CL_TRUE_HATCH_COLOR = unchecked((int)0xFF6A6AFF);
		private const int CL_HINT_COLOR = unchecked((int)0xFFFFFFFF);
		private const int CL_INFERENCE_COLOR = unchecked((int)0xFFA0A0FF);
		private const int CL_PRIMITIVE_COLOR = unchecked((int)0xFFFF0F0F);
		private const int CL_PRIMITIVE_FULLY_DEFINED_COLOR = unchecked((int)0xFF808080);
		private const int CL_PRIMITIVE_MAGNITUDE_DEFINED_COLOR = unchecked((int)0xFFFFFF00);
		private const int CL_PRIMITIVE_MAGNITUDE_UNDEFINED_COLOR = unchecked((int)0xFFFF0000);
		private const int CL_AMBIENT = unchecked((int)0xFF646464);
        private const int CL_LIGHT = unchecked((int)0xFFC8C8C8);
		private const int CL_PREVIEW_COLOR_LIGHT = unchecked((int)0xFF000000);
		private const int CL_PREVIEW_COLOR_DARK = unchecked((int)0xFFFF0000);
		private const int CL_PREVIEW_BLOCKSELECT_COLOR = unchecked((int)0xFF00FF00);
		private const int CL_DESIGN_SECTION_VIEW_COLOR = unchecked((int)0xFF008000);
		private const int CL_INSTANCE_COLOR = unchecked((int)0xFF050505);
		private const int CL_CENTERLINE_COLOR = unchecked((int)0xFF007706);
        private const int CL_SHEET_SIZE_COLOR = unchecked((int)0xFF0000FF);
        private const int CL_OTHER_REFERENCE_GEOMETRY_COLOR = unchecked((int)0xFF808080);
        private const int CL_SURFACE_GEOMETRY_COLOR = unchecked((int)0xFFB4B4B4);
        private const int CL_ELEVATION_GUIDE_COLOR = unchecked((int)0xFFC0C000);
        private const int CL_BASE_PLANE_GUIDE_COLOR = unchecked((int)0xFF00C000);
        private const int CL_SKETCH3D_BLOCK_FIGURE_COLOR = unchecked((int)0xFF808080);
        private const int CL_SKETCH3D_BLOCK_POINT_COLOR = unchecked((int)0xFF808080);
        private const int CL_BACKGROUND_BOTTOM_COLOR = unchecked((int)0xFFFFFFFF);
        private const int CL_TRIADARROW_COLOR = unchecked((int)0xFFFF00FF);
        /// <summary>
        /// The unbent bends value in this and the other named schemes has alpha byte 0x80 instead
        /// of 0xFF; getPercentOpacity turns 0x80 = 128 into 128 * 100 / 255 = 50.19, truncated to
        /// 50, then 51.
        /// </summary>
        private const int CL_UNBENT_BENDS_COLOR = unchecked((int)0x80FF8821);
        private const int CL_COSMETIC_THREAD_COLOR = unchecked((int)0xFF008000);
        private const int CL_SKETCH_INFERENCE_LINES_COLOR = unchecked((int)0xffff0000);
        private const int CL_PRINTABILTY_PROBLEM_COLOR = unchecked((int)0xffff0000);
        private const int CL_REFERENCE_MESH_COLOR = unchecked((int)0xFFB4B4B4);
        private const int CL_PRINTABILITY_VOLUMEBOX_COLOR = unchecked((int)0xffff0000);
        private const int CL_CURSOR_COLOR = unchecked((int)0xff000000);
        private const int CL_REAL_TIME_FEATURE_PREVIEW_COLOR = unchecked((int)0xFFFAFA32);

        // VERY DARK color definition
        private const int VD_BACKGROUND_COLOR = unchecked((int)0xFF323232);
        private const int VD_ROLLOVER_COLOR = unchecked((int)0xFFC9A069);
        private const int VD_REFERENCE_GEOMETRY_COLOR = unchecked((int)0xFF8C8CC8);
        private const int VD_SKETCH_COLOR = unchecked((int)0XFFff0000);
        private const int VD_ANNOTATION_COLOR = unchecked((int)0xFF48FF48);
        private const int VD_DESIGN_DIMENSION_COLOR = unchecked((int)0xFFFFFFFF);
        private const int VD_DRAWING_DIMENSION_COLOR = unchecked((int)0xFFAABEDC);
        private const int VD_WIREFRAME_COLOR = unchecked((int)0xFF2333FE);
        private const int VD_HIGHLIGHT_COLOR = unchecked((int)0xFFFFFF00);
        private const int VD_GRID_COLOR = unchecked((int)0xFF808080);
        private const int VD_PREVIEW_COLOR = unchecked((int)0xFFAAAAAA);
        private const int VD_SHADED_COLOR = unchecked((int)0xFFC9A069);
        private const int VD_VIEWEXTENTS_COLOR = unchecked((int)0XFF808080);
        private const int VD_ACTIVE_VIEW_RECT_COLOR = unchecked((int)0xFFB80C25);
        private const int VD_HIDDEN_COLOR = unchecked((int)0XFF808080);
        private const int VD_VISIBLE_COLOR = unchecked((int)0XFFFFFFFF);
        private const int VD_HATCH_COLOR = unchecked((int)0xFFFFFF00);
        private const int VD_TRUE_HATCH_COLOR = unchecked((int)0xFF6A6AFF);
        private const int VD_HINT_COLOR = unchecked((int)0xFFFFFFFF);
        private const int VD_INFERENCE_COLOR = unchecked((int)0xFFA0A0FF);
        private const int VD_PRIMITIVE_COLOR = unchecked((int)0XFFFF0000);
        private const int VD_PRIMITIVE_FULLY_DEFINED_COLOR = unchecked((int)0xFF00B400);
        private const int VD_PRIMITIVE_MAGNITUDE_DEFINED_COLOR = unchecked((int)0xFFFFFF00);
        private const int VD_PRIMITIVE_MAGNITUDE_UNDEFINED_COLOR = unchecked((int)0xFFFF0000);
        private const int VD_AMBIENT = unchecked((int)0xFF646464);
        private const int VD_LIGHT = unchecked((int)0xFFC8C8C8);
        private const int VD_PREVIEW_COLOR_LIGHT = unchecked((int)0xFFFFFFFF);
        private const int VD_PREVIEW_COLOR_DARK = unchecked((int)0xFFFF0000);
        private const int VD_PREVIEW_BLOCKSELECT_COLOR = unchecked((int)0xFF00FF00);
        private const int VD_DESIGN_SECTION_VIEW_COLOR = unchecked((int)0xFF48FF48);
        private const int VD_INSTANCE_COLOR = unchecked((int)0xFFFFFFFF);
        private const int VD_CENTERLINE_COLOR = unchecked((int)0xFF00FF00);
        private const int VD_SHEET_SIZE_COLOR = unchecked((int)0xFF0000FF);
        private const int VD_OTHER_REFERENCE_GEOMETRY_COLOR = unchecked((int)0xFF808080);
        private const int VD_SURFACE_GEOMETRY_COLOR = unchecked((int)0xFFB4B4B4);
        private const int VD_ELEVATION_GUIDE_COLOR = unchecked((int)0xFFFFFF00);
        private const int VD_BASE_PLANE_GUIDE_COLOR = unchecked((int)0xFF00FF00);
        private const int VD_SKETCH3D_BLOCK_FIGURE_COLOR = unchecked((int)0xFFFFFFFF);
        private const int VD_SKETCH3D_BLOCK_POINT_COLOR = unchecked((int)0xFFFFFFFF);
        private const int VD_BACKGROUND_BOTTOM_COLOR = unchecked((int)0xFF323232);
        private const int VD_TRIADARROW_COLOR = unchecked((int)0xFF0000FF);
        private const int VD_UNBENT_BENDS_COLOR = unchecked((int)0x80FF8821);
        private const int VD_COSMETIC_THREAD_COLOR = unchecked((int)0xFF8C8CC8);
        private const int VD_SKETCH_INFERENCE_LINES_COLOR = unchecked((int)0xffff0000);
        private const int VD_PRINTABILTY_PROBLEM_COLOR = unchecked((int)0xFFFF0080);
        private const int VD_REFERENCE_MESH_COLOR = unchecked((int)0xFFB4B4B4);
        private const int VD_PRINTABILITY_VOLUMEBOX_COLOR = unchecked((int)0xffffffff);
        private const int VD_CURSOR_COLOR = unchecked((int)0xffffffff);
        private const int VD_REAL_TIME_FEATURE_PREVIEW_COLOR = unchecked((int)0xFFFAFA32);
        
        // DARK color definition
        private const int D_BACKGROUND_COLOR = unchecked((int)0xFF08254E);
        private const int D_ROLLOVER_COLOR = unchecked((int)0XFFFF0000);
        private const int D_REFERENCE_GEOMETRY_COLOR = unchecked((int)0xFF008800);
        private const int D_SKETCH_COLOR = unchecked((int)0XFFFF00FF);
        private const int D_ANNOTATION_COLOR = unchecked((int)0xFFFFFFFF);
        private const int D_DESIGN_DIMENSION_COLOR = unchecked((int)0xFFFF00FF);
        private const int D_DRAWING_DIMENSION_COLOR = unchecked((int)0xFFFFFFFF);
        private const int D_WIREFRAME_COLOR = unchecked((int)0xFF0000FF);
        private const int D_HIGHLIGHT_COLOR = unchecked((int)0xFFFFFF00);
        private const int D_GRID_COLOR = unchecked((int)0xFF506380);
        private const int D_PREVIEW_COLOR = unchecked((int)0xFFAAAAAA);
        private const int D_SHADED_COLOR = unchecked((int)0XFFFFFFFF);
        private const int D_VIEWEXTENTS_COLOR = unchecked((int)0x00000000);
        private const int D_ACTIVE_VIEW_RECT_COLOR = unchecked((int)0xFF00FF00);
        private const int D_HIDDEN_COLOR = unchecked((int)0XFF808080);
        private const int D_VISIBLE_COLOR = unchecked((int)0XFFFFFFFF);
        private const int D_HATCH_COLOR = unchecked((int)0xFF00FF00);
        private const int D_TRUE_HATCH_COLOR = unchecked((int)0xFF00FF00);
        private const int D_HINT_COLOR = unchecked((int)0xFFFFFFFF);
        private const int D_INFERENCE_COLOR = unchecked((int)0xFFA0A0FF);
        private const int D_PRIMITIVE_COLOR = unchecked((int)0xFF2333FE);
        private const int D_PRIMITIVE_FULLY_DEFINED_COLOR = unchecked((int)0xFF808080);
        private const int D_PRIMITIVE_MAGNITUDE_DEFINED_COLOR = unchecked((int)0xFFFFFF00);
        private const int D_PRIMITIVE_MAGNITUDE_UNDEFINED_COLOR = unchecked((int)0xFFFF0000);
        private const int D_AMBIENT = unchecked((int)0xFF404040);
        private const int D_LIGHT = unchecked((int)0xFFFFFFFF);
        private const int D_PREVIEW_COLOR_LIGHT = unchecked((int)0xFF00FFFF);
        private const int D_PREVIEW_COLOR_DARK = unchecked((int)0xFF0000FF);
        private const int D_PREVIEW_BLOCKSELECT_COLOR = unchecked((int)0xFF00FF00);
        private const int D_DESIGN_SECTION_VIEW_COLOR = unchecked((int)0XFF00FF00);
        private const int D_INSTANCE_COLOR = unchecked((int)0xFFFFFFFF);
        private const int D_CENTERLINE_COLOR = unchecked((int)0xFF00FF00);
        private const int D_SHEET_SIZE_COLOR = unchecked((int)0xFF0000FF);
        private const int D_OTHER_REFERENCE_GEOMETRY_COLOR = unchecked((int)0xFFC87D0F);
        private const int D_SURFACE_GEOMETRY_COLOR = unchecked((int)0xFF9966CC);
        private const int D_ELEVATION_GUIDE_COLOR = unchecked((int)0xFFFFFF00);
        private const int D_BASE_PLANE_GUIDE_COLOR = unchecked((int)0xFF00FF00);
        private const int D_SKETCH3D_BLOCK_FIGURE_COLOR = unchecked((int)0xFF00FFFF);
        private const int D_SKETCH3D_BLOCK_POINT_COLOR = unchecked((int)0xFF00FFFF);
        private const int D_BACKGROUND_BOTTOM_COLOR = unchecked((int)0xFF7EAFF1);
        private const int D_TRIADARROW_COLOR = unchecked((int)0xFF0000FF);
        private const int D_UNBENT_BENDS_COLOR = unchecked((int)0x80FF8821);
        private const int D_COSMETIC_THREAD_COLOR = unchecked((int)0xFF008800);
        private const int D_SKETCH_INFERENCE_LINES_COLOR = unchecked((int)0xFF008800);
        private const int D_PRINTABILTY_PROBLEM_COLOR = unchecked((int)0xFFFF0080);
        private const int D_REFERENCE_MESH_COLOR = unchecked((int)0xFF9966CC);
        private const int D_PRINTABILITY_VOLUMEBOX_COLOR = unchecked((int)0xFFFFFFFF);
        private const int D_CURSOR_COLOR = unchecked((int)0xFFFFFFFF);
        private const int D_REAL_TIME_FEATURE_PREVIEW_COLOR = unchecked((int)0xFFFAFA32);

        // LIGHT color definition
        private const int L_BACKGROUND_COLOR = unchecked((int)0xFF40F8FF);
		private const int L_ROLLOVER_COLOR = unchecked((int)0XFFFF0000);
		private const int L_REFERENCE_GEOMETRY_COLOR = unchecked((int)0xFFF0F0F0);
		private const int L_SKETCH_COLOR = unchecked((int)0xFF8A0000);
		private const int L_ANNOTATION_COLOR = unchecked((int)0xFFC60000);
		private const int L_DESIGN_DIMENSION_COLOR = unchecked((int)0xFFFF80FF);
		private const int L_DRAWING_DIMENSION_COLOR = unchecked((int)0xFF141414);
		private const int L_WIREFRAME_COLOR = unchecked((int)0xFF2333FE);
		private const int L_HIGHLIGHT_COLOR = unchecked((int)0xFF15FF15);
		private const int L_GRID_COLOR = unchecked((int)0xFFC8C800);
		private const int L_PREVIEW_COLOR = unchecked((int)0xFF555555);
		private const int L_SHADED_COLOR = unchecked((int)0xFFFFCC66);
		private const int L_VIEWEXTENTS_COLOR = unchecked((int)0XFF000000);
		private const int L_ACTIVE_VIEW_RECT_COLOR = unchecked((int)0xFFFF0000);
		private const int L_HIDDEN_COLOR = unchecked((int)0xFF8C0000);
		private const int L_VISIBLE_COLOR = unchecked((int)0XFFFFFFFF);
		private const int L_HATCH_COLOR = unchecked((int)0xFF8040FF);
		private const int L_TRUE_HATCH_COLOR = unchecked((int)0xFF8040FF);
		private const int L_HINT_COLOR = unchecked((int)0xFFFFFFFF);
		private const int L_INFERENCE_COLOR = unchecked((int)0xFFE1E1E1);
		private const int L_PRIMITIVE_COLOR = unchecked((int)0xFFFF8040);
		private const int L_PRIMITIVE_FULLY_DEFINED_COLOR = unchecked((int)0xFF808080);
		private const int L_PRIMITIVE_MAGNITUDE_DEFINED_COLOR = unchecked((int)0xFFFFFF00);
		private const int L_PRIMITIVE_MAGNITUDE_UNDEFINED_COLOR = unchecked((int)0XFFFF0000);
		private const int L_AMBIENT = unchecked((int)0xFF646464);
		private const int L_LIGHT = unchecked((int)0xFFC8C8C8);
		private const int L_PREVIEW_COLOR_LIGHT = unchecked((int)0xFF45008A);
		private const int L_PREVIEW_COLOR_DARK = unchecked((int)0xFFFF8040);
		private const int L_PREVIEW_BLOCKSELECT_COLOR = unchecked((int)0xFF00FF00);
		private const int L_DESIGN_SECTION_VIEW_COLOR = unchecked((int)0xFFC60000);
		private const int L_INSTANCE_COLOR = unchecked((int)0xFFFFFFFF);
		private const int L_CENTERLINE_COLOR = unchecked((int)0xFF00FF00);
		private const int L_SHEET_SIZE_COLOR = unchecked((int)0xFF0000FF);
		private const int L_OTHER_REFERENCE_GEOMETRY_COLOR = unchecked((int)0xFFC87D0F);
		private const int L_SURFACE_GEOMETRY_COLOR = unchecked((int)0xFF9966FF);
		private const int L_ELEVATION_GUIDE_COLOR = unchecked((int)0xFFFFFF00);
		private const int L_BASE_PLANE_GUIDE_COLOR = unchecked((int)0xFF00FF00);
		private const int L_SKETCH3D_BLOCK_FIGURE_COLOR = unchecked((int)0xFF00FFFF);
		private const int L_SKETCH3D_BLOCK_POINT_COLOR = unchecked((int)0xFF00FFFF);
		private const int L_BACKGROUND_BOTTOM_COLOR = unchecked((int)0xFF3399CC);
		private const int L_TRIADARROW_COLOR = unchecked((int)0xFF0000FF);
		private const int L_UNBENT_BENDS_COLOR = unchecked((int)0x80FF8821);
		private const int L_COSMETIC_THREAD_COLOR = unchecked((int)0xFFF0F0F0);
		private const int L_SKETCH_INFERENCE_LINES_COLOR = unchecked((int)0xFFF0F0F0);
		private const int L_PRINTABILTY_PROBLEM_COLOR = unchecked((int)0xFFFF0080);
		private const int L_REFERENCE_MESH_COLOR = unchecked((int)0xFF9966FF);
		private const int L_PRINTABILITY_VOLUMEBOX_COLOR = unchecked((int)0xFF000000);
		private const int L_CURSOR_COLOR = unchecked((int)0xff000000);
		private const int L_REAL_TIME_FEATURE_PREVIEW_COLOR = unchecked((int)0xFFFAFA32);

		// VERY_LIGHT color definition
		private const int VL_BACKGROUND_COLOR = unchecked((int)0xFFFFFFFF);
		private const int VL_ROLLOVER_COLOR = unchecked((int)0xFFFF5A5A);
		private const int VL_REFERENCE_GEOMETRY_COLOR = unchecked((int)0xFF6F6FFF);
		private const int VL_SKETCH_COLOR = unchecked((int)0xFF0066CC);
		private const int VL_ANNOTATION_COLOR = unchecked((int)0xFF000000);
		private const int VL_DESIGN_DIMENSION_COLOR = unchecked((int)0xFFFF82FF);
		private const int VL_DRAWING_DIMENSION_COLOR = unchecked((int)0xFF000000);
		private const int VL_WIREFRAME_COLOR = unchecked((int)0xFF323232);
		private const int VL_HIGHLIGHT_COLOR = unchecked((int)0xFF4AC5FF);
		private const int VL_GRID_COLOR = unchecked((int)0xFFC8C8C8);
		private const int VL_PREVIEW_COLOR = unchecked((int)0xFF404040);
		private const int VL_SHADED_COLOR = unchecked((int)0xFF4AC5FF);
		private const int VL_VIEWEXTENTS_COLOR = unchecked((int)0XFF000000);
		private const int VL_ACTIVE_VIEW_RECT_COLOR = unchecked((int)0xFFFF0000);
		private const int VL_HIDDEN_COLOR = unchecked((int)0xFF5050FF);
		private const int VL_VISIBLE_COLOR = unchecked((int)0xFF2333FE);
		private const int VL_HATCH_COLOR = unchecked((int)0xFF808080);
        private const int VL_TRUE_HATCH_COLOR = unchecked((int)0xFF808080);
        private const int VL_HINT_COLOR = unchecked((int)0xFF252525);
		private const int VL_INFERENCE_COLOR = unchecked((int)0xFFA0A0FF);
		private const int VL_PRIMITIVE_COLOR = unchecked((int)0xFFB88642);
		private const int VL_PRIMITIVE_FULLY_DEFINED_COLOR = unchecked((int)0xFF808080);
		private const int VL_PRIMITIVE_MAGNITUDE_DEFINED_COLOR = unchecked((int)0xFFD5D500);
		private const int VL_PRIMITIVE_MAGNITUDE_UNDEFINED_COLOR = unchecked((int)0xFFFF0000);
		private const int VL_AMBIENT = unchecked((int)0xFF808080);
		private const int VL_LIGHT = unchecked((int)0xFFAAAAAA);
		private const int VL_PREVIEW_COLOR_LIGHT = unchecked((int)0xFF7D5B2D);
		private const int VL_PREVIEW_COLOR_DARK = unchecked((int)0xFFB88642);
		private const int VL_PREVIEW_BLOCKSELECT_COLOR = unchecked((int)0xFF808040);
		private const int VL_DESIGN_SECTION_VIEW_COLOR = unchecked((int)0xFF008000);
		private const int VL_INSTANCE_COLOR = unchecked((int)0xFF000000);
		private const int VL_CENTERLINE_COLOR = unchecked((int)0xFF00FF00);
		private const int VL_SHEET_SIZE_COLOR = unchecked((int)0xFF0000FF);
		private const int VL_OTHER_REFERENCE_GEOMETRY_COLOR = unchecked((int)0xFFC87D0F);
		private const int VL_SURFACE_GEOMETRY_COLOR = unchecked((int)0xFF9999FF);
		private const int VL_ELEVATION_GUIDE_COLOR = unchecked((int)0xFFC0C000);
		private const int VL_BASE_PLANE_GUIDE_COLOR = unchecked((int)0xFF00C000);
		private const int VL_SKETCH3D_BLOCK_FIGURE_COLOR = unchecked((int)0xFF808080);
		private const int VL_SKETCH3D_BLOCK_POINT_COLOR = unchecked((int)0xFF808080);
		private const int VL_BACKGROUND_BOTTOM_COLOR = unchecked((int)0xFFFFFFFF);
		private const int VL_TRIADARROW_COLOR = unchecked((int)0xFF0000FF);
		private const int VL_UNBENT_BENDS_COLOR = unchecked((int)0x80FF8821);
		private const int VL_COSMETIC_THREAD_COLOR = unchecked((int)0xFF6F6FFF);
		private const int VL_SKETCH_INFERENCE_LINES_COLOR = unchecked((int)0xFF6F6FFF);
		private const int VL_PRINTABILTY_PROBLEM_COLOR = unchecked((int)0xffff0000);
		private const int VL_REFERENCE_MESH_COLOR = unchecked((int)0xFF9999FF);
		private const int VL_PRINTABILITY_VOLUMEBOX_COLOR = unchecked((int)0xFF000000);
		private const int VL_CURSOR_COLOR = unchecked((int)0xff000000);
		private const int VL_REAL_TIME_FEATURE_PREVIEW_COLOR = unchecked((int)0xFFFAFA32);
		
		// scheme PREVIEW color definition
		private const int PV_BACKGROUND_COLOR = unchecked((int)0xFFFFE700);
		private const int PV_ROLLOVER_COLOR = unchecked((int)0xFF21FF00);
		private const int PV_REFERENCE_GEOMETRY_COLOR = unchecked((int)0xFF63FFB5);
		private const int PV_SKETCH_COLOR = unchecked((int)0xFF008484);
		private const int PV_ANNOTATION_COLOR = unchecked((int)0xFF52FF31);
		private const int PV_DESIGN_DIMENSION_COLOR = unchecked((int)0xFFFF0000);
		private const int PV_DRAWING_DIMENSION_COLOR = unchecked((int)0xFFAABEDC);
		private const int PV_WIREFRAME_COLOR = unchecked((int)0xFF2333FE);
		private const int PV_HIGHLIGHT_COLOR = unchecked((int)0xFF00EFFF);
		private const int PV_GRID_COLOR = unchecked((int)0xFFB5FF8C);
		private const int PV_PREVIEW_COLOR = unchecked((int)0xFFFF00FF);
		private const int PV_SHADED_COLOR = unchecked((int)0xFFC9A069);
		private const int PV_VIEWEXTENTS_COLOR = unchecked((int)0XFF808080);
		private const int PV_ACTIVE_VIEW_RECT_COLOR = unchecked((int)0xFFB80C25);
		private const int PV_HIDDEN_COLOR = unchecked((int)0xFF808080);
		private const int PV_VISIBLE_COLOR = unchecked((int)0xFFFFFFFF);
		private const int PV_HATCH_COLOR = unchecked((int)0xFF9494FF);
		private const int PV_TRUE_HATCH_COLOR = unchecked((int)0xFF9494FF);
		private const int PV_HINT_COLOR = unchecked((int)0xFFFFFFFF);
		private const int PV_INFERENCE_COLOR = unchecked((int)0xFFA0A0FF);
		private const int PV_PRIMITIVE_COLOR = unchecked((int)0xFFBD8442);
		private const int PV_PRIMITIVE_FULLY_DEFINED_COLOR = unchecked((int)0xFF808080);
		private const int PV_PRIMITIVE_MAGNITUDE_DEFINED_COLOR = unchecked((int)0xFFFFFF00);
		private const int PV_PRIMITIVE_MAGNITUDE_UNDEFINED_COLOR = unchecked((int)0xFFFF0000);
		private const int PV_AMBIENT = unchecked((int)0xFF646464);
		private const int PV_LIGHT = unchecked((int)0xFFC8C8C8);
		private const int PV_PREVIEW_COLOR_LIGHT = unchecked((int)0xFFFF00FF);
		private const int PV_PREVIEW_COLOR_DARK = unchecked((int)0xFFFF0000);
		private const int PV_PREVIEW_BLOCKSELECT_COLOR = unchecked((int)0xFF00FF00);
		private const int PV_DESIGN_SECTION_VIEW_COLOR = unchecked((int)0xFF007B00);
		private const int PV_INSTANCE_COLOR = unchecked((int)0xFF42B5FF);
		private const int PV_CENTERLINE_COLOR = unchecked((int)0xFFFF6B52);
		private const int PV_SHEET_SIZE_COLOR = unchecked((int)0xFF0000FF);
		private const int PV_OTHER_REFERENCE_GEOMETRY_COLOR = unchecked((int)0xFF808080);
		private const int PV_SURFACE_GEOMETRY_COLOR = unchecked((int)0xFFC6FF18);
		private const int PV_ELEVATION_GUIDE_COLOR = unchecked((int)0xFFFF8C42);
		private const int PV_BASE_PLANE_GUIDE_COLOR = unchecked((int)0xFFA5FF10);
		private const int PV_SKETCH3D_BLOCK_FIGURE_COLOR = unchecked((int)0xFFFF297B);
		private const int PV_SKETCH3D_BLOCK_POINT_COLOR = unchecked((int)0xFF0831BD);
		private const int PV_BACKGROUND_BOTTOM_COLOR = unchecked((int)0xFF323232);
		private const int PV_TRIADARROW_COLOR = unchecked((int)0xFF0000FF);
		private const int PV_UNBENT_BENDS_COLOR = unchecked((int)0x80FF8821);
		private const int PV_COSMETIC_THREAD_COLOR = unchecked((int)0xFFC9A069);
		private const int PV_SKETCH_INFERENCE_LINES_COLOR = unchecked((int)0xFFC9A069);
		private const int PV_PRINTABILTY_PROBLEM_COLOR = unchecked((int)0xFFFF0080);
		private const int PV_REFERENCE_MESH_COLOR = unchecked((int)0xFF85FF82);
		private const int PV_PRINTABILITY_VOLUMEBOX_COLOR = unchecked((int)0xFFFF0000);
		private const int PV_CURSOR_COLOR = unchecked((int)0xFF0E5845);
		private const int PV_REAL_TIME_FEATURE_PREVIEW_COLOR = unchecked((int)0xFFFAFA32);

		#endregion

        #region color scheme information
        /// <summary>
        /// Static readonly, so LString.getLocalizedString runs once during type initialization and
        /// the text is fixed for the life of the process; these names become the keys paired with
        /// the built-in schemes in defaultSchemes and must match what callers look up.
        /// </summary>
        public static readonly string DEFAULT_2016_SCHEME = com.renvonix.executive.locale.LString.getLocalizedString("DEFAULT_BACKGROUND_SCHEME") + " 2016";
        /// <summary>
        /// A const and not localized, unlike the scheme names around it; it is the key for the
        /// DEFAULT_ARRAY scheme and the value DefaultSchemeName returns.
        /// </summary>
        public const string DEFAULT_SCHEME = "Default";
        public static readonly string RENVONIX_CLASSIC_SCHEME = com.renvonix.executive.locale.LString.getLocalizedString("RENVONIX_CLASSIC_SCHEME");
        public static readonly string VERY_DARK_BACKGROUND_SCHEME = com.renvonix.executive.locale.LString.getLocalizedString("CORE_VERY_DARK_BACKGROUND");
        public static readonly string DARK_BACKGROUND_SCHEME = com.renvonix.executive.locale.LString.getLocalizedString("CORE_DARK_BACKGROUND_SCHEME");
        public static readonly string LIGHT_BACKGROUND_SCHEME = com.renvonix.executive.locale.LString.getLocalizedString("CORE_LIGHT_BACKGROUND_SCHEME");
        public static readonly string VERY_LIGHT_BACKGROUND_SCHEME = com.renvonix.executive.locale.LString.getLocalizedString("CORE_VERY_LIGHT_BACKGROUND");
        public const string CURRENT_COLOR_SCHEME = "Current Color Scheme";
        public const string CUSTOM_COLOR_SCHEMES = "Custom Color Schemes";
        public const string UNNAMED_CUSTOM_SCHEME = "Un-Named Custom Scheme";

        public const string DRAWING_COLOR_SCHEME_KEY = "DRAWING_COLOR_SCHEME_KEY";
        public const string DESIGN_COLOR_SCHEME_KEY = "DESIGN_COLOR_SCHEME_KEY";
        /// <summary>
        /// 49 with the constants above; the instance array, every scheme array and the padding loop
        /// in addMissingOrRemoveExtraColors all depend on it. DEFAULT_ARRAY, declared next, is both
        /// the Default built-in and the source of fill values when a shorter array is padded, so
        /// its slots must stay in index order.
        /// </summary>
        private static readonly int NUMBER_OF_COLORS = MAXIMUM_INDEX_VALUE + 1;

        // DEFAULT_ARRAY is the 2017 scheme
        private static readonly int[] DEFAULT_ARRAY =
            {
                DF_BACKGROUND_COLOR_2017,
                unchecked((int)0xFF0000FF), // DF_ROLLOVER_COLOR
				DF_REFERENCE_GEOMETRY_COLOR_2017,
                unchecked((int)0xFFFF0000), // DF_SKETCH_COLOR
				unchecked((int)0xFF000000), // DF_ANNOTATION_COLOR
				unchecked((int)0xFF000000), // DF_DESIGN_DIMENSION_COLOR
				unchecked((int)0xFFFFFFFF), // DF_DRAWING_DIMENSION_COLOR
				unchecked((int)0xFF0000FF), // DF_WIREFRAME_COLOR
				DF_HIGHLIGHT_COLOR_2017,
				DF_GRID_COLOR,
                unchecked((int)0xFFAAAAAA), // DF_PREVIEW_COLOR
                unchecked((int)0xFFFFFFFF), // DF_SHADED_COLOR
                0x00000000, // DF_VIEWEXTENTS_COLOR
				unchecked((int)0xFF00FF00), // DF_ACTIVE_VIEW_RECT_COLOR
                unchecked((int)0xFF808080), // DF_HIDDEN_COLOR
				unchecked((int)0XFFFFFFFF), // DF_VISIBLE_COLOR
				DF_HATCH_COLOR,
				unchecked((int)0xFFFFFFFF), // DF_HINT_COLOR
				unchecked((int)0xFFA0A0FF), // DF_INFERENCE_COLOR
				unchecked((int)0xFFFF0000), // DF_PRIMITIVE_COLOR
				unchecked((int)0xFF404040), // DF_AMBIENT
				unchecked((int)0xFFFFFFFF), // DF_LIGHT
				unchecked((int)0xFF0000FF), // DF_PREVIEW_COLOR_LIGHT
				unchecked((int)0xFF0000FF), // DF_PREVIEW_COLOR_DARK
				unchecked((int)0xFF00FF00), // DF_PREVIEW_BLOCKSELECT_COLOR
				unchecked((int)0xFFFF0000), // DF_DESIGN_SECTION_VIEW_COLOR
				unchecked((int)0xFF000000), // DF_INSTANCE_COLOR
				DF_CENTERLINE_COLOR,
                unchecked((int)0xFF0000FF), // DF_SHEET_SIZE_COLOR
                DF_OTHER_REFERENCE_GEOMETRY_COLOR,
                unchecked((int)0xFFB4B4B4), // DF_SURFACE_GEOMETRY_COLOR
				unchecked((int)0xFFFF0080), // DF_ELEVATION_GUIDE_COLOR
				DF_BASE_PLANE_GUIDE_COLOR,
				unchecked((int)0xFFC0C0C0), // DF_SKETCH3D_BLOCK_FIGURE_COLOR
				unchecked((int)0xFF808080), // DF_SKETCH3D_BLOCK_POINT_COLOR
				DF_BACKGROUND_BOTTOM_COLOR_2017,
                unchecked((int)0xFF0000FF), // DF_TRIADARROW_COLOR
                DF_UNBENT_BENDS_COLOR,
                DF_TRUE_HATCH_COLOR,
                DF_COSMETIC_THREAD_COLOR,
				unchecked((int)0xFFFF0000), // DF_SKETCH_INFERENCE_LINES_COLOR
				DF_PRIMITIVE_FULLY_DEFINED_COLOR_2017,
                DF_PRIMITIVE_MAGNITUDE_DEFINED_COLOR_2017,
                DF_PRIMITIVE_MAGNITUDE_UNDEFINED_COLOR_2017,
                DF_PRINTABILTY_PROBLEM_COLOR,
                unchecked((int)0xFFB4B4B4), // DF_REFERENCE_MESH_COLOR
				DF_PRINTABILITY_VOLUMEBOX_COLOR,
				unchecked((int)0xff000000), // DF_CURSOR_COLOR
				DF_REAL_TIME_FEATURE_PREVIEW_COLOR
            };

        /// <summary>
        /// Lists 49 values, one per index constant in order; a missing or extra entry would not
        /// fail at compile time but would be silently padded from DEFAULT_ARRAY or trimmed by the
        /// constructor.
        /// </summary>
        private static readonly int[] VERY_DARK_BACKGROUND_ARRAY =
            {
                VD_BACKGROUND_COLOR,
                VD_ROLLOVER_COLOR,
                VD_REFERENCE_GEOMETRY_COLOR,
                VD_SKETCH_COLOR,
                VD_ANNOTATION_COLOR,
                VD_DESIGN_DIMENSION_COLOR,
                VD_DRAWING_DIMENSION_COLOR,
                VD_WIREFRAME_COLOR,
                VD_HIGHLIGHT_COLOR,
                VD_GRID_COLOR,
                VD_PREVIEW_COLOR,
                VD_SHADED_COLOR,
                VD_VIEWEXTENTS_COLOR,
                VD_ACTIVE_VIEW_RECT_COLOR,
                VD_HIDDEN_COLOR,
                VD_VISIBLE_COLOR,
                VD_HATCH_COLOR,
                VD_HINT_COLOR,
                VD_INFERENCE_COLOR,
                VD_PRIMITIVE_COLOR,
                VD_AMBIENT,
                VD_LIGHT,
                VD_PREVIEW_COLOR_LIGHT,
                VD_PREVIEW_COLOR_DARK,
                VD_PREVIEW_BLOCKSELECT_COLOR,
                VD_DESIGN_SECTION_VIEW_COLOR,
                VD_INSTANCE_COLOR,
                VD_CENTERLINE_COLOR,
                VD_SHEET_SIZE_COLOR,
                VD_OTHER_REFERENCE_GEOMETRY_COLOR,
                VD_SURFACE_GEOMETRY_COLOR,
                VD_ELEVATION_GUIDE_COLOR,
                VD_BASE_PLANE_GUIDE_COLOR,
                VD_SKETCH3D_BLOCK_FIGURE_COLOR,
                VD_SKETCH3D_BLOCK_POINT_COLOR,
                VD_BACKGROUND_BOTTOM_COLOR,
                VD_TRIADARROW_COLOR,
                VD_UNBENT_BENDS_COLOR,
                VD_TRUE_HATCH_COLOR,
                VD_COSMETIC_THREAD_COLOR,
                VD_SKETCH_INFERENCE_LINES_COLOR,
                VD_PRIMITIVE_FULLY_DEFINED_COLOR,
                VD_PRIMITIVE_MAGNITUDE_DEFINED_COLOR,
                VD_PRIMITIVE_MAGNITUDE_UNDEFINED_COLOR,
                VD_PRINTABILTY_PROBLEM_COLOR,
                VD_REFERENCE_MESH_COLOR,
                VD_PRINTABILITY_VOLUMEBOX_COLOR,
                VD_CURSOR_COLOR,
                VD_REAL_TIME_FEATURE_PREVIEW_COLOR
            };

        /// <summary>
        /// Same layout rule as the other scheme arrays: entry i is the color for index constant i.
        /// </summary>
        private static readonly int[] DARK_BACKGROUND_ARRAY =
            {
                D_BACKGROUND_COLOR,
                D_ROLLOVER_COLOR,
                D_REFERENCE_GEOMETRY_COLOR,
                D_SKETCH_COLOR,
                D_ANNOTATION_COLOR,
                D_DESIGN_DIMENSION_COLOR,
                D_DRAWING_DIMENSION_COLOR,
                D_WIREFRAME_COLOR,
                D_HIGHLIGHT_COLOR,
                D_GRID_COLOR,
                D_PREVIEW_COLOR,
                D_SHADED_COLOR,
                D_VIEWEXTENTS_COLOR,
                D_ACTIVE_VIEW_RECT_COLOR,
                D_HIDDEN_COLOR,
                D_VISIBLE_COLOR,
                D_HATCH_COLOR,
                D_HINT_COLOR,
                D_INFERENCE_COLOR,
                D_PRIMITIVE_COLOR,
                D_AMBIENT,
                D_LIGHT,
                D_PREVIEW_COLOR_LIGHT,
                D_PREVIEW_COLOR_DARK,
                D_PREVIEW_BLOCKSELECT_COLOR,
                D_DESIGN_SECTION_VIEW_COLOR,
                D_INSTANCE_COLOR,
                D_CENTERLINE_COLOR,
                D_SHEET_SIZE_COLOR,
                D_OTHER_REFERENCE_GEOMETRY_COLOR,
                D_SURFACE_GEOMETRY_COLOR,
                D_ELEVATION_GUIDE_COLOR,
                D_BASE_PLANE_GUIDE_COLOR,
                D_SKETCH3D_BLOCK_FIGURE_COLOR,
                D_SKETCH3D_BLOCK_POINT_COLOR,
                D_BACKGROUND_BOTTOM_COLOR,
                D_TRIADARROW_COLOR,
                D_UNBENT_BENDS_COLOR,
                D_TRUE_HATCH_COLOR,
                D_COSMETIC_THREAD_COLOR,
                D_SKETCH_INFERENCE_LINES_COLOR,
                D_PRIMITIVE_FULLY_DEFINED_COLOR,
                D_PRIMITIVE_MAGNITUDE_DEFINED_COLOR,
                D_PRIMITIVE_MAGNITUDE_UNDEFINED_COLOR,
                D_PRINTABILTY_PROBLEM_COLOR,
                D_REFERENCE_MESH_COLOR,
                D_PRINTABILITY_VOLUMEBOX_COLOR,
                D_CURSOR_COLOR,
                D_REAL_TIME_FEATURE_PREVIEW_COLOR
            };

        /// <summary>
        /// Same layout rule: 49 entries in index-constant order, read by the
        /// LIGHT_BACKGROUND_SCHEME built-in.
        /// </summary>
        private static readonly int[] LIGHT_BACKGROUND_ARRAY =
            {
                L_BACKGROUND_COLOR,
                L_ROLLOVER_COLOR,
                L_REFERENCE_GEOMETRY_COLOR,
                L_SKETCH_COLOR,
                L_ANNOTATION_COLOR,
                L_DESIGN_DIMENSION_COLOR,
                L_DRAWING_DIMENSION_COLOR,
                L_WIREFRAME_COLOR,
                L_HIGHLIGHT_COLOR,
                L_GRID_COLOR,
                L_PREVIEW_COLOR,
                L_SHADED_COLOR,
                L_VIEWEXTENTS_COLOR,
                L_ACTIVE_VIEW_RECT_COLOR,
                L_HIDDEN_COLOR,
                L_VISIBLE_COLOR,
                L_HATCH_COLOR,
                L_HINT_COLOR,
                L_INFERENCE_COLOR,
                L_PRIMITIVE_COLOR,
                L_AMBIENT,
                L_LIGHT,
                L_PREVIEW_COLOR_LIGHT,
                L_PREVIEW_COLOR_DARK,
                L_PREVIEW_BLOCKSELECT_COLOR,
                L_DESIGN_SECTION_VIEW_COLOR,
                L_INSTANCE_COLOR,
                L_CENTERLINE_COLOR,
                L_SHEET_SIZE_COLOR,
                L_OTHER_REFERENCE_GEOMETRY_COLOR,
                L_SURFACE_GEOMETRY_COLOR,
                L_ELEVATION_GUIDE_COLOR,
                L_BASE_PLANE_GUIDE_COLOR,
                L_SKETCH3D_BLOCK_FIGURE_COLOR,
                L_SKETCH3D_BLOCK_POINT_COLOR,
                L_BACKGROUND_BOTTOM_COLOR,
                L_TRIADARROW_COLOR,
                L_UNBENT_BENDS_COLOR,
                L_TRUE_HATCH_COLOR,
                L_COSMETIC_THREAD_COLOR,
                L_SKETCH_INFERENCE_LINES_COLOR,
                L_PRIMITIVE_FULLY_DEFINED_COLOR,
                L_PRIMITIVE_MAGNITUDE_DEFINED_COLOR,
                L_PRIMITIVE_MAGNITUDE_UNDEFINED_COLOR,
                L_PRINTABILTY_PROBLEM_COLOR,
                L_REFERENCE_MESH_COLOR,
                L_PRINTABILITY_VOLUMEBOX_COLOR,
                L_CURSOR_COLOR,
                L_REAL_TIME_FEATURE_PREVIEW_COLOR
            };

        /// <summary>
        /// Same layout rule; besides backing the very light built-in, this array is cloned by
        /// DrawingDefaultScheme.
        /// </summary>
        private static readonly int[] VERY_LIGHT_BACKGROUND_ARRAY =
            {
                VL_BACKGROUND_COLOR,
                VL_ROLLOVER_COLOR,
                VL_REFERENCE_GEOMETRY_COLOR,
                VL_SKETCH_COLOR,
                VL_ANNOTATION_COLOR,
                VL_DESIGN_DIMENSION_COLOR,
                VL_DRAWING_DIMENSION_COLOR,
                VL_WIREFRAME_COLOR,
                VL_HIGHLIGHT_COLOR,
                VL_GRID_COLOR,
                VL_PREVIEW_COLOR,
                VL_SHADED_COLOR,
                VL_VIEWEXTENTS_COLOR,
                VL_ACTIVE_VIEW_RECT_COLOR,
                VL_HIDDEN_COLOR,
                VL_VISIBLE_COLOR,
                VL_HATCH_COLOR,
                VL_HINT_COLOR,
                VL_INFERENCE_COLOR,
                VL_PRIMITIVE_COLOR,
                VL_AMBIENT,
                VL_LIGHT,
                VL_PREVIEW_COLOR_LIGHT,
                VL_PREVIEW_COLOR_DARK,
                VL_PREVIEW_BLOCKSELECT_COLOR,
                VL_DESIGN_SECTION_VIEW_COLOR,
                VL_INSTANCE_COLOR,
                VL_CENTERLINE_COLOR,
                VL_SHEET_SIZE_COLOR,
                VL_OTHER_REFERENCE_GEOMETRY_COLOR,
                VL_SURFACE_GEOMETRY_COLOR,
                VL_ELEVATION_GUIDE_COLOR,
                VL_BASE_PLANE_GUIDE_COLOR,
                VL_SKETCH3D_BLOCK_FIGURE_COLOR,
                VL_SKETCH3D_BLOCK_POINT_COLOR,
                VL_BACKGROUND_BOTTOM_COLOR,
                VL_TRIADARROW_COLOR,
                VL_UNBENT_BENDS_COLOR,
                VL_TRUE_HATCH_COLOR,
                VL_COSMETIC_THREAD_COLOR,
                VL_SKETCH_INFERENCE_LINES_COLOR,
                VL_PRIMITIVE_FULLY_DEFINED_COLOR,
                VL_PRIMITIVE_MAGNITUDE_DEFINED_COLOR,
                VL_PRIMITIVE_MAGNITUDE_UNDEFINED_COLOR,
                VL_PRINTABILTY_PROBLEM_COLOR,
                VL_REFERENCE_MESH_COLOR,
                VL_PRINTABILITY_VOLUMEBOX_COLOR,
                VL_CURSOR_COLOR,
                VL_REAL_TIME_FEATURE_PREVIEW_COLOR
            };

        /// <summary>
        /// Same layout rule; cloned only by PreviewScheme and not part of defaultSchemes.
        /// </summary>
        private static readonly int[] SCHEME_PREVIEW_ARRAY =
            {
                PV_BACKGROUND_COLOR,
                    PV_ROLLOVER_COLOR,
                    PV_REFERENCE_GEOMETRY_COLOR,
                    PV_SKETCH_COLOR,
                    PV_ANNOTATION_COLOR,
                    PV_DESIGN_DIMENSION_COLOR,
                    PV_DRAWING_DIMENSION_COLOR,
                    PV_WIREFRAME_COLOR,
                    PV_HIGHLIGHT_COLOR,
                    PV_GRID_COLOR,
                    PV_PREVIEW_COLOR,
                    PV_SHADED_COLOR,
                    PV_VIEWEXTENTS_COLOR,
                    PV_ACTIVE_VIEW_RECT_COLOR,
                    PV_HIDDEN_COLOR,
                    PV_VISIBLE_COLOR,
                    PV_HATCH_COLOR,
                    PV_HINT_COLOR,
                    PV_INFERENCE_COLOR,
                    PV_PRIMITIVE_COLOR,
                    PV_AMBIENT,
                    PV_LIGHT,
                    PV_PREVIEW_COLOR_LIGHT,
                    PV_PREVIEW_COLOR_DARK,
                    PV_PREVIEW_BLOCKSELECT_COLOR,
                    PV_DESIGN_SECTION_VIEW_COLOR,
                    PV_INSTANCE_COLOR,
                    PV_CENTERLINE_COLOR,
                    PV_SHEET_SIZE_COLOR,
                    PV_OTHER_REFERENCE_GEOMETRY_COLOR,
                    PV_SURFACE_GEOMETRY_COLOR,
                    PV_ELEVATION_GUIDE_COLOR,
                    PV_BASE_PLANE_GUIDE_COLOR,
                    PV_SKETCH3D_BLOCK_FIGURE_COLOR,
                    PV_SKETCH3D_BLOCK_POINT_COLOR,
                    PV_BACKGROUND_BOTTOM_COLOR,
                    PV_TRIADARROW_COLOR,
                    PV_UNBENT_BENDS_COLOR,
                    PV_TRUE_HATCH_COLOR,
                    PV_COSMETIC_THREAD_COLOR,
                    PV_SKETCH_INFERENCE_LINES_COLOR,
                    PV_PRIMITIVE_FULLY_DEFINED_COLOR,
                    PV_PRIMITIVE_MAGNITUDE_DEFINED_COLOR,
                    PV_PRIMITIVE_MAGNITUDE_UNDEFINED_COLOR,
                    PV_PRINTABILTY_PROBLEM_COLOR,
                    PV_REFERENCE_MESH_COLOR,
                    PV_PRINTABILITY_VOLUMEBOX_COLOR,
                    PV_CURSOR_COLOR,
                    PV_REAL_TIME_FEATURE_PREVIEW_COLOR
            };

        /// <summary>
        /// Same layout rule; registered under RENVONIX_CLASSIC_SCHEME by the static constructor.
        /// </summary>
        private static readonly int[] RENVONIX_CLASSIC_ARRAY =
            {
                CL_BACKGROUND_COLOR,
                CL_ROLLOVER_COLOR,
                CL_REFERENCE_GEOMETRY_COLOR,
                CL_SKETCH_COLOR,
                CL_ANNOTATION_COLOR,
                CL_DESIGN_DIMENSION_COLOR,
                CL_DRAWING_DIMENSION_COLOR,
                CL_WIREFRAME_COLOR,
                CL_HIGHLIGHT_COLOR,
                CL_GRID_COLOR,
                CL_PREVIEW_COLOR,
                CL_SHADED_COLOR,
                CL_VIEWEXTENTS_COLOR,
                CL_ACTIVE_VIEW_RECT_COLOR,
                CL_HIDDEN_COLOR,
                CL_VISIBLE_COLOR,
                CL_HATCH_COLOR,
                CL_HINT_COLOR,
                CL_INFERENCE_COLOR,
                CL_PRIMITIVE_COLOR,
                CL_AMBIENT,
                CL_LIGHT,
                CL_PREVIEW_COLOR_LIGHT,
                CL_PREVIEW_COLOR_DARK,
                CL_PREVIEW_BLOCKSELECT_COLOR,
                CL_DESIGN_SECTION_VIEW_COLOR,
                CL_INSTANCE_COLOR,
                CL_CENTERLINE_COLOR,
                CL_SHEET_SIZE_COLOR,
                CL_OTHER_REFERENCE_GEOMETRY_COLOR,
                CL_SURFACE_GEOMETRY_COLOR,
                CL_ELEVATION_GUIDE_COLOR,
                CL_BASE_PLANE_GUIDE_COLOR,
                CL_SKETCH3D_BLOCK_FIGURE_COLOR,
                CL_SKETCH3D_BLOCK_POINT_COLOR,
                CL_BACKGROUND_BOTTOM_COLOR,
                CL_TRIADARROW_COLOR,
                CL_UNBENT_BENDS_COLOR,
                CL_TRUE_HATCH_COLOR,
                CL_COSMETIC_THREAD_COLOR,
                CL_SKETCH_INFERENCE_LINES_COLOR,
                CL_PRIMITIVE_FULLY_DEFINED_COLOR,
                CL_PRIMITIVE_MAGNITUDE_DEFINED_COLOR,
                CL_PRIMITIVE_MAGNITUDE_UNDEFINED_COLOR,
                CL_PRINTABILTY_PROBLEM_COLOR,
                CL_REFERENCE_MESH_COLOR,
                CL_PRINTABILITY_VOLUMEBOX_COLOR,
                CL_CURSOR_COLOR,
                CL_REAL_TIME_FEATURE_PREVIEW_COLOR
            };

        /// <summary>
        /// Same layout rule, built wholly from the DF_ constants plus
        /// DF_2016_REAL_TIME_FEATURE_PREVIEW_COLOR in slot 48; registered last in defaultSchemes,
        /// which makes it win ties in upgradeColorSchemeToDefaults.
        /// </summary>
        private static readonly int[] DEFAULT_2016_ARRAY =
            {
                DF_BACKGROUND_COLOR,
				DF_ROLLOVER_COLOR,
				DF_REFERENCE_GEOMETRY_COLOR,
				DF_SKETCH_COLOR,
				DF_ANNOTATION_COLOR,
				DF_DESIGN_DIMENSION_COLOR,
				DF_DRAWING_DIMENSION_COLOR,
				DF_WIREFRAME_COLOR,
				DF_HIGHLIGHT_COLOR,
				DF_GRID_COLOR,
				DF_PREVIEW_COLOR,
				DF_SHADED_COLOR,
				0x00000000,
				DF_ACTIVE_VIEW_RECT_COLOR,
				DF_HIDDEN_COLOR,
				DF_VISIBLE_COLOR,
				DF_HATCH_COLOR,
				DF_HINT_COLOR,
				DF_INFERENCE_COLOR,
				DF_PRIMITIVE_COLOR,
				DF_AMBIENT,
				DF_LIGHT,
				DF_PREVIEW_COLOR_LIGHT,
				DF_PREVIEW_COLOR_DARK,
				DF_PREVIEW_BLOCKSELECT_COLOR,
				DF_DESIGN_SECTION_VIEW_COLOR,
				DF_INSTANCE_COLOR,
				DF_CENTERLINE_COLOR,
				DF_SHEET_SIZE_COLOR,
				DF_OTHER_REFERENCE_GEOMETRY_COLOR,
				DF_SURFACE_GEOMETRY_COLOR,
				DF_ELEVATION_GUIDE_COLOR,
				DF_BASE_PLANE_GUIDE_COLOR,
				DF_SKETCH3D_BLOCK_FIGURE_COLOR,
				DF_SKETCH3D_BLOCK_POINT_COLOR,
				DF_BACKGROUND_BOTTOM_COLOR,
				DF_TRIADARROW_COLOR,
                DF_UNBENT_BENDS_COLOR,
                DF_TRUE_HATCH_COLOR,
                DF_COSMETIC_THREAD_COLOR,
				DF_SKETCH_INFERENCE_LINES_COLOR,
				DF_PRIMITIVE_FULLY_DEFINED_COLOR,
				DF_PRIMITIVE_MAGNITUDE_DEFINED_COLOR,
				DF_PRIMITIVE_MAGNITUDE_UNDEFINED_COLOR,
				DF_PRINTABILTY_PROBLEM_COLOR,
				DF_REFERENCE_MESH_COLOR,
				DF_PRINTABILITY_VOLUMEBOX_COLOR,
				DF_CURSOR_COLOR,
				DF_2016_REAL_TIME_FEATURE_PREVIEW_COLOR
			};

        #endregion

        /// <summary>
        /// The scheme's colors, indexed by the constants above. The initializer allocates 49 zeros,
        /// but the private constructor replaces the reference with the array it receives, so for
        /// built-ins this field points at a shared static array.
        /// </summary>
        private int[] colors = new int[NUMBER_OF_COLORS];

		/// <summary>
		/// The built-in schemes as NameValuePair entries, name in the key and ColorScheme in Value;
		/// DefaultSchemes hands out this same sequence, and upgradeColorSchemeToDefaults iterates
		/// it in insertion order.
		/// </summary>
		private static readonly com.objectspace.jgl.Sequence defaultSchemes = new com.objectspace.jgl.Array();
		/// <summary>
		/// Runs after all static field initializers, so the scheme arrays, NUMBER_OF_COLORS and the
		/// localized names are ready before any ColorScheme is built here.
		/// </summary>
		static ColorScheme()
		{
            // Insertion order matters: upgradeColorSchemeToDefaults keeps the later scheme on a
            // tie, so among schemes with equal match counts the one added last here is chosen.
            defaultSchemes.@add( new NameValuePair(DEFAULT_SCHEME, new ColorScheme(DEFAULT_ARRAY)) );
            defaultSchemes.@add( new NameValuePair(VERY_DARK_BACKGROUND_SCHEME, new ColorScheme(VERY_DARK_BACKGROUND_ARRAY)) );
            defaultSchemes.@add( new NameValuePair(DARK_BACKGROUND_SCHEME, new ColorScheme(DARK_BACKGROUND_ARRAY)) );
            defaultSchemes.@add( new NameValuePair(LIGHT_BACKGROUND_SCHEME, new ColorScheme(LIGHT_BACKGROUND_ARRAY)) );
            defaultSchemes.@add( new NameValuePair(VERY_LIGHT_BACKGROUND_SCHEME, new ColorScheme(VERY_LIGHT_BACKGROUND_ARRAY)) );
			defaultSchemes.@add( new NameValuePair(RENVONIX_CLASSIC_SCHEME, new ColorScheme(RENVONIX_CLASSIC_ARRAY)) );
			// Each built-in wraps its static array directly without cloning, so setColor on a
			// scheme taken from DefaultSchemes writes into that array; for the Default entry this
			// also changes what DefaultScheme copies and the padding values
			// addMissingOrRemoveExtraColors uses.
			defaultSchemes.@add( new NameValuePair(DEFAULT_2016_SCHEME, new ColorScheme(DEFAULT_2016_ARRAY)) );
        }

		/// <summary>
		/// When the length is already right, the scheme keeps the passed array itself rather than a
		/// copy. The static constructor passes the shared scheme arrays this way.
		/// </summary>
		private ColorScheme(int[] colors)
		{
			// The array's length may still be wrong here; the next call swaps in a correctly sized
			// copy when it is, after which the caller's array is no longer shared.
			this.colors = colors;
			addMissingOrRemoveExtraColors();
		}

        /// <summary>
        /// Called by the runtime after the formatter has filled colors from the stream, so schemes
        /// saved with fewer slots gain the new ones from DEFAULT_ARRAY and longer ones are trimmed.
        /// </summary>
        [System.Runtime.Serialization.OnDeserialized]
		private void onDeserialized(System.Runtime.Serialization.StreamingContext context)
		{
			addMissingOrRemoveExtraColors();
		}

		/// <summary>
		/// Returns true only when it replaced the array; callers shown here ignore the result.
		/// Example: a saved array of 45 entries keeps slots 0 to 44 and takes slots 45 to 48 from
		/// DEFAULT_ARRAY; a 52-entry array keeps its first 49.
		/// </summary>
		private bool addMissingOrRemoveExtraColors()
		{
			if (colors.Length != NUMBER_OF_COLORS)
			{
				int[] newColors = new int[NUMBER_OF_COLORS];
				// The smaller of the two lengths bounds the copy, so both padding and trimming use
				// the same loop.
				int I = System.Math.Min(NUMBER_OF_COLORS, colors.Length);
				int i = 0;
				for (; i < I; i++)
				{
					newColors[i] = colors[i];
				}
				// j starts where copying stopped; when the old array was longer, i already equals
				// NUMBER_OF_COLORS and this loop does nothing.
				int j = i;
				for (; j < NUMBER_OF_COLORS; j++)
				{
					newColors[j] = DEFAULT_ARRAY[j];
				}
				colors = newColors;
				return true;
			}
			return false;
		}

		/// <summary>
		/// Returns true when it changed targetColorScheme in place, false when the scheme equals a
		/// custom scheme or exactly matches a built-in. A null sequence of custom schemes skips the
		/// first check.
		/// </summary>
		public static bool upgradeColorSchemeToDefaults(ColorScheme targetColorScheme, com.objectspace.jgl.Sequence customColorSchemeNameValuePairs)
		{
			//1] if this scheme matches a custom color scheme, then it cannot match a default scheme, so leave it as is
			if (customColorSchemeNameValuePairs != null)
			{
				foreach (NameValuePair entry in customColorSchemeNameValuePairs)
				{
					ColorScheme customScheme = (ColorScheme) entry.Value;
					// Equals compares colors slot by slot, so a target identical to any custom
					// scheme stops the search and keeps all of its colors.
					if (targetColorScheme.Equals(customScheme))
						return false;
				}
			}

			//2] find the default scheme with the most matching colors and, unless it
			//   matches completely, update the color scheme to that default color scheme
			int maxMatches = 0;
			// Starting maxMatches at 0 with the >= test below means the first built-in is taken
			// even with zero matches, so this is set after the loop whenever defaultSchemes has
			// entries, as the static constructor ensures.
			ColorScheme theMatchingDefaultScheme = null;
			foreach (NameValuePair entry in defaultSchemes)
			{
				ColorScheme defaultScheme = (ColorScheme) entry.Value;
				int matchingColors = targetColorScheme.colorMatches(defaultScheme);
				// Ties go to the later entry. Example: a target with 40 matches against Default
				// and 40 against the 2016 scheme ends with the 2016 scheme.
				if (matchingColors >= maxMatches)
				{
					maxMatches = matchingColors;
					theMatchingDefaultScheme = defaultScheme;
				}
			}
			// Only a perfect 49-of-49 match leaves the scheme alone; a scheme that differs from
			// the Default built-in in a single slot matches 48 and has that slot reset to the
			// default value along with the rest.
			if (maxMatches != NUMBER_OF_COLORS)
			{
				// Copies values into the target's own array, so it does not start sharing the
				// built-in's static array.
				targetColorScheme.synchronizeColors(theMatchingDefaultScheme);
				return true;
			}

			return false;
		}

		/// <summary>
		/// Counts slots whose packed values are equal, alpha byte included, so two colors that
		/// differ only in opacity count as a mismatch.
		/// </summary>
		private int colorMatches(ColorScheme thatColorScheme)
		{
			int result = 0;
			int[] otherColorArray = thatColorScheme.colors;
			// Loops over this array's length while indexing the other one; both are 49 long after
			// the constructor or deserialization has run, which keeps the index in range.
			for (int i = 0; i < colors.Length; i++)
			{
				if (colors[i] == otherColorArray[i])
					++result;
			}
			return result;
		}

		/// <summary>
		/// Element-wise copy keeps this scheme's array reference and leaves thatColorScheme's array
		/// untouched.
		/// </summary>
		private void synchronizeColors(ColorScheme thatColorScheme)
		{
			int[] otherColorArray = thatColorScheme.colors;
			for (int i = 0; i < colors.Length; i++)
			{
				colors[i] = otherColorArray[i];
			}
		}

		// ARGB = 0xaarrggbb
		public static int[] getARGBComponentsFromInt(int colorInt)
		{
			// The mask after the shift is needed because >> on a negative int fills with sign
			// bits; 0xFF000000 >> 24 is -1, and & 0xff gives 255. R, G and B come from bits 16-23,
			// 8-15 and 0-7: each left shift puts the wanted byte in the top eight bits before
			// URShift by 24.
			int A = (colorInt >> 24) & 0xff;
			int R = SupportClass.URShift((colorInt << 8), 24);
			int G = SupportClass.URShift((colorInt << 16), 24);
			int B = SupportClass.URShift((colorInt << 24), 24);
			return new int[] {A, R, G, B};
		}

		public static int getAlphaFromInt(int colorInt)
		{
			// Same masked shift as above; 0x80123456 gives 0x80 = 128.
			return (colorInt >> 24) & 0xff;
		}

		// convert from xxbb ggrr to rr gg bb
		public static System.Drawing.Color convertABGRColorIntToWFCColor(int colorInt)
		{
			// Takes the low byte as red, bits 8-15 as green and bits 16-23 as blue, ignoring the
			// top byte; the three-argument FromArgb(red, green, blue) makes an opaque color.
			// Example: 0x00563412 gives red 0x12, green 0x34, blue 0x56, undoing
			// convertWFCColorToABGRInt apart from alpha.
			int R = (colorInt >> 16) & 0xff;
			int A = (colorInt) & 0xff;
			int G = (colorInt >> 8) & 0xff;
			return System.Drawing.Color.FromArgb(A, G, R);
		}

		// convert from rrgg bbxx to xxrr gg bb
		public static System.Drawing.Color convertColorIntToWFCColor(int colorInt)
		{
			// Reads bits 16-23 as red, 8-15 as green and 0-7 as blue and drops the top byte, so
			// 0xFF123456 gives an opaque color with red 0x12, green 0x34, blue 0x56.
			int R = SupportClass.URShift((colorInt << 8), 24);
			int G = SupportClass.URShift((colorInt << 16), 24);
			int B = SupportClass.URShift((colorInt << 24), 24);
			return System.Drawing.Color.FromArgb(R, G, B);
		}

		// convert from WFC RR GG BB to 00rrggbb
		public static int convertWFCColorToColorInt(System.Drawing.Color WFCColor)
		{
			// The alpha byte of the result is 0, so Color R 0x12, G 0x34, B 0x56 gives 0x00123456
			// whatever the color's own alpha was.
			return (((WFCColor.R << 16) | (WFCColor.G << 8) | (WFCColor.B)));
		}

		// convert from WFC RR GG BB to aarrggbb where alpha is from view opacity percentage
		// this will return abgr because wfc colors are rgb
		public static int convertWFCColorToABGRInt(System.Drawing.Color color, int opacity)
		{
			// Returns the 0 sentinel only for Color.Empty itself; Color equality also compares
			// name and state, so a color built with FromArgb(0, 0, 0, 0) does not match here.
			if (color == System.Drawing.Color.Empty)
				return 0; // this value is for uninitialized color refs - ie ambient scheme color is not set
            
			// Opacity is a percentage; 100 gives 255 and 50 gives 127.5 truncated to 127. Red goes
			// in the low byte and blue in bits 16-23, so R 0x12, G 0x34, B 0x56 at 100 percent
			// gives 0xFF563412.
			int A = (int) (opacity / 100.0 * 255.0);
			int R = color.R;
			int G = color.G << 8;
			int B = color.B << 16;
			int result = A << 24 | B | G | R;
			// A black color at 0 percent opacity would pack to 0, which is reserved for
			// Color.Empty above, so it is replaced with 0xff000000.
			if (result == 0)
				result = unchecked((int) 0xff000000);
			return result;
		}

		// convert from WFC RR GG BB to aarrggbb where alpha is from view opacity percentage
		// this will return argb because wfc colors are rgb
		public static int convertWFCColorToARGBInt(System.Drawing.Color color, int opacity)
		{
			// Same alpha rule as the ABGR version but with red in bits 16-23, so R 0x12, G 0x34, B
			// 0x56 at 100 percent gives 0xFF123456; no Color.Empty check is made here.
			int A = (int) (opacity / 100.0 * 255.0);
			int R = color.R << 16;
			int G = color.G << 8;
			int B = color.B;
			int result = A << 24 | R | G | B;
			// A packed value of 0 becomes 0xff000001 rather than 0.
			if (result == 0)
				result = unchecked((int) 0xff000001);
			return result;
		}

		// swap the red and blue bytes, keeping alpha and green
		public static int convertBGRColorIntToRGBColorInt(int BRGColorInt)
		{
			// Example: 0x80112233 gives A 0x80, R 0x11, G 0x22, B 0x33, rebuilt as 0x80332211; the
			// alpha shift yields a negative int and the additions carry no overlapping bits, so
			// the result equals a bitwise OR of the parts.
			int A = (BRGColorInt >> 24) & 0xff;
			int R = (BRGColorInt >> 16) & 0xff;
			int G = (BRGColorInt >> 8) & 0xff;
			int B = (BRGColorInt) & 0xff;
			// The same swap as convertRGBColorIntToBGRColorInt below; applying either twice
			// returns the input.
			return (A << 24) + (B << 16) + (G << 8) + R;
		}

		// swap the red and blue bytes, keeping alpha and green
		public static int convertRGBColorIntToBGRColorInt(int RGBColorInt)
		{
			// Identical arithmetic to the method above: bytes 16-23 and 0-7 trade places, alpha
			// and green stay.
			int A = (RGBColorInt >> 24) & 0xff;
			int R = (RGBColorInt >> 16) & 0xff;
			int G = (RGBColorInt >> 8) & 0xff;
			int B = (RGBColorInt) & 0xff;
			return (A << 24) + (B << 16) + (G << 8) + R;
		}

		// colors consist of a 32 bit value AARRGGBB where A is opacity 0-255.
		public static int getARGBColorInt(int alpha, int red, int green, int blue)
		{
			// Each component is clamped to 0..255 before packing, so a caller's overflow cannot
			// spill into a neighbouring byte. Example: (300, -5, 16, 32) becomes (255, 0, 16, 32),
			// giving 0xFF001020.
			alpha = alpha > 255?255:alpha;
			alpha = alpha < 0?0:alpha;
			red = red > 255?255:red;
			red = red < 0?0:red;
			green = green > 255?255:green;
			green = green < 0?0:green;
			blue = blue > 255?255:blue;
			blue = blue < 0?0:blue;
			return (alpha << 24) + (red << 16) + (green << 8) + blue;
		}

		// alpha is coded as 0x00...0xff 0 to 255 with 255 being opaque
		// colorRef should be in the format 0xaarrggbb where aa is the opacity
		public static int getPercentOpacity(int colorRef)
		{
			// The uint cast makes the shift logical, so the alpha arrives as 0..255 without sign
			// bits; it is kept as a double for the percentage division.
			double d0 = (((int) ((uint) colorRef >> 24)) & 0xff);
			int n = (int) (((d0 * 100.0) / 255.0));
			// Truncation gives 0 for alpha 1 or 2 (100/255 = 0.39), so any nonzero alpha is lifted
			// to 1 and only alpha 0 reports 0 percent. Other results below 100 get 1 added: alpha
			// 3 gives 1.17, truncated to 1, reported as 2; alpha 254 gives 99.6, truncated to 99,
			// reported as 100; alpha 255 gives exactly 100 and stays.
			if (n == 0)
			{
				if (d0 > 0) // i.e. if the alpha specifically has a value like 0x01 or 0x06
					n = 1;
			}
			else if (n == 100)
				n = 100;
			else
				n = n + 1;

			return n;
		}

		public static int setColorIntOpacity(int targetColorInt, int sourceColorInt)
		{
			// Keeps the top byte of the source and the low 24 bits of the target: target
			// 0xFF123456 with source 0x80000000 gives 0x80123456.
			int opacity = (sourceColorInt >> 24) & 0xff;
			int target = targetColorInt & 0xffffff;
			return opacity << 24 | target;
		}

		public static int addOpacityToColor(int RGBColorInt, int opacityPercent)
		{
			// Any alpha already in RGBColorInt is discarded. Unlike getARGBColorInt nothing is
			// clamped, so opacityPercent is expected in 0..100; 50 gives 127.5, truncated to 127
			// (0x7F).
			int alpha  = (int) (2.55 * opacityPercent);
			int R = (RGBColorInt >> 16) & 0xff;
			int G = (RGBColorInt >> 8) & 0xff;
			int B = (RGBColorInt) & 0xff;
			return (alpha << 24) + (R << 16) + (G << 8) + B;
		}

		public static string GetARGBColorDebugString(int ARGBColorInt)
		{
			// Each component is formatted with D3, zero-padded to three digits, so 0xFF0A0B0C
			// gives "(A,R,G,B) = (255,010,011,012)".
			string retVal = "(A,R,G,B) = ";
			int[] i = getARGBComponentsFromInt(ARGBColorInt);
			string A = string.Format("{0:D3}", i[0]);
			string R = string.Format("{0:D3}", i[1]);
			string G = string.Format("{0:D3}", i[2]);
			string B = string.Format("{0:D3}", i[3]);
			retVal += "(" + A + "," + R + "," + G + "," + B + ")";
			return retVal;
		}

		/// <summary>
		/// Each access builds a new ColorScheme object whose array is a copy of DEFAULT_ARRAY,
		/// so changes to it do not reach the built-in defaults.
		/// </summary>
		public static ColorScheme DefaultScheme
		{
			get { return new ColorScheme((int[]) DEFAULT_ARRAY.Clone()); }
		}

		/// <summary>
		/// Like DefaultScheme, each access copies the preview array into a fresh scheme, so edits
		/// do not reach SCHEME_PREVIEW_ARRAY.
		/// </summary>
		public static ColorScheme PreviewScheme
		{
			get { return new ColorScheme((int[]) SCHEME_PREVIEW_ARRAY.Clone()); }
		}

		public static string DefaultSchemeName
		{
			get
			{
				return DEFAULT_SCHEME;
			}
		}

		/// <summary>
		/// Returns the shared sequence itself; its ColorScheme values hold the static arrays, so
		/// adding to the sequence or changing a scheme in it affects every later caller and
		/// upgradeColorSchemeToDefaults.
		/// </summary>
		public static com.objectspace.jgl.Sequence DefaultSchemes
		{
			get
			{
				return defaultSchemes;
			}
		}

		/// <summary>
		/// Copies VERY_LIGHT_BACKGROUND_ARRAY, so edits stay local; DrawingDefaultSchemeName gives
		/// the name that array is registered under in defaultSchemes.
		/// </summary>
		public static ColorScheme DrawingDefaultScheme
		{
			get { return new ColorScheme((int[]) VERY_LIGHT_BACKGROUND_ARRAY.Clone()); }
		}

		public static string DrawingDefaultSchemeName
		{
			get
			{
				// The same localized string the static constructor pairs with the very light
				// built-in, so a lookup by this name in DefaultSchemes finds the scheme
				// DrawingDefaultScheme copies.
				return VERY_LIGHT_BACKGROUND_SCHEME;
			}
		}

		public virtual ColorScheme copy()
		{
			// The constructor leaves the zeroed array in place when its length is already 49, and
			// the loop then fills it, giving the copy its own array independent of this one.
			ColorScheme cs = new ColorScheme(new int[this.colors.Length]);
			for (int i = 0; i < this.colors.Length; i++)
			{
				cs.colors[i] = this.colors[i];
			}
			return cs;
		}

		/// <summary>
		/// Delegates to copy, so Clone also yields a scheme with its own array rather than one
		/// sharing this scheme's colors.
		/// </summary>
		public virtual object Clone()
		{
			return copy();
		}

		public override bool Equals(object obj)
		{
			if (!(obj is ColorScheme))
				return false;
			ColorScheme that = (ColorScheme) obj;
			// Compares slot values up to the shorter array's length; both arrays are normally 49
			// long, making this a full slot-by-slot comparison of packed values, alpha included.
			for (int i = 0; i < this.colors.Length && i < that.colors.Length; i++)
			{
				if (this.colors[i] != that.colors[i])
					return false;
			}
			return true;
		}

		public virtual int getColor(int ID)
		{
			// Both ID and array length are checked with ErrorHandling.assert before reading; the
			// array index itself throws IndexOutOfRangeException for an ID outside 0..48 if the
			// call gets that far.
			ErrorHandling.assert(ID >= MINIMUM_INDEX_VALUE && ID < NUMBER_OF_COLORS);
			ErrorHandling.assert(colors.Length == NUMBER_OF_COLORS);
			return colors[ID];
		}

		/// <summary>
		/// Returns the live array, not a copy, so writes through it change this scheme, and for
		/// schemes taken from DefaultSchemes they change the shared static arrays.
		/// </summary>
		public virtual int[] Colors
		{
			get
			{
				return this.colors;
			}
		}

		/// <summary>
		/// Uses only slot 0, the background color; schemes that Equals reports equal at full length
		/// share slot 0, so they hash alike.
		/// </summary>
		public override int GetHashCode()
		{
			return colors[0];
		}

		public virtual void setColor(int ID, int color)
		{
			// Out-of-range IDs are ignored without error, unlike getColor; valid IDs are 0 through
			// MAXIMUM_INDEX_VALUE inclusive, the same range getColor accepts.
			if (ID < MINIMUM_INDEX_VALUE || ID > MAXIMUM_INDEX_VALUE)
				return;
			colors[ID] = color;
		}
	}
}
