using System;
using com.renvonix.BOM;
using com.renvonix.engineering;
using com.renvonix.geometry;
using com.renvonix.net;
using com.renvonix.repository;
using com.renvonix.utils;
using com.objectspace.jgl;
using System.Collections.Generic;

namespace com.renvonix.drawing
{
	/// <summary>
	/// Represents a 2D blueprint allowing engineering drawings to be created.
	/// </summary>
	public interface IDrawingSheet : IDraftingComponent, IRemoteNameProducer
	{
		/// <summary>
		/// Get the extents of the drawing sheet.
		/// </summary>
		ExtentUV DrawingSheetSize { get; }
		
		/// <summary>
		/// Index of the blank sheet. -1 if not a blank sheet.
		/// </summary>
		int BlankSheetIndex { get; }
		
		/// <summary>
		/// Gets a sequence holding the drawing sheet's annotation holders including detail view and section view annotation holders.
		/// </summary>
		Sequence AllAnnotationHolders { get; }

		/// <summary>
		/// Gets a sequence holding the drawing sheet's dimensions including detail view dimensions and section view dimensions.
		/// </summary>
		Sequence AllDimensions { get; }

		/// <summary>
		/// Gets the alignment target list for the selected template alignment shape.
		/// </summary>
		List<IAlignmentTarget> TemplateAlignmentTargets { get; }

		/// <summary>
		/// Gets the IBlockInstance representing the selected template in the standards library.
		/// </summary>
		IBlockInstance TemplateBlockInstance { get; }

		/// <summary>
		/// Gets a sequence holding the bill of materials views.
		/// </summary>
		Sequence BOMViews { get; }

        /// <summary>
        /// Design version refers to the design based on which the drawing views are created.
        /// </summary>
        RepositoryVersionReference DesignVersion { get; }

        /// <summary>
        /// Design configuration id.
        /// </summary>
        int? DesignVersionConfigID { get; }

        /// <summary>
        /// Gets a sequence containing the drawing views in the drawing.
        /// </summary>
        Sequence DrawingViews { get; }

        /// <summary>
        /// Gets a sequence containing all the callouts on the drawing sheet.
        /// </summary>
        Sequence Callouts { get; }

        /// <summary>
        /// Gets a sequence holding the inhabitants of the drawing sheet.
        /// </summary>
        Sequence Inhabitants { get; }

        /// <summary>
        /// Owning drawing of this sheet. IDrawingWorkspace.OwnedDrawing returns the same IDrawing
        /// type, so a sheet can be traced back to its drawing without a session lookup.
        /// </summary>
        IDrawing Owner { get; }

        /// <summary>
        /// Get the sequence of image views on the drawing sheet.
        /// </summary>
        Sequence ImageViews { get; }

        /// <summary>
        /// Get a sequence of tables
        /// </summary>
        Sequence getTables();

        /// <summary>
        /// Get the version reference to the sheet template. Empty string if a sheet template was not used.
        /// </summary>
        String TemplateStringReference { get; }
        
        /// <summary>
        /// True if a blank sheet is used.
        /// </summary>
        bool UseBlankSheet { get; }
		
		/// <summary>
		/// Gets the total extents of sheet view.
		/// </summary>
		ExtentUV getExtents(bool includeReferenceGeometry, bool includeTaggedInstances);

		/// <summary>
		/// Returns a sequence of sheet inhabitants in the design and sub-assemblies at the time of its projection.
		/// </summary>
		Sequence getInhabitantsForVersion(RepositoryVersionReference version);

		/// <summary>
		/// Return true or false depending upon the storage of a FHL View in the AnnotationHolders Array List
		/// </summary>
		bool hasFHLViews();

		/// <summary>
		/// Check if any PHL view on the sheet contains visible hidden lines.
		/// </summary>
		bool hasPHLViewWithVisibleHiddenLines();

		/// <summary>
		/// Returns nothing, so the result lands in the supplied destinationFormat. Callers must
		/// pass a live instance they own, and expect its current settings to be overwritten with
		/// this sheet's distance format rather than merged.
		/// </summary>
		void prepareDistanceMeasurementFormat(MeasurementFormat destinationFormat);
	}
}
