/*
 * Declares operation contracts for assembly mates, edge and vertex chamfers, component and feature
 * patterns, surface creation, sketch definition and lump deletion. Assembly operations extend
 * IDesignAssemblyOperation and so carry an IMating; the others extend ITopologyOperation.
 */
using System.Collections.Generic;

using com.renvonix.constraint;
using com.renvonix.engineering;
using com.renvonix.geometry;
using com.renvonix.net;
using com.renvonix.parametrics;
using com.renvonix.topology;
using com.objectspace.jgl;

namespace com.renvonix.design
{
    public interface IDesignAssemblyOperation : IDesignOperation, IDesignComponent, IRemote, ISuppressible, IVisible
    {
        /// <summary>
        /// Inherited by the mate and component-pattern operations below, so each of them exposes
        /// its mating.
        /// </summary>
        IMating Mating { get; }
    }

    public interface IAngleMateOperation : IMateOperation, IDesignAssemblyOperation, IDesignOperation, IDesignComponent, IRemote, ISuppressible, IVisible
    {
        VectorXYZ AngleAxisDirection { get; }
    }

    public interface IAssociateMateOperation : IMateOperation, IDesignAssemblyOperation, IDesignOperation, IDesignComponent, IRemote, ISuppressible, IVisible
    {
        IDesignAssociatedGeometry AssociatedGeometry { get; }
    }

    public interface ICoincidentMateOperation : IMateOperation, IDesignAssemblyOperation, IDesignOperation, IDesignComponent, IRemote, ISuppressible, IVisible
    {
        /// <summary>
        /// Aligned and Oriented are separate flags, so a coincident mate may report both, either or
        /// neither.
        /// </summary>
        bool Aligned { get; }
        bool Oriented { get; }
    }

    public interface IChamferOperation : IMultipleEdgeOperation, ITopologyOperation, IDesignOperation, IDesignComponent, IRemote, ISuppressible, IVisible
    {
        IDoubleParameter LeftSetback { get; }
        IDoubleParameter RightSetback { get; }
        IAngleParameter Angle { get; }
    }

    /// <summary>
    /// Extends IChamferOperation, so it also exposes both setbacks and the angle, and adds tangent
    /// propagation and a flag to ignore the first edge's orientation.
    /// </summary>
    public interface IChamferDDOperation : IChamferOperation, IMultipleEdgeOperation, ITopologyOperation, IDesignOperation, IDesignComponent, IRemote, ISuppressible, IVisible
    {
        bool TangentPropagate { get; }
        bool IgnoreFirstEdgeOrientation { get; }
    }

    public interface IChamferVertexOperation : ITopologyOperation, IDesignOperation, IDesignComponent, IRemote, ISuppressible, IVisible
    {
        IDoubleParameter Setback1 { get; }
        IDoubleParameter Setback2 { get; }
        IDoubleParameter Setback3 { get; }
        int Version { get; }
    }

    public interface IComponentPatternOperation : IDesignAssemblyOperation, IDesignOperation, IDesignComponent, IRemote, ISuppressible, IVisible
    {
        /// <summary>
        /// PatternSeeds is settable while the other members are read-only; deleteElement and
        /// restoreElement are the paired calls for taking an element out and putting it back.
        /// </summary>
        Sequence PatternSeeds { get; set; }
        int NumPatternElements { get; }
        /// <summary>
        /// bAccommodateMissing defaults to false; inclusions can also be fetched for one nullable
        /// configuration ID or for all configurations.
        /// </summary>
        Sequence getInclusionsForActiveConfig(bool bAccommodateMissing = false);
        Sequence InclusionsForAllConfigurations { get; }
        Sequence getInclusionsForConfiguration(int? configID);
        HashSet getRootSeedInclusions();
        Sequence PatternDimensionsForAllConfigs { get; }
        IReferenceSetXYZ getReferenceSet(IDesignInclusion inclusion);
        void deleteElement(IDesignInclusion inputInclusion);
        void restoreElement(IDesignInclusion inputInclusion);
    }

    public interface ICircularComponentPatternOperation : IComponentPatternOperation, IDesignAssemblyOperation, IDesignOperation, IDesignComponent, IRemote, ISuppressible, IVisible
    {
        /// <summary>
        /// Angle, counts, spacing and twist are parameters, while the two reversal flags are plain
        /// bools.
        /// </summary>
        IAngleParameter CircularAngle { get; }
        bool AngleDirectionReversed { get; }
        IIntegerParameter CircularNumber { get; }
        IIntegerParameter LayerNumber { get; }
        IDoubleParameter LayerSpacing { get; }
        bool LayerDirectionReversed { get; }
        IAngleParameter LayerTwist { get; }
        IDirectedAxisXYZGenerator AxisGenerator { get; }
    }

    public interface ICircularPatternOperation : IPatternOperation, ITopologyOperation, IDesignOperation, IDesignComponent, IRemote, ISuppressible, IVisible
    {
        IDirectedAxisXYZGenerator AxisGenerator { get; }
        IIntegerParameter PatternNo { get; }
        IAngleParameter Spacing { get; }
        AngleUV SpacingAngle { get; }
        bool Reverse { get; }
    }

    public interface ICreateSurfaceOperation : ITopologyOperation, IDesignOperation, IDesignComponent, IRemote, ISuppressible, IVisible
    {
        IDesignSurface[] CreatedSurfaces { get; }
        List<IDesignSurface> CreatedSurfacesList { get; }
        /// <summary>
        /// A list of pairs rather than a dictionary, so the same int key may appear more than once.
        /// </summary>
        List<KeyValuePair<int, IDesignSurface>> AllConfigurationsSurfaceClones { get; }
    }

    public interface IDefineSketchOperation : ITopologyOperation, IDesignOperation, IDesignComponent, IRemote, ISuppressible, IVisible
    {
        IDesignSketch DefinedSketch { get; }
    }

    public interface IDefineSketchXYZOperation : ITopologyOperation, IDesignOperation, IDesignComponent, IRemote, ISuppressible, IVisible
    {
        /// <summary>
        /// sketchXYZ is written as a qualified name because no using directive in this file imports
        /// it.
        /// </summary>
        sketchXYZ.IDesignSketchXYZ DefinedSketchXYZ { get; }
    }

    public interface IDeleteLumpsOperation : ITopologyOperation, IDesignOperation, IDesignComponent, IRemote, ISuppressible, IVisible
    {
        List<ILump> getTargetLumps();
        int NumRemovedLumps { get; }
    }
}
