/*
 * A serializable holder of a publishing owner, two publish-to-all flags, and lists of team names,
 * roles and users. Apart from the public fields, every constructor, property and method throws
 * ObsoleteException, so no instance can be created through its constructors.
 */
using System;

namespace com.renvonix.admin
{
	[Serializable]
	public sealed class PublishingPolicy
	{
		private const long serialVersionUID = 1329583680987442573L;
		public BoundUser owner;

		/// <summary>
		/// The three lists are allocated by field initializers, which run before the constructor
		/// body that throws.
		/// </summary>
		private com.objectspace.jgl.Array teamNames = new com.objectspace.jgl.Array();
		private com.objectspace.jgl.Array roles = new com.objectspace.jgl.Array();
		private com.objectspace.jgl.Array users = new com.objectspace.jgl.Array();

		public bool canPublishToAll;
		public bool isPublishedToAll;

		public com.objectspace.jgl.Sequence Roles
		{
			get
			{
				throw new com.renvonix.utils.ObsoleteException();
			}
		}

		public com.objectspace.jgl.Sequence TeamNames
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

		public PublishingPolicy(BoundUser owner, bool canPublishToAll, bool isPublishedToAll)
		{
			throw new com.renvonix.utils.ObsoleteException();
		}

		/// <summary>
		/// Chains into the three-argument constructor with both flags false, so it throws as well.
		/// </summary>
		public PublishingPolicy(BoundUser owner) : this(owner, false, false)
		{
		}

		public void addRole(Role role)
		{
			throw new com.renvonix.utils.ObsoleteException();
		}

		public void addTeamName(string teamName)
		{
			throw new com.renvonix.utils.ObsoleteException();
		}

		public void addUser(BoundUser user)
		{
			throw new com.renvonix.utils.ObsoleteException();
		}
	}
}
