/*
 * Keyed specific category that carries its own ID and name plus its generic and standard names.
 */
namespace com.renvonix.partgen
{
	public interface IDBSpecific : IDBKeyed
	{
		#region Public Properties
		int GenericID { get; }
		string GenericName { get; }
		int SpecificID { get; }
		string SpecificName { get; }
		string StandardName { get; }
		#endregion
		#region Public Methods
		string ToString();
		#endregion
	} // IDBSpecific
} // com.renvonix.partgen
