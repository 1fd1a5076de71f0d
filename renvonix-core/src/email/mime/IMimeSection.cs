/*
 * A MIME body part that reports its type and writes itself to an SMTP pipe.
 */
namespace com.renvonix.email.mime
{
	using com.renvonix.email.smtp;

	public interface IMimeSection
	{
		string MimeType{get;}
		void write(SmtpPipe smtpPipe);
	}
}
