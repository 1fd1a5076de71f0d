/*
 * Speaks SMTP over one TCP connection. The constructor connects, reads the greeting and sends
 * EHLO; after that, login, send and reset may be called, and close ends the session. Every command
 * goes through writeLine and is followed by readReply, which records the reply text, and then
 * expect, which throws when the code differs. send issues MAIL and one RCPT per recipient before
 * DATA. It then builds the headers and body as one string, dot-stuffs it and writes it with the
 * closing dot.
 */
using System;
using System.IO;
using System.Net.Sockets;
using System.Text;

using com.renvonix.email.mime;

namespace com.renvonix.email.smtp
{
	/// <summary>
	/// One open SMTP session (RFC 5321) to a mail server: greeting and EHLO on
	/// construction, optional AUTH LOGIN, any number of messages, then QUIT.
	/// A reply with an unexpected code throws an SmtpException carrying that code.
	/// </summary>
	public class SmtpPipe
	{
		private const String CRLF = "\r\n";
		/// <summary>
		/// Base64 attachment text is wrapped at this many characters per line.
		/// </summary>
		private const int LINE_LENGTH = 76;

		private TcpClient client;
		private StreamReader reader;
		private Stream stream;

		public SmtpPipe(String host, int port)
		{
			client = new TcpClient(host, port);
			stream = client.GetStream();
			// Replies are read as ASCII, while commands and message data are written as UTF-8 by
			// write.
			reader = new StreamReader(stream, Encoding.ASCII);
			expect(readReply(), ISmtpStatus.STATUS_READY);
			writeLine(ISmtpCommand.COMMAND_EXTENDED_HELLO + " " + System.Net.Dns.GetHostName());
			expect(readReply(), ISmtpStatus.STATUS_ACTION_SUCCESSFUL);
		}

		public virtual void login(String userName, String password)
		{
			writeLine(ISmtpCommand.COMMAND_AUTH + " " + ISmtpAuthentication.LOGIN);
			expect(readReply(), ISmtpStatus.STATUS_CONTINUE_AUTHENTICATION);
			writeLine(Convert.ToBase64String(Encoding.UTF8.GetBytes(userName)));
			expect(readReply(), ISmtpStatus.STATUS_CONTINUE_AUTHENTICATION);
			// A null password is sent as the base64 of an empty string.
			writeLine(Convert.ToBase64String(Encoding.UTF8.GetBytes(password == null ? "" : password)));
			expect(readReply(), ISmtpStatus.STATUS_AUTHENTICATION_SUCCESSFUL);
		}

		public virtual void send(MimeEmail email)
		{
			// The envelope sender is Sender when set, otherwise Author. With neither, an empty
			// path "<>" is sent.
			Entity from = email.Sender != null ? email.Sender : email.Author;
			writeLine(ISmtpCommand.COMMAND_MAIL + "<" + (from == null ? "" : from.EmailAddress.ToString()) + ">");
			expect(readReply(), ISmtpStatus.STATUS_ACTION_SUCCESSFUL);

			StringBuilder to = new StringBuilder();
			StringBuilder cc = new StringBuilder();
			addRecipients(email.recipients(), to);
			addRecipients(email.copyRecipients(), cc);
			// Blind copies get RCPT commands but a null header builder, so they never appear in
			// any header.
			addRecipients(email.blindCopyRecipients(), null);

			writeLine(ISmtpCommand.COMMAND_DATA);
			expect(readReply(), ISmtpStatus.STATUS_START_MAIL_INPUT);

			StringBuilder data = new StringBuilder();
			header(data, IEmailHeader.DATE, DateTime.UtcNow.ToString("ddd, dd MMM yyyy HH:mm:ss +0000", System.Globalization.CultureInfo.InvariantCulture));
			if (email.Author != null)
				header(data, IEmailHeader.FROM, email.Author.ToString());
			if (email.Sender != null)
				header(data, IEmailHeader.SENDER, email.Sender.ToString());
			if (email.ReplyTo != null)
				header(data, IEmailHeader.REPLY_TO, email.ReplyTo.ToString());
			if (to.Length > 0)
				header(data, IEmailHeader.TO, to.ToString());
			if (cc.Length > 0)
				header(data, IEmailHeader.CC, cc.ToString());
			header(data, IEmailHeader.SUBJECT, email.Subject == null ? "" : email.Subject);
			data.Append(MimeEmail.MIME_VERSION).Append(CRLF);

			Attachment[] attachments = email.Attachments;
			// A null body is sent as an empty one.
			String body = email.Body == null ? "" : email.Body;
			if (attachments.Length == 0)
			{
				header(data, IEmailHeader.CONTENT_TYPE, MimeEmail.TEXT_PLAIN);
				data.Append(CRLF).Append(body).Append(CRLF);
			}
			else
			{
				// A fresh GUID per message makes the boundary unique: "=_" followed by 32 hex
				// digits.
				String boundary = "=_" + System.Guid.NewGuid().ToString("N");
				header(data, IEmailHeader.CONTENT_TYPE, "multipart/mixed; boundary=\"" + boundary + "\"");
				data.Append(CRLF);
				data.Append("--").Append(boundary).Append(CRLF);
				header(data, IEmailHeader.CONTENT_TYPE, MimeEmail.TEXT_PLAIN);
				data.Append(CRLF).Append(body).Append(CRLF);
				foreach (Attachment attachment in attachments)
				{
					data.Append("--").Append(boundary).Append(CRLF);
					header(data, IEmailHeader.CONTENT_TYPE, MimeEmail.APPLICATION_OCTET_STREAM + "; name=\"" + attachment.Name + "\"");
					data.Append("Content-Transfer-Encoding: base64").Append(CRLF);
					data.Append("Content-Disposition: attachment; filename=\"").Append(attachment.Name).Append("\"").Append(CRLF).Append(CRLF);
					String encoded = Convert.ToBase64String(File.ReadAllBytes(attachment.File.FullName));
					// For example, a 100-character encoding is written as lines of 76 and 24
					// characters.
					for (int i = 0; i < encoded.Length; i += LINE_LENGTH)
						data.Append(encoded, i, Math.Min(LINE_LENGTH, encoded.Length - i)).Append(CRLF);
				}
				data.Append("--").Append(boundary).Append("--").Append(CRLF);
			}

			/* Lines that begin with a dot get a second one (RFC 5321 4.5.2). */
			String[] lines = data.ToString().Replace(CRLF, "\n").Split('\n');
			StringBuilder stuffed = new StringBuilder();
			for (int i = 0; i < lines.Length - 1; i++)
				stuffed.Append(lines[i].StartsWith(".") ? "." : "").Append(lines[i]).Append(CRLF);
			// The lone dot line ends DATA, and the reply checked next is the server's acceptance
			// of the whole message.
			write(stuffed.Append(".").Append(CRLF).ToString());
			expect(readReply(), ISmtpStatus.STATUS_ACTION_SUCCESSFUL);
		}

		public virtual void reset()
		{
			writeLine(ISmtpCommand.COMMAND_RESET);
			expect(readReply(), ISmtpStatus.STATUS_ACTION_SUCCESSFUL);
		}

		public virtual void close()
		{
			try
			{
				writeLine(ISmtpCommand.COMMAND_QUIT);
				// The QUIT reply is read but its code is not checked. The socket is closed even if
				// writing or reading fails.
				readReply();
			}
			finally
			{
				client.Close();
			}
		}

		private void addRecipients(System.Collections.IEnumerator recipients, StringBuilder headerValue)
		{
			while (recipients.MoveNext())
			{
				Entity recipient = (Entity) recipients.Current;
				writeLine(ISmtpCommand.COMMAND_RECIPIENT + "<" + recipient.EmailAddress + ">");
				// STATUS_USER_NOT_LOCAL_FORWARD is accepted as well as success. Any other code
				// throws before the recipient is added to a header.
				int status = readReply();
				if (status != ISmtpStatus.STATUS_USER_NOT_LOCAL_FORWARD)
					expect(status, ISmtpStatus.STATUS_ACTION_SUCCESSFUL);
				if (headerValue != null)
				{
					if (headerValue.Length > 0)
						headerValue.Append(IEmailHeader.ADDRESS_SEPARATOR);
					headerValue.Append(recipient.ToString());
				}
			}
		}

		private static void header(StringBuilder data, String name, String value)
		{
			data.Append(name).Append(' ').Append(value).Append(CRLF);
		}

		private String lastReply;

		/// <summary>
		/// Reads one reply, following "code-" continuation lines, and returns its code.
		/// </summary>
		private int readReply()
		{
			String line;
			StringBuilder text = new StringBuilder();
			do
			{
				line = reader.ReadLine();
				// End of stream, or a line too short to hold a code, is treated as a closed
				// connection.
				if (line == null || line.Length < 3)
					throw new SmtpException(ISmtpStatus.ERROR_SERVICE_NOT_AVAILABLE, "SMTP connection closed", false);
				text.Append(line).Append(' ');
			}
			while (line.Length > 3 && line[3] == ISmtpStatus.STATUS_CONTINUATION);
			lastReply = text.ToString().Trim();
			return Int32.Parse(line.Substring(0, 3));
		}

		private void expect(int status, int wanted)
		{
			if (status != wanted)
				throw new SmtpException(status, lastReply, false);
		}

		private void writeLine(String line)
		{
			write(line + CRLF);
		}

		private void write(String text)
		{
			byte[] bytes = Encoding.UTF8.GetBytes(text);
			stream.Write(bytes, 0, bytes.Length);
			// Flushed after every write, so the command reaches the server before its reply is
			// awaited.
			stream.Flush();
		}
	}
}
