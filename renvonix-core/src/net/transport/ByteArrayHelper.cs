/*
 * Static helpers for URL-style encoding of ManagedByteArray and string data, byte searching, and
 * byte/string conversion. Every method throws ObsoleteException. The static fields are still
 * initialised on the type's first use.
 */
using System;
using LString = com.renvonix.executive.locale.LString;
using ObsoleteException = com.renvonix.utils.ObsoleteException;
using ManagedByteArray = com.renvonix.utils.ManagedByteArray;

namespace com.renvonix.net.transport
{
	
	public class ByteArrayHelper
	{
		private static int MASTER_CODE_CHAR = '*';
		private static int[] CODE_CHARS = new int[]{'!', '\"', '#', '$', '%', '&', '*', '<', '>'};
		private static int[][] CODE_RANGES = new int[][]{new int[]{0, 32, '!'}, new int[]{127, 190, '#'}, new int[]{191, 254, '$'}, new int[]{255, 255, '%'}};
		private static int ENCODE_RANGE_START = '?';
		private static int ENCODE_RANGE_END = '~';
		
		/// <summary>
		/// Resolved through LString once, during static initialisation; an exception there would
		/// surface as a TypeInitializationException on the first call to any method of this class.
		/// </summary>
		private static readonly System.String ERROR_CORRUPT_URL_STREAM = LString.getLocalizedString("CORE_CORRUPT_URL_STREAM");
		/// <summary>
		/// The decode and encode overloads for ManagedByteArray and String all throw
		/// ObsoleteException, whatever the offset or length.
		/// </summary>
		public static ManagedByteArray decodeFromUrl(ManagedByteArray managedByteArray, int offset, int length)
		{
			throw new ObsoleteException();
		}
		public static ManagedByteArray decodeFromUrl(ManagedByteArray managedByteArray)
		{
			throw new ObsoleteException();
		}
		public static System.String decodeFromUrl(System.String string_Renamed)
		{
			throw new ObsoleteException();
		}
		public static ManagedByteArray encodeToUrl(ManagedByteArray managedByteArray)
		{
			throw new ObsoleteException();
		}
		public static System.String encodeToUrl(System.String string_Renamed)
		{
			throw new ObsoleteException();
		}
		/// <summary>
		/// Both search methods throw ObsoleteException before looking at any argument, so even null
		/// arrays produce that exception rather than a null reference error.
		/// </summary>
		public static int indexOf(ManagedByteArray managedByteArray, int startAt, sbyte[] searchArray)
		{
			throw new ObsoleteException();
		}
		public static int indexOfIgnoreCase(ManagedByteArray managedByteArray, int startAt, sbyte[] searchArray)
		{
			throw new ObsoleteException();
		}
		public static System.String byteArrayToString(ManagedByteArray managedByteArray, int startAt, int endAt)
		{
			throw new ObsoleteException();
		}
		public static System.String byteArrayToString(ManagedByteArray managedByteArray)
		{
			throw new ObsoleteException();
		}
		public static ManagedByteArray stringToByteArray(System.String string_Renamed)
		{
			throw new ObsoleteException();
		}
	}
}
