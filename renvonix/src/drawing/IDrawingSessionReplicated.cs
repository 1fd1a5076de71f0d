using System.Collections.Generic;
using com.renvonix.admin;
using com.renvonix.BOM;
using com.renvonix.design;
using com.renvonix.drawing;
using com.renvonix.engineering;
using com.renvonix.geometry;
using com.renvonix.net;
using com.renvonix.net.collaboration;
using com.renvonix.repository;
using com.renvonix.topology;
using com.renvonix.utils;
using com.objectspace.jgl;

namespace com.renvonix.drawing
{
	/// <summary>
	/// Each active drawing session has a 'server copy' and one or more
	/// replicated copies that act as a proxy to the original. By sending
	/// messages to the server copy (via IDrawingSession) clients can invoke
	/// changes on the server. Each such change is propagated back to all
	/// all replicated proxies using notifications (see IDrawingSessionListener).
	/// </summary>
	public interface IDrawingSessionReplicated : IReplicatedMethods
	{
		/// <summary>
		/// Add a general table to the target sheet.
		/// </summary>
		void addGeneralTable(IDrawingTable drgTable, IDrawingSheet drgSheet, PointUV position);

		/// <summary>
		/// Copy the source drawing views and paste it on to the target sheet with offset applied to its position.
		/// </summary>
		void copyPasteDrawingViews(List<IDrawingView> sourceDrawingViews, IDrawingSheet targetSheet, PointUV targetPosition);

		/// <summary>
		/// Duplicates a sequence of drawing sheet
		/// </summary>
		Sequence duplicateDrawingSheets(ref List<IDrawingSheet> sourceDrawingSheets);

		/// <summary>
		/// Load an image onto the current sheet.
		/// </summary>
		IImageView addImage(SerializableImage image, PointUV location);

		/// <summary>
		/// Create a detail view annotation.
		/// </summary>
		void addDetailViewAnnotation(DetailViewAnnotation annotation, Sequence viewDefinitionPrimitives, IDetailView ownerView, string oldDetailAnnotationName, bool updateDependentViews);

		/// <summary>
		/// Create a partial view annotation.
		/// </summary>
		void addPartialViewAnnotation(PartialViewAnnotation annotation, Sequence viewDefinitionPrimitives, IDrawingView ownerView);

		/// <summary>
		/// Creates a section annotation on the given view editing which view editing it is.
		/// </summary>
		void addBrokenOutSectionAnnotationAfterEdit(BrokenOutSectionAnnotation annotation, Sequence viewDefinitionPrimitiveSequence, IDrawingView owningView);

		/// <summary>
		/// Add a section view annotation. The input section line primitive chain is connected at either end.
		/// </summary>
		void addSectionViewAnnotation(SectionAnnotation annotation, Sequence viewDefinitionPrimitives, ISectionView ownerView, bool updateDependentViews, string oldSectionAnnotationName, bool projectView);

		/// <summary>
		/// Apply BOM view splits to split BOM views containing large number of rows into BOM views of their own
		/// maintaining arrangement.
		/// </summary>
		/// <param name="maxViewHeight">maximum allowed height for a BOM view.</param>
		void applyBOMViewSplits(double maxViewHeight);

		/// <summary>
		/// Assign view labels to the views in the input sequence.
		/// </summary>
		void assignViewLabels(Sequence views);
		
		/// <summary>
		/// Set the bill of materials to use.
		/// </summary>
		RepositoryVersionReference BOMTable { set; }
		
		/// <summary>
		/// break the parent-child alignment relationship between two aligned views. The child view is deep copied for this.
		/// </summary>
		void breakAlignment(IAlignedView alignedView);

		/// <summary>
		/// Center the input drawing view around the input point.
		/// </summary>
		void centerDrawingViewOnPoint(IDrawingView drawingView, PointUV centerPoint);

		/// <summary>
		/// Set the design config for a drawing view.
		/// </summary>
		void changeDrawingViewConfiguration(IDrawingView drawingView, int configId);

		/// <summary>
		/// From the table, clear contents of cell group.
		/// </summary>
		void clearCellContents(IDrawingTable drgTable, HashSet cellsToClear);

		/// <summary>
		/// Close the drawing session for annotation mode.
		/// </summary>
		void closeSessionForAnnotation();

		/// <summary>
		/// Create a sub-session of the bill of materials session.
		/// </summary>
		/// <param name="templateVersion">version of a template IRD file to use as the template for the sub-session.</param>
		IBOMTableSession createBOMTableSubSessionForDesign(RepositoryVersionReference templateVersion);

		/// <summary>
		/// Create a sub-session of the bill of materials session.
		/// </summary>
		/// <param name="version">version of a BOM table definition file. (.btpl)</param>
		IBOMTableSession createBOMTableSubSessionFromRepository(RepositoryVersionReference version);

		/// <summary>
		/// Create a broken view. The break primitive chain may have have multiple figures.
		/// </summary>
		void createBrokenView(IDrawingView view, Sequence viewBreakers);

		/// <summary>
		/// Create a aligned views of the selected views on their respective sheets and align them to the principal 
		/// view's corresponding projection line or a projection line selected during creation. Also perform hidden 
		/// line removal processing. Input map must map selected views to unabsented clipper primitive chains. 
		/// </summary>
		void createDependentViews(Sequence selectedViews, IDrawingView principalView, HashMap viewPositionsMap, HashMap viewTransformsMap, bool createDesignDimensions, bool showHiddenLines, bool showTangentEdges, bool createCenterMarks, bool createCenterLines, bool createBendCenters, bool createHoleCallouts, bool createExternalThreadCallouts, bool createCosmeticThreads, bool createExplodedAuxData);

		/// <summary>
		/// Create a partial view within the input drawing view. The supplied primitives define the boundary of the partial view.
		/// </summary>
		void createPartialView(IDrawingView view, Sequence primitiveChain);

		/// <summary>
		/// Create a broken out section within the input drawing view. The supplied primitives define the boundary of the rectangular break.
		/// </summary>
		void createBrokenOutSectionAnnotation(IDrawingView view, Sequence primitives, double sectionDepth, BrokenOutSectionDepthType depthType, bool hideBoundary);

		/// <summary>
		/// Delete the input drafting components.
		/// </summary>
		void deleteDraftingObjects(HashMap hashMap, IBusyBodyContextObject busyBodyContextObj);

		/// <summary>
		/// Insert an auxilliary view on the input sheet. Applies position of input target view using input projection line and perform hidden line removal processing.
		/// </summary>
		IDrawingView insertAuxilliaryViewOnSheet(IDrawingSheet sheet, IDrawingView view, LineUV projectionLine, bool useThirdAngleProjection, bool showAsFlatPattern, bool usePluginToInsertView, bool createCenterMarks, bool createCenterLines, bool createBendCenters, bool createCircularPatternCenters, bool createLinearPatternCenters, bool createHoleCallouts, bool createExternalThreadCallouts, bool createCosmeticThreads, bool createExplodedViewAuxData, bool projectDesignDimensions, bool showHiddenLines, bool showTangentEdges, bool projectView, bool showShadedFaces, string viewName, bool showBusyBodyProgress);

		/// <summary>
		/// Insert an auxilliary view on the input sheet. Applies position of input target view using input transform and perform hidden line removal processing.
		/// </summary>
		IDrawingView insertAuxilliaryViewOnSheet(IDrawingSheet sheet, IDrawingView view, TransformXYZ auxilliaryTransform, bool useThirdAngleProjection, bool showAsFlatPattern, bool usePluginToInsertView, bool createCenterMarks, bool createCenterLines, bool createBendCenters, bool createCircularPatternCenters, bool createLinearPatternCenters, bool createHoleCallouts, bool createExternalThreadCallouts, bool createCosmeticThreads, bool createExplodedViewAuxData, bool projectDesignDimensions, bool showHiddenLines, bool showTangentEdges, bool projectView, bool showShadedFaces, string viewName, bool showBusyBodyProgress);

		/// <summary>
		/// Create center decorators for the eligible edges in the drawing view.
		/// </summary>
		void insertCentersForView(IDrawingView view);

		/// <summary>
		/// Insert a column into the target cell.
		/// </summary>
		void insertColumn(IDrawingTable drgTable, ITableCell columnLabelCell, int insertLocation);

		/// <summary>
		/// Create cosmetic thread edges for applicable cylindrical faces in the drawing view.
		/// </summary>
		void insertCosmeticThreadsForView(IDrawingView view);

		/// <summary>
		/// Insert a detail view on the input sheet. Applies position of input view using position of input view centroid using input boundary primitive chain and 
		/// perform hidden line removal processing.
		/// </summary>
		IDrawingView insertDetailViewOnSheet(IDrawingSheet sheet, IDrawingView view, Sequence primitiveChain, bool useThirdAngleProjection, string viewIdentifier, PointUV pickPoint, bool projectView, bool showShadedFaces);

		/// <summary>
		/// Create external thread callouts for applicable cylindircal faces in the drawing view.
		/// </summary>
		void insertExternalThreadCalloutsForView(IDrawingView view);

		/// <summary>
		/// Create hole annotations for applicable cylindircal faces in the drawing view.
		/// </summary>
		void insertHoleAnnotationsForView(IDrawingView view);

		/// <summary>
		/// Insert a row into the target cell.
		/// </summary>
		void insertRow(IDrawingTable drgTable, ITableCell rowLabelCell, int insertLocation);

		/// <summary>
		/// Insert a section view on the input sheet. Applies position of the input view using input section line primitive chain and perform hidden line removal processing.
		/// </summary>
		IDrawingView insertSectionViewOnSheet(IDrawingSheet sheet, IDrawingView view, bool useThirdAngleProjection, LineUV planeDefinitionLine, Sequence primitives, bool mustReversePrimitives, string viewIdentifier, bool projectView, bool showShadedFaces, SectionViewType sectionViewType, ViewAlignmentOrientation alignmentOrientation);

		/// <summary>
		/// Load the target view bodies from the input member. Either 'updateDependencies' or 'updateDesignVersion' must be true.
		/// </summary>
		bool loadBodiesForView(IDrawingView view, Guid memberGuid, bool updateDependencies, bool updateDeignVersion);

		/// <summary>
		/// Load the input design version for the drawing views.
		/// </summary>
		void loadDesignForDrawings(RepositoryVersionReference subVersion, int? configID);

		/// <summary>
		/// Load the drawing session & sheet sessions for all the sheets on the drawing.
		/// </summary>
		void loadDesignSessions();

		/// <summary>
		/// Merge the adjacent selected cells and create a merged table cell.
		/// </summary>
		void mergeTableCells(HashSet cellsToMerge, IDrawingTable drawingTable);

		/// <summary>
		/// Modify properties of center decorator.
		/// </summary>
		void modifyCenterFigure(IDecoratorPrimitive primitive, IDrawingView owningView, int modifiedPointID, double modifiedExtension, double originalExtension);

		/// <summary>
		/// Modify properties of center-line decorator.
		/// </summary>
		void modifyCenterLineProperties(IDecoratorPrimitive primitive, CenterLineBundle newBundle, IDraftingComponent parent);

		/// <summary>
		/// Modify the conflicting or added styles in the document, to the new specification.
		/// </summary>
		void modifyDimensionStyles(OrderedMap existingDimStyles, OrderedMap addedDimStyles, HashSet modifiedDimStyleIds, HashSet deletedDimStyleIds);

		/// <summary>
		/// Modify properties of external threads in a drawing view.
		/// </summary>
		void modifyExternalThreadProperties(HashMap externalThreads, bool useDefaultValues, int minorDiaRadialLayerId, int minorDiaAxialLayerId, int threadEndLayerId, bool runoutVisible, AngleUV startAngle, AngleUV emptyAngle);

		/// <summary>
		/// Modify header edges' properties on a sheet or on a table.
		/// </summary>
		void modifyHeaderProperties(Container collection, EntityHeaderPropertiesDelta headerPropertiesDelta);

		/// <summary>
		/// Modify properties of internal threads in a drawing view.
		/// </summary>
		void modifyInternalThreadProperties(HashMap internalThreads, bool useDefaultValues, int minorDiaRadialLayerId, int minorDiaAxialLayerId, AngleUV startAngle, AngleUV emptyAngle);

		/// <summary>
		/// Modify the sheet size and style of the sheet provided. Predefined arguments like blanksheetindex, usetemplate, etc are used to keep track of the template reference
		/// which was used to create the input sheet. Modify the scale of the sheet for the provided scale numerator and scale denominator argument. The input sequence contains
		/// the tagged field instances to modify on the sheet.
		/// </summary>
		void modifySheet(IDrawingSheet sheet, RepositoryVersionReference templateRvr, bool hasTemplateChanged, int blankSheetIndex, bool useBlankSheet, double scaleNumerator, double scaleDenominator, string sheetName, Sequence taggedFieldInstances, UserContext userContext, ExtentUV sheetSize, bool updateConflictingDimStyles, bool retainTemplateLayers);

		/// <summary>
		/// Change the vertical alignment property of the cells to the input value.
		/// </summary>
		void modifyTableCellVerticalAlignment(IDrawingTable drgTable, HashSet cells, int vertAlignment);

		/// <summary>
		/// Modify the target drawing table cell contents to the new input text string.
		/// </summary>
		void modifyTableCellContents(IDrawingTable drgTable, HashSet cells, Pair propertyPair);

		/// <summary>
		/// For the given drawing cell group modify the fonts to target font.
		/// </summary>
		void modifyTableCellsFont(IDrawingTable drgTable, HashSet cellsToModify, System.Drawing.Font newFont);

		/// <summary>
		/// Recreate the primitive chains for detail, partial and section views.
		/// </summary>
		void modifyViewDefiningFigure();

		/// <summary>
		/// Translate the input annotations by offset vector, project onto their current plane and re-position their moveable note if applicable 
		/// to maintain constant radial distance from its origin.
		/// </summary>
		void moveAnnotation(Container annotationHolders, AnnotationMoveInfoHolder moveInfoHolder, bool annotationSourceUpdated);

		/// <summary>
		/// Moves sheetinhabitant to a target sheet. Moves the associated view and the annotaions and notes.
		/// </summary>
		void moveSheetInhabitantTo(IDrawingSheet targetSheet, ISheetInhabitant sheetInhabitant);

		/// <summary>
		/// Create a new BOM view definition on the input sheet and position it at the input position. Optional arguments
		/// are scale numerator, scale denominator, first row number and last row number in the BOM table. Uses BOM builder
		/// to extract the required column values from the IDR to be shown on the view. Applies automatic split between
		/// two views in a case there are large number of rows to be displayed on the BOM view.
		/// </summary>
		IBOMView newBOMView(IDrawingSheet sheet, PointUV viewOrigin, string name, double scaleNumerator, double scaleDenominator, int firstRow, int lastRow, EntityHeaderProperties headerProperties = null);

		/// <summary>
		/// Create a new empty sheet in the current drawing based on a sheet template RVR. Optionally set the new sheet
		/// as the current sheet. If a non-default sheet template was used to create the sheet a size may also be specified.
		/// </summary>
		void newEmptySheet(string name, RepositoryVersionReference templateRvr, int blankSheetIndex, bool useBlankSheet, Sequence newEntityLayers, double scaleNumerator, double scaleDenominator, Sequence taggedFieldInstances, UserContext userContext, ExtentUV drawingSheetSize, bool updateConflictingDimStyles, bool keepConflictingLayers, bool retainTemplateLayers, bool setAsActive = true);

		/// <summary>
		/// Create a new general table on the input sheet with a given number of rows, columns and row heights&columns widths.
		/// Cell text can be inserted into the tables using the 'data' Sequence passed in.
		/// </summary>
		IDrawingTable newGeneralTable(IDrawingSheet drgSheet, int nRows, int nColumns, double rowHeight, double columnWidth, Sequence tableData);

		/// <summary>
		/// Refresh the drawing canvas.
		/// </summary>
		void newRefreshDrawingCanvas();

		/// <summary>
		/// Create a new principal view on the input sheet using the input version. The principal view is populated
		/// with the edges corresponding to the input view type. Also perform hidden line removal processing.
		/// </summary>
		IPrincipalView newPrincipalView(IDrawingSheet sheet, RepositoryVersionReference version, IAssemblyExplodedView selectedExplodedView, int activeConfigurationID, string viewConfigurationName, PlaneHolderXYZ viewPlane, TransformXYZ viewTransform, PointUV viewOrigin, double scaleNumerator, double scaleDenominator, bool matchSheetScaleToViewScale, string name, bool showHiddenLines, bool showCenterMarksAndLines, bool showTangentEdges, bool showWithPerspective, bool showViewTitle, bool showExploded, bool showAsFlatPattern, bool showSacle, string viewName, bool createCenterMarks, bool createCenterLines, bool createBendCenters, bool createCircularPatternCenters, bool createLinearPatternCenters, bool createHoleCallouts, bool createExternalThreadCallouts, bool createCosmeticThreads, bool createExplodedViewAuxData, bool projectDesignDimensions, bool projectView, bool showShadedFaces, bool addToSheet, bool isFrontView, bool showBusyBodyProgress);

		/// <summary>
		/// Offset the input table by the input vector.
		/// </summary>
		void offsetDrawingTable(IDrawingTable drawingTable, VectorUV offsetVector);

		/// <summary>
		/// Translate the input sheet inhabitants by raw offset vector and project onto their respective sheet planes.
		/// </summary>
		void offsetSheetInhabitants(Sequence sheetInhabitants, VectorUV rawOffsetVector, bool updateMeshData = false);

		/// <summary>
		/// Paste the cell contents of the set of source cells to the destination cell.
		/// </summary>
		void pasteTableCellContents(ITableCell destinationCell, Sequence sourceCells, IDrawingTable drawingTable);

		/// <summary>
		/// Returns a sequence of new entity layer objects in which repeated drafting layers have been renamed with a
		/// unique index appended to guarantee uniqueness.
		/// Also the conflicting layers with undefined settings are allocated settings inline with predefined layers.
		/// </summary>
		Sequence prepareNewEntityLayers(Sequence entityLayers, Sequence entityLayersNames, Sequence entityLayersIDs, OrderedMap clashingAndNewEntityLayers, bool keepConflictingLayers);

		/// <summary>
		/// Remove the drawing table off the drawing sheet.
		/// </summary>
		void removeDrawingTable(IDrawingTable drgTable);

		/// <summary>
		/// Remove a row or a column from the target cell.
		/// </summary>
		void removeRowsColumns(IDrawingTable drgTable, Sequence selectedCells);

		/// <summary>
		/// Remove the referenced sheet from the current drawing.
		/// </summary>
		void removeSheet(IDrawingSheet sheet);

		/// <summary>
		/// Remove the referenced view from its sheet.
		/// </summary>
		void removeView(ISheetInhabitant view);

		/// <summary>
		/// Renames a drawing view title.
		/// </summary>
		void renameView(IDrawingView view, string viewTitleIdentifier, string viewTitleFormat, bool viewTitleOverridden);

		/// <summary>
		/// Reorder selected sheets in drawings session. Entity layers of the previous sheets are renumbered, consequently.
		/// The sequence of sheets after reordering are restored over the sheets following reordering.
		/// </summary>
		void reorderSheets(Sequence sheetsAfterReordering, Sequence sheetsBeforeReordering);

		/// <summary>
		/// Reproject the target view design dimensions. The input 'addOnlyNewDimension' boolean indicates whether to get the existing
		/// dimensions from metadata or not.
		/// </summary>
		void reProjectDesignDimensions(IDrawingView view, bool addOnlyNewDimensions);

		/// <summary>
		/// Reproject the input target views for those who are out of date (Design version or ModificationDate of drawing has
		/// changed since last projection. Views having the same design and reference design version as the updated are included
		/// in reprojection unless explicitly specified to be excluded.
		/// The optional parameter 'isReprojectingAllOutdatedViews' can have following values-
		/// True- if the command is run to project at once all the design outdated views in the drawing.
		/// False- if the command is run to update individual outdated view through context menu or Drawing Display section.
		/// Null- if the command is run internally.
		/// </summary>
		bool reprojectViews(Sequence viewsToProject, bool defaultUpdate, int projectViewMode, bool? isReprojectingAllOutdatedViews, bool isProjectingUptodateFHLViewsAtOpening = false);

		/// <summary>
		/// Resize the table by the input resize vector. 
		/// </summary>
		void resizeDrawingTable(IDrawingTable drgTable, VectorUV resizeVector);

		/// <summary>
		/// Break the alignment of the input aligned section view and make the input view coordinates and orientation the same as primary view.
		/// If force flag is true realign the section views to primary view even if their shape deviates from their initial shape (due to their edit
		/// and various alignment break and revive operations).
		/// </summary>
		void restoreAlignment(IAlignedView alignedView, bool forceRealignment = false);

		/// <summary>
		/// Set the alignment orientation of the input section view.
		/// </summary>
		void setAlignmentOrientation(ISectionView sectionView, ViewAlignmentOrientation alignmentOrientation);

		/// <summary>
		/// Clone the view design(s) of the annotation owning visible section views and hide the source designs. Remove the old design version projected visible section views
		/// and project design in its place with updated fly out direction. Define creation parameters to build dependent annotations (note pushpin and witness lines), if requested.
		/// </summary>
		void reverseSectionView(IAnnotationHolder sectionAnnotationHolder);

		/// <summary>
		/// Clone the view designs and reverse section annotation to match with the new view design. Define creation parameters to build section annotation
		/// on the source section view, if requested. Remove the old design version projected source section view and project in its place with updated fly
		/// out direction. If the input section view is an aligned section view, remove all other associated aligned section views and realign the projected
		/// aligned section view with the source section view.
		/// </summary>
		void reverseSectionView(ISectionView sectionView);

		/// <summary>
		/// Change the active sheet to the input sheet. This action brings keeps track of the currently active sheet for future use.
		/// </summary>
		void setActiveSheet(IDrawingSheet activeDrawingSheet);

		/// <summary>
		/// Sets the owner for the annotation being defined so that the annotation can register itself as a dependent of 
		/// the owner and receive updates if needed. For instance a section or detail view may want to register old design versions against itself.
		/// </summary>
		void setCachedAnnotationOwner(object owner);

		/// <summary>
		/// Change visibility of target BOM view.
		/// </summary>
		void setBOMViewVisibility(IBOMView bomView, bool visibility);

		/// <summary>
		/// Set the candidates for reprojection of the views that are out of date (referring to outdated or different Assembly design version-
		/// OverridenAssemblyProjectionMembers).
		/// </summary>
		HashMap setCandidatesForReprojection();

		/// <summary>
		/// Can be Inside, Outside, All
		/// </summary>
		void setDrawingTableBorderType(IDrawingTable drgTable, int borderType);

		/// <summary>
		/// Makes the drawing view bodies visible/invisible.
		/// </summary>
		void setMembersVisibility(Sequence members, IDrawingView view, bool visibility);

		/// <summary>
		/// Makes the drawing view sub-assemblies visible/invisible. HCM for SAHV.
		/// </summary>
		void setMembersVisibility(Sequence members, bool visibility);

		/// <summary>
		/// Makes the multiple sheet notes visible/invisible.
		/// </summary>
		void setAnnotationsVisibility(List<Annotation> annotations, bool newVisibility);

		/// <summary>
		/// Sets the members of the target view or sub-assembly as capable of section cut.
		/// Used by authors to exclude members from being included in a Cut List.
		/// </summary>
		void setMembersCanSection(Sequence members, IDrawingView view, bool canSection);

		/// <summary>
		/// A common function to set the size of the rows and columns of the drawing table to the library object contents.
		/// </summary>
		void setRowColumnSize(HashSet tableCells, IDrawingTable drgTable, double value, int parameter);

		/// <summary>
		/// Sets the visibility of a sheet inhabitant.
		/// </summary>
		void setSheetInhabitantVisible(ISheetInhabitant sheetInhabitant, bool visible);

		/// <summary>
		/// Sets the scale of a sheet inhabitant.
		/// </summary>
		void setSheetInhabitantScale(ISheetInhabitant sheetInhabitant, double scaleDenominator, double scaleNumerator);

		/// <summary>
		/// Set the content of the cell of a table.
		/// </summary>
		void setTableCellContent(ITableCell tableCell, IDrawingTable drgTable, string contentText);

		/// <summary>
		/// Specify whether the tangent and hidden edges of the drawing view are to be hidden, progressively. Do not honor hidden line projection.
		/// </summary>
		void hideEdges(IDrawingView view, bool hideEdges);

		/// <summary>
		/// Specify whether the hidden lines of the drawing view are to be shown, progressively.
		/// </summary>
		void showHiddenLines(IDrawingView view, bool showHiddenLines);

		/// <summary>
		/// Specify whether the tangent edges of the drawing view are to be shown, progressively.
		/// </summary>
		void showTangentEdges(IDrawingView view, bool showTangentEdges);

		/// <summary>
		/// Specify whether the auxiliary data corresponding to exploded view is to be shown, progressively.
		/// </summary>
		void showExplodedViewAuxData(IDrawingView view, bool showExplodedViewAuxData);

		/// <summary>
		/// Specify whether the shaded faces of the drawing view are to be shown, progressively.
		/// </summary>
		void showShadedFaces(IDrawingView view, bool showShadedFaces);

		/// <summary>
		/// Specify whether the drawing view is to be shown with perspective.
		/// </summary>
		void showWithPerspective(IDrawingView view, bool showWithPerspective);

		/// <summary>
		/// Open the target view design in the design session.
		/// </summary>
		void showViewDesignInExplorer(IDrawingView view);

		/// <summary>
		/// Specify whether the view scale notes are displayed or not.
		/// </summary>
		void showViewScaleNote(ISheetInhabitant sheetInhabitant, bool showViewScaleNote);

		/// <summary>
		/// Unmerge the selected cells. 
		/// </summary>
		void unmergeTableCells(HashSet selectedCells, IDrawingTable drawingTable);

		/// <summary>
		/// Update the 2D block definition extents based on the extents of the figures in the referenced designs.
		/// </summary>
		void updateBlockDefinitionExtents(IDrawingView view);

		/// <summary>
		/// Update the hatch properties of the selected member.
		/// </summary>
		void updateHatch(IDrawingView drawingView, Hatch hatch, bool autoOffsetHatchAngles, AngleUV hatchingAngleOffset, bool useModelPattern, object targetInstance, bool oldUseModelPattern);

		/// <summary>
		/// Refreshes the visibility of the hole annotations for current view.
		/// </summary>
		void updateHoleAnnotations(IAnnotationHolder annotationHolder, IDrawingView view);

		/// <summary>
		/// Adjust hidden cells.
		/// </summary>
		void updateTableCellDimension(IDrawingTable table, ITableCell tableCell, VectorUV movementVector);

		/// <summary>
		/// Returns a sequence of drafting entities from the active sheet of the drawing which use the specified layer.
		/// </summary>
		Sequence getElementsForLayer(int layerId);
	}
}
