/*
 * Mechanism names sent with the SMTP AUTH command.
 */
using System;

namespace com.renvonix.email.smtp
{
    public struct ISmtpAuthentication
	{
		public const String GSSAPI = "GSSAPI";
		public const string LOGIN= "LOGIN";
		public const string NTLM = "NTLM";
	}
}
