/*
 * Abstract base for the per-type rights tables. Subclasses pass a SecureObjectTypes value, a
 * localized name, their Right array and their child types to the protected constructor, and must
 * implement getImpliedAccessRights. The constructor, every property, Equals and ToString throw
 * ObsoleteException; only GetHashCode, which uses the default object hash, returns.
 */
using System;

namespace com.renvonix.admin
{
	public abstract class SecureObjectRights
	{
		private int secureObjectType;
		private string secureObjectName;
		private Right[] rights;
		private int[] childTypes;
		
		/// <summary>
		/// Each subclass supplies its own mapping from an access mask to the rights it implies.
		/// </summary>
		public abstract long getImpliedAccessRights(long access);
		
		public virtual int[] ChildTypes
		{
			get
			{
				throw new com.renvonix.utils.ObsoleteException();
			}
			
		}

		public virtual Right[] Rights
		{
			get
			{
				throw new com.renvonix.utils.ObsoleteException();
			}
		}
		
		public virtual string SecureObjectName
		{
			get
			{
				throw new com.renvonix.utils.ObsoleteException();
			}
		}
		
		public virtual int SecureObjectType
		{
			get
			{
				throw new com.renvonix.utils.ObsoleteException();
			}
		}
		
		protected internal SecureObjectRights(int secureObjectType, string secureObjectName, Right[] rights, int[] childTypes)
		{
			throw new com.renvonix.utils.ObsoleteException();
		}
		
		public override bool Equals(System.Object that)
		{
			throw new com.renvonix.utils.ObsoleteException();
		}

		public override System.String ToString()
		{
			throw new com.renvonix.utils.ObsoleteException();
		}
		public override int GetHashCode()
		{
			return base.GetHashCode();
		}
	}
}
