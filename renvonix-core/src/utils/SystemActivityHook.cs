/*
 * Loads a native library from the Program folder under the application home, resolves its
 * GetLastInputTime and Terminate exports, and invokes them through an imported call routine.
 * LastInputTime creates the singleton on first use under a lock on the type and returns the
 * queried value; if loading failed, dllFile stays null and every query returns 0. selfDestruct
 * calls Terminate and clears the singleton, so a later LastInputTime builds and loads a fresh
 * instance.
 */
using System;
using System.Runtime.InteropServices;
using System.IO;
using com.renvonix.utils.windows;

namespace com.renvonix.utils
{

	public class SystemActivityHook : IAutoSingleton
	{
		#region singleton behavior

		private static SystemActivityHook singleton;

		public static int LastInputTime
		{
			get
			{
				lock (typeof(SystemActivityHook))
				{
					if (singleton == null)
						singleton = new SystemActivityHook();
					return singleton.queryLastInputTime();
				}
			}
		}

		private SystemActivityHook()
		{
			// Registration comes before the load, so the instance is registered even when loading
			// fails.
			ApplicationContext.Singleton.registerAutoSingleton(this);
			try
			{

				string dllFilePath = ApplicationContext.HomeDirectoryPath
					+ Path.DirectorySeparatorChar
					+ "Program"
					+ Path.DirectorySeparatorChar
					+ "SystemActivityHook.dll";
				dllFile = new FileInfo(dllFilePath);

				if (!dllFile.Exists)
					throw new Exception("file " + dllFile + " does not exist");

				IntPtr moduleBase = Kernel32.LoadLibrary(dllFile.FullName);
				if (moduleBase == IntPtr.Zero)
					throw new Exception("LoadLibrary failed for file " + dllFile);

				getLastInputTimeAddress = Kernel32.GetProcAddress(moduleBase, "GetLastInputTime");
				if (getLastInputTimeAddress == IntPtr.Zero)
					throw new Exception("GetProcAddress (GetLastInputTime) failed for file " + dllFile);

				terminateAddress = Kernel32.GetProcAddress(moduleBase, "Terminate");
				if (terminateAddress == IntPtr.Zero)
					throw new Exception("GetProcAddress (Terminate) failed for file " + dllFile);
			}
			catch (Exception e)
			{
				// A null dllFile is the marker that queryLastInputTime and selfDestruct check
				// before calling into the library.
				dllFile = null;
				ApplicationContext.advise("SystemActivityHook initialization failed, " + e.Message);
			}
		}

		public virtual void selfDestruct()
		{
			lock (typeof(SystemActivityHook))
			{
				try
				{
					if (singleton.dllFile != null)
						call(singleton.terminateAddress);
				}
				catch (Exception)
				{
				}
				singleton = null;
			}
		}
		#endregion

		private FileInfo dllFile;
		private IntPtr getLastInputTimeAddress;
		private IntPtr terminateAddress;

		[DllImport("msjava", EntryPoint = "call")]
		private static extern int call(IntPtr functionAddress);

		private bool reportedException;
		private int queryLastInputTime()
		{
			try
			{
				if (dllFile != null)
				{
					int inputTime = call(getLastInputTimeAddress);
					// Negative results are treated as errors; only the first failure per instance
					// is reported, and later ones return 0 silently.
					if (inputTime < 0)
						throw new Exception("SystemActivityHook.queryLastInputTime: error = " + inputTime);

					return inputTime;
				}
			}
			catch (Exception e)
			{
				if (!reportedException)
				{
					reportedException = true;
					ApplicationContext.report(e, false, false);
				}
			}
			return 0;
		}
	}

}
