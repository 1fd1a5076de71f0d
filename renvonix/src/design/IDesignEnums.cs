namespace com.renvonix.design
{
	/// <summary>	
	/// PathPatternStartPointStrategy is declared to define how the start point of a path pattern is chosen
	/// </summary>	
	public enum PathPatternStartPointStrategy
	{
		/// <summary>
		/// Unknown is 0, which makes it the value of default(PathPatternStartPointStrategy). An
		/// unset field reads as Unknown.
		/// </summary>
		Unknown = 0,
		Centroid = 1,
		ReferencePointOrVertex = 2,
		ClosestPoint = 3
	}

	/// <summary>	
	/// PathReferenceOrientation is declared to define the orientation of a path reference
	/// </summary>	
	public enum PathReferenceOrientation
	{
		/// <summary>
		/// ForceCompute is -1, outside the Forward and Backward pair, so it cannot be mistaken for
		/// a direction. Note that default(PathReferenceOrientation) is Forward (0), not
		/// ForceCompute.
		/// </summary>
		ForceCompute = -1,
		Forward = 0,
		Backward = 1
	}

	/// <summary>	
	/// ReplaceAssmComponentPositioning is declared to define how a replaced assembly component is positioned
	/// </summary>	
	public enum ReplaceAssmComponentPositioning
	{
		/// <summary>
		/// RetainOrigin is 0, so it is the value of default(ReplaceAssmComponentPositioning).
		/// </summary>
		RetainOrigin = 0,
		RetainCenterPoint = 1
	}

	/// <summary>	
	/// TopologyOperationCode is declared to identify the kind of a topology operation
	/// </summary>	
	public enum TopologyOperationCode
	{
		/// <summary>
		/// UNDEFINED is 0, so default(TopologyOperationCode) reads as UNDEFINED.
		/// </summary>
		UNDEFINED = 0,
		SPLIT_FACE = 1,
		MERGE_FACE = 2,
		SWEEP_ALONG_VECTOR = 3,
		SWEEP_ALONG_PATH = 4,
		SWEEP_AROUND_AXIS = 5,
		CHAMFER_EDGE = 6,
		FILLET_EDGE = 7,
		CHAMFER_VERTEX = 8,
		LOFT = 9,
		SHELL = 10,
		BLEND_VERTEX = 11,
		DRAFT = 12,
		REMOVE_FACES = 13,
		OFFSET_FACES = 14,
		MOVE_FACES = 15,
		HELIX = 16,
		DESIGN_BOOLEAN = 17,
		TRIMMODEL = 18,
		INSERT_SURFACE = 19,
		THICKEN_SURFACE = 20,
		SPLIT_EDGE = 21,
		INSERT_SURFACE_BOUNDARY_EDGE = 22,
		/// <summary>
		/// Sheet-metal codes start at 101, leaving 23 to 100 unused. New general codes fit below
		/// 101 without overlapping this block.
		/// </summary>
		SM_TAB = 101,
		SM_FLANGE = 102,
		SM_DIMPLE = 103,
		SM_CORNERSEAM = 104,
		SM_UNBEND = 105,
		SM_REBEND = 106,
		/// <summary>
		/// Drawing codes sit in their own block starting at 301.
		/// </summary>
		DRAWING_SECTION = 301
	}

	/// <summary>	
	/// TwistMinimizationType is declared to define how twisting is minimized
	/// </summary>	
	public enum TwistMinimizationType
	{
		/// <summary>
		/// None is 0, so default(TwistMinimizationType) means no twist minimization.
		/// </summary>
		None = 0,
		CenterOfGravity = 1,
		Distance = 2,
		Angle = 3
	}

	/// <summary>	
	/// UseSubstituteTopologyPolicy is declared to define when substitute topology is used
	/// </summary>	
	public enum UseSubstituteTopologyPolicy
	{
		/// <summary>
		/// Never is 0, so default(UseSubstituteTopologyPolicy) means substitute topology is not
		/// used.
		/// </summary>
		Never = 0,
		WhenAvailable = 1,
		/// <summary>
		/// Unlike WhenAvailable, this uses substitute topology only after resolution fails.
		/// </summary>
		WhenResolutionFails = 2
	}
}
