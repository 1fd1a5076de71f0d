/*
 * Holds settings for a test run, a database file path, a create flag and a row count of 10, beside
 * a Main entry point; Main, displayRows and pause each throw ObsoleteException.
 */
#region Using statements

using com.objectspace.jgl;
using System;

using com.renvonix.utils;
using com.renvonix.utils.windows;

#endregion

namespace com.renvonix.database
{
	/// <summary>
	/// Test program for Renvonix`SQL
	/// </summary>
	public class Test
	{
		#region Test Database Constants

		internal static string FILE = "c:\\alibredb\\test.adb";
		internal static bool CREATE = true;
		internal static int ROW_COUNT = 10;

		#endregion

		#region Main testing method

		[STAThread]
		public static void Main(string[] args)
		{
			throw new ObsoleteException();
		}
		#endregion Main testing method

		internal static void displayRows(RowSet rows)
		{
			throw new ObsoleteException();
		}

		internal static void pause(bool andExit)
		{
			throw new ObsoleteException();
		}
	}
}
