using com.renvonix.net;

namespace com.renvonix.parametrics
{
	/// <summary>
	/// Public contract for a remote transaction lock on the server.</summary>
	public interface IParameterTransaction : IRemote
	{
		/// <summary>
		/// True while the transaction is still open.
		/// </summary>
		bool Open { get; }
	} // IParameterTransaction
} // com.renvonix.parametrics
