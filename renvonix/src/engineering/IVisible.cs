using com.renvonix.net;

namespace com.renvonix.engineering
{
	/// <summary>
	/// Interface to describe an object that can report its visibility.
	/// </summary>
	public interface IVisible : IRemote 
	{
		/// <summary>
		/// Reports only the current visibility; setting it is not part of this contract.
		/// </summary>
		bool isVisible();
	} // IVisible
} // com.renvonix.engineering
