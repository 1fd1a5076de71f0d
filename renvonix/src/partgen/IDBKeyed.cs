namespace com.renvonix.partgen
{
	/// <summary>
	/// Interface for keyed objects such as parameters, subparameters, or values.</summary>
	public interface IDBKeyed
	{
		/// <summary>
		/// Every database object is found through this key.
		/// </summary>
		IDBKey Key { get; set;}
	} // IDBKeyed
} // com.renvonix.partgen
