/*
 * Pairs an EmailAddress with an optional full name, and formats them as a display string in
 * ToString.
 */
using System;

namespace com.renvonix.email
{
	public class Entity
	{
		private EmailAddress emailAddress;
        private System.String fullName;
		
		public virtual EmailAddress EmailAddress
		{
			get
			{
				return emailAddress;
			}
		}
		public virtual System.String FullName
		{
			get
			{
				return fullName;
			}
		}
		
		private const char NAME_SEPARATOR = ' ';
		private const char ADDRESS_LEFT_SEPARATOR = '<';
		private const char ADDRESS_RIGHT_SEPARATOR = '>';
		
		public Entity(System.String emailAddress):this(new EmailAddress(emailAddress), null)
		{
		}
		
		public Entity(EmailAddress emailAddress):this(emailAddress, null)
		{
		}
		
		public Entity(EmailAddress emailAddress, System.String fullName)
		{
			this.emailAddress = emailAddress;
			this.fullName = fullName;
		}

		public override System.String ToString()
		{
			if (fullName != null && fullName.Length > 0)
			{
				if (emailAddress != null)
				{
					return fullName + " <" + emailAddress + ">";
				}
				
				return fullName;
			}
			
			// Reached with a null or empty name. If the address is also null, this throws
			// NullReferenceException.
			return emailAddress.ToString();
		}
	}
}
