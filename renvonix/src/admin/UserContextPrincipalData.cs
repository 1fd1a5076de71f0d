/*
 * A serializable pairing of a set of bound users with a limited access mask and a per-user map of
 * principal Guids. The constructor, both properties and every method throw ObsoleteException, so
 * only the declared fields remain.
 */
using System;
using com.renvonix.utils;

namespace com.renvonix.admin
{
	[Serializable]
	public sealed class UserContextPrincipalData
	{
		private const long serialVersionUID = 4L;

		public long limitedAccessMask;
		private com.objectspace.jgl.Sequence boundUsers;
		private com.objectspace.jgl.HashMap userToPrincipalIDSetMap;

		public com.objectspace.jgl.Sequence AllPrincipalIDs
		{
			get
			{
				throw new com.renvonix.utils.ObsoleteException();
			}
		}

		public com.objectspace.jgl.Sequence Users
		{
			get
			{
				throw new com.renvonix.utils.ObsoleteException();
			}
		}

		public UserContextPrincipalData(com.objectspace.jgl.Sequence boundUsers, long limitedAccessMask)
		{
			throw new com.renvonix.utils.ObsoleteException();
		}

		public void addPrincipalIDForUser(BoundUser user, com.renvonix.utils.Guid principalID)
		{
			throw new com.renvonix.utils.ObsoleteException();
		}

		public com.objectspace.jgl.Sequence getPrincipalIDsForUser(BoundUser user)
		{
			throw new com.renvonix.utils.ObsoleteException();
		}

		private void setupMap()
		{
			throw new com.renvonix.utils.ObsoleteException();
		}
	}
}
