using System;
using com.renvonix.geometry;
using com.renvonix.engineering;
using com.renvonix.utils;
using com.objectspace.jgl;
using com.renvonix.net;

namespace com.renvonix.drawing
{
	/// <summary>
	/// Functionality & constant IDrawingWorkspace providing support for drawings, sheets and various entities in a drawing.
	/// </summary>
	public interface IDrawingWorkspace : IEngineeringWorkspace, IDimensionStylesProvider
	{
		/// <summary>
		/// Export a drawing table to CSV format
		/// </summary>
		void exportDrawingTable(IDrawingTable drgTable, String fileName);

		/// <summary>
		/// Returns a sequence containing the BOM table views on the active sheet.
		/// </summary>
		Sequence BOMViewsOnActiveSheet { get; }

		/// <summary>
		/// Fetch the default center-line bundle for the drawing session.
		/// </summary>
		CenterLineBundle DefaultCenterLineBundle { get; }
		
		/// <summary>
		/// Returns the DetailingOptions object that corresponds to the usage of a Drawing Project.
		/// </summary>
		/// 
		/// <returns>the DetailingOptions object that corresponds to the usage of a Drawing Project</returns>
		DetailingOptions DetailingOptions { get; }

		/// <summary>
		/// Returns object which encapsulates the current state of drawing display options.
		/// </summary>
		/// 
		DrawingDisplayOptions DrawingDisplayOptions { get; }

		/// <summary>
		/// Returns object which encapsulates the state of how to generate cosmetic threads when projecting member views.
		/// </summary>
		ThreadRepresentationOptions ThreadRepresentationOptions { get; }

		/// <summary>
		/// Return true if FHL projection is enabled for the session.
		/// </summary>
		bool EnableFHL { get; }

		/// <summary>
		/// Returns the drawing- the root object of an .ird object.
		/// </summary>
		/// <returns>An IDrawing instance which represents a Drawing object.</returns>
		IDrawing OwnedDrawing { get; }
		
		/// <summary>
		/// Returns true for client applications that cache drawing data and can employ lazy loading.
		/// </summary>
		bool LightLoadCapable { get; }
		
		/// <summary>
		/// Export the current state of this drawing session to a byte array.
		/// </summary>
		sbyte[] exportToByteArray();

		/// <summary>
		/// Export the current state of this drawing session to a .dwg file.
		/// AutoCad file format versions:
		/// 11//0
		/// 1997//1
		/// 2000//2
		/// 2004//3
		/// 2007//4
		/// 2010//5
		/// AutoCad export types:
		/// 2D//0
		/// 3D//1
		/// </summary>
		void exportToAutoCadFile(String filename, int version, int type, bool isShowingAnnotations, IBusyBodyContextObject key);

		/// <summary>
		/// Export the current state of this drawing session to a .STEP file.
		/// </summary>
		void saveToSTEP(String filename);

		/// <summary>
		/// Terminate a drawing session.
		/// </summary>
		void terminate();
	}

	/// <summary>
	/// Constants for IDrawingWorkspace
	/// </summary>
	public struct IDrawingWorkspace_Fields
	{
		/// <summary>
		/// Key value of the BOM_VIEW_MAX_HEIGHT setting in EnvironmentSettings.ini
		/// </summary>
		public const String BOM_VIEW_MAX_HEIGHT = "BOM View Max Height";
	}
}
