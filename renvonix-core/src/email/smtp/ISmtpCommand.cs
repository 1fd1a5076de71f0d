/*
 * SMTP command verbs as sent on the wire.
 */
namespace com.renvonix.email.smtp
{
	public struct ISmtpCommand 
	{
		public const string COMMAND_HELLO = "HELO";
		public const string COMMAND_EXTENDED_HELLO = "EHLO";
		/// <summary>
		/// MAIL FROM: and RCPT TO: already carry their colon, so the path argument is appended
		/// directly after the constant.
		/// </summary>
		public const string COMMAND_MAIL = "MAIL FROM:";
		public const string COMMAND_RECIPIENT = "RCPT TO:";
        public const string COMMAND_DATA = "DATA";
        public const string COMMAND_RESET = "RSET";
        public const string COMMAND_VERIFY = "VRFY";
        public const string COMMAND_EXPAND = "EXPN";
        public const string COMMAND_HELP = "HELP";
        public const string COMMAND_NOOP = "NOOP";
        public const string COMMAND_QUIT = "QUIT";
        public const string COMMAND_START_TLS = "STARTTLS";
        public const string COMMAND_AUTH = "AUTH";
	}
}
