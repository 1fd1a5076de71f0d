/*
 * Declares builders for sheet metal topology operations, helpers, lofted transitions and profile
 * producers, and extends IRemote. Several families repeat one pattern: one overload builds from
 * live inputs such as sketches, edges or faces, and another rebuilds from an existing operation
 * plus sketch and parameter HashMaps, a TransformXYZ and a ScaleFactor. newFlangeOperation and
 * newMultiEdgeFlangeOperation take an Object of the kind
 * createPreRollBackCacheObjForFlangeOperation returns. newLoftedFlangeOperation takes a transition
 * of the kind newLoftedTransition returns. Most builders return ITopologyOperation.
 */
using com.renvonix.engineering;
using com.renvonix.geometry;
using com.renvonix.net;
using com.renvonix.parametrics;
using com.renvonix.topology;
using com.renvonix.utils;
using com.objectspace.jgl;
using System;
using System.Collections.Generic;



namespace com.renvonix.design
{
    /// <summary>
    /// Defines methods for creating the various sheet
    /// metal operations we need.
    /// </summary>
    public interface ISheetMetalOperationFactory : IRemote
    {		
		/// <summary>
		/// Builds a tab from a sketch and a reversal flag alone; no depth parameter or parent state
		/// is passed.
		/// </summary>
		ITopologyOperation newTabOperation(IDesignSketch sketch, Boolean isReversed);
        /// <summary>
        /// Rebuilds from an existing ITabOperation. sketchMap and parameterMap are untyped
        /// HashMaps, so callers and implementations must agree on what they hold. oldSCStoNewSCS
        /// and fromOldToNewScaleFactor carry the change of placement and scale. The dimple and
        /// punch rebuild overloads use the same shape.
        /// </summary>
        ITopologyOperation newTabOperation(ITabOperation oldTabOperation,
            HashMap sketchMap, HashMap parameterMap,
            TransformXYZ oldSCStoNewSCS, ScaleFactor fromOldToNewScaleFactor);
        /// <summary>
        /// Builds a tab from a profile sketch and one IBlockPrimitive. depthType is a bare int
        /// whose allowed values are not defined here. tabSketchName, oldSketch and parent are the
        /// same sketch-naming trio the first newFlangeOperation takes.
        /// </summary>
        ITopologyOperation newTabOperation(IDesignSketch profileSketch,
            IBlockPrimitive tabPrimitive, String tabSketchName,
            IDesignSketch oldSketch, IDoubleParameter depthParameter,
            int depthType, Boolean reverseThickness, IDesignState parent);
        /// <summary>
        /// The face is typed only as Object, so callers must pass whatever proxy type the
        /// implementation expects.
        /// </summary>
        IDesignSketch getTabSketchFromFace(Object tabFaceProxy,
            IDesignWorkspace tabFaceWorkspace, String sketchName,
            IDesignState parent);
        /// <summary>
        /// Unlike its siblings, returns the narrower IMockFlangeOperation, built from one edge with
        /// length, bend radius and bend angle parameters.
        /// </summary>
        IMockFlangeOperation newMockFlangeOperation(IEdge edge,
            IDoubleParameter length, IDoubleParameter bendRadius,
            IAngleParameter bendAngle, Boolean isReversed);
        /// <summary>
        /// bIsForPreview and topologyMeshSupplier default to false and null. When called through
        /// this interface, those defaults come from these declarations, not from any defaults an
        /// implementing class declares, because C# binds optional values at the call site from the
        /// static type.
        /// </summary>
        ITopologyOperation newSMFilletOperation(Sequence selection,
            IDoubleParameter radiusParameter, Boolean bIsForPreview = false,
            ITopologyMeshSupplier topologyMeshSupplier = null);
        /// <summary>
        /// Variant with separate left and right setback parameters.
        /// </summary>
        ITopologyOperation newSMChamferDDOperation(Sequence selection,
            IDoubleParameter leftSetback, IDoubleParameter rightSetback,
            Boolean bIsForPreview = false,
            ITopologyMeshSupplier topologyMeshSupplier = null);
        /// <summary>
        /// Variant pairing one setback with an IAngleParameter.
        /// </summary>
        ITopologyOperation newSMChamferDDOperation(Sequence selection,
            IDoubleParameter leftSetback, IAngleParameter angle,
            Boolean bIsForPreview = false,
            ITopologyMeshSupplier topologyMeshSupplier = null);
        /// <summary>
        /// A call passing selection and one IDoubleParameter binds here, because each of the other
        /// two overloads requires one more argument.
        /// </summary>
        ITopologyOperation newSMChamferDDOperation(Sequence selection,
            IDoubleParameter setback,
            Boolean bIsForPreview = false,
            ITopologyMeshSupplier topologyMeshSupplier = null);
        /// <summary>
        /// Three booleans sit beside die, punch and profile radius parameters; nothing in the
        /// signature ties a radius to its flag.
        /// </summary>
        ITopologyOperation newDimpleOperation(IDesignSketch sketch,
            IDoubleParameter depthParameter, IAngleParameter draftAngleParameter,
            Boolean alignmentInside,
            Boolean isMaterialCutout, Boolean includeRounding,
            IDoubleParameter dieRadiusParameter,
            IDoubleParameter punchRadiusParameter,
            Boolean roundProfileCorners,
            IDoubleParameter profileRadiusParameter);
        /// <summary>
        /// Rebuild overload for an SM.IDimpleOperation, with the same map, transform and scale
        /// arguments as the tab rebuild.
        /// </summary>
        ITopologyOperation newDimpleOperation(SM.IDimpleOperation oldDimpleOperation,
            HashMap sketchMap, HashMap parameterMap,
            TransformXYZ oldSCStoNewSCS, ScaleFactor fromOldToNewScaleFactor);
        /// <summary>
        /// Takes an IBoundaryCondition, the interface that IThroughAllEndCondition extends with
        /// NegativeDepth.
        /// </summary>
        ITopologyOperation newPunchOperation(IDesignSketch sketch, IBoundaryCondition boundaryCondition);
        ITopologyOperation newPunchOperation(SM.IPunchOperation oldPunchOperation,
            HashMap sketchMap, HashMap parameterMap,
            TransformXYZ oldSCStoNewSCS, ScaleFactor fromOldToNewScaleFactor);
        /// <summary>
        /// Unbend takes a reference IFace plus the bend faces, while rebend below takes only the
        /// bend faces.
        /// </summary>
        ITopologyOperation newUnbendOperation(IFace referenceFace, Sequence bendFaces);
        ITopologyOperation newRebendOperation(Sequence bendFaces);
        /// <summary>
        /// nJointType is a plain int, and the preview arguments default as in the fillet builder.
        /// </summary>
        ITopologyOperation newClosedCornerOperation(IEdge seamEdge, int nJointType,
            Boolean bIsForPreview = false,
            ITopologyMeshSupplier topologyMeshSupplier = null);
        /// <summary>
        /// Takes a generic List&lt;IEdge&gt; rather than a jgl Sequence, together with the mesh
        /// supplier type the flange builders accept. Its Object result has the type of their
        /// preRollBackCacheObj argument, so a caller that builds one must do so before the flange
        /// call that receives it.
        /// </summary>
        Object createPreRollBackCacheObjForFlangeOperation(System.Collections.Generic.List<IEdge> targetEdges, ITopologyMeshSupplier topologyMeshSupplier);
        /// <summary>
        /// Takes sketchName, oldSketch and parent instead of a ready sketch, and hands back a
        /// StandardNewItem through the out parameter. C# requires every implementation to assign
        /// that parameter before a normal return. miterAxes appears only in this overload.
        /// </summary>
        ITopologyOperation newFlangeOperation(IEdge edgeForFlange,
            Object preRollBackCacheObj,
            int legLengthType, IDoubleParameter legLengthParameter,
            IDoubleParameter bendRadiusParameter,
            IAngleParameter bendAngleParameter,
            IDoubleParameter WidthOffset1Parameter,
            IDoubleParameter WidthOffset2Parameter,
            int bendAlignmentType,
            Boolean reversed, Boolean isBendOnly, Boolean matchTaper,
            Boolean useUnfoldLength,
            IDoubleParameter kFactorParameter,
            IDoubleParameter unfoldLengthParameter,
            IIntegerParameter bendReliefTypeParameter,
            IDoubleParameter bendReliefDepthParameter,
            IDoubleParameter bendReliefWidthParameter,
            Boolean trimSideBends,
            Sequence miterAxes,
            String sketchName,
            IDesignSketch oldSketch, IDesignState parent, out StandardNewItem sketchCreationChangeItem,
            Boolean bIsForPreview = false,
            ITopologyMeshSupplier topologyMeshSupplier = null);

        /// <summary>
        /// Takes the flange sketch directly, drops miterAxes and the out parameter, and adds
        /// isV6Flange before the preview defaults.
        /// </summary>
        ITopologyOperation newFlangeOperation(IDesignSketch sketch,
            IEdge edgeForFlange,
            Object preRollBackCacheObj,
            int legLengthType, IDoubleParameter legLengthParameter,
            IDoubleParameter bendRadiusParameter,
            IAngleParameter bendAngleParameter,
            IDoubleParameter WidthOffset1Parameter,
            IDoubleParameter WidthOffset2Parameter,
            int bendAlignmentType,
            Boolean reversed, Boolean isBendOnly, Boolean matchTaper,
            Boolean useUnfoldLength,
            IDoubleParameter kFactorParameter,
            IDoubleParameter unfoldLengthParameter,
            IIntegerParameter bendReliefTypeParameter,
            IDoubleParameter bendReliefDepthParameter,
            IDoubleParameter bendReliefWidthParameter,
            Boolean trimSideBends, Boolean isV6Flange,
            Boolean bIsForPreview = false,
            ITopologyMeshSupplier topologyMeshSupplier = null);

        /// <summary>
        /// Has no preRollBackCacheObj and no preview arguments but adds bendCornerType1 and
        /// bendCornerType2. Like the first newFlangeOperation, it takes sketchName, oldSketch and
        /// parent instead of a sketch.
        /// </summary>
        ITopologyOperation newCSMChileFlangeOperation(IEdge edgeForFlange,
            int legLengthType, IDoubleParameter legLengthParameter,
            IDoubleParameter bendRadiusParameter,
            IAngleParameter bendAngleParameter,
            IDoubleParameter WidthOffset1Parameter,
            IDoubleParameter WidthOffset2Parameter,
            int bendAlignmentType,
            Boolean reversed, Boolean isBendOnly, Boolean matchTaper,
            Boolean useUnfoldLength,
            IDoubleParameter kFactorParameter,
            IDoubleParameter unfoldLengthParameter,
            IIntegerParameter bendReliefTypeParameter,
            IDoubleParameter bendReliefDepthParameter,
            IDoubleParameter bendReliefWidthParameter,
            Boolean trimSideBends, int bendCornerType1, int bendCornerType2,
            String sketchName,
            IDesignSketch oldSketch, IDesignState parent);
        /// <summary>
        /// Sketch-taking counterpart of the previous method, with isV6Flange in place of the naming
        /// arguments.
        /// </summary>
        ITopologyOperation newCSMChileFlangeOperation(IDesignSketch sketch,
            IEdge edgeForFlange,
            int legLengthType, IDoubleParameter legLengthParameter,
            IDoubleParameter bendRadiusParameter,
            IAngleParameter bendAngleParameter,
            IDoubleParameter WidthOffset1Parameter,
            IDoubleParameter WidthOffset2Parameter,
            int bendAlignmentType,
            Boolean reversed, Boolean isBendOnly, Boolean matchTaper,
            Boolean useUnfoldLength,
            IDoubleParameter kFactorParameter,
            IDoubleParameter unfoldLengthParameter,
            IIntegerParameter bendReliefTypeParameter,
            IDoubleParameter bendReliefDepthParameter,
            IDoubleParameter bendReliefWidthParameter,
            Boolean trimSideBends, int bendCornerType1, int bendCornerType2,
            Boolean isV6Flange);
        /// <summary>
        /// depth, depthType and reverseThickness match the named tab builder. seedAutomatic sits
        /// beside an explicit seedPrimitive. useUnfoldLength, kFactorParameter and
        /// unfoldLengthParameter appear as in the flange builders.
        /// </summary>
        ITopologyOperation newContourFlangeOperation(IDesignSketch sketch,
            IEdge edgeForFlange, Boolean reverseThickness,
            IDoubleParameter depth, int depthType,
            IDoubleParameter bendRadius, Boolean seedAutomatic,
            IBlockPrimitive seedPrimitive,
            Boolean useUnfoldLength, 
            IDoubleParameter kFactorParameter,
            IDoubleParameter unfoldLengthParameter
            );
        /// <summary>
        /// Bend radius, rip width, k-factor and unfold length arrive as IDoubleParameter, with
        /// per-rip widths in a separate ripWidthParams Sequence; closeCorner is a plain int.
        /// </summary>
        ITopologyOperation newConvertToSMOperation(IDesignWorkspace baseDesignWorkspace, IFace tabFace,
            IDesignMember basePartMember, Sequence bends, Sequence rips, Sequence ripWidthParams,
            IDoubleParameter bendRadius, IDoubleParameter ripWidth, 
            Boolean reverseThickness, Boolean collectAllBends, Boolean useUnfoldLength,
            IDoubleParameter kFactor, IDoubleParameter unfoldLength,
            int closeCorner);
        /// <summary>
        /// Helper counterpart taking plain doubles for radius, rip width, thickness, k-factor and
        /// unfold length. It takes an IMember instead of an IDesignMember for the base part, plus
        /// an extra workspace, a resetAllFlanges flag and a design state.
        /// </summary>
        SM.IConvertToSMHelper newConvertToSMHelper(IDesignWorkspace workspace, IDesignWorkspace baseDesignWorkspace, IMember basePartMember, IFace tabFace,
            Sequence bendEdges, Sequence rips, Double radius, Double ripWidth, double thickness,
            Boolean reverseThickness, double kFactor, double unfoldLength, Boolean useUnfoldLength, int bendCornerType, Boolean resetAllFlanges, IDesignState designState);
        /// <summary>
        /// Consumes a transition of the kind newLoftedTransition returns, so that call comes first
        /// when building a lofted flange from two profiles.
        /// </summary>
        ITopologyOperation newLoftedFlangeOperation(SM.ILoftedTransition transition, Boolean reverseThickness, IDoubleParameter kFactor);
        /// <summary>
        /// type is a plain int, and seamWidth matches the seamWidth argument the profile builders
        /// take.
        /// </summary>
        SM.ILoftedTransition newLoftedTransition(ILoftable profile1, ILoftable profile2, IDoubleParameter seamWidth, int type);
        /// <summary>
        /// The rectangle, circle and ellipse builders share basePlane, planeMember, offset,
        /// centerOffsetU, centerOffsetV, angle and seamWidth, and differ only in size parameters.
        /// width, height, roundRadius and seamWidth correspond by name to the four getters on
        /// IRectangleProfileProducer.
        /// </summary>
        IRectangleProfileProducer newRectangleProfileProducer(IRemote basePlane, IDesignMember planeMember,
            IDoubleParameter offset,
            IDoubleParameter centerOffsetU, IDoubleParameter centerOffsetV,
            IAngleParameter angle,
            IDoubleParameter width,
            IDoubleParameter height,
            IDoubleParameter roundRadius,
            IDoubleParameter seamWidth);

        ICircleProfileProducer newCircleProfileProducer(IRemote basePlane, IDesignMember planeMember,
            IDoubleParameter offset,
            IDoubleParameter centerOffsetU, IDoubleParameter centerOffsetV,
            IAngleParameter angle,
            IDoubleParameter diameter,
            IDoubleParameter seamWidth);
        IEllipseProfileProducer newEllipseProfileProducer(IRemote basePlane, IDesignMember planeMember,
            IDoubleParameter offset,
            IDoubleParameter centerOffsetU, IDoubleParameter centerOffsetV,
            IAngleParameter angle,
            IDoubleParameter majorDiameter,
            IDoubleParameter minorDiameter,
            IDoubleParameter seamWidth);
        /// <summary>
        /// Takes an IMember, whereas the profile builders take an IDesignMember for the plane
        /// member.
        /// </summary>
        void updateProfilePlane(ILoftedFlangeProfileProducer profile, IRemote basePlane, IMember planeMember);
        /// <summary>
        /// Edges arrive as one Sequence. miter, gapWidth and miterType stand where the single-edge
        /// builder has miterAxes, and parent is passed without a sketch name or sketch.
        /// </summary>
        ITopologyOperation newMultiEdgeFlangeOperation(Sequence edges,
            Object preRollBackCacheObj,
            int legLengthType, IDoubleParameter legLengthParameter,
            IDoubleParameter bendRadiusParameter, IAngleParameter bendAngleParameter,
            IDoubleParameter widthOffset1Parameter, IDoubleParameter widthOffset2Paramter,
            int bendAlignmentType,
            Boolean reversed, Boolean isBendOnly, Boolean matchTaper,
            Boolean useUnfoldLength,
            IDoubleParameter kFactorParameter,
            IDoubleParameter unfoldLengthParameter,
            IIntegerParameter bendReliefTypeParameter,
            IDoubleParameter bendReliefDepthParameter,
            IDoubleParameter bendReliefWidthParameter,
            Boolean trimSideBends,
            Boolean miter, IDoubleParameter gapWidth, int miterType,
            IDesignState parent,
            Boolean bIsForPreview = false,
            ITopologyMeshSupplier topologyMeshSupplier = null);

        /// <summary>
        /// Takes resolved values where newMultiEdgeFlangeOperation takes parameter objects: a
        /// double leg length, an AngleUV bend angle and an int relief type. It adds edge proxies,
        /// existing flanges and a workspace, and has no pre-rollback object or preview arguments.
        /// </summary>
        SM.IMultiEdgeFlangeHelper newMultiEdgeFlangeHelper(IDesignWorkspace workspace, Sequence edgeProxies, Sequence flanges,
            int legLengthType, double legLength, double bendRadius, AngleUV bendAngle,
            double offset1, double offset2, int bendAlignmentType,
            Boolean reversed, Boolean isBendOnly, Boolean matchTaper,
            Boolean useUnfoldLength,
            Double kFactor,
            Double unfoldLength,
            int bendReliefType, Double bendReliefDepth, Double bendReliefWidth,
            Boolean trimSideBends, Boolean miterFlanges, Double gapWidth, int miterType);

        /// <summary>
        /// Builds from a sketch, a bend-line primitive and a tabDirection vector. Separate
        /// tabReversed and flangeReversed flags appear only here.
        /// </summary>
        ITopologyOperation newSketchBendOperation(IDesignSketch sketch,
            IBlockPrimitive bendLine,
            VectorXYZ tabDirection,
            IDoubleParameter bendRadiusParameter,
            IAngleParameter bendAngleParameter,
            IDoubleParameter gapWidthParameter,
            int bendAlignmentType,
            Boolean tabReversed,
            Boolean flangeReversed,
            Boolean useUnfoldLength,
            IDoubleParameter kFactorParameter,
            IDoubleParameter unfoldLengthParameter,
            IIntegerParameter bendReliefTypeParameter,
            IDoubleParameter bendReliefDepthParameter,
            IDoubleParameter bendReliefWidthParameter);
        /// <summary>
        /// Returns a pair of Figure values, read as Item1 and Item2; the signature does not say
        /// which is which.
        /// </summary>
        Tuple<Figure, Figure> GetFlangeSketchFigure(SM.SMFlangeInfo flange);
    }
}
