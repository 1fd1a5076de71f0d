namespace com.renvonix.engineering
{ 
	/// <summary>
	/// Enumeration for some new properties on sketch primitives, etc.</summary>
	/// <remarks>
	/// 0 = false
	/// 1 = true
	/// 2 = inherit
	/// -1 = unknown  </remarks>
	public enum InheritableBooleanProperty
	{
		/// <summary>
		/// A tri-state plus unknown: Inherit (2) defers to the owner's value and Unkown (-1) marks
		/// an unread value.
		/// </summary>
		False = 0,
		True = 1,
		Inherit = 2,
		Unkown = -1
	} // InheritableBooleanProperty
} // com.renvonix.engineering
