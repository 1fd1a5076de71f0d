namespace com.renvonix.utils
{
	/// <summary>
	/// Defines an object that can restore its contents
	/// </summary>
	public interface IRestorer
	{
		/// <summary>
		/// Restores the previously saved contents.
		/// </summary>
		void restore();
	}
}
