namespace com.renvonix.utils
{
	/// <summary>
	/// Summary description for IDeletable.
	/// </summary>
	public interface IDeletable
	{
		/// <summary>
		/// Reports whether the current object or selection may be deleted.
		/// </summary>
		bool canDelete();
	}
}
