using System;
using com.renvonix.utils;
namespace com.renvonix.database
{
	/// <summary> Encapsulates ADO Property functionality.
	/// </summary>
	/// <version>  4/13/2010
	/// </version>
	public partial interface IADOProperties
	{
		/// <summary>
		/// The indexer takes an Object, so callers can pass either a name or some other key.
		/// </summary>
		IADOProperty this[System.Object name]
		{
			get;
		}
	}

    /// <summary> Encapsulates ADO Property field names and values, represented as plain fields
    /// because they are all constant.
    ///
    /// </summary>
    /// <version>  4/13/2010
    /// </version>
    public struct IADOProperty_Fields
	{
        /// <summary>
        /// The value is the literal ADO property name, so it has to match the provider's spelling
        /// exactly.
        /// </summary>
        public static readonly string MAX_PENDING_ROWS = "Maximum Pending Rows";
        /// <summary>
        /// Zero is the value that means the pending-row limit is unlimited.
        /// </summary>
        public static readonly int INFINITE_PENDING_ROWS = 0;
    }
}
