/*
 * Declares a collaboration exception that also implements IUserException, built from a localized
 * string.
 */
using com.renvonix.executive;
using com.renvonix.executive.locale;

namespace com.renvonix.net.collaboration
{
	public class CollaborationUserException : CollaborationException, IUserException
	{
		/// <summary>
		/// base(message) runs CollaborationException's LString constructor first, and that
		/// constructor throws ObsoleteException.
		/// </summary>
		public CollaborationUserException(LString message) : base(message)
		{
			throw new com.renvonix.utils.ObsoleteException();
		}
	}
}
