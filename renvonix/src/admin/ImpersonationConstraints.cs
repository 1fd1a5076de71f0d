/*
 * Holds a public access-mask field and a user set. Its sole constructor, the Users getter and
 * every user method throw ObsoleteException, so the constructor never completes.
 */
using System;
using com.objectspace.jgl;
using com.renvonix.utils;

namespace com.renvonix.admin
{
	[Serializable]
	public sealed class ImpersonationConstraints
	{
		private const long serialVersionUID = 4L;
		public Sequence Users
		{
			get
			{
				{
					throw new ObsoleteException();
				}
			}
			
		}
		public long limitedAccessMask;
		private HashSet userSet = new HashSet();

        [Obsolete("Do not use this, throws a ObsoleteException")]
		public ImpersonationConstraints(ImpersonationContext impersonationContext, long limitedAccessMask)
		{
			{
				throw new ObsoleteException();
			}
		}
		

		public void  addUser(BoundUser user)
		{
			{
				throw new ObsoleteException();
			}
		}
		

		public void  removeAllUsers()
		{
			{
				throw new ObsoleteException();
			}
		}
		

		public void  removeUser(BoundUser user)
		{
			{
				throw new ObsoleteException();
			}
		}
	}
}
