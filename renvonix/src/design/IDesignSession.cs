using System;
using com.objectspace.jgl;
using com.objectspace.jlo;
using com.renvonix.utils;
using com.renvonix.net;
using com.renvonix.geometry;
using com.renvonix.constraint ;
using com.renvonix.engineering;
using com.renvonix.parametrics;
using com.renvonix.admin;
using com.renvonix.topology ;
using com.renvonix.net.collaboration ;
using com.renvonix.xml;
using com.renvonix.repository ;
using System.Collections.Generic ;

namespace com.renvonix.design {
	/// <summary>
	/// Editing session for a part or assembly, layering design features onto the generic
	/// engineering session and its replicated contract.
	/// </summary>
	public interface IDesignSession : IEngineeringSession, IDesignSessionReplicated {
		void convertSolidToSurface(String operationName) ;
		IAssemblyExplodedView CurrentAssemblyExplodedView { get; }
		IAssemblyExplodedViewSession CurrentAssemblyExplodedViewSession { get; }

        IDesignBooleanInfoHolder CurrentDesignBooleanInfoHolder { get; set; }

        IDesignSketch LastImplementedSketch { get; }

		/// <summary>
		/// Write-only switch; the state is read back through DedicatedAssemblySession.
		/// </summary>
		bool IsDedicatedAssemblySession {
			set;
		}

		bool DedicatedAssemblySession { get; }
		IDesignSketchSession CurrentSketchSession { get; }

		com.renvonix.design.sketchXYZ.ISketchXYZSession CurrentSketchXYZSession { get; }
		IPlaneProducerXYZ LastCatalogFeatureBasePlaneSource { get; }
		IAxisProducerXYZ LastCatalogFeatureAlignmentRefSource { get; }

		Sequence CurrentClientDesignPath { get; }
		Sequence InclusionPath { get; set; }
		Sequence InclusionPathOfCurrentEdit { get; }

		IDesignOperationFactory OperationFactory { get; }

		ISheetMetalAnchor SheetMetalAnchor { get; }

		ISheetMetalOperationFactory SheetMetalOperationFactory { get; }

		IDesignWorkspace Workspace { get; }

		bool WorkspaceLightWeight { get; }

		/// <summary>
		/// Write-only; the root member is set here but not read back through this contract.
		/// </summary>
		IDesignMember RootMember {
			set;
		}

		IRemotePlaneProducerXYZ CurrentSketchPlane { get; }

		Sequence AllStates { get; }

		/// <summary>
		/// Write-only flag for whether actions run locally.
		/// </summary>
		bool PerformActionLocally { set; }

		String ImportFilePath { set; get; }

		int DependencyTreeLevel { set; get; }

		bool ShowLegacyFlangeWarning { get; set; }

		Sequence Snapshot { get; }

		AutoBrepImportSummary AutoBrepImportSummary{ get; }
		/// <summary>
		/// determines if the hit ray is on the mesh surface
		/// </summary>
		bool axisHitsDesign(AxisXYZ axis) ;

		void cleanUpDesign();
		/// <summary>
		/// check if a version can be inserted in the current workspace.
		/// </summary>
		/// <param name="version"></param>
		/// <returns></returns>
		bool canInsertVersion(RepositoryVersionReference version);

        /// <summary>
        /// Returns a bool for success; unionBlanks chooses whether the blank members are united
        /// before the tools are applied.
        /// </summary>
        bool generateAssemblyBooleanFiles(Sequence fileNames, Sequence blankMembers, Sequence toolMembers, bool unionBlanks);

		void createMirroredPartInclusion(RepositoryVersionReference sourcePartRVR, SerializedWorkspace sourcePartSerializedWorkspace,
            Nullable<int> sourcePartConfigID, Profile userProfile);

		void modifyMirrorPartOperation(IMirrorPartOperation mirrorPartOp,
            Nullable<int> newSourcePartConfigID, String newSourcePartConfgName);

		/// <summary>
		/// Accessor-style methods kept beside properties; they read session settings without
		/// changing them.
		/// </summary>
		bool getAutoRegenerate() ;
		bool currentStateIsApplied(); 

		bool getUpdateActivatedConfiguration() ;

		void getConstituentsMissingConfigMessages(Sequence messageArray, IDesignInclusion targetInclusion) ;
		/// <summary>
		/// Overload taking a configuration ID; found messages are appended to messageArray, which
		/// the caller supplies.
		/// </summary>
		void getConstituentsMissingConfigMessages(Sequence messageArray, IDesignInclusion targetInclusion, int? configID) ;

		void setLastCatalogFeatureSources(IRemotePlaneProducerXYZ basePlaneSource, IRemoteAxisProducerXYZ alignmentRefSource);

		IGeometryProducer getGeometryProducer(GeometryInfoHolder geometryInfoHolder);

		ISketchFigureProducer getSketchFigureProducer(IMember sketchMember, IDesignSketch sketch, String primitiveId);

		void initializeLightPartWorkspace(RepositoryVersionReference version, SerializedWorkspace workspace);

		void initializeRepositoryWorkspace(RepositoryVersionReference version, SerializedWorkspace workspace);

		void insertExportedCatalogFeatureStates(Sequence exportedStates, IDesignSession sourceSession, String baseCatalogFeatureName);

		Sequence insertDwgSketch(IDesignSketchSession sketchSession, RemoteFile remoteFile, Out outArg, int unitAs);

		bool isEditingAssemblyExplodedView(IAssemblyExplodedView inputExplodedView);

		bool loadLightWeightWorkspacesForDesignBooleans(HashMap replacedReferencesMap, HashMap constituentChangeMap);

		/// <summary>
		/// Write-only switch for whether light workspaces load on a separate thread.
		/// </summary>
		bool LoadLightWorkspacesInThread {
			set;
		}

		void lockConfiguration(object objectToLock);

		void unlockConfiguration(object objectToUnLock);

		/// <summary>
		/// The old configuration and pattern dimension pairs are passed in so per-configuration
		/// dimensions can be carried over to the modified pattern.
		/// </summary>
		void modifyCircularPatternMating(IParameterTransaction transaction, IMating patternMating, String name, Sequence seedComponents,
			IDirectedAxisXYZGenerator axisGeneratorInstance, bool angleDirectionReversed, bool layerDirectionReversed,
			IAngleParameter circularAngleParam, Sequence oldConfigIdPatternDimPairs);

		void modifyLinearPatternMating(IParameterTransaction transaction, IMating patternMating, String name, Sequence seedComponents,
			IDirectedAxisXYZGenerator rowAxisGenerator, IDirectedAxisXYZGenerator columnAxisGenerator, IDirectedAxisXYZGenerator layerAxisGenerator,
			bool rowDirectionReversed, bool columnDirectionReversed, bool layerDirectionReversed, Sequence oldConfigIdPatternDimPairs);

		/// <summary>
		/// Maps each seed inclusion to mirror types keyed by Guid; the RVR maps relate source
		/// assemblies to their mirrored versions and to serialized workspaces for loading.
		/// </summary>
		void modifyMirrorPatternMating(IMirrorMating patternMating, String name, Dictionary<IDesignInclusion, Dictionary<com.renvonix.utils.Guid, MirrorComponentType>>
			seedInclusionToMirrorTypesMap, IRemotePlaneProducerXYZ remotePlaneProducer, IDesignMember planeMember, Dictionary<RepositoryVersionReference, 
			RepositoryVersionReference> assemblySourceToMirrorRVRMap, HashSet<RepositoryVersionReference> addedExistingMirrorRVRs, 
			Dictionary<RepositoryVersionReference, SerializedWorkspace> sourceRVRToSerializedWorkspaceMap, Profile userProfile);

		void updateMirrorPatternMating(IMirrorMating patternMating);

		/// <summary>
		/// Each end condition factory takes a root point and direction; isDepthNegative flips the
		/// extent to the opposite side of the direction.
		/// </summary>
		IBlindEndCondition newBlindEndCondition(IPointProducerXYZ rootPointProducer, IVectorProducerXYZ direction,
				IDoubleParameter depth, bool isDepthNegative);

		IMidPlaneCondition newMidPlaneCondition(IPointProducerXYZ rootPointProducer, IVectorProducerXYZ direction,
				IDoubleParameter depth, bool isDepthNegative);

		/// <summary>
		/// Unequal condition carries a separate reverse depth for the side opposite the direction.
		/// </summary>
		IUnequalCondition newUnequalCondition(IPointProducerXYZ rootPointProducer, IVectorProducerXYZ direction,
				IDoubleParameter depth, IDoubleParameter reverseDepth, bool isDepthNegative);
		/**
		* Create and return a new OffsetTopologyEndCondition. 
		*/
		IOffsetTopologyEndCondition newOffsetTopologyEndCondition(IPointProducerXYZ rootPointProducer, IVectorProducerXYZ direction,
				IDesignMember member, IRemote target, double surfaceOffset, bool isDepthNegative, bool bCreateSubstituteTopology = false, ITopologyMeshSupplier topologyMeshSupplier = null);

		/// <summary>
		/// Unlike the offset topology variant, this takes a plain IMember rather than an
		/// IDesignMember and has no surface offset.
		/// </summary>
		IToBodyEndCondition newToBodyEndCondition(IPointProducerXYZ rootPointProducer, IVectorProducerXYZ direction,
				IMember member, IRemote target, bool isDepthNegative);

		/// <summary>
		/// Angle-based conditions take no point or direction; isAngleNegative flips the sweep.
		/// </summary>
		IBlindAngleEndCondition newBlindAngleEndCondition(IAngleParameter angle, bool isAngleNegative);

		IMidPlaneAngleCondition newMidPlaneAngleCondition(IAngleParameter angle, bool isAngleNegative);

		IUnequalAngleCondition newUnequalAngleCondition(IAngleParameter angle, IAngleParameter reverseAngle, bool isAngleNegative);

        IPositionSurfaceTransform newPositionSurfaceTransform(IDoubleParameter axisEdgeOffsetParameter, IAngleParameter axisEdgeAngleParameter,
            IDoubleParameter moveXParameter, IDoubleParameter moveYParameter, IDoubleParameter moveZParameter);

		/// <summary>
		/// The new Sketch will be added to member.
		/// </summary>
		IDesignSketchSession newSketchSession(IMember member, IRemotePlaneProducerXYZ planeProducer, String name);

		/// <summary>
		/// Variant of newSketchSession with flags to control whether sketch mode begins and whether
		/// the plane is adjusted.
		/// </summary>
		IDesignSketchSession newSketchSessionForRipSketches(IMember member, IRemotePlaneProducerXYZ planeProducer,
            String name, bool beginSketchMode, bool adjustPlane);

		com.renvonix.design.sketchXYZ.ISketchXYZSession newSketchXYZSession(String name, bool beginSketchMode);

		/// <summary>
		/// Substitute topology and the mesh supplier are optional and default to off and null.
		/// </summary>
		IRemoteVectorProducerXYZ newTopologyDirectionProducer(IDesignMember member, ITopologyObject topology, 
			bool bCreateSubstituteTopology = false, ITopologyMeshSupplier topologyMeshSupplier = null);
		
		IRemoteVectorProducerXYZ newAxisDirectionProducer(IDesignMember axisMember, IRemote target, IDesignAxis designAxis);

		IRayFacePointProducerXYZ newRayFacePointProducer(RayXYZ ray, IRemote target, IDesignMember member);

		IRemotePlaneProducerXYZ newEdgePlaneProducer(IEdge edge, IDesignMember edgeMember);

		IRemoteAxisProducerXYZ newSketchLineAxisProducer(IDesignSketch sketch, IBlockPrimitive primitive);

		IThroughAllEndCondition newThroughAllEndCondition(IPointProducerXYZ rootPointProducer, IVectorProducerXYZ direction, bool isDepthNegative);

		IToNextEndCondition newToNextEndCondition(IPointProducerXYZ rootPointProducer, IVectorProducerXYZ direction, bool isDepthNegative);

        /// <summary>
        /// The meshProviderHandle is a native handle passed through as IntPtr; overloads differ in
        /// whether the sketch session is committed and whether the save is for autosave.
        /// </summary>
        ISerializedWorkspace newSerializedWorkspace(IntPtr meshProviderHandle, String strPrevFilePath);

        ISerializedWorkspace newSerializedWorkspace(IntPtr meshProviderHandle, String strPrevFilePath, bool commitSketchSession);

        ISerializedWorkspace newSerializedWorkspaceForAutosave(IntPtr meshProviderHandle, String strPrevFilePath);

        void refreshMemberConstraints();

		/// <summary>
		/// Commits the current sketch session. The adjustSketchPlane and keepEmptySketch flags are set to false.
		/// </summary>
		/// <returns> The committed sketch </returns>
		IDesignSketch commitSketchSession();

		/// <summary>
		/// Commits the current sketch session, specifying flags that allow the committed sketch to be
		/// modified in the case that it has no figures.
		/// </summary>
		/// <param name="adjustSketchPlane"> If true, the sketch plane will be reset to that
		/// of the current session plane producer. If false, the plane will not be changed.</param>
		/// <param name="keepEmptySketch"> If true, the sketch will be committed even if it is
		/// empty, and if false, the sketch will be deleted. </param>
		/// <returns> The committed sketch (null for an empty sketch with keepEmptySketch set to false) </returns>
		IDesignSketch commitSketchSession(bool adjustSketchPlane, bool keepEmptySketch);
		/// <summary>
		/// Commits the current sketch session, specifying flags that allow the committed sketch to be
		/// modified in the case that it has no figures.
		/// </summary>
		/// <param name="adjustSketchPlane"> If true, the sketch plane will be reset to that
		/// of the current session plane producer. If false, the plane will not be changed.</param>
		/// <param name="keepEmptySketch"> If true, the sketch will be committed even if it is
		/// empty, and if false, the sketch will be deleted. </param>
		/// <returns> The committed sketch (null for an empty sketch with keepEmptySketch set to false) </returns>
		/// <param name="parent"> The input parent IDesignState corresponding to the sketch</param>
		/// <param name="forceAssmDogBoneDown"> The input parent should be dog boned down</param>
		/// <param name="bIsForPreview"> Input sketch is brought here just for recalc to trim the internal crvs</param>
		/// <param name="sketchCreationChangeItem">The StandardNewItem associated with current sketch creation/insertion.</param>
		/// <param name="bClearUndoHistory">By default the change history below this change item is cleared </param>
		IDesignSketch commitSketchSession(bool adjustSketchPlane, bool keepEmptySketch, IDesignState parent, bool forceAssmDogBoneDown, bool bIsForPreview, out StandardNewItem sketchCreationChangeItem, bool bClearUndoHistory = true, ChangeItem changeHistoryPruningTarget = null);

		/// <summary>
		/// Changes the plane of an existing sketch and returns a sketch session for it; substitute
		/// topology stays off unless requested.
		/// </summary>
		IDesignSketchSession modifySketchPlane(IMember member, IRemotePlaneProducerXYZ planeProducer,
			    ISubstituteTopologyObject planeProducerSubstitute, IDesignSketch sketch,
				bool bCreateSubstituteTopology = false, ITopologyMeshSupplier topologyMeshSupplier = null) ;

		com.renvonix.design.sketchXYZ.IDesignSketchXYZ commitSketchXYZSession(bool keepEmptySketch) ;

		IDesignSketchSession getSketchSessionForSketch(IDesignSketch sketch);

		com.renvonix.design.sketchXYZ.ISketchXYZSession getSketchXYZSessionForSketch(com.renvonix.design.sketchXYZ.IDesignSketchXYZ sketch);

		/// <summary>
		/// isIncremental says whether transform is applied on top of the current placement or
		/// replaces it.
		/// </summary>
		void setInclusionTransform(IDesignInclusion inclusion, TransformXYZ transform, bool isIncremental);

		void setPreviewMemberTransform(IDesignMember member, TransformXYZ transform);

		void setPreviewMemberTransform(IDesignMember member, TransformXYZ transform, bool isTransformIncremental);

		/// <summary>
		/// flag is an integer mode passed to the implementation; updateMemberOnly, resetContext and
		/// useMinimumMove tune how far the move propagates.
		/// </summary>
		void transformMemberWithoutReplication(IDesignMember member, TransformXYZ transform, int flag,
            IReferenceFigureXYZ figure, AxisXYZ rotationAxis, bool updateMemberOnly, bool resetContext, bool useMinimumMove,
			bool createNote);

		/// <summary>
		/// flatten and unFlatten are paired; the no-change variants skip recording a change item.
		/// </summary>
		void flatten();

		void unFlatten() ;

		void unlockLightPartLoader();

		void reflattenWithNoChangeItem(IDesignState state) ;

		IDesignState unflattenWithNoChange();

		ISolidBody getBodyFromWrapperWithLogOff(IEntityStringWrapper wrapper);

		TransformXYZ getPositioningTransform(IDesignMesh targetMesh, IMember targetMember);

		bool getPreservePreV91Flanges() ;

		object createNewProxyObject(IMember targetMember, IRemote targetObject);

		object findTargetFromProxy(object targetProxy);

		void recordAssemblySnapshotAfterChange(Sequence snapshot);

		void recordAssemblySnapshotBeforeChange(Sequence snapshot);

		/// <summary>
		/// Records snapshots from before and after a change together, so a change can later be
		/// restored with restoreSnapshot.
		/// </summary>
		void recordSnapshots(Sequence initalSnapshot, Sequence finalSnapshot);

		void restoreSnapshot(Sequence snapshot);

		void removeDCMAlignSpecification(IMating mating, bool preview);

		/// <summary>
		/// indexToInsert positions the new preview matings among existing operations;
		/// regenerateAssembly requests a rebuild afterwards.
		/// </summary>
		void newMatingsForPreview(IMember fixedMember, IDesignMember transformedMember,
				TransformXYZ finalTransform, IParameterTransaction transaction, Sequence operations, Sequence names,
				int indexToInsert, bool regenerateAssembly);

		void explodeStates(Sequence states);

		IDesignSession createDedicatedAssemblySession(Profile userProfile, String name, IDesignWorkspace workspace, Sequence constituents);

		void sendNoteToRefreshContext();

		/// <summary>
		/// The previously imprinted surfaces are passed so an earlier imprint can be replaced;
		/// targetStateID may be null.
		/// </summary>
		void imprintDesignSurfaces(IDesignSurface surf1, IDesignSurface surf2, IDesignSurface previouslyImprintedDesignSurfOne,
                IDesignSurface previouslyImprintedDesignSurfTwo, int? targetStateID);

		/// <summary>
		/// Registers an axis generator and returns its axis producer;
		/// clearDirectedAxisGeneratorInstances drops all registered generators.
		/// </summary>
		IRemoteAxisProducerXYZ addDirectedAxisGeneratorInstance(IDirectedAxisXYZGenerator axisGenerator);

		void clearDirectedAxisGeneratorInstances();

		void setExternalThread(IDesignState state, TappedThread thread);

		void setHoleThread(IDesignState state, TappedThread thread);

		void prepareSMBodyForUnbendRebend() ;

		void setAppearanceOnTarget(RenvonixAppearance appearance, RenvonixAppearanceTarget target) ;

		void setVisibilityNoChange(IVisible reference, bool visibility);

		/// <summary>
		/// Returns a Restorer that can put back the colors changed for the real-time preview; null
		/// color values are allowed.
		/// </summary>
		com.renvonix.utils.Restorer setRealTimeFeaturePreviewColorOnEditedState(ITargetStateIDsProvider targetStateIDsProvider, 
			int? realTimePreviewFaceColor, int? realTimePreviewEdgeColor, int? realTimePreviewReflectivity);

	}
}
