using System;
using com.renvonix.net;
using com.renvonix.utils;

namespace com.renvonix.app
{
	/// <summary>
	/// The client start that the launcher loads from renvonix.dll and calls with the remaining
	/// command-line arguments. It sets up the application context (with its log), the orb and the
	/// geometry calculators, and takes them down again on exit.
	/// </summary>
	public class Client
	{
		public const string LOG_FILE_NAME = "Renvonix.log";

		[STAThread]
		public static void Main(string[] args)
		{
			ApplicationContext.initializeClass(new ProblemReporter(LOG_FILE_NAME));
			try
			{
				Orb.initializeClass();
				CalculatorUV.initializeClass(new GeometryCalculatorUV());
				CalculatorXYZ.initializeClass(new GeometryCalculatorXYZ());
				ApplicationContext.log("Client started with " + args.Length + " argument(s)");
			}
			catch (Exception e)
			{
				ApplicationContext.logException(e);
			}
			finally
			{
				Orb.terminate();
				ApplicationContext.terminate();
			}
		}
	}
}
