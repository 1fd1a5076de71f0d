/*
 * Describes exceptions that carry a resource ID and a localized message with arguments, beside a
 * non-localized message and an inner exception.
 */
namespace com.renvonix.executive.locale
{
	using System;
	using System.IO;

	/// <summary>
	/// Summary description for ILThrowable.
	/// </summary>
	public interface ILThrowable
	{
		String getBaseConstructorMessage();
		void defaultPrintStackTrace(TextWriter writer);
		String getDefaultMessage();
		Exception getInnerException();
		LStringWithArguments LocalizedMessageLString { get; }
		String Message { get; }
		String NonlocalizedMessage { get; }
		String ResourceID { get; }
	}
}
