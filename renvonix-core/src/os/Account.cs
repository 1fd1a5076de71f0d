/*
 * Models a user account as a serializable bag of fields, most of them exposed through virtual
 * properties. Three public constructors fill it: a full one that takes the values that have only
 * getters, a name-only one, and a copy constructor. The protected parameterless constructor leaves
 * every field at its default. Identity rests on userName alone, so Equals, GetHashCode and
 * ToString all read it. Two accounts with the same name compare equal even when every other field
 * differs.
 */
using System;
namespace com.renvonix.os
	{
	[Serializable]
	public class Account
		{
		private const long serialVersionUID = 1L;
		protected internal string userName;
		protected internal string password;
		/// <summary>
		/// Defaults to true. Only the setter and the copy constructor change it.
		/// </summary>
		protected internal bool renvonixUser = true;
		protected internal bool disabled;
		protected internal DateTime passwordChangeDate;
		protected internal string comment;
		protected internal bool passwordNotRequired;
		protected internal bool cannotChangePassword;
		protected internal bool accountLocked;
		protected internal bool passwordExpired;
		protected internal bool passwordNeverExpires;
		protected internal string fullName;
		protected internal string userComment;
		protected internal string[] workstations;
		protected internal DateTime lastLogon;
		protected internal DateTime lastLogoff;
		protected internal bool accountExpires;
		/// <summary>
		/// Null means no expiration date is stored. The value is kept apart from the accountExpires
		/// flag, and the class never checks that the two agree.
		/// </summary>
		protected internal Nullable<DateTime> accountExpirationDate;
		protected internal int storageLimit;
		protected internal int badPasswordCount;
		protected internal int numLogons;
		protected internal int countryCode;
		protected internal int codePage;
		protected internal int privilegeLevel;
		/// <summary>
		/// Possible values of privilegeLevel. WindowsPrivilegeLevel returns the stored int as the
		/// constructor received it, without checking it against these.
		/// </summary>
		public const int USER_PRIV_GUEST = 0;
		public const int USER_PRIV_USER = 1;
		public const int USER_PRIV_ADMIN = 2;
		public virtual string UserName
			{
			get
				{
				return userName;
				}
			}
		public virtual string Password
			{
			get
				{
				return password;
				}
			set
				{
				password = value;
				}
			}
		public virtual bool RenvonixUser
			{
			get
				{
				return renvonixUser;
				}
			set
				{
				renvonixUser = value;
				}
			}
		public virtual string Comment
			{
			get
				{
				return comment;
				}
			set
				{
				comment = value;
				}
			}
		public virtual bool Disabled
			{
			get
				{
				return disabled;
				}
			set
				{
				disabled = value;
				}
			}
		public virtual DateTime PasswordChangeDate
			{
			get
				{
				return passwordChangeDate;
				}
			}
		public virtual bool AccountLocked
			{
			get
				{
				return accountLocked;
				}
			}
		public virtual bool PasswordExpired
			{
			get
				{
				return passwordExpired;
				}
			set
				{
				passwordExpired = value;
				}
			}
		public virtual bool PasswordNotRequired
			{
			get
				{
				return passwordNotRequired;
				}
			set
				{
				passwordNotRequired = value;
				}
			}
		public virtual bool PasswordNeverExpires
			{
			get
				{
				return passwordNeverExpires;
				}
			set
				{
				passwordNeverExpires = value;
				}
			}
		public virtual bool CannotChangePassword
			{
			get
				{
				return cannotChangePassword;
				}
			set
				{
				cannotChangePassword = value;
				}
			}
		public virtual int BadPasswordCount
			{
			get
				{
				return badPasswordCount;
				}
			}
		public virtual string FullName
			{
			get
				{
				return fullName;
				}
			set
				{
				fullName = value;
				}
			}
		public virtual string UserComment
			{
			get
				{
				return userComment;
				}
			set
				{
				userComment = value;
				}
			}
		public virtual DateTime LastLogon
			{
			get
				{
				return lastLogon;
				}
			}
		public virtual DateTime LastLogoff
			{
			get
				{
				return lastLogoff;
				}
			}
		public virtual int LogonCount
			{
			get
				{
				return numLogons;
				}
			}
		public virtual bool AccountExpires
			{
			get
				{
				return accountExpires;
				}
			set
				{
				accountExpires = value;
				}
			}
		public virtual Nullable<DateTime> AccountExpirationDate
			{
			get
				{
				return accountExpirationDate;
				}
			set
				{
				accountExpirationDate = value;
				}
			}
		/// <summary>
		/// False only when the stored limit is the -1 sentinel, so for example a limit of 0 reports
		/// true.
		/// </summary>
		public virtual bool StorageLimited
			{
			get
				{
				return this.storageLimit != -1;
				}
			}
		public virtual int StorageLimit
			{
			get
				{
				return storageLimit;
				}
			set
				{
				// Any negative input collapses to the -1 sentinel, so setting -5 stores -1 and
				// StorageLimited turns false. Zero and positive values are stored as given. Every
				// constructor except the copy constructor leaves the field at 0.
				if (value < 0)
					{
					storageLimit = -1;
					}
				else
					{
					storageLimit = value;
					}
				}
			}
		public virtual int CountryCode
			{
			get
				{
				return countryCode;
				}
			set
				{
				countryCode = value;
				}
			}
		public virtual int CodePage
			{
			get
				{
				return codePage;
				}
			set
				{
				codePage = value;
				}
			}
		public virtual int WindowsPrivilegeLevel
			{
			get
				{
				return privilegeLevel;
				}
			}
		/// <summary>
		/// Takes the values that have only getters: name, change date, bad password count, lock
		/// state, logon count and times, and privilege level. The settable fields stay at their
		/// defaults.
		/// </summary>
		public Account(string userName, DateTime passwordChangeDate, int badPasswordCount, bool accountLocked, int numLogons, DateTime lastLogon, DateTime lastLogoff, int privilegeLevel)
			{
			this.userName = userName;
			this.passwordChangeDate = passwordChangeDate;
			this.badPasswordCount = badPasswordCount;
			this.accountLocked = accountLocked;
			this.numLogons = numLogons;
			this.lastLogon = lastLogon;
			this.lastLogoff = lastLogoff;
			this.privilegeLevel = privilegeLevel;
			}
		public Account(string userName)
			{
			this.userName = userName;
			}
		/// <summary>
		/// Copies field by field. Because workstations is an array, the copy shares the same array
		/// object with the source.
		/// </summary>
		public Account(Account account)
			{
			this.userName = account.userName;
			this.password = account.password;
			this.renvonixUser = account.renvonixUser;
			this.disabled = account.disabled;
			this.passwordChangeDate = account.passwordChangeDate;
			this.comment = account.comment;
			this.passwordNotRequired = account.passwordNotRequired;
			this.cannotChangePassword = account.cannotChangePassword;
			this.accountLocked = account.accountLocked;
			this.passwordExpired = account.passwordExpired;
			this.passwordNeverExpires = account.passwordNeverExpires;
			this.fullName = account.fullName;
			this.userComment = account.userComment;
			this.workstations = account.workstations;
			this.lastLogon = account.lastLogon;
			this.lastLogoff = account.lastLogoff;
			this.accountExpires = account.accountExpires;
			this.accountExpirationDate = account.accountExpirationDate;
			this.storageLimit = account.storageLimit;
			this.badPasswordCount = account.badPasswordCount;
			this.numLogons = account.numLogons;
			this.countryCode = account.countryCode;
			this.codePage = account.codePage;
			this.privilegeLevel = account.privilegeLevel;
			}
		/// <summary>
		/// Leaves userName null. Until a derived class or code in the same assembly sets it,
		/// ToString and GetHashCode would throw NullReferenceException.
		/// </summary>
		protected internal Account()
			{
			}
		public override string ToString()
			{
			return userName.ToString();
			}
		/// <summary>
		/// Returns false for null or non-Account arguments. The names are compared with
		/// case-sensitive string equality, matching GetHashCode, so "Admin" and "admin" are
		/// different accounts.
		/// </summary>
		public override bool Equals(object that)
			{
			if (!(that is Account))
				{
				return false;
				}
			return ((Account)that).userName.Equals(userName);
			}
		public override int GetHashCode()
			{
			return userName.GetHashCode();
			}
		/// <summary>
		/// Only clears the lock. No member of this class sets accountLocked back to true after
		/// construction.
		/// </summary>
		public virtual void setAccountUnlocked()
			{
			if (accountLocked)
				{
				accountLocked = false;
				}
			}
		}
	}
