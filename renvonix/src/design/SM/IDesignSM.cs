namespace com.renvonix.design.SM
{
    using System;
    using com.renvonix.constraint;
    using com.renvonix.engineering;
    using com.renvonix.geometry;
    using com.renvonix.net;
    using com.renvonix.parametrics;
    using com.renvonix.topology;
    using com.objectspace.jgl;
    
    /// <summary>	
    /// IClosedCornerOperation specifies a sheet metal feature that allows the user to close a sheet metal corner by automatically removing material.
    /// </summary>	
    public interface IClosedCornerOperation : ITopologyOperation
    {
        /// <summary>	
        /// Gets the corner type.
        /// </summary>	
        int CornerType { get; }
    }
    
    /// <summary>	
    /// IClosedCornerOperation_Fields is declared to expose the corner types that are permitted.
    /// </summary>	
    public struct IClosedCornerOperation_Fields {
    
        //Corner Types
        /// <summary>	
        /// TYPE_OVERHANG is declared to specify the overhang corner type.
        /// </summary>	
        public const int TYPE_OVERHANG = 0;
    
        /// <summary>	
        /// TYPE_BUTT is declared to specify the butt corner type.
        /// </summary>	
        public const int TYPE_BUTT = 1;
    
        /// <summary>	
        /// TYPE_UNDERHANG is declared to specify the underhang corner type.
        /// </summary>	
        public const int TYPE_UNDERHANG = 2;
    }
    
    /// <summary>	
    /// IAbstractFlangeOperation provides a common interface for flange and contour flange sheet metal features.
    /// </summary>	
    public interface IAbstractFlangeOperation : ITopologyOperation
    {
        /// <summary>	
        /// Gets the type of method used to specify the length of the new leg.
        /// </summary>	
        int LegLengthType { get; }
        
        /// <summary>	
        /// Gets the length of the new leg.
        /// </summary>	
        IDoubleParameter LegLength { get; }
        
        /// <summary>	
        /// Gets the bend radius of the new leg.
        /// </summary>	
        IDoubleParameter BendRadius { get; }
        
        /// <summary>	
        /// Gets the bend angle of the new leg.
        /// </summary>	
        IAngleParameter BendAngle { get; }
        
        /// <summary>	
        /// Gets the option for setting the flange alignment
        /// </summary>	
        int BendAlignmentType { get; }
    
        /// <summary>	
        /// Gets the value used to determine which side of a tapered leg is used to specify its length.
        /// </summary>		
        bool Reversed { get; }
        
        /// <summary>	
        /// Gets the value which determines whether the sub feature is a contour flange or flange operation.
        /// </summary>	
        bool IsBendOnly { get; }
        
        /// <summary>	
        /// Gets the value used to determine whether the feature matches taper.
        /// </summary>		
        bool MatchTaper { get; }
        
        /// <summary>	
        /// Gets the value which determines whether K factor or unfold length is to be used.
        /// </summary>		
        bool UseUnfoldLength { get; }
        
        /// <summary>	
        /// Gets the K Factor.
        /// </summary>		
        IDoubleParameter KFactor { get; }
        
        /// <summary>	
        /// Gets the unfold length.
        /// </summary>		
        IDoubleParameter UnfoldLength { get; }
        
        /// <summary>	
        /// Gets the bend relief type.
        /// </summary>		
        IIntegerParameter BendReliefType { get; }
        
        /// <summary>	
        /// Gets the bend relief depth.
        /// </summary>		
        IDoubleParameter BendReliefDepth { get; }
        
        /// <summary>	
        /// Gets the bend relief width.
        /// </summary>		
        IDoubleParameter BendReliefWidth { get; }
        
        /// <summary>	
        /// Gets the value which determines whether side bends are trimmed.
        /// </summary>	
        bool TrimSideBends { get; }
        
        /// <summary>	
        /// Gets the offset value from the first edge
        /// </summary>	
        IDoubleParameter Offset1 { get; }
        
        /// <summary>
        /// Gets the offset value from the second edge
        /// </summary>	
        IDoubleParameter Offset2 { get; }
    }
    
    /// <summary>	
    /// IContourFlangeOperation specifies a sheet metal contour flange operation.
    /// </summary>	
    public interface IContourFlangeOperation : IMultiFlangeOperation
    {
        ///<summary>
        ///Returns the edge along which the contour flange is created
        ///</summary>
        IEdge getEdge();
        ///<summary>
        ///Returns the value which determines whether the direction of thickness is reversed
        ///</summary>
        bool getReverseThickness();
        ///<summary>
        ///Returns the depth of the contour flange
        ///</summary>
        IDoubleParameter getDepth();
        ///<summary>
        ///Returns the depth type
        ///</summary>
        int getDepthType();
        ///<summary>
        ///Returns the value which determines whether the tab is chosen automatically
        ///</summary>
        bool getTabAutomatic();
        ///<summary>
        ///Returns the sketch primitive used for the tab
        ///</summary>
        IBlockPrimitive getTabPrimitive();
        ///<summary>
        ///Returns the profile sketch
        ///</summary>
        IDesignSketch getSketch();
        ///<summary>
        ///Returns a HashMap of primitive IDs and state IDs
        ///</summary>
        HashMap getPrimitiveIDStateIDMap();
        ///<summary>
        ///Sets the primitive IDs and corresponding state IDs
        ///</summary>
        void setPrimitiveIDStateIDMap(Sequence key, Sequence objects);
        ///<summary>
        ///Sets the HashMap of primitive IDs and state IDs
        ///</summary>
        void setPrimitiveIDStateIDMap(HashMap map);
        ///<summary>
        ///Sets the child flange information
        ///</summary>
        void setChildFlangeInfo(Sequence value);
        ///<summary>
        ///Returns the child operation created for the primitive
        ///</summary>
        ITopologyOperation getChildOperationForPrimitive(int? primitiveID);
    }
    
    /// <summary>	
    /// IContourFlangeOperationConstants is declared to define the depth types supported by the sheet metal contour flange feature.
    /// </summary>	
    public struct IContourFlangeOperationConstants {
        
        /// <summary>	
        /// TO_DEPTH is declared to specify that a flange is to  be created by extending in a direction for a given depth.
        /// </summary>	
        public const int TO_DEPTH = 0;
    
        /// <summary>	
        /// MID_PLANE is declared to specify that flange should start at the mid-plane of the face on which the flange is created
        /// </summary>	
        public const int MID_PLANE = 1;
        
        /// <summary>	
        /// CONTOUR_ALIGNMENT_INSIDE is declared to specify that the inside of the profile follows the selected edge
        /// </summary>	
        public const int CONTOUR_ALIGNMENT_INSIDE = 0;
        
        /// <summary>	
        /// CONTOUR_ALIGNMENT_OUTSIDE is declared to specify that the outside of the profile follows the selected edge
        /// </summary>	
        public const int CONTOUR_ALIGNMENT_OUTSIDE = 1;
    }
    
    /// <summary>	
    /// IConvertToSMHelper is convert to sheet metal helper interface.
    /// </summary>	
    public interface IConvertToSMHelper
    {   
        /// <summary>	
        /// Returns the feature tree object.
        /// </summary>	
        SMFeatureTree getFeatureTree();
        
        /// <summary>	
        /// Returns all the flanges.
        /// </summary>	
        Sequence getAllFlanges();
        
        /// <summary>	
        /// Returns the corresponding edge on the operation we are mirroring/patterning.
        /// </summary>	
        IEdge locateEdgeOnPart(IEdge refEdge);
        
        /// <summary>	
        /// Returns whether a face or edge is a valid candidate to be converted into a sheet metal bend.
        /// </summary>	
        bool isCandidateEdge(IRemote edge);
        
        /// <summary>	
        /// Returns if its one of the user selected bends.
        /// </summary>	
        bool isEdgeSelectedBend(IEdge edge);
        
        /// <summary>	
        /// Returns true if the edge is smooth
        /// </summary>	
        bool isEdgeSmooth (IEdge edge);

        /// <summary>	
        /// Returns true if the face is cylindrical
        /// </summary>	
        bool isFaceCylindrical (IFace face);

        /// <summary>	
        /// Returns the selected rip list.
        /// </summary>	
        Sequence getRipEdges();
        
        /// <summary>	
        /// Returns the selected bends.
        /// </summary>	
        Sequence getSelectedBends();
        
        /// <summary>	
        /// Collect all bend lines that can be used for candidate
        /// </summary>	
        void collectAllBends();
        
        /// <summary>	
        /// Returns the rip corresponding to the object.
        /// </summary>	
        IRip getRipForObject(object ripObject);
        
        /// <summary>	
        /// Returns the edge corresponding rip.
        /// </summary>	
        IEdge getEdgeForRip(IRip rip);
        
        
        /// <summary>	
        /// Returns the injected faces.
        /// </summary>	
        Sequence getConsumedFaces();
        
        /// <summary>	
        /// Logic to re-compute profiles when the thickness/reverse-thickness is changed in multiedge.
        /// </summary>	
        void updateProfiles(SMFeatureTree SMTree);
        
        /// <summary>	
        /// Returns the workspace transform
        /// </summary>	
        TransformXYZ getBaseDesignTransform();
    
        /// <summary>	
        /// Updates the information in the Convert To Sheet Metal Helper.
        /// </summary>	
        void updateConvertToSMHelper(IDesignWorkspace workspace, 
                                    IDesignWorkspace dedAsmWorkspace,
                                    IMember basePartMember,
                                    IFace tabFace,
                                    Sequence bendEdges, 
                                    Sequence rips,
                                    double radius, 
                                    double ripWidth,
                                    double thickness,
                                    bool reverseThickness,
                                    double kFactor, 
                                    double unfoldLength,
                                    bool useUnfoldLength,
                                    int cornerType,
                                    bool resetAllFlanges,
                                    IDesignState designState
                                );
        
        /// <summary>	
        /// Collects the thickness from the base design.
        /// </summary>	
        double? collectThicknessFromBaseDesign();
    }
        
    /// <summary>	
    /// IConvertToSMOperation specifies a sheet metal feature that allows users to attach flanges onto existing solids.
    /// </summary>	
    public interface IConvertToSMOperation : IMultiFlangeOperation
    {
        /// <summary>	
        /// Returns the value which determines whether the direction of thickness is reversed.
        /// </summary>	
        bool getReverseThickness();
        
        /// <summary>	
        /// Returns a HashMap of target Instance IDs and unique design component target proxies.
        /// </summary>	
        HashMap getTargetProxyStateIDMap();
        
        /// <summary>	
        /// Sets the target Instance ID and corresponding unique design component target proxies.
        /// </summary>	
        void setTargetProxyStateIDMap(Sequence key,Sequence objects);
        
        /// <summary>	
        /// Sets the HashMap of target Instance IDs and unique design component target proxies.
        /// </summary>	
        void setTargetProxyStateIDMap(HashMap map);
        
        /// <summary>	
        /// set the child flange information.
        /// </summary>	
        void setChildFlangeInfo(Sequence value);
            
        /// <summary>	
        /// Gets the gap width.
        /// </summary>	
        IDoubleParameter getRipWidth();
        
        /// <summary>	
        /// Gets the edge selected as the tab zero face.
        /// </summary>	
        IFace getTabFace();
        
        /// <summary>	
        /// Gets the edges selected as the bend edges.
        /// </summary>	
        Sequence getBendEntities();
        
        /// <summary>	
        /// Rips.
        /// </summary>	
        Sequence getRips();

        /// <summary>	
        /// Gets the base design workspace used for reference.
        /// </summary>	
        IDesignWorkspace getBaseDesignWorkspace();
        
        /// <summary>	
        /// Gets the base design boolean operation used for reference.
        /// </summary>	
        IDesignBooleanOperation getBaseDesignOperation();
        
        /// <summary>	
        /// Sets the base design boolean operation used for reference.
        /// </summary>	
        void setBaseDesignOperation(IDesignBooleanOperation operation);
        
        /// <summary>	
        /// Update the base design workspace.
        /// </summary>	
        void updateBaseDesignWorkspace();
        
        /// <summary>	
        /// Returns if base design workspace is laoded yet.
        /// </summary>	
        bool BaseDesignLoaded {get;}
        
        /// <summary>	
        /// Gets the base part member name.
        /// </summary>	
        string getBasePartName();
        
        /// <summary>	
        /// Sets the base operation state id.
        /// </summary>	
        void setBaseOperationStateID(int value);
        
        /// <summary>	
        /// Gets the base operation state id.
        /// </summary>	
        int getBaseOperationStateID();
    
        /// <summary>
        /// Gets or sets the value which determines whether all flanges are to be recreated
        /// </summary>
        bool ResetAllFlanges { get; set; }
        
        /// <summary>	
        /// Gets the bend instance parameter map.
        /// </summary>	
        HashMap getBendInstanceParamMap();
    }
    
    /// <summary>	
    /// IConvertToSMOperationConstants is declared to define the depth types supported by the sheet metal contour flange feature.
    /// </summary>	
    public struct IConvertToSMOperationConstants {
        
        /// <summary>	
        /// TO_DEPTH is declared to specify that a flange is to  be created by extending in a direction for a given depth.
        /// </summary>	
        public const int TO_DEPTH = 0;
    
        /// <summary>	
        /// MID_PLANE is declared to specify that flange should start at the mid-plane of the face on which the flange is created
        /// </summary>	
        public const int MID_PLANE = 1;
        
        /// <summary>	
        /// CONTOUR_ALIGNMENT_INSIDE is declared to specify that the inside of the profile follows the selected edge
        /// </summary>	
        public const int CONTOUR_ALIGNMENT_INSIDE = 0;
        
        /// <summary>	
        /// CONTOUR_ALIGNMENT_OUTSIDE is declared to specify that the outside of the profile follows the selected edge
        /// </summary>	
        public const int CONTOUR_ALIGNMENT_OUTSIDE = 1;
    }
    
    /// <summary>	
    /// ICornerRoundOperation specifies a sheet metal feature that allows you to round off corners and the seams generated by the lofted flange feature.
    /// </summary>	
    public interface ICornerRoundOperation : IMultipleEdgeOperation
    {
        /// <summary>	
        /// Gets the corner radius.
        /// </summary>	
        IDoubleParameter Radius { get; }
    }
    
    /// <summary>	
    /// IDimpleOperation specifies a feature which creates a dimple in a sheet metal solid.
    /// </summary>	
    public interface IDimpleOperation : ITopologyOperation, IDesignSketchProducer
    {
        /// <summary>	
        /// Gets the depth of the dimple.
        /// </summary>	
        IDoubleParameter Depth { get; }
        
        /// <summary>	
        /// Gets the radius of the die.
        /// </summary>	
        IDoubleParameter DieRadius { get; }
        
        /// <summary>	
        /// Gets the draft angle of the dimple.
        /// </summary>	
        IAngleParameter DraftAngle { get; }
        
        /// <summary>	
        /// Gets the flag which controls whether rounding to be included.
        /// </summary>	
        bool IncludeRounding { get; }
        
        /// <summary>	
        /// Gets the flag which controls whether material is cut out.
        /// </summary>	
        bool MaterialCutOut { get; }
        
        /// <summary>	
        /// Gets the radius of the profile.
        /// </summary>	
        IDoubleParameter ProfileRadius { get; }
        
        /// <summary>	
        /// Gets the radius of the punch.
        /// </summary>	
        IDoubleParameter PunchRadius { get; }
        
        /// <summary>	
        /// Gets the flag which controls whether rounding is to be added to the profile corners.
        /// </summary>	
        bool RoundProfileCorners { get; }
        
        /// <summary>	
        /// Gets the flag which controls the profile alignment.
        /// </summary>	
        bool SketchAlignmentInside { get; }
    }
    
    /// <summary>	
    /// IDimpleOperation_Fields is declared to expose the two fields representing the profile alignment types.
    /// </summary>	
    public struct IDimpleOperation_Fields {
    
        //Sketch Alignment Types
        /// <summary>	
        /// SKETCH_ALIGNMENT_INNER is declared to specify that a sketch is aligned with the edge of the punch.
        /// </summary>	
        public const int SKETCH_ALIGNMENT_INNER = 1;
    
        /// <summary>	
        /// SKETCH_ALIGNMENT_OUTER is declared to specify that a sketch is aligned with the edge of the die.
        /// </summary>	
        public const int SKETCH_ALIGNMENT_OUTER = 2;
    }		
    
    /// <summary>	
    /// IFlangeOperation specifies a sheet metal flange operation.
    /// </summary>	
    public interface IFlangeOperation : IAbstractFlangeOperation
    {
        /// <summary>	
        /// Gets the edge along which a leg is to be created.
        /// </summary>	
        IEdge Edge {
    	// This property takes no policy argument, unlike the getEdge overload below. Which
    	// substitute-topology policy it applies is up to the implementation.
    	get;
        }
        
        /// <summary>	
        /// Gets the edge along which a leg is to be created.
        /// </summary>	
        IEdge getEdge(UseSubstituteTopologyPolicy eSubstituteTopologyPolicy);

        /// <summary>	
        /// Returns the flag which decides whether its a V6 style flange.
        /// </summary>	
        bool getisV6Flange();
        
        /// <summary>	
        /// Sets the flag which decides whether its a V6 style flange.
        /// </summary>	
        void setisV6Flange(bool isV6Flange);
        
        /// <summary>	
        /// Returns the flag which decides whether its a pre V9.1 flange.
        /// </summary>	
        bool getisPreV91Flange();
        
        /// <summary>	
        /// Sets the flag which decides whether its a pre V9.1 flange.
        /// </summary>	
        void setisPreV91Flange(bool isPreV91Flange);
        
    }
    
    /// <summary>	
    /// IFlangeOperationConstants declares the corner bend options of a sheet metal flange operation.
    /// </summary>	
    public struct IFlangeOperationConstants {
        /// <summary>	
        /// BEND_CORNER_OPTION_UNKNOWN is declared to specify that the corner bend option is unknown.
        /// </summary>	
        public const int BEND_CORNER_OPTION_UNKNOWN = 0;
        
        /// <summary>	
        /// BEND_CORNER_OPTION_OPEN is declared to specify that the corner is left open.
        /// </summary>	
        public const int BEND_CORNER_OPTION_OPEN = 1;
        
        /// <summary>	
        /// BEND_CORNER_OPTION_CLOSE_TAB is declared to specify that the corner is closed at the tab.
        /// </summary>	
        public const int BEND_CORNER_OPTION_CLOSE_TAB = 2;
        
        /// <summary>	
        /// BEND_CORNER_OPTION_CLOSE_FLANGE is declared to specify that the corner is closed at the flange.
        /// </summary>	
        public const int BEND_CORNER_OPTION_CLOSE_FLANGE = 3;
        
        /// <summary>	
        /// BEND_CORNER_OPTION_MITER_OPEN_ADJ is declared to specify an open mitered corner with an adjacent flange.
        /// </summary>	
        public const int BEND_CORNER_OPTION_MITER_OPEN_ADJ = 4;
        
        /// <summary>	
        /// BEND_CORNER_OPTION_MITER_OPEN_NONADJ is declared to specify an open mitered corner with a non-adjacent flange.
        /// </summary>	
        public const int BEND_CORNER_OPTION_MITER_OPEN_NONADJ = 5;
        
        /// <summary>	
        /// BEND_CORNER_OPTION_MITER_CLOSE_ADJ is declared to specify a closed mitered corner with an adjacent flange.
        /// </summary>	
        public const int BEND_CORNER_OPTION_MITER_CLOSE_ADJ = 6;
        
        /// <summary>	
        /// BEND_CORNER_OPTION_MITER_CLOSE_NONADJ is declared to specify a closed mitered corner with a non-adjacent flange.
        /// </summary>	
        public const int BEND_CORNER_OPTION_MITER_CLOSE_NONADJ = 7;
    }
    
    /// <summary>	
    /// IFlangeOperation_Fields is declared to expose the fields representing the leg alignment types, leg length types and bend relief types.
    /// </summary>	
    public struct IFlangeOperation_Fields {
    
        //Leg Alignment Types
        /// <summary>	
        /// ALIGNMENT_INSIDE is declared to specify that the leg alignment type is inside dimension.
        /// </summary>	
        public const int ALIGNMENT_INSIDE = 0;
        
        /// <summary>	
        /// ALIGNMENT_OUTSIDE is declared to specify that the leg alignment type is outside dimension.
        /// </summary>	
        public const int ALIGNMENT_OUTSIDE = 1;
        
        /// <summary>	
        /// ALIGNMENT_ADJACENT is declared to specify that the leg alignment type is adjacent to corner bends.
        /// </summary>	
        public const int ALIGNMENT_ADJACENT = 2;
        
        /// <summary>	
        /// ALIGNMENT_INSIDE_PRE_V91 is declared to specify that the leg alignment type is inside dimension pre v9.1.
        /// </summary>	
        public const int ALIGNMENT_INSIDE_PRE_V91 = 3;

        /// <summary>	
        /// LEGLENGTH_INSIDE is declared to specify that the leg length is dimensioned as the inside of the new leg.
        /// </summary>	
        public const int LEGLENGTH_INSIDE = 0;
    
        /// <summary>	
        /// LEGLENGTH_OUTSIDE is declared to specify that the leg length is dimensioned as the outside of the new leg.
        /// </summary>	
        public const int LEGLENGTH_OUTSIDE = 1;
        
        /// <summary>	
        /// LEGLENGTH_FLATSTOCK is declared to specify that the leg length is dimensioned as the flat stock of the new leg.
        /// </summary>	
        public const int LEGLENGTH_FLATSTOCK = 2;
        
        //Bend Relief Type
    
        /// <summary>	
        /// BENDRELIEF_NONE is declared to specify that there will be no relief along the edges of the new leg.
        /// </summary>	
        public const int BENDRELIEF_NONE = 0;
    
        /// <summary>	
        /// BENDRELIEF_RECTANGULAR is declared to specify that relief along the edges of the new leg will be rectangular in shape.
        /// </summary>	
        public const int BENDRELIEF_RECTANGULAR = 1;
    
        /// <summary>	
        /// BENDRELIEF_CIRCULAR is declared to specify that relief along the edges of the new leg will be circular in shape.
        /// </summary>	
        public const int BENDRELIEF_CIRCULAR = 2;
    }
    
    /// <summary>	
    /// ILoftedFlangeOperation is ...
    /// </summary>	
    public interface ILoftedFlangeOperation : ITopologyOperation
    {
        /// <summary>	
        /// Gets the profile transitions
        /// </summary>	
        Sequence getTransitions();
        
        /// <summary>	
        /// Returns the flag which gets a value which determines whether the direction of thickness is reversed
        /// </summary>	
        bool getReverseThickness();
        
        /// <summary>	
        /// Returns the K factor.
        /// </summary>	
        IDoubleParameter getKFactor();

    }
    
    /// <summary>	
    /// ILoftedFlangeOperationConstants is declared to define the profile types, transition types and seam constants.
    /// </summary>	
    public struct ILoftedFlangeOperationConstants {
        
        //Profile Types
        /// <summary>	
        /// PROFILE_TYPE_RECTANGLE is declared to specify that a profile type is rectangle.
        /// </summary>	
        public const int PROFILE_TYPE_RECTANGLE = 1;
        
        /// <summary>	
        /// PROFILE_TYPE_CIRCLE is declared to specify that a profile type is circle.
        /// </summary>	
        public const int PROFILE_TYPE_CIRCLE = 2;
        
        /// <summary>	
        /// PROFILE_TYPE_SKETCH_2D is declared to specify that a profile type is sketch 2D.
        /// </summary>	
        public const int PROFILE_TYPE_SKETCH_2D = 3;
        
        /// <summary>	
        /// TRANSITION_NONE is declared to specify that no transition is YET chosen
        /// </summary>	
        public const int TRANSITION_NONE = 0;
        
        /// <summary>	
        /// TRANSITION_RECTANGLE_RECTANGLE is declared to specify that a transition is from a rectangle/slot to another rectangle/slot. 
        /// </summary>	
        public const int TRANSITION_RECTANGLE_RECTANGLE = 1;
        
        /// <summary>	
        /// TRANSITION_RECTANGLE_CIRCLE is declared to specify that a transition is from a rectangle/slot to a circle/ellipse. 
        /// </summary>	
        public const int TRANSITION_RECTANGLE_CIRCLE = 2;
        
        /// <summary>	
        /// TRANSITION_CIRCLE_CIRCLE is declared to specify that a transition is from a circle/ellipse to another circle/ellipse. 
        /// </summary>	
        public const int TRANSITION_CIRCLE_CIRCLE = 3;

        /// <summary>	
        /// ZERO_SEAM_WIDTH is declared to specify zero seam width .
        /// </summary>	
        public const double ZERO_SEAM_WIDTH = 0.0001;
        
        /// <summary>	
        /// MINIMUM_ALLOWED_RADIUS is declared to specify minimum allowed radius.
        /// </summary>	
        public const double MINIMUM_ALLOWED_RADIUS = 0.1;
    } 
    
    /// <summary>	
    /// ILoftedTransition is ...
    /// </summary>	
    public interface ILoftedTransition
    {
        /// <summary>	
        /// Gets the type of a transition of the lofted flange
        /// </summary>	
        int getType();
        
        /// <summary>	
        /// Gets profile1
        /// </summary>	
        ILoftable getProfile1();
        
        /// <summary>	
        /// Gets profile2
        /// </summary>	
        ILoftable getProfile2();

        /// <summary>	
        /// Gets the end points of a seam, starting with the seam along the first profile.
        /// </summary>	
        PointXYZ[] getSeamEndPoints();
    }
    
    /// <summary>	
    /// IMultiEdgeFlangeHelper is multi edge tree helper interface.
    /// </summary>	
    public interface IMultiEdgeFlangeHelper
    {   
        /// <summary>	
        /// Returns the feature tree object.
        /// </summary>	
        SMFeatureTree getFeatureTree();
        
        /// <summary>	
        /// Returns all the flanges.
        /// </summary>	
        Sequence getAllFlanges();
        
        /// <summary>	
        /// Returns the corresponding edge on the operation we are mirroring/patterning.
        /// </summary>	
        IEdge locateEdgeOnPart(SMFlangeInfo flangeInfo);
    }
    
    /// <summary>	
    /// IMultiEdgeFlangeOperation specifies a multiple edge flange operation.
    /// </summary>	
    public interface IMultiEdgeFlangeOperation : IMultiFlangeOperation
    {
        /// <summary>	
        /// Gets the edges along which a leg is to be created.
        /// </summary>	
        Sequence Edges { get ;}
        
        /// <summary>	
        /// Returns the list of edges associated with this sheetmetal flange feature.
        /// </summary>
        Sequence getEdges(UseSubstituteTopologyPolicy eSubstituteTopologyPolicy);
            
        /// <summary>	
        /// Returns a HashMap of target Instance IDs and unique design component target proxies.
        /// </summary>	
        HashMap getTargetProxyStateIDMap();
        
        /// <summary>	
        /// Sets the HashMap of target Instance IDs and unique design component target proxies.
        /// </summary>	
        void setTargetProxyStateIDMap(HashMap map);

        /// <summary>	
        /// Returns the first edge.
        /// </summary>	
        IEdge getFirstFlangeEdge();
        
        /// <summary>	
        /// Gets the value indicating whether the flanges are to be mitered.
        /// </summary>	
        bool MiterFlanges { get; }
        
        /// <summary>	
        /// Gets the gap width.
        /// </summary>	
        IDoubleParameter GapWidth { get; }
        
        /// <summary>	
        /// Gets the gap type.
        /// </summary>	
        int MiterType { get; }
    }
    
        
    /// <summary>	
    /// IMultiFlangeOperation specifies an operation that allows creation of multiple flange operations.
    /// </summary>	
    public interface IMultiFlangeOperation : IAbstractFlangeOperation
    {
        /// <summary>	
        /// Gets the flag which controls whether a flange sketch is to be recreated.
        /// </summary>	
        bool RecreateFlangeSketch { get ;  set ; }
        
        /// <summary>	
        /// Gets the corner bend type.
        /// </summary>	
        int BendCornerType { get ;  set ; }
    }
        
    /// <summary>	
    /// IMultiFlangeOperationConstants is declared to the corner bend options.
    /// </summary>	
    public struct IMultiFlangeOperationConstants {
        
        //Corner Bend Options
        /// <summary>	
        /// Corner Bend Option is derived from the close corner state of each flange dependent operation
        /// </summary>	
        public const int BEND_CORNER_OPTION_UNKNOWN = 0;
        
        /// <summary>	
        /// One or more flanges are to remain as open chamfers
        /// </summary>	
        public const int BEND_CORNER_OPTION_OPEN = 1;
        
        /// <summary>	
        /// All flanges are to be joined as continuous
        /// </summary>	
        public const int BEND_CORNER_OPTION_CLOSE = 2;
    }
        
    
    /// <summary>	
    /// IPunchOperation is ...
    /// </summary>	
    public interface IPunchOperation : ITopologyOperation, IDesignSketchProducer
    {
        /// <summary>	
        /// Gets the specified boundary condition.
        /// </summary>	
        IBoundaryCondition BoundaryCondition { get; }
    }
    
    /// <summary>	
    /// IRip is ...
    /// </summary>	
    public interface IRip
    {
        /// <summary>	
        /// Returns the object.
        /// </summary>	
        object getRipObject();
        
        /// <summary>	
        /// Returns the width.
        /// </summary>	
        IDoubleParameter getWidth();
        
        /// <summary>	
        /// Sets the width.
        /// </summary>	
        void setWidth(IDoubleParameter width);
    }

    /// <summary>
    /// PropertiesDock configurable properties and a property key string.
    /// </summary>
    public struct ISheetMetalProfileKeys
    {
        /// <summary>
        /// Default
        /// </summary>
        public const string SHEET_METAL = "Design Workspace\\Sheet Metal";

        /// <summary>
        /// Default
        /// </summary>
        public const string SHEET_METAL_PREFIX = SHEET_METAL + "\\";

        /// <summary>
        /// Symmetrical sheet thickness, value type=double, units=sheet metal length
        /// </summary>
        public const string THICKNESS_DOUBLE = "Thickness Double";

        /// <summary>
        /// Symmetrical sheet thickness, value type=es, units=sheet metal length
        /// </summary>
        public const string THICKNESS_EQ = "Thickness Equation";

        /// <summary>
        /// Symmetrical sheet thickness, value type=s_expr, units=sheet metal length
        /// </summary>
        public const string THICKNESS_USER_EXPRESSION = "ThicknessUser Expression";

        /// <summary>
        /// Minimum allowable bend radius.
        /// </summary>
        public const string MIN_BEND_RADIUS_DOUBLE = "Minimum Bend Radius Double";

        /// <summary>
        /// Minimum allowable bend radius, value type=es, units=sheet metal length
        /// </summary>
        public const string MIN_BEND_RADIUS_EQ = "Minimum Bend Radius Equation";

        /// <summary>
        /// Minimum allowable bend radius, value type=s_expr, units=sheet metal length
        /// </summary>
        public const string MIN_BEND_RADIUS_USER_EXPRESSION =
            "Minimum Bend Radius User Expression";

        /// <summary>
        /// Global default bend radius, value type=double, units=sheet metal length
        /// </summary>
        public const string GLOBAL_BEND_RADIUS_DOUBLE = "Global Bend Radius Double";

        /// <summary>
        /// Global default bend radius, value type=es, units=sheet metal length
        /// </summary>
        public const string GLOBAL_BEND_RADIUS_EQ = "Global Bend Radius Equation";

        /// <summary>
        /// Global default bend radius, value type=s_expr, units=sheet metal length
        /// </summary>
        public const string GLOBAL_BEND_RADIUS_USER_EXPRESSION =
            "Global Bend Radius User Expression";

        /// <summary>
        /// K factor, value type=double, units=not applicable
        /// </summary>
        public const string KFACTOR_DOUBLE = "K Factor Double";

        /// <summary>
        /// K factor, value type=es, units=not applicable
        /// </summary>
        public const string KFACTOR_EQ = "K Factor Equation";

        /// <summary>
        /// K factor, value type=s_expr, units=not applicable
        /// </summary>
        public const string KFACTOR_USER_EXPRESSION =
            "K Factor User Expression";

        /// <summary>
        /// Bend relief width, value type=double, units=sheet metal length
        /// </summary>
        public const string BEND_RELIEF_WIDTH_DOUBLE = "Bend Relief Width Double";

        /// <summary>
        /// Bend relief width, value type=es, units=sheet metal length
        /// </summary>
        public const string BEND_RELIEF_WIDTH_EQ = "Bend Relief Width Equation";

        /// <summary>
        /// Bend relief width, value type=s_expr, units=sheet metal length
        /// </summary>
        public const string BEND_RELIEF_WIDTH_USER_EXPRESSION =
            "Bend Relief Width User Expression";

        /// <summary>
        /// Bend relief depth, value type=double, units=sheet metal length
        /// </summary>
        public const string BEND_RELIEF_DEPTH_DOUBLE = "Bend Relief Depth Double";

        /// <summary>
        /// Bend relief depth, value type=es, units=sheet metal length
        /// </summary>
        public const string BEND_RELIEF_DEPTH_EQ = "Bend Relief Depth Equation";

        /// <summary>
        /// Bend relief depth, value type=s_expr, units=sheet metal length
        /// </summary>
        public const string BEND_RELIEF_DEPTH_USER_EXPRESSION =
            "Bend Relief Depth User Expression";

        /// <summary>
        /// Bend relief type, value type=int, units=bend relief type enumerated value
        /// </summary>
        public const string BEND_RELIEF_TYPE = "Bend Relief Type";
    }

    /// <summary>	
    /// ISketchBendOperation specifies a sheet metal feature that generates a sheet metal solid in which two planar surfaces are joined by a surface that is defined by the sketched line.
    /// </summary>	
    public interface ISketchBendOperation : ITopologyOperation
    {
        /// <summary>	
        /// Gets the underlying sketch from which the solid is generated.
        /// </summary>	
        IDesignSketch Sketch { get; }
         
        /// <summary>	
        /// Gets the radius of the feature.
        /// </summary>	
        IDoubleParameter BendRadius { get; }
        
        /// <summary>	
        /// Gets the angle of the feature.
        /// </summary>	
        IAngleParameter BendAngle { get; }
    
        /// <summary>	
        /// Gets the primitive in the sketch which is used as a bend line.
        /// </summary>	
        IBlockPrimitive BendLine { get; }
        
        /// <summary>	
        /// Gets the alignment type of the feature.
        /// </summary>	
        int BendAlignmentType { get; }
        
        /// <summary>	
        /// Gets the value which determined whether the direction of thickness is reversed.
        /// </summary>	
        bool TabReversed { get; }
        
        /// <summary>	
        /// Gets the value which determined whether the direction of thickness is reversed for the flange.
        /// </summary>	
        bool FlangeReversed { get; }
        
        /// <summary>	
        /// Gets the value which determines whether K factor or unfold length is retained.
        /// </summary>	
        bool UseUnfoldLength { get; }
        
        /// <summary>	
        /// Gets the K Factor.
        /// </summary>	
        IDoubleParameter KFactor { get; }
        
        /// <summary>	
        /// Gets the unfold length.
        /// </summary>	
        IDoubleParameter UnfoldLength { get; }
        
        /// <summary>	
        /// Gets the bend relief type.
        /// </summary>	
        IIntegerParameter BendReliefType { get; }
        
        /// <summary>	
        /// Gets the bend relief depth.
        /// </summary>	
        IDoubleParameter BendReliefDepth { get; }
        
        /// <summary>	
        /// Gets the bend relief width.
        /// </summary>	
        IDoubleParameter BendReliefWidth { get; }
        
        /// <summary>	
        /// Gets the radius of sticky outers.
        /// </summary>	
        IDoubleParameter GapWidth { get; }
    }
    
    /// <summary>	
    /// ISketchBendOperationConstants is declared to define the alignment options of the sketch bend operation
    /// </summary>	
    public struct ISketchBendOperationConstants {

        //Profile Alignment Types
        /// <summary>	
        /// ALIGNMENT_INSIDE is declared to specify that the sketch is aligned to inside of the bend edge face
        /// </summary>	
        public const int ALIGNMENT_INSIDE = 0;
        
        /// <summary>	
        /// ALIGNMENT_OUTSIDE is declared to specify that the sketch is aligned to outside of the bend edge face
        /// </summary>	
        public const int ALIGNMENT_OUTSIDE = 1;
        
        /// <summary>	
        /// ALIGNMENT_ADJACENT is declared to specify that the sketch is aligned to original bend edge on the tab face
        /// </summary>	
        public const int ALIGNMENT_ADJACENT = 2;
        
        /// <summary>	
        /// ALIGNMENT_CENTERLINE is declared to specify that the sketch is aligned to the centerplane of the sheetmetal solid
        /// </summary>	
        public const int ALIGNMENT_CENTERLINE = 3;
    }
    
    /// <summary>	
    /// IUnbendOperation is an operation that unbends sheet metal bends.
    /// </summary>	
    public interface IUnbendOperation : ITopologyOperation
    {
        /// <summary>	
        /// The faces to be unbent
        /// </summary>	
        Sequence BendFaces {
            // This is an untyped jgl Sequence, so the compiler does not check that its elements
            // are faces.
            get;
        }
     
        /// <summary>	
        /// The face that is not to be unbent
        /// </summary>	
        IFace FixedFace {
            // The face that stays in place while the faces in BendFaces are unbent. It is exposed
            // separately from that list.
            get;
        }
    }
}
