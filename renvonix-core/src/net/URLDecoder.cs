/*
 * Static URL decoding entry points; both decode overloads throw ObsoleteException whatever the
 * input or encoding.
 */
using System;
using ObsoleteException = com.renvonix.utils.ObsoleteException;

namespace com.renvonix.net
{
	
	public class URLDecoder
	{
		private static System.String defaultEncName = "UTF-8";
		public static System.String decode(System.String string_Renamed)
		{
			throw new ObsoleteException();
		}
		public static System.String decode(System.String string_Renamed, System.String encoding)
		{
			throw new ObsoleteException();
		}
	}
}
