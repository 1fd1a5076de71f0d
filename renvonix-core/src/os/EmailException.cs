/*
 * Adds an integer error code to LException. Each constructor passes its message, resource ID,
 * argument or inner exception to a base constructor, then stores the code in the public errorCode
 * field.
 */
using com.renvonix.executive.locale;
namespace com.renvonix.os
	{
	public class EmailException : LException
		{
		public int errorCode;
		public EmailException(int errorCode, string messageOrResourceID, bool isResourceID) : base(messageOrResourceID, isResourceID)
			{
			this.errorCode = errorCode;
			}
		public EmailException(int errorCode, System.Exception exception) : base(exception)
			{
			this.errorCode = errorCode;
			}
		public EmailException(int errorCode, string resourceID, object positionalArgument) : base(resourceID, positionalArgument)
			{
			this.errorCode = errorCode;
			}
		} // end class EmailException
	}
