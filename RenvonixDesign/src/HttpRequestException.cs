using System;

namespace com.renvonix.executive
{
	/// <summary>
	/// Part of Renvonix Advisor.
	/// Signals an error in the HTTP transfer.
	/// </summary>
	[Serializable]
	public class HttpRequestException : Exception
	{
		/// <summary>
		/// OK
		/// </summary>
		public const int ERROR_OK = 0;

		/// <summary>
		/// Cancel
		/// </summary>
		public const int ERROR_CANCEL = -1;

		/// <summary>
		/// Constructs this exception indicating the specified error.
		/// </summary>
		/// <param name="message">The error message</param>
		/// <param name="errorCode">The code indicating the error</param>
		internal HttpRequestException(string message, int errorCode) : base(message)
		{
			// The message-only constructor passes ERROR_OK, so errorCode is 0 whenever only a
			// message was given.
			this.errorCode = errorCode;
		}
		
		/// <summary>
		/// Constructs this exception indicating the specified error.
		/// </summary>
		/// <param name="message">The error message</param>
		internal HttpRequestException(string message) : this(message, ERROR_OK)
		{
		}
		
		/// <summary>
		/// Constructs this exception indicating the specified error
		/// as reported by the Windows infrastructure.
		/// </summary>
		/// <param name="errorCode">The error code reported by Windows.
		/// @see Wininet</param>
		internal HttpRequestException(int errorCode) : base(Wininet.formatMessage(errorCode))
		{
			// The message comes from Wininet.formatMessage for this same code, so the message and
			// errorCode describe one Windows error.
			this.errorCode = errorCode;
		}


		/// <summary>
		/// Gets the error code recorded for this error
		/// </summary>
		public readonly int errorCode;
	}
}
