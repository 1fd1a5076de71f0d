namespace com.renvonix.utils
{
	/// <summary>
	/// Summary description for Interface IBridge.
	/// </summary>
	public interface IBridge
	{
		/// <summary>
		/// A named bridge exposing the object it targets.
		/// </summary>
		string Name { get; }
		object Target { get; }
	}
}
