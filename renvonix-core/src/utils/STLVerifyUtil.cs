/*
 * Runs an external verifier executable from the product directory on an STL file, which writes a
 * repaired copy next to it with a ".fixed" suffix. The original is overwritten with that copy only
 * when the tool exits with code 0 within 30 seconds. A registry value UseSTLRepair of "NO", in any
 * letter case, turns the step off. Failures are written to the console and never thrown to the
 * caller.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;
using System.IO;
namespace com.renvonix.utils
{
	public class STLVerifyUtil
	{
		/// <summary>
		/// Ends with a directory separator, so the executable name can be appended directly.
		/// </summary>
		private static readonly string verifyExeDir;

		private const string verifyExeName = "verifyMain.exe";

		private const string fixFileSuffix = ".fixed";

		/// <summary>
		/// Milliseconds passed to WaitForExit.
		/// </summary>
		private const int timeout = 30000;
		static STLVerifyUtil()
		{
			verifyExeDir = ApplicationContext.ProductDirectory + Path.DirectorySeparatorChar;
		}

		public static void VerifyAndRepairFile(string filePath)
		{

			try {
				// Any error while reading the setting is swallowed, so verification runs unless a
				// string value equal to NO is actually read.
				var repairEnabled = ApplicationContext.getRenvonixRegistryKeyFromLocalMachine(true).GetValue("UseSTLRepair");

				if (repairEnabled is string && ((string)repairEnabled).Equals("NO", StringComparison.InvariantCultureIgnoreCase)) {
					return;
				}
			}
			catch (Exception) {
			}

			string outputFilePath = filePath + fixFileSuffix;
			bool repairSucceeded = false;
			DateTime timeStart = DateTime.Now;
			try {
				Console.WriteLine("Attempting to verify and repair output STL file...");
				Process verifyProcess = new Process();
				verifyProcess.StartInfo.UseShellExecute = false;
				verifyProcess.StartInfo.WorkingDirectory = verifyExeDir;
				verifyProcess.StartInfo.FileName = verifyExeDir + verifyExeName;
				// Both paths are quoted so that paths containing spaces stay single arguments.
				verifyProcess.StartInfo.Arguments = "\"" + filePath + "\" \"" + outputFilePath + "\"";
				verifyProcess.Start();
				verifyProcess.WaitForExit(timeout);

				// After a timeout the tool is killed and repairSucceeded stays false, so the
				// original file is kept.
				if (!verifyProcess.HasExited) {
					// timeout
					verifyProcess.Kill();
				}
				else {
					repairSucceeded = verifyProcess.ExitCode == 0;
				}
			}
			catch (Exception except) {
				Console.WriteLine(except.ToString());
			}
			finally {
				// Runs even after a failure or timeout: fixed output replaces the original only when
				// the tool finished successfully, and the temporary file is always deleted.
				try {
					// copy the fixed file to overwrite the original
					if (repairSucceeded && File.Exists(outputFilePath)) {
						File.Copy(outputFilePath, filePath, true);
					}
				}
				catch (Exception except) {
					Console.WriteLine(except.ToString());
				}
				finally {
					// clean up
					if (File.Exists(outputFilePath)) {
						File.Delete(outputFilePath);
					}
				}
			}

			DateTime timeEnd = DateTime.Now;
			Console.WriteLine("STL verify/repair complete, elapsed time = " + (timeEnd.Subtract(timeStart)).ToString());
		}

		
	}
}
