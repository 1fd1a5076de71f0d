using System;

namespace com.renvonix.repository
{
	/// <summary>
	/// Predicate for updating a parent version from a child RVR
	/// </summary>
	public interface IVersionUpdateFunction
	{
		/// <summary>
		/// Notification of update
		/// </summary>
		void execute( RepositoryVersionReference parentReference, RepositoryVersionReference oldVersion, RepositoryVersionReference newVersion );

		/// <summary>
		/// Notification of default update
		/// </summary>
		void executeDefaultUpdate( RepositoryVersionReference parentReference, RepositoryVersionReference oldVersion, RepositoryVersionReference newVersion );

		/// <summary>
		/// Notification of update based on a constituent change
		/// </summary>
		/// <param name="parentRvr"></param>
		/// <param name="childRvr"></param>
		void executeForConstituentChange(RepositoryVersionReference parentRvr, RepositoryVersionReference childRvr);
	}
}
