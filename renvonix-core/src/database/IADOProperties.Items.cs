/*
 * Part of a property collection: a count plus lookup by position or name.
 */
namespace com.renvonix.database
{
	public partial interface IADOProperties
	{
		int Count { get;}
		IADOProperty getItem(int index);
		IADOProperty getItem(string index);
	}
}
