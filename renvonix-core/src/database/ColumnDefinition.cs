/*
 * Describes one table column by name, type code and attribute flags. Its constructor, canBeNull
 * and ToString all throw ObsoleteException.
 */
using System;
using com.renvonix.utils;
using com.objectspace.jgl;
namespace com.renvonix.database
{
	/// <version>  3/24/2010
	/// </version>
	public sealed class ColumnDefinition
	{
		public const int TYPE_STRING=1;
		public const int TYPE_LONG=2;
		public const int TYPE_DOUBLE=3;
		
		/// <summary>
		/// The attribute values are separate bits, so they combine with |. For example, NOT_NULL |
		/// PRIMARY_KEY gives 3, and all three together give 7.
		/// </summary>
		public const int ATTRIBUTE_NOT_NULL=0x00000001;
		public const int ATTRIBUTE_PRIMARY_KEY=0x00000002;
		public const int ATTRIBUTE_UNIQUE=0x00000004;
		
		public System.String name;
		public int type;
		public int attributes;
		public ColumnDefinition(System.String name, int type, int attributes)
		{
            throw new com.renvonix.utils.ObsoleteException();
		}
		
		public  bool canBeNull()
		{
            throw new com.renvonix.utils.ObsoleteException();
		}
		
		public override System.String ToString()
		{
            throw new com.renvonix.utils.ObsoleteException();
		}
	}
}
