/*
 * Pairs a user name with the alias of the server that manages it. The shared default user is
 * stored as a fixed token and shown in the local language. Names arrive either split or as
 * "name@alias". The constructors turn "default user" into the token and lower-case the alias.
 * ToString, equality and hashing use the display form, while toNonLocalizedString and the XML
 * wrapper keep the token.
 */
using System;
using com.renvonix.xml;
using com.renvonix.utils;
using com.renvonix.executive.locale;

namespace com.renvonix.admin
{

	[Serializable]
	public class BoundUser:User,IXmlSerializable
	{

		virtual public string NonLocalizedUserName
		{
			get
			{
				return base.UserName;
			}
		}
		/// <summary>
		/// For the default user this returns the localized text, not the stored token.
		/// </summary>
		override public string UserName
		{
			get
			{
				if (!DefaultUser)
					return base.UserName;
				return LString.getLocalizedString("DOM_DEFAULT_USER");
			}
		}
		
		virtual public bool DefaultUser
		{
			get
			{
				// Case is ignored, so "$$defaultuser$$" also counts as the default user.
				return base.UserName.Equals(DEFAULT_USER_TOKEN, System.StringComparison.CurrentCultureIgnoreCase);
			}
		}
		
		public const char SEPARATOR_CHAR = '@';
		public const string DEFAULT_NAME = "default user";
		public const string DEFAULT_USER_TOKEN = "$$DefaultUser$$";
		/// <summary> 
		/// Serialization
		/// </summary>
		private const long serialVersionUID = 3L;
		
		public readonly string serverAlias; // the alias of the server managing this User name, or "" if none.
		
		
		public BoundUser(User user, string serverAlias):base(null, processName(user.UserName))
		{
			this.serverAlias = serverAlias.ToLower();
		}
		

		public BoundUser(string userName, string serverAlias):base(null, processName(userName))
		{
			this.serverAlias = serverAlias.ToLower();
		}
		
		
		public BoundUser(string fullName):base(null, processName(extractUserName(fullName)))
		{
			serverAlias = extractServerAlias(fullName).ToLower();
		}
		
		public BoundUser():base(null, DEFAULT_USER_TOKEN)//$NON-NLS-1$
		{
			serverAlias = "";//$NON-NLS-1$
		}
		
		public virtual void  onXmlSerializedClassRegistration()
		{
		}

		/// <summary>
		/// Maps the localized default-user name, compared without case, back to the token; any
		/// other name is returned as is.
		/// </summary>
		public static String replaceWithTagIfDefaultUser(String name)
		{
			String defaultUserName = LString.getLocalizedString("DOM_DEFAULT_USER");

			if (name.ToUpper().Equals(defaultUserName.ToUpper()))
				name = DEFAULT_USER_TOKEN;

			return name;
		}
		
		/// <summary>
		/// True only for another BoundUser whose base User comparison holds and whose lower-cased
		/// alias matches exactly.
		/// </summary>
		public override bool Equals(System.Object that)
		{
			if (!(that is BoundUser))
				return false; // because "is" handles null
			
			BoundUser thatUser = (BoundUser) that;
			// Calling base.equals() instead of thatUser.equals() because we don't 
			// care if that's a secondary server User name from another server.
			return base.Equals(that) && thatUser.serverAlias.Equals(serverAlias);
		}
		
		public override int GetHashCode()
		{
			return ToString().GetHashCode();
		}
		
		public virtual string toNonLocalizedString()
		{
			string result = NonLocalizedUserName;
			if (serverAlias.Length > 0)
				result += "@" + serverAlias;
			return result;
		}
		
		public virtual string toShortestString()
        {
			string localServerAlias = (string) ApplicationContext.Singleton.getInstanceProperty("ServerAlias");
			// Gives just the name when there is no alias or the alias equals this application's
			// ServerAlias, and the name@alias form otherwise.
			if (serverAlias.Length == 0 || serverAlias.Equals(localServerAlias))
            {
				return UserName;
            }
			else
            {
				return ToString();
            }
		}
		
		public override string ToString()
		{
			string result = UserName;
			// The default user never shows an alias.
			if (!DefaultUser && serverAlias.Length > 0)
				result += "@" + serverAlias;
			return result;
		}
		
		public virtual BoundUserXmlWrapper toXmlWrapper()
		{
			return new BoundUserXmlWrapper(this);
		}
		
		/// <summary>
		/// "Alice@Main" gives "Main", which the constructor lower-cases. "Alice" with no '@' gets
		/// the application's ServerAlias. The token itself, alone or before '@', gets "", and a
		/// null result also becomes "".
		/// </summary>
		private static string extractServerAlias(string boundName)
		{
			int atSignIndex = boundName.IndexOf('@');
			string serverAlias = null;
			if (atSignIndex == - 1)
				serverAlias = boundName.ToUpper().Equals(DEFAULT_USER_TOKEN.ToUpper())? "" : (string) ApplicationContext.Singleton.getInstanceProperty("ServerAlias"); //$NON-NLS-1$//$NON-NLS-2$
			else
				serverAlias = boundName.Substring(0, (atSignIndex) - (0)).ToUpper().Equals(DEFAULT_USER_TOKEN.ToUpper())? "" : boundName.Substring(atSignIndex + 1, boundName.Length - (atSignIndex + 1)); //$NON-NLS-1$//$NON-NLS-2$
			serverAlias = serverAlias == null?"":serverAlias; //$NON-NLS-1$
			return serverAlias;
		}
		
		private static string extractUserName(string boundName)
		{
			int atSignIndex = boundName.IndexOf('@');
			if (atSignIndex != - 1)
				return boundName.Substring(0, (atSignIndex) - (0));
			else
				return boundName;
		}
		
		/// <summary>
		/// Only "default user", in any case, becomes the token; null and other names pass through.
		/// </summary>
		private static string processName(string boundName)
		{
			if (boundName != null && boundName.ToUpper().Equals(DEFAULT_NAME.ToUpper()))
                return DEFAULT_USER_TOKEN;
            else
                return boundName;
		}
	}
}
