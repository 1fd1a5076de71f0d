/*
 * Holds one string identifier. Its constructor and ToString throw ObsoleteException, so no
 * instance can be created.
 */
using System;
using com.renvonix.utils;
namespace com.renvonix.database
{
	public sealed class Identifier
	{
		
		internal System.String identifier;
		
		internal Identifier(System.String identifier)
		{
            throw new com.renvonix.utils.ObsoleteException();
        }
		
		public override System.String ToString()
		{
            throw new com.renvonix.utils.ObsoleteException();
        }
	}
}
