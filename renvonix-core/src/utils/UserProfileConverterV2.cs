/*
 * Fills a copy of a user profile with default toolbar layouts for seven browsers and with a
 * default toolbar icon size, writing each default only where the profile has no value yet. The
 * constructor clones the caller's profile into a private field. convertUserProfile then runs
 * setLegacyToolbars, which calls one builder per browser, and stores the icon-size default last.
 * Each builder makes a small Profile per toolbar (visibility, dock side, band break, band index,
 * width and a button list) and passes it to the guarded setValue under a backslash-joined key:
 * browser prefix, then TOOLBARS, then the toolbar name. Because setValue never overwrites, values
 * already in the source profile survive, and toolbar entries are added or skipped whole, never
 * merged.
 */
using System;
using com.renvonix.automation;
using com.renvonix.executive.locale;

namespace com.renvonix.utils
{
    /// <summary>
    /// Holds one working Profile per instance, so each conversion needs its own converter. All the
    /// static and const members are plain key strings that callers can also use to read the same
    /// settings back.
    /// </summary>
    public class UserProfileConverterV2
    {
        /// <summary>
        /// Static readonly prefixes built from the const browser keys declared further down. A
        /// const is a compile-time value, so using it before its declaration works. Each prefix
        /// ends in one backslash (the C# literal "\\" is a single character), so PART_PREFIX +
        /// TOOLBARS_KEY + "\\" + a toolbar name gives Design Part Browser\TOOLBARS\ followed by
        /// that name. If a browser key became a static readonly field declared after these lines,
        /// textual initialization order would leave it null here, and the concatenation would treat
        /// it as empty, leaving a lone backslash.
        /// </summary>
        public static readonly String PART_PREFIX = PART_BROWSER_KEY + "\\";
        /// <summary>
        /// Sheet-metal settings sit under Design Sheet Metal Browser\, apart from the part prefix.
        /// The part and sheet-metal builders can therefore store different layouts under the same
        /// toolbar names without touching each other's keys.
        /// </summary>
        public static readonly String SHEET_METAL_PREFIX = SHEET_METAL_BROWSER_KEY + "\\";
        /// <summary>
        /// Design Boolean Browser\ is the root for the boolean builder, which reuses the
        /// ASSEMBLY_TOOLBAR name for its own left-docked toolbar. That entry is separate from the
        /// assembly browser's entry of the same name.
        /// </summary>
        public static readonly String DESIGNBOOLEAN_PREFIX = DESIGNBOOLEAN_BROWSER_KEY + "\\";
        public static readonly String ASSEMBLY_PREFIX = ASSEMBLY_BROWSER_KEY + "\\";
        /// <summary>
        /// Design Assembly Exploded View Browser\ starts with the same words as the assembly key,
        /// but ASSEMBLY_PREFIX (Design Assembly Browser\) is not a string prefix of it. The text
        /// differs right after "Design Assembly ", so the two browsers never write into each
        /// other's keys.
        /// </summary>
        public static readonly String ASSEMBLYEXPLODEDVIEW_PREFIX = ASSEMBLYEXPLODEDVIEW_BROWSER_KEY + "\\";
        /// <summary>
        /// Built from BOM_EDITOR_KEY rather than a *_BROWSER_KEY constant, giving BOM Editor\. The
        /// BOM builder stores its four toolbars and its list under BOM Editor\TOOLBARS\.
        /// </summary>
        public static readonly String BOM_PREFIX = BOM_EDITOR_KEY + "\\";
        /// <summary>
        /// Drawing Browser\ roots the drawing builder. That builder is the only one that writes a
        /// DETAILING_TOOLBAR entry and uses string arrays for two of its button lists.
        /// </summary>
        public static readonly String DRAWING_PREFIX = DRAWING_BROWSER_KEY + "\\";
        /// <summary>
        /// Unlike the browser prefixes, this key has no trailing backslash, so convertUserProfile
        /// adds one and gets General\Options\Toolbar Icon Size. As a static readonly field it is
        /// not a compile-time constant and cannot appear where C# requires one, such as a case
        /// label.
        /// </summary>
        public static readonly String GENERAL_OPTIONS_PROFILE_KEY = "General\\Options";

        /// <summary>
        /// Browser names that form the first segment of every stored key. Changing one of these
        /// strings moves all of that browser's defaults to a new location. Values saved under the
        /// old name would then no longer block the defaults, and both sets would sit in the profile
        /// side by side.
        /// </summary>
        public const String PART_BROWSER_KEY = "Design Part Browser";
        public const String SHEET_METAL_BROWSER_KEY = "Design Sheet Metal Browser";
        public const String DESIGNBOOLEAN_BROWSER_KEY = "Design Boolean Browser";
        public const String ASSEMBLY_BROWSER_KEY = "Design Assembly Browser";
        /// <summary>
        /// The longest browser name. It is kept distinct from ASSEMBLY_BROWSER_KEY so exploded-view
        /// layouts, which hide the inspection toolbar and trim the orient toolbar, stay apart from
        /// the regular assembly layouts.
        /// </summary>
        public const String ASSEMBLYEXPLODEDVIEW_BROWSER_KEY = "Design Assembly Exploded View Browser";
        /// <summary>
        /// The BOM editor name. The BOM builder stores its own toolbar set under this root, and
        /// that set uses VIEW_TOOLBAR for table display commands.
        /// </summary>
        public const String BOM_EDITOR_KEY = "BOM Editor";
        public const String DRAWING_BROWSER_KEY = "Drawing Browser";

        /// <summary>
        /// Appended after GENERAL_OPTIONS_PROFILE_KEY and one backslash. The spaces are part of the
        /// key, so the stored path is exactly General\Options\Toolbar Icon Size.
        /// </summary>
        public const String TOOLBAR_ICON_SIZE = "Toolbar Icon Size";    // Small, Large, Extra Large
        /// <summary>
        /// Field names inside each per-toolbar Profile. Every toolbar built here sets visible,
        /// dock, bandbreak, band index, width and buttons. Only the part browser's standard toolbar
        /// also sets Custom.
        /// </summary>
        public const String TOOLBAR_BANDBREAK_KEY = "bandbreak";
        /// <summary>
        /// In every builder no two toolbars of the same browser share a band index. For example,
        /// the part browser uses 0, 1, 2, 3, 5, 6, 7, 8, 9, 10, 15, 20, 30 and 40. A toolbar added
        /// to a builder should take a number not yet used there.
        /// </summary>
        public const String TOOLBAR_BANDINDEX_KEY = "band index";
        /// <summary>
        /// Set in one place only: the part browser's standard toolbar, to 350, next to a width of
        /// 365. No other toolbar profile in this class carries this field.
        /// </summary>
        public const String TOOLBAR_CUSTOM_KEY = "Custom";
        /// <summary>
        /// Holds a bool. Hidden toolbars such as redline, PDF publishing or mesh still get a full
        /// layout and button list.
        /// </summary>
        public const String TOOLBAR_VISIBLE_KEY = "visible";
        /// <summary>
        /// Widths here run from 100 (the BOM edit and view toolbars) to 1610 (the part and
        /// sheet-metal orient toolbars). The most common value is 200.
        /// </summary>
        public const String TOOLBAR_WIDTH_KEY = "width";
        /// <summary>
        /// The only dock values used in this class are NativeMethods.ARWDOCK_TOP and
        /// NativeMethods.ARWDOCK_LEFT.
        /// </summary>
        public const String TOOLBAR_DOCK_KEY = "dock";
        /// <summary>
        /// TOOLBAR_ITEMS_KEY and TOOLBAR_BUTTONS_KEY hold the same text, buttons, so a lookup
        /// through either name reaches the same field. The builders here write that field through
        /// TOOLBAR_BUTTONS_KEY.
        /// </summary>
        public const String TOOLBAR_ITEMS_KEY = "buttons";
        public const String TOOLBAR_BUTTONS_KEY = "buttons";
        /// <summary>
        /// Middle segment of every toolbar key. Each builder writes one name list under
        /// prefix\TOOLBARS\toolbars and one sub-profile per toolbar under prefix\TOOLBARS\ followed
        /// by the toolbar's name.
        /// </summary>
        public const String TOOLBARS_KEY = "TOOLBARS";


        /// <summary>
        /// The working copy that every guarded setValue call reads and writes. convertUserProfile
        /// returns this same object, so the caller gets this instance rather than sourceProfile
        /// back.
        /// </summary>
        private Profile profile;

        /// <summary>
        /// Needs a non-null sourceProfile: calling Clone on null throws NullReferenceException. The
        /// cast throws InvalidCastException if Clone returns anything other than a Profile. No
        /// defaults are written here; that happens only in convertUserProfile.
        /// </summary>
        public UserProfileConverterV2(Profile sourceProfile)
        {
            // All later writes go to the object returned by Clone, and sourceProfile itself is
            // never passed to setValue. Whether nested values are shared with the source depends
            // on Profile.Clone.
            profile = (Profile)sourceProfile.Clone();
        }

        /// <summary>
        /// Runs all toolbar builders, then the icon-size default, and returns the profile field. A
        /// second call on the same converter adds nothing, as long as getValue returns what
        /// setValue stored, because every key from the first call then reads as non-null. Each call
        /// returns the same instance.
        /// </summary>
        public Profile convertUserProfile()
        {
            // All seven browser builders finish before the icon-size write. Their keys all start
            // with a browser prefix and never with General\Options, so no toolbar key can block
            // the icon-size key and the icon-size key cannot block a toolbar key.
            setLegacyToolbars();    // Set legacy toolbars 1st, in case profile contains 'old' data
            // Stores LImageSize.Small under General\Options\Toolbar Icon Size only when the
            // profile has no value there. A user who already chose another size keeps it.
            setValue(GENERAL_OPTIONS_PROFILE_KEY + "\\" + TOOLBAR_ICON_SIZE, LImageSize.Small);   // Default value

            return profile;
        }

        /// <summary>
        /// Calls one builder per browser: part, sheet metal, design boolean, assembly, exploded
        /// view, BOM editor, then drawing. Each builder writes only under its own prefix, so the
        /// call order does not change which keys end up filled. Adding a browser means a new key
        /// constant, a prefix, a builder and a call here.
        /// </summary>
        private void setLegacyToolbars()
        {
            // The part builder comes first. Every later builder repeats its pattern (name list,
            // then one sub-profile per toolbar) with its own prefix, toolbar set and numbers.
            setLegacyToolbarsPart();
            setLegacyToolbarsSheetMetal();
            // The boolean builder writes only eight toolbars: no PDF publishing, sketching,
            // modeling or mesh entries.
            setLegacyToolbarsBoolean();
            setLegacyToolbarsAssembly();
            // The exploded-view builder writes nine toolbars. Its orient toolbar ends at the roll
            // commands, and its view toolbar holds the orientation extras.
            setLegacyToolbarsExplodedView();
            // The BOM builder writes only four toolbars, with band indices 0, 1, 2 and 20.
            setLegacyToolbarsBOM();
            // The drawing builder comes last. It is the only one that writes a detailing toolbar.
            setLegacyToolbarsDrawing();

        }

        //-------------------------------
        // Part Modeling Toolbars
        //-------------------------------
        private void setLegacyToolbarsPart()
        {
            //----- set Registration Settings -----
            setValue(PART_PREFIX + TOOLBARS_KEY + "\\toolbars", new string[] {
                                                Commands.STANDARD_TOOLBAR,
                                                Commands.VIEW_TOOLBAR,
                                                Commands.PDF_PUBLISHING_TOOLBAR,
                                                Commands.REDLINE_TOOLBAR,
                                                Commands.INSPECTION_TOOLBAR,
                                                Commands.SKETCH_TOOLBAR,
                                                Commands.PART_MODELING_TOOLBAR,
                                                Commands.FILTERS_TOOLBAR,
                                                Commands.ORIENT_TOOLBAR,
                                                Commands.VISIBILITY_TOOLBAR,
                                                Commands.SKETCH_OPTIONS_TOOLBAR,
                                                Commands.SURFACING_TOOLBAR,
                                                Commands.MESH_TOOLBAR });

            //----- Standard Toolbar -----
            Profile fileToolbar = new Profile();
            // The part standard toolbar is visible and docked at the top, with no band break.
            // Fields go onto this fresh Profile through Profile.setValue directly, not the guarded
            // helper, so the whole block always arrives complete when it is offered to the main
            // profile.
            fileToolbar.setValue(TOOLBAR_VISIBLE_KEY, true);
            fileToolbar.setValue(TOOLBAR_DOCK_KEY, com.renvonix.utils.NativeMethods.ARWDOCK_TOP);
            fileToolbar.setValue(TOOLBAR_BANDBREAK_KEY, false);
            // Band index 0 is the standard toolbar's slot in every browser here, and the view
            // toolbar takes 1 in each of them.
            fileToolbar.setValue(TOOLBAR_BANDINDEX_KEY, 0);
            // Width 365 here is paired with Custom 350 on the next line. The sheet-metal standard
            // toolbar also uses 365 but has no Custom value.
            fileToolbar.setValue(TOOLBAR_WIDTH_KEY, 365);
            // The only Custom field set anywhere in this class. If the stored standard toolbar
            // already exists, this value is dropped with the rest of the block.
            fileToolbar.setValue(TOOLBAR_CUSTOM_KEY, 350);

            // A NameValuePair comes first: its name, FILE_NEW_PART, is also the first of its five
            // new-document commands. Plain entries follow, with nulls between the groups:
            // open/save, import/export, print, the four edit commands, undo/redo. That makes 16
            // entries, four of them null, stored in the order written. Every NameValuePair in this
            // class has its name among its own array entries, though not always first.
            fileToolbar.setValue(TOOLBAR_BUTTONS_KEY, new object[] { new NameValuePair(Commands.FILE_NEW_PART,
                                                                        new object[] { Commands.FILE_NEW_PART,
                                                                                       Commands.FILE_NEW_SHEET_METAL_PART,
                                                                                       Commands.FILE_NEW_ASSEMBLY,
                                                                                       Commands.FILE_NEW_DRAWING,
                                                                                       Commands.FILE_NEW_BOM}),
                                                              Commands.OPEN_DESIGN, 
                                                              Commands.SAVE_DESIGN,
                                                              null,
                                                              Commands.IMPORT_FILE, 
                                                              Commands.EXPORT_FILE,
                                                              null,
                                                              Commands.PRINT_DESIGN,
                                                              null,
                                                              Commands.CUT,
                                                              Commands.COPY,
                                                              Commands.PASTE,
                                                              Commands.DELETE,
                                                              null,
                                                              Commands.UNDO,
                                                              Commands.REDO
                                                              });

            // The key resolves to Design Part Browser\TOOLBARS\ followed by the STANDARD_TOOLBAR
            // name. If the user profile already holds anything at that key, this whole sub-profile
            // is dropped. Width, buttons and the other fields are not merged into an existing
            // entry.
            setValue(PART_PREFIX + TOOLBARS_KEY + "\\" + Commands.STANDARD_TOOLBAR, fileToolbar);

            //----- View Toolbar ---------------
            Profile viewToolbar = new Profile();
            // The part view toolbar is visible at the top with no band break. The sheet-metal view
            // toolbar has the same buttons at width 330 instead of 300.
            viewToolbar.setValue(TOOLBAR_VISIBLE_KEY, true);
            viewToolbar.setValue(TOOLBAR_DOCK_KEY, com.renvonix.utils.NativeMethods.ARWDOCK_TOP);
            viewToolbar.setValue(TOOLBAR_BANDBREAK_KEY, false);
            // Band index 1 follows the standard toolbar's 0. The same 0 and 1 pair appears in
            // every browser.
            viewToolbar.setValue(TOOLBAR_BANDINDEX_KEY, 1);
            viewToolbar.setValue(TOOLBAR_WIDTH_KEY, 300);
            // Fifteen entries, four of them null. They are the select, pan and rotate mode
            // commands, the three zoom commands, previous and next view, the orthographic and
            // perspective commands, and fast display mode on its own at the end.
            viewToolbar.setValue(TOOLBAR_BUTTONS_KEY, new object[] {Commands.SET_SELECT_MODE,
                                                                    Commands.PAN_MODE,
                                                                    Commands.SET_ROTATE_MODE,
                                                                    null,
                                                                    Commands.ZOOM_MODE,
                                                                    Commands.ZOOM_RECTANGLE,
                                                                    Commands.ZOOM_FIT,
                                                                    null,
                                                                    Commands.PREVIOUS_VIEW,
                                                                    Commands.NEXT_VIEW,
                                                                    null,
                                                                    Commands.SET_ORTHOGRAPHIC,
                                                                    Commands.SET_PERSPECTIVE,
                                                                    null,
                                                                    Commands.CMD_FAST_DISPLAY_MODE });
            // Offered under Design Part Browser\TOOLBARS\ followed by VIEW_TOOLBAR. An existing
            // stored view toolbar there keeps its own button list.
            setValue(PART_PREFIX + TOOLBARS_KEY + "\\" + Commands.VIEW_TOOLBAR, viewToolbar);

            //----- Markup Toolbar
           Profile redlineToolbar = new Profile();
            // The markup toolbar starts hidden (visible false) but still gets a full top-dock
            // layout. The same hidden, index 3, width 200 settings recur in every browser that
            // writes a redline toolbar.
            redlineToolbar.setValue(TOOLBAR_VISIBLE_KEY, false);
            redlineToolbar.setValue(TOOLBAR_DOCK_KEY, com.renvonix.utils.NativeMethods.ARWDOCK_TOP);
            redlineToolbar.setValue(TOOLBAR_BANDBREAK_KEY, false);
            // Index 3 here while the inspection toolbar below takes 2. Only the part browser gives
            // inspection the lower number; sheet metal, boolean, assembly and exploded view all
            // give it 4.
            redlineToolbar.setValue(TOOLBAR_BANDINDEX_KEY, 3);
            redlineToolbar.setValue(TOOLBAR_WIDTH_KEY, 200);
            // Six redline commands with no nulls: freehand, circle, rectangle, note, then the
            // color and width settings. The same six appear in every browser that writes this
            // toolbar.
            redlineToolbar.setValue(TOOLBAR_BUTTONS_KEY, new object[] {Commands.REDLINE_FREEHAND,
                                                                       Commands.REDLINE_CIRCLE,
                                                                       Commands.REDLINE_RECTANGLE,
                                                                       Commands.REDLINE_NOTE,
                                                                       Commands.REDLINE_COLOR,
                                                                       Commands.REDLINE_WIDTH });
            // Offered under Design Part Browser\TOOLBARS\ followed by REDLINE_TOOLBAR.
            setValue(PART_PREFIX + TOOLBARS_KEY + "\\" + Commands.REDLINE_TOOLBAR, redlineToolbar);

            //------- Inspection Toolbar ------------
            Profile inspectionToolbar = new Profile();
            // The part inspection toolbar is visible at the top with no band break, at width 1215.
            // The sheet-metal inspection toolbar has the same buttons and width but band index 4.
            inspectionToolbar.setValue(TOOLBAR_VISIBLE_KEY, true);
            inspectionToolbar.setValue(TOOLBAR_DOCK_KEY, com.renvonix.utils.NativeMethods.ARWDOCK_TOP);
            inspectionToolbar.setValue(TOOLBAR_BANDBREAK_KEY, false);
            // Index 2 slots inspection between view (1) and redline (3) in this browser.
            inspectionToolbar.setValue(TOOLBAR_BANDINDEX_KEY, 2);
            inspectionToolbar.setValue(TOOLBAR_WIDTH_KEY, 1215);
            // Nine entries with one null. Plane, axis, point, surface insertion, part
            // configuration and section view come first; the measurement tool and physical
            // properties follow the null.
            inspectionToolbar.setValue(TOOLBAR_BUTTONS_KEY, new object[] {Commands.PLANE_GENERAL,
                                                                          Commands.AXIS,
                                                                          Commands.INSERT_POINT,
                                                                          Commands.INSERT_SURFACE,
                                                                          Commands.PART_CONFIGURATION_COMMAND,
                                                                          Commands.CMD_DESIGN_SECTION_VIEW,
                                                                          null,
                                                                          Commands.CMD_MEASUREMENTTOOL, 
                                                                          Commands.CMD_PHYSICAL_PROPERTIES});
            // Offered under Design Part Browser\TOOLBARS\ followed by INSPECTION_TOOLBAR.
            setValue(PART_PREFIX + TOOLBARS_KEY + "\\" + Commands.INSPECTION_TOOLBAR, inspectionToolbar);

            //----------------PART_MODELING_TOOLBAR---------------
            Profile modelToolbar = new Profile();
            // The part modeling toolbar is visible and docked on the left. The sheet-metal builder
            // uses the same toolbar name with the same dock, index 6 and width 380, but starts it
            // hidden and gives it a shorter button list.
            modelToolbar.setValue(TOOLBAR_VISIBLE_KEY, true);
            modelToolbar.setValue(TOOLBAR_DOCK_KEY, com.renvonix.utils.NativeMethods.ARWDOCK_LEFT);
            // Band break true, like the sketch toolbar at index 5. In the part builder the 3D
            // sketch toolbar at index 9 is the only left-docked one without it.
            modelToolbar.setValue(TOOLBAR_BANDBREAK_KEY, true);
            modelToolbar.setValue(TOOLBAR_BANDINDEX_KEY, 6);
            modelToolbar.setValue(TOOLBAR_WIDTH_KEY, 380);
            // Nulls split the paired boss/cut commands (extrude, revolve, loft, sweep, helix).
            // Then come NameValuePair groups: fillet with chamfer; the four push-pull commands
            // plus draft; hole with cosmetic thread, followed by shell; four patterns, followed by
            // mirror and scale; three booleans, followed by catalog feature and
            // convert-to-sheet-metal; equation alone; and generate-to-end with regenerate. Each
            // pair's name is the first entry of its own array.
            modelToolbar.setValue(TOOLBAR_BUTTONS_KEY, new object[] {
                       //--- Create ---
                         Commands.BOSS_EXTRUDE, Commands.CUT_EXTRUDE, null,
                         Commands.BOSS_REVOLVE, Commands.CUT_REVOLVE, null,
                         Commands.BOSS_LOFT, Commands.CUT_LOFT, null,
                         Commands.BOSS_SWEEP, Commands.CUT_SWEEP, null,
                            Commands.CMD_HELIX_BOSS, Commands.CMD_HELIX_CUT, null,
                         new NameValuePair(Commands.FILLET_EDGE, new object[] { Commands.FILLET_EDGE,
                                                                                 Commands.CHAMFER_EDGE }), null,
                         new NameValuePair(Commands.COMMAND_PUSH_PULL_FACE, 
                                                                new object[] { Commands.COMMAND_PUSH_PULL_FACE, 
                                                                               Commands.COMMAND_PUSH_PULL_POCKET,
                                                                               Commands.COMMAND_PUSH_PULL_RADIUS,
                                                                               Commands.COMMAND_PUSH_PULL_REMOVE_FACE,
                                                                               Commands.ACIS_DRAFT }), null,
                         new NameValuePair(Commands.CUT_HOLE, new object[] { Commands.CUT_HOLE, Commands.EXTERNAL_COSMETIC_THREAD}), Commands.CUT_SHELL, null,
                         new NameValuePair(Commands.PATTERN_LINEAR,  new object[] { Commands.PATTERN_LINEAR,
                                                                                    Commands.PATTERN_CIRCULAR,
                                                                                    Commands.TOPOLOGY_PATTERN_LINEAR,
                                                                                    Commands.TOPOLOGY_PATTERN_CIRCULAR}), Commands.PATTERN_MIRROR, Commands.SCALE_PART, null,
                         new NameValuePair(Commands.CMD_BOOLEAN_UNITE, new object[] {Commands.CMD_BOOLEAN_UNITE, 
                                                                                    Commands.CMD_BOOLEAN_SUBTRACT,
                                                                                    Commands.CMD_BOOLEAN_INTERSECT}), Commands.MENU_CATALOG_FEATURE, Commands.PART_CONVERT_TO_SM, null,
                         Commands.EQUATION, null,
                         new NameValuePair(Commands.GENERATE_TO_END, new object[] { Commands.GENERATE_TO_END,
                                                                                    Commands.REGENERATE}) } );
            // Offered under Design Part Browser\TOOLBARS\ followed by PART_MODELING_TOOLBAR.
            setValue(PART_PREFIX + TOOLBARS_KEY + "\\" + Commands.PART_MODELING_TOOLBAR, modelToolbar);

            //----------------SKETCHING_TOOLBAR-----
            Profile sketchToolbar = new Profile();
            // The part sketch toolbar is visible, docked left with a band break, at width 200. The
            // sheet-metal builder writes identical settings and buttons.
            sketchToolbar.setValue(TOOLBAR_VISIBLE_KEY, true);
            sketchToolbar.setValue(TOOLBAR_DOCK_KEY, com.renvonix.utils.NativeMethods.ARWDOCK_LEFT);
            sketchToolbar.setValue(TOOLBAR_BANDBREAK_KEY, true);
            // Index 5 puts sketching just before the modeling toolbar's 6 among the left-docked
            // toolbars of this browser.
            sketchToolbar.setValue(TOOLBAR_BANDINDEX_KEY, 5);
            sketchToolbar.setValue(TOOLBAR_WIDTH_KEY, 200);
            // In the constraint group the name SKETCH_CONSTRAINTS_PARALLEL is the last of 14
            // entries. TRIM_SKETCH is the second of its three. The B-spline array holds a null
            // between its two create commands and its four modify commands. The trailing comma
            // after SKETCH_PROJECT is allowed in a C# array initializer and adds no element.
            sketchToolbar.setValue(TOOLBAR_BUTTONS_KEY, new object[] { 
                         new NameValuePair(Commands.SKETCH_MODE,  new object[] { Commands.SKETCH_MODE, 
                                                                                 Commands.CMD_SKETCH3D_MODE } ), Commands.SELECT_SKETCH, null,
                         new NameValuePair(Commands.SKETCH_CONSTRAINTS_PARALLEL,
                                                                 new object[] { Commands.SKETCH_CONSTRAINTS_FIXED,
                                                                                Commands.SKETCH_CONSTRAINTS_VERTICAL,
                                                                                Commands.SKETCH_CONSTRAINTS_HORIZONTAL,
                                                                                Commands.SKETCH_CONSTRAINTS_INTERSECTION,
                                                                                Commands.SKETCH_CONSTRAINTS_SYMMETRIC,
                                                                                Commands.SKETCH_CONSTRAINTS_CORADIAL,
                                                                                Commands.SKETCH_CONSTRAINTS_CONCENTRIC,
                                                                                Commands.SKETCH_CONSTRAINTS_COLLINEAR,
                                                                                Commands.SKETCH_CONSTRAINTS_COINCIDENT,
                                                                                Commands.SKETCH_CONSTRAINTS_MIDPOINT,
                                                                                Commands.SKETCH_CONSTRAINTS_EQUAL,
                                                                                Commands.SKETCH_CONSTRAINTS_TANGENT,
                                                                                Commands.SKETCH_CONSTRAINTS_PERPENDICULAR,
                                                                                Commands.SKETCH_CONSTRAINTS_PARALLEL } ),
                         new NameValuePair(Commands.SKETCH_QUICK_DIMENSION,
                                                                  new object[] { Commands.SKETCH_QUICK_DIMENSION,
                                                                                 Commands.SKETCH_ORDINATE_DIMENSION } ), null,
                         new NameValuePair(Commands.SKETCH_LINE,
                                                                      new object[] { Commands.SKETCH_LINE,
                                                                                     Commands.SKETCH_REF_LINE_POPUP_TOOLBAR } ),
                         new NameValuePair(Commands.SKETCH_DRAG_CIRCLE,
                                                                      new object[] { Commands.SKETCH_DRAG_CIRCLE,
                                                                                     Commands.SKETCH_ELLIPSE } ),
                         new NameValuePair(Commands.SKETCH_CIRCLEARC_CENTER_START_END,
                                                             new object[] { Commands.SKETCH_CIRCLEARC_CENTER_START_END,
                                                                            Commands.SKETCH_CIRCLEARC_THREEPOINT,
                                                                            Commands.SKETCH_CIRCLEARC_TANGENT,
                                                                            Commands.SKETCH_ELLIPSEARC} ),
                         new NameValuePair(Commands.SKETCH_RECTANGLE_TWOPOINT,
                                                                    new object[] { Commands.SKETCH_RECTANGLE_TWOPOINT,
                                                                                   Commands.SKETCH_RECTANGLE_THREEPOINT,
                                                                                   Commands.SKETCH_POLYGON } ),
                         new NameValuePair(Commands.SKETCH_BSPLINE_CP,   //----- b spline ----
                                                        new object[] { Commands.SKETCH_BSPLINE_CP,
                                                                       Commands.SKETCH_BSPLINE_INTERP,
                                                                       null,
                                                                       Commands.SKETCH_BSPLINE_MOD_CTRL_PT,
                                                                       Commands.SKETCH_BSPLINE_MOD_CRV_PT,
                                                                       Commands.SKETCH_BSPLINE_MOD_INS_KNOT,
                                                                       Commands.SKETCH_BSPLINE_MOD_REM_KNOT}),
                         Commands.SKETCH_NODE, null,
                         Commands.DIRECT_COORDINATE_ENTRY,
                         null,
                         new NameValuePair(Commands.TRIM_SKETCH, 
                                                                   new object[] { Commands.SKETCH_EXTEND,
                                                                                  Commands.TRIM_SKETCH,
                                                                                  Commands.SKETCH_INTERSECT}),
                         new NameValuePair(Commands.SKETCH_FILLET,  new object[] { Commands.SKETCH_FILLET,
                                                                                   Commands.SKETCH_CHAMFER} ),
                         new NameValuePair(Commands.SKETCH_LINEAR_PATTERN,  new object[] { Commands.SKETCH_LINEAR_PATTERN,
                                                                                        Commands.SKETCH_CIRCULAR_PATTERN }),
                         new NameValuePair(Commands.SKETCH_SHAPE_ROUND,
                                                            new object[] { Commands.SKETCH_SHAPE_ROUND,
                                                                           Commands.SKETCH_SHAPE_SQUARE,
                                                                           Commands.SKETCH_SHAPE_OBROUND,
                                                                           Commands.SKETCH_SHAPE_RECTANGLE,
                                                                           Commands.SKETCH_SHAPE_RECTANGLEWITHR,
                                                                           Commands.SKETCH_SHAPE_SINGLED,
                                                                           Commands.SKETCH_SHAPE_DOUBLED }), Commands.SKETCH_SHAPE_TEXT, null,
                         Commands.OFFSET_SKETCH,
                         Commands.MIRROR_SKETCH,
			             Commands.SKETCH_PROJECT,//sketch project
                         } );
            // Offered under Design Part Browser\TOOLBARS\ followed by SKETCH_TOOLBAR. The
            // sheet-metal builder writes the same list under its own prefix, so an edit to one
            // list must be copied to the other to keep them equal.
            setValue(PART_PREFIX + TOOLBARS_KEY + "\\" + Commands.SKETCH_TOOLBAR, sketchToolbar);
            
            //----------------FILTERS_TOOLBAR-----
            Profile filterToolbar = new Profile();
            // The part filters toolbar is visible at the top with a band break, at width 200. The
            // sheet-metal builder writes the same layout and buttons but starts the toolbar
            // hidden.
            filterToolbar.setValue(TOOLBAR_VISIBLE_KEY, true);
            filterToolbar.setValue(TOOLBAR_DOCK_KEY, com.renvonix.utils.NativeMethods.ARWDOCK_TOP);
            filterToolbar.setValue(TOOLBAR_BANDBREAK_KEY, true);
            // Index 7 follows the two left-docked toolbars at 5 and 6 in this browser.
            filterToolbar.setValue(TOOLBAR_BANDINDEX_KEY, 7);
            filterToolbar.setValue(TOOLBAR_WIDTH_KEY, 200);
            // Two NameValuePair groups of seven. In each, the name is the third entry:
            // DEFAULT_TOPOLOGY among the solid filters, DEFAULT_SURFACE_TOPOLOGY among the surface
            // filters. Eight single filters follow: sketch, sketch XYZ, dimension, annotation,
            // axis, plane, point and redline. There are no nulls.
            filterToolbar.setValue(TOOLBAR_BUTTONS_KEY, new object[] { 
                new NameValuePair(Commands.CMD_FILTER_DEFAULT_TOPOLOGY, new object[] { Commands.CMD_FILTER_FEATURE,
                                                                                      Commands.CMD_FILTER_TOPOLOGY,
                                                                                      Commands.CMD_FILTER_DEFAULT_TOPOLOGY,
                                                                                      Commands.CMD_FILTER_FACE,
                                                                                      Commands.CMD_FILTER_EDGE,
                                                                                      Commands.CMD_FILTER_VERTEX,
                                                                                      Commands.CMD_FILTER_SOLID_NONE}),
                new NameValuePair(Commands.CMD_FILTER_DEFAULT_SURFACE_TOPOLOGY, new object[] { Commands.CMD_FILTER_SURFACE,
                                                                                              Commands.CMD_FILTER_SURFACE_TOPOLOGY,
                                                                                              Commands.CMD_FILTER_DEFAULT_SURFACE_TOPOLOGY,
                                                                                              Commands.CMD_FILTER_SURFACE_FACE,
                                                                                              Commands.CMD_FILTER_SURFACE_EDGE,
                                                                                              Commands.CMD_FILTER_SURFACE_VERTEX,
                                                                                              Commands.CMD_FILTER_SURFACE_NONE}),
                Commands.CMD_FILTER_SKETCH,
                Commands.CMD_FILTER_SKETCHXYZ,
                Commands.CMD_FILTER_DIMENSION,
                Commands.CMD_FILTER_ANNOTATION,
                Commands.CMD_FILTER_AXIS,
                Commands.CMD_FILTER_PLANE,
                Commands.CMD_FILTER_POINT,
                Commands.CMD_FILTER_REDLINE
            });
                
            // Offered under Design Part Browser\TOOLBARS\ followed by FILTERS_TOOLBAR.
            setValue(PART_PREFIX + TOOLBARS_KEY + "\\" + Commands.FILTERS_TOOLBAR, filterToolbar);

            //----------------ORIENT_TOOLBAR-----
            Profile orientToolbar = new Profile();
            // The part orient toolbar is visible at the top with no band break. Its width of 1610
            // is the largest in the class, and the sheet-metal orient toolbar uses it too.
            orientToolbar.setValue(TOOLBAR_VISIBLE_KEY, true);
            orientToolbar.setValue(TOOLBAR_DOCK_KEY, com.renvonix.utils.NativeMethods.ARWDOCK_TOP);
            orientToolbar.setValue(TOOLBAR_BANDBREAK_KEY, false);
            // Index 15 is the highest top-docked slot below the PDF, surfacing and mesh toolbars
            // at 20, 30 and 40.
            orientToolbar.setValue(TOOLBAR_BANDINDEX_KEY, 15);
            orientToolbar.setValue(TOOLBAR_WIDTH_KEY, 1610);
            // Seventeen entries with three nulls. Six fixed views are followed by one group of
            // eight isometric views, whose name ISO_FRONT_NW is also its first entry. Next come
            // the two roll commands, the two snap commands with look-at, and custom orientations
            // with rotation points. The boolean and assembly builders use the same list.
            orientToolbar.setValue(TOOLBAR_BUTTONS_KEY, new object[] { Commands.CMD_ORIENT_FRONT,
                                                                       Commands.CMD_ORIENT_BACK,
                                                                       Commands.CMD_ORIENT_LEFT,
                                                                       Commands.CMD_ORIENT_RIGHT,
                                                                       Commands.CMD_ORIENT_TOP,
                                                                       Commands.CMD_ORIENT_BOTTOM,
                                                                       new NameValuePair(Commands.CMD_ORIENT_ISO_FRONT_NW, new object[] {
                                                                                            Commands.CMD_ORIENT_ISO_FRONT_NW,
                                                                                            Commands.CMD_ORIENT_ISO_FRONT_NE,
                                                                                            Commands.CMD_ORIENT_ISO_FRONT_SW,
                                                                                            Commands.CMD_ORIENT_ISO_FRONT_SE,
                                                                                            Commands.CMD_ORIENT_ISO_BACK_NW,
                                                                                            Commands.CMD_ORIENT_ISO_BACK_NE,
                                                                                            Commands.CMD_ORIENT_ISO_BACK_SW,
                                                                                            Commands.CMD_ORIENT_ISO_BACK_SE
                                                                                       }), null,
                                                                       Commands.CMD_ROLL_COUNTER_CLOCKWISE,
                                                                       Commands.CMD_ROLL_CLOCKWISE, null,
                                                                       Commands.RENVONIX_SNAP_TO_WORKING,
                                                                       Commands.RENVONIX_SNAP_TO_ISO_WORKING,
                                                                       Commands.CMD_DESIGN_LOOK_AT_VIEW,
                                                                       null,
                                                                       Commands.CUSTOM_ORIENTATIONS,  
                                                                       Commands.ROTATION_POINTS });
            // Offered under Design Part Browser\TOOLBARS\ followed by ORIENT_TOOLBAR.
            setValue(PART_PREFIX + TOOLBARS_KEY + "\\" + Commands.ORIENT_TOOLBAR, orientToolbar);

            //----------------SKETCH3D_TOOLBAR-----------------
            Profile sketch3DToolbar = new Profile();
            // The 3D sketch toolbar starts hidden, docked left but without a band break, at width
            // 200. The sheet-metal builder uses band index 15 for it instead of 9.
            sketch3DToolbar.setValue(TOOLBAR_VISIBLE_KEY, false);
            sketch3DToolbar.setValue(TOOLBAR_DOCK_KEY, com.renvonix.utils.NativeMethods.ARWDOCK_LEFT);
            sketch3DToolbar.setValue(TOOLBAR_BANDBREAK_KEY, false);
            sketch3DToolbar.setValue(TOOLBAR_BANDINDEX_KEY, 9);
            sketch3DToolbar.setValue(TOOLBAR_WIDTH_KEY, 200);
            // The first group is named CMD_SKETCH3D_MODE, the second of [SKETCH_MODE,
            // CMD_SKETCH3D_MODE]; the 2D sketch toolbar names the same two-entry pair after
            // SKETCH_MODE. The constraint group's name, COINCIDENT, is the fifth of eight. This
            // list ends with fillet and project; the sheet-metal copy ends at fillet.
            sketch3DToolbar.setValue(TOOLBAR_BUTTONS_KEY, new object[] { 
                         new NameValuePair(Commands.CMD_SKETCH3D_MODE,  new object[] { Commands.SKETCH_MODE, 
                                                                                       Commands.CMD_SKETCH3D_MODE } ),
                                                                                       Commands.CMD_SKETCH3D_EDIT, null,
                         new NameValuePair(Commands.CMD_SKETCH3D_CONSTRAINT_COINCIDENT,
                                                                 new object[] { Commands.CMD_SKETCH3D_CONSTRAINT_PARALLEL,
                                                                                Commands.CMD_SKETCH3D_CONSTRAINT_PERPENDICULAR,
                                                                                Commands.CMD_SKETCH3D_CONSTRAINT_TANGENT_CONTINUOUS,
                                                                                Commands.CMD_SKETCH3D_CONSTRAINT_TANGENT,
                                                                                Commands.CMD_SKETCH3D_CONSTRAINT_COINCIDENT,
                                                                                Commands.CMD_SKETCH3D_CONSTRAINT_COLLINEAR,
                                                                                Commands.CMD_SKETCH3D_CONSTRAINT_DIRECTION,
                                                                                Commands.CMD_SKETCH3D_CONSTRAINT_ANCHOR}),
                                                                                Commands.CMD_SKETCH3D_DIMENSION, null,
                         new NameValuePair(Commands.CMD_SKETCH3D_LINE, new object[] { Commands.CMD_SKETCH3D_LINE,
                                                                                      Commands.CMD_SKETCH3D_REFERENCE_LINE}),
                         new NameValuePair(Commands.CMD_SKETCH3D_CIRCULEARC_CSE, new object[] { Commands.CMD_SKETCH3D_CIRCULEARC_CSE,
                                                                                                Commands.CMD_SKETCH3D_CIRCULEARC_SER,
                                                                                                Commands.CMD_SKETCH3D_CIRCULEARC_TSE}),
                         new NameValuePair(Commands.CMD_SKETCH3D_SPLINE, new object[] { Commands.CMD_SKETCH3D_SPLINE,
                                                                                      Commands.CMD_SKETCH3D_SPLINE_INSERT_INTERP_PNT}),
                         Commands.CMD_SKETCH3D_NODE, null,
                         Commands.CMD_SKETCH3D_DCE,
                         Commands.CMD_SKETCH3D_CCS,
                         Commands.CMD_SKETCH3D_ROTATE_PLANE,
                         Commands.CMD_SKETCH3D_ELEVATE,
                         Commands.CMD_SKETCH3D_ELEVATION, null,
                         Commands.CMD_SKETCH3D_FILLET, 
                         Commands.CMD_SKETCH3D_PROJECT});
            // Offered under Design Part Browser\TOOLBARS\ followed by SKETCH3D_TOOLBAR.
            setValue(PART_PREFIX + TOOLBARS_KEY + "\\" + Commands.SKETCH3D_TOOLBAR, sketch3DToolbar);

            //----------------VISIBILITY_TOOLBAR-----
            Profile visibilityToolbar = new Profile();
            // The visibility toolbar starts hidden at the top with a band break. Index 10 is used
            // for visibility in every browser that has this toolbar.
            visibilityToolbar.setValue(TOOLBAR_VISIBLE_KEY, false);
            visibilityToolbar.setValue(TOOLBAR_DOCK_KEY, com.renvonix.utils.NativeMethods.ARWDOCK_TOP);
            visibilityToolbar.setValue(TOOLBAR_BANDBREAK_KEY, true);
            visibilityToolbar.setValue(TOOLBAR_BANDINDEX_KEY, 10);
            visibilityToolbar.setValue(TOOLBAR_WIDTH_KEY, 200);
            // Nineteen entries with four nulls. The explorer toggle comes first. The shading group
            // is named SET_SHADED, the second of its four. Then come silhouette edges, seven
            // reference toggles, annotations/redlines/sketches, and finally sketch dimensions and
            // constraints. The boolean, assembly and exploded-view builders stop after the
            // redlines toggle.
            visibilityToolbar.setValue(TOOLBAR_BUTTONS_KEY, new object[] { 
                                                             Commands.TOGGLE_DESIGN_EXPLORER,
                                                             null,
                                                             new NameValuePair(Commands.SET_SHADED,
                                                                        new object[] { Commands.SET_WIREFRAME,
                                                                                       Commands.SET_SHADED,
                                                                                       Commands.SET_SHADED_WITH_BORDERS,
                                                                                       Commands.SET_SHADED_WITH_EDGES}),
                                                             Commands.SET_SILHOUETTE_EDGES, null,
                                                             Commands.TOGGLE_ALLREFS,
                                                             Commands.TOGGLE_COORDINATE_SYSTEM,
                                                             Commands.TOGGLE_ORIENTATION_GLYPH,
                                                             Commands.TOGGLE_PLANES,
                                                             Commands.TOGGLE_AXES,
                                                             Commands.TOGGLE_POINTS,
                                                             Commands.TOGGLE_SURFACES,
                                                             null,
                                                             Commands.TOGGLE_ANNOTATIONS,
                                                             Commands.TOGGLE_REDLINES,
                                                             Commands.TOGGLE_SKETCHES,
                                                             null,
                                                             Commands.TOGGLE_SKETCH_DIMENSIONS,
                                                             Commands.TOGGLE_CONSTRAINTS }
                                                            );
            // Offered under Design Part Browser\TOOLBARS\ followed by VISIBILITY_TOOLBAR.
            setValue(PART_PREFIX + TOOLBARS_KEY + "\\" + Commands.VISIBILITY_TOOLBAR, visibilityToolbar);

            //-------- PDF_PUBLISHING_TOOLBAR
            Profile pdfPublishingToolbar = new Profile();
            // The PDF publishing toolbar starts hidden at the top with no band break. Index 20 is
            // its slot in every browser that writes one, and only the BOM builder starts it
            // visible.
            pdfPublishingToolbar.setValue(TOOLBAR_VISIBLE_KEY, false);
            pdfPublishingToolbar.setValue(TOOLBAR_DOCK_KEY, com.renvonix.utils.NativeMethods.ARWDOCK_TOP);
            pdfPublishingToolbar.setValue(TOOLBAR_BANDBREAK_KEY, false);
            pdfPublishingToolbar.setValue(TOOLBAR_BANDINDEX_KEY, 20);
            pdfPublishingToolbar.setValue(TOOLBAR_WIDTH_KEY, 200);
            // Four publish commands with no nulls. The BOM builder uses a two-entry list and the
            // drawing builder a one-entry list for this toolbar name.
            pdfPublishingToolbar.setValue(TOOLBAR_BUTTONS_KEY, new object[] { 
                                                                     Commands.CMD_PUBLISH_TO_PDF_FILE,
                                                                     Commands.CMD_CONTINUE_PUBLISHING,
                                                                     Commands.CMD_PUBLISH_TO_HTML,
                                                                     Commands.CMD_PUBLISH_TO_NORVIREX  });
            // Offered under Design Part Browser\TOOLBARS\ followed by PDF_PUBLISHING_TOOLBAR.
            setValue(PART_PREFIX + TOOLBARS_KEY + "\\" + Commands.PDF_PUBLISHING_TOOLBAR, pdfPublishingToolbar);


            //----------------SKETCH_OPTIONS_TOOLBAR-----
            Profile sketchOptionsToolbar = new Profile();
            // The sketch options toolbar is visible at the top with a band break, at width 302.
            // The sheet-metal builder uses index 9 and width 300 with the same buttons.
            sketchOptionsToolbar.setValue(TOOLBAR_VISIBLE_KEY, true);
            sketchOptionsToolbar.setValue(TOOLBAR_DOCK_KEY, com.renvonix.utils.NativeMethods.ARWDOCK_TOP);
            sketchOptionsToolbar.setValue(TOOLBAR_BANDBREAK_KEY, true);
            sketchOptionsToolbar.setValue(TOOLBAR_BANDINDEX_KEY, 8);
            sketchOptionsToolbar.setValue(TOOLBAR_WIDTH_KEY, 302);
            // Fourteen entries with four nulls. Analyze and the two convert commands come first,
            // then paste stamper, the two DOF toggles, the real-time dimension toggle, and grid,
            // snap and grid options. The drawing builder drops the convert and DOF commands from
            // this list.
            sketchOptionsToolbar.setValue(TOOLBAR_BUTTONS_KEY, new object[] { Commands.SKETCH_ANALYZE,
                                                                              Commands.SKETCH_CONVERT_PRIMITIVE_REGULAR,
                                                                              Commands.SKETCH_CONVERT_PRIMITIVE_CONSTRUCTION,
                                                                              null ,  
                                                                              Commands.PASTE_STAMPER,
                                                                              null,
                                                                              Commands.CMD_TOGGLE_DOF_COLOR,
                                                                              Commands.CMD_TOGGLE_DOF_CALLOUTS,
                                                                              null,
                                                                              Commands.TOGGLE_REAL_TIME_DIMENSION,
                                                                              null,
                                                                              Commands.TOGGLE_GRID,
                                                                              Commands.SNAP_GRID,
                                                                              Commands.GRID_OPTIONS});
            // Offered under Design Part Browser\TOOLBARS\ followed by SKETCH_OPTIONS_TOOLBAR.
            setValue(PART_PREFIX + TOOLBARS_KEY + "\\" + Commands.SKETCH_OPTIONS_TOOLBAR, sketchOptionsToolbar);

            //========== SURFACING TOOLBAR================
            Profile surfaceToolbar = new Profile();
            // Only the part builder writes a surfacing toolbar. It starts hidden at the top with
            // no band break, at index 30 and width 200.
            surfaceToolbar.setValue(TOOLBAR_VISIBLE_KEY, false);
            surfaceToolbar.setValue(TOOLBAR_DOCK_KEY, com.renvonix.utils.NativeMethods.ARWDOCK_TOP);
            surfaceToolbar.setValue(TOOLBAR_BANDBREAK_KEY, false);
            surfaceToolbar.setValue(TOOLBAR_BANDINDEX_KEY, 30);
            surfaceToolbar.setValue(TOOLBAR_WIDTH_KEY, 200);

            // Twelve entries with two nulls. Position, scale, split and trim come first, then
            // stitch, thicken, solid-to-surface, surface-from-face and delete face, and trim model
            // last.
            surfaceToolbar.setValue(TOOLBAR_BUTTONS_KEY, new object[] { Commands.POSITION_SURFACES, 
                                                                        Commands.SCALE_SURFACES,
                                                                        Commands.CMD_SPLIT_SURFACES,
                                                                        Commands.CMD_TRIM_SURFCE,
                                                                         null,
                                                                        Commands.CMD_STITCH_SURFACES,
                                                                        Commands.CMD_THICKEN_SURFACE,
                                                                        Commands.CMD_CONVERT_SOLID_TO_SURFACE,
                                                                        Commands.CMD_SURFACE_FROM_FACE,
                                                                        Commands.CMD_DELETE_FACE,
                                                                        null,
                                                                        Commands.CMD_TRIM_MODEL });
            // Offered under Design Part Browser\TOOLBARS\ followed by SURFACING_TOOLBAR.
            setValue(PART_PREFIX + TOOLBARS_KEY + "\\" + Commands.SURFACING_TOOLBAR, surfaceToolbar);


            //========== MESH TOOLBAR================
            Profile meshToolbar = new Profile();
            // The mesh toolbar starts hidden at the top, at index 40 and width 200. The
            // sheet-metal and assembly builders write identical settings and buttons; the boolean,
            // exploded-view, BOM and drawing builders write no mesh toolbar.
            meshToolbar.setValue(TOOLBAR_VISIBLE_KEY, false);
            meshToolbar.setValue(TOOLBAR_DOCK_KEY, com.renvonix.utils.NativeMethods.ARWDOCK_TOP);
            meshToolbar.setValue(TOOLBAR_BANDBREAK_KEY, false);
            meshToolbar.setValue(TOOLBAR_BANDINDEX_KEY, 40);
            meshToolbar.setValue(TOOLBAR_WIDTH_KEY, 200);

            // Seven entries: the four mesh commands separated by three nulls, so each command
            // stands in its own group.
            meshToolbar.setValue(TOOLBAR_BUTTONS_KEY, new object[] {   Commands.IMPORT_MESH, 
                                                                       null,
                                                                       Commands.LOCATE_MESH,
                                                                       null,
                                                                       Commands.CMD_MESH_TO_SOLID,
                                                                       null,
                                                                       Commands.CMD_MESH_BOOLEAN
                                                                    });
            // Offered under Design Part Browser\TOOLBARS\ followed by MESH_TOOLBAR. This is the
            // last write of the part builder.
            setValue(PART_PREFIX + TOOLBARS_KEY + "\\" + Commands.MESH_TOOLBAR, meshToolbar);
        }



        /// <summary>
        /// Sheet-metal defaults. The name list has 13 entries, including both the part modeling and
        /// the sheet-metal modeling toolbars. PDF publishing comes second in this list, where the
        /// part list has it third, and there is no surfacing entry.
        /// </summary>
        private void setLegacyToolbarsSheetMetal()
        {
            //----- set Registration Settings -----
            setValue(SHEET_METAL_PREFIX + TOOLBARS_KEY + "\\toolbars", new string[] {
                                                Commands.STANDARD_TOOLBAR,
                                                Commands.PDF_PUBLISHING_TOOLBAR,
                                                Commands.VIEW_TOOLBAR,
                                                Commands.REDLINE_TOOLBAR,
                                                Commands.INSPECTION_TOOLBAR,
                                                Commands.SKETCH_TOOLBAR,
                                                 Commands.PART_MODELING_TOOLBAR,
                                                Commands.FILTERS_TOOLBAR,
                                                Commands.SHEET_METAL_MODELING_TOOLBAR,
                                                Commands.ORIENT_TOOLBAR,
                                                Commands.VISIBILITY_TOOLBAR,
                                                Commands.SKETCH_OPTIONS_TOOLBAR,
                                                Commands.MESH_TOOLBAR });

            //----- Standard Toolbar -----
            Profile fileToolbar = new Profile();
            // The sheet-metal standard toolbar matches the part one (top, index 0, width 365, same
            // 16 buttons) but sets no Custom field.
            fileToolbar.setValue(TOOLBAR_VISIBLE_KEY, true);
            fileToolbar.setValue(TOOLBAR_DOCK_KEY, com.renvonix.utils.NativeMethods.ARWDOCK_TOP);
            fileToolbar.setValue(TOOLBAR_BANDBREAK_KEY, false);
            fileToolbar.setValue(TOOLBAR_BANDINDEX_KEY, 0);
            fileToolbar.setValue(TOOLBAR_WIDTH_KEY, 365);

            // The same 16 entries and four nulls as the part standard toolbar. Open/save,
            // import/export, print, edit and undo/redo groups follow the new-document group.
            fileToolbar.setValue(TOOLBAR_BUTTONS_KEY, new object[] { new NameValuePair(Commands.FILE_NEW_PART,
                                                                        new object[] { Commands.FILE_NEW_PART,
                                                                                       Commands.FILE_NEW_SHEET_METAL_PART,
                                                                                       Commands.FILE_NEW_ASSEMBLY,
                                                                                       Commands.FILE_NEW_DRAWING,
                                                                                       Commands.FILE_NEW_BOM}),
                                                              Commands.OPEN_DESIGN, 
                                                              Commands.SAVE_DESIGN,
                                                              null,
                                                              Commands.IMPORT_FILE, 
                                                              Commands.EXPORT_FILE,
                                                              null,
                                                              Commands.PRINT_DESIGN,
                                                              null,
                                                              Commands.CUT,
                                                              Commands.COPY,
                                                              Commands.PASTE,
                                                              Commands.DELETE,
                                                              null,
                                                              Commands.UNDO,
                                                              Commands.REDO
                                                              });
            // Offered under Design Sheet Metal Browser\TOOLBARS\ followed by STANDARD_TOOLBAR.
            setValue(SHEET_METAL_PREFIX + TOOLBARS_KEY + "\\" + Commands.STANDARD_TOOLBAR, fileToolbar);

            //----- View Toolbar ---------------
            Profile viewToolbar = new Profile();
            // The sheet-metal view toolbar has the part buttons and placement, but its width is
            // 330 rather than 300.
            viewToolbar.setValue(TOOLBAR_VISIBLE_KEY, true);
            viewToolbar.setValue(TOOLBAR_DOCK_KEY, com.renvonix.utils.NativeMethods.ARWDOCK_TOP);
            viewToolbar.setValue(TOOLBAR_BANDBREAK_KEY, false);
            viewToolbar.setValue(TOOLBAR_BANDINDEX_KEY, 1);
            // Width 330 is the only field where this view toolbar differs from the part browser's.
            viewToolbar.setValue(TOOLBAR_WIDTH_KEY, 330);
            viewToolbar.setValue(TOOLBAR_BUTTONS_KEY, new object[] {Commands.SET_SELECT_MODE,
                                                                    Commands.PAN_MODE,
                                                                    Commands.SET_ROTATE_MODE,
                                                                    null,
                                                                    Commands.ZOOM_MODE,
                                                                    Commands.ZOOM_RECTANGLE,
                                                                    Commands.ZOOM_FIT,
                                                                    null,
                                                                    Commands.PREVIOUS_VIEW,
                                                                    Commands.NEXT_VIEW,
                                                                    null,
                                                                    Commands.SET_ORTHOGRAPHIC,
                                                                    Commands.SET_PERSPECTIVE,
                                                                    null,
                                                                    Commands.CMD_FAST_DISPLAY_MODE });
            // Offered under Design Sheet Metal Browser\TOOLBARS\ followed by VIEW_TOOLBAR.
            setValue(SHEET_METAL_PREFIX + TOOLBARS_KEY + "\\" + Commands.VIEW_TOOLBAR, viewToolbar);

            //----- Markup Toolbar
            Profile redlineToolbar = new Profile();
            // The redline toolbar starts hidden here too, at index 3 and width 200, with the same
            // six commands.
            redlineToolbar.setValue(TOOLBAR_VISIBLE_KEY, false);
            redlineToolbar.setValue(TOOLBAR_DOCK_KEY, com.renvonix.utils.NativeMethods.ARWDOCK_TOP);
            redlineToolbar.setValue(TOOLBAR_BANDBREAK_KEY, false);
            redlineToolbar.setValue(TOOLBAR_BANDINDEX_KEY, 3);
            redlineToolbar.setValue(TOOLBAR_WIDTH_KEY, 200);
            redlineToolbar.setValue(TOOLBAR_BUTTONS_KEY, new object[] {Commands.REDLINE_FREEHAND,
                                                                       Commands.REDLINE_CIRCLE,
                                                                       Commands.REDLINE_RECTANGLE,
                                                                       Commands.REDLINE_NOTE,
                                                                       Commands.REDLINE_COLOR,
                                                                       Commands.REDLINE_WIDTH });
            // Offered under Design Sheet Metal Browser\TOOLBARS\ followed by REDLINE_TOOLBAR.
            setValue(SHEET_METAL_PREFIX + TOOLBARS_KEY + "\\" + Commands.REDLINE_TOOLBAR, redlineToolbar);

            //------- Inspection Toolbar ------------
            Profile inspectionToolbar = new Profile();
            // The sheet-metal inspection toolbar is visible at the top with width 1215 and the
            // part button list. Only its band index differs.
            inspectionToolbar.setValue(TOOLBAR_VISIBLE_KEY, true);
            inspectionToolbar.setValue(TOOLBAR_DOCK_KEY, com.renvonix.utils.NativeMethods.ARWDOCK_TOP);
            inspectionToolbar.setValue(TOOLBAR_BANDBREAK_KEY, false);
            // Index 4 here against 2 in the part browser, so redline at 3 comes before inspection
            // in this browser.
            inspectionToolbar.setValue(TOOLBAR_BANDINDEX_KEY, 4);
            inspectionToolbar.setValue(TOOLBAR_WIDTH_KEY, 1215);
            inspectionToolbar.setValue(TOOLBAR_BUTTONS_KEY, new object[] {Commands.PLANE_GENERAL,
                                                                          Commands.AXIS,
                                                                          Commands.INSERT_POINT,
                                                                          Commands.INSERT_SURFACE,
                                                                          Commands.PART_CONFIGURATION_COMMAND,
                                                                          Commands.CMD_DESIGN_SECTION_VIEW,
                                                                          null,
                                                                          Commands.CMD_MEASUREMENTTOOL, 
                                                                          Commands.CMD_PHYSICAL_PROPERTIES});
            // Offered under Design Sheet Metal Browser\TOOLBARS\ followed by INSPECTION_TOOLBAR.
            setValue(SHEET_METAL_PREFIX + TOOLBARS_KEY + "\\" + Commands.INSPECTION_TOOLBAR, inspectionToolbar);

            //----------------SKETCHING_TOOLBAR-----
            Profile sketchToolbar = new Profile();
            // The sheet-metal sketch toolbar has the same placement as the part one: left dock,
            // band break, index 5, width 200.
            sketchToolbar.setValue(TOOLBAR_VISIBLE_KEY, true);
            sketchToolbar.setValue(TOOLBAR_DOCK_KEY, com.renvonix.utils.NativeMethods.ARWDOCK_LEFT);
            sketchToolbar.setValue(TOOLBAR_BANDBREAK_KEY, true);
            sketchToolbar.setValue(TOOLBAR_BANDINDEX_KEY, 5);
            sketchToolbar.setValue(TOOLBAR_WIDTH_KEY, 200);
            // Identical to the part sketch list, including the 14-entry constraint group, the null
            // inside the B-spline group and the trailing comma after SKETCH_PROJECT.
            sketchToolbar.setValue(TOOLBAR_BUTTONS_KEY, new object[] { 
                         new NameValuePair(Commands.SKETCH_MODE,  new object[] { Commands.SKETCH_MODE, 
                                                                                 Commands.CMD_SKETCH3D_MODE } ), Commands.SELECT_SKETCH, null,
                         new NameValuePair(Commands.SKETCH_CONSTRAINTS_PARALLEL,
                                                                 new object[] { Commands.SKETCH_CONSTRAINTS_FIXED,
                                                                                Commands.SKETCH_CONSTRAINTS_VERTICAL,
                                                                                Commands.SKETCH_CONSTRAINTS_HORIZONTAL,
                                                                                Commands.SKETCH_CONSTRAINTS_INTERSECTION,
                                                                                Commands.SKETCH_CONSTRAINTS_SYMMETRIC,
                                                                                Commands.SKETCH_CONSTRAINTS_CORADIAL,
                                                                                Commands.SKETCH_CONSTRAINTS_CONCENTRIC,
                                                                                Commands.SKETCH_CONSTRAINTS_COLLINEAR,
                                                                                Commands.SKETCH_CONSTRAINTS_COINCIDENT,
                                                                                Commands.SKETCH_CONSTRAINTS_MIDPOINT,
                                                                                Commands.SKETCH_CONSTRAINTS_EQUAL,
                                                                                Commands.SKETCH_CONSTRAINTS_TANGENT,
                                                                                Commands.SKETCH_CONSTRAINTS_PERPENDICULAR,
                                                                                Commands.SKETCH_CONSTRAINTS_PARALLEL } ),
                         new NameValuePair(Commands.SKETCH_QUICK_DIMENSION,
                                                                  new object[] { Commands.SKETCH_QUICK_DIMENSION,
                                                                                 Commands.SKETCH_ORDINATE_DIMENSION } ), null,
                         new NameValuePair(Commands.SKETCH_LINE,
                                                                      new object[] { Commands.SKETCH_LINE,
                                                                                     Commands.SKETCH_REF_LINE_POPUP_TOOLBAR } ),
                         new NameValuePair(Commands.SKETCH_DRAG_CIRCLE,
                                                                      new object[] { Commands.SKETCH_DRAG_CIRCLE,
                                                                                     Commands.SKETCH_ELLIPSE } ),
                         new NameValuePair(Commands.SKETCH_CIRCLEARC_CENTER_START_END,
                                                             new object[] { Commands.SKETCH_CIRCLEARC_CENTER_START_END,
                                                                            Commands.SKETCH_CIRCLEARC_THREEPOINT,
                                                                            Commands.SKETCH_CIRCLEARC_TANGENT,
                                                                            Commands.SKETCH_ELLIPSEARC} ),
                         new NameValuePair(Commands.SKETCH_RECTANGLE_TWOPOINT,
                                                                    new object[] { Commands.SKETCH_RECTANGLE_TWOPOINT,
                                                                                   Commands.SKETCH_RECTANGLE_THREEPOINT,
                                                                                   Commands.SKETCH_POLYGON } ),
                         new NameValuePair(Commands.SKETCH_BSPLINE_CP,   //----- b spline ----
                                                        new object[] { Commands.SKETCH_BSPLINE_CP,
                                                                       Commands.SKETCH_BSPLINE_INTERP,
                                                                       null,
                                                                       Commands.SKETCH_BSPLINE_MOD_CTRL_PT,
                                                                       Commands.SKETCH_BSPLINE_MOD_CRV_PT,
                                                                       Commands.SKETCH_BSPLINE_MOD_INS_KNOT,
                                                                       Commands.SKETCH_BSPLINE_MOD_REM_KNOT}),
                         Commands.SKETCH_NODE, null,Commands.DIRECT_COORDINATE_ENTRY,null,
                         new NameValuePair(Commands.TRIM_SKETCH, 
                                                                   new object[] { Commands.SKETCH_EXTEND,
                                                                                  Commands.TRIM_SKETCH,
                                                                                  Commands.SKETCH_INTERSECT}),
                         new NameValuePair(Commands.SKETCH_FILLET,  new object[] { Commands.SKETCH_FILLET,
                                                                                   Commands.SKETCH_CHAMFER} ),
                         new NameValuePair(Commands.SKETCH_LINEAR_PATTERN,  new object[] { Commands.SKETCH_LINEAR_PATTERN,
                                                                                        Commands.SKETCH_CIRCULAR_PATTERN }),
                         new NameValuePair(Commands.SKETCH_SHAPE_ROUND,
                                                            new object[] { Commands.SKETCH_SHAPE_ROUND,
                                                                           Commands.SKETCH_SHAPE_SQUARE,
                                                                           Commands.SKETCH_SHAPE_OBROUND,
                                                                           Commands.SKETCH_SHAPE_RECTANGLE,
                                                                           Commands.SKETCH_SHAPE_RECTANGLEWITHR,
                                                                           Commands.SKETCH_SHAPE_SINGLED,
                                                                           Commands.SKETCH_SHAPE_DOUBLED }), Commands.SKETCH_SHAPE_TEXT, null,
                         Commands.OFFSET_SKETCH,
                         Commands.MIRROR_SKETCH,
			             Commands.SKETCH_PROJECT,//sketch project
                         } );

            // Offered under Design Sheet Metal Browser\TOOLBARS\ followed by SKETCH_TOOLBAR.
            setValue(SHEET_METAL_PREFIX + TOOLBARS_KEY + "\\" + Commands.SKETCH_TOOLBAR, sketchToolbar);
            
            //----------------PART_MODELING_TOOLBAR---------------
            Profile modelToolbar = new Profile();
            // The part modeling toolbar starts hidden in the sheet-metal browser. Left dock, band
            // break, index 6 and width 380 match the part browser.
            modelToolbar.setValue(TOOLBAR_VISIBLE_KEY, false);
            modelToolbar.setValue(TOOLBAR_DOCK_KEY, com.renvonix.utils.NativeMethods.ARWDOCK_LEFT);
            modelToolbar.setValue(TOOLBAR_BANDBREAK_KEY, true);
            modelToolbar.setValue(TOOLBAR_BANDINDEX_KEY, 6);
            modelToolbar.setValue(TOOLBAR_WIDTH_KEY, 380);
            // A shorter modeling list. It has four boss/cut pairs without helix, one boolean
            // group, then trim model and thicken surface. Fillet and chamfer are separate entries
            // rather than one group, and shell and draft come last.
            modelToolbar.setValue(TOOLBAR_BUTTONS_KEY, new object[] {
                       //--- Create ---
                         Commands.BOSS_EXTRUDE, Commands.CUT_EXTRUDE, null,
                         Commands.BOSS_REVOLVE, Commands.CUT_REVOLVE, null,
                         Commands.BOSS_LOFT, Commands.CUT_LOFT, null,
                         Commands.BOSS_SWEEP, Commands.CUT_SWEEP, null,
                         new NameValuePair(Commands.CMD_BOOLEAN_UNITE, new object[] {Commands.CMD_BOOLEAN_UNITE, 
                                                                                     Commands.CMD_BOOLEAN_SUBTRACT,
                                                                                     Commands.CMD_BOOLEAN_INTERSECT}) , null,
                         Commands.CMD_TRIM_MODEL, Commands.CMD_THICKEN_SURFACE, null,
                         Commands.FILLET_EDGE, Commands.CHAMFER_EDGE, null,
                         Commands.CUT_SHELL,
                         Commands.ACIS_DRAFT } );
            // Offered under Design Sheet Metal Browser\TOOLBARS\ followed by
            // PART_MODELING_TOOLBAR.
            setValue(SHEET_METAL_PREFIX + TOOLBARS_KEY + "\\" + Commands.PART_MODELING_TOOLBAR, modelToolbar);
            
            //----------------FILTERS_TOOLBAR-----
            Profile filterToolbar = new Profile();
            // The filters toolbar starts hidden in this browser. Top dock, band break, index 7 and
            // width 200 match the part browser.
            filterToolbar.setValue(TOOLBAR_VISIBLE_KEY, false);
            filterToolbar.setValue(TOOLBAR_DOCK_KEY, com.renvonix.utils.NativeMethods.ARWDOCK_TOP);
            filterToolbar.setValue(TOOLBAR_BANDBREAK_KEY, true);
            filterToolbar.setValue(TOOLBAR_BANDINDEX_KEY, 7);
            filterToolbar.setValue(TOOLBAR_WIDTH_KEY, 200);
            // The same two seven-entry groups and eight single filters as the part filters
            // toolbar.
            filterToolbar.setValue(TOOLBAR_BUTTONS_KEY, new object[] { 
                new NameValuePair(Commands.CMD_FILTER_DEFAULT_TOPOLOGY, new object[] { Commands.CMD_FILTER_FEATURE,
                                                                                      Commands.CMD_FILTER_TOPOLOGY,
                                                                                      Commands.CMD_FILTER_DEFAULT_TOPOLOGY,
                                                                                      Commands.CMD_FILTER_FACE,
                                                                                      Commands.CMD_FILTER_EDGE,
                                                                                      Commands.CMD_FILTER_VERTEX,
                                                                                      Commands.CMD_FILTER_SOLID_NONE}),
                new NameValuePair(Commands.CMD_FILTER_DEFAULT_SURFACE_TOPOLOGY, new object[] { Commands.CMD_FILTER_SURFACE,
                                                                                              Commands.CMD_FILTER_SURFACE_TOPOLOGY,
                                                                                              Commands.CMD_FILTER_DEFAULT_SURFACE_TOPOLOGY,
                                                                                              Commands.CMD_FILTER_SURFACE_FACE,
                                                                                              Commands.CMD_FILTER_SURFACE_EDGE,
                                                                                              Commands.CMD_FILTER_SURFACE_VERTEX,
                                                                                              Commands.CMD_FILTER_SURFACE_NONE}),
                Commands.CMD_FILTER_SKETCH,
                Commands.CMD_FILTER_SKETCHXYZ,
                Commands.CMD_FILTER_DIMENSION,
                Commands.CMD_FILTER_ANNOTATION,
                Commands.CMD_FILTER_AXIS,
                Commands.CMD_FILTER_PLANE,
                Commands.CMD_FILTER_POINT,
                Commands.CMD_FILTER_REDLINE
                });
            // Offered under Design Sheet Metal Browser\TOOLBARS\ followed by FILTERS_TOOLBAR.
            setValue(SHEET_METAL_PREFIX + TOOLBARS_KEY + "\\" + Commands.FILTERS_TOOLBAR, filterToolbar);

            //================= SM modeling
            Profile smModelToolbar = new Profile();
            // The sheet-metal modeling toolbar is visible, docked left with a band break, at width
            // 380. Index 8 places it after sketch (5) and part modeling (6) on the left.
            smModelToolbar.setValue(TOOLBAR_VISIBLE_KEY, true);
            smModelToolbar.setValue(TOOLBAR_DOCK_KEY, com.renvonix.utils.NativeMethods.ARWDOCK_LEFT);
            smModelToolbar.setValue(TOOLBAR_BANDBREAK_KEY, true);
            smModelToolbar.setValue(TOOLBAR_BANDINDEX_KEY, 8);
            smModelToolbar.setValue(TOOLBAR_WIDTH_KEY, 380);
            // Twenty-two entries with six nulls. Stock, contour flange and convert come first.
            // Next are flange, lofted flange, closed corner, dimple and extrude cut; then corner
            // round, corner chamfer, the sheet-metal hole and catalog feature. Unbend, rebend and
            // unfold follow, then equation, and last a generate-to-end group paired with
            // regenerate, both the _SM variants.
            smModelToolbar.setValue(TOOLBAR_BUTTONS_KEY, new object[] {  Commands.CMD_INSERT_STOCK, 
                                                                         Commands.CMD_INSERT_CONTOUR_FLANGE,
						                                                 Commands.CMD_CONVERT_TO_SM, null,
						                                                 Commands.CMD_INSERT_FLANGE,
						                                                 Commands.CMD_INSERT_LOFTED_FLANGE,
						                                                 Commands.CMD_INSERT_CLOSED_CORNER,
						                                                 Commands.CMD_FORM_DIMPLE,
						                                                 Commands.CMD_EXTRUDE_CUT, null,
                                                                         Commands.CMD_CORNER_ROUND,
						                                                 Commands.CMD_CORNER_CHAMFER,
						                                                 Commands.CUT_HOLE_SM,
                                                                         Commands.CATALOG_FEATURE_SM, null,
						                                                 Commands.CMD_UNBEND, Commands.CMD_REBEND, Commands.CMD_UNFOLD, null,
						                                                 Commands.EQUATION, null,
						                                                 new NameValuePair(Commands.GENERATE_TO_END_SM,
                                                                                        new object[] { Commands.GENERATE_TO_END_SM,
                                                                                                       Commands.REGENERATE_SM}) });
            // Offered under Design Sheet Metal Browser\TOOLBARS\ followed by
            // SHEET_METAL_MODELING_TOOLBAR.
            setValue(SHEET_METAL_PREFIX + TOOLBARS_KEY + "\\" + Commands.SHEET_METAL_MODELING_TOOLBAR, smModelToolbar);

            //----------------ORIENT_TOOLBAR-----
            Profile orientToolbar = new Profile();
            // The sheet-metal orient toolbar is visible at the top with no band break, at width
            // 1610 like the part one. Its band index is 11 rather than 15.
            orientToolbar.setValue(TOOLBAR_VISIBLE_KEY, true);
            orientToolbar.setValue(TOOLBAR_DOCK_KEY, com.renvonix.utils.NativeMethods.ARWDOCK_TOP);
            orientToolbar.setValue(TOOLBAR_BANDBREAK_KEY, false);
            orientToolbar.setValue(TOOLBAR_BANDINDEX_KEY, 11);
            orientToolbar.setValue(TOOLBAR_WIDTH_KEY, 1610);
            // The same 17-entry orient list as the part browser: fixed views, the isometric group,
            // roll, snap and look-at, custom orientations and rotation points.
            orientToolbar.setValue(TOOLBAR_BUTTONS_KEY, new object[] { Commands.CMD_ORIENT_FRONT,
                                                                       Commands.CMD_ORIENT_BACK,
                                                                       Commands.CMD_ORIENT_LEFT,
                                                                       Commands.CMD_ORIENT_RIGHT,
                                                                       Commands.CMD_ORIENT_TOP,
                                                                       Commands.CMD_ORIENT_BOTTOM,
                                                                       new NameValuePair(Commands.CMD_ORIENT_ISO_FRONT_NW, new object[] {
                                                                                            Commands.CMD_ORIENT_ISO_FRONT_NW,
                                                                                            Commands.CMD_ORIENT_ISO_FRONT_NE,
                                                                                            Commands.CMD_ORIENT_ISO_FRONT_SW,
                                                                                            Commands.CMD_ORIENT_ISO_FRONT_SE,
                                                                                            Commands.CMD_ORIENT_ISO_BACK_NW,
                                                                                            Commands.CMD_ORIENT_ISO_BACK_NE,
                                                                                            Commands.CMD_ORIENT_ISO_BACK_SW,
                                                                                            Commands.CMD_ORIENT_ISO_BACK_SE}), null,
                                                                       Commands.CMD_ROLL_COUNTER_CLOCKWISE,
                                                                       Commands.CMD_ROLL_CLOCKWISE, null,
                                                                       Commands.RENVONIX_SNAP_TO_WORKING,
                                                                       Commands.RENVONIX_SNAP_TO_ISO_WORKING,
                                                                       Commands.CMD_DESIGN_LOOK_AT_VIEW,
                                                                       null,
                                                                       Commands.CUSTOM_ORIENTATIONS,  
                                                                       Commands.ROTATION_POINTS});

            // Offered under Design Sheet Metal Browser\TOOLBARS\ followed by ORIENT_TOOLBAR.
            setValue(SHEET_METAL_PREFIX + TOOLBARS_KEY + "\\" + Commands.ORIENT_TOOLBAR, orientToolbar);

            //----------------SKETCH3D_TOOLBAR-----------------
            Profile sketch3DToolbar = new Profile();
            // The 3D sketch toolbar starts hidden, left-docked with no band break. Index 15 here
            // differs from the part browser's 9, because 9 is taken by sketch options in this
            // browser.
            sketch3DToolbar.setValue(TOOLBAR_VISIBLE_KEY, false);
            sketch3DToolbar.setValue(TOOLBAR_DOCK_KEY, com.renvonix.utils.NativeMethods.ARWDOCK_LEFT);
            sketch3DToolbar.setValue(TOOLBAR_BANDBREAK_KEY, false);
            sketch3DToolbar.setValue(TOOLBAR_BANDINDEX_KEY, 15);
            sketch3DToolbar.setValue(TOOLBAR_WIDTH_KEY, 200);
            // Same groups as the part 3D sketch list but ending at fillet: no CMD_SKETCH3D_PROJECT
            // entry follows it here.
            sketch3DToolbar.setValue(TOOLBAR_BUTTONS_KEY, new object[] { 
                         new NameValuePair(Commands.CMD_SKETCH3D_MODE,  new object[] { Commands.SKETCH_MODE, 
                                                                                       Commands.CMD_SKETCH3D_MODE } ),
                                                                                       Commands.CMD_SKETCH3D_EDIT, null,
                         new NameValuePair(Commands.CMD_SKETCH3D_CONSTRAINT_COINCIDENT,
                                                                 new object[] { Commands.CMD_SKETCH3D_CONSTRAINT_PARALLEL,
                                                                                Commands.CMD_SKETCH3D_CONSTRAINT_PERPENDICULAR,
                                                                                Commands.CMD_SKETCH3D_CONSTRAINT_TANGENT_CONTINUOUS,
                                                                                Commands.CMD_SKETCH3D_CONSTRAINT_TANGENT,
                                                                                Commands.CMD_SKETCH3D_CONSTRAINT_COINCIDENT,
                                                                                Commands.CMD_SKETCH3D_CONSTRAINT_COLLINEAR,
                                                                                Commands.CMD_SKETCH3D_CONSTRAINT_DIRECTION,
                                                                                Commands.CMD_SKETCH3D_CONSTRAINT_ANCHOR}),
                                                                                Commands.CMD_SKETCH3D_DIMENSION, null,
                         new NameValuePair(Commands.CMD_SKETCH3D_LINE, new object[] { Commands.CMD_SKETCH3D_LINE,
                                                                                      Commands.CMD_SKETCH3D_REFERENCE_LINE}),
                         new NameValuePair(Commands.CMD_SKETCH3D_CIRCULEARC_CSE, new object[] { Commands.CMD_SKETCH3D_CIRCULEARC_CSE,
                                                                                                Commands.CMD_SKETCH3D_CIRCULEARC_SER,
                                                                                                Commands.CMD_SKETCH3D_CIRCULEARC_TSE}),
                         new NameValuePair(Commands.CMD_SKETCH3D_SPLINE, new object[] { Commands.CMD_SKETCH3D_SPLINE,
                                                                                      Commands.CMD_SKETCH3D_SPLINE_INSERT_INTERP_PNT}),
                         Commands.CMD_SKETCH3D_NODE, null,
                         Commands.CMD_SKETCH3D_DCE,
                         Commands.CMD_SKETCH3D_CCS,
                         Commands.CMD_SKETCH3D_ROTATE_PLANE,
                         Commands.CMD_SKETCH3D_ELEVATE,
                         Commands.CMD_SKETCH3D_ELEVATION, null,
                         Commands.CMD_SKETCH3D_FILLET });

            // Offered under Design Sheet Metal Browser\TOOLBARS\ followed by SKETCH3D_TOOLBAR.
            setValue(SHEET_METAL_PREFIX + TOOLBARS_KEY + "\\" + Commands.SKETCH3D_TOOLBAR, sketch3DToolbar);

            //----------------VISIBILITY_TOOLBAR-----
            Profile visibilityToolbar = new Profile();
            // The visibility toolbar starts hidden, top with a band break, at index 10 and width
            // 200, with the full 19-entry list of the part browser.
            visibilityToolbar.setValue(TOOLBAR_VISIBLE_KEY, false);
            visibilityToolbar.setValue(TOOLBAR_DOCK_KEY, com.renvonix.utils.NativeMethods.ARWDOCK_TOP);
            visibilityToolbar.setValue(TOOLBAR_BANDBREAK_KEY, true);
            visibilityToolbar.setValue(TOOLBAR_BANDINDEX_KEY, 10);
            visibilityToolbar.setValue(TOOLBAR_WIDTH_KEY, 200);
            visibilityToolbar.setValue(TOOLBAR_BUTTONS_KEY, new object[] { 
                                                             Commands.TOGGLE_DESIGN_EXPLORER,
                                                             null,
                                                             new NameValuePair(Commands.SET_SHADED,
                                                                        new object[] { Commands.SET_WIREFRAME,
                                                                                       Commands.SET_SHADED,
                                                                                       Commands.SET_SHADED_WITH_BORDERS,
                                                                                       Commands.SET_SHADED_WITH_EDGES}),
                                                             Commands.SET_SILHOUETTE_EDGES, null,
                                                             Commands.TOGGLE_ALLREFS,
                                                             Commands.TOGGLE_COORDINATE_SYSTEM,
                                                             Commands.TOGGLE_ORIENTATION_GLYPH,
                                                             Commands.TOGGLE_PLANES,
                                                             Commands.TOGGLE_AXES,
                                                             Commands.TOGGLE_POINTS,
                                                             Commands.TOGGLE_SURFACES,
                                                             null,
                                                             Commands.TOGGLE_ANNOTATIONS,
                                                             Commands.TOGGLE_REDLINES,
                                                             Commands.TOGGLE_SKETCHES,
                                                             null,
                                                             Commands.TOGGLE_SKETCH_DIMENSIONS,
                                                             Commands.TOGGLE_CONSTRAINTS }
                );
            // Offered under Design Sheet Metal Browser\TOOLBARS\ followed by VISIBILITY_TOOLBAR.
            setValue(SHEET_METAL_PREFIX + TOOLBARS_KEY + "\\" + Commands.VISIBILITY_TOOLBAR, visibilityToolbar);

            //----------------SKETCH_OPTIONS_TOOLBAR-----
            Profile sketchOptionsToolbar = new Profile();
            // The sheet-metal sketch options toolbar is visible at the top with a band break.
            // Index 9 and width 300 differ from the part browser's 8 and 302.
            sketchOptionsToolbar.setValue(TOOLBAR_VISIBLE_KEY, true);
            sketchOptionsToolbar.setValue(TOOLBAR_DOCK_KEY, com.renvonix.utils.NativeMethods.ARWDOCK_TOP);
            sketchOptionsToolbar.setValue(TOOLBAR_BANDBREAK_KEY, true);
            sketchOptionsToolbar.setValue(TOOLBAR_BANDINDEX_KEY, 9);
            sketchOptionsToolbar.setValue(TOOLBAR_WIDTH_KEY, 300);
            // The same 14 entries and four nulls as the part sketch options toolbar.
            sketchOptionsToolbar.setValue(TOOLBAR_BUTTONS_KEY, new object[] { Commands.SKETCH_ANALYZE, 
                                                                              Commands.SKETCH_CONVERT_PRIMITIVE_REGULAR,
                                                                              Commands.SKETCH_CONVERT_PRIMITIVE_CONSTRUCTION,
                                                                              null ,  
                                                                              Commands.PASTE_STAMPER,
                                                                              null,
                                                                              Commands.CMD_TOGGLE_DOF_COLOR,
                                                                              Commands.CMD_TOGGLE_DOF_CALLOUTS,
                                                                              null,
                                                                              Commands.TOGGLE_REAL_TIME_DIMENSION,
                                                                              null,
                                                                              Commands.TOGGLE_GRID,
                                                                              Commands.SNAP_GRID,
                                                                              Commands.GRID_OPTIONS});
            // Offered under Design Sheet Metal Browser\TOOLBARS\ followed by
            // SKETCH_OPTIONS_TOOLBAR.
            setValue(SHEET_METAL_PREFIX + TOOLBARS_KEY + "\\" + Commands.SKETCH_OPTIONS_TOOLBAR, sketchOptionsToolbar);

            //-------- PDF_PUBLISHING_TOOLBAR
            Profile pdfPublishingToolbar = new Profile();
            // The PDF publishing toolbar starts hidden at index 20 and width 200, with the part
            // browser's four publish commands.
            pdfPublishingToolbar.setValue(TOOLBAR_VISIBLE_KEY, false);
            pdfPublishingToolbar.setValue(TOOLBAR_DOCK_KEY, com.renvonix.utils.NativeMethods.ARWDOCK_TOP);
            pdfPublishingToolbar.setValue(TOOLBAR_BANDBREAK_KEY, false);
            pdfPublishingToolbar.setValue(TOOLBAR_BANDINDEX_KEY, 20);
            pdfPublishingToolbar.setValue(TOOLBAR_WIDTH_KEY, 200);
            pdfPublishingToolbar.setValue(TOOLBAR_BUTTONS_KEY, new object[] { 
                                                                     Commands.CMD_PUBLISH_TO_PDF_FILE,
                                                                     Commands.CMD_CONTINUE_PUBLISHING,
                                                                     Commands.CMD_PUBLISH_TO_HTML,
                                                                     Commands.CMD_PUBLISH_TO_NORVIREX  });
            // Offered under Design Sheet Metal Browser\TOOLBARS\ followed by
            // PDF_PUBLISHING_TOOLBAR.
            setValue(SHEET_METAL_PREFIX + TOOLBARS_KEY + "\\" + Commands.PDF_PUBLISHING_TOOLBAR, pdfPublishingToolbar);
    

            //========== MESH TOOLBAR================
            Profile meshToolbar = new Profile();
            // The mesh toolbar starts hidden at index 40 and width 200, with the same seven
            // entries as the part browser.
            meshToolbar.setValue(TOOLBAR_VISIBLE_KEY, false);
            meshToolbar.setValue(TOOLBAR_DOCK_KEY, com.renvonix.utils.NativeMethods.ARWDOCK_TOP);
            meshToolbar.setValue(TOOLBAR_BANDBREAK_KEY, false);
            meshToolbar.setValue(TOOLBAR_BANDINDEX_KEY, 40);
            meshToolbar.setValue(TOOLBAR_WIDTH_KEY, 200);

            meshToolbar.setValue(TOOLBAR_BUTTONS_KEY, new object[] {   Commands.IMPORT_MESH,  
                                                                       null,
                                                                       Commands.LOCATE_MESH,
                                                                       null,
                                                                       Commands.CMD_MESH_TO_SOLID,
                                                                       null,
                                                                       Commands.CMD_MESH_BOOLEAN
                                                                    });
            // Offered under Design Sheet Metal Browser\TOOLBARS\ followed by MESH_TOOLBAR. This is
            // the last write of the sheet-metal builder.
            setValue(SHEET_METAL_PREFIX + TOOLBARS_KEY + "\\" + Commands.MESH_TOOLBAR, meshToolbar);

        }

        /// <summary>
        /// Design boolean defaults. The list names eight toolbars and includes ASSEMBLY_TOOLBAR,
        /// which here holds the boolean commit and discard commands. There are no PDF, sketch,
        /// modeling or mesh entries, and band indices run 0, 1, 3, 4, 5, 6, 7, 10.
        /// </summary>
        private void setLegacyToolbarsBoolean()
        {
            //----- set Registration Settings -----
            setValue(DESIGNBOOLEAN_PREFIX + TOOLBARS_KEY + "\\toolbars", new string[] {
                                                Commands.STANDARD_TOOLBAR,
                                                Commands.VIEW_TOOLBAR,
                                                Commands.REDLINE_TOOLBAR,
                                                Commands.INSPECTION_TOOLBAR,
                                                Commands.ASSEMBLY_TOOLBAR,
                                                Commands.FILTERS_TOOLBAR,
                                                Commands.ORIENT_TOOLBAR,
                                                Commands.VISIBILITY_TOOLBAR});

            //----- Standard Toolbar -----
            Profile fileToolbar = new Profile();
            // The boolean standard toolbar is visible at the top with no band break. Width 260 is
            // narrower than the other browsers' 345 to 365, matching its shorter list.
            fileToolbar.setValue(TOOLBAR_VISIBLE_KEY, true);
            fileToolbar.setValue(TOOLBAR_DOCK_KEY, com.renvonix.utils.NativeMethods.ARWDOCK_TOP);
            fileToolbar.setValue(TOOLBAR_BANDBREAK_KEY, false);
            fileToolbar.setValue(TOOLBAR_BANDINDEX_KEY, 0);
            fileToolbar.setValue(TOOLBAR_WIDTH_KEY, 260);

            // Twelve entries with four nulls. The new-document group, open, print, the four edit
            // commands and undo/redo. There is no save, import or export here.
            fileToolbar.setValue(TOOLBAR_BUTTONS_KEY, new object[] { new NameValuePair(Commands.FILE_NEW_PART,
                                                                        new object[] { Commands.FILE_NEW_PART,
                                                                                       Commands.FILE_NEW_SHEET_METAL_PART,
                                                                                       Commands.FILE_NEW_ASSEMBLY,
                                                                                       Commands.FILE_NEW_DRAWING,
                                                                                       Commands.FILE_NEW_BOM}),
                                                              Commands.OPEN_DESIGN, 
                                                              null,
                                                              Commands.PRINT_DESIGN,
                                                              null,
                                                              Commands.CUT,
                                                              Commands.COPY,
                                                              Commands.PASTE,
                                                              Commands.DELETE,
                                                              null,
                                                              Commands.UNDO,
                                                              Commands.REDO
                                                              });
            // Offered under Design Boolean Browser\TOOLBARS\ followed by STANDARD_TOOLBAR.
            setValue(DESIGNBOOLEAN_PREFIX + TOOLBARS_KEY + "\\" + Commands.STANDARD_TOOLBAR, fileToolbar);

            //----- View Toolbar ---------------
            Profile viewToolbar = new Profile();
            // The boolean view toolbar uses the part view buttons at width 320, the same width as
            // the assembly view toolbar.
            viewToolbar.setValue(TOOLBAR_VISIBLE_KEY, true);
            viewToolbar.setValue(TOOLBAR_DOCK_KEY, com.renvonix.utils.NativeMethods.ARWDOCK_TOP);
            viewToolbar.setValue(TOOLBAR_BANDBREAK_KEY, false);
            viewToolbar.setValue(TOOLBAR_BANDINDEX_KEY, 1);
            viewToolbar.setValue(TOOLBAR_WIDTH_KEY, 320);
            viewToolbar.setValue(TOOLBAR_BUTTONS_KEY, new object[] {Commands.SET_SELECT_MODE,
                                                                    Commands.PAN_MODE,
                                                                    Commands.SET_ROTATE_MODE,
                                                                    null,
                                                                    Commands.ZOOM_MODE,
                                                                    Commands.ZOOM_RECTANGLE,
                                                                    Commands.ZOOM_FIT,
                                                                    null,
                                                                    Commands.PREVIOUS_VIEW,
                                                                    Commands.NEXT_VIEW,
                                                                    null,
                                                                    Commands.SET_ORTHOGRAPHIC,
                                                                    Commands.SET_PERSPECTIVE,
                                                                    null,
                                                                    Commands.CMD_FAST_DISPLAY_MODE });
            // Offered under Design Boolean Browser\TOOLBARS\ followed by VIEW_TOOLBAR.
            setValue(DESIGNBOOLEAN_PREFIX + TOOLBARS_KEY + "\\" + Commands.VIEW_TOOLBAR, viewToolbar);

            //----- Markup Toolbar
            Profile redlineToolbar = new Profile();
            // The redline toolbar starts hidden at index 3 and width 200 with the usual six
            // commands.
            redlineToolbar.setValue(TOOLBAR_VISIBLE_KEY, false);
            redlineToolbar.setValue(TOOLBAR_DOCK_KEY, com.renvonix.utils.NativeMethods.ARWDOCK_TOP);
            redlineToolbar.setValue(TOOLBAR_BANDBREAK_KEY, false);
            redlineToolbar.setValue(TOOLBAR_BANDINDEX_KEY, 3);
            redlineToolbar.setValue(TOOLBAR_WIDTH_KEY, 200);
            redlineToolbar.setValue(TOOLBAR_BUTTONS_KEY, new object[] {Commands.REDLINE_FREEHAND,
                                                                       Commands.REDLINE_CIRCLE,
                                                                       Commands.REDLINE_RECTANGLE,
                                                                       Commands.REDLINE_NOTE,
                                                                       Commands.REDLINE_COLOR,
                                                                       Commands.REDLINE_WIDTH });
            // Offered under Design Boolean Browser\TOOLBARS\ followed by REDLINE_TOOLBAR.
            setValue(DESIGNBOOLEAN_PREFIX + TOOLBARS_KEY + "\\" + Commands.REDLINE_TOOLBAR, redlineToolbar);

            //------- Inspection Toolbar ------------
            Profile inspectionToolbar = new Profile();
            // The boolean inspection toolbar is visible at the top with no band break, at index 4.
            // Its width of 1350 is the largest inspection width in the class.
            inspectionToolbar.setValue(TOOLBAR_VISIBLE_KEY, true);
            inspectionToolbar.setValue(TOOLBAR_DOCK_KEY, com.renvonix.utils.NativeMethods.ARWDOCK_TOP);
            inspectionToolbar.setValue(TOOLBAR_BANDBREAK_KEY, false);
            inspectionToolbar.setValue(TOOLBAR_BANDINDEX_KEY, 4);
            inspectionToolbar.setValue(TOOLBAR_WIDTH_KEY, 1350);
            // Six entries with one null. Plane, axis and point come first, then the measurement
            // tool and view interferences. There is no section view, configuration or physical
            // properties entry.
            inspectionToolbar.setValue(TOOLBAR_BUTTONS_KEY, new object[] {Commands.PLANE_GENERAL,
                                                                          Commands.AXIS,
                                                                          Commands.INSERT_POINT,
                                                                          null,
                                                                          Commands.CMD_MEASUREMENTTOOL, 
                                                                          Commands.VIEW_INTERFERENCES});
            // Offered under Design Boolean Browser\TOOLBARS\ followed by INSPECTION_TOOLBAR.
            setValue(DESIGNBOOLEAN_PREFIX + TOOLBARS_KEY + "\\" + Commands.INSPECTION_TOOLBAR, inspectionToolbar);

            ////----- Set Mate Toolbar -----
            Profile assemblyToolbar = new Profile();
            // The toolbar stored under the ASSEMBLY_TOOLBAR name in this browser is visible,
            // docked left with a band break, at index 5 and width 270.
            assemblyToolbar.setValue(TOOLBAR_VISIBLE_KEY, true);
            assemblyToolbar.setValue(TOOLBAR_DOCK_KEY, com.renvonix.utils.NativeMethods.ARWDOCK_LEFT);
            assemblyToolbar.setValue(TOOLBAR_BANDBREAK_KEY, true);
            assemblyToolbar.setValue(TOOLBAR_BANDINDEX_KEY, 5);
            assemblyToolbar.setValue(TOOLBAR_WIDTH_KEY, 270);
            // Commit and discard of the boolean operation open the list. Next are insert design, a
            // linear/circular pattern group, insert another instance, mate designs and quick
            // constraint as separate entries, placement and minimum move, then replace, equation
            // and select color, and regenerate last. The nulls number five.
            assemblyToolbar.setValue(TOOLBAR_BUTTONS_KEY, new object[] { Commands.CMD_BOOLEAN_OPERATION_COMMIT,
                                                                         Commands.CMD_BOOLEAN_OPERATION_DISCARD,
                                                                        null,
                                                                        Commands.INSERT_DESIGN,
                                                                        new NameValuePair(Commands.LINEAR_PATTERN, new object[] { 
                                                                                                                 Commands.LINEAR_PATTERN,
                                                                                                                 Commands.CIRCULAR_PATTERN } ),
                                                                        Commands.INSERT_ANOTHER_INSTANCE,
                                                                        null,
                                                                        Commands.MATE_DESIGNS,
                                                                        Commands.QUICK_CONSTRAINT,
                                                                        null,
                                                                        Commands.CMD_COMPONENT_PLACEMENT,
                                                                        Commands.MINIMUM_MOVE_MODE,
                                                                        null,
                                                                        Commands.CMD_REPLACE_ASSM_COMPNT,
                                                                        Commands.EQUATION,
                                                                        Commands.SELECT_COLOR,
                                                                        null,
                                                                        Commands.REGENERATE_ASSEMBLY } );  
            // Offered under Design Boolean Browser\TOOLBARS\ followed by ASSEMBLY_TOOLBAR. The
            // prefix keeps it apart from the assembly browser's toolbar of the same name.
            setValue(DESIGNBOOLEAN_PREFIX + TOOLBARS_KEY + "\\" + Commands.ASSEMBLY_TOOLBAR, assemblyToolbar);


            //----------------FILTERS_TOOLBAR-----
            Profile filterToolbar = new Profile();
            // The filters toolbar starts hidden at the top with a band break. Index 6 follows the
            // left-docked toolbar at 5.
            filterToolbar.setValue(TOOLBAR_VISIBLE_KEY, false);
            filterToolbar.setValue(TOOLBAR_DOCK_KEY, com.renvonix.utils.NativeMethods.ARWDOCK_TOP);
            filterToolbar.setValue(TOOLBAR_BANDBREAK_KEY, true);
            filterToolbar.setValue(TOOLBAR_BANDINDEX_KEY, 6);
            filterToolbar.setValue(TOOLBAR_WIDTH_KEY, 200);
            // The first group has six entries: assembly and part filters, then the default
            // topology entry that names the group (third), face, edge and solid-none. The surface
            // group matches the part browser's seven. Axis, plane, point and redline follow with
            // no nulls.
            filterToolbar.setValue(TOOLBAR_BUTTONS_KEY, new object[] { 
                new NameValuePair(Commands.CMD_FILTER_DEFAULT_TOPOLOGY, new object[] { Commands.CMD_FILTER_ASSEMBLY,
                                                                                      Commands.CMD_FILTER_PART,
                                                                                      Commands.CMD_FILTER_DEFAULT_TOPOLOGY,
                                                                                      Commands.CMD_FILTER_FACE,
                                                                                      Commands.CMD_FILTER_EDGE,
                                                                                      Commands.CMD_FILTER_SOLID_NONE}),
                new NameValuePair(Commands.CMD_FILTER_DEFAULT_SURFACE_TOPOLOGY, new object[] { Commands.CMD_FILTER_SURFACE,
                                                                                              Commands.CMD_FILTER_SURFACE_TOPOLOGY,
                                                                                              Commands.CMD_FILTER_DEFAULT_SURFACE_TOPOLOGY,
                                                                                              Commands.CMD_FILTER_SURFACE_FACE,
                                                                                              Commands.CMD_FILTER_SURFACE_EDGE,
                                                                                              Commands.CMD_FILTER_SURFACE_VERTEX,
                                                                                              Commands.CMD_FILTER_SURFACE_NONE}),
                Commands.CMD_FILTER_AXIS,
                Commands.CMD_FILTER_PLANE,
                Commands.CMD_FILTER_POINT,
                Commands.CMD_FILTER_REDLINE
                });
            // Offered under Design Boolean Browser\TOOLBARS\ followed by FILTERS_TOOLBAR.
            setValue(DESIGNBOOLEAN_PREFIX + TOOLBARS_KEY + "\\" + Commands.FILTERS_TOOLBAR, filterToolbar);

            //----------------ORIENT_TOOLBAR-----
            Profile orientToolbar = new Profile();
            // Unlike the part and sheet-metal orient toolbars (no band break, width 1610), this
            // one has a band break and width 200, at index 7. The assembly builder uses the same
            // settings.
            orientToolbar.setValue(TOOLBAR_VISIBLE_KEY, true);
            orientToolbar.setValue(TOOLBAR_DOCK_KEY, com.renvonix.utils.NativeMethods.ARWDOCK_TOP);
            orientToolbar.setValue(TOOLBAR_BANDBREAK_KEY, true);
            orientToolbar.setValue(TOOLBAR_BANDINDEX_KEY, 7);
            orientToolbar.setValue(TOOLBAR_WIDTH_KEY, 200);
            // The same 17-entry orient list as the part browser.
            orientToolbar.setValue(TOOLBAR_BUTTONS_KEY, new object[] { Commands.CMD_ORIENT_FRONT,
                                                                       Commands.CMD_ORIENT_BACK,
                                                                       Commands.CMD_ORIENT_LEFT,
                                                                       Commands.CMD_ORIENT_RIGHT,
                                                                       Commands.CMD_ORIENT_TOP,
                                                                       Commands.CMD_ORIENT_BOTTOM,
                                                                       new NameValuePair(Commands.CMD_ORIENT_ISO_FRONT_NW, new object[] {
                                                                                            Commands.CMD_ORIENT_ISO_FRONT_NW,
                                                                                            Commands.CMD_ORIENT_ISO_FRONT_NE,
                                                                                            Commands.CMD_ORIENT_ISO_FRONT_SW,
                                                                                            Commands.CMD_ORIENT_ISO_FRONT_SE,
                                                                                            Commands.CMD_ORIENT_ISO_BACK_NW,
                                                                                            Commands.CMD_ORIENT_ISO_BACK_NE,
                                                                                            Commands.CMD_ORIENT_ISO_BACK_SW,
                                                                                            Commands.CMD_ORIENT_ISO_BACK_SE}), null,
                                                                       Commands.CMD_ROLL_COUNTER_CLOCKWISE,
                                                                       Commands.CMD_ROLL_CLOCKWISE, null,
                                                                       Commands.RENVONIX_SNAP_TO_WORKING,
                                                                       Commands.RENVONIX_SNAP_TO_ISO_WORKING,
                                                                       Commands.CMD_DESIGN_LOOK_AT_VIEW,
                                                                       null,
                                                                       Commands.CUSTOM_ORIENTATIONS,  
                                                                       Commands.ROTATION_POINTS });
            // Offered under Design Boolean Browser\TOOLBARS\ followed by ORIENT_TOOLBAR.
            setValue(DESIGNBOOLEAN_PREFIX + TOOLBARS_KEY + "\\" + Commands.ORIENT_TOOLBAR, orientToolbar);
            
            //----------------VISIBILITY_TOOLBAR-----
            Profile visibilityToolbar = new Profile();
            // The visibility toolbar starts hidden, top with a band break, at index 10 and width
            // 200.
            visibilityToolbar.setValue(TOOLBAR_VISIBLE_KEY, false);
            visibilityToolbar.setValue(TOOLBAR_DOCK_KEY, com.renvonix.utils.NativeMethods.ARWDOCK_TOP);
            visibilityToolbar.setValue(TOOLBAR_BANDBREAK_KEY, true);
            visibilityToolbar.setValue(TOOLBAR_BANDINDEX_KEY, 10);
            visibilityToolbar.setValue(TOOLBAR_WIDTH_KEY, 200);
            // Fifteen entries with three nulls: the part list cut off after the redlines toggle.
            // The sketch, sketch-dimension and constraint toggles are not included.
            visibilityToolbar.setValue(TOOLBAR_BUTTONS_KEY, new object[] { 
                                                             Commands.TOGGLE_DESIGN_EXPLORER,
                                                             null,
                                                             new NameValuePair(Commands.SET_SHADED,
                                                                        new object[] { Commands.SET_WIREFRAME,
                                                                                       Commands.SET_SHADED,
                                                                                       Commands.SET_SHADED_WITH_BORDERS,
                                                                                       Commands.SET_SHADED_WITH_EDGES}),
                                                             Commands.SET_SILHOUETTE_EDGES, null,
                                                             Commands.TOGGLE_ALLREFS,
                                                             Commands.TOGGLE_COORDINATE_SYSTEM,
                                                             Commands.TOGGLE_ORIENTATION_GLYPH,
                                                             Commands.TOGGLE_PLANES,
                                                             Commands.TOGGLE_AXES,
                                                             Commands.TOGGLE_POINTS,
                                                             Commands.TOGGLE_SURFACES,
                                                             null,
                                                             Commands.TOGGLE_ANNOTATIONS,
                                                             Commands.TOGGLE_REDLINES});
            // Offered under Design Boolean Browser\TOOLBARS\ followed by VISIBILITY_TOOLBAR. This
            // is the last write of the boolean builder.
            setValue(DESIGNBOOLEAN_PREFIX + TOOLBARS_KEY + "\\" + Commands.VISIBILITY_TOOLBAR, visibilityToolbar);
        }

        /// <summary>
        /// Assembly defaults. The name list has ten entries, including PDF publishing and mesh.
        /// Band indices used are 0, 1, 3, 4, 5, 6, 7, 10, 20 and 40.
        /// </summary>
        private void setLegacyToolbarsAssembly()
        {
            //----- set Registration Settings -----
            setValue(ASSEMBLY_PREFIX + TOOLBARS_KEY + "\\toolbars", new string[] {
                                                Commands.STANDARD_TOOLBAR,
                                                Commands.VIEW_TOOLBAR,
                                                Commands.PDF_PUBLISHING_TOOLBAR,
                                                Commands.REDLINE_TOOLBAR,
                                                Commands.INSPECTION_TOOLBAR,
                                                Commands.ASSEMBLY_TOOLBAR,
                                                Commands.FILTERS_TOOLBAR,
                                                Commands.ORIENT_TOOLBAR,
                                                Commands.VISIBILITY_TOOLBAR,
                                                Commands.MESH_TOOLBAR});

            //----- Standard Toolbar -----
            Profile fileToolbar = new Profile();
            // The assembly standard toolbar is visible at the top with no band break, at index 0
            // and width 350.
            fileToolbar.setValue(TOOLBAR_VISIBLE_KEY, true);
            fileToolbar.setValue(TOOLBAR_DOCK_KEY, com.renvonix.utils.NativeMethods.ARWDOCK_TOP);
            fileToolbar.setValue(TOOLBAR_BANDBREAK_KEY, false);
            fileToolbar.setValue(TOOLBAR_BANDINDEX_KEY, 0);
            fileToolbar.setValue(TOOLBAR_WIDTH_KEY, 350);

            // Sixteen entries and four nulls, laid out like the part standard toolbar but with
            // ASSEMBLY_IMPORT_FILE where the part list has IMPORT_FILE. The exploded-view builder
            // uses this same list.
            fileToolbar.setValue(TOOLBAR_BUTTONS_KEY, new object[] { new NameValuePair(Commands.FILE_NEW_PART,
                                                                        new object[] { Commands.FILE_NEW_PART,
                                                                                       Commands.FILE_NEW_SHEET_METAL_PART,
                                                                                       Commands.FILE_NEW_ASSEMBLY,
                                                                                       Commands.FILE_NEW_DRAWING,
                                                                                       Commands.FILE_NEW_BOM}),
                                                              Commands.OPEN_DESIGN, 
                                                              Commands.SAVE_DESIGN,
                                                              null,
                                                              Commands.ASSEMBLY_IMPORT_FILE,
                                                              Commands.EXPORT_FILE,
                                                              null,
                                                              Commands.PRINT_DESIGN,
                                                              null,
                                                              Commands.CUT,
                                                              Commands.COPY,
                                                              Commands.PASTE,
                                                              Commands.DELETE,
                                                              null,
                                                              Commands.UNDO,
                                                              Commands.REDO
                                                              });
            // Offered under Design Assembly Browser\TOOLBARS\ followed by STANDARD_TOOLBAR.
            setValue(ASSEMBLY_PREFIX + TOOLBARS_KEY + "\\" + Commands.STANDARD_TOOLBAR, fileToolbar);

            //----- View Toolbar ---------------
            Profile viewToolbar = new Profile();
            // The assembly view toolbar uses the part view buttons at width 320, at index 1.
            viewToolbar.setValue(TOOLBAR_VISIBLE_KEY, true);
            viewToolbar.setValue(TOOLBAR_DOCK_KEY, com.renvonix.utils.NativeMethods.ARWDOCK_TOP);
            viewToolbar.setValue(TOOLBAR_BANDBREAK_KEY, false);
            viewToolbar.setValue(TOOLBAR_BANDINDEX_KEY, 1);
            viewToolbar.setValue(TOOLBAR_WIDTH_KEY, 320);
            viewToolbar.setValue(TOOLBAR_BUTTONS_KEY, new object[] {Commands.SET_SELECT_MODE,
                                                                    Commands.PAN_MODE,
                                                                    Commands.SET_ROTATE_MODE,
                                                                    null,
                                                                    Commands.ZOOM_MODE,
                                                                    Commands.ZOOM_RECTANGLE,
                                                                    Commands.ZOOM_FIT,
                                                                    null,
                                                                    Commands.PREVIOUS_VIEW,
                                                                    Commands.NEXT_VIEW,
                                                                    null,
                                                                    Commands.SET_ORTHOGRAPHIC,
                                                                    Commands.SET_PERSPECTIVE,
                                                                    null,
                                                                    Commands.CMD_FAST_DISPLAY_MODE });
            // Offered under Design Assembly Browser\TOOLBARS\ followed by VIEW_TOOLBAR.
            setValue(ASSEMBLY_PREFIX + TOOLBARS_KEY + "\\" + Commands.VIEW_TOOLBAR, viewToolbar);

            //----- Markup Toolbar ---------------
            Profile redlineToolbar = new Profile();
            // The redline toolbar starts hidden at index 3 and width 200 with the usual six
            // commands.
            redlineToolbar.setValue(TOOLBAR_VISIBLE_KEY, false);
            redlineToolbar.setValue(TOOLBAR_DOCK_KEY, com.renvonix.utils.NativeMethods.ARWDOCK_TOP);
            redlineToolbar.setValue(TOOLBAR_BANDBREAK_KEY, false);
            redlineToolbar.setValue(TOOLBAR_BANDINDEX_KEY, 3);
            redlineToolbar.setValue(TOOLBAR_WIDTH_KEY, 200);
            redlineToolbar.setValue(TOOLBAR_BUTTONS_KEY, new object[] {Commands.REDLINE_FREEHAND,
                                                                       Commands.REDLINE_CIRCLE,
                                                                       Commands.REDLINE_RECTANGLE,
                                                                       Commands.REDLINE_NOTE,
                                                                       Commands.REDLINE_COLOR,
                                                                       Commands.REDLINE_WIDTH });
            // Offered under Design Assembly Browser\TOOLBARS\ followed by REDLINE_TOOLBAR.
            setValue(ASSEMBLY_PREFIX + TOOLBARS_KEY + "\\" + Commands.REDLINE_TOOLBAR, redlineToolbar);

            //------- Inspection Toolbar ------------
            Profile inspectionToolbar = new Profile();
            // The assembly inspection toolbar is visible at the top with no band break, at index 4
            // and width 1240.
            inspectionToolbar.setValue(TOOLBAR_VISIBLE_KEY, true);
            inspectionToolbar.setValue(TOOLBAR_DOCK_KEY, com.renvonix.utils.NativeMethods.ARWDOCK_TOP);
            inspectionToolbar.setValue(TOOLBAR_BANDBREAK_KEY, false);
            inspectionToolbar.setValue(TOOLBAR_BANDINDEX_KEY, 4);
            inspectionToolbar.setValue(TOOLBAR_WIDTH_KEY, 1240);
            // Nine entries with one null. Plane, axis and point, the assembly configuration
            // command and section view come first; then the measurement tool, physical properties
            // and view interferences.
            inspectionToolbar.setValue(TOOLBAR_BUTTONS_KEY, new object[] {Commands.PLANE_GENERAL,
                                                                          Commands.AXIS,
                                                                          Commands.INSERT_POINT,
                                                                          Commands.ASSEMBLY_CONFIGURATION_COMMAND,
                                                                          Commands.CMD_DESIGN_SECTION_VIEW,
                                                                          null,
                                                                          Commands.CMD_MEASUREMENTTOOL, 
                                                                          Commands.CMD_PHYSICAL_PROPERTIES,
                                                                          Commands.VIEW_INTERFERENCES});
            // Offered under Design Assembly Browser\TOOLBARS\ followed by INSPECTION_TOOLBAR.
            setValue(ASSEMBLY_PREFIX + TOOLBARS_KEY + "\\" + Commands.INSPECTION_TOOLBAR, inspectionToolbar);

            //----- Set Mate Toolbar -----
            Profile assemblyToolbar = new Profile();
            // The assembly toolbar is visible, docked left with a band break, at index 5. Width
            // 360 is wider than the boolean (270) and exploded-view (300) versions.
            assemblyToolbar.setValue(TOOLBAR_VISIBLE_KEY, true);
            assemblyToolbar.setValue(TOOLBAR_DOCK_KEY, com.renvonix.utils.NativeMethods.ARWDOCK_LEFT);
            assemblyToolbar.setValue(TOOLBAR_BANDBREAK_KEY, true);
            assemblyToolbar.setValue(TOOLBAR_BANDINDEX_KEY, 5);
            assemblyToolbar.setValue(TOOLBAR_WIDTH_KEY, 360);
            // Twenty-seven entries with eight nulls. Insert design, the three insert-new commands,
            // a pattern group, another instance and edit parts come first. The group named
            // QUICK_CONSTRAINT is listed first of itself and mate designs. Then placement and
            // minimum move; replace, equation and the assembly color command; regenerate; four
            // explode commands; and toggle trails last.
            assemblyToolbar.setValue(TOOLBAR_BUTTONS_KEY, new object[] { Commands.INSERT_DESIGN,
                                                                        null,
                                                                        Commands.INSERT_NEW_PART,
                                                                        Commands.INSERT_NEW_SHEET_METAL_PART,
                                                                        Commands.INSERT_NEW_ASSEMBLY,
                                                                        null,
                                                                        new NameValuePair(Commands.LINEAR_PATTERN, new object[] { 
                                                                                                                 Commands.LINEAR_PATTERN,
                                                                                                                 Commands.CIRCULAR_PATTERN } ),
                                                                        Commands.INSERT_ANOTHER_INSTANCE,
                                                                        Commands.EDIT_PARTS_SUBASSEM,
                                                                        null,
                                                                        new NameValuePair(Commands.QUICK_CONSTRAINT, new object[] { 
                                                                                                                   Commands.QUICK_CONSTRAINT,
                                                                                                                   Commands.MATE_DESIGNS } ),
                                                                        null,
                                                                        Commands.CMD_COMPONENT_PLACEMENT,
                                                                        Commands.MINIMUM_MOVE_MODE,
                                                                        null,
                                                                        Commands.CMD_REPLACE_ASSM_COMPNT,
                                                                        Commands.EQUATION,
                                                                        Commands.SELECT_COLOR_ASSM,
                                                                        null,
                                                                        Commands.REGENERATE_ASSEMBLY,
                                                                        null,
                                                                        Commands.MANUAL_EXPLODE,
                                                                        Commands.EXPLODE_ASSEMBLY,
                                                                        Commands.EXPAND_EXPLOSION,
                                                                        Commands.CONTRACT_EXPLOSION,
                                                                        null,
                                                                        Commands.TOGGLE_TRAILS } );
            // Offered under Design Assembly Browser\TOOLBARS\ followed by ASSEMBLY_TOOLBAR.
            setValue(ASSEMBLY_PREFIX + TOOLBARS_KEY + "\\" + Commands.ASSEMBLY_TOOLBAR, assemblyToolbar);
            //----------------FILTERS_TOOLBAR-----
            Profile filterToolbar = new Profile();
            // The filters toolbar starts hidden at the top with a band break, at index 6 and width
            // 200.
            filterToolbar.setValue(TOOLBAR_VISIBLE_KEY, false);
            filterToolbar.setValue(TOOLBAR_DOCK_KEY, com.renvonix.utils.NativeMethods.ARWDOCK_TOP);
            filterToolbar.setValue(TOOLBAR_BANDBREAK_KEY, true);
            filterToolbar.setValue(TOOLBAR_BANDINDEX_KEY, 6);
            filterToolbar.setValue(TOOLBAR_WIDTH_KEY, 200);
            // The same two groups as the boolean filters toolbar. The singles also include the
            // annotation filter before axis, plane, point and redline.
            filterToolbar.setValue(TOOLBAR_BUTTONS_KEY, new object[] { 
                new NameValuePair(Commands.CMD_FILTER_DEFAULT_TOPOLOGY, new object[] { Commands.CMD_FILTER_ASSEMBLY,
                                                                                      Commands.CMD_FILTER_PART,
                                                                                      Commands.CMD_FILTER_DEFAULT_TOPOLOGY,
                                                                                      Commands.CMD_FILTER_FACE,
                                                                                      Commands.CMD_FILTER_EDGE,
                                                                                      Commands.CMD_FILTER_SOLID_NONE}),
                new NameValuePair(Commands.CMD_FILTER_DEFAULT_SURFACE_TOPOLOGY, new object[] { Commands.CMD_FILTER_SURFACE,
                                                                                              Commands.CMD_FILTER_SURFACE_TOPOLOGY,
                                                                                              Commands.CMD_FILTER_DEFAULT_SURFACE_TOPOLOGY,
                                                                                              Commands.CMD_FILTER_SURFACE_FACE,
                                                                                              Commands.CMD_FILTER_SURFACE_EDGE,
                                                                                              Commands.CMD_FILTER_SURFACE_VERTEX,
                                                                                              Commands.CMD_FILTER_SURFACE_NONE}),
                Commands.CMD_FILTER_ANNOTATION,
                Commands.CMD_FILTER_AXIS,
                Commands.CMD_FILTER_PLANE,
                Commands.CMD_FILTER_POINT,
                Commands.CMD_FILTER_REDLINE
                });
            // Offered under Design Assembly Browser\TOOLBARS\ followed by FILTERS_TOOLBAR.
            setValue(ASSEMBLY_PREFIX + TOOLBARS_KEY + "\\" + Commands.FILTERS_TOOLBAR, filterToolbar);
            
            //----------------ORIENT_TOOLBAR-----
            Profile orientToolbar = new Profile();
            // The assembly orient toolbar has the boolean settings (band break, index 7, width
            // 200) and the full 17-entry orient list.
            orientToolbar.setValue(TOOLBAR_VISIBLE_KEY, true);
            orientToolbar.setValue(TOOLBAR_DOCK_KEY, com.renvonix.utils.NativeMethods.ARWDOCK_TOP);
            orientToolbar.setValue(TOOLBAR_BANDBREAK_KEY, true);
            orientToolbar.setValue(TOOLBAR_BANDINDEX_KEY, 7);
            orientToolbar.setValue(TOOLBAR_WIDTH_KEY, 200);
            orientToolbar.setValue(TOOLBAR_BUTTONS_KEY, new object[] { Commands.CMD_ORIENT_FRONT,
                                                                       Commands.CMD_ORIENT_BACK,
                                                                       Commands.CMD_ORIENT_LEFT,
                                                                       Commands.CMD_ORIENT_RIGHT,
                                                                       Commands.CMD_ORIENT_TOP,
                                                                       Commands.CMD_ORIENT_BOTTOM,
                                                                       new NameValuePair(Commands.CMD_ORIENT_ISO_FRONT_NW, new object[] {
                                                                                            Commands.CMD_ORIENT_ISO_FRONT_NW,
                                                                                            Commands.CMD_ORIENT_ISO_FRONT_NE,
                                                                                            Commands.CMD_ORIENT_ISO_FRONT_SW,
                                                                                            Commands.CMD_ORIENT_ISO_FRONT_SE,
                                                                                            Commands.CMD_ORIENT_ISO_BACK_NW,
                                                                                            Commands.CMD_ORIENT_ISO_BACK_NE,
                                                                                            Commands.CMD_ORIENT_ISO_BACK_SW,
                                                                                            Commands.CMD_ORIENT_ISO_BACK_SE
                                                                                       }), null,
                                                                       Commands.CMD_ROLL_COUNTER_CLOCKWISE,
                                                                       Commands.CMD_ROLL_CLOCKWISE, null,
                                                                       Commands.RENVONIX_SNAP_TO_WORKING,
                                                                       Commands.RENVONIX_SNAP_TO_ISO_WORKING,
                                                                       Commands.CMD_DESIGN_LOOK_AT_VIEW,
                                                                       null,
                                                                       Commands.CUSTOM_ORIENTATIONS,  
                                                                       Commands.ROTATION_POINTS });
            // Offered under Design Assembly Browser\TOOLBARS\ followed by ORIENT_TOOLBAR.
            setValue(ASSEMBLY_PREFIX + TOOLBARS_KEY + "\\" + Commands.ORIENT_TOOLBAR, orientToolbar);
            
            //----------------VISIBILITY_TOOLBAR-----
            Profile visibilityToolbar = new Profile();
            // The visibility toolbar starts hidden, top with a band break, at index 10. It uses
            // the 15-entry list that ends with the redlines toggle.
            visibilityToolbar.setValue(TOOLBAR_VISIBLE_KEY, false);
            visibilityToolbar.setValue(TOOLBAR_DOCK_KEY, com.renvonix.utils.NativeMethods.ARWDOCK_TOP);
            visibilityToolbar.setValue(TOOLBAR_BANDBREAK_KEY, true);
            visibilityToolbar.setValue(TOOLBAR_BANDINDEX_KEY, 10);
            visibilityToolbar.setValue(TOOLBAR_WIDTH_KEY, 200);
            visibilityToolbar.setValue(TOOLBAR_BUTTONS_KEY, new object[] { 
                                                             Commands.TOGGLE_DESIGN_EXPLORER,
                                                             null,
                                                             new NameValuePair(Commands.SET_SHADED,
                                                                        new object[] { Commands.SET_WIREFRAME,
                                                                                       Commands.SET_SHADED,
                                                                                       Commands.SET_SHADED_WITH_BORDERS,
                                                                                       Commands.SET_SHADED_WITH_EDGES}),
                                                             Commands.SET_SILHOUETTE_EDGES, null,
                                                             Commands.TOGGLE_ALLREFS,
                                                             Commands.TOGGLE_COORDINATE_SYSTEM,
                                                             Commands.TOGGLE_ORIENTATION_GLYPH,
                                                             Commands.TOGGLE_PLANES,
                                                             Commands.TOGGLE_AXES,
                                                             Commands.TOGGLE_POINTS,
                                                             Commands.TOGGLE_SURFACES,
                                                             null,
                                                             Commands.TOGGLE_ANNOTATIONS,
                                                             Commands.TOGGLE_REDLINES});
            // Offered under Design Assembly Browser\TOOLBARS\ followed by VISIBILITY_TOOLBAR.
            setValue(ASSEMBLY_PREFIX + TOOLBARS_KEY + "\\" + Commands.VISIBILITY_TOOLBAR, visibilityToolbar);

            //-------- PDF_PUBLISHING_TOOLBAR
            Profile pdfPublishingToolbar = new Profile();
            // The PDF publishing toolbar starts hidden at index 20 and width 200, with four
            // publish commands.
            pdfPublishingToolbar.setValue(TOOLBAR_VISIBLE_KEY, false);
            pdfPublishingToolbar.setValue(TOOLBAR_DOCK_KEY, com.renvonix.utils.NativeMethods.ARWDOCK_TOP);
            pdfPublishingToolbar.setValue(TOOLBAR_BANDBREAK_KEY, false);
            pdfPublishingToolbar.setValue(TOOLBAR_BANDINDEX_KEY, 20);
            pdfPublishingToolbar.setValue(TOOLBAR_WIDTH_KEY, 200);
            pdfPublishingToolbar.setValue(TOOLBAR_BUTTONS_KEY, new object[] { 
                                                                     Commands.CMD_PUBLISH_TO_PDF_FILE,
                                                                     Commands.CMD_CONTINUE_PUBLISHING,
                                                                     Commands.CMD_PUBLISH_TO_HTML,
                                                                     Commands.CMD_PUBLISH_TO_NORVIREX  });
            // Offered under Design Assembly Browser\TOOLBARS\ followed by PDF_PUBLISHING_TOOLBAR.
            setValue(ASSEMBLY_PREFIX + TOOLBARS_KEY + "\\" + Commands.PDF_PUBLISHING_TOOLBAR, pdfPublishingToolbar);
    
            //========== MESH TOOLBAR================
            Profile meshToolbar = new Profile();
            // The mesh toolbar starts hidden at index 40 and width 200, matching the part and
            // sheet-metal mesh toolbars.
            meshToolbar.setValue(TOOLBAR_VISIBLE_KEY, false);
            meshToolbar.setValue(TOOLBAR_DOCK_KEY, com.renvonix.utils.NativeMethods.ARWDOCK_TOP);
            meshToolbar.setValue(TOOLBAR_BANDBREAK_KEY, false);
            meshToolbar.setValue(TOOLBAR_BANDINDEX_KEY, 40);
            meshToolbar.setValue(TOOLBAR_WIDTH_KEY, 200);

            meshToolbar.setValue(TOOLBAR_BUTTONS_KEY, new object[] {   Commands.IMPORT_MESH,  
                                                                       null,
                                                                       Commands.LOCATE_MESH,
                                                                       null,
                                                                       Commands.CMD_MESH_TO_SOLID,
                                                                       null,
                                                                       Commands.CMD_MESH_BOOLEAN
                                                                    });
            // Offered under Design Assembly Browser\TOOLBARS\ followed by MESH_TOOLBAR. This is
            // the last write of the assembly builder.
            setValue(ASSEMBLY_PREFIX + TOOLBARS_KEY + "\\" + Commands.MESH_TOOLBAR, meshToolbar);
        }


        /// <summary>
        /// Exploded-view defaults. The list names nine toolbars, with PDF publishing second and no
        /// mesh entry. The inspection toolbar starts hidden, and the custom orientation and
        /// rotation point commands move to the view toolbar.
        /// </summary>
        private void setLegacyToolbarsExplodedView()
        {
            //----- set Registration Settings -----
            setValue(ASSEMBLYEXPLODEDVIEW_PREFIX + TOOLBARS_KEY + "\\toolbars", new string[] {
                                                            Commands.STANDARD_TOOLBAR,
                                                            Commands.PDF_PUBLISHING_TOOLBAR,
                                                            Commands.VIEW_TOOLBAR,
                                                            Commands.REDLINE_TOOLBAR,
                                                            Commands.INSPECTION_TOOLBAR,
                                                            Commands.ASSEMBLY_TOOLBAR,
                                                            Commands.FILTERS_TOOLBAR,
                                                            Commands.ORIENT_TOOLBAR,
                                                            Commands.VISIBILITY_TOOLBAR });

            //----- Standard Toolbar -----
            Profile fileToolbar = new Profile();
            // The exploded-view standard toolbar is visible at the top with no band break, at
            // index 0. Width 340 differs from the assembly browser's 350 for the same 16 entries.
            fileToolbar.setValue(TOOLBAR_VISIBLE_KEY, true);
            fileToolbar.setValue(TOOLBAR_DOCK_KEY, com.renvonix.utils.NativeMethods.ARWDOCK_TOP);
            fileToolbar.setValue(TOOLBAR_BANDBREAK_KEY, false);
            fileToolbar.setValue(TOOLBAR_BANDINDEX_KEY, 0);
            fileToolbar.setValue(TOOLBAR_WIDTH_KEY, 340);

            fileToolbar.setValue(TOOLBAR_BUTTONS_KEY, new object[] { new NameValuePair(Commands.FILE_NEW_PART,
                                                                        new object[] { Commands.FILE_NEW_PART,
                                                                                       Commands.FILE_NEW_SHEET_METAL_PART,
                                                                                       Commands.FILE_NEW_ASSEMBLY,
                                                                                       Commands.FILE_NEW_DRAWING,
                                                                                       Commands.FILE_NEW_BOM}),
                                                              Commands.OPEN_DESIGN, 
                                                              Commands.SAVE_DESIGN,
                                                              null,
                                                              Commands.ASSEMBLY_IMPORT_FILE,
                                                              Commands.EXPORT_FILE,
                                                              null,
                                                              Commands.PRINT_DESIGN,
                                                              null,
                                                              Commands.CUT,
                                                              Commands.COPY,
                                                              Commands.PASTE,
                                                              Commands.DELETE,
                                                              null,
                                                              Commands.UNDO,
                                                              Commands.REDO
                                                              });
            // Offered under Design Assembly Exploded View Browser\TOOLBARS\ followed by
            // STANDARD_TOOLBAR.
            setValue(ASSEMBLYEXPLODEDVIEW_PREFIX + TOOLBARS_KEY + "\\" + Commands.STANDARD_TOOLBAR, fileToolbar);

            //----- View Toolbar ---------------
            Profile viewToolbar = new Profile();
            // The view toolbar is visible at the top with no band break, at index 1. Width 1570 is
            // far above the 300 to 330 used for view toolbars in the 3D browsers.
            viewToolbar.setValue(TOOLBAR_VISIBLE_KEY, true);
            viewToolbar.setValue(TOOLBAR_DOCK_KEY, com.renvonix.utils.NativeMethods.ARWDOCK_TOP);
            viewToolbar.setValue(TOOLBAR_BANDBREAK_KEY, false);
            viewToolbar.setValue(TOOLBAR_BANDINDEX_KEY, 1);
            viewToolbar.setValue(TOOLBAR_WIDTH_KEY, 1570);
            // Eighteen entries with five nulls: the usual 15 view entries, then a null, custom
            // orientations and rotation points. The orient toolbar of this browser stops at the
            // roll commands, so these two commands appear only here.
            viewToolbar.setValue(TOOLBAR_BUTTONS_KEY, new object[] {Commands.SET_SELECT_MODE,
                                                                    Commands.PAN_MODE,
                                                                    Commands.SET_ROTATE_MODE,
                                                                    null,
                                                                    Commands.ZOOM_MODE,
                                                                    Commands.ZOOM_RECTANGLE,
                                                                    Commands.ZOOM_FIT,
                                                                    null,
                                                                    Commands.PREVIOUS_VIEW,
                                                                    Commands.NEXT_VIEW,
                                                                    null,
                                                                    Commands.SET_ORTHOGRAPHIC,
                                                                    Commands.SET_PERSPECTIVE,
                                                                    null,
                                                                    Commands.CMD_FAST_DISPLAY_MODE,
                                                                    null,
                                                                    Commands.CUSTOM_ORIENTATIONS,  
                                                                    Commands.ROTATION_POINTS });
            // Offered under Design Assembly Exploded View Browser\TOOLBARS\ followed by
            // VIEW_TOOLBAR.
            setValue(ASSEMBLYEXPLODEDVIEW_PREFIX + TOOLBARS_KEY + "\\" + Commands.VIEW_TOOLBAR, viewToolbar);


            //----- Markup Toolbar ---------------
            Profile redlineToolbar = new Profile();
            // The redline toolbar starts hidden at index 3 and width 200 with the usual six
            // commands.
            redlineToolbar.setValue(TOOLBAR_VISIBLE_KEY, false);
            redlineToolbar.setValue(TOOLBAR_DOCK_KEY, com.renvonix.utils.NativeMethods.ARWDOCK_TOP);
            redlineToolbar.setValue(TOOLBAR_BANDBREAK_KEY, false);
            redlineToolbar.setValue(TOOLBAR_BANDINDEX_KEY, 3);
            redlineToolbar.setValue(TOOLBAR_WIDTH_KEY, 200);
            redlineToolbar.setValue(TOOLBAR_BUTTONS_KEY, new object[] {Commands.REDLINE_FREEHAND,
                                                                       Commands.REDLINE_CIRCLE,
                                                                       Commands.REDLINE_RECTANGLE,
                                                                       Commands.REDLINE_NOTE,
                                                                       Commands.REDLINE_COLOR,
                                                                       Commands.REDLINE_WIDTH });
            // Offered under Design Assembly Exploded View Browser\TOOLBARS\ followed by
            // REDLINE_TOOLBAR.
            setValue(ASSEMBLYEXPLODEDVIEW_PREFIX + TOOLBARS_KEY + "\\" + Commands.REDLINE_TOOLBAR, redlineToolbar);

            //------- Inspection Toolbar ------------
            Profile inspectionToolbar = new Profile();
            // The only inspection toolbar in this class that starts hidden. It also has width 200,
            // where the visible ones range from 1215 to 1350.
            inspectionToolbar.setValue(TOOLBAR_VISIBLE_KEY, false);
            inspectionToolbar.setValue(TOOLBAR_DOCK_KEY, com.renvonix.utils.NativeMethods.ARWDOCK_TOP);
            inspectionToolbar.setValue(TOOLBAR_BANDBREAK_KEY, false);
            inspectionToolbar.setValue(TOOLBAR_BANDINDEX_KEY, 4);
            inspectionToolbar.setValue(TOOLBAR_WIDTH_KEY, 200);
            // Eight entries with one null. Plane, axis, point and section view come first, then
            // measurement, physical properties and interferences. There is no configuration
            // command.
            inspectionToolbar.setValue(TOOLBAR_BUTTONS_KEY, new object[] {Commands.PLANE_GENERAL,
                                                                          Commands.AXIS,
                                                                          Commands.INSERT_POINT,
                                                                          Commands.CMD_DESIGN_SECTION_VIEW,
                                                                          null,
                                                                          Commands.CMD_MEASUREMENTTOOL, 
                                                                          Commands.CMD_PHYSICAL_PROPERTIES,
                                                                          Commands.VIEW_INTERFERENCES});
            // Offered under Design Assembly Exploded View Browser\TOOLBARS\ followed by
            // INSPECTION_TOOLBAR.
            setValue(ASSEMBLYEXPLODEDVIEW_PREFIX + TOOLBARS_KEY + "\\" + Commands.INSPECTION_TOOLBAR, inspectionToolbar);

            //----- Set Mate Toolbar -----
            Profile assemblyToolbar = new Profile();
            // The assembly toolbar is visible, docked left with a band break, at index 5 and width
            // 300.
            assemblyToolbar.setValue(TOOLBAR_VISIBLE_KEY, true);
            assemblyToolbar.setValue(TOOLBAR_DOCK_KEY, com.renvonix.utils.NativeMethods.ARWDOCK_LEFT);
            assemblyToolbar.setValue(TOOLBAR_BANDBREAK_KEY, true);
            assemblyToolbar.setValue(TOOLBAR_BANDINDEX_KEY, 5);
            assemblyToolbar.setValue(TOOLBAR_WIDTH_KEY, 300);
            // Close to the assembly browser's list, but mate designs and quick constraint are
            // separate entries and there is no replace-component entry. The
            // edit-exploded-view-steps command follows toggle trails at the end without a null
            // between them.
            assemblyToolbar.setValue(TOOLBAR_BUTTONS_KEY, new object[] { Commands.INSERT_DESIGN,
                                                                        null,
                                                                        Commands.INSERT_NEW_PART,
                                                                        Commands.INSERT_NEW_SHEET_METAL_PART,
                                                                        Commands.INSERT_NEW_ASSEMBLY,
                                                                        null,
                                                                        new NameValuePair(Commands.LINEAR_PATTERN, new object[] { 
                                                                                                                 Commands.LINEAR_PATTERN,
                                                                                                                 Commands.CIRCULAR_PATTERN } ),
                                                                        Commands.INSERT_ANOTHER_INSTANCE,
                                                                        Commands.EDIT_PARTS_SUBASSEM,
                                                                        null,
                                                                        Commands.MATE_DESIGNS,
                                                                        Commands.QUICK_CONSTRAINT,
                                                                        null,
                                                                        Commands.CMD_COMPONENT_PLACEMENT,
                                                                        Commands.MINIMUM_MOVE_MODE,
                                                                        null,
                                                                        Commands.EQUATION,
                                                                        Commands.SELECT_COLOR_ASSM,
                                                                        null,
                                                                        Commands.REGENERATE_ASSEMBLY,
                                                                        null,
                                                                        Commands.MANUAL_EXPLODE,
                                                                        Commands.EXPLODE_ASSEMBLY,
                                                                        Commands.EXPAND_EXPLOSION,
                                                                        Commands.CONTRACT_EXPLOSION,
                                                                        null,
                                                                        Commands.TOGGLE_TRAILS,
                                                                        Commands.CMD_EDIT_EXPLODED_VIEW_STEPS } );
            // Offered under Design Assembly Exploded View Browser\TOOLBARS\ followed by
            // ASSEMBLY_TOOLBAR.
            setValue(ASSEMBLYEXPLODEDVIEW_PREFIX + TOOLBARS_KEY + "\\" + Commands.ASSEMBLY_TOOLBAR, assemblyToolbar);

            //----------------FILTERS_TOOLBAR-----
            Profile filterToolbar = new Profile();
            // The filters toolbar starts hidden at the top with a band break, at index 6 and width
            // 200.
            filterToolbar.setValue(TOOLBAR_VISIBLE_KEY, false);
            filterToolbar.setValue(TOOLBAR_DOCK_KEY, com.renvonix.utils.NativeMethods.ARWDOCK_TOP);
            filterToolbar.setValue(TOOLBAR_BANDBREAK_KEY, true);
            filterToolbar.setValue(TOOLBAR_BANDINDEX_KEY, 6);
            filterToolbar.setValue(TOOLBAR_WIDTH_KEY, 200);
            // Only one group, of five entries: assembly, part, the default topology name, face and
            // edge, with no solid-none entry. There is no surface group. Axis, plane, point and
            // redline follow.
            filterToolbar.setValue(TOOLBAR_BUTTONS_KEY, new object[] { 
                new NameValuePair(Commands.CMD_FILTER_DEFAULT_TOPOLOGY, new object[] { Commands.CMD_FILTER_ASSEMBLY,
                                                                                      Commands.CMD_FILTER_PART,
                                                                                      Commands.CMD_FILTER_DEFAULT_TOPOLOGY,
                                                                                      Commands.CMD_FILTER_FACE,
                                                                                      Commands.CMD_FILTER_EDGE}),
                Commands.CMD_FILTER_AXIS,
                Commands.CMD_FILTER_PLANE,
                Commands.CMD_FILTER_POINT,
                Commands.CMD_FILTER_REDLINE
                });
            // Offered under Design Assembly Exploded View Browser\TOOLBARS\ followed by
            // FILTERS_TOOLBAR.
            setValue(ASSEMBLYEXPLODEDVIEW_PREFIX + TOOLBARS_KEY + "\\" + Commands.FILTERS_TOOLBAR, filterToolbar);
            
            //----------------ORIENT_TOOLBAR-----
            Profile orientToolbar = new Profile();
            // The orient toolbar has a band break, index 7 and width 200, as in the assembly
            // browser.
            orientToolbar.setValue(TOOLBAR_VISIBLE_KEY, true);
            orientToolbar.setValue(TOOLBAR_DOCK_KEY, com.renvonix.utils.NativeMethods.ARWDOCK_TOP);
            orientToolbar.setValue(TOOLBAR_BANDBREAK_KEY, true);
            orientToolbar.setValue(TOOLBAR_BANDINDEX_KEY, 7);
            orientToolbar.setValue(TOOLBAR_WIDTH_KEY, 200);
            // Ten entries with one null. The six fixed views, the eight-view isometric group, then
            // the two roll commands. The snap, look-at, custom orientation and rotation point
            // entries of the other orient toolbars are not included.
            orientToolbar.setValue(TOOLBAR_BUTTONS_KEY, new object[] { Commands.CMD_ORIENT_FRONT,
                                                                       Commands.CMD_ORIENT_BACK,
                                                                       Commands.CMD_ORIENT_LEFT,
                                                                       Commands.CMD_ORIENT_RIGHT,
                                                                       Commands.CMD_ORIENT_TOP,
                                                                       Commands.CMD_ORIENT_BOTTOM,
                                                                       new NameValuePair(Commands.CMD_ORIENT_ISO_FRONT_NW, new object[] {
                                                                                            Commands.CMD_ORIENT_ISO_FRONT_NW,
                                                                                            Commands.CMD_ORIENT_ISO_FRONT_NE,
                                                                                            Commands.CMD_ORIENT_ISO_FRONT_SW,
                                                                                            Commands.CMD_ORIENT_ISO_FRONT_SE,
                                                                                            Commands.CMD_ORIENT_ISO_BACK_NW,
                                                                                            Commands.CMD_ORIENT_ISO_BACK_NE,
                                                                                            Commands.CMD_ORIENT_ISO_BACK_SW,
                                                                                            Commands.CMD_ORIENT_ISO_BACK_SE}), null,
                                                                       Commands.CMD_ROLL_COUNTER_CLOCKWISE,
                                                                       Commands.CMD_ROLL_CLOCKWISE});
            // Offered under Design Assembly Exploded View Browser\TOOLBARS\ followed by
            // ORIENT_TOOLBAR.
            setValue(ASSEMBLYEXPLODEDVIEW_PREFIX + TOOLBARS_KEY + "\\" + Commands.ORIENT_TOOLBAR, orientToolbar);

            
            //----------------VISIBILITY_TOOLBAR-----
            Profile visibilityToolbar = new Profile();
            // The visibility toolbar starts hidden, top with a band break, at index 10, using the
            // 15-entry list that ends with redlines.
            visibilityToolbar.setValue(TOOLBAR_VISIBLE_KEY, false);
            visibilityToolbar.setValue(TOOLBAR_DOCK_KEY, com.renvonix.utils.NativeMethods.ARWDOCK_TOP);
            visibilityToolbar.setValue(TOOLBAR_BANDBREAK_KEY, true);
            visibilityToolbar.setValue(TOOLBAR_BANDINDEX_KEY, 10);
            visibilityToolbar.setValue(TOOLBAR_WIDTH_KEY, 200);
            visibilityToolbar.setValue(TOOLBAR_BUTTONS_KEY, new object[] { 
                                                             Commands.TOGGLE_DESIGN_EXPLORER,
                                                             null,
                                                             new NameValuePair(Commands.SET_SHADED,
                                                                        new object[] { Commands.SET_WIREFRAME,
                                                                                       Commands.SET_SHADED,
                                                                                       Commands.SET_SHADED_WITH_BORDERS,
                                                                                       Commands.SET_SHADED_WITH_EDGES}),
                                                             Commands.SET_SILHOUETTE_EDGES, null,
                                                             Commands.TOGGLE_ALLREFS,
                                                             Commands.TOGGLE_COORDINATE_SYSTEM,
                                                             Commands.TOGGLE_ORIENTATION_GLYPH,
                                                             Commands.TOGGLE_PLANES,
                                                             Commands.TOGGLE_AXES,
                                                             Commands.TOGGLE_POINTS,
                                                             Commands.TOGGLE_SURFACES,
                                                             null,
                                                             Commands.TOGGLE_ANNOTATIONS,
                                                             Commands.TOGGLE_REDLINES});
            // Offered under Design Assembly Exploded View Browser\TOOLBARS\ followed by
            // VISIBILITY_TOOLBAR.
            setValue(ASSEMBLYEXPLODEDVIEW_PREFIX + TOOLBARS_KEY + "\\" + Commands.VISIBILITY_TOOLBAR, visibilityToolbar);

            //-------- PDF_PUBLISHING_TOOLBAR
            Profile pdfPublishingToolbar = new Profile();
            // The PDF publishing toolbar starts hidden at index 20 and width 200, with four
            // publish commands.
            pdfPublishingToolbar.setValue(TOOLBAR_VISIBLE_KEY, false);
            pdfPublishingToolbar.setValue(TOOLBAR_DOCK_KEY, com.renvonix.utils.NativeMethods.ARWDOCK_TOP);
            pdfPublishingToolbar.setValue(TOOLBAR_BANDBREAK_KEY, false);
            pdfPublishingToolbar.setValue(TOOLBAR_BANDINDEX_KEY, 20);
            pdfPublishingToolbar.setValue(TOOLBAR_WIDTH_KEY, 200);
            pdfPublishingToolbar.setValue(TOOLBAR_BUTTONS_KEY, new object[] { 
                                                                     Commands.CMD_PUBLISH_TO_PDF_FILE,
                                                                     Commands.CMD_CONTINUE_PUBLISHING,
                                                                     Commands.CMD_PUBLISH_TO_HTML,
                                                                     Commands.CMD_PUBLISH_TO_NORVIREX  });
            // Offered under Design Assembly Exploded View Browser\TOOLBARS\ followed by
            // PDF_PUBLISHING_TOOLBAR. This is the last write of this builder.
            setValue(ASSEMBLYEXPLODEDVIEW_PREFIX + TOOLBARS_KEY + "\\" + Commands.PDF_PUBLISHING_TOOLBAR, pdfPublishingToolbar);
        }


        /// <summary>
        /// BOM editor defaults. There are four toolbars: standard (0), edit (1), view (2) and PDF
        /// publishing (20), all docked at the top with no band break.
        /// </summary>
        private void setLegacyToolbarsBOM()
        {
            //----- set Registration Settings -----
            setValue(BOM_PREFIX + TOOLBARS_KEY + "\\toolbars", new string[] {Commands.STANDARD_TOOLBAR,
                                                             Commands.PDF_PUBLISHING_TOOLBAR,
                                                             Commands.EDIT_TOOLBAR,
                                                             Commands.VIEW_TOOLBAR
                                                            });

            //----- Standard Toolbar -----
            Profile fileToolbar = new Profile();
            // The BOM standard toolbar is visible at the top with no band break. Width 200 matches
            // its short list.
            fileToolbar.setValue(TOOLBAR_VISIBLE_KEY, true);
            fileToolbar.setValue(TOOLBAR_DOCK_KEY, com.renvonix.utils.NativeMethods.ARWDOCK_TOP);
            fileToolbar.setValue(TOOLBAR_BANDBREAK_KEY, false);
            fileToolbar.setValue(TOOLBAR_BANDINDEX_KEY, 0);
            fileToolbar.setValue(TOOLBAR_WIDTH_KEY, 200);

            // Eight entries with two nulls: the new-document group, open and save, export, then
            // undo and redo. There is no import, print or clipboard entry.
            fileToolbar.setValue(TOOLBAR_BUTTONS_KEY, new object[] { new NameValuePair(Commands.FILE_NEW_PART,
                                                                        new object[] { Commands.FILE_NEW_PART,
                                                                                       Commands.FILE_NEW_SHEET_METAL_PART,
                                                                                       Commands.FILE_NEW_ASSEMBLY,
                                                                                       Commands.FILE_NEW_DRAWING,
                                                                                       Commands.FILE_NEW_BOM}),
                                                              Commands.OPEN_DESIGN, 
                                                              Commands.SAVE_DESIGN,
                                                              null,
                                                              Commands.EXPORT_FILE,
                                                              null,
                                                              Commands.UNDO,
                                                              Commands.REDO
                                                              });
            // Offered under BOM Editor\TOOLBARS\ followed by STANDARD_TOOLBAR.
            setValue(BOM_PREFIX + TOOLBARS_KEY + "\\" + Commands.STANDARD_TOOLBAR, fileToolbar);

            //----- Edit Toolbar ---------------
            Profile editToolbar = new Profile();
            // EDIT_TOOLBAR is written only by this builder. It is visible at index 1, and its
            // width of 100 is the smallest in the class, shared with the BOM view toolbar.
            editToolbar.setValue(TOOLBAR_VISIBLE_KEY, true);
            editToolbar.setValue(TOOLBAR_DOCK_KEY, com.renvonix.utils.NativeMethods.ARWDOCK_TOP);
            editToolbar.setValue(TOOLBAR_BANDBREAK_KEY, false);
            editToolbar.setValue(TOOLBAR_BANDINDEX_KEY, 1);
            editToolbar.setValue(TOOLBAR_WIDTH_KEY, 100);
            // Three entries with no nulls: update and the two sort commands.
            editToolbar.setValue(TOOLBAR_BUTTONS_KEY, new object[] {Commands.UPDATE,
                                                                    Commands.SORT_ASCENDING,
                                                                    Commands.SORT_DESCENDING});
            // Offered under BOM Editor\TOOLBARS\ followed by EDIT_TOOLBAR.
            setValue(BOM_PREFIX + TOOLBARS_KEY + "\\" + Commands.EDIT_TOOLBAR, editToolbar);

            //----- View Toolbar ---------------
            Profile viewToolbar = new Profile();
            // In this browser the VIEW_TOOLBAR name holds table display commands, not the
            // select/pan/zoom set of the other browsers. It is visible at index 2 and width 100.
            viewToolbar.setValue(TOOLBAR_VISIBLE_KEY, true);
            viewToolbar.setValue(TOOLBAR_DOCK_KEY, com.renvonix.utils.NativeMethods.ARWDOCK_TOP);
            viewToolbar.setValue(TOOLBAR_BANDBREAK_KEY, false);
            viewToolbar.setValue(TOOLBAR_BANDINDEX_KEY, 2);
            viewToolbar.setValue(TOOLBAR_WIDTH_KEY, 100);
            // Six entries. Bottom-up display comes first. The group is named ROW_COLUMN_LINES, the
            // last of its four line options. The three alignment commands and font follow.
            viewToolbar.setValue(TOOLBAR_BUTTONS_KEY, new object[] {Commands.BOTTOM_UP_DISPLAY,
                                                                    new NameValuePair(Commands.ROW_COLUMN_LINES, new object[] {
                                                                         Commands.NO_LINES,
                                                                         Commands.ROW_LINES,
                                                                         Commands.COLUMN_LINES,
                                                                         Commands.ROW_COLUMN_LINES}
                                                                    ),
                                                                    Commands.ALIGN_LEFT,
                                                                    Commands.ALIGN_CENTER,
                                                                    Commands.ALIGN_RIGHT,
                                                                    Commands.FONT});
            // Offered under BOM Editor\TOOLBARS\ followed by VIEW_TOOLBAR.
            setValue(BOM_PREFIX + TOOLBARS_KEY + "\\" + Commands.VIEW_TOOLBAR, viewToolbar);

            //-------- PDF_PUBLISHING_TOOLBAR
            Profile pdfPublishingToolbar = new Profile();
            // The only PDF publishing toolbar in the class that starts visible. Index 20 and width
            // 200 match the other browsers.
            pdfPublishingToolbar.setValue(TOOLBAR_VISIBLE_KEY, true);
            pdfPublishingToolbar.setValue(TOOLBAR_DOCK_KEY, com.renvonix.utils.NativeMethods.ARWDOCK_TOP);
            pdfPublishingToolbar.setValue(TOOLBAR_BANDBREAK_KEY, false);
            pdfPublishingToolbar.setValue(TOOLBAR_BANDINDEX_KEY, 20);
            pdfPublishingToolbar.setValue(TOOLBAR_WIDTH_KEY, 200);
            // Two entries: the BOM-specific publish-to-PDF command and continue publishing.
            pdfPublishingToolbar.setValue(TOOLBAR_BUTTONS_KEY, new object[] { 
                                                                     Commands.CMD_PUBLISH_BOM_TO_PDF_FILE,
                                                                     Commands.CMD_CONTINUE_PUBLISHING});
            // Offered under BOM Editor\TOOLBARS\ followed by PDF_PUBLISHING_TOOLBAR. This is the
            // last write of the BOM builder.
            setValue(BOM_PREFIX + TOOLBARS_KEY + "\\" + Commands.PDF_PUBLISHING_TOOLBAR, pdfPublishingToolbar);
        }


        /// <summary>
        /// Drawing defaults. The list names nine toolbars, including DETAILING_TOOLBAR, which no
        /// other builder writes, and there is no inspection, orient or modeling toolbar. Band
        /// indices used are 0, 1, 3, 4, 5, 6, 10, 20 and 30.
        /// </summary>
        private void setLegacyToolbarsDrawing()
        {
            //----- set Registration Settings -----
            setValue(DRAWING_PREFIX + TOOLBARS_KEY + "\\toolbars", new string[] {
                                                Commands.STANDARD_TOOLBAR,
                                                Commands.VIEW_TOOLBAR,
                                                Commands.PDF_PUBLISHING_TOOLBAR,
                                                Commands.REDLINE_TOOLBAR,
                                                Commands.SKETCH_TOOLBAR,
                                                Commands.DETAILING_TOOLBAR,
                                                Commands.FILTERS_TOOLBAR,
                                                Commands.VISIBILITY_TOOLBAR,
                                                Commands.SKETCH_OPTIONS_TOOLBAR });

            //----- Standard Toolbar -----
            Profile fileToolbar = new Profile();
            // The drawing standard toolbar is visible at the top with no band break, at index 0
            // and width 345.
            fileToolbar.setValue(TOOLBAR_VISIBLE_KEY, true);
            fileToolbar.setValue(TOOLBAR_DOCK_KEY, com.renvonix.utils.NativeMethods.ARWDOCK_TOP);
            fileToolbar.setValue(TOOLBAR_BANDBREAK_KEY, false);
            fileToolbar.setValue(TOOLBAR_BANDINDEX_KEY, 0);
            fileToolbar.setValue(TOOLBAR_WIDTH_KEY, 345);

            // Sixteen entries and four nulls, like the part list but with PRINT_DRAWING where the
            // 3D browsers have PRINT_DESIGN.
            fileToolbar.setValue(TOOLBAR_BUTTONS_KEY, new object[] { new NameValuePair(Commands.FILE_NEW_PART,
                                                                        new object[] { Commands.FILE_NEW_PART,
                                                                                       Commands.FILE_NEW_SHEET_METAL_PART,
                                                                                       Commands.FILE_NEW_ASSEMBLY,
                                                                                       Commands.FILE_NEW_DRAWING,
                                                                                       Commands.FILE_NEW_BOM}),
                                                              Commands.OPEN_DESIGN, 
                                                              Commands.SAVE_DESIGN,
                                                              null,
                                                              Commands.IMPORT_FILE, 
                                                              Commands.EXPORT_FILE,
                                                              null,
                                                              Commands.PRINT_DRAWING,
                                                             null,
                                                              Commands.CUT,
                                                              Commands.COPY,
                                                              Commands.PASTE,
                                                              Commands.DELETE,
                                                              null,
                                                              Commands.UNDO,
                                                              Commands.REDO
                                                              });
            // Offered under Drawing Browser\TOOLBARS\ followed by STANDARD_TOOLBAR.
            setValue(DRAWING_PREFIX + TOOLBARS_KEY + "\\" + Commands.STANDARD_TOOLBAR, fileToolbar);

            //----- View Toolbar ---------------
            Profile viewToolbar = new Profile();
            // The drawing view toolbar is visible at the top with no band break, at index 1 and
            // width 205.
            viewToolbar.setValue(TOOLBAR_VISIBLE_KEY, true);
            viewToolbar.setValue(TOOLBAR_DOCK_KEY, com.renvonix.utils.NativeMethods.ARWDOCK_TOP);
            viewToolbar.setValue(TOOLBAR_BANDBREAK_KEY, false);
            viewToolbar.setValue(TOOLBAR_BANDINDEX_KEY, 1);
            viewToolbar.setValue(TOOLBAR_WIDTH_KEY, 205);
            // Built as a String[] rather than object[], so it holds only strings and nulls and
            // could not take a NameValuePair group. Nine entries with two nulls: SELECT_MODE (not
            // SET_SELECT_MODE), pan, three zoom commands, previous and next view. There are no
            // rotate, projection or fast display entries.
            viewToolbar.setValue(TOOLBAR_BUTTONS_KEY, new String[] {Commands.SELECT_MODE,
                                                                    Commands.PAN_MODE,
                                                                    null,
                                                                    Commands.ZOOM_MODE,
                                                                    Commands.ZOOM_RECTANGLE,
                                                                    Commands.ZOOM_FIT,
                                                                    null,
                                                                    Commands.PREVIOUS_VIEW,
                                                                    Commands.NEXT_VIEW});
            // Offered under Drawing Browser\TOOLBARS\ followed by VIEW_TOOLBAR.
            setValue(DRAWING_PREFIX + TOOLBARS_KEY + "\\" + Commands.VIEW_TOOLBAR, viewToolbar);

            //----- Markup Toolbar ---------------
            Profile redlineToolbar = new Profile();
            // The redline toolbar starts hidden at index 3 and width 200.
            redlineToolbar.setValue(TOOLBAR_VISIBLE_KEY, false);
            redlineToolbar.setValue(TOOLBAR_DOCK_KEY, com.renvonix.utils.NativeMethods.ARWDOCK_TOP);
            redlineToolbar.setValue(TOOLBAR_BANDBREAK_KEY, false);
            redlineToolbar.setValue(TOOLBAR_BANDINDEX_KEY, 3);
            redlineToolbar.setValue(TOOLBAR_WIDTH_KEY, 200);
            // Again a String[] rather than object[]. It holds the same six redline commands as the
            // object arrays in the other builders.
            redlineToolbar.setValue(TOOLBAR_BUTTONS_KEY, new String[] {Commands.REDLINE_FREEHAND,
                                                                       Commands.REDLINE_CIRCLE,
                                                                       Commands.REDLINE_RECTANGLE,
                                                                       Commands.REDLINE_NOTE,
                                                                       Commands.REDLINE_COLOR,
                                                                       Commands.REDLINE_WIDTH });
            // Offered under Drawing Browser\TOOLBARS\ followed by REDLINE_TOOLBAR.
            setValue(DRAWING_PREFIX + TOOLBARS_KEY + "\\" + Commands.REDLINE_TOOLBAR, redlineToolbar);

            //----------------DETAILING_TOOLBAR---------------
            Profile dimensionToolbar = new Profile();
            // The detailing toolbar is visible, docked left with a band break, at index 5 and
            // width 200. It sits next to the drawing sketch toolbar at index 4.
            dimensionToolbar.setValue(TOOLBAR_VISIBLE_KEY, true);
            dimensionToolbar.setValue(TOOLBAR_DOCK_KEY, com.renvonix.utils.NativeMethods.ARWDOCK_LEFT );
            dimensionToolbar.setValue(TOOLBAR_BANDBREAK_KEY, true);
            dimensionToolbar.setValue(TOOLBAR_BANDINDEX_KEY, 5);
            dimensionToolbar.setValue(TOOLBAR_WIDTH_KEY, 200);
            // New sheet, reorder sheet and bill of materials come first. Six view-creation
            // commands follow, then nine annotation inserts from note to theoretical intersection,
            // and hatch alone. Next is a table group named INSERT_GENERAL_TABLE, paired with
            // import. Reproject, design properties and reposition dimensions follow, and layers
            // comes last. Seven nulls split these groups; the blank lines before the closing brace
            // add nothing.
            dimensionToolbar.setValue(TOOLBAR_BUTTONS_KEY, new object[] { Commands.NEW_SHEET,
                                                                              Commands.REORDER_SHEET,
                                                                         Commands.CMD_BILL_OF_MATERIALS,
                                                                                           null,
                                                                         Commands.THREE_VIEW,
                                                                         Commands.AUXILLIARY_VIEW,
                                                                         Commands.DETAIL_VIEW,
                                                                         Commands.SECTION_VIEW,
                                                                         Commands.BROKEN_VIEW_ITEM,
                                                                         Commands.CMD_PARTIAL_VIEW,
                                                                                               null,
                                                                         Commands.INSERT_NOTE_DRW,
                                                                         Commands.INSERT_DATUM,
                                                                         Commands.INSERT_DATUM_TARGET,
                                                                         Commands.INSERT_GDT,
                                                                         Commands.INSERT_FINISH,
                                                                         Commands.INSERT_WELD,
                                                                         Commands.INSERT_EDGE_TOLERANCE,
                                                                         Commands.INSERT_CALLOUT,
                                                                         Commands.THEORETICAL_INTERSECTION,
                                                                                               null,
                                                                         Commands.INSERT_HATCH,
                                                                                                     null,
                                                                         new NameValuePair(Commands.INSERT_GENERAL_TABLE, new object[] {
                                                                                          Commands.INSERT_GENERAL_TABLE,
                                                                                          Commands.IMPORT_GENERAL_TABLE}),
                                                                         null,
                                                                         Commands.REPROJECT_VIEWS,
                                                                         Commands.MANAGE_DESIGN_PROPERTIES,
                                                                         Commands.REPOSITION_DIMENSIONS,
                                                                         null,
                                                                         Commands.LAYERS

                                                                         } );



            // Offered under Drawing Browser\TOOLBARS\ followed by DETAILING_TOOLBAR.
            setValue(DRAWING_PREFIX + TOOLBARS_KEY + "\\" + Commands.DETAILING_TOOLBAR, dimensionToolbar );

            //----------------SKETCHING_TOOLBAR-----
            Profile sketchToolbar = new Profile();
            // The drawing sketch toolbar is visible, docked left with a band break, at width 200.
            // Index 4 puts it before detailing (5), unlike the part browser where sketching is at
            // 5.
            sketchToolbar.setValue(TOOLBAR_VISIBLE_KEY, true);
            sketchToolbar.setValue(TOOLBAR_DOCK_KEY, com.renvonix.utils.NativeMethods.ARWDOCK_LEFT);
            sketchToolbar.setValue(TOOLBAR_BANDBREAK_KEY, true);
            sketchToolbar.setValue(TOOLBAR_BANDINDEX_KEY, 4);
            sketchToolbar.setValue(TOOLBAR_WIDTH_KEY, 200);
            // Simpler than the 3D sketch lists. SKETCH_MODE is a single entry with no 3D pair. The
            // dimension group uses the _DRW commands, and the arc group has three entries without
            // the ellipse arc. Line, circle, extend/trim/intersect and fillet/chamfer are single
            // entries, and there is no shape, pattern or project entry.
            sketchToolbar.setValue(TOOLBAR_BUTTONS_KEY, new object[] { 
                         Commands.SKETCH_MODE,  Commands.SELECT_SKETCH, null,
                         new NameValuePair(Commands.SKETCH_CONSTRAINTS_PARALLEL,
                                                            new object[] { Commands.SKETCH_CONSTRAINTS_FIXED,
                                                                           Commands.SKETCH_CONSTRAINTS_VERTICAL,
                                                                           Commands.SKETCH_CONSTRAINTS_HORIZONTAL,
                                                                           Commands.SKETCH_CONSTRAINTS_INTERSECTION,
                                                                           Commands.SKETCH_CONSTRAINTS_SYMMETRIC,
                                                                           Commands.SKETCH_CONSTRAINTS_CORADIAL,
                                                                           Commands.SKETCH_CONSTRAINTS_CONCENTRIC,
                                                                           Commands.SKETCH_CONSTRAINTS_COLLINEAR,
                                                                           Commands.SKETCH_CONSTRAINTS_COINCIDENT,
                                                                           Commands.SKETCH_CONSTRAINTS_MIDPOINT,
                                                                           Commands.SKETCH_CONSTRAINTS_EQUAL,
                                                                           Commands.SKETCH_CONSTRAINTS_TANGENT,
                                                                           Commands.SKETCH_CONSTRAINTS_PERPENDICULAR,
                                                                           Commands.SKETCH_CONSTRAINTS_PARALLEL } ),
                         new NameValuePair(Commands.SKETCH_QUICK_DIMENSION_DRW,
                                                                  new object[] { Commands.SKETCH_QUICK_DIMENSION_DRW,
                                                                                 Commands.SKETCH_ORDINATE_DIMENSION_DRW } ), null,
                         Commands.SKETCH_LINE, Commands.SKETCH_DRAG_CIRCLE,
                         new NameValuePair(Commands.SKETCH_CIRCLEARC_CENTER_START_END,
                                                           new object[] { Commands.SKETCH_CIRCLEARC_CENTER_START_END,
                                                                          Commands.SKETCH_CIRCLEARC_THREEPOINT,
                                                                          Commands.SKETCH_CIRCLEARC_TANGENT } ),
                         new NameValuePair(Commands.SKETCH_RECTANGLE_TWOPOINT,
                                                                  new object[] { Commands.SKETCH_RECTANGLE_TWOPOINT,
                                                                                 Commands.SKETCH_RECTANGLE_THREEPOINT,
                                                                                 Commands.SKETCH_POLYGON } ),
                         new NameValuePair(Commands.SKETCH_BSPLINE_CP,   //----- b spline ----
                                                      new object[] { Commands.SKETCH_BSPLINE_CP,
                                                                     Commands.SKETCH_BSPLINE_INTERP,
                                                                     null,
                                                                     Commands.SKETCH_BSPLINE_MOD_CTRL_PT,
                                                                     Commands.SKETCH_BSPLINE_MOD_CRV_PT,
                                                                     Commands.SKETCH_BSPLINE_MOD_INS_KNOT,
                                                                     Commands.SKETCH_BSPLINE_MOD_REM_KNOT}),
                         Commands.SKETCH_NODE_DRW, null, Commands.DIRECT_COORDINATE_ENTRY,null,
                         Commands.SKETCH_EXTEND, Commands.TRIM_SKETCH, Commands.SKETCH_INTERSECT, null,
                         Commands.SKETCH_FILLET,  Commands.SKETCH_CHAMFER, null,
                         Commands.OFFSET_SKETCH,  Commands.MIRROR_SKETCH
                         } );
            // Offered under Drawing Browser\TOOLBARS\ followed by SKETCH_TOOLBAR.
            setValue(DRAWING_PREFIX + TOOLBARS_KEY + "\\" + Commands.SKETCH_TOOLBAR, sketchToolbar);
            
            //----------------FILTERS_TOOLBAR-----
            Profile filterToolbar = new Profile();
            // The filters toolbar starts hidden at the top with a band break, at index 6 and width
            // 200.
            filterToolbar.setValue(TOOLBAR_VISIBLE_KEY, false);
            filterToolbar.setValue(TOOLBAR_DOCK_KEY, com.renvonix.utils.NativeMethods.ARWDOCK_TOP);
            filterToolbar.setValue(TOOLBAR_BANDBREAK_KEY, true);
            filterToolbar.setValue(TOOLBAR_BANDINDEX_KEY, 6);
            filterToolbar.setValue(TOOLBAR_WIDTH_KEY, 200);
            // One group of three, named CMD_FILTER_VIEW and listing view, part and all-segments.
            // Five singles follow: sketch, the plural-named dimension and annotation filters, view
            // vertices and redline. These are different constant names from the singular ones used
            // in the 3D browsers.
            filterToolbar.setValue(TOOLBAR_BUTTONS_KEY, new object[] { 
                new NameValuePair(Commands.CMD_FILTER_VIEW, new object[] { Commands.CMD_FILTER_VIEW,
                                                                          Commands.CMD_FILTER_PART,
                                                                          Commands.CMD_FILTER_ALLSEGMENTS}),
                Commands.CMD_FILTER_SKETCH,
                Commands.CMD_FILTER_DIMENSIONS,
                Commands.CMD_FILTER_ANNOTATIONS,
                Commands.CMD_FILTER_VIEWVERTICES,
                Commands.CMD_FILTER_REDLINE
            });
            // Offered under Drawing Browser\TOOLBARS\ followed by FILTERS_TOOLBAR.
            setValue(DRAWING_PREFIX + TOOLBARS_KEY + "\\" + Commands.FILTERS_TOOLBAR, filterToolbar);

            //----------------VISIBILITY_TOOLBAR-----
            Profile visibilityToolbar = new Profile();
            // The visibility toolbar starts hidden, top with a band break, at index 10 and width
            // 200.
            visibilityToolbar.setValue(TOOLBAR_VISIBLE_KEY, false);
            visibilityToolbar.setValue(TOOLBAR_DOCK_KEY, com.renvonix.utils.NativeMethods.ARWDOCK_TOP);
            visibilityToolbar.setValue(TOOLBAR_BANDBREAK_KEY, true);
            visibilityToolbar.setValue(TOOLBAR_BANDINDEX_KEY, 10);
            visibilityToolbar.setValue(TOOLBAR_WIDTH_KEY, 200);
            // Four entries: the drawing explorer toggle, a null, and the annotation and redline
            // toggles.
            visibilityToolbar.setValue(TOOLBAR_BUTTONS_KEY, new object[] { 
                                                             Commands.TOGGLE_DRAWING_EXPLORER,
                                                             null,
                                                             Commands.TOGGLE_ANNOTATIONS,
                                                             Commands.TOGGLE_REDLINES});
            // Offered under Drawing Browser\TOOLBARS\ followed by VISIBILITY_TOOLBAR.
            setValue(DRAWING_PREFIX + TOOLBARS_KEY + "\\" + Commands.VISIBILITY_TOOLBAR, visibilityToolbar);

            //----------------SKETCH_OPTIONS_TOOLBAR-----
            Profile sketchOptionsToolbar = new Profile();
            // The drawing sketch options toolbar is visible at the top but without a band break,
            // unlike the part and sheet-metal ones. It sits at index 30 with width 1360.
            sketchOptionsToolbar.setValue(TOOLBAR_VISIBLE_KEY, true);
            sketchOptionsToolbar.setValue(TOOLBAR_DOCK_KEY, com.renvonix.utils.NativeMethods.ARWDOCK_TOP);
            sketchOptionsToolbar.setValue(TOOLBAR_BANDBREAK_KEY, false);
            sketchOptionsToolbar.setValue(TOOLBAR_BANDINDEX_KEY, 30);
            sketchOptionsToolbar.setValue(TOOLBAR_WIDTH_KEY, 1360);
            // Nine entries with three nulls: analyze, paste stamper, the real-time dimension
            // toggle, then grid, snap and grid options. The convert and DOF commands of the 3D
            // browsers are not included.
            sketchOptionsToolbar.setValue(TOOLBAR_BUTTONS_KEY, new object[] { Commands.SKETCH_ANALYZE,
                                                                              null ,  
                                                                              Commands.PASTE_STAMPER,
                                                                              null,
                                                                              Commands.TOGGLE_REAL_TIME_DIMENSION,
                                                                              null,
                                                                              Commands.TOGGLE_GRID,
                                                                              Commands.SNAP_GRID,
                                                                              Commands.GRID_OPTIONS});
            // Offered under Drawing Browser\TOOLBARS\ followed by SKETCH_OPTIONS_TOOLBAR.
            setValue(DRAWING_PREFIX + TOOLBARS_KEY + "\\" + Commands.SKETCH_OPTIONS_TOOLBAR, sketchOptionsToolbar);

            //-------- PDF_PUBLISHING_TOOLBAR
            Profile pdfPublishingToolbar = new Profile();
            // The PDF publishing toolbar starts hidden at index 20 and width 200.
            pdfPublishingToolbar.setValue(TOOLBAR_VISIBLE_KEY, false);
            pdfPublishingToolbar.setValue(TOOLBAR_DOCK_KEY, com.renvonix.utils.NativeMethods.ARWDOCK_TOP);
            pdfPublishingToolbar.setValue(TOOLBAR_BANDBREAK_KEY, false);
            pdfPublishingToolbar.setValue(TOOLBAR_BANDINDEX_KEY, 20);
            pdfPublishingToolbar.setValue(TOOLBAR_WIDTH_KEY, 200);
            // A single entry, the drawing-specific publish-to-PDF command, with no
            // continue-publishing entry.
            pdfPublishingToolbar.setValue(TOOLBAR_BUTTONS_KEY, new object[] {Commands.CMD_PUBLISH_DRW_TO_PDF_FILE});
            // Offered under Drawing Browser\TOOLBARS\ followed by PDF_PUBLISHING_TOOLBAR. This is
            // the last toolbar write of the whole conversion.
            setValue(DRAWING_PREFIX + TOOLBARS_KEY + "\\" + Commands.PDF_PUBLISHING_TOOLBAR, pdfPublishingToolbar);
        }

        

        /// <summary>
        /// The only writer to the working profile. It stores value under key only when
        /// profile.getValue(key) returns null, so the first value at a key wins and later calls for
        /// that key do nothing. Values already in the cloned source are never replaced, even if
        /// they differ in shape from the defaults here.
        /// </summary>
        private void setValue(String key, Object value)
        {
            // A key whose stored value reads as null counts as empty, the same as an absent key.
            // For example, if the source holds Drawing Browser\TOOLBARS\ plus the view toolbar
            // name, this check skips the whole default block for that toolbar. A missing key gets
            // the full default block.
            if (profile.getValue(key) == null) // We preserve the 'new' old key, and ignore 'legacy' old key
                profile.setValue(key, value);
        }
    }
}
