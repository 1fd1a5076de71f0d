using com.renvonix.admin;

namespace com.renvonix.repository
{
	/// <summary>
	/// This is in repository.net
	/// </summary>
	public interface IRepositoryUnregistrar
	{
		/// <summary>
		/// Works from the identifier and the user context alone.
		/// </summary>
		void unregisterRepository(UserContext userContext, RepositoryIdentifier identifier);
	}
}
