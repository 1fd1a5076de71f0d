using System;
using com.renvonix.executive.locale;

namespace com.renvonix.utils
{
	
	/// <summary> Thrown when an email address is being verified and it is found to be incorrect.
	/// </summary>
	public class InvalidEmailAddressException:LException
	{
		/// <summary>
		/// Reason codes, each mapped to a localized message resource.
		/// </summary>
		public const int REASON_BLANK = 1;
		public const int REASON_NO_AT_SIGN = 2;
		public const int REASON_NO_USER_NAME = 3;
		public const int REASON_NO_DOMAIN = 4;
		
		private readonly int reason;
		
		/// <summary> Create a new exception for the given reason.
		/// 
		/// </summary>
		/// <param name="reason">
		/// </param>
		public InvalidEmailAddressException(int reason)
			: base(getMessageResourceID(reason), true)
		{
			this.reason = reason;
		}
		
		private static System.String getMessageResourceID(int reason)
		{
			switch (reason)
			{
				
				case REASON_BLANK:  return "CORE_THE_EMAIL_ADDRESS";
				
				case REASON_NO_AT_SIGN:  return "CORE_THE_EMAIL_ADDRESS_2";
				
				case REASON_NO_USER_NAME:  return "CORE_THE_EMAIL_ADDRESS_4";
				
				case REASON_NO_DOMAIN:  return "CORE_THE_EMAIL_ADDRESS_6";
								
				// Unknown reason codes fall back to a general message.
				default:  return "CORE_THE_EMAIL_ADDRESS_8";
			}
		}
	}
	
}
