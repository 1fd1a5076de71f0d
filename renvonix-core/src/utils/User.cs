/*
 * Identifies a user by an optional domain and a lower-cased user name, parsed from and printed as
 * "domain\name". Equality compares the name and compares the domain case-sensitively.
 * validateUserName rejects blank names, names made only of spaces and periods, and names
 * containing listed characters.
 */
using System;

namespace com.renvonix.utils
{
	[Serializable]
	public class User
	{
		/// <summary>
		/// Has no domain; its user name is stored lower-cased as "guest".
		/// </summary>
		public static readonly User GUEST = new User(null, "Guest");

		public static readonly char[] invalidUserNameCharacters = new char[] {'\\', '/', '[', ']', ':', '|', '<', '>', '+', '=', ';', ',', '?', '*'};

		/// <summary>
		/// Lists the same characters as invalidUserNameCharacters, so a change to one needs the
		/// same change to the other.
		/// </summary>
		public const string invalidUserNameCharactersDisplay = "\\ / [ ] : | < > + = ; , ? *";

		public const int MAX_USER_NAME_LENGTH = 256;

		private const long serialVersionUID = 6543600051501813652L;

		private string domainName = null; //$NON-NLS-1$

		private string userName = null; //$NON-NLS-1$

		public User(string domainName, string userName)
		{
			this.domainName = domainName;
			this.userName = userName.ToLower();
		}

		public User(string fullName)
		{
			// Splits at the last backslash: "SALES\Admin" gives domain "SALES" and user "admin",
			// and "a\b\c" gives domain "a\b" and user "c".
			int index = fullName.LastIndexOf('\\');
			if (index == -1)
			{
				userName = fullName.ToLower();
			}
			else
			{
				domainName = fullName.Substring(0, (index) - (0));
				userName = fullName.Substring(index + 1, (fullName.Length) - (index + 1)).ToLower();
			}
		}

		public override bool Equals(object obj)
		{
			if (!(obj is User))
			{
				return false;
			}
			User anotherUser = (User) obj;
			// If either domain is null, the users are equal only when both domains are null and
			// the names match.
			if (domainName == null || anotherUser.domainName == null)
			{
				return domainName == anotherUser.domainName && userName.Equals(anotherUser.userName);
			}
			else
			{
				return domainName.Equals(anotherUser.domainName) && userName.Equals(anotherUser.userName);
			}
		}

		public virtual string DomainName
		{
			get
			{
				return domainName;
			}
		}

		public override int GetHashCode()
		{
			// Hashes only the name, which stays consistent with Equals because equal users always
			// share a name.
			return userName.ToLower().GetHashCode();
		}

		public virtual string UserName
		{
			get
			{
				return userName;
			}
		}

		public override string ToString()
		{
			if (domainName != null)
			{
				return domainName + "\\" + userName; //$NON-NLS-1$
			}
			else
			{
				return userName;
			}
		}

		public static void validateUserName(string userName)
		{
			validateUserName(userName, true);
		}

		/// <summary>
		/// A null name passes without error. The name is trimmed first, so " bob " passes and "   "
		/// throws. "..." passes only when checkSpacesAndPeriods is false.
		/// </summary>
		public static void validateUserName(string userName, bool checkSpacesAndPeriods)
		{
			if (userName == null)
			{
				return;
			}
			userName = userName.Trim();
			if (userName.Length <= 0)
			{
				throw new InvalidUserNameException(userName);
			}

			if (checkSpacesAndPeriods)
			{
				// check if username consists only of spaces and/or periods
				bool onlySpacesOrPeriods = true;
				for (int i = 0; i < userName.Length; i++)
				{
					char curChar = userName[i];
					if (!(curChar == '.' || curChar == ' '))
					{
						onlySpacesOrPeriods = false;
						break;
					}
				}
				if (onlySpacesOrPeriods)
				{
					throw new InvalidUserNameException(userName);
				}
			}

			for (int i = 0; i < invalidUserNameCharacters.Length; i++)
			{
				char curChar = invalidUserNameCharacters[i];
				if (userName.IndexOf(curChar) >= 0)
				{
					throw new InvalidUserNameException(userName);
				}
			}
		}
	}
}
