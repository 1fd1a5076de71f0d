/*
 * Engineering session for a drawing that also replicates. It covers sheet selection, BOM table
 * sub-sessions, loading designs, layers, hatches, decorators on projected topology, member
 * visibility and isolation per view, and tagged field updates. It leads to drafting sessions,
 * found per block definition or per drafting component. It also leads to designs and BOM tables,
 * found by repository version.
 */
#region

using System.Collections.Generic;
using com.renvonix.admin;
using com.renvonix.BOM;
using com.renvonix.engineering;
using com.renvonix.geometry;
using com.renvonix.net;
using com.renvonix.net.collaboration;
using com.renvonix.utils;
using com.renvonix.design;
using com.objectspace.jgl;
using com.renvonix.repository;

#endregion

// define the interface for flat drawing capabilities

namespace com.renvonix.drawing
{
    public interface IDrawingSession : IEngineeringSession, IReplicatingSession, IDrawingSessionReplicated
    {
        /// <summary>
        /// The active sheet can be set by index or, through the NonReplicated setter, by sheet
        /// object. It is read back through ActiveSheetIndex or getActiveSheet.
        /// </summary>
        int ActiveSheetByIndex { set;}
        int ActiveSheetIndex { get; }
        IDrawingSheet ActiveSheetNonReplicated { set;}
        /// <summary>
        /// Takes a jgl HashSet of layers and the block definition they belong with.
        /// </summary>
        void addEntityLayers(HashSet entityLayers, IBlockDefinition blockDefinition);
        bool areAnyViewsMarkupOnly();
        IBOMTableSession BOMTableSession { get; }
        Sequence BOMViews { get; }
        void changeLayerProperties(HashMap layerPropertiesMap, Sequence entityLayers);
        /// <summary>
        /// The map pairs entities to hatch owners; a source hatch is passed as well.
        /// </summary>
        void createHatch(HashMap entitiesToHatchOwnerMap, Sequence hatchPrimitives, Hatch sourceHatch);
        void closeChangeTransaction();
        /// <summary>
        /// Both BOM sub-session factories take a busyBodyKey. One takes a template version for a
        /// design, the other a BOM table version.
        /// </summary>
        IBOMTableSession createBOMTableSubSessionForDesign(RepositoryVersionReference templateVersion, IBusyBodyContextObject busyBodyKey);
        IBOMTableSession createBOMTableSubSessionFromRepository(RepositoryVersionReference BOMTableVersion, IBusyBodyContextObject busyBodyKey);
        void createIntersectionDecorator(Sequence firstProjTopologyProperties, Sequence secondProjTopologyProperties);
        IDrawingWorkspace Workspace { get; }
        int? ModifiedTemplateDefaultDimStyleId { get; }
        IDrawingSheet getActiveSheet();
        IDraftingComponent getCachedAnnotationOwner();
        ExtentUV getApproximateViewExtents(TransformXYZ viewTransform, IDrawingView principalView);
        Sequence getBOMViewSplitRows(IBOMTableSession bomTableSession, bool appendNewRows, double maxViewHeight);
        /// <summary>
        /// Both version lookups take a forceCreation flag.
        /// </summary>
        IDesign getDesignForVersion(RepositoryVersionReference version, bool forceCreation);
        IBOMTable getBOMTableForVersion(RepositoryVersionReference version, bool forceCreation);
        /// <summary>
        /// Finds a design by BOM record id rather than by repository version.
        /// </summary>
        IDesign geDesignForBomRecordId(BOMRecordID bomRecordId);
        IDraftingSession getDraftingSessionForBlockDefinition(IBlockDefinition blockDefinition);
        IDraftingSession getDraftingSessionForComponent(IDraftingComponent component);
        EntityHeaderProperties getEdgeSegmentHeaderProperties(IRemote segment);
        /// <summary>
        /// Both member checks take the member and the view, so the result can differ per view.
        /// </summary>
        bool getMemberCanSectionCut(IDesignMember member, IDrawingView view);
        bool getMemberVisibility(IDesignMember member, IDrawingView view);
        /// <summary>
        /// The view notation is chosen by a System.Type rather than an instance.
        /// </summary>
        string getNextViewNotation(System.Type viewClass);
        void insertCenterBetweenProjectedTopologies(Sequence firstProjTopologyProperties, Sequence secondProjTopologyProperties);
        /// <summary>
        /// Loading takes a bool, while stopLoadingThread and unlockDesignLoader take no arguments.
        /// </summary>
        void loadDesignsInNewThread(bool inputValue);
        void modifyHatch(Hatch oldHatch, Hatch newHatch);
        /// <summary>
        /// Takes both the leader target object and its Guid, an XYZ location indicator and a sheet
        /// pick tolerance.
        /// </summary>
        IPointHolderXYZ newAssociatedLeaderPointHolderXYZ(IDraftingComponent annotationOwner, IRemote leaderTargetObject, Guid leaderTargetGuid,
            PointXYZ leaderTargetLocationIndicator, double sheetPickTolerance);
        Sequence newProjectedFHLSilhouetteEdgesForMeshes(Sequence silhouetteEdgeMeshDataWrappers, IDrawingView drawingView, IDesignMember designMember);
        ISerializedWorkspace newSerializedWorkspace();
        /// <summary>
        /// Takes a non-generic IEnumerator rather than a Sequence.
        /// </summary>
        void newRefineProjectedEdge(System.Collections.IEnumerator selectedElements);
        /// <summary>
        /// The four show calls share one shape: topology source, source member Guid, view, and a
        /// visible flag.
        /// </summary>
        void newShowCenterForEntity(IRemote topologySource, Guid sourceMemberGuid, IDrawingView drawingView, bool visible);
        void newShowCosmeticThreadForEntity(IRemote topologySource, Guid sourceMemberGuid, IDrawingView drawingView, bool visible);
        void newShowHoleAnnotationForEntity(IRemote topologySource, Guid sourceMemberGuid, IDrawingView drawingView, bool visible);
        void newShowExternalThreadCalloutForBoss(IRemote topologySource, Guid sourceMemberGuid, IDrawingView drawingView, bool visible);
        void openChangeTransaction();
        void purgeEmptySheets();
        /// <summary>
        /// Takes a Container of segments with one set of header properties for all of them.
        /// </summary>
        void setEdgeSegmentHeaderProperties(Container segments, EntityHeaderProperties properties);
        /// <summary>
        /// Separate layer ids are given for visible and hidden edges.
        /// </summary>
        void setMembersEdgesLayerId(Sequence memberGuidsAndViewPairs, int visibleEdgesLayerId, int hiddenEdgesLayerId);
        void setMembersIsolation(IDrawingView view, Sequence membersToIsolate);
        void showAllPartsInView(IDrawingView view);
        /// <summary>
        /// Takes one flag for each decorator kind: centers, cosmetic threads, thread callouts and
        /// hole callouts.
        /// </summary>
        void removeDecorators(IDrawingView view, bool removeCenters, bool removeCosmeticThreads, bool removeThreadCallouts, bool removeHoleCallouts);
        /// <summary>
        /// Takes the previous default style id. ModifiedTemplateDefaultDimStyleId is nullable and
        /// so may be null.
        /// </summary>
        void resetDefaultDimensionStyle(int oldDefaultDimStyleId);
        void setPrimitivesVisibility(Sequence primitives, IDrawingView view, bool visibility);
        void setSheetDesignForTags(IDrawingSheet sheet, RepositoryVersionReference designVersion, int? designVersionConfigID);
        /// <summary>
        /// The denominator comes before the numerator in this signature.
        /// </summary>
        void setSheetScale(IDrawingSheet sheet, double scaleDenominator, double scaleNumerator);
        void stopLoadingThread();
        void unlockDesignLoader();
        /// <summary>
        /// annotationSourceUpdated defaults to false, so callers may leave it out.
        /// </summary>
        void updateDependentAnnotations(Sequence associativeEntityHolders, bool annotationSourceUpdated = false);
        /// <summary>
        /// Every argument after the sheet is optional. The defaults are updateOnlyDrawingFields
        /// false, no block instance, no owner, and bRecordChanges true.
        /// </summary>
        void updateTaggedFields(IDrawingSheet sheet, bool updateOnlyDrawingFields = false, IBlockInstance blockInstance = null, IDraftingComponent owner = null, bool bRecordChanges = true);
    }
}
