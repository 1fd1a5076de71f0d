/*
 * A serializable team-and-role pair with a '/' delimiter constant and public teamName and roleName
 * fields. Both constructors, isValidRoleName, and the Equals, GetHashCode and ToString overrides
 * throw ObsoleteException.
 */
using System;
using com.renvonix.executive.locale;

namespace com.renvonix.admin
{
	[Serializable]
	public sealed class Role
	{
		public const char ROLE_DELIMITER = '/';

		public string teamName;
		public string roleName;

		public Role(string teamName, string roleName)
		{
			throw new com.renvonix.utils.ObsoleteException();
		}

		public Role(System.String role)
		{
			throw new com.renvonix.utils.ObsoleteException();
		}

		public static bool isValidRoleName(System.String roleName)
		{
			throw new com.renvonix.utils.ObsoleteException();
		}

		public override bool Equals(System.Object that)
		{
			throw new com.renvonix.utils.ObsoleteException();
		}

		public override int GetHashCode()
		{
			throw new com.renvonix.utils.ObsoleteException();
		}

		public override System.String ToString()
		{
			throw new com.renvonix.utils.ObsoleteException();
		}
	}
}
