using com.renvonix.net;

namespace com.renvonix.engineering
{
	/// <summary>
	/// Interface for an objects that can optionally decide to be turned off.</summary>
	public interface ISuppressible : IRemote 
	{
		/// <summary>
		/// canSuppress tells whether suppression is allowed; isSuppressed tells the present state,
		/// and the two are asked for separately.
		/// </summary>
		bool canSuppress();
		bool isSuppressed();
	} // ISuppressible
} // com.renvonix.engineering
