/*
 * Keyed standard category with an integer ID, a name and a string form.
 */
namespace com.renvonix.partgen
{
	public interface IDBStandard : IDBKeyed
	{
		#region Public Properties
		int StandardID { get; }
		string StandardName { get; }
		#endregion
		#region Public Methods
		string ToString();
		#endregion
	} // IDBStandard
} // com.renvonix.partgen
