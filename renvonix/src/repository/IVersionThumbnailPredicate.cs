using System;

namespace com.renvonix.repository
{
	/// <summary>
	/// Predicate for a version thumbnail
	/// </summary>
	public interface IVersionThumbnailPredicate
	{
		/// <summary>
		/// Notification of start of loop
		/// </summary>
		void beginExecution();

		/// <summary>
		/// Notification of end of loop
		/// </summary>
		void endExecution();

		/// <summary>
		/// Execute the predicate on all items in the loop
		/// </summary>
		/// <param name="rvr"></param>
		/// <returns>true if we should continue, false to abort</returns>
		bool execute( RepositoryVersionReference rvr );
	}
}
