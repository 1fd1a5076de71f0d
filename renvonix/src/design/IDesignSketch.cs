using com.renvonix.constraint;
using com.renvonix.engineering;
using com.renvonix.geometry;
using com.renvonix.net;
using com.renvonix.parametrics;
using com.renvonix.repository;
using com.renvonix.topology;
using com.renvonix.utils;
using com.objectspace.jgl;
using System;
using System.Collections.Generic;

namespace com.renvonix.design
{
    /// <summary>
    /// Anything that can hand out its sketch, such as emboss operations.
    /// </summary>
    public interface IDesignSketchProducer
    {
        /// <summary>
        /// Get the IDesignSketch.
        /// </summary>
        IDesignSketch Sketch { get; }
    }

    /// <summary>
    /// A 2D sketch in a design, placed on a plane and able to make figures, offsets and sorted
    /// point lists.
    /// </summary>
    public interface IDesignSketch : IDesignComponent, IRemote, ISuppressible, IDesignDeletable, ILoftable, IRemoteNameProducer, IRemotePlaneProducerXYZ
    {
        IBlockDefinition BlockDefinition { get; }

        Sequence AllProxies { get; }
        
        Sequence Dimensions { get; }

        FigureUV Figure { get; }

        /// <summary>
        /// Checks whether this sketch depends on the given sketch.
        /// </summary>
        bool hasDependenciesOnSketch(IDesignSketch sketchToCheckDependenciesOn);
        
        #region Geometric Properties
        //-------------------------

        IRemoteVectorProducerXYZ NormalProducer { get; }

        HashMap LoopIdMap { get; }

        ITopologyOperation Operation { get; }

        IDefineSketchOperation DefineSketchOperation { get; }

        /// <summary>
        /// Never returns a subassembly member; use getPlaneMember(true) to get one.
        /// </summary>
        IDesignMember PlaneMember { get; }  //deprecated -- this will never return a subassembly member. Use getPlaneMember to get the direct member when needed

        IMember getPlaneMember(bool returnSubAssemblyMember); //if true -- return the subassembly member, if false return the direct sub member (which is where the feature is)

        /// <summary>
        /// Returns a producer only when the sketch lies outside the design; internal code should
        /// use getPlaneProducer.
        /// </summary>
        IRemotePlaneProducerXYZ PlaneProducer { get; } //this should not be used internally. It will only return a plane producer if the sketch is external to the design, not go to its internal design.

        /// <summary>
        /// The out parameter gives back any substitute topology used under the given policy.
        /// </summary>
        IRemotePlaneProducerXYZ getPlaneProducer(UseSubstituteTopologyPolicy eSubstitutePolicy,
                                                  out ISubstituteTopologyObject substituteTopologyObject);
        
        IRemotePointProducerXYZ SketchCentroidProducer { get; }

        Sequence TaggedFieldDefinitions { get; }

        int SketchID { get; }
        #endregion Geometric Properties

        #region Action Methods
        //---------------------     
        
        int countDisplayPrimitives();
        
        int countGuidePrimitives();

        IBlockPrimitive findPrimitiveInSketch(RayXYZ selectionRay);

        FigureUV getFigureForSweep(bool createSweepFigureSignitures);

        /// <summary>
        /// Builds a figure offset by the given distance.
        /// </summary>
        FigureUV getOffsetFigure(double offset);

        bool hasComplexFigures();

        /// <summary>
        /// A null target ID is allowed by the nullable type.
        /// </summary>
        PlaneXYZ getPlaneForConfiguration(int? targetConfigID);

        List<PointUV> getSortedNodeUVPoints();

        List<PointUV> getSortedFigureBoundaryPoints();
        #endregion Action Methods
    }

    /// <summary>
    /// An editing session for one design sketch, joined to the design session that owns it.
    /// </summary>
    public interface IDesignSketchSession : IBlockDefinitionSession, IStandardEditHandler, IStandardChangeHandler, IRemoteObservable, IBlockDefinitionSessionReplicated, IModifyDimensionSession, IDesignSketchSessionReplicated
    {

        #region Geometric Properties//-------------------------

        PlaneXYZ ActualPlane { get; set; }

        IDesignSession DesignSession { get; }

        IDesignSketch DesignSketch { get; }

        #endregion Accessors and Mutators

        #region Action Methods
        //---------------------
        
        void cancelSketch();

        Pair findSourceMemberPairForPrimitive(IBlockPrimitive primitive);

        bool isProjectionToSketchValid(IRemote context, IRemote source, bool checkForValidFace);

        /// <summary>
        /// keepEmptySketch keeps a sketch that has no geometry, and parent is the state the sketch
        /// is committed under.
        /// </summary>
        void commitAsChild(bool keepEmptySketch, bool adjustPlane, IDesignState parent);

        #endregion Action Methods
    }
}
