
namespace com.renvonix.utils
{
	/// <summary>
	/// Should be implemented by anything that produces a name and receives
	/// changes to that name from a graphical, UI Element.
	/// </summary>
	public interface INameProducer
	{
		/// <summary>
		/// Get the name of whatever this instance has a reference to.
		/// </summary>
		string getName();
	}
}
