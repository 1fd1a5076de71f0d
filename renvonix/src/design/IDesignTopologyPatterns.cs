using System;
using System.Collections.Generic;
using com.renvonix.constraint;
using com.renvonix.design;
using com.renvonix.engineering;
using com.renvonix.geometry;
using com.renvonix.net;
using com.renvonix.parametrics;
using com.renvonix.topology;
using com.objectspace.jgl;

namespace com.renvonix.design {
	/// <summary>	
	/// IToBodyEndCondition is an end condition that extends up to a body.
	/// </summary>	
	public interface IToBodyEndCondition : IBoundaryCondition
	{
		/// <summary>	
		/// Gets the member which owns the target topology.
		/// </summary>	
		IDesignMember TopologyMember {get;}

		/// <summary>	
		/// Gets the target topology.
		/// </summary>	
		IRemote TopologyTarget {get;}

		/// <summary>	
		/// Gets the target design surface.
		/// </summary>	
		IDesignSurface DesignSurfaceTarget {get;}
	}

	/// <summary>	
	/// IToNextEndCondition is an end condition that extends up to the next face.
	/// </summary>	
	public interface IToNextEndCondition : IBoundaryCondition
	{
		/// <summary>	
		/// Returns whether the end condition is valid for the boolean operator.
		/// </summary>	
		bool isValid(BooleanOperator booleanOperator);
	}

	/// <summary>	
	/// ITopologyCircularPatternOperation is ...
	/// </summary>	
	public interface ITopologyCircularPatternOperation : ITopologyPatternOperation
	{
		/// <summary>	
		/// Returns the IDirectedAxisXYZGenerator used to create the axis of pattern.
		/// </summary>	
		IDirectedAxisXYZGenerator AxisGenerator {get;}

		/// <summary>	
		/// Returns the number of copies of the operation.
		/// </summary>	
		IIntegerParameter PatternNo {get;}
		
		/// <summary>	
		/// Returns the angle over which the pattern of operation is spread.
		/// </summary>	
		IAngleParameter Spacing {get;}

		/// <summary>	
		/// Returns the angle over which the pattern of operation is spread.
		/// </summary>	
		AngleUV SpacingAngle {get;}

		/// <summary>	
		/// Returns the flag which determines whether reverse direction is used to create the pattern.
		/// </summary>	
		bool Reverse {get;}
	}
	
	/// <summary>	
	/// ITopologyDirectionProducer interface creates a direction that is used to drive the extrusion.
	/// </summary>	
	public interface ITopologyDirectionProducer {
		/// <summary>	
		/// Gets the topology object used to create the direction.
		/// </summary>	
		ITopologyObject Topology {
			get;
		}
		
		/// <summary>	
		/// Get the directional vector.
		/// </summary>	
		VectorXYZ getVector(UseSubstituteTopologyPolicy eSubstitutePolicy);
	}
	
	/// <summary>	
	/// ITopologyLinearPatternOperation is ...
	/// </summary>	
	public interface ITopologyLinearPatternOperation : ITopologyPatternOperation
	{
		/// <summary>	
		/// Returns the IDirectedAxisXYZGenerator used to create the first axis of pattern.
		/// </summary>	
		IDirectedAxisXYZGenerator AxisGenerator1 {get;}

		/// <summary>	
		/// Returns the IDirectedAxisXYZGenerator used to create the second axis of pattern.
		/// </summary>	
		IDirectedAxisXYZGenerator AxisGenerator2 {get;}
		
		/// <summary>	
		/// Gets the number of copies of the operation to be created in the first axis.
		/// </summary>	
		IIntegerParameter PatternNo1 {get;}

		/// <summary>	
		/// Gets the number of copies of the operation to be created in the second axis.
		/// </summary>	
		IIntegerParameter PatternNo2 {get;}
		
		/// <summary>	
		/// Gets the distance used to create the pattern in the first axis.
		/// </summary>	
		IDoubleParameter Spacing1 {get;}
		
		/// <summary>	
		/// Gets the distance used to create the pattern in the second axis.
		/// </summary>	
		IDoubleParameter Spacing2 {get;}
		
		/// <summary>	
		/// Gets the flag which determines whether reverse direction is used to create the pattern in the first axis.
		/// </summary>	
		bool Reverse1 {get;}
 
		/// <summary>	
		/// Gets the flag which determines whether reverse direction is used to create the pattern in the second axis.
		/// </summary>	
		bool Reverse2 {get;}
	}
	
	/// <summary>	
	/// ITopologyOperation is the interface that corresponds to an operation at the feature-tree level.
	/// </summary>	
	public interface ITopologyOperation : IDesignOperation {
		/// <summary>	
		/// Gets the list of prototype sketches consumed by this operation sorted based on their parent-most visible id.
		/// </summary>	
		Sequence Sketches {
			// The order is defined, by parent-most visible id. Callers may rely on that order, so
			// implementations must keep it.
			get;
		}
		
		/// <summary>	
		/// Gets the list of prototype sketches consumed by this operation sorted based on their parent-most visible id.
		/// </summary>	
		Sequence SketchXYZs {
			// Same ordering rule as Sketches, by parent-most visible id.
			get;
		}
		
		/// <summary>	
		/// Gets the list of targets touched by the this operation
		/// </summary>	
		Sequence Targets {
			get;
		}

		/// <summary>	
		/// Returns the list of targets touched by the this operation
		/// </summary>	
		Sequence getTargets(UseSubstituteTopologyPolicy eSubstituteTopologyPolicy);

		/// <summary>
		/// Returns the list of targets touched by the this operation which are substitutes of target provided
		/// </summary>
		Sequence getTargetsForSubstituteTopology(Sequence candidates);

		/// <summary>
		/// Returns the substitute target corresponding to the target provided
		/// </summary>
		ITopologyObject getTargetForSubstituteTopology(ITopologyObject candidate);

		/// <summary>	
		/// Returns the surrogates to capture stateful collection references.
		/// </summary>	
		Sequence getSurrogateTargets();

		/// <summary>
		/// Unlike most members of this interface, this is settable as well as readable.
		/// </summary>
		List<IDesignMember> AssmFeatTargetMembers
		{
			set; get;
		}

		/// <summary>
		/// A plain settable int with no stated range or units.
		/// </summary>
		int AssmFeatureTimeStamp
		{
			set; get;
		}

        /// <summary>
        /// Updates the dependencies of this operation.
        /// </summary>
        void updateDependencies();
	}
	
	/// <summary>	
	/// ITopologyPatternOperation is ...
	/// </summary>	
	public interface ITopologyPatternOperation : ITopologyOperation
	{
		/// <summary>	
		/// Gets the regions which are not to interfere.
		/// </summary>	
		Sequence NoCrossFaces {
			get;
		}
		
		/// <summary>	
		/// Gets the SeedFace used for pattern operation.
		/// </summary>	
		IFace SeedFace {
			get;
		}
		
		/// <summary>	
		/// Gets the flag which controls whether to check the results.
		/// </summary>	
		bool CheckResults {
			get ;
		}
	}
	
	/// <summary>	
	/// IToroidPointProducer
	/// </summary>	
	public interface IToroidPointProducer : IGeometryProducer {
		/// <summary>	
		/// Gets The source face
		/// </summary>	
		IFace SourceFace
		{
			get ;
		}
		
		/// <summary>
		/// Gets the face member
		/// </summary>
		IMember FaceMember
		{
			get ;
		}
	}

	//----------------------------------------------------------------------
	/// <summary>	
	/// ITrailDefinition
	/// </summary>
	/// <accessability>Public</accessability>
	public interface ITrailDefinition : IRemote
	{	//Methods
		/// <summary>
		/// Finds the segments
		/// </summary>
		/// <returns>com.objectspace.jgl.Sequence</returns>
		/// <accessability>Public</accessability>
		Sequence Segments { get; }

		/// <summary>
		/// Finds the visible
		/// </summary>
		/// <returns>boolean</returns>
		/// <accessability>Public</accessability>
		bool Visible { get; }

		/// <summary>
		/// Finds the parent
		/// </summary>
		/// <returns>com.renvonix.design.IDesignMemberExplodedViewInfoHolder</returns>
		/// <accessability>Public</accessability>
		IDesignMemberExplodedViewInfoHolder Parent { get; }

		/// <summary>
		/// Finds the transform
		/// </summary>
		/// <returns>com.renvonix.geometry.TransformXYZ</returns>
		/// <accessability>Public</accessability>
		TransformXYZ Transform { get; }
	}	//end of interface ITrailDefinition

	//----------------------------------------------------------------------
	/// <summary>	
	/// ITrailSegment
	/// </summary>
	/// <accessability>Public</accessability>
	public interface ITrailSegment: IRemote
	{	//Methods , all methods are public
		/// <summary>
		/// Does visible
		/// </summary>
		/// <returns>boolean</returns>
		/// <accessability>Public</accessability>
		bool Visible { get; }

		/// <summary>
		/// Gets the figure
		/// </summary>
		/// <returns>com.renvonix.geometry.FigureXYZ</returns>
		/// <accessability>Public</accessability>
		FigureXYZ Figure { get; }

		/// <summary>
		/// Gets the parent
		/// </summary>
		/// <returns>com.renvonix.design.ITrailDefinition</returns>
		/// <accessability>Public</accessability>
		ITrailDefinition RemoteParent { get; }

		/// <summary>
		/// Gets the transform
		/// </summary>
		/// <returns>com.renvonix.geometry.TransformXYZ</returns>
		/// <accessability>Public</accessability>
		TransformXYZ Transform { get; }

		/// <summary>
		/// Gets the projected figure
		/// </summary>
		/// <param name ="projectionPlane">com.renvonix.geometry.PlaneXYZ</param>
		/// <returns>com.renvonix.geometry.FigureUV</returns>
		/// <accessability>Public</accessability>
		FigureUV getProjectedFigure(PlaneXYZ projectionPlane);

		/// <summary>
		/// Sets the start point
		/// </summary>
		/// <param name ="startPoint">com.renvonix.geometry.PointXYZ</param>
		/// <returns>com.renvonix.geometry.PointXYZ</returns>
		/// <accessability>Public</accessability>
		PointXYZ setStartPoint(PointXYZ startPoint);

		/// <summary>
		/// Scales
		/// </summary>
		/// <param name ="inputScale">Double</param>
		/// <accessability>Public</accessability>
		void scale(Double inputScale);
	}	//end of interface ITrailSegment

	/// <summary>	
	/// ITrimModelOperation is ...
	/// </summary>	
	public interface ITrimModelOperation : ITopologyOperation
	{
		/// <summary>	
		/// Gets the value which determines the direction of trim.
		/// </summary>	
		bool Reversed {
			get;
		}	
 
		/// <summary>	
		/// Gets the trimmer id
		/// </summary>	
		string TrimmerName {
		    get;
		}
	}

	/// <summary>	
	/// ITrimModelOperation_Fields
	/// </summary>	
	public struct ITrimModelOperation_Fields {
		/// <summary>	
		/// Bit to identify if the operation was created without autograph creation
		/// </summary>	
		public const int BIT_NO_AUTOGRAPH = 1;

		/// <summary>	
		/// Bit to identify if the TrimModel operation was created with model-by-forward-tracing
		/// </summary>	
		public const int BIT_TRIMMODEL_AUTOGRAPH = 1 << 1;	
	}
    
    /// <summary>	
    /// ITrimSurfaceOperation is ...
    /// </summary>	
    public interface ITrimSurfaceOperation : ICreateSurfaceOperation
    {
        /// <summary>	
        /// Returns the target surfaces to be used for trim
        /// </summary>	
        List<IDesignSurface> TargetSurfaces
        {
            get;
        }
      
        /// <summary>	
        /// Returns the list of faces to be removed given the target surfaces
        /// </summary>	
        List<IFace> getFacesToRemove(List<IDesignSurface> targetSurfaces);
    }

    /// <summary>
    /// ITwoAxesPlaneProducer
    /// </summary>
    public interface ITwoAxesPlaneProducer : IGeometryProducer, IRemotePlaneProducerXYZ
    {
        /// <summary>
        /// Gets the first remote axis
        /// </summary>
        IRemoteAxisProducerXYZ SourceAxis1
        {
            get;
        }
       
        /// <summary>
        /// Gets the second remote axis
        /// </summary>
        IRemoteAxisProducerXYZ SourceAxis2
        {
            get;
        }
       
        /// <summary>
        /// Gets the first axis generator
        /// </summary>
        IDirectedAxisXYZGenerator AxisGenerator1
        {
            get;
        }  
       
        /// <summary>
        /// Gets the second axis generator
        /// </summary>
        IDirectedAxisXYZGenerator AxisGenerator2
        {
            get;
        }
    }
    
    /// <summary>
    /// ITwoAxisPointProducer
    /// </summary>
    public interface ITwoAxisPointProducer : IGeometryProducer
    {
        /// <summary>
        /// Gets the RemoteAxisProducer for the first Axis
        /// </summary>
        IRemoteAxisProducerXYZ SourceAxis1
        {
            get;
        }
       
        /// <summary>
        /// Gets the member for the first axis
        /// </summary>
        IMember AxisMember1
        {
            get;
        }
       
        /// <summary>
        /// Gets the RemoteAxisProducer for the second axis
        /// </summary>
        IRemoteAxisProducerXYZ SourceAxis2
        {
            get;
        }
       
        /// <summary>
        /// Gets the member for the second axis
        /// </summary>
        IMember AxisMember2
        {
            get;
        }
    }
    
    /// <summary>
    /// ITwoFigureSketchPointProducer
    /// </summary>
    public interface ITwoFigureSketchPointProducer : ISketchGeometryProducer
    {
        /// <summary>
        /// Gets the first primitive
        /// </summary>
        IBlockPrimitive Primitive1
        {
            get;
        }
       
        /// <summary>
        /// Gets the second primtive 
        /// </summary>
        IBlockPrimitive Primitive2
        {
            get;
        }
    }
    
    /// <summary>
    /// ITwoPlaneAxisProducer
    /// </summary>
    public interface ITwoPlaneAxisProducer : IGeometryProducer
    {
        /// <summary>
        /// Gets the first remote plane
        /// </summary>
        IRemotePlaneProducerXYZ SourcePlane1
        {
            get;
        }
       
        /// <summary>
        /// Gets the second remote plane
        /// </summary>
        IRemotePlaneProducerXYZ SourcePlane2
        {
            get;
        }
       
        /// <summary>
        /// Gets the first plane member
        /// </summary>
        IMember PlaneMember1
        {
            get;
        }
       
        /// <summary>
        /// Gets the second member
        /// </summary>
        IMember PlaneMember2
        {
            get;
        }
    }
    
    /// <summary>
    /// ITwoPointAxisProducer
    /// </summary>
    public interface ITwoPointAxisProducer : IGeometryProducer
    {
        /// <summary>
        /// Gets the first remote point producer
        /// </summary>
        IRemotePointProducerXYZ SourcePoint1
        {
            get;
        }
       
        /// <summary>
        /// Gets the second remote point producer
        /// </summary>
        IRemotePointProducerXYZ SourcePoint2
        {
            get;
        }
       
        /// <summary>
        /// Gets the first member
        /// </summary>
        IMember PointMember1
        {
            get;
        }
       
        /// <summary>
        /// Gets the second member
        /// </summary>
        IMember PointMember2
        {
            get;
        }
    }


	

	/// <summary>	
	/// ITwoPointSketchAxisProducer
	/// </summary>
	public interface ITwoPointSketchAxisProducer : ISketchGeometryProducer
	{
		/// <summary>
		/// Gets the reference point1
		/// </summary>
		IReferencePointUV ReferencePoint1 {
			get;
		}

		/// <summary>
		/// Gets the reference point2
		/// </summary>
		IReferencePointUV ReferencePoint2 {
			get;
		}
	}

	/// <summary>
	/// IUnequalCondition is ...
	/// </summary>	
	public interface IUnequalCondition : IBoundaryCondition {
		/// <summary>	
		/// Gets double parameter which specifies the reverse depth
		/// </summary>	
		IDoubleParameter ReverseDepth {
			get ;
		}
        
		/// <summary>	
		/// Gets the actual reverse depth
		/// </summary>	
		double ActualReverseDepth {
			get ;
		}
	}
}
