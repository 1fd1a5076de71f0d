using com.renvonix.net;

namespace com.renvonix.utils
{
	/// <summary>
	/// Defines the interface to network-enabled encryption, negotiation.
	/// </summary>
	public interface IEncryptor : IRemote
	{
		/// <summary>
		/// Returns this side's key agreement values for the caller to use.
		/// </summary>
		decimal[] doKeyAgreementWithRespectToSelf();

		/// <summary>
		/// Computes the agreed value from the caller's modulus and base.
		/// </summary>
		decimal doKeyAgreementWithRespectToCaller(decimal callerModulus, 
			decimal callerKeyAgreementBase);
	}
}
