using System;
using com.renvonix.admin;
using com.renvonix.utils;

namespace com.renvonix.repository
{
	/// <summary>
	/// Supplies the current version of a reference and registers the calling thread with the user
	/// handler.
	/// </summary>
	public interface IFileSystemRepository
	{
		String OwnerDescription { get; }

		/// <summary>
		/// Register with the User handler that this thread is doing work on behalf of the user
		/// </summary>
		/// <param name="userContext"></param>
		void registerWithAdmin( UserContext userContext );

		/// <summary>
		/// Get the latest version for a given reference.
		/// </summary>
		/// <param name="itemReference">The reference.</param>
		/// <returns></returns>
		RepositoryVersionReference getCurrentVersion( RepositoryReference itemReference );
	}
}
