using System;
using System.IO;
using com.renvonix.engineering;
using com.renvonix.net;
using com.renvonix.utils;

namespace com.renvonix.repository
{
	/// <summary>
	/// Predicate for import operation
	/// </summary>
	public interface IImportDesignPredicate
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
		/// Execute the predicate on all files to be translated
		/// </summary>
		/// <param name="file"></param>
		/// <returns>true if we should continue, false to abort</returns>
		bool execute( FileInfo file, ImportFileOperationOptions importFileOptions, Out outParam, string[] warningMessage, IBusyBodyContextObject busyBodyKey );
	}
}
