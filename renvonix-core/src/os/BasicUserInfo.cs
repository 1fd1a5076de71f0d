/*
 * Pairs a user name with an enabled flag in public fields set by the constructor.
 */
namespace com.renvonix.os
	{
	public sealed class BasicUserInfo
		{
		public string userName;
		public bool isEnabled;
		public BasicUserInfo(string userName, bool isEnabled)
			{
			this.userName = userName;
			this.isEnabled = isEnabled;
			}
		}
	}
