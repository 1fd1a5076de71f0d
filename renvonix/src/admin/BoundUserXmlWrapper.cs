using com.renvonix.xml;

namespace com.renvonix.admin
{
	public class BoundUserXmlWrapper:XmlWrapperBase
	{
		virtual public string ServerAlias
		{
			get
			{
				return serverAlias;
			}
			
			set
			{
				serverAlias = value;
			}
			
		}
		virtual public string UserName
		{
			get
			{
				return userName;
			}
			
			set
			{
				userName = value;
			}
			
		}
        private string userName;

		private string serverAlias;
		
		/// <summary>
		/// UserName here is the non-localized name, so for the default user DEFAULT_USER_TOKEN is
		/// stored, not the localized text.
		/// </summary>
		public BoundUserXmlWrapper(BoundUser boundUser)
		{
			userName = boundUser.NonLocalizedUserName;
			serverAlias = boundUser.serverAlias;
		}
		
		public BoundUserXmlWrapper()
		{
		}
		
		/// <summary>
		/// The alias is lower-cased again. A null alias throws.
		/// </summary>
		public virtual BoundUser toWrappedObject()
		{
			return new BoundUser(userName, serverAlias);
		}
	}
}
