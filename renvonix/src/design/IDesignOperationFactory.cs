/*
 * Declares the remote-capable factory, extending IRemote, through which callers obtain modeling
 * operations as interface types instead of constructing them. Part-level solid, surface, pattern
 * and face edits come back as ITopologyOperation. Assembly constraints between two member/target
 * pairs come back as IDesignMateOperation. Component patterns, trimming, thickening, mesh and
 * appearance work have dedicated result interfaces. Many creators are overloaded by parameter set,
 * and preview-capable ones end with an optional preview flag and mesh supplier that default to
 * false and null.
 */
namespace com.renvonix.design
{
	using System.Collections.Generic;

	using com.renvonix.engineering;
	using com.renvonix.geometry;
	using com.renvonix.net;
	using com.renvonix.parametrics;
	using com.renvonix.repository;
	using com.renvonix.topology;
	using com.renvonix.utils;
	using com.objectspace.jgl;
	using com.objectspace.jgl.adapters;
	using com.renvonix.constraint;


	////////////////////////////////////////////////////////////////////////////////////////////////
	// Interface IDesignOperationFactory:
	//
	public interface IDesignOperationFactory : IRemote
	{
		/// <summary>
		/// Each side of a mate is passed as an IMember together with an IRemote target. Here the
		/// angle comes from a parameter object and is paired with an explicit axis direction
		/// vector.
		/// </summary>
		IDesignMateOperation newAngleMateOperation(IMember firstMember, IRemote firstTarget, IMember secondMember, IRemote secondTarget, IAngleParameter angle, VectorXYZ angleAxisDirection);
		/// <summary>
		/// Extends the shorter overload with a bound type and a second angle parameter, so the mate
		/// can carry a second angle value whose role is set by the bound type.
		/// </summary>
		IDesignMateOperation newAngleMateOperation(IMember firstMember, IRemote firstTarget, IMember secondMember, IRemote secondTarget, IAngleParameter angle, VectorXYZ angleAxisDirection, ConstraintBoundTypeXYZ boundType, IAngleParameter distance2);

		/// <summary>
		/// Unlike the two-sided mate creators, this takes only a single associated geometry object.
		/// </summary>
		IAssociateMateOperation newAssociateMateOperation(IDesignAssociatedGeometry geometry);

		/// <summary>
		/// The two corners are plain points, so the signature itself does not enforce any ordering
		/// between upper and lower.
		/// </summary>
		ITopologyOperation newBaseCatalogFeatureOperation(PointXYZ upperCorner, PointXYZ lowerCorner);

		/// <summary>
		/// Three chamfer overloads share this name and differ in how the setback is given: two
		/// distance parameters here, a distance plus an angle next, and a single setback last.
		/// Callers that omit the trailing arguments get a non-preview operation with a null mesh
		/// supplier.
		/// </summary>
		ITopologyOperation newChamferDDOperation(Sequence selection, IDoubleParameter leftSetback, IDoubleParameter rightSetback, bool tangentPropagate, bool bIgnoreFirstEdgeOrientation, bool bIsForPreview = false, ITopologyMeshSupplier topologyMeshSupplier = null);
		/// <summary>
		/// Overload resolution picks this form when the third argument is an IAngleParameter rather
		/// than an IDoubleParameter.
		/// </summary>
		new ITopologyOperation newChamferDDOperation(Sequence selection, IDoubleParameter leftSetback, IAngleParameter angle, bool tangentPropagate, bool bIgnoreFirstEdgeOrientation, bool bIsForPreview = false, ITopologyMeshSupplier topologyMeshSupplier = null);
		/// <summary>
		/// With only one setback parameter, a call whose third argument is a bool binds here and
		/// not to the two-distance form.
		/// </summary>
		new ITopologyOperation newChamferDDOperation(Sequence selection, IDoubleParameter setback, bool tangentPropagate, bool bIgnoreFirstEdgeOrientation, bool bIsForPreview = false, ITopologyMeshSupplier topologyMeshSupplier = null);
		/// <summary>
		/// The integer version argument has no default, so every caller must supply it alongside
		/// the three setbacks.
		/// </summary>
		ITopologyOperation newChamferVertexOperation(Sequence selection, IDoubleParameter setback1, IDoubleParameter setback2, IDoubleParameter setback3, int version, bool bIsForPreview = false, ITopologyMeshSupplier topologyMeshSupplier = null);

		/// <summary>
		/// The basic overload takes only the callout text, the chamfer flag and the spreadsheet
		/// flag besides the diameter and length.
		/// </summary>
		ITopologyOperation newExternalCosmeticThreadOperation(Sequence selection, IDoubleParameter minorDiameter, IDoubleParameter threadLength, bool createChamfer, string calloutString, bool bUsingSpreadsheetThread);
		/// <summary>
		/// Adds the tapped thread description and which diameter source to take from it, keeping
		/// the callout string and spreadsheet flag of the shorter form.
		/// </summary>
		new ITopologyOperation newExternalCosmeticThreadOperation(Sequence selection, IDoubleParameter minorDiameter, IDoubleParameter threadLength, bool createChamfer, string calloutString, TappedThread thread, TappedThreadManager.DiameterSource source, bool bUsingSpreadsheetThread);

		/// <summary>
		/// Returns the dedicated component-pattern interface rather than ITopologyOperation. Count
		/// and angle define each ring, while layer count, spacing and twist stack rings, and each
		/// direction has its own reversal flag.
		/// </summary>
		ICircularComponentPatternOperation newCircularComponentPatternOperation(
			Sequence patternSeeds,
			IDirectedAxisXYZGenerator axisGeneratorInstance,
			IAngleParameter angleParam,
			IIntegerParameter circularNumber,
			IIntegerParameter layerNumber,
			IDoubleParameter layerSpacing,
			IAngleParameter layerTwist,
			bool angleDirectionReversed,
			bool layerDirectionReversed);
		/// <summary>
		/// Callers must build all lookup tables before calling: per seed inclusion, a
		/// Guid-to-mirror-type map; source-to-mirror repository version references; the set of
		/// mirror references that already exist; and a serialized workspace per source reference.
		/// </summary>
		IMirrorComponentPatternOperation newMirrorComponentPatternOperation(Dictionary<IDesignInclusion, Dictionary<Guid, MirrorComponentType>> seedInclusionToMirrorTypesMap, IRemotePlaneProducerXYZ mirrorPlane, IDesignMember mirrorPlaneMember, Dictionary<RepositoryVersionReference, RepositoryVersionReference> assemblySourceToMirrorRVRMap, HashSet<RepositoryVersionReference> addedExistingMirrorRVRs, Dictionary<RepositoryVersionReference, SerializedWorkspace> sourceRVRToSerializedWorkspaceMap, Profile userProfile);
		/// <summary>
		/// The aligned, oriented and nonspecified flags recur across most mate creators; this form
		/// also takes the constraint type explicitly and a preferTargetAxis flag.
		/// </summary>
		IDesignMateOperation newCoincidentMateOperation(AssemblyConstraintTypes eConstraintType, IMember firstMember, IRemote firstTarget, IMember secondMember, IRemote secondTarget, bool aligned, bool oriented, bool nonspecified, bool preferTargetAxis);
		/// <summary>
		/// The ray variant drops both the constraint type and preferTargetAxis from the coincident
		/// parameter list.
		/// </summary>
		new IDesignMateOperation newRayCoincidentMateOperation(IMember firstMember, IRemote firstTarget, IMember secondMember, IRemote secondTarget, bool aligned, bool oriented, bool nonspecified);
		/// <summary>
		/// Takes exactly the same parameter list as the coincident creator, so only the method name
		/// separates the two.
		/// </summary>
		new IDesignMateOperation newConcentricMateOperation(AssemblyConstraintTypes eConstraintType, IMember firstMember, IRemote firstTarget, IMember secondMember, IRemote secondTarget, bool aligned, bool oriented, bool nonspecified, bool preferTargetAxis);

		/// <summary>
		/// Takes no arguments, so nothing in the call selects what is converted.
		/// </summary>
		ITopologyOperation newConvertSolidToSurfaceOperation();
		/// <summary>
		/// Widest distance-mate form, adding a bound type and a second distance to the form with
		/// createdBeforeV11. That form in turn adds the flag to the shortest form.
		/// </summary>
		IDesignMateOperation newDistanceMateOperation(AssemblyConstraintTypes eConstraintType, IMember firstMember, IRemote firstTarget, IMember secondMember, IRemote secondTarget, IDoubleParameter distance, bool aligned, bool oriented, bool nonspecified, bool preferTargetAxis, bool createdBeforeV11, ConstraintBoundTypeXYZ boundType, IDoubleParameter distance2);
		/// <summary>
		/// The ray form keeps the bound type and second distance but omits the constraint type,
		/// preferTargetAxis and createdBeforeV11.
		/// </summary>
		IDesignMateOperation newRayDistanceMateOperation(IMember firstMember, IRemote firstTarget, IMember secondMember, IRemote secondTarget, IDoubleParameter distance, bool aligned, bool oriented, bool nonspecified, ConstraintBoundTypeXYZ boundType, IDoubleParameter distance2);
		/// <summary>
		/// Omitting the bound type and second distance selects this overload.
		/// </summary>
		new IDesignMateOperation newDistanceMateOperation(AssemblyConstraintTypes eConstraintType, IMember firstMember, IRemote firstTarget, IMember secondMember, IRemote secondTarget, IDoubleParameter distance, bool aligned, bool oriented, bool nonspecified, bool preferTargetAxis, bool createdBeforeV11);
		new IDesignMateOperation newDistanceMateOperation(AssemblyConstraintTypes eConstraintType, IMember firstMember, IRemote firstTarget, IMember secondMember, IRemote secondTarget, IDoubleParameter distance, bool aligned, bool oriented, bool nonspecified, bool preferTargetAxis);
		IDesignMateOperation newParallelDistanceMateOperation(AssemblyConstraintTypes eConstraintType, IMember firstMember, IRemote firstTarget, IMember secondMember, IRemote secondTarget, IDoubleParameter distance, bool aligned, bool oriented, bool nonspecified, bool preferTargetAxis);
		new IDesignMateOperation newParallelDistanceMateOperation(AssemblyConstraintTypes eConstraintType, IMember firstMember, IRemote firstTarget, IMember secondMember, IRemote secondTarget, IDoubleParameter distance, bool aligned, bool oriented, bool nonspecified, bool preferTargetAxis, ConstraintBoundTypeXYZ boundType, IDoubleParameter distance2);

		/// <summary>
		/// The neutral plane is typed object, so the compiler accepts any value here. The Sequence
		/// is written fully qualified but is the same JGL type used unqualified elsewhere.
		/// </summary>
		ITopologyOperation newFaceDraftOperation(com.objectspace.jgl.Sequence faceProxies, object draftNeutralPlane, IAngleParameter draftAngle, bool isDraftReversed, bool bIsForPreview = false, ITopologyMeshSupplier topologyMeshSupplier = null);

		/// <summary>
		/// Faces and edges arrive as separate Sequences, the direction plane is again untyped, and
		/// no preview arguments are offered.
		/// </summary>
		ITopologyOperation newEdgeDraftOperation(Sequence faceProxies, Sequence edgeProxies, object directionPlane, IAngleParameter draftAngle);

		/// <summary>
		/// gapType is a plain int, so its valid range is not checked by the type system.
		/// </summary>
		ITopologyOperation newExtrudeSketchOperation(IDesignSketch sketch, IBoundaryCondition boundaryCondition, IAngleParameter draftAngle, IDoubleParameter outsideOffset, IDoubleParameter insideOffset, bool isInward, int gapType, BooleanOperator boolOperator);

		/// <summary>
		/// A single setback parameter gives a constant-radius fillet.
		/// </summary>
		ITopologyOperation newFilletOperation(Sequence selection, IDoubleParameter setback, bool tangentPropagate, bool bIsForPreview = false, ITopologyMeshSupplier topologyMeshSupplier = null);
		/// <summary>
		/// Start and end radii are two separate Sequences; nothing in the signature ties their
		/// lengths to the selection.
		/// </summary>
		new ITopologyOperation newFilletOperation(Sequence selection, Sequence startRadiuses, Sequence endRadiuses, bool tangentPropagate, bool bIsForPreview = false, ITopologyMeshSupplier topologyMeshSupplier = null);

		/// <summary>
		/// Helix, pitch and start/end condition types are raw ints, while heights, pitches, tapers
		/// and angles are parameter objects. The operator parameter name operator_Renamed is used
		/// as it stands.
		/// </summary>
		ITopologyOperation newHelixOperation(BooleanOperator operator_Renamed, IDesignSketch sketch, IRemoteAxisProducerXYZ axis, IDoubleParameter height, IDoubleParameter pitch, IDoubleParameter revolutions, IDoubleParameter pitchRatio, IDoubleParameter pitchEnd, IAngleParameter taper, IAngleParameter startTransitionAngle, IAngleParameter startFlatAngle, IAngleParameter endTransitionAngle, IAngleParameter endFlatAngle, bool clockwise, bool reverse, bool parallelOrientation, int helixType, int pitchType, int startConditionType, int endConditionType, bool bIsForPreview = false, ITopologyMeshSupplier topologyMeshSupplier = null);
		/// <summary>
		/// Embosses onto an explicit target face, with bIsDeboss choosing between emboss and deboss
		/// and the focus enum passed separately.
		/// </summary>
		ITopologyOperation newEmbossOperation(bool bIsDeboss, EmbossFocus eFocusType, IDesignSketch sketch, IDoubleParameter depthParameter, IFace targetFace, bool bIsForPreview = false, ITopologyMeshSupplier topologyMeshSupplier = null);
		/// <summary>
		/// Has no target face; instead bIsIntoSketchPlane picks the projection direction relative
		/// to the sketch plane.
		/// </summary>
		ITopologyOperation newEmbossProjectionOperation(bool bIsDeboss, IDesignSketch sketch, IDoubleParameter depthParameter, bool bIsIntoSketchPlane, bool bIsForPreview = false, ITopologyMeshSupplier topologyMeshSupplier = null);

		ITopologyOperation newHoleOperation(IDesignSketch holeLocatingSketch, Hole hole, bool bUsingSpreadsheetThread);
		/// <summary>
		/// Patterns a Sequence of features about an axis, with patternGeometry and isReverse as
		/// flags.
		/// </summary>
		new ITopologyOperation newCircularPatternOperation(Sequence features, IAngleParameter spacing, IIntegerParameter patternNo, IDirectedAxisXYZGenerator axisGeneratorInstance, bool isReverse, bool patternGeometry, bool bIsForPreview = false, ITopologyMeshSupplier topologyMeshSupplier = null);
		/// <summary>
		/// The topology form starts from one seed face, takes faces it must not cross and a
		/// checkResults flag, and has no preview arguments.
		/// </summary>
		new ITopologyOperation newTopologyCircularPatternOperation(IFace seedFace, Sequence noCrossFaces, bool checkResults,
			IAngleParameter spacing, IIntegerParameter patternNo, IDirectedAxisXYZGenerator axisGeneratorInstance, bool isReverse);

		/// <summary>
		/// Besides spacing and count, the path is a Sequence of objects, and the start point is set
		/// by a strategy enum plus a point producer.
		/// </summary>
		ITopologyOperation newPathPatternOperation(Sequence features, IDoubleParameter spacing, IIntegerParameter patternNo, Sequence pathObjects, PathPatternStartPointStrategy eStartPointStrategy, PathReferenceOrientation ePathReferenceOrientation, IRemotePointProducerXYZ startPointProducer, bool isReverse, bool patternGeometry, bool bIsForPreview = false, ITopologyMeshSupplier topologyMeshSupplier = null);

		/// <summary>
		/// Each of the two directions has its own spacing, count, axis generator and reversal flag.
		/// </summary>
		ITopologyOperation newLinearPatternOperation(Sequence features, IDoubleParameter spacing1, IDoubleParameter spacing2, IIntegerParameter patternNo1, IIntegerParameter patternNo2, IDirectedAxisXYZGenerator axisGenerator1, IDirectedAxisXYZGenerator axisGenerator2, bool isReverse1, bool isReverse2, bool patternGeometry, bool bIsForPreview = false, ITopologyMeshSupplier topologyMeshSupplier = null);
		/// <summary>
		/// Topology counterpart of the linear pattern, seeded from a single face with no-cross
		/// faces and a checkResults flag instead of a feature Sequence.
		/// </summary>
		new ITopologyOperation newTopologyLinearPatternOperation(IFace seedFace, Sequence noCrossFaces, bool checkResults, IDoubleParameter spacing1, IDoubleParameter spacing2, IIntegerParameter patternNo1, IIntegerParameter patternNo2, IDirectedAxisXYZGenerator axisGenerator1, IDirectedAxisXYZGenerator axisGenerator2, bool isReverse1, bool isReverse2);
		/// <summary>
		/// Extends the linear idea to rows, columns and layers, each with its own axis generator,
		/// count, spacing and reversal flag.
		/// </summary>
		ILinearComponentPatternOperation newLinearComponentPatternOperation(Sequence patternSeeds, IDirectedAxisXYZGenerator rowAxisGeneratorInstance, IDirectedAxisXYZGenerator columnAxisGeneratorInstance, IDirectedAxisXYZGenerator layerAxisGeneratorInstance, IIntegerParameter iRowNumber, IIntegerParameter iColumnNumber, IIntegerParameter iLayerNumber, IDoubleParameter iRowSpacing, IDoubleParameter iColumnSpacing, IDoubleParameter iLayerSpacing, bool rowDirectionReversed, bool columnDirectionReversed, bool layerDirectionReversed);
		/// <summary>
		/// bPatternPart sits after the mesh supplier, so a positional call that sets it must also
		/// pass the preview flag and supplier.
		/// </summary>
		ITopologyOperation newMirrorPatternOperation(Sequence features, IRemotePlaneProducerXYZ plane, IDesignMember planeMember, bool patternGeometry, bool bIsForPreview = false, ITopologyMeshSupplier topologyMeshSupplier = null, bool bPatternPart = false);

		/// <summary>
		/// Tangency control is a List of bools, take-off angles a Sequence, and take-off factors a
		/// List of double pairs, with guide curves kept in a separate Sequence.
		/// </summary>
		ITopologyOperation newLoftOperation(Sequence selectedElements, Sequence SelectedGuideCurveElements, List<bool> tangencyControlBools, Sequence takeOffAngleArray, List<KeyValuePair<double, double>> takeOffFactorPairs, LoftingOptions loftingOptions, LoftGuidesType eGuidesType, BooleanOperator Operator, bool bIsForPreview = false, ITopologyMeshSupplier topologyMeshSupplier = null);
		ITopologyOperation newDesignBooleanOperation(IDesignWorkspace assemblyWorkspace, BooleanOperator Operator);
		IDesignMateOperation newParallelMateOperation(AssemblyConstraintTypes assemblyConstraintTypes, IMember firstMember, IRemote firstTarget, IMember secondMember, IRemote secondTarget, bool aligned, bool oriented, bool nonspecified, bool preferTargetAxis);
		IDesignMateOperation newPerpendicularMateOperation(AssemblyConstraintTypes eConstraintType, IMember firstMember, IRemote firstTarget, IMember secondMember, IRemote secondTarget);
		/// <summary>
		/// Symmetric mates take three member/target pairs instead of two.
		/// </summary>
		IDesignMateOperation newSymmetricMateOperation(IMember firstMember, IRemote firstTarget, IMember secondMember, IRemote secondTarget, IMember thirdMember, IRemote thirdTarget);
		/// <summary>
		/// Gear, rack and screw mates each pass their driving ratio, diameter or pitch as a
		/// parameter plus a flag reversing relative rotation.
		/// </summary>
		IDesignMateOperation newGearMateOperation(IMember firstMember, IRemote firstTarget, IMember secondMember, IRemote secondTarget, IDoubleParameter gear1Ratio, IDoubleParameter gear2Ratio, bool bReverseRelativeRotation);
		IDesignMateOperation newRackMateOperation(IMember firstMember, IRemote firstTarget, IMember secondMember, IRemote secondTarget, IDoubleParameter pinionDiameterParam, bool bReverseRelativeRotation);
		IDesignMateOperation newScrewMateOperation(IMember firstMember, IRemote firstTarget, IMember secondMember, IRemote secondTarget, IDoubleParameter pitchParam, bool bReverseRelativeRotation);

		ITopologyOperation newRemoveFaceOperation(Sequence selection, bool bIsForPreview = false, ITopologyMeshSupplier topologyMeshSupplier = null);
		/// <summary>
		/// Delete face, split, stitch and trim surface carry a list of configuration-id-to-surface
		/// pairs from the previous configuration alongside their inputs.
		/// </summary>
		ITopologyOperation newDeleteFaceOperation(Sequence faces, List<KeyValuePair<int, IDesignSurface>> previousConfigIDSurfacePairs);
		/// <summary>
		/// Because a HashSet is passed, the same lump cannot appear twice in the target set.
		/// </summary>
		ITopologyOperation newDeleteLumpsOperation (HashSet<ILump> targetLumps);
		ITopologyOperation newSurfaceFromFaceOperation(Sequence faces, List<KeyValuePair<int, IDesignSurface>> previousConfigIDSurfacePairs);
		ITopologyOperation newTrimSurfaceOperation(List<IDesignSurface> targetSurfaces, List<IFace> facesToRemove, List<KeyValuePair<int, IDesignSurface>> previousConfigIDSurfacePairs);
		/// <summary>
		/// Pairs with getTargetForSubstituteTopology: this maps real topology within a member to a
		/// substitute, and the other maps a substitute back under a given policy.
		/// </summary>
		ISubstituteTopologyObject getSubstituteTopologyObject(ITopologyObject targetTopology, IDesignMember topologyMember, ITopologyMeshSupplier topologyMeshSupplier);
		ITopologyObject getTargetForSubstituteTopology(ISubstituteTopologyObject substituteTopology, UseSubstituteTopologyPolicy eSubstituteTopologyPolicy);
		/// <summary>
		/// Offset and the first move-face overload share an identical parameter list, so only the
		/// method name distinguishes them.
		/// </summary>
		ITopologyOperation newOffsetFaceOperation(Sequence selection, IDoubleParameter offset, bool bIsForPreview = false, ITopologyMeshSupplier topologyMeshSupplier = null);
		ITopologyOperation newMoveFaceOperation(Sequence selection, IDoubleParameter offset, bool bIsForPreview = false, ITopologyMeshSupplier topologyMeshSupplier = null);
		/// <summary>
		/// The move-face overloads are chosen by the argument types after the selection: separate
		/// X, Y and Z amounts here, plane with from and to points next, then axis with offset.
		/// </summary>
		new ITopologyOperation newMoveFaceOperation(Sequence selection, IDoubleParameter moveX, IDoubleParameter moveY, IDoubleParameter moveZ, bool bIsForPreview = false, ITopologyMeshSupplier topologyMeshSupplier = null);
		new ITopologyOperation newMoveFaceOperation(Sequence selection, IRemotePlaneProducerXYZ plane, IRemotePointProducerXYZ fromPoint, IRemotePointProducerXYZ toPoint, bool bIsForPreview = false, ITopologyMeshSupplier topologyMeshSupplier = null);
		new ITopologyOperation newMoveFaceOperation(Sequence selection, IRemoteAxisProducerXYZ axis, IDoubleParameter offset, bool bIsForPreview = false, ITopologyMeshSupplier topologyMeshSupplier = null);
		ITopologyOperation newRevolveSketchOperation(IDesignSketch sketch, IRemoteAxisProducerXYZ axis, IAngleParameter sweepAngle, IDoubleParameter outsideOffset, IDoubleParameter insideOffset, int gapType, BooleanOperator boolOperator);
		/// <summary>
		/// Adds a reverse sweep angle and a revolve boundary condition to the shorter form, plus
		/// the optional preview arguments that the shorter form lacks.
		/// </summary>
		new ITopologyOperation newRevolveSketchOperation(IDesignSketch sketch, IRemoteAxisProducerXYZ axis, IAngleParameter sweepAngle, IDoubleParameter outsideOffset, IDoubleParameter insideOffset, int gapType, BooleanOperator boolOperator, IAngleParameter reverseSweepAngle, IRevolveBoundaryCondition boundaryCondition, bool bIsForPreview=false, ITopologyMeshSupplier topologyMeshSupplie=null);

		/// <summary>
		/// Faces needing their own thickness come in a Sequence with their values in a separate
		/// DoubleArray, alongside the default thickness parameter.
		/// </summary>
		ITopologyOperation newShellOperation(Sequence removedFaces, IDoubleParameter thickness, Sequence multiThickFaces, DoubleArray thicknesses, bool shellInside, bool bIsForPreview = false, ITopologyMeshSupplier topologyMeshSupplie = null);
		/// <summary>
		/// Three scale overloads: a uniform factor here, mirror flags per principal plane next, and
		/// separate X, Y and Z factors last; all end with isAboutCentroid.
		/// </summary>
		ITopologyOperation newScaleOperation(IDoubleParameter scaleFactor, bool isAboutCentroid);
		new ITopologyOperation newScaleOperation(bool isMirrorXYPlane, bool isMirrorYZPlane, bool isMirrorZXPlane, bool isAboutCentroid);
		new ITopologyOperation newScaleOperation(IDoubleParameter scaleFactorX, IDoubleParameter scaleFactorY, IDoubleParameter scaleFactorZ, bool isAboutCentroid);

		ITopologyOperation newSolidPrimitiveOperation(FigureXYZ figure, BooleanOperator boolOperator);
		/// <summary>
		/// The target geometry offset is a raw double rather than a parameter object, unlike the
		/// draft and wall offsets.
		/// </summary>
		ITopologyOperation newSweepSketchOperation(IDesignSketch sketch, Sequence pathObjects, IAngleParameter draftAngle, IDoubleParameter outsideOffset, IDoubleParameter insideOffset, bool isRigid, int gapType, BooleanOperator boolOperator, int sweepType, IDesignMember toGeometryMember, IRemote toGeometryTarget, double toGeometryOffset, bool bIsForPreview = false, ITopologyMeshSupplier topologyMeshSupplie = null);
		IDesignMateOperation newTangentMateOperation(IMember firstMember, IRemote firstTarget, IMember secondMember, IRemote secondTarget, int tangentFlag, bool aligned, bool oriented, bool nonspecified);
		/// <summary>
		/// Adds a distance parameter, a raw double tangent offset and preferTargetAxis to the
		/// flag-only tangent mate.
		/// </summary>
		new IDesignMateOperation newTangentMateOperation(IMember firstMember, IRemote firstTarget, IMember secondMember, IRemote secondTarget, int tangentFlag, IDoubleParameter distance, double tangentOffset, bool aligned, bool oriented, bool nonspecified, bool preferTargetAxis);

		/// <summary>
		/// The previous geometry producer is returned through the out argument, so the caller
		/// receives it alongside the new operation.
		/// </summary>
		IDesignGeometryOperation newDesignGeometryOperation(IDesignAssociatedGeometry geometry, IGeometryProducer newGeometryProducer, out IGeometryProducer oldGeometryProducer);
		ITopologyOperation newInsertSurfaceOperation(IDesignSurface surface, IEntityStringWrapper entityStringWrapper, TransformXYZ transform);
		ITopologyOperation newPositionSurfaceOperation(Sequence designSurfaces, Sequence positionTransforms);
		ITopologyOperation newScaleSurfaceOperation(Sequence designSurfaces, IDoubleParameter scaleFactorParameter, bool isAboutCentroid);
		ITopologyOperation newSplitSurfaceOperation(Sequence faces, List<KeyValuePair<int, IDesignSurface>> previousConfigIDSurfacePairs);
		/// <summary>
		/// stitchOption is a plain int, so its allowed values are not enforced by the signature.
		/// </summary>
		ITopologyOperation newStitchSurfacesOperation(Sequence designSurfaces, int stitchOption, List<KeyValuePair<int, IDesignSurface>> previousConfigIDSurfacePairs);

		/// <summary>
		/// The last flag asks for a multiple-lump check after the first execution; the parameter
		/// name is used as spelled.
		/// </summary>
		ITrimModelOperation newTrimModelOperation(IRemote trimmerRemote, IMember trimmerMember, bool isReversed, bool checkForMultipeLumpsAfterFirstExecute);

		IThickenSurfaceOperation newThickenSurfaceOperation(IDesignSurface surface, bool isReversed, bool isBothSides, IDoubleParameter dThickness, BooleanOperator boolOperator);

		/// <summary>
		/// Both mesh creators take the mesh together with the member that holds it.
		/// </summary>
		IMeshBooleanOperation newMeshBooleanOperation(IDesignMesh designMesh, IMember designMeshMember, BooleanOperator boolOperator);
		IMeshToSolidOperation newMeshToSolidOperation(IDesignMesh designMesh, IMember designMeshMember);

		/// <summary>
		/// isAssembly tells the operation whether the selection belongs to an assembly rather than
		/// a part.
		/// </summary>
		IFaceAppearanceOperation newFaceAppearanceOperation(Sequence selection, RenvonixAppearance appearanceIn, bool isAssembly);

	}
}
