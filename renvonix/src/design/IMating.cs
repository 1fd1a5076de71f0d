using com.renvonix.utils;

namespace com.renvonix.design
{
	/// <summary>
	/// Summary description for IMating.
	/// </summary>
	public interface IMating:IDesignComponent,IRemoteNameProducer
	{
		IDesignAssembly Assembly{get;}
		com.objectspace.jgl.Sequence Errors{get;}
		bool hasErrors();
		IDesignAssemblyOperation Operation{get;}
		/// <summary>
		/// True once the mating has been applied.
		/// </summary>
		bool Applied{get;}
		/// <summary>
		/// True if the mating came from a Constraint; False, if the mating comes from an InterDesignOperation
		/// </summary>
		bool IsConstraintMating{get;}
		/// <summary>
		/// A mating comes either from a constraint or from an inter-design operation.
		/// </summary>
		bool IsInterDesignMating{get;}
		bool PreviewMating{get;}
	    bool usesInclusion(IDesignInclusion inclusion);
		void debugDump(string prefix);
	}

	/// <summary>
	/// Suppression codes; 3 combines the user and inclusion flags 1 and 2.
	/// </summary>
	public struct IMating_Fields
	{
		public const int NOT_SUPPRESSED					  =  0;
		public const int USER_SUPPRESSED				  =  1;
		public const int INCLUSION_SUPPRESSED			  =  2;
		public const int USER_AND_INCLUSION_SUPPRESSED	  =  3;
	}
}
