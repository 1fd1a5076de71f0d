using System;
using com.objectspace.jgl;
using com.renvonix.utils;
using com.renvonix.geometry;
using com.renvonix.drawing;

namespace com.renvonix.drawing {
	/// <summary>
	/// Holds shared constants for drawing sessions; a struct is used only as a container, and no
	/// instance data is kept.
	/// </summary>
	public struct IDrawingSession_Fields
	{
		
		/// <summary> Notification value for MODIFY_DRAWING_VIEW_DRIVING_DIMENSION </summary>
		public const int PROJECT_VIEWS_AS_FAST = 0;
		
		/// <summary> Notification value for MODIFY_DRAWING_VIEW_DRIVING_DIMENSION </summary>
		public const int PROJECT_VIEWS_AS_PRECISE = 1;
		
		/// <summary> Notification value for MODIFY_DRAWING_VIEW_DRIVING_DIMENSION </summary>
		public const int PROJECT_VIEWS_AS_RETAINED = 2;
		
		/// <summary> Notification value for MODIFY_DRAWING_VIEW_DRIVING_DIMENSION </summary>
		public const int DO_NOT_PROJECT_VIEWS = 3;
		
		/// <summary> Notification value for MODIFY_DRAWING_VIEW_DRIVING_DIMENSION </summary>
		public const int PROJECT_VIEWS_AS_SHADED = 4;
		
		/// <summary> Notification value for MODIFY_DRAWING_VIEW_DRIVING_DIMENSION </summary>
		public const int PROJECT_VIEWS_AS_FAST_OR_SHADED = 5;
		
		/// <summary> Only for internal use, Annotation clipboard format </summary>
		
		public const System.String ANNOTATION_FORMAT_NAME = "RENVONIX_ANNOTATION";
		
		/// <summary> Only for internal use, General table clipboard format </summary>
		
		public const System.String TABLE_FORMAT_NAME = "RENVONIX_GENERAL_TABLE";
		
		/// <summary> Only for internal use, Position table cell clipboard format </summary>
		
		public const System.String TABLE_CELL_FORMAT_NAME = "RENVONIX_TABLE_CELL";
		
		/// <summary> Only for internal use, Drawing View clipboard format </summary>
		
		public const System.String DRAWING_VIEW_FORMAT_NAME = "RENVONIX_DRAWING_VIEW";
		
		/// <summary>
		/// Each notification adjective is a separate instance built once with no arguments, so only
		/// the field it came from tells one notification from another.
		/// </summary>
		public static readonly ObservationAdjective TRANSFORM = new ObservationAdjective();
		
		public static readonly ObservationAdjective VISIBILITY = new ObservationAdjective();
		public static readonly ObservationAdjective BOM = new ObservationAdjective();
		public static readonly ObservationAdjective UPDATESEGMENTCOUNT = new ObservationAdjective();
		public static readonly ObservationAdjective EDITVIEWANNOTATION = new ObservationAdjective();
		public static readonly ObservationAdjective REMOVEANNOTATION = new ObservationAdjective();
		public static readonly ObservationAdjective REBUILDTHISVIEW = new ObservationAdjective();
		public static readonly ObservationAdjective DONOTREBUILDTHISVIEW = new ObservationAdjective();
		public static readonly ObservationAdjective TOGGLEDESIGNINEXPLORER = new ObservationAdjective();
		public static readonly ObservationAdjective CREATEAUXILLIARYVIEW = new ObservationAdjective();
		
		public static readonly ObservationAdjective RESTOREALIGNMENT = new ObservationAdjective();
		
		
		/// <summary>
		/// Notifications for creating or modifying partial and broken views; PartialViewAnnotation
		/// outlines the partial view.
		/// </summary>
		public static readonly ObservationAdjective CREATEMODIFYPARTIALVIEW = new ObservationAdjective();
		public static readonly ObservationAdjective CREATEMODIFYBROKENVIEW = new ObservationAdjective();
		public static readonly ObservationAdjective UPDATEMESHDATA = new ObservationAdjective();
		public static readonly ObservationAdjective MODIFY_FIGURE = new ObservationAdjective();
		public static readonly ObservationAdjective REFRESH_DRAWING_CANVAS = new ObservationAdjective();
		public static readonly ObservationAdjective REPROJECT_VIEWS = new ObservationAdjective();
		public static readonly ObservationAdjective DRAG_DIMENSION = new ObservationAdjective();
		public static readonly ObservationAdjective RETAIN_VIEWS_INSERT_SHEET = new ObservationAdjective();
		
		/// <summary> Notification for ObservationAdjective(MODIFY_DRAWING_VIEW_ON_DRAG_OPERATIONS_PROPERTY) with data set to one of :
		/// <para>DrawingSessionWU.NO_VIEW_REPROJECTION 
		/// DrawingSessionWU.FAST_VIEW_REPROJECTION 
		/// DrawingSessionWU.RETAIN_VIEW_REPROJECTION 
		/// DrawingSessionWU.SHADED_VIEW_REPROJECTION </para>
		/// </summary>
		public static readonly ObservationAdjective MODIFY_DRAWING_VIEW_DRIVING_DIMENSION = new ObservationAdjective();
		
		/// <summary> Notification for ObservationAdjective(MODIFY_DRAWING_VIEW_ON_SECTION_OPERATIONS_PROPERTY) with data set to one of :
		/// <para>true
		/// false</para>
		/// </summary>
		public static readonly ObservationAdjective DO_NOT_SECTION = new ObservationAdjective();
		
		/// <summary>
		/// Sent without documented data, unlike the adjectives above that list their data values.
		/// </summary>
		public static readonly ObservationAdjective ANNOTATION_SOURCE_UPDATED = new ObservationAdjective();
		
		/// <summary> Notification for ObservationAdjective(CHANGE_COSMETICTHREAD_DISPLAY) with data set to one of :
		/// <para>true to display
		/// false to not display</para>
		/// </summary>
		public static readonly ObservationAdjective CHANGE_COSMETICTHREAD_DISPLAY = new ObservationAdjective();
		
		/// <summary>
		/// Kept with the others so that undo and redo of a new sheet can be told apart from a
		/// normal sheet insert such as RETAIN_VIEWS_INSERT_SHEET.
		/// </summary>
		public static readonly ObservationAdjective UNDO_REDO_NEW_DRAWING_SHEET = new ObservationAdjective();
	}
}
