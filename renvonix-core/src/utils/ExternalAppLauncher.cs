/*
 * Opens a file in an external program on a background thread and reports back when the user is
 * done with it. launchApp optionally resolves the program, then the shared launcher records a
 * SessionInfo and starts a thread whose Run finds its own session by comparing threads. Run starts
 * the program through ShellExecuteEx and polls the file until it can be opened. If needed, it then
 * waits for the program's process to exit. endSession drops the session and invokes the callback
 * with the file path, and all access to the session list locks the launcher.
 */
using System;
using Microsoft.Win32;
using System.IO;
using System.Security.Principal;
using System.Security.AccessControl;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using com.renvonix.os ;
using com.renvonix.utils.windows;
using com.objectspace.jgl;
using ThreadClass = SupportClass.ThreadClass;
using IntPtr = System.IntPtr;
using com.renvonix.executive.locale;

namespace com.renvonix.utils
{
	public class ExternalAppLauncher : IThreadRunnable
	{
		/// <summary>
		/// Per-launch state, matched to its worker thread; appName may start null and is then
		/// filled in by Run.
		/// </summary>
		class SessionInfo
		{
			public SessionInfo(ThreadClass thread, Delegate callback, string filePath, string appName, bool includeInOpenAppList)
			{
				this.thread					= thread;
				this.callback				= callback;
				this.filePath 				= filePath;
				this.appName 				= appName;
				this.includeInOpenAppList	= includeInOpenAppList;
			}
			
			public ThreadClass 	thread;
			public Delegate 	callback;
			public string 		filePath;
			public string		appName;
			public bool 		includeInOpenAppList;
		}
		
		[StructLayout(LayoutKind.Sequential, Pack = 8)]
		public class PROCESSENTRY32
		{
			public int dwSize;
			public int cntUsage;
			public int th32ProcessID;
			public int th32DefaultHeapID;
			public int th32ModuleID;
			public int cntThreads; 
			public int th32ParentProcessID; 
			public int pcPriClassBase; 
			public int dwFlags;
			[MarshalAs ( UnmanagedType.ByValArray, SizeConst=260, ArraySubType = UnmanagedType.AsAny )] public char[] szExeFile; 
	
		}
		
		[DllImport ( "SHELL32", CharSet=CharSet.Auto )]
		public static extern int FindExecutable(String lpFile, string lpDirectory, StringBuilder lpResult);

		[DllImport ( "PSAPI", CharSet=CharSet.Auto )]
		public static extern bool EnumProcesses ( int[] processes, int sizeOfArray, int[] numBytesReturned );
		
		[DllImport ( "PSAPI", CharSet=CharSet.Auto )]
		public static extern bool EnumProcessModules ( IntPtr hProcess, int[] modules, int sizeOfArray, int[] numBytesReturned );

		[DllImport ( "PSAPI", CharSet=CharSet.Auto )]
		public static extern int GetModuleFileNameEx ( IntPtr hProcess, int hModule, StringBuilder filename, int nSize );

		[DllImport ( "KERNEL32", CharSet=CharSet.Auto )]
		public static extern IntPtr CreateToolhelp32Snapshot(int flags, int th32ProcessID);

		[DllImport ( "KERNEL32", CharSet=CharSet.Auto )]
		public static extern bool Process32First(int hSnapshot, PROCESSENTRY32 lppe);
		
		[DllImport ( "KERNEL32", CharSet=CharSet.Auto )]
		public static extern bool Process32Next(int hSnapshot, PROCESSENTRY32 lppe);
		
		/// <summary>
		/// Returns a new list of program file names, without folders, for sessions flagged for the
		/// open-app list; later launches don't change a list already returned.
		/// </summary>
		public static Sequence OpenSessions
		{
			get
			{
				return Singleton.OpenAppList;
			}
		}
		
		/// <summary>
		/// Created on first access and shared by every launch, so all sessions live in one list.
		/// </summary>
		private static ExternalAppLauncher Singleton
		{
			get
			{
				if (singleton == null)
				{
					singleton = new ExternalAppLauncher();
				}
				return singleton;
			}
		}
		private Sequence OpenAppList
		{
			get
			{
				// Locks the same object as beginSession, endSession and getSession, so the list is
				// never read while a session is added or removed.
				lock ( this )
				{
					SList openAppList = new SList();
					ForwardIterator i = sessions.start();
					while ( !i.atEnd() )
					{
						SessionInfo info = (SessionInfo)i.get();
						if ( info.includeInOpenAppList )
						{
							openAppList.add ( System.IO.Path.GetFileName ( info.appName ) );
						}
						i.advance();
					}
					return openAppList;
				}
			}
		}

		/// <summary>
		/// Holds the SessionInfo of each launch whose Run has not yet finished.
		/// </summary>
		private SList sessions				= new SList(); 
		
		/// <summary>
		/// Exit code GetExitCodeProcess reports while a process is still running; Run polls until
		/// it changes.
		/// </summary>
		private const int STILL_ACTIVE     = 0x00000103;
		private const int TH32CS_SNAPPROCESS = 0x00000002;

		private static ExternalAppLauncher singleton;
		
		private ExternalAppLauncher()
		{
		}
		
		public static string getAppDescription ( string appPath )
		{
			return null;
		}
		
		/// <summary>
		/// Finds the program registered for a file's type, first through FindExecutable and then
		/// through the registry; returns null when neither yields one.
		/// </summary>
		public static string getRegisteredApp ( string filePathOnDisk )
		{
			
			string folder = Path.GetDirectoryName ( filePathOnDisk );
			string filename = Path.GetFileName ( filePathOnDisk );
			StringBuilder result = new StringBuilder(260);
			// FindExecutable signals success with a return value above 32.
			if ( FindExecutable( filename, folder, result ) > 32 ) return result.ToString();
			
			string appPath = null;
			try
			{
				string fileExt = Path.GetExtension( filename );
				// Follows the extension to its class name, then to that class's shell\open\command
				// default value; a missing key or value throws, is caught, and leaves the result
				// null.
				object test = Registry.ClassesRoot.OpenSubKey( fileExt ).GetValue( null );
				RegistryKey key = Registry.ClassesRoot.OpenSubKey((string)test);
				appPath = (string)key.OpenSubKey("shell\\open\\command").GetValue(null);
				if ( appPath != null ) appPath = commandExecutable ( appPath );
			}
			catch ( Exception )
			{
			}
			return appPath;
		}
		
		/// <summary>
		/// Cuts the executable out of a command line: a quoted start gives the quoted text, so
		/// "C:\A B\x.exe" "%1" gives C:\A B\x.exe; otherwise text through the first .exe in any
		/// case, so C:\T\ed.EXE %1 gives C:\T\ed.EXE; otherwise text before the first space, or the
		/// whole string.
		/// </summary>
		private static string commandExecutable ( string command )
		{
			command = command.Trim();
			if ( command.StartsWith ( "\"" ) )
			{
				int close = command.IndexOf ( '"', 1 );
				// With no closing quote, everything after the opening quote is returned.
				return close > 0 ? command.Substring ( 1, close - 1 ) : command.Substring ( 1 );
			}
			int exeEnd = command.ToLower().IndexOf ( ".exe" );
			if ( exeEnd >= 0 ) return command.Substring ( 0, exeEnd + 4 );
			int space = command.IndexOf ( ' ' );
			return space > 0 ? command.Substring ( 0, space ) : command;
		}

		/// <summary>
		/// Resolves the program here, so a missing association throws GeneralUserException to the
		/// caller, not on the worker thread.
		/// </summary>
		public static void launchApp ( string filePath, Delegate callback )
		{
			launchApp ( filePath, null, callback, true, true );
		}

		/// <summary>
		/// Skips the lookup; if application is null, Run resolves it and hands the file itself to
		/// the shell.
		/// </summary>
		public static void launchApp ( string filePath, string application, Delegate callback )
		{
			launchApp ( filePath, application, callback, true, false );
		}

		public static void launchApp ( string filePath, string application, Delegate callback, bool includeInOpenAppList, bool lookForApp )
		{
			// this means we need to find the app, since they didn't pass the app
			if ( application == null & lookForApp )
			{
				application = getRegisteredApp ( filePath );
				if ( application == null )
				{
					throw new GeneralUserException ( LString.getLocalizedString ( "CLIENT_NO_APPLICATIO_IS_0", System.IO.Path.GetFileName ( filePath ) ) ); 
				}
			}

		
			ExternalAppLauncher launcher = Singleton;
			ThreadClass thread = new ThreadClass(new System.Threading.ThreadStart(launcher.Run));
			
			SessionInfo info = new SessionInfo ( thread, callback, filePath, application, includeInOpenAppList );
			launcher.beginSession ( info );
		}
		
		/// <summary>
		/// Worker body for one session, run on the thread that beginSession started.
		/// </summary>
		public virtual void  Run()
		{
			// getSession waits on the lock beginSession holds while starting this thread, so the
			// entry is already in the list.
			SessionInfo session	= getSession(ThreadClass.Current());
			bool keepGoing = true;
			
			try
			{
				SHELLEXECUTEINFO info = new SHELLEXECUTEINFO();
				if ( session.appName == null )
				{
					string appPath = getRegisteredApp ( session.filePath );
					if ( appPath == null )
					{
						throw new GeneralUserException ( LString.getLocalizedString ( "CLIENT_NO_APPLICATIO_IS_0", System.IO.Path.GetFileName ( session.filePath ) ) ); 
					}
					session.appName = appPath;
					// The shell opens the file with its associated program; appName is still set
					// so locateProcessByName has a path to match.
					info.lpFile = session.filePath;
				}
				else
				{
					info.lpFile = session.appName;
					// Quoting keeps spaces in the path from splitting it into several arguments.
					info.lpParameters = " \"" + session.filePath + "\"";
				}
				
				//Try to launch the file with the associated file type application
				info.nShow = 1;
				info.fMask = 320;
				
				if ( Shell32.ShellExecuteEx(ref info) )
				{
					bool fileWritable = false;
					bool fileExists = false;
					int count = 0;
					// Retries every two seconds (20,000,000 ticks) until the file opens with the
					// access its read-only flag allows. Success on the first try leaves fileExists
					// false, so the process is awaited below; success after failures means the
					// program held the file and let it go, so the session ends at once.
					while ( !fileWritable & keepGoing )
					{
						count++;
						try
						{
							bool readonlyMode = (File.GetAttributes ( session.filePath ) & FileAttributes.ReadOnly) == FileAttributes.ReadOnly;
							
							new SupportClass.File ( session.filePath, System.IO.FileMode.Open, readonlyMode ? System.IO.FileAccess.Read : System.IO.FileAccess.ReadWrite ).Close();
							fileWritable = true;
							
							if ( count == 1 )
							{
								keepGoing = false;
							}
							else
							{
								fileExists = true; 
							}
						}
						catch ( IOException )
						{
							fileWritable = false;
							keepGoing = true;
							Thread.Sleep( new TimeSpan ( 20000000 ) );
						}
					}
					
					if ( !fileExists )
					{
						IntPtr appProcess = info.hProcess;
						// Without a handle from the shell, the running program is searched for by
						// its full executable path.
						if ( appProcess == IntPtr.Zero ) 
						{
							int pid = locateProcessByName ( session.appName ); 
							if ( pid != -1 )
							{
								appProcess = Kernel32.OpenProcess( (ProcessAccess)0x100400, false, pid );
							}
						}
						
						if ( appProcess != IntPtr.Zero )
						{
							uint returnValue = STILL_ACTIVE;
							
							Kernel32.GetExitCodeProcess ( appProcess, ref returnValue );
							// Polls in two-second steps until the exit code is no longer
							// STILL_ACTIVE.
							while ( returnValue == STILL_ACTIVE )
							{
								Kernel32.GetExitCodeProcess ( appProcess, ref returnValue );
								if ( returnValue == STILL_ACTIVE )
								{
									Thread.Sleep ( new TimeSpan ( 20000000 ) );
								}
							}
							Kernel32.CloseHandle(appProcess);
						}
					}
					
				} 
			}
			catch ( System.Exception ex )
			{
				SupportClass.WriteStackTrace ( ex, Console.Error );
			}
			finally
			{
				// Null only if no session matched this thread; otherwise the session is removed
				// and the callback runs even after an exception.
				if ( session != null )
				{
					endSession ( session );
				}
			}
		}
	
		/// <summary>
		/// Adding before starting, both under the lock, lets the new thread's getSession find its
		/// entry.
		/// </summary>
		private void beginSession ( SessionInfo info )
		{
			lock ( this )
			{
				sessions.add ( info );
				info.thread.Start();
			}
		}
		
		/// <summary>
		/// The callback gets the file path as its only argument and runs while the lock is held;
		/// its exceptions go to standard error and are not rethrown.
		/// </summary>
		private void endSession ( SessionInfo info )
		{
			lock ( this )
			{
				try
				{
					sessions.remove( info );
					
					if ( info.callback != null ) 
					{
						info.callback.DynamicInvoke ( new object[] { info.filePath } );
					}
				}
				catch ( System.Exception anyException )
				{
					SupportClass.WriteStackTrace(anyException, Console.Error);
				}
			}
		}
		
		/// <summary>
		/// Linear search by thread; returns null when no session matches.
		/// </summary>
		private SessionInfo getSession ( ThreadClass thread )
		{
			lock ( this )
			{
				ForwardIterator i = sessions.start();
				while ( !i.atEnd() )
				{
					SessionInfo s = (SessionInfo)i.get();
					if ( thread.Equals ( s.thread ) )
					{
						return s;
					}
					i.advance();
				}
				return null;
			}
		}
		
		/// <summary>
		/// Returns the id of the first process whose first module path equals appFilename, ignoring
		/// case, or -1; throws InvalidOperationException before Windows NT.
		/// </summary>
		private int locateProcessByName ( string appFilename )
		{
			string checkToken = appFilename.ToLower();
			if ( OSAdapter.Singleton.windowsNTOrLater() )
			{
				int[] hModules   = new int[ 1024 ];
				int[] lpdwPIDs   = new int[ 1024 ];
				// Sizes are in bytes: 1024 four-byte ids make 4096, and the returned byte count
				// over 4 gives the entry count, e.g. 200 bytes means 50 processes.
				int arraySize    = lpdwPIDs.Length * 4;
				int[] bytesCopied = new int[ 1 ];
				
				if ( EnumProcesses ( lpdwPIDs, arraySize, bytesCopied ) )
				{
					const int SIZE_OF_INT = 4;
					int numProcesses = bytesCopied[0] / SIZE_OF_INT;
					for ( int n =0; n < numProcesses; n++)
					{
						// Processes that can't be opened are skipped.
						IntPtr hProcess = Kernel32.OpenProcess((ProcessAccess)(0x0400 | 0x0010), false, lpdwPIDs[n]);
						if ( hProcess != IntPtr.Zero )
						{                            
							if ( EnumProcessModules( hProcess, hModules, arraySize, bytesCopied ) )
							{
								int numModules = bytesCopied[0] / SIZE_OF_INT;
								StringBuilder moduleName = new StringBuilder(260);
								// The first module stands for the executable; only an exact
								// full-path match counts, so a bare file name never matches.
								if ( numModules > 0 && GetModuleFileNameEx(hProcess, hModules[0], moduleName, 260) != 0 )
								{
									string module = moduleName.ToString().ToLower();
									
									if ( string.CompareOrdinal ( checkToken, module ) == 0 )
									{
										Kernel32.CloseHandle(hProcess);
										return lpdwPIDs[n];
									}
								}
							}
							// Each opened process that doesn't match has its handle closed here.
							Kernel32.CloseHandle(hProcess);
						}
					}
				}
			}
			else
			{
				throw new InvalidOperationException ( "Invalid operating system");
			}
			return -1; 
		}
	}
}
