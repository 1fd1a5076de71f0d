using com.objectspace.jgl;

namespace com.renvonix.utils
{
	/// <summary>
	/// Summary description for IGroup.
	/// </summary>
	public interface IGroup 
	{
		/// <summary>
		/// getNumItems should match the count of getMemberItems.
		/// </summary>
		string getName();
		int getNumItems();
		Sequence getMemberItems();
	}
}
