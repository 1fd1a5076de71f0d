using System;

namespace com.renvonix.security
{

	using ApplicationContext = com.renvonix.utils.ApplicationContext;
	using LString = com.renvonix.executive.locale.LString;

	/// <summary>
	/// Retired type. Every constructor chains into the two-argument one, which always throws
	/// ObsoleteException, and ToString throws as well.
	/// </summary>
	[Serializable]
	public class AuthenticationFailure
	{
        const long serialVersionUID = -2666717682518166028L;

        /// <summary>
        /// Password required
        /// </summary>
        public const int PASSWORD_REQUIRED = 1;

        /// <summary>
        /// Invalid logon
        /// </summary>
        public const int INVALID_LOGON = 2;

        /// <summary>
        /// Already signed in
        /// </summary>
        public const int ALREADY_SIGNED_IN = 3;

        /// <summary>
        /// An Exception
        /// </summary>
        public const int EXCEPTION = 4;

        /// <summary>
        /// Password Expired
        /// </summary>
        public const int PASSWORD_EXPIRED = 5;

        /// <summary>
        /// Account Disabled
        /// </summary>
        public const int ACCOUNT_DISABLED = 6;

        /// <summary>
        /// Account Locked
        /// </summary>
        public const int ACCOUNT_LOCKED = 7;

        /// <summary>
        /// Not Renvonix User
        /// </summary>
        public const int NOT_RENVONIX_USER = 8;
		
        /// <summary>
        /// Account Expired
        /// </summary>
        public const int ACCOUNT_EXPIRED = 9;
		
        /// <summary>
        /// Challenge
        /// </summary>
        public const int CHALLENGE = 10;
		
        /// <summary>
        /// The certificate has expired
        /// </summary>
        public const int CERTIFICATE_EXPIRED = 11;
		
        /// <summary>
        /// The certificate is from the wrong issuer
        /// </summary>
        public const int WRONG_CERTIFICATE_ISSUER = 12;
		
        /// <summary>
        /// The response was invalid
        /// </summary>
        public const int INVALID_RESPONSE = 13;
		
        /// <summary>
        /// The certificate is not yet valid
        /// </summary>
        public const int CERTIFICATE_NOT_YET_VALID = 14;

        /// <summary>
        /// Password reset successful
        /// </summary>
        public const int RESET_PASSWORD_SUCCESSFUL = 15;

        /// <summary>
        /// Password reset failed, no email associated with account
        /// </summary>
        public const int RESET_PASSWORD_FAILED_NO_EMAIL = 16;

        /// <summary>
        /// Password reset failed, unknown username
        /// </summary>
        public const int RESET_PASSWORD_FAILED_UNKNOWN_USER = 17;

        /// <summary>
        /// Password reset failed, email not sent
        /// </summary>
        public const int RESET_PASSWORD_FAILED_EMAIL_NOT_SENT = 18;

        /// <summary>
        /// Password reset failed with an exception
        /// </summary>
        public const int RESET_PASSWORD_EXCEPTION = 19;

        /// <summary>
        /// Server is locked
        /// </summary>
        public const int SERVER_LOCKED = 20;

        /// <summary>
        /// Reconnect is already signed into the server
        /// </summary>
        public const int RECONNECT_ALREADY_SIGNED_IN = 21;

		/// <summary>
		/// Meant to hold one of the codes 1 to 21 above. The exception and message constructors
		/// pass EXCEPTION.
		/// </summary>
		public readonly int         reason;
		public readonly string  exceptionMessage;
		
		/// <summary>
		/// Passes a null message to the throwing constructor.
		/// </summary>
		public AuthenticationFailure(int reason):this(null, reason)
		{
		}
		
		/// <summary>
		/// throwable.Message is read before chaining, so a null throwable throws
		/// NullReferenceException rather than ObsoleteException.
		/// </summary>
		public AuthenticationFailure(System.Exception throwable):this(throwable.Message, EXCEPTION)
		{
		}
		
		public AuthenticationFailure(System.String message):this(message, EXCEPTION)
		{
		}

		[Obsolete]
		public AuthenticationFailure(System.String message, int reason 				)
		{
			{
				throw new com.renvonix.utils.ObsoleteException();
			}
		}
		
		/// <summary>
		/// Throws, so string concatenation or debugger display of an instance fails.
		/// </summary>
		public override string ToString()
        {
			{
				throw new com.renvonix.utils.ObsoleteException();
			}
		}
	}
}
