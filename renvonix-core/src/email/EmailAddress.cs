/*
 * Wraps one address string and uses that string's hash code and text. A null address makes both of
 * these throw NullReferenceException.
 */
using System;

namespace com.renvonix.email
{
	[Serializable]
	public class EmailAddress
	{
		private System.String address;

		public EmailAddress(System.String address)
		{
			this.address = address;
		}

		public override System.Int32 GetHashCode()
		{
			return address.GetHashCode();
		}
		
		public override System.String ToString()
		{
			return address.ToString();
		}
	}
}
