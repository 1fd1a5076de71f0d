using System;

using com.renvonix.executive.locale;

namespace com.renvonix.email.smtp
{
    /// <summary>
    /// Exception domain for this stuff
    /// </summary>
	public class SmtpException : LException
	{
        /// <summary>
        /// A non-zero status code for the error.
        /// </summary>
        public readonly int status;

        /// <summary>
        /// For reporting errors up to higher levels. Any possible translation takes place later.
        /// The message contents are arbitrary, non-translated strings. They may be human readable,
        /// or they may be codes to specify particular error messages.
        /// </summary>
        /// <param name="status">A non-zero status code for the error</param>
        /// <param name="messageOrResourceID">
        /// The message to be displayed to the user or a resource identifier that identifies the message</param>
        /// <param name="isResourceID">
        /// Indicates whether the <i>messageOrResourceID</i> parameter is a message or a resource identifier</param>
		public SmtpException(int status, System.String messageOrResourceID, bool isResourceID):base(messageOrResourceID, isResourceID)
		{
            this.status = status;
        }
    }
}
