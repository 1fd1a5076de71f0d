namespace com.renvonix.utils
{
	/// <summary>
	/// Summary description for ICopyable.
	/// </summary>
	public interface ICopyable
	{
		/// <summary>
		/// Reports whether the current contents can be copied or cut.
		/// </summary>
		bool canCopy();
		bool canCut();
	}
}
