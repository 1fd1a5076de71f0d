/*
 * SMTP reply codes and the multiline reply marker. The first digit sorts them: 2xx completed, 3xx
 * waiting for more input, 4xx temporary failure that may be retried, 5xx permanent failure.
 */
namespace com.renvonix.email.smtp
{
    public struct ISmtpStatus
	{
		public const int STATUS_STATUS = 211;
		public const int STATUS_HELP_MESSAGE = 214;
		public const int STATUS_READY = 220;
		public const int STATUS_CLOSING_CHANNEL = 221;
        public const int STATUS_AUTHENTICATION_SUCCESSFUL = 235;
        public const int STATUS_ACTION_SUCCESSFUL = 250;
        public const int STATUS_USER_NOT_LOCAL_FORWARD = 251;
        public const int STATUS_VERIFY_FAILED_DELIVERY_ATTEMPTED = 252;
		/// <summary>
		/// 334 answers AUTH with a challenge the client must reply to; 354 answers DATA and asks
		/// for the message body.
		/// </summary>
		public const int STATUS_CONTINUE_AUTHENTICATION = 334;
		public const int STATUS_START_MAIL_INPUT = 354;
		public const int ERROR_SERVICE_NOT_AVAILABLE = 421;
		public const int ERROR_MAILBOX_BUSY = 450;
		public const int ERROR_ABORTED = 451;
		public const int ERROR_INSUFFICIENT_STORAGE = 452;
		public const int ERROR_TLS_TEMPORARILY_UNAVAILABLE = 454;
		public const int ERROR_COMMAND_UNKNOWN = 500;
		public const int ERROR_PARAMETER_INVALID = 501;
        public const int ERROR_COMMAND_NOT_IMPLEMENTED = 502;
		public const int ERROR_COMMAND_SEQUENCE = 503;
		public const int ERROR_PARAMETER_NOT_IMPLEMENTED= 504;
		public const int ERROR_AUTHENTICATION_FAILED = 535;
		public const int ERROR_MAILBOX_UNAVAILABLE = 550;
		public const int ERROR_USER_NOT_LOCAL = 551;
		public const int ERROR_STORAGE_LIMIT_EXCEEDED = 552;
		public const int ERROR_MAILBOX_NAME_INVALID = 553;
		public const int ERROR_TRANSACTION_FAILED = 554;
		/// <summary>
		/// A hyphen right after the three-digit code marks a reply line that more lines follow; the
		/// last line has a space there instead.
		/// </summary>
		public const char STATUS_CONTINUATION = '-';
	}
}
