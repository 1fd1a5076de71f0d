/*
 * Command-line entry point whose Main throws ObsoleteException for any arguments, including those
 * USAGE describes.
 */
using System;
using com.renvonix.utils;
namespace com.renvonix.database
{
	public class Console
	{
		private const System.String USAGE="usage: Console [-w] <database-filename>";
		
		[STAThread]
		public static void  Main(System.String[] args)
		{
            throw new com.renvonix.utils.ObsoleteException();
		}
	}
}
