using com.renvonix.admin;
using com.renvonix.utils;

namespace com.renvonix.repository
{
	/// <summary>
	/// This provides Repository objects for a given requested identifier. It is used as choke point
	/// for reducing creation of new IRepository objects (and therefore locks) necessitated when only a name string is provided.
	/// </summary>
	public interface IRepositoryProvider
	{
		/// <summary>
		/// Takes a UserContext, unlike IRepositoryService.getRepository, which takes only the
		/// identifier.
		/// </summary>
		IRepository getRepository(UserContext userContext, RepositoryIdentifier identifier);
	}
}
