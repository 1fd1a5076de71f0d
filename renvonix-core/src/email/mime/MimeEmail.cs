using System;

namespace com.renvonix.email.mime
{
	/// <summary>
	/// An e-mail that goes out as a MIME message: the body as a text/plain part and
	/// each attachment as a base64 part (see SmtpPipe.send).
	/// </summary>
	public class MimeEmail : Email
	{
		public const String MIME_VERSION = "MIME-Version: 1.0";
		public const String TEXT_PLAIN = "text/plain; charset=utf-8";
		public const String APPLICATION_OCTET_STREAM = "application/octet-stream";
	}
}
