/*
 * BinaryReader over a ManagedByteArray; the static getInputStream wraps the array before the base
 * constructor runs, and both throw ObsoleteException.
 */
using System.IO;

using com.renvonix.utils;

namespace com.renvonix.net.core
{
	public class NetDataInputStream : BinaryReader
	{
		public NetDataInputStream(ManagedByteArray managedByteArray):base(getInputStream(managedByteArray))
		{
            throw new ObsoleteException();
        }


		private static ManagedByteArrayInputStream getInputStream(ManagedByteArray managedByteArray)
		{
            throw new ObsoleteException();
        }
	}
}
