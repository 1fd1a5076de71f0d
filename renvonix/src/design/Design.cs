/*
 * Declares the contracts for designs and assemblies: what a design reports about its states,
 * reference geometry, configurations, colors and mass, and what an assembly adds for inclusions,
 * matings, patterns, mirrors and exploded views, together with boundary conditions and
 * assembly-feature helpers. The interfaces chain by inheritance, so IDesignAssembly carries every
 * IDesign member and IDesign carries ICenterMass. Many queries take a nullable configuration ID,
 * so one call site can name a configuration or pass null. Collections come back as jgl Sequence,
 * HashSet and HashMap or as generic Dictionary, List and HashSet, depending on the member.
 */
using System.Collections.Generic;

using com.renvonix.constraint;
using com.renvonix.engineering;
using com.renvonix.geometry;
using com.renvonix.net;
using com.renvonix.parametrics;
using com.renvonix.repository;
using com.renvonix.topology;
using com.renvonix.utils;
using com.objectspace.jgl;

namespace com.renvonix.design
{
    /// <summary>
    /// Mixed into IDesign and IDesignAssembly, so either can be asked for a center of mass per
    /// nullable configuration ID.
    /// </summary>
    public interface ICenterMass
    {
        PointXYZ getCenterOfMass(int? configID);
    }

    public interface IAssemblyFeatureBoundaryCondition
    {
        /// <summary>
        /// Produces a boundary condition for a part-level assembly feature in a target workspace,
        /// given the sketch to use in place of the original.
        /// </summary>
        IBoundaryCondition copyForPartAssmFeature(IDesignWorkspace targetWorkspace, IDesignSketch newSketch);
    }

    public interface IAssemblyFeatureInfoBag
    {
        /// <summary>
        /// A read-only pair: a transform from assembly to part space and a sketch plane.
        /// </summary>
        TransformXYZ AssmToPartTransf { get; }
        PlaneXYZ SketchPlane { get; }
    }

    public interface IBoundaryCondition : IDesignComponent, IRemote, ISuppressible
    {
        double ActualDepth { get; }
        /// <summary>
        /// The four-argument overload adds a flag for geometry pattern instances; the
        /// three-argument form leaves that choice to the implementation.
        /// </summary>
        IBoundaryCondition copyTransform(IDesignWorkspace targetWorkspace, TransformXYZ transform, bool keepProducers);
        IBoundaryCondition copyTransform(IDesignWorkspace targetWorkspace, TransformXYZ transform, bool keepProducers, bool isGeometryPatternInstance);
        IDoubleParameter Depth { get; }
        VectorXYZ Direction { get; }
        /// <summary>
        /// Direction and DirectionTarget each have a plain property and a getter taking a
        /// UseSubstituteTopologyPolicy, so callers can pick the policy explicitly.
        /// </summary>
        VectorXYZ getDirection(UseSubstituteTopologyPolicy eSubstitutePolicy);
        IDesignMember DirectionMember { get; }
        IVectorProducerXYZ DirectionProducer { get; }
        IRemote DirectionTarget { get; }
        IRemote getDirectionTarget(UseSubstituteTopologyPolicy eSubstitutePolicy);
        int ErrorCode { get; }
        /// <summary>
        /// Settable, like RootPointProducer; every other member of this interface is read-only.
        /// </summary>
        bool IsDepthNegative { get; set; }
        bool isValid();
        PointXYZ RootPoint { get; }
        IPointProducerXYZ RootPointProducer { get; set; }
        void releaseSubstituteTopology();
    }

    /// <summary>
    /// Base contract for any design; IDesignAssembly extends it, so a change here reaches every
    /// assembly implementation too.
    /// </summary>
    public interface IDesign : IDesignComponent, IRemote, ISuppressible, IRemoteNameProducer, INameProducer, IDesignConfigurationsHost, ICenterMass
    {
        Sequence AnnotationHolders { get; }
        IDesignState CurrentState { get; }
        IBlockDefinitionLibrary Definitions { get; }
        Sequence Dimensions { get; }
        ExtentXYZ ExtentForSketches { get; }
        ExtentXYZ Extents { get; }
        Sequence RedlineHolders { get; }
        MassProperties ImportedFileMassProperties { get; }
        int ImportedFileSolidCount { get; }
        Sequence Parameters { get; }
        StepPDM.Product Product { get; }
        Sequence SectionViews { get; }
        Sequence Axes { get; }
        Sequence AxesAndStates { get; }
        Sequence MeshesAndStates { get; }
        Sequence Meshes { get; }
        Sequence Planes { get; }
        Sequence PlanesAndStates { get; }
        Sequence Points { get; }
        Sequence PointsAndStates { get; }
        Sequence Sketches { get; }
        Sequence SketchXYZs { get; }
        /// <summary>
        /// Without a type argument this HashSet cannot be the generic System.Collections.Generic
        /// type, so it is the jgl collection, unlike the generic sets used in IDesignAssembly.
        /// </summary>
        HashSet Slaves { get; }
        int StateCount { get; }
        int StateCountWithErrors { get; }
        /// <summary>
        /// includePartAssmFeatureStates defaults to false; because the parameterless getStates
        /// overload also exists, a call with no arguments binds to that overload, since C# prefers
        /// a candidate with no omitted optional parameters.
        /// </summary>
        Sequence getStates(bool includeChildStates, bool includePartAssmFeatureStates = false);
        Sequence getStates();
        bool IsSectioning { get; }
        DesignSectionView CurrentSectionView { get; }
        int countSectionViews();
        void dump(bool includeRefGeom);
        void debugDumpConfigurations(string prefix);
        IRemote findDimensionSource(IDesignDimension dimension);
        IRemote findInGuidTable(Guid guid);
        IDesignState findReferenceGeometryState(IDesignReferenceGeometry geometry);
        IDesignState findDesignSurfaceState(IDesignSurface surface);
        Guid findGuidForRemote(IRemote remote);
        /// <summary>
        /// checkRootDesign defaults to false and assemblyConfigID may be null.
        /// </summary>
        bool hasInclusionsWithMissingConfig(int? assemblyConfigID, bool recurseIntoSubAssemblies, bool checkRootDesign = false);
        Sequence getInclusionsWithMissingConfig(int? assemblyConfigID, bool recurseIntoSubAssemblies);
        /// <summary>
        /// Color, edge color and reflectivity each come in a parameterless form and a form taking a
        /// nullable configuration ID.
        /// </summary>
        int getColor();
        int getColor(int? configurationID);
        int getEdgeColor();
        int getEdgeColor(int? configurationID);
        bool isHidingFeatureColors(int? configurationID);
        int getReflectivity();
        int getReflectivity(int? configurationID);
        ExtentXYZ getExtentsAll(IAssemblyExplodedView assemblyExplodedView, IDesign currentDesign = null);
        MassProperties getMassProperties(double accuracy, int? configID);
        /// <summary>
        /// Returns void, so whatever it reports comes back through the five int arrays, which the
        /// caller must allocate before the call.
        /// </summary>
        void getTopologyData(int? configID, int[] parts, int[] faces, int[] edges, int[] vertices, int[] uniqueParts);
        /// <summary>
        /// Takes and returns object, so callers must cast the result to the type they expect.
        /// </summary>
        object getHatchFigures(object sectionBodiesContainer, VectorXYZ viewDirection, PlaneXYZ projectionPlane, bool getMemberInfo);
        /// <summary>
        /// Filters operations by a runtime System.Type, two flags for suppressed and unapplied
        /// ones, and a state bound.
        /// </summary>
        Sequence getOperations(System.Type targetClassType, bool includedSuppressed, bool includedUnapplied, IDesignState priorOrEqualToDesignState);
        IDesignState getStateForID(int stateID);
        IDesignState getStateForOperation(IDesignOperation targetOperation);
        string getIndexedNewSectionViewName(string prefix);
        string getIndexedNewStateName(string prefix);
        bool hasComponentLayerNames();
        bool hasSlaves();
        bool hasValidSlaves(IDesignAssembly assembly);
        bool checkName(string candidate);
        bool isDependentOnOtherDesign();
        bool isStateAfter(IDesignState leftState, IDesignState rightState);
        Sequence getAvailableGlobalParamConfigs();
        string getGlobalParamConfig();
        string getGlobalParamConfig(int? designConfigID);
        Sequence getMissingGlobalParamConfigs();
        Sequence GlobalParameters { get; }
        ITracingImage newTracingImage(string name, PlaneXYZ plane, IMember planeMember, IRemote target, string imageFilePath, double xOffset, double yOffset, AngleUV rotation, double xScale, double yScale, float opacity);
        int countTracingImages();
        Sequence TracingImages { get; }
    }

    /// <summary>
    /// Its base list repeats interfaces already inherited through IDesign, which C# allows and
    /// which adds no members.
    /// </summary>
    public interface IDesignAssembly : IDesign, IDesignComponent, IRemote, ISuppressible, IRemoteNameProducer, INameProducer, IDesignConfigurationsHost, ICenterMass
    {
        Sequence AllMasters { get; }
        Sequence AssemblyExplodedViews { get; }
        Sequence NonConstraintMatings { get; }
        Sequence MirrorMatings { get; }
        Sequence PatternAndMirrorMatings { get; }
        /// <summary>
        /// Both filter sets are generic HashSet&lt;IMirrorMating&gt;; the result maps one
        /// repository version reference to another.
        /// </summary>
        Dictionary<RepositoryVersionReference, RepositoryVersionReference> getSourceToMirrorRVRMap(HashSet<IMirrorMating> excludeSet, HashSet<IMirrorMating> includeSet);
        /// <summary>
        /// Pattern matings come back as an untyped jgl HashMap while mirror matings use a typed
        /// Dictionary keyed by inclusion, so the two maps need different lookup and casting code.
        /// </summary>
        HashMap SeedInclusionToPatternMatingsMap { get; }
        Dictionary<IDesignInclusion, List<IMirrorMating>> SeedInclusionToMirrorMatingsMap { get; }
        double ExplosionDistance { get; }
        int NumberOfAssemblyExplodedViews { get; }
        int NumberOfMatings { get; }
        bool Obselete { get; }
        Sequence Inclusions { get; }
        Sequence getInclusions(bool includeHidden);
        Sequence Matings { get; }
        int NumberOfUniqueParts { get; }
        bool DedicatedAssembly { get; }
        /// <summary>
        /// operationToBeIgnored lets the connectivity check leave out one mate operation.
        /// </summary>
        bool checkIfConnected(IReferenceSetXYZ firstSet, IReferenceSetXYZ secondSet, IDesignMateOperation operationToBeIgnored);
        int countInclusions();
        int countMatings();
        int countMatingsWithErrors();
        void evaluateConstraintContext();
        IAssemblyExplodedView findAssemblyExplodedView(Guid inputGuid);
        Sequence findConstraints(IReferenceFigureXYZ figureA, IReferenceFigureXYZ figureB);
        IDesignInclusion findInclusion(Guid inputGuid);
        /// <summary>
        /// Returns a jgl Container rather than a Sequence.
        /// </summary>
        Container findInclusions(IDesignInclusion nestedInclusion, int? assemblyConfigID);
        Sequence findInteferingMembers();
        /// <summary>
        /// Interferences can be searched within one member group or between two groups.
        /// </summary>
        Sequence findInterferences(Sequence membersGroup);
        Sequence findInterferences(Sequence membersGroup1, Sequence membersGroup2);
        /// <summary>
        /// The four getAllMembers overloads add, in turn, suppressed inclusions, inclusions missing
        /// a configuration, and a nullable configuration ID.
        /// </summary>
        Sequence getAllMembers();
        Sequence getAllMembers(bool includeSuppressedInclusions);
        Sequence getAllMembers(bool includeSuppressedInclusions, bool includedInclusionsWithMissingConfig);
        Sequence getAllMembers(bool includeSuppressedInclusions, bool includedInclusionsWithMissingConfig, int? configID);
        Sequence getUnsuppressedMembers(int? configID);
        /// <summary>
        /// includeHiddenParts defaults to true, the only optional flag in this file whose default
        /// is true.
        /// </summary>
        Sequence getAllMembersForConfiguration(int? assemblyConfigurationID, bool includeHiddenParts = true);
        Sequence getAllMembersForDrawings(bool includeSuppressedInclusions, bool includedInclusionsWithMissingConfig, int? assemblyConfigurationID);
        /// <summary>
        /// Takes a plain int configuration ID, not a nullable one; the bounds come back through the
        /// out points, which the implementation must assign, and targetedMembers may be replaced
        /// through ref.
        /// </summary>
        void getAlignedBoundingBox(VectorXYZ xAxis, VectorXYZ yAxis, int configurationID, ExplodedViewProjectionInputData explodedViewData, ref Sequence targetedMembers, out PointXYZ lowBoundPoint, out PointXYZ highBoundPoint);
        int getIndexOfMating(IMating inputMating);
        int getIndexOfInclusion(IDesignInclusion targetInclusion);
        Sequence getInterDesignRelations(bool doFullLoadIfNeeded);
        IDesignMember getMemberByGuid(Guid memberGuid);
        IDesignMember getMemberByGuid(Guid memberGuid, bool includeSuppressedInclusions);
        IDesignMember getMemberByGuid(Guid memberGuid, bool includeSuppressedInclusions, int? configurationID);
        /// <summary>
        /// new hides the identical getInclusionsWithMissingConfig inherited from IDesign; a call
        /// through an IDesign reference binds to the base member, and one public method in an
        /// implementing class satisfies both.
        /// </summary>
        new Sequence getInclusionsWithMissingConfig(int? assemblyConfigID, bool recurseIntoSubAssemblies);
        Sequence getMatingsToDisplay();
        Sequence getMatingsToDisplay(bool includeUserSuppressedMatings, bool includeInterDesignConstriantMatings);
        bool hasInterDesignRelations();
        bool hasMultipleConfigsWithInterDesignRelations();
        bool isInclusionInUse(IDesignInclusion inclusion);
        bool isDependentOnMember(IMember member);
        bool isMemberDependent(IMember member);
        IDesignExplosion newExplosion(double distance);
        void setIsDedicatedAssembly();
        void insertInclusion(int index, IDesignInclusion inclusion);
        void debugDumpMatings(string prefix);
        void debugDumpConstraintContext(string prefix);
        /// <summary>
        /// Both collections are passed by ref, so the callee may fill or even replace the caller's
        /// map and processed-source set.
        /// </summary>
        void getPartToAssmFeatSourcesMap(ref Dictionary<IEngineeringSession, HashSet<IEngineeringSession>> partToAssmFeatSourcesMap, ref HashSet<IEngineeringSession> processedSources);
        bool HasAssemblyFeatures { get; }
        bool isMemberTargetedByAssmemblyFeatures(IDesignMember member);
        /// <summary>
        /// assemblyConfigID is optional and defaults to null, and the result itself is nullable.
        /// </summary>
        int? getPartConfigIdForMember(IDesignMember targetMember, int? assemblyConfigID = null);
        Sequence getInclusionsGroupManagerContents();
        Sequence getInclusionGroups();
        IGroup getInclusionGroup(IDesignInclusion inclusion);
        IGroup getInclusionGroupFromName(string groupName);
    }

    public interface IDesignAnglePlane : IDesignPlane, IRemotePlaneProducerXYZ, IPlaneProducerXYZ, IRemote, IDesignReferenceGeometry, IDesignComponent, ISuppressible, IDesignDeletable, IDeletable, IRemoteNameProducer, INameProducer
    {
        /// <summary>
        /// A plane built from an angle parameter, an axis and a base plane, with each geometric
        /// input given both as a member and as a remote producer target.
        /// </summary>
        IAngleParameter Angle { get; }
        IDesignMember AxisMember { get; }
        IRemoteAxisProducerXYZ AxisTarget { get; }
        IDesignMember BasePlaneMember { get; }
        IRemotePlaneProducerXYZ BasePlaneTarget { get; }
    }

    public interface IDesignAssociatedAxis : IDesignAxis, IRemoteAxisProducerXYZ, IAxisProducerXYZ, IRemote, IDesignReferenceGeometry, IDesignComponent, ISuppressible, IDesignDeletable, IDeletable, IRemoteNameProducer, INameProducer, IDesignAssociatedGeometry
    {
        Sequence Parameters { get; }
    }
}
