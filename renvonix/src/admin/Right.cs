/*
 * Describes one access right by name, access description, notification description and mask bit.
 * Every member except GetHashCode throws ObsoleteException, the constructor included, so the
 * static tables that build Right instances fail when they run.
 */
using System;

namespace com.renvonix.admin
{
	public class Right
	{
		// Instance variables
		private string name;
		private string accessDescription;
		private string notificationDescription;
		private long maskBit;

		public virtual string AccessDescription
		{
			get
			{
				throw new com.renvonix.utils.ObsoleteException();
			}
			
		}

		public virtual string Name
		{
			get
			{
				throw new com.renvonix.utils.ObsoleteException();
			}
			
		}

		public virtual long MaskBit
		{
			get
			{
				throw new com.renvonix.utils.ObsoleteException();
			}
			
		}

		public virtual string NotificationDescription
		{
			get
			{
				throw new com.renvonix.utils.ObsoleteException();
			}
			
		}

		public Right(string name, string accessDescription, string notificationDescription, long maskBit)
		{
			throw new com.renvonix.utils.ObsoleteException();
		}

		public override bool Equals(object that)
		{
			throw new com.renvonix.utils.ObsoleteException();
		}

		public override System.String ToString()
		{
			throw new com.renvonix.utils.ObsoleteException();
		}
		/// <summary>
		/// Uses the default object hash and, unlike Equals, does not throw.
		/// </summary>
		public override int GetHashCode()
		{
			return base.GetHashCode();
		}
	}
}
