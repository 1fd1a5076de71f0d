using com.renvonix.engineering;
using com.renvonix.geometry;
using com.renvonix.topology;
using com.objectspace.jgl;

namespace com.renvonix.design {
	/// <summary>	
	/// LoftEndsType is declared to define the different types of Ends option in the loft operation
	/// </summary>	
	public enum LoftEndsType {
	//Summary:
	//     Specifies the open type of loft in the loft operation.
		Open, 
	//Summary:
	//     Specifies the closed type of loft in the loft operation.
		Closed, 
	//Summary:
	//     Specifies the periodic type of loft in the loft operation.
		Periodic
	}

	/// <summary>	
	/// LoftGapType is  declared to define the different types of Gaps option in the loft operation
	/// </summary>	
	public enum LoftGapType {
	//Summary:
	//     Specifies the gap type as extend.
		Extend,
	//Summary:
	//     Specifies the gap type as chamfer.
		Chamfer,
	//Summary:
	//     Specifies the gap type as round.
		Round
	}
	
	/// <summary>	
	/// LoftGuidesType is declared to define the different types of Guides option in the loft operation
	/// </summary>	
	public enum LoftGuidesType {
	//Summary:
	//     Specifies the global type guides for the loft operation.
		Global, 
	//Summary:
	//     Specifies the local type guides for the loft operation.
		Local, 
	//Summary:
	//     Specifies the guides for the loft operation to be tangent type.
		Tangent, 
	//Summary:
	//     Specifies the guides for the loft operation to be CenterLine type.
		CenterLine, 
	//Summary:
	//     Specifies that no guide type has been chosen.
		None
	}
}
