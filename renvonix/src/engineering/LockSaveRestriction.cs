namespace com.renvonix.engineering
{ 
	/// <summary>
	/// Type definitions that are intentionally sparse, and are not to
	/// be confused with more definitive types tied to specific areas
	/// of the product from which the Save Locking Service is observing.
	/// 
	/// References to specific areas of the product should be avoided
	/// in this service enumeration since using this with dissimilar objects
	/// can create an environment that is difficult to maintain.</summary>
	/// <remarks>
	/// This enumeration lightweight types known as "wild cards" so that any
	/// area of the product can declare itself in a way that protects the save
	/// lock features from complex dependencies in unrelated areas of the 
	/// product.</remarks>
	public enum LockSaveRestriction
	{
		/// <summary>
		/// Default Type when no other conditions apply.
		/// </summary>
		Unsupported = 0,
		/// <summary>
		/// Type representing parameter objects that utilize design 
		/// global parameters.
		/// </summary>
		GlobalParamDependent = 1,
		/// <summary>
		/// Specific nonparameteric feature type support.
		/// </summary>
		DesignBooleanDependent = 2,
		/// <summary>
		/// Specific nonparameteric feature type support.
		/// </summary>
		MirrorPartDependent = 3,
		/// <summary>
		/// Specific nonparameteric feature type support.
		/// </summary>
		ConvertToSMDependent = 4,
		/// <summary>
		/// Specific nonparameteric feature type support.
		/// </summary>
		InterDesignConstraintDependent = 5,
		/// <summary>
		/// Base class for multiple assembly features
		/// </summary>
		AssemblyFeatureDependent = 6,

		/// <summary>
		/// Raised when the configuration is out of sync, not by a kind of feature.
		/// </summary>
		OutOfSyncConfiguration = 7,

		/// <summary>
		/// A restriction for objects that depend on a spreadsheet plug-in.
		/// </summary>
		ExcelPlugInDependent = 8,
	} // LockSaveRestriction 
} // com.renvonix.engineering
