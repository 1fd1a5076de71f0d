/*
 * Named drawing document contract. It holds sheets, drawing views, BOM views, parameters, block
 * definitions and entity layers. It finds sheets by index and indexes by sheet, and runs bool
 * checks across all views.
 */
#region

using com.renvonix.utils;
using com.renvonix.engineering;
using com.objectspace.jgl;
using com.renvonix.net;
using com.renvonix.design;
using com.renvonix.drawing;
using com.renvonix.repository;

#endregion



namespace com.renvonix.drawing
{
    public interface IDrawing : IRemoteNameProducer
    {
        /// <summary>
        /// Three bool checks across the drawing's views, each taking no arguments.
        /// </summary>
        bool areAnyUnprojectedLegacyViews();
        bool areAnyViewsMarkupOnly();
        bool areAnyViewsOutdated();
        Sequence BOMViews { get; }
        int CurrentEntityLayerId { get; }
        int CurrentDimensionEntityLayerId { get; }
        IBlockDefinitionLibrary Definitions { get;}
        Sequence DrawingViews { get; }
        /// <summary>
        /// The layer manager and the layer sequence both have setters.
        /// </summary>
        EntityLayerManager EntityLayerManager {get; set;}
        Sequence EntityLayers {get; set;}
        string getDefaultDrawingName();
        /// <summary>
        /// The index of a sheet and the sheet at an index are looked up by separate calls.
        /// </summary>
        int getIndexOfSheet(IDrawingSheet sheet);
        /// <summary>
        /// The block entity is untyped and is searched for against a given sheet.
        /// </summary>
        IDraftingComponent getOwningDraftingComponent(object blockEntity, IDrawingSheet sheetToCheck);
        IDrawingSheet getSheetByIndex(int index);
        IDrawingWorkspace Owner { get; }
        Sequence Parameters { get; }
        Sequence Sheets { get; }
        /// <summary>
        /// The projection mode is a plain int with a setter.
        /// </summary>
        int ViewProjectionMode { get; set; }
        Sequence ViewsToReproject { get; set; }
    }
}
