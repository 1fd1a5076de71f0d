/*
 * Declares the member set a design session exposes through IReplicatedMethods. It has two parts.
 * The first is write-only properties that assign the session's configuration, current state,
 * product, colors, section view and flags. The second is action methods that create, change and
 * remove states, matings, inclusions, configurations, section views, exploded views and reference
 * geometry, and that set visibility, colors, transforms and suppression. Many actions come as
 * overload pairs or triples, where a longer form adds a preview flag, an index or a change item.
 * Some of those extra parameters are optional, so C# overload rules decide which form a short call
 * reaches.
 */
using System.Collections.Generic;
using com.renvonix.constraint;
using com.renvonix.design.StepPDM;
using com.renvonix.engineering;
using com.renvonix.geometry;
using com.renvonix.net;
using com.renvonix.net.collaboration;
using com.renvonix.parametrics;
using com.renvonix.repository;
using com.renvonix.topology;
using com.renvonix.utils;
using com.objectspace.jgl;
using com.renvonix.design.sketchXYZ;

namespace com.renvonix.design
{
    /// <summary>
    /// Only signatures are declared here. Every property in the first region has a setter and no
    /// getter, so a caller holding this type can assign those values but cannot read them back
    /// through it.
    /// </summary>
    public interface IDesignSessionReplicated : IReplicatedMethods
    {
        #region Accessors and Mutators
        //------------------------------------------------------------------

        HashMap DesignMemberToUniqueGuidMap { set; }
        
        /// <summary>
        /// Write-only. Assigning it gives no result and takes no extra argument, so a caller
        /// needing feedback must look to another member.
        /// </summary>
        IDesignConfiguration ActiveDesignConfiguration { set; }

        IDesignState CurrentState { set; }

        /// <summary>
        /// Takes the same IDesignState type as the CurrentState setter, but as a method call rather
        /// than an assignment.
        /// </summary>
        void  FocusState(IDesignState targetDesignState);

        Product DesignProduct { set; }

        /// <summary>
        /// Colors and reflectivity are plain ints here, and the interface places no range on the
        /// values.
        /// </summary>
        int DesignColor { set; }

        int DesignEdgeColor { set; }

        int DesignReflectivity { set; }

        bool DesignHideFeatureColors { set; }

        DesignSectionView CurrentSectionView { set; }
        
        bool BamActive { set; }
        #endregion Accessors and Mutators


        #region Action Methods
        //------------------------------------------------------------------

        IMating addGeometryAssociation(IDesignAssociatedGeometry geometry);

        void addInterDesignConstraint(IDesignReferenceGeometry geometry);

        /// <summary>
        /// Parameterless form of three applyCurrentState overloads that grow by one argument each.
        /// </summary>
        void applyCurrentState();

        void applyCurrentState(bool regenerate);

        /// <summary>
        /// Because applyCurrentState(bool) also exists, a call with a single bool binds to that
        /// overload under C# rules. This form is reached only when a ChangeItem, even null, is
        /// passed explicitly.
        /// </summary>
        void applyCurrentState(bool regenerate, ChangeItem previewChangeItemToUndoAndDiscard = null);

        void changeCurrentContextOfEdit(Sequence newInclusionPath);

        void editAssemblyExplodedView(IAssemblyExplodedView inputExplodedView, bool notifyFlag);

        /// <summary>
        /// Both maps are untyped HashMaps, so the interface does not fix their key or value types.
        /// </summary>
        void loadBodiesAndResolveWorkspaces(HashMap replacedReferencesMap,
                                               HashMap constituentChangeMap,
                                               bool loadFullWorkspaceAlways);

        void fixInclusion(IDesignInclusion inclusion, bool isFixed);

        /// <summary>
        /// Takes the same arguments as fixInclusion but returns a bool to the caller.
        /// </summary>
        bool fixInclusionWithoutRegenerate(IDesignInclusion inclusion, bool isFixed);

        IDesignSession createDedicatedAssemblySession(Profile userProfile, string name, IDesignWorkspace workspace);

        bool editDedicatedAssemblySession(IDesignWorkspace assemblyWorkspace,
                                             IDesignOperation operation,
                                             bool editExistingSession,
                                             string name,
                                             int operationCode,
                                             bool notifyFlag);

        /// <summary>
        /// Exit and cleanup both take a commitOperation flag for the dedicated assembly session;
        /// only exit also takes isReturnToRoot.
        /// </summary>
        void exitDedicatedAssemblySession(bool commitOperation, bool isReturnToRoot);

        void cleanupDedicatedAssemblySession(bool commitOperation);

        /// <summary>
        /// The size is a long, so values beyond the int range can be passed.
        /// </summary>
        void initializeTransfer(long size);

        bool loadFullWorkspace();

        /// <summary>
        /// The configuration ID is nullable, so null is a legal argument at the type level.
        /// </summary>
        bool loadLightPartBodies(int? configurationID);

        bool loadLightPartBodies(bool regenerateDesign, int? configurationID);

        bool loadBodyForLightWorkspace(int? configurationID);

        /// <summary>
        /// seedChangeItem is passed by ref, so the caller must assign it before the call, and any
        /// replacement the callee makes is seen by the caller afterward.
        /// </summary>
        void modifyCurrentState(IParameterTransaction transaction,
                                    IDesignOperation operation,
                                    string stateName,
                                    bool regenerate,
                                    IGeometryProducer oldGeometryProducer,
                                    ref ChangeItem seedChangeItem,
                                    bool bModifiedConsumedSketch,
                                    bool bIsForPreview);

        bool modifyCurrentSectionView(IOffsetPlaneProducer plane, bool isReversed, Sequence components);

        void modifyDesignPartConfiguration(IDesignPartConfiguration partConfig,
                                               string modifiedName,
                                               int modifiedCustomLocks,
                                               int modifiedDefaultColor,
                                               bool activate);

        void modifyDesignAssemblyConfiguration(IDesignAssemblyConfiguration assemblyConfig,
                                                   string modifiedName,
                                                   int modifiedCustomLocks,
                                                   int modifiedDefaultColor,
                                                   bool activate);

        void modifyMating(IParameterTransaction transaction, IMating mating, IMateOperation operation, string stateName);

        /// <summary>
        /// bForPreview defaults to false, so a call that omits it selects the non-preview behaviour
        /// of this overload.
        /// </summary>
        void modifyMating(IMember fixMember,
                             IMember transformMember,
                             TransformXYZ transform,
                             IParameterTransaction transaction,
                             IMating mating,
                             IMateOperation operation,
                             string name,
                             bool bForPreview = false);

        /// <summary>
        /// Unlike the full modifyMating overload, this takes no transformMember and no preview
        /// flag.
        /// </summary>
        void modifyMatingForPreview(IMember fixMember,
                                        TransformXYZ transform,
                                        IParameterTransaction transaction,
                                        IMating mating,
                                        IMateOperation operation,
                                        string name);

        void modifyMatingPreviewState(IMating mating, bool bTargetIsPreview);

        IDesignSketchSession modifySketchSession(IDesignSketch sketch);

        /// <summary>
        /// Same return type as the one-argument form, with an added observation adjective.
        /// </summary>
        IDesignSketchSession modifySketchSession(IDesignSketch sketch, ObservationAdjective observationAjective);

        /// <summary>
        /// Returns an ISketchXYZSession rather than an IDesignSketchSession, and takes the
        /// sketchXYZ sketch type.
        /// </summary>
        ISketchXYZSession modifySketchXYZSession(sketchXYZ.IDesignSketchXYZ sketch);

        /// <summary>
        /// Three point producers plus an int index; the interface gives no range for the index.
        /// </summary>
        void moveAnnotation(IAnnotationHolder annotationHolder, IPointProducerXYZ anchorPoint, IPointProducerXYZ fromPoint, IPointProducerXYZ rootPoint, int index);

        /// <summary>
        /// Only the move into a group carries a createGroup flag; moveInclusionsFromGroup has none.
        /// </summary>
        void moveInclusionsToGroup(Sequence inclusionsToMove, string groupName, bool createGroup);

        void moveInclusionsFromGroup(Sequence inclusionsToMove, string groupName);

        /// <summary>
        /// Both arguments are typed object, so the compiler does not check what kinds are passed.
        /// </summary>
        void positionInclusionOrGroup(object sourceObject, object targetObject);

        void moveState(IDesignState sourceState, IDesignState targetState);

        IAssemblyExplodedView newAssemblyExplodedView(string name, IAssemblyExplodedView inputExplodedView);

        void newCurrentState(IParameterTransaction transaction, IDesignOperation operation, string stateName);

        /// <summary>
        /// seedChangeItem is an out parameter, so the callee must assign it before returning
        /// normally, and the caller need not initialise it.
        /// </summary>
        void newCurrentState(IParameterTransaction transaction,
                                IDesignOperation operation,
                                string stateName,
                                out ChangeItem seedChangeItem,
                                bool bIsForPreview);

        /// <summary>
        /// Takes a Sequence of operations but only one name string, unlike the single-operation
        /// overloads that name each state.
        /// </summary>
        void newCurrentStates(IParameterTransaction transaction, Sequence operations, string name);

        /// <summary>
        /// Maps parameters and operations onto a base plane and sketch, and scales them by the
        /// given ScaleFactor.
        /// </summary>
        void newCatalogFeatureStates(Sequence parametersToMap,
                                          IParameterTransaction transaction,
                                          IGeometryProducer basePlaneProducer,
                                          IDesignSketch baseDesignSketch,
                                          string operationNameSuffixRoot,
                                          Sequence operationsToMap,
                                          ScaleFactor fromSourceToDestinationScaleFactor);

        void newCopyOfAssemblyExplodedView(IAssemblyExplodedView inputExplodedView);

        /// <summary>
        /// configurationId is nullable while the returned ID is a plain int.
        /// </summary>
        int newDesignConfiguration(string name,
                                       int? configurationId,
                                       int controlSetting,
                                       int customLocks,
                                       bool isInTable,
                                       int defaultColor,
                                       bool activate,
                                       IDesignConfiguration copyFromConfiguration); //returns the config ID for the new config

        IDesignSubAssemblyMember newDesignSubAssemblyMember(RepositoryVersionReference rvr, Sequence guidPath);

        /// <summary>
        /// The three empty-inclusion factories share one signature and differ only in name.
        /// </summary>
        IDesignInclusion newEmptyAssemblyInclusion(Profile userProfile, string partName, TransformXYZ transform);

        IDesignInclusion newEmptyPartInclusion(Profile userProfile, string partName, TransformXYZ transform);

        IDesignInclusion newEmptySheetMetalInclusion(Profile userProfile, string partName, TransformXYZ transform);

        /// <summary>
        /// outArg is an ordinary parameter of type Out, not a C# out parameter, so the compiler
        /// does not require the callee to assign it.
        /// </summary>
        IDesignInclusion newImportedInclusion(Profile userProfile,
                                                  RemoteFile remoteFile,
                                                  ImportFileOperationOptions importFileOptions,
                                                  Out outArg);

        void newMating(IParameterTransaction transaction, IDesignAssemblyOperation operation, string stateName);

        /// <summary>
        /// Adds an explicit insertion index to the three-argument newMating.
        /// </summary>
        void newMating(IParameterTransaction transaction,
                          IDesignAssemblyOperation operation,
                          string stateName,
                          int indexToUse);

        void newMatings(IMember fixedMember,
                              IDesignMember transformedMember,
                              TransformXYZ finalTransform,
                              IParameterTransaction transaction,
                              Sequence operations,
                              Sequence names,
                              int indexToInsert,
                              bool regenerateAssembly);

        /// <summary>
        /// Extends the other newMatings with an initial snapshot and an applyFirstTime flag;
        /// bForPreview is optional and defaults to false.
        /// </summary>
        void newMatings(Sequence initialSnapshot,
                               bool applyFirstTime,
                               IMember fixedMember,
                               IDesignMember transformedMember,
                               TransformXYZ finalTransform,
                               IParameterTransaction transaction,
                               Sequence operations,
                               Sequence names,
                               int indexToInsert,
                               bool regenerateAssembly,
                               bool bForPreview = false);

        void newSectionView(DesignSectionView sectionView);

        /// <summary>
        /// Returns a Sequence; removeConstraints is a required flag, so each caller must choose it.
        /// </summary>
        Sequence replaceInclusions(RepositoryVersionReference replacementRVR,
                                        Sequence targetInclusions,
                                        ReplaceAssmComponentPositioning positioning,
                                        bool removeConstraints);

        IDesignInclusion newVersionInclusion(RepositoryVersionReference version, TransformXYZ transform);

        /// <summary>
        /// Same as the two-argument form but with a nullable configuration ID.
        /// </summary>
        IDesignInclusion newVersionInclusion(RepositoryVersionReference version, int? configID, TransformXYZ transform);

        int nextSketchCounter();

        void removeDesignConfiguration(IDesignConfiguration configuration);

        void regenerateDesign(bool regenerateSubSessions);

        /// <summary>
        /// The two-argument form shares only regenerateSubSessions; this one adds two more flags.
        /// </summary>
        void regenerateDesign(bool regenerateSubSessions, bool invalidateAllConfigurations, bool updateAssemblyFeatures);

        void removeAxis(IDesignAxis axis);

        void removeAssemblyExplodedViews(Sequence ExplodedViewList);

        /// <summary>
        /// Returns a Restorer, whereas addGeometryAssociation returns an IMating, so add and remove
        /// are not symmetric in their results.
        /// </summary>
        Restorer removeGeometryAssociation(IDesignAssociatedGeometry geometry);

        void removeInterDesignConstraint(IDesignReferenceGeometry geometry);

        void removeInclusion(IDesignInclusion inclusion);
        
        void removeMaster(Guid guid, IDesignInclusion inclusion);

        void removeMatings(Sequence matingList, bool resetToOldPosition);

        /// <summary>
        /// Adds a fixedMember to the list-only overload; the preview variant below takes the same
        /// three arguments.
        /// </summary>
        void removeMatings(IDesignMember fixedMember, Sequence matings, bool resetToOldPosition);

        void removeMatingsForPreview(IDesignMember fixedMember, Sequence matings, bool resetToOldPosition);

        void removePlane(IDesignPlane plane);

        void removePoint(IDesignPoint point);

        void removeSectionView(DesignSectionView sectionView);

        void removeState(IDesignState state);

        /// <summary>
        /// A call with just masters gets bForDrawings false and bRegenAssembly true.
        /// </summary>
        void resolveLightWeightWorkspaces(Sequence masters, bool bForDrawings = false, bool bRegenAssembly = true);

        void setAutoRegenerate(bool autoRegenerate);

        /// <summary>
        /// Same bool shape as setAutoRegenerate; the two are separate entry points.
        /// </summary>
        void setAutoRegenerateNoChangeItem(bool regenerate);

        void setUpdateActivatedConfiguration(bool target);

        void setComponentConfiguration(IDesignInclusion inclusion, int? configID);

        /// <summary>
        /// Takes a single global control setting and a Sequence for the unlocked subset.
        /// </summary>
        void setConfigurationsControlMode(int globalControlSetting, Sequence unlockedSubset);

        void setConfigurationProperties(IDesignConfiguration configuration, int localControlSetting, int customLocks);

        /// <summary>
        /// Every value is nullable, so a caller can pass null for any of them at the type level.
        /// </summary>
        void setDesignFeatureColors(Sequence stateIDs,
                                              bool? usePartColor,
                                              int? faceColor,
                                              int? edgeColor,
                                              int? reflectivity,
                                              bool? hasImportedFaceColors);

        void setInclusionFlexibility(Sequence inclusionList, bool flexibleFlag);

        /// <summary>
        /// Each member setter in this run takes a Sequence of members and one value applied through
        /// the same call.
        /// </summary>
        void setMemberColor(Sequence memberList, int color);

        void setMemberEdgeColor(Sequence memberList, int edgeColor);

        /// <summary>
        /// Unlike the other color setters, this takes an int array of colors and a preview
        /// inclusion.
        /// </summary>
        void setPreviewMemberColor(IDesignInclusion previewInclusion, Sequence memberList, int[] colorList);

        void setMemberReflectivity(Sequence memberList, int reflectivity);

        void setMemberHideFeatureColors(Sequence memberList, bool hideFeatureColor);

        void setMemberUsePartColor(Sequence memberList, bool usePartColor);

        void setMemberVisibility(Sequence members, bool visibility);

        /// <summary>
        /// The return has the same type as the argument, so a result can be passed straight into a
        /// later call.
        /// </summary>
        List<KeyValuePair<IDesignMember, bool>> setTemporaryMemberVisibility(List<KeyValuePair<IDesignMember, bool>> targetObjectVisibilityPairs);

        void setReferenceGeometryAndSurfaceVisibility(Sequence refGeometryStatesAndSurfBodyIDs, bool visibility);

        void setVisibility(IVisible reference, bool visibility);

        void setPreviewMemberTransformReplicated(IDesignMember member, TransformXYZ transform);

        /// <summary>
        /// Eight-argument form of transformMember.
        /// </summary>
        void transformMember(IDesignMember member,
                                 TransformXYZ transform,
                                 int flag,
                                 IReferenceFigureXYZ figure,
                                 AxisXYZ axis,
                                 bool resetContext,
                                 bool useMinimumMove,
                                 bool firstTime);

        /// <summary>
        /// Same positions as the eight-argument form plus retainSelection; several parameters carry
        /// different names but keep the same types and order.
        /// </summary>
        void transformMember(IDesignMember member,
                           TransformXYZ transform,
                           int transformFlag,
                           IReferenceFigureXYZ figure,
                           AxisXYZ rotationAxis,
                           bool resetContext,
                           bool useMinimumMove,
                           bool isFirstTime,
                           bool retainSelection);

        /// <summary>
        /// needsRegeneration is an array, so values the callee writes into it are seen by the
        /// caller. startStopChangeNoteNeeded defaults to true when omitted.
        /// </summary>
        bool transformEntities(Sequence entities,
                               bool moveToPoint,
                               TransformXYZ transform,
                               PointXYZ point,
                               PointXYZ direction,
                               int flag,
                               IReferenceFigureXYZ figure,
                               AxisXYZ rotationAxis,
                               bool updateMemberOnly,
                               bool transformFromOrigin,
                               bool useMinimumMove,
                               bool firstTime,
                               bool createNote,
                               bool[] needsRegeneration,
                               bool startStopChangeNoteNeeded = true);

        void transformDesignMeshes(Sequence designMeshes, TransformXYZ transform);

        /// <summary>
        /// Takes an insert point rather than the TransformXYZ used by newVersionInclusion.
        /// </summary>
        IDesignInclusion newVersionInclusionPreview(RepositoryVersionReference version, int? configID, PointXYZ insertPoint);

        void removeInclusionPreview(IDesignInclusion inclusion);

        void unApplyCurrentState();

        /// <summary>
        /// Takes a ChangeItem of the same type that newCurrentState hands out through its out
        /// parameter.
        /// </summary>
        void removeStatesAddedForRealTimePreview(ChangeItem seedChangeItem, StandardNewItem sketchCreationChangeItem);

        void setActiveConfigurationForDrawing(IDesignConfiguration configuration, bool sendNotification);

        void suppressObjects(Sequence suppressibleObjects, bool setSuppressed);

        /// <summary>
        /// A single-state form beside suppressStates, which takes a Sequence.
        /// </summary>
        void suppressState(IDesignState state, bool suppress);

        void suppressStates(Sequence states, bool suppress);

        void setPreservePreV91Flanges(bool value);

        /// <summary>
        /// Suspend only for dedicated sessions
        /// </summary>
        /// <returns></returns>
        bool suspendInternalConstraints();
        /// <summary>
        /// Restore only for dedicated sessions
        /// </summary>
        void restoreInternalConstraints();


        #region Global Parameters Methods
        /// <summary>
        /// Set and reset for the global parameter reference; reset takes no argument.
        /// </summary>
        void setGlobalParamReference(RepositoryVersionReference glpRvr);
        void resetGlobalParamReference();
        void setGlobalParamConfig(HashMap designConfigsToGlobalParamConfigsMap);
        /// <summary>
        /// Returns a bool and takes the new data as an untyped HashMap.
        /// </summary>
        bool updateGlobalParam(RepositoryVersionReference globalParamRvr, HashMap newGlobalParamData);
        #endregion

        #region Tracing Image methods

        void newTracingImage(ITracingImage newImage);
        /// <summary>
        /// Takes both the existing and the new tracing image, and returns a bool.
        /// </summary>
        bool modifyTracingImage(ITracingImage tracingImage, ITracingImage newTracingImage);

        #endregion

        #region Spreadsheet Part Methods
        /// <summary>
        /// Takes a string-to-string result map and the ChangeItem to replace, and returns a
        /// ChangeItem.
        /// </summary>
        ChangeItem updateSpreadsheetPartDependencies(Dictionary<string, string> columnNameToValueResultsMap, ChangeItem changeItemToReplace);

        /// <summary>
        /// Takes a typed list of column data rather than a Sequence.
        /// </summary>
        void updateSpreadsheetPartFiltersAndInputs(List<SpreadsheetColumnData> columnDatas);
        #endregion

        /// <summary>
        /// Takes no arguments and returns a bool.
        /// </summary>
        bool updatePendingSessions();
        #endregion Methods
    }
}
