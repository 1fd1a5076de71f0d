using System;

namespace com.renvonix.utils
{
	/// <summary>
	/// Summary description for IExceptionHandler.
	/// </summary>
	public interface IExceptionHandler
	{
		/// <summary>
		/// Preprocess a given exception. 
		/// <p>An implementing class may do whatever processing it deems
		/// appropriate, e.g. presenting a message box (providing a modeless
		/// or modal notification paradigm) or logging behaviour.
		/// @returns <b>true</b> if the exception was handled and 
		/// should be rethrown, <b>false</b> otherwise.</p>
		/// </summary>
		/// <param name="exception">The <b>Exception</b> to preprocess.</param>
		/// <returns><b>true</b> if the exception was handled and should be rethrown, else <b>false</b>.</returns>
		bool preprocessException(Exception exception);
	}
}
