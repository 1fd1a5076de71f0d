/*
 * Constant email header names, each ending in its colon so a value can follow directly, plus the
 * separator placed between addresses in a list.
 */
using System;

namespace com.renvonix.email.mime
{
    /// <summary>
    /// Email message header names.
    /// </summary>
    public struct IEmailHeader
	{
		public const String FROM = "From:";
		public const String SENDER = "Sender:";
		public const String TO = "To:";
        public const String RESENT_TO = "Resent-To:";
		/// <summary>
		/// Mail header field names are matched without regard to case, so this lowercase form names
		/// the same field as Cc.
		/// </summary>
		public const String CC = "cc:";
		public const String RESENT_CC = "Resent-cc:";
		public const String MESSAGE_ID = "Message-ID:";
		public const String RESENT_MESSAGE_ID = "Resent-Message-ID:";
		public const String IN_REPLY_TO ="In-Reply-To:";
		public const String REFERENCES = "References:";
		public const String KEYWORDS = "Keywords:";
		public const String SUBJECT = "Subject:";
		public const String COMMENTS = "Comments:";
		public const String ENCRYPTED = "Encrypted:";
		public const String DATE = "Date:";
		public const String REPLY_TO = "Reply-To:";
		public const String RECEIVED = "Received:";
		public const String RESENT_REPLY_TO = "Resent-Reply-To:";
		public const String RESENT_FROM = "Resent-From:";
		public const String RESENT_SENDER = "Resent-Sender:";
		public const String RESENT_DATE = "Resent-Date:";
		public const String RETURN_PATH = "Return-path:";
		public const String CONTENT_TYPE = "Content-type:";
		/// <summary>
		/// Not a header name: the comma and space joined between addresses when a header lists
		/// several.
		/// </summary>
		public const String ADDRESS_SEPARATOR = ", ";
    }
}
