using System;
using System.IO;
using com.objectspace.jgl;
using com.renvonix.utils.windows;

namespace com.renvonix.utils
{
	/// <summary>
	/// TemporaryFile Utility Class
	/// </summary>
	[Serializable]
	public class TemporaryFile
	{
		#region Members
		private static int fileNumber = 0;
		protected internal static string processID = null;
		protected internal static FileStream lockFile = null;

		public const int MAX_PATH = 260;
		public const string FILE_PREFIX = "ad_";
		public const string UNDERSCORE = "_";
		public const string EXTENSION = ".tmp";
		public const string LCK_EXTENSION = ".lck";
		public const string EMPTY_STRING = "";
		public const string DOT = ".";
		#endregion  Members

		/// <summary>
		/// On first use, records the process ID and creates ad_&lt;pid&gt;.lck in the temp
		/// directory, kept open. It then deletes every other .lck file it can. A .lck file that
		/// cannot be deleted is held open by a live process, so that process's ad_&lt;pid&gt;_*.tmp
		/// files are kept and the other temp files are removed.
		/// </summary>
		private static string ProcessID
		{
			get
			{
				System.Collections.ArrayList lckFilesInUse =
					System.Collections.ArrayList.Synchronized(new
					System.Collections.ArrayList(10));

				System.IO.FileInfo lckFilePath = null;

				// The lockFile field keeps its handle open so other instances cannot delete this
				// process's .lck file.
				string tempDirectoryPath = TemporaryDirectoryPath;

				if (processID == null)
				{
					uint procID = Kernel32.GetCurrentProcessId();
					processID = procID.ToString();

					try
					{
						lockFile = new FileStream(tempDirectoryPath +
							FILE_PREFIX + processID + LCK_EXTENSION, FileMode.Create);
					}
					catch (System.IO.IOException) { }

					// first, need to handle .lck files - if we can't delete, that 
					// means the process is still alive - add to list of "don't touch 
					// those .tmp files with this unique ID"
					System.IO.DirectoryInfo diTempDirectory = new System.IO.DirectoryInfo(tempDirectoryPath);

					if (diTempDirectory.Exists)
					{
						System.IO.FileInfo[] diArrOther = diTempDirectory.GetFiles("*.lck");

						for (int n = 0;n < diArrOther.Length;++n)
						{
							lckFilePath = diArrOther[n];
							try
							{
								lckFilePath.Delete();
							}
							catch (System.Exception)
							{
								lckFilesInUse.Add(getPIDFromLCKFile(diArrOther[n].Name));
							}
						}
						deleteFiles(diTempDirectory, lckFilesInUse);
					}
				}
				return processID;
			}
		}

		/// <summary>
		/// Return just the PID from a full filename referring to a temporary
		/// file.
		/// </summary>
		/// <param name="fileName">full file name (just file.ext) of a file</param>
		/// <returns>PID only</returns>
		private static string getPIDFromFileName(string fileName)
		{
			// For "ad_123_7.tmp" this gives "123". With fewer than two underscores the result is
			// empty.
			int posBegin = fileName.IndexOf(UNDERSCORE) + 1;
			int posEnd = fileName.LastIndexOf(UNDERSCORE);
			if (posBegin > posEnd)
				return EMPTY_STRING;
			else
				return fileName.Substring(posBegin, posEnd - posBegin);
		}

		/// <summary>
		/// Return just the PID from a full filename referring to a file
		/// containing the pid in the name
		/// </summary>
		/// <param name="fileName">full file name (just file.ext) of a file</param>
		/// <returns>PID only</returns>
		private static string getPIDFromLCKFile(string fileName)
		{
			// For "ad_123.lck" this gives "123".
			int posBegin = fileName.IndexOf(UNDERSCORE) + 1;
			int posEnd = fileName.LastIndexOf(DOT);

			return fileName.Substring(posBegin, posEnd - posBegin);
		}

		private static void deleteFiles(DirectoryInfo tempDirectory, System.Collections.ArrayList lckFilesInUse)
		{
			tempDirectory.Refresh();
			FileInfo[] allTmpFiles = tempDirectory.GetFiles("ad_*.tmp");
			for (int n = 0;n < allTmpFiles.Length;++n)
			{
				if (!lckFilesInUse.Contains(getPIDFromFileName(allTmpFiles[n].Name)))
				{
					FileInfo tmpFilePath = allTmpFiles[n];
					try
					{
						tmpFilePath.Delete();
					}
					catch (System.Exception) { }
				}
			}
		}

		#region public methods
		public static string TemporaryDirectoryPath
		{
			get
			{
				return System.IO.Path.GetTempPath();
			}
		}

		/// <summary>
		/// The returned name is checked as unused but not created. Numbers come from a single
		/// counter per process and are tried upward until a free name is found.
		/// </summary>
		public static string getTemporaryFileName()
		{
			lock (typeof(TemporaryFile))
			{
				return getTemporaryFileName(null);
			}
		}

		public static string getTemporaryFileName(string extension)
		{
			lock (typeof(TemporaryFile))
			{
				// the filename has the form: ad_XXX_NNN.tmp, where XXX = processID (to
				// prevent conflicts with other running instances of AD), and NNN
				// is a unique integer sequence to prevent conflicts within the Renvonix
				// instance
				string fileName = TemporaryDirectoryPath + FILE_PREFIX +
					ProcessID + UNDERSCORE;

				// save the base of the file name for resets
				string baseFileName = fileName;

				while (true)
				{
					// fileNumber is not advanced after a free name is found, so later calls return
					// the same name until that file exists.
					fileName += fileNumber;
					if (extension == null)
						fileName += EXTENSION;
					else
						fileName += extension;

					FileInfo f = new FileInfo(fileName);
					if (!f.Exists)
						break;

					// this shouldn't happen under normal conditions - but if our
					// unique file number generator overflows - it's theoretically possible
					fileNumber++;
					//reset the filename to just the base and try again
					fileName = baseFileName;
				}
				return fileName;
			}
		}

		public static FileInfo newTemporaryFile()
		{
			lock (typeof(TemporaryFile))
			{
				return newTemporaryFile(null);
			}
		}

		/// <summary>
		/// Creates the file empty so the name is reserved, then registers it for cleanup when
		/// possible.
		/// </summary>
		public static FileInfo newTemporaryFile(string extension)
		{
			lock (typeof(TemporaryFile))
			{
				string fileName = getTemporaryFileName(extension);
                try
                {
                    new FileStream(fileName, FileMode.Create).Close();
                }
				catch (System.Exception)
				{
					// may still get IOExceptions as there is a race condition in FileStream
					// with File.Open
				}

				return TemporaryFileFactory.newTemporaryFile(fileName);
			}
		}

		public static void disposeTemporaryFile(string fullName)
		{
			try
			{
				FileAttributes fileAtt = File.GetAttributes(fullName);
				if ((fileAtt & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
				{
					// Read-only files would make the delete fail, so that flag is cleared first.
					fileAtt = (fileAtt ^ FileAttributes.ReadOnly);
					File.SetAttributes(fullName, fileAtt);
				}
			}
			catch (System.Exception) { }
			
			if (File.Exists(fullName))
			{
				try
				{
					File.Delete(fullName);
				}
				catch (System.IO.IOException)
				{
					// still in use elsewhere; keep it tracked for a later cleanup
					return;
				}
			}

			TemporaryFileFactory.reportFinalization(fullName);
		}
		#endregion public methods


		#region nested class TemporaryFileFactory
		/// <summary>
		/// To prevent clogging of disk with temporary files created by windows processes, 
		/// these files are disposed when TemporaryFileFactory self-destructs or, every 5 minutes,
		/// when GC has collected the TemporaryFile object (lost reference). 
		/// </summary>
		private class TemporaryFileFactory : IAutoSingleton
		{
			private static TemporaryFileFactory singleton;

			internal TemporaryFileFactory()
			{
				ApplicationContext.Singleton.registerAutoSingleton(this);
				cleanTimer = new System.Timers.Timer(300000); //every 5 minutes
				cleanTimer.Elapsed += new System.Timers.ElapsedEventHandler(timerTriggered);
				cleanTimer.Start();
			}

			public virtual void selfDestruct()
			{
				lock (this)
				{
					cleanTemporaryFiles(false);
					try
					{
						// Clean up lock file PID, in case this instance is running from a DLL
						// and remains loaded after the application process ends
						TemporaryFile.lockFile.Close();
						new System.IO.FileInfo(
							TemporaryFile.TemporaryDirectoryPath+
							FILE_PREFIX + TemporaryFile.processID +
							LCK_EXTENSION).Delete();
					}
					catch (System.IO.IOException) {}

					singleton = null;
				}
			}

			/// <summary>
			/// Files are tracked only after ApplicationContext is initialized; before that they are
			/// returned untracked.
			/// </summary>
			internal static System.IO.FileInfo newTemporaryFile(string path)
			{
				lock (typeof(TemporaryFileFactory))
				{
					System.IO.FileInfo fileInfo = new FileInfo(path);
					if (TemporaryFileFactory.Singleton != null)
						singleton.temporaryFileMap.put(fileInfo.FullName, new WeakReference(fileInfo));
					return fileInfo;
				}
			}

			internal static void reportFinalization(string notifierFullName)
			{
				lock (typeof(TemporaryFileFactory))
				{
					if (TemporaryFileFactory.Singleton != null)
						singleton.temporaryFileMap.remove(notifierFullName);
				}
			}

			internal static void cleanTemporaryFiles(bool disposedOnly)
			{
				lock (typeof(TemporaryFileFactory))
				{
					if (TemporaryFileFactory.Singleton != null) // can not dispose after AD application shut down.
					{
						// Iterate map, checking if item's been finalized, then dispose temporary file.
						System.Collections.ArrayList keyList = new System.Collections.ArrayList();
						System.Collections.IEnumerator keysIt = singleton.temporaryFileMap.keys();
						while (keysIt.MoveNext())
							keyList.Add(keysIt.Current);
						keysIt = keyList.GetEnumerator();
						while (keysIt.MoveNext())
						{
							string key = (string)keysIt.Current;
							// do not dispose, only check for objects collected by GC (object finalization).
							if ((((WeakReference)singleton.temporaryFileMap.get(key)).IsAlive))
							{
								if (!disposedOnly)
									disposeTemporaryFile(key);
							}
							else
								disposeTemporaryFile(key);
						}
					}
				}
			}

			private static TemporaryFileFactory Singleton
			{
				get
				{
					lock (typeof(TemporaryFileFactory))
					{
						// The factory is not recreated after shutdown unless ApplicationContext
						// reports that it is initialized.
						if (singleton == null && ApplicationContext.ClassInitialized)
						{
							singleton = new TemporaryFileFactory();
						}
						return singleton;
					}
				}
			}

			// callback executed from timer
			private static void timerTriggered(Object source, System.Timers.ElapsedEventArgs e)
			{
				cleanTemporaryFiles(true);
			}

			readonly HashMap temporaryFileMap = new HashMap();
			private System.Timers.Timer cleanTimer;
		}
		#endregion nested class
	}
}
