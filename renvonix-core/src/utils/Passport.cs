/*
 * Holds a puid string and an email address, both set once at construction. The one-argument
 * constructor leaves the address null.
 */
using com.renvonix.email;

namespace com.renvonix.utils
{
	[System.Serializable]
	public class Passport
	{
		public readonly string puid;
		public readonly EmailAddress emailAddress;
	
		public Passport(string puid) : this(puid, null)
		{
		}
	
		public Passport(string puid, EmailAddress emailAddress)
		{
			this.puid = puid;
			this.emailAddress = emailAddress;
		}
	}
}
