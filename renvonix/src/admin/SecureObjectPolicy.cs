/*
 * A serializable per-object access policy built from an owner, a secure object type, a default
 * user access mask, per-team, per-role and per-user policy maps, sets of explicitly removed
 * principals, and a list of default child policies. Every constructor, property and method throws
 * ObsoleteException, the nested Policy class included, so no instance can be built or queried
 * through this code. The public constructor fixes isChild to false and passes everything else to
 * the private one.
 */
using System;

namespace com.renvonix.admin
{
	[Serializable]
	public sealed class SecureObjectPolicy
	{
		public BoundUser owner;
		public int secureObjectType;

		/// <summary>
		/// Unlike the maps and sets below, this list has no initializer and stays null.
		/// </summary>
		private com.objectspace.jgl.SList defaultChildPolicies;

		private long defaultUserAccessMask;

		public bool isChild;
		/// <summary>
		/// The three maps and three sets are created by field initializers, which run before the
		/// chained constructor body throws, so each construction attempt allocates them first.
		/// </summary>
		private com.objectspace.jgl.HashMap teamPolicies = new com.objectspace.jgl.HashMap();
		private com.objectspace.jgl.HashMap rolePolicies = new com.objectspace.jgl.HashMap();
		private com.objectspace.jgl.HashMap userPolicies = new com.objectspace.jgl.HashMap();

		/// <summary>
		/// The removed-principal sets are kept apart from the policy maps. The addExplicitlyRemoved
		/// methods, clearExplictlyRemovedPrincipals and the ExplicitlyRemoved properties all throw
		/// before touching them.
		/// </summary>
		private com.objectspace.jgl.HashSet explicitlyRemovedTeams = new com.objectspace.jgl.HashSet();
		private com.objectspace.jgl.HashSet explicitlyRemovedRoles = new com.objectspace.jgl.HashSet();
		private com.objectspace.jgl.HashSet explicitlyRemovedUsers = new com.objectspace.jgl.HashSet();

		public com.objectspace.jgl.Sequence DefaultChildPolicies
		{
			get
			{
				throw new com.renvonix.utils.ObsoleteException();
			}
			
		}
		
		public long DefaultUserAccessMask
		{
			get
			{
				throw new com.renvonix.utils.ObsoleteException();
			}
			
			set
			{
				throw new com.renvonix.utils.ObsoleteException();
			}
			
		}
		
		public com.objectspace.jgl.Sequence ExplicitlyRemovedRoles
		{
			get
			{
				throw new com.renvonix.utils.ObsoleteException();
			}
			
		}
		
		public com.objectspace.jgl.Sequence ExplicitlyRemovedTeams
		{
			get
			{
				throw new com.renvonix.utils.ObsoleteException();
			}
			
		}
		
		public com.objectspace.jgl.Sequence ExplicitlyRemovedUsers
		{
			get
			{
				throw new com.renvonix.utils.ObsoleteException();
			}
			
		}
		
		public System.Collections.IEnumerator Roles
		{
			get
			{
				throw new com.renvonix.utils.ObsoleteException();
			}
			
		}
		
		public System.Collections.IEnumerator TeamNames
		{
			get
			{
				throw new com.renvonix.utils.ObsoleteException();
			}
			
		}
		
		public System.Collections.IEnumerator Users
		{
			get
			{
				throw new com.renvonix.utils.ObsoleteException();
			}
			
		}

		/// <summary>
		/// Always passes false for isChild; the private constructor it reaches throws
		/// ObsoleteException.
		/// </summary>
		public SecureObjectPolicy(BoundUser owner, int secureObjectType, long defaultUserAccessMask) : this(owner, secureObjectType, false, defaultUserAccessMask)
		{
		}

	    private SecureObjectPolicy(BoundUser owner, int secureObjectType, bool isChild, long defaultUserAccessMask)
	    {
	        throw new com.renvonix.utils.ObsoleteException();
	    }

		public void addExplicitlyRemovedRole(Role role)
		{
			throw new com.renvonix.utils.ObsoleteException();
		}
		
		public void addExplicitlyRemovedTeam(System.String teamName)
		{
			throw new com.renvonix.utils.ObsoleteException();
		}
		
		public void addExplicitlyRemovedUser(BoundUser user)
		{
			throw new com.renvonix.utils.ObsoleteException();
		}

		public void clearExplictlyRemovedPrincipals()
		{
			throw new com.renvonix.utils.ObsoleteException();
		}
		
		public SecureObjectPolicy getDefaultChildPolicy(int secureObjectType)
		{
			throw new com.renvonix.utils.ObsoleteException();
		}
		
		/// <summary>
		/// Like the other queries, this throws instead of deriving a mask.
		/// </summary>
		public long getImpliedAccessRights(long accessMask)
		{
			throw new com.renvonix.utils.ObsoleteException();
		}
		
		public long getRoleAccess(Role role)
		{
			throw new com.renvonix.utils.ObsoleteException();
		}

		public long getRoleNotification(Role role)
		{
			throw new com.renvonix.utils.ObsoleteException();
		}
		
		public long getTeamAccess(System.String teamName)
		{
			throw new com.renvonix.utils.ObsoleteException();
		}
		
		public long getTeamNotification(System.String teamName)
		{
			throw new com.renvonix.utils.ObsoleteException();
		}
		
		public long getUserAccess(BoundUser user)
		{
			throw new com.renvonix.utils.ObsoleteException();
		}
		
		public long getUserNotification(BoundUser user)
		{
			throw new com.renvonix.utils.ObsoleteException();
		}
		
		public void setDefaultChildPolicy(SecureObjectPolicy newDefaultChildPolicy)
		{
			throw new com.renvonix.utils.ObsoleteException();
		}
		
		/// <summary>
		/// The three setters take separate access and notification masks, but each throws before
		/// storing anything.
		/// </summary>
		public void setRolePolicy(Role role, long accessMask, long notificationMask)
		{
			throw new com.renvonix.utils.ObsoleteException();
		}
		
		public void setTeamPolicy(String teamName, long accessMask, long notificationMask)
		{
			throw new com.renvonix.utils.ObsoleteException();
		}
		
		public void setUserPolicy(BoundUser user, long accessMask, long notificationMask)
		{
			throw new com.renvonix.utils.ObsoleteException();
		}
		
		/// <summary>
		/// Pairs an access mask with a notification mask; its constructor throws too.
		/// </summary>
		[Serializable]
		private class Policy
		{
			internal long accessMask;
			internal long notificationMask;
			
			public Policy(long accessMask, long notificationMask)
			{
				throw new com.renvonix.utils.ObsoleteException();
			}
		}
	}
}
