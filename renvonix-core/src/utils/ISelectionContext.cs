namespace com.renvonix.utils
{
	/// <summary>
	/// Defines an object that provides or maintains a selection
	/// </summary>
	public interface ISelectionContext
	{
		/// <summary>
		/// Selection maintained by this context. It can be read and replaced.
		/// </summary>
		Selection CurrentSelection { get; set; }
	}
}
