/*
 * Central process-wide context: one initialized instance redirects the console into a
 * mask-filtered logging pipeline, owns the thread pool, shared clocks and registered
 * auto-singletons, and tears them down in a fixed order at exit. Static helpers send log, trace
 * and report calls to that instance once initializeClass has run, and to the console or a default
 * problem reporter before then and after terminate. Lazily cached static properties find install,
 * per-user, machine-wide and per-version folders from the registry, environment and special
 * folders, and create most of them on first use. initializeClass must come before Singleton and
 * the thread helpers, and terminate restores the console and can launch a command afterward.
 * Formatting and diagnostic helpers pad strings, describe types, bits and file attributes, dump
 * memory and stack state, and track objects through weak references.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

using Microsoft.Win32;

using jgl = com.objectspace.jgl;

using com.renvonix.executive;
using com.renvonix.executive.locale;
using com.renvonix.os;
using com.renvonix.utils.windows;

namespace com.renvonix.utils {

    /// <summary>
    /// A collection of common Renvonix classes and methods
    /// that are used throughout the Renvonix application.
    /// </summary>
    public sealed class ApplicationContext {
        /// <summary>
        /// Fallback for HtmlDirectoryPath when the machine product key has no HtmlDirectory value;
        /// checkDirectory creates it on demand.
        /// </summary>
        private static readonly String  DEFAULT_HTML_DIRECTORY_PATH    = "c:\\Renvonix\\html";

        /// <summary>
        /// Levels accepted by the LogLevel setter. Each named level above ADVISORY ORs one more
        /// mask into logMask on top of BASIC_MASK. LOG_LEVEL_NONE and any unlisted value fall to
        /// the default branch and keep only the basic and extended bits.
        /// </summary>
        public const    int     LOG_LEVEL_NONE      = 0;
        public const    int     LOG_LEVEL_ADVISORY  = 1;
        public const    int     LOG_LEVEL_TRACE     = 2;
        public const    int     LOG_LEVEL_DEBUG     = 3;
        public const    int     LOG_LEVEL_VERBOSE   = 4;

        public const    String  RENVONIX_SERVER_REGKEY = "Server";
        /// <summary>
        /// Opened by getRenvonixHelpRegistryKeyFromLocalMachine, which never creates this key.
        /// </summary>
        private static readonly String  RENVONIX_HELP_REGISTRY_KEY_PATH  = "Software\\Renvonix, Inc.\\Renvonix Design Help";
        private static readonly String  DEFAULT_RENVONIX_REG_KEY_PATH  = "Software\\Renvonix, Inc.\\Renvonix Design";

        /// <summary>
        /// Mutable base for both the current-user and the local-machine product keys.
        /// appendRenvonixRegistryPath replaces it, so only lookups made after that call see the new
        /// path, and paths already cached from the old key keep their values.
        /// </summary>
        private static               String  RENVONIX_REGISTRY_KEY_PATH  = DEFAULT_RENVONIX_REG_KEY_PATH;

        private const    int     MAX_IDLE_THREADS   = 40;
        private const    int     MAX_PATH           = 260;

		// SHGetFolderPath
		private const int CSIDL_APPDATA             = 0x001a;       // <user name>\Application Data
		private const int CSIDL_PERSONAL            = 0x0005;       // <user name>\My Documents
		private const int CSIDL_LOCAL_APPDATA       = 0x001c;       // <user name>\Local Settings\Application Data (non roaming)
		private const int CSIDL_COMMON_APPDATA      = 0x0023;       // All Users\Application Data

        /// <summary>
        /// Vendor-level key used by getRenvonixIncRegistryKeyFromLocalMachine; the trailing
        /// separator is part of the constant.
        /// </summary>
        private const string RENVONIX_INC_KEY_PATH    = "Software\\Renvonix, Inc.\\";

        /// <summary>
        /// Fallback install root when the HomeDirectory registry value is missing or unreadable;
        /// several other path fallbacks below also build on it through HomeDirectoryPath.
        /// </summary>
        private static readonly    String          DEFAULT_HOME_DIRECTORY_PATH         = "c:\\Renvonix";
        /// <summary>
        /// Used by DevelopmentDirectory when the RENVONIX_DEV_CURRENT environment variable is
        /// unset.
        /// </summary>
        private static readonly    String          DEFAULT_DEV_CURRENT_DIRECTORY_PATH  = "c:\\dev\\projects\\current";

        /// <summary>
        /// Folder names appended to HomeDirectoryPath or to the common application data paths. Temp
        /// is the exception: it is placed beside the local application data folder.
        /// </summary>
        private const    String  DIR_PROGRAM         = "Program";
        private const    String  DIR_TUTORIALS       = "Tutorials";
        private const    String  DIR_SYSTEM_FILES    = "System Files";
        private const    String  DIR_LANGUAGE        = "Lang";
        private const    String  DIR_TEMP            = "Temp";
        private const    String  DIR_TEMPLATE_FILES  = "Template Files";

        private const    int     MAX_QUEUED_LOG_EVENTS   = 500;
        private const    int     MAX_QUEUED_PERFORMANCE_EVENTS = 500;
        private const    int     PERFORMANCE_EVENT_INTERVAL = 3000; // 3 seconds

        private const    int     GC_INTERVAL             = 20;


        /// <summary>
        /// Set only by initializeClass and cleared by terminate. ClassInitialized, Terminating and
        /// every static log helper test it to choose between this instance and the console or the
        /// default reporter.
        /// </summary>
        private static   ApplicationContext      singleton;

        /// <summary>
        /// Lazily filled caches behind the static path properties. Each is computed once and then
        /// returned unchanged for the rest of the process, even if the registry or environment
        /// changes later.
        /// </summary>
        private static   String  appPathDirectoryPath;
        private static   String  commonAppDataDirectoryPath;
        private static   String  commonAppDataVersionDirectoryPath;
        private static   String  homeDirectoryPath;
        private static   String  developmentDirectoryPath;
        private static   String  helpFilePath;
        private static   String  userDirectoryPath;
        private static   String  serverHelpLocation;
        private static   String  myDocumentsDirectoryPath;
        private static   String  htmlDirectoryPath;
        private static   String  resourcesDirectoryPath;
        private static   String  tempDirectoryPath;
        private static   String  tutorialDirectoryPath;
        private static   String  systemFilesDirectoryPath;
        private static   String  templateFilesDirectoryPath;

        /// <summary>
        /// Win32 call used by enableSystemSleeping to tell the OS whether the system and the
        /// display must stay awake.
        /// </summary>
        [DllImport("kernel32", SetLastError=true, CharSet=CharSet.Auto)]
        static extern uint SetThreadExecutionState(uint esFlags); // don't sleep 
        /// <summary>
        /// enableSystemSleeping passes only ES_CONTINUOUS, ES_DISPLAY_REQUIRED and
        /// ES_SYSTEM_REQUIRED. ES_CONTINUOUS makes the requirement last until the next call
        /// replaces it.
        /// </summary>
        private const uint ES_SYSTEM_REQUIRED   = 0x00000001;
        private const uint ES_DISPLAY_REQUIRED  = 0x00000002;
        private const uint ES_USER_PRESENT      = 0x00000004;

        private const uint ES_CONTINUOUS        = 0x80000000;

        private const uint ES_AWAYMODE_REQUIRED = 0x00000040; // media center

        /// <summary>
        /// Tri-state value that AdvancedRenderState stores without checking it; it starts as
        /// unknown and accepts any int.
        /// </summary>
        public const int ADVANCED_RENDER_STATE_UNKNOWN = 0;
        public const int ADVANCE_RENDER_STATE_ENABLED = 1;
        public const int ADVANCE_RENDER_STATE_DISABLED = -1;
        private static int advanceRenderState = ADVANCED_RENDER_STATE_UNKNOWN;
        public static int AdvancedRenderState
        {
            get { return advanceRenderState; }
            set { advanceRenderState = value; }
        }

        /// <summary>
        /// Objects are tracked through WeakReference, so tracking never keeps them alive.
        /// cleanTraceables and dumpTraceableObjects both lock the traceables deque.
        /// </summary>
        private static   jgl.OrderedSet          sortedTraceables;
        private static   jgl.Deque               traceables           = new jgl.Deque ();

        /// <summary>
        /// Kilobyte figures from the previous dumpMemoryState call. -1 means no dump has happened
        /// yet, so the first dump prints totals without deltas.
        /// </summary>
        private static          long            lastTotalMemoryState = -1;
        private static          long            lastJVMMemoryState   = -1;

        /// <summary>
        /// Console writers captured before redirection. destruct reinstalls them. log echoes to
        /// oldOutStream directly, because writing to Console.Out would send the message back
        /// through RedirectedStream into log.
        /// </summary>
        private System.IO.TextWriter       oldOutStream;
        private System.IO.TextWriter       oldErrStream;
        private ProblemReporter             problemReporter;
        /// <summary>
        /// Name-to-value store behind setInstanceProperty and getInstanceProperty, held by the
        /// single instance.
        /// </summary>
        private jgl.HashMap                 instanceProperties = new jgl.HashMap ();
        private Auditor                     auditor = new Auditor ();
        private bool                        echoLogToSystemOut;
        /// <summary>
        /// Callers that currently forbid sleep. enableSystemSleeping changes the OS state only when
        /// this set goes from empty to non-empty or back.
        /// </summary>
        private jgl.HashSet                 enableSleepingCallerSet = new jgl.HashSet ();
        private EventNotifier               idleNotifier = new EventNotifier ();
        private LogMonitor                  logMonitor;
        private Clock                       clock15;
        private Clock                       clock5;
        private Clock                       clockPoint2;
        /// <summary>
        /// logLevel is the last value given to LogLevel. logMask is the bit set that the private
        /// log tests each message type against; it combines BASIC_MASK, a level mask and the
        /// extended bits.
        /// </summary>
        private int                         logLevel;
        private int                         logMask;
        private PerformanceMonitor          performanceMonitor =
                                                new PerformanceMonitor ();
        private RedirectedStream            outStream;
        private RedirectedStream            errStream;
        private ThreadPool                  threadPool;
        /// <summary>
        /// destruct pops these from the front and self-destructs them, so they go in the order they
        /// were registered.
        /// </summary>
        private jgl.SList                   autoSingletons = new jgl.SList ();
        /// <summary>
        /// Command line launched as a new process at the end of destruct when set; null means
        /// nothing runs.
        /// </summary>
        private string                      runOnExit;
        /// <summary>
        /// destruct sets this first, so Terminating already reports true while shutdown is still in
        /// progress.
        /// </summary>
        private bool                        isTerminating;
        /// <summary>
        /// Reporter used by the static log, logException and report helpers until initializeClass
        /// runs, and by the parameterless constructor.
        /// </summary>
        private static ProblemReporter      defaultProblemReporter = new ProblemReporter ();

        /// <summary>
        /// Chains to the main constructor with the default reporter and with echoing to the
        /// original console turned on.
        /// </summary>
        private ApplicationContext ()
            : this (defaultProblemReporter, true)
        {
        }
        /// <summary>
        /// Logging is set up before anything else and starts with BASIC_MASK only, so until
        /// LogLevel is set only basic types pass. The original console writers must be saved before
        /// SetOut and SetError, because afterwards Console.Out and Console.Error return the
        /// redirecting writers.
        /// </summary>
        private ApplicationContext (ProblemReporter problemReporter,
            bool echoLogToSystemOut)
        {
            this.problemReporter = problemReporter;
            logMonitor = new LogMonitor ();
            logMask = LogEvent.BASIC_MASK;
            this .oldOutStream    = Console.Out;
            this .oldErrStream    = Console.Error;
            // Standard output lines are logged as DEBUG_INFO_TYPE and standard error lines as
            // ERROR_INFO_TYPE. Each line is still subject to the mask test in log.
            outStream    = new RedirectedStream (this,
                LogEvent.DEBUG_INFO_TYPE);
            errStream    = new RedirectedStream (this,
                LogEvent.ERROR_INFO_TYPE);
            Console.SetOut (outStream);
            Console.SetError (errStream);
            this .echoLogToSystemOut = echoLogToSystemOut;

			// This goes through the console that was just redirected, so the process command line
			// becomes a logged DEBUG_INFO_TYPE line if that type passes the initial mask.
			Console.WriteLine(System.Runtime.InteropServices.Marshal.PtrToStringAuto(com.renvonix.utils.windows.Kernel32.GetCommandLine()));
        }

		/// <summary>
		/// Returns the path to the Common Application Data for Renvonix, creating
		/// the directory if necessary.
		/// </summary>
		public static string CommonAppDataDirectoryPath {
			// Created on first use: the machine-wide application data folder plus "Renvonix
			// Design". If the folder lookup fails or gives null, HomeDirectoryPath is used as the
			// base. This getter takes no lock.
			get {
				if (commonAppDataDirectoryPath == null) {
					try {
                        commonAppDataDirectoryPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData);
					} catch (System.Exception e) {
						ApplicationContext.logException (e);
					}
					if (commonAppDataDirectoryPath == null)
						commonAppDataDirectoryPath = HomeDirectoryPath;									// via default value

					// FullName normalizes the combined path. checkDirectory then strips any
					// trailing backslash and creates the folder.
					commonAppDataDirectoryPath = new FileInfo(commonAppDataDirectoryPath + "\\Renvonix Design").FullName;
					commonAppDataDirectoryPath = checkDirectory (commonAppDataDirectoryPath);
				}
				return commonAppDataDirectoryPath;
			}
		}
		/// <summary>
		/// Returns the path to the Common Application Data versioned by product for Renvonix, creating
		/// the directory if necessary.
		/// </summary>
		public static string CommonAppDataVersionDirectoryPath {
			get {
				// Cached after first use and read without a lock. In development builds it is the
				// same folder as CommonAppDataDirectoryPath. Otherwise a version subfolder is
				// added with the commas of VersionQuad turned into dots, so "1,2,3,4" gives
				// ...\Renvonix Design\1.2.3.4.
				if (commonAppDataVersionDirectoryPath == null) {
					commonAppDataVersionDirectoryPath = CommonAppDataDirectoryPath;
					if ( !com.renvonix.executive.Executive.Development) {
						ProductVersion productVersion = new ProductVersion ();
						commonAppDataVersionDirectoryPath = new FileInfo (commonAppDataVersionDirectoryPath + "\\" + productVersion.VersionQuad.Replace (',', '.')).FullName;
						commonAppDataVersionDirectoryPath = checkDirectory (commonAppDataVersionDirectoryPath);
					}
				}
				return commonAppDataVersionDirectoryPath;
			}
		}
		/// <summary>
		/// Provides the file to the instaled help file location
		/// </summary>
		public static String InstalledHelpFile {
			// Caches both outcomes: a found file path, or the marker "not found", so later calls
			// return null without touching the registry or disk. A hit needs three things: the
			// RenvonixHelpDirectory value on the machine product key, that directory on disk, and
			// RenvonixDesign.chm inside it.
			get {
				lock (typeof (ApplicationContext)) {
					if (helpFilePath == "not found") {
						return null;
					}
					if (helpFilePath != null) {
						return helpFilePath;
					}
					try {
						String path = null;
						// The key getter creates the key when it is missing and throws if it
						// cannot, so a failure there ends in the catch below.
						RegistryKey localMachine = getRenvonixRegistryKeyFromLocalMachine(true);
						if (localMachine != null) {
							path = (String) localMachine.GetValue ("RenvonixHelpDirectory");
						}
						if (path != null &&
							System.IO.Directory.Exists (path) &&
							System.IO.File.Exists (path + "\\RenvonixDesign.chm"))
						{
							helpFilePath = path + "\\RenvonixDesign.chm";
							return helpFilePath;
						}
						helpFilePath = "not found";
						return null;
					} catch (Exception e) {
						// An exception is logged but not cached, so the next call tries the whole
						// lookup again.
						ApplicationContext.logException (e);
					}
					return null;
				}
			}
		}

		/// <summary>
		/// Provides the path to the home (root of software installation) directory.
		/// </summary>
		public static String HomeDirectoryPath {
			// Reads HomeDirectory from the versioned or development machine key, falls back to the
			// default root, and creates the folder. A registry failure is only advised, so the
			// default is used after that message. Other getters call this while holding the same
			// type lock; that works because Monitor locks are reentrant.
			get {
				lock (typeof (ApplicationContext)) {
					if (homeDirectoryPath == null) {
						try {
							homeDirectoryPath = (String)getRenvonixRegistryKeyFromLocalMachine(true).GetValue("HomeDirectory");
						} catch (Exception e) {
							advise(e.Message);
						}
						if (homeDirectoryPath == null) {
							homeDirectoryPath = DEFAULT_HOME_DIRECTORY_PATH;
						}
						// checkDirectory also removes one trailing backslash, so a registry value
						// of C:\Renvonix\ is cached as C:\Renvonix.
						homeDirectoryPath = checkDirectory (homeDirectoryPath);
					}
					return homeDirectoryPath;
				}
			}
		}

		public static String HtmlDirectoryPath {
			// Same pattern as HomeDirectoryPath, using the HtmlDirectory value and its own
			// default; the folder is created if absent.
			get {
				lock (typeof (ApplicationContext)) {
					if (htmlDirectoryPath == null) {

						try {
							htmlDirectoryPath = (String) getRenvonixRegistryKeyFromLocalMachine (true).GetValue ("HtmlDirectory");
						}
						catch (System.Exception e) {
							ApplicationContext.advise (e.Message);
						}
						if (htmlDirectoryPath == null)
							htmlDirectoryPath = DEFAULT_HTML_DIRECTORY_PATH;
						htmlDirectoryPath = checkDirectory (htmlDirectoryPath);
					}
					return htmlDirectoryPath;
				}

			}
		}

		public static string LanguageDirectory {
			// Not cached and not created. It is rebuilt on each call as
			// HomeDirectoryPath\Program\Lang, while ResourcesDirectoryPath points at a Lang folder
			// under the versioned common data path.
			get {
				lock (typeof (ApplicationContext)) {
					return HomeDirectoryPath  + System.IO.Path.DirectorySeparatorChar  +
							DIR_PROGRAM		  + System.IO.Path.DirectorySeparatorChar  +
							DIR_LANGUAGE;
				}
			}
		}

		/// <summary>
		/// Returns the path to the local user profile data directory, creating
		/// the directory if necessary.
		/// </summary>
		public static string LocalProfileDataPath {
			// Recomputed on every call, without a lock. If the special-folder lookup throws, a
			// per-user folder under HomeDirectoryPath\Users, named after the local user, is used
			// instead. Directory.CreateDirectory does nothing when the folder already exists.
			get {
				String localAppDataPath = null;
				try {
					localAppDataPath = System.Environment.GetFolderPath (System.Environment.SpecialFolder.LocalApplicationData);
				}
				catch (Exception) {
					User user = OSAdapter.Singleton.LocalUser;
					localAppDataPath = HomeDirectoryPath          +
										System.IO.Path.DirectorySeparatorChar  +
										"Users"                   +
										System.IO.Path.DirectorySeparatorChar  +
										user.UserName;
				}
				Directory.CreateDirectory (localAppDataPath);
				return localAppDataPath;
			}
		}

		/// <summary>
		/// Returns the path to the local user settings data directory, creating
		/// the directory if necessary.
		/// </summary>
		public static string LocalProfileProductDataPath {
			// Not cached: each call appends "Renvonix Design" to LocalProfileDataPath and lets
			// checkDirectory create it.
			get {
				string localProfileDataPath		= LocalProfileDataPath;

				return checkDirectory (localProfileDataPath  +
										System.IO.Path.DirectorySeparatorChar  +
										"Renvonix Design");
			}
		}

		/// <summary>
		/// Returns the path to the My Documents directory.
		/// </summary>
		public static string MyDocumentsDirectoryPath {
			// Cached once. Unlike most paths here, this folder is not created. One trailing
			// backslash is trimmed so callers can append a separator.
			get {
				lock (typeof (ApplicationContext)) {
					if (myDocumentsDirectoryPath == null) {
						try {
							myDocumentsDirectoryPath = System.Environment.GetFolderPath (System.Environment.SpecialFolder.Personal);
						}
						catch (Exception) {
							myDocumentsDirectoryPath = HomeDirectoryPath;									// via default value
						}
						if (myDocumentsDirectoryPath.EndsWith ("\\")) {
							myDocumentsDirectoryPath = myDocumentsDirectoryPath.Substring (0,
								myDocumentsDirectoryPath.Length - 1);
						}
					}
					return myDocumentsDirectoryPath;
				}
			}
		}

		public static String ProductDirectory {
			// HomeDirectoryPath plus Program, built on each call; the folder is not created here.
			get {
				lock (typeof (ApplicationContext)) {
					return HomeDirectoryPath  + System.IO.Path.DirectorySeparatorChar  +
							DIR_PROGRAM;
				}
			}
		}

		/// <summary>
		/// Taken from the RENVONIX_DEV_CURRENT environment variable or the default, with a trailing
		/// backslash trimmed. The result is cached and the folder is never created.
		/// </summary>
		public static String DevelopmentDirectory {
			get {
				lock (typeof (ApplicationContext)) {
					if (developmentDirectoryPath == null) {
						try {
							developmentDirectoryPath = System.Environment.GetEnvironmentVariable ("RENVONIX_DEV_CURRENT");
						}
						catch (System.Exception e) {
							ApplicationContext.advise (e.Message);
						}
						if (developmentDirectoryPath == null)
							developmentDirectoryPath = DEFAULT_DEV_CURRENT_DIRECTORY_PATH;

						if (developmentDirectoryPath.EndsWith ("\\"))
							developmentDirectoryPath = developmentDirectoryPath.Substring (0, developmentDirectoryPath.Length - 1);
					}
					return developmentDirectoryPath;
				}
			}
		}

		public static String LocalizedHelpFile {
			get {
				lock (typeof (ApplicationContext)) {
					// Shares the cached resourcesDirectoryPath with ResourcesDirectoryPath.
					// Returns a file only when a preferred locale exists and
					// RenvonixDesign_<locale>.chm is present, e.g. locale "de" gives
					// RenvonixDesign_de.chm; otherwise null.
					if (resourcesDirectoryPath == null) {
						resourcesDirectoryPath = new DirectoryInfo(CommonAppDataVersionDirectoryPath + "\\" + DIR_LANGUAGE).FullName;
						resourcesDirectoryPath = checkDirectory (resourcesDirectoryPath);
					}
					String locale = Localizer.getPreferredLocale ();
					if (locale != null) {
						String localeHelpFile = resourcesDirectoryPath + "\\RenvonixDesign_" + locale + ".chm";
						if (System.IO.File.Exists (localeHelpFile)) {
							return localeHelpFile;
						}
					}
				}
				return null;
			}
		}
		/// <summary>
		/// Provides a directory appropriate for storing language and other resources
		/// </summary>
		public static String ResourcesDirectoryPath {
			// Versioned Lang folder under CommonAppDataVersionDirectoryPath. The cache field is
			// shared with LocalizedHelpFile, so whichever runs first fills it for both.
			get {
				lock (typeof (ApplicationContext)) {
					if (resourcesDirectoryPath == null) {
						resourcesDirectoryPath = new DirectoryInfo(CommonAppDataVersionDirectoryPath + "\\" + DIR_LANGUAGE).FullName;
						resourcesDirectoryPath = checkDirectory (resourcesDirectoryPath);
					}
					return resourcesDirectoryPath;
				}
			}
		}
		/// <summary>
		/// Returns the path to the roaming user profile data directory, creating
		/// the directory if necessary.
		/// </summary>
		public static string RoamingProfileDataPath {
			// Cached once. If the special-folder lookup throws it falls back to HomeDirectoryPath,
			// then makes sure the folder exists.
			get {
				lock (typeof (ApplicationContext)) {
					if (appPathDirectoryPath == null) {
						try {
							appPathDirectoryPath = System.Environment.GetFolderPath (System.Environment.SpecialFolder.ApplicationData);
						}
						catch (Exception) {
							appPathDirectoryPath = HomeDirectoryPath;									// via default value
						}
						appPathDirectoryPath = checkDirectory (appPathDirectoryPath);
					}
					return appPathDirectoryPath;
				}
			}
		}

		/// <summary>
		/// Returns the path to the roaming user settings data directory, creating
		/// the directory if necessary.
		/// </summary>
		public static string RoamingProfileProductDataPath {
			get {
				lock (typeof (ApplicationContext)) {
					String path;
					if (com.renvonix.executive.Executive.Development) {
						path = RoamingProfileDataPath + System.IO.Path.DirectorySeparatorChar + "Renvonix Design";
					} else {
						path = RoamingProfileDataPath +
								System.IO.Path.DirectorySeparatorChar +
								"Renvonix Design" +
								System.IO.Path.DirectorySeparatorChar +
								new ProductVersion ().VersionQuad.Replace (',', '.');
					}
					path = checkDirectory (path);
					return path;
				}
			}
		}

        /// <summary>
        /// Not cached here; each access asks Configurator for the HelpURL property.
        /// </summary>
        public static string ServerHelpUrl {
            get {
                return Configurator.Singleton.getProperty("HelpURL");
            }
        }

        /// <summary>
        /// The initialization assertion runs first, so a call before initializeClass or after
        /// terminate trips it. The static thread helpers below reach the pool through this property
        /// and share that precondition.
        /// </summary>
        public static ApplicationContext Singleton {
            get {
                lock (typeof (ApplicationContext)) {
                    ErrorHandling.assert (singleton != null, "ApplicationContext has not been initialized");
                    return singleton;
                }
            }
        }

		/// <summary>
		/// Provides a directory appropriate for storing common system files.
		/// </summary>
		public static String SystemFilesDirectoryPath {
			// Unlike the Template and Tutorial folders, System Files sits under the unversioned
			// CommonAppDataDirectoryPath, so every version shares it.
			get {
				lock (typeof (ApplicationContext)) {
					if (systemFilesDirectoryPath == null) {
						systemFilesDirectoryPath = new DirectoryInfo(CommonAppDataDirectoryPath + "\\" + DIR_SYSTEM_FILES).FullName;
						systemFilesDirectoryPath = checkDirectory (systemFilesDirectoryPath);
					}
					return systemFilesDirectoryPath;
				}
			}
		}
		/// <summary>
		/// Provides a directory appropriate for storing template files.
		/// </summary>
		public static String TemplateFilesDirectoryPath {
			// Per-version folder under CommonAppDataVersionDirectoryPath, cached and created on
			// first use.
			get {
				lock (typeof (ApplicationContext)) {
					if (templateFilesDirectoryPath == null) {
						templateFilesDirectoryPath = new DirectoryInfo(CommonAppDataVersionDirectoryPath + "\\" + DIR_TEMPLATE_FILES).FullName;
						templateFilesDirectoryPath = checkDirectory (templateFilesDirectoryPath);
					}
					return templateFilesDirectoryPath;
				}
			}
		}

		/// <summary>
		/// Built from the parent of the local application data folder, so Temp is a sibling of that
		/// folder: ...\AppData\Local gives ...\AppData\Temp. The folder is created, but the cached
		/// string is the one passed to checkDirectory, not its return value.
		/// </summary>
		public static String TempDirectoryPath {
			get {
				lock (typeof (ApplicationContext)) {
					if (tempDirectoryPath == null) {
						tempDirectoryPath = new FileInfo(LocalProfileDataPath).DirectoryName + System.IO.Path.DirectorySeparatorChar + DIR_TEMP;
						checkDirectory (tempDirectoryPath);
					}
					return tempDirectoryPath;
				}
			}
		}

		/// <summary>
		/// Provides a directory appropriate for storing tutorial files.
		/// </summary>
		public static String TutorialDirectoryPath {
			get {
				lock (typeof (ApplicationContext)) {
					if (tutorialDirectoryPath == null) {
						tutorialDirectoryPath = new DirectoryInfo(CommonAppDataVersionDirectoryPath + "\\" + DIR_TUTORIALS).FullName;
						tutorialDirectoryPath = checkDirectory (tutorialDirectoryPath);
					}
					return tutorialDirectoryPath;
				}
			}
		}
		/// <summary>
		/// Indicates if this class has been initialized;
		/// </summary>
		public static bool ClassInitialized {
			get {
				lock (typeof (ApplicationContext)) {
					return singleton != null;
				}
			}
		}

		/// <summary>
		/// Indicates if help is available
		/// </summary>
		public static bool HelpAvailable {
			 get {
				return true;
			}
		}

		/// <summary>
		/// Indicates if this class is terminating
		/// </summary>
		public static bool Terminating {
           // True before initialization, during destruct, and after terminate has cleared the
           // singleton.
           get {
                lock (typeof (ApplicationContext)) {
                    return singleton == null || singleton.isTerminating;
                }
            }
        }

        public static string ServerHelpLocation {
            set {
                serverHelpLocation = value;
            }
        }

        public Auditor Auditor {
            get {
                return auditor;
            }
        }

        /// <summary>
        /// Each clock is created lazily under the instance lock and then shared by all callers. The
        /// number is the value handed to the Clock constructor. destruct terminates only the clocks
        /// that were actually created.
        /// </summary>
        public Clock Clock15 {
            get {
               lock (this) {
                    if (clock15 == null)
                        clock15 = new Clock (15000);
                    return clock15;
                }
            }
        }
        public Clock Clock5 {
            get {
                lock (this) {
                    if (clock5 == null)
                        clock5 = new Clock (5000);
                    return clock5;
                }
            }
        }
        public Clock ClockPoint2 {
            get {
                lock (this) {
                    if (clockPoint2 == null)
                        clockPoint2 = new Clock (200);
                    return clockPoint2;
                }
            }
        }
        /// <summary>
        /// Only the bits inside EXTENDED_MASK are reported or changed here; the level bits in
        /// logMask are left untouched.
        /// </summary>
        public int ExtendedLogging {
            get {
                return logMask & LogEvent.EXTENDED_MASK;
            }
            set {
                // The old extended bits are kept so that a message is logged only when the setting
                // changes.
                int oldMask = logMask & LogEvent.EXTENDED_MASK;
                logMask &= ~LogEvent.EXTENDED_MASK;
                logMask |= value & LogEvent.EXTENDED_MASK;
                if (value != oldMask) {
                    // Zero turns every extension off. The notice is logged with LOG_LEVEL_TRACE as
                    // its type, so it appears only if those bits are in logMask.
                    if (value == 0) {
                        log (LOG_LEVEL_TRACE, "Extended logging is disabled.");
                    } else {
                        jgl.Array extensions = new jgl.Array ();
                        if ((value & LogEvent.PROFILING_TYPE) != 0)
                            extensions.add ("PROFILING");
                        if ((value & LogEvent.REPLICATION_TYPE) != 0)
                            extensions.add ("REPLICATION");
                        if ((value & LogEvent.REPOSITORY_TYPE) != 0)
                            extensions.add ("REPOSITORY");
                        System.Text.StringBuilder s = new System.Text.StringBuilder
                            ("Extended logging is enabled for ");
                        // Joins the names as an English list. With three names: i=0 has j=3 and
                        // appends ", ", i=1 has j=2 and appends " and ", i=2 has j=1 and appends
                        // nothing, giving "PROFILING, REPLICATION and REPOSITORY". Two names give
                        // "A and B".
                        for (int i = 0; i < extensions.size (); ++i) {
                            String extension = (String) extensions.at (i);
                            s.Append (extension);
                            int j = extensions.size () - i;
                            if (j == 1) {
                                // write nothing
                            } else if (j == 2) {
                                s.Append (" and ");
                            } else {
                                s.Append (", ");
                            }
                        }
                        log (LOG_LEVEL_TRACE, s.ToString ());
                    }
                }
            }
        }

        public EventNotifier IdleNotifier {
            get {
                return idleNotifier;
            }
        }
        public int LogLevel {
            get {
                return logLevel;
            }
            // Rebuilds logMask from scratch instead of adding to it, so lowering the level drops
            // earlier level bits while the extended bits are carried over. Any value outside the
            // four named levels, including LOG_LEVEL_NONE, leaves only BASIC_MASK plus the
            // extended bits.
            set {
                this .logLevel = value;
                int extendedMask = logMask & LogEvent.EXTENDED_MASK;
                this .logMask = LogEvent.BASIC_MASK | extendedMask;
                switch (value) {
                    case LOG_LEVEL_ADVISORY :
                        // These notices OR int.MinValue into the type. log clears that top bit
                        // before the mask test, so a notice passes when its low bits are in the
                        // new mask, while logMonitor still receives the type with the top bit set.
                        log (int.MinValue | 2,
                             "Log level set to ADVISORY.");
                        break;
                    case LOG_LEVEL_TRACE :
                        this .logMask = this .logMask | LogEvent.TRACE_MASK;
                        log (int.MinValue | 4,
                             "Log level set to TRACE.");
                        break;
                    case LOG_LEVEL_DEBUG :
                        this .logMask = this .logMask | LogEvent.DEBUG_MASK;
                        log (int.MinValue | 1,
                             "Log level set to DEBUG.");
                        break;
                    case LOG_LEVEL_VERBOSE :
                        this .logMask = this .logMask | LogEvent.VERBOSE_MASK;
                        log (int.MinValue | 32, "Log level set to VERBOSE.");
                        break;
                    default :
                        log (int.MinValue | 2, "Log level set to " + value + ".");
                        break;
                }
            }
        }
        public PerformanceMonitor PerformanceMonitor {
            get {
                return performanceMonitor;
            }
        }
        public ProblemReporter ProblemReporter {
            get {
                return problemReporter;
            }
        }
        public ThreadPool ThreadPool {
            get {
                return threadPool;
            }
        }

        public string RunOnExit {
            set {
                this .runOnExit = value;
            }
        }
        /// <summary>
        /// The WeakReference lets the object be collected normally. Each add also prunes entries
        /// whose targets are gone, so the deque does not fill up with dead references.
        /// </summary>
        public static void addTraceableObject (Object obj)
        {
            traceables.add (new WeakReference (obj));
            cleanTraceables ();
        }
        /// <summary>
        /// Before initialization the message goes straight to the console, which no instance has
        /// redirected. Afterwards it is logged with ADVISORY_MASK as its type.
        /// </summary>
        public static void advise (string message) {
            if ( ! ClassInitialized) {
                Console.WriteLine (message);
            } else {
                singleton.log (LogEvent.ADVISORY_MASK, message);
            }
        }
        /// <summary>
        /// Reads Breakpoints from the machine product key, defaulting to false. A string is tried
        /// as an integer first ("0" is false, "2" is true), then as a trimmed boolean (" True " is
        /// true). Other types go through Convert.ToBoolean, so a DWORD of 1 is true. Any failure,
        /// such as an unparsable string or a key that cannot be opened or created, yields false.
        /// </summary>
        public static bool allowBreakpoints () {
            try {
                object value = getRenvonixRegistryKeyFromLocalMachine (true).GetValue("Breakpoints", false);
                if (value is string) {
                    int number;
                    if (int.TryParse ((string) value, out number))
                        return number != 0;
                    return bool.Parse (((string) value).Trim ());
                }
                return Convert.ToBoolean (value);
            } catch (Exception) {

            }
            return false;
        }
        /// <summary>
        /// Not cumulative: each call builds from the default path, so "A" followed by "B" leaves
        /// ...\Renvonix Design\B. Paths already cached from registry values keep their old values.
        /// </summary>
        public static void appendRenvonixRegistryPath (string path) {
            RENVONIX_REGISTRY_KEY_PATH = DEFAULT_RENVONIX_REG_KEY_PATH + "\\" + path;
        }
        /// <summary>
        /// Every overload goes through Singleton, so initializeClass must have run. Each one hands
        /// the runnable to the single application thread pool.
        /// </summary>
        public static void assignThreadTo (IThreadRunnable runnable)
        {
            Singleton.ThreadPool.assignThreadTo (runnable);
        }
        public static void assignThreadTo (IThreadRunnable runnable,
            string name)
        {
            Singleton.ThreadPool.assignThreadTo (runnable, name);
        }
        /// <summary>
        /// Assigns a thread to run specified Runnable instance given and names it name.
        /// </summary>
        /// <param name="runnable"></param> The Runnable instance to run.
        /// <param name="name"></param> The Name to assign the Runnable instance.
        /// <param name="priority"></param> The Priority of the Runnable instance.
        public static void assignThreadTo (IThreadRunnable runnable,
            string name, int priority) {
            Singleton.ThreadPool.assignThreadTo (runnable, name, priority);
        }
        public static void assignThreadTo (IThreadRunnable runnable,
            string name, bool isOneShot)
        {
            Singleton.ThreadPool.assignThreadTo (runnable, name, isOneShot);
        }
        /// <summary>
        /// After initialization the message is logged with type 1 and passes only if that bit is in
        /// logMask; before initialization the console prints it.
        /// </summary>
        public static void debug (String message)
        {
            if ( ! ClassInitialized) {
                Console.WriteLine (message);
            } else {
                singleton.log (1, message);
            }
        }
        /// <summary>
        /// Prints a header line for the map, then its size and one key/value line per entry, each
        /// three spaces deeper than the header and shown as short class name and hash code. A null
        /// map prints nothing, and a null prefix counts as empty.
        /// </summary>
        public static void debugDumpHashMap (jgl.HashMap targetMap, string prefix) {

            if (targetMap != null) {
                if (prefix == null) {
                    prefix = "";
                }

                Console.WriteLine(prefix + getShortClassNameAndHash(targetMap));
                prefix += "   ";

                Console.WriteLine(prefix + "size () = " + targetMap.size().ToString());
                jgl.ForwardIterator entrySet = targetMap.start();
                while (entrySet.hasMoreElements()) {
                    jgl.Pair entry = (jgl.Pair) entrySet.get();
                    Console.WriteLine(prefix + "key = " + getShortClassNameAndHash(entry.first) + " | value = " + getShortClassNameAndHash(entry.second));
                    entrySet.advance();
                }
            }
        }

		public static void dumpMemoryState () {
			dumpMemoryState ("");
		}
		/// <summary>
		/// Before initialization it prints only the managed heap size and the working set, in bytes
		/// with digit grouping. After initialization it reads GlobalMemoryStatus and prints
		/// kilobyte figures. From the second dump on it adds the change since the previous dump,
		/// which the static last fields hold.
		/// </summary>
		public static void dumpMemoryState (string tag) {
			if ( ! ClassInitialized) {
				Console.WriteLine ("Total Memory   : " + GC.GetTotalMemory (false).ToString ("#,##0"));
				Console.WriteLine ("System Memory  : " + Environment.WorkingSet.ToString ("#,##0"));
			} else {
				MEMORYSTATUS status;
				status      = new MEMORYSTATUS ();
				int       K = 1024;
				Kernel32.GlobalMemoryStatus (out status);
				long   jvmTotalMemoryUsedKB = GC.GetTotalMemory(false);
				long   jvmFreeMemoryKB      = 0;
				// Physical memory in use is total minus available, divided by K. For example,
				// 8,388,608,000 total and 4,194,304,000 available give 4,096,000.
				long   totalMemoryUsed      = (status.dwTotalPhys - status.dwAvailPhys  +
											   status.dwTotalVirtual  -  status.dwTotalVirtual) / K;
				// GC.GetTotalMemory reports bytes, so dividing by K gives kilobytes: 52,428,800
				// bytes becomes 51,200.
				long   totalJVMMemoryUsed   = (jvmTotalMemoryUsedKB - jvmFreeMemoryKB) / K;

				System.Globalization.NumberFormatInfo memoryUsageFormatInfo = new System.Globalization.NumberFormatInfo();
				memoryUsageFormatInfo.NumberDecimalDigits = 0;
				memoryUsageFormatInfo.NumberGroupSizes    = new int[1] { 3 };

				Console.WriteLine (tag                  +
									"\nApplicationContext.dumpMemoryState: begin *******************************");

				// A negative lastTotalMemoryState means there was no earlier dump, so no delta can
				// be shown yet.
				if (lastTotalMemoryState < 0) {
					Console.WriteLine ("   Total Memory Used:     " + totalMemoryUsed.ToString     () + " (KB)");
					Console.WriteLine ("   Total JVM Memory Used: " + totalJVMMemoryUsed.ToString  (memoryUsageFormatInfo) + " (KB)");
				} else {
					Console.WriteLine ("   Total Memory Used:     " +  totalMemoryUsed.ToString ()  +
						" (KB)\t - Since Last Dump: " +  (totalMemoryUsed - lastTotalMemoryState).ToString () + " (KB)");
					Console.WriteLine ("   Total JVM Memory Used: " +  totalJVMMemoryUsed.ToString (memoryUsageFormatInfo)  +
						" (KB)\t - Since Last Dump: " + (totalJVMMemoryUsed - lastJVMMemoryState).ToString (memoryUsageFormatInfo) + " (KB)");
				}
				Console.WriteLine ("ApplicationContext.dumpMemoryState: end *********************************");

				// Stored for the next call. The fields are static, so deltas are measured across
				// all callers, not per caller.
				lastTotalMemoryState = totalMemoryUsed;
				lastJVMMemoryState   = totalJVMMemoryUsed;
			}
		}
        /// <summary>
        /// Prunes dead entries first. Then, holding the traceables lock, it writes one debug line
        /// per still-live object as its full type name, '@' and hash code, between begin and end
        /// markers.
        /// </summary>
        public static void dumpTraceableObjects () {
            debug ("ApplicationContext.dumpTraceableObjects: begin *******************************");
            cleanTraceables ();
            bool                classCounts     = false;
            jgl.HashSet         traceableTypes  = null;
            if (classCounts)
                traceableTypes = new jgl.HashSet (true);
            lock (traceables) {
                for (global::System.Collections.IEnumerator i = traceables.elements();
                        i.MoveNext();) {
                    WeakReference wr = (WeakReference) i.Current;
                    if (wr.IsAlive) {
                        Object obj = wr.Target;
                        if (classCounts)
                            traceableTypes.add (obj.GetType ());
                        debug ("    " + obj.GetType ().FullName +
                            "@" + obj.GetHashCode ());
                    }
                }
                if (classCounts) {
                    jgl.OrderedSet      oldSortedTraceables  = null;
                    if (sortedTraceables == null)
                        sortedTraceables = new jgl.OrderedSet (new SortTraceablesPredicate ());
                    else {
                        oldSortedTraceables     = (jgl.OrderedSet) sortedTraceables.Clone ();
                        sortedTraceables.clear ();
                    }
                    jgl.ForwardIterator fi          = traceableTypes.start ();
                    Object              lastType    = fi.get ();
                    int                 currCount   = 1;
                    while (fi.hasMoreElements ()) {
                        Object target = fi.nextElement ();
                        if (lastType == target) {
                            currCount++;
                        } else {
                            sortedTraceables.add (new jgl.Pair (getSimpleClassName ((Type) lastType), currCount));
                            lastType  = target;
                            currCount = 1;
                        }
                    }
                    jgl.ForwardIterator         currPairs       = null;
                    jgl.Pair                       currPair        = null;
                    string                           currString      = null;
                    if (oldSortedTraceables != null) {
                        currPairs  = oldSortedTraceables.start ();
                        currPair = (jgl.Pair) currPairs.get ();
                        currString = (string) currPair.first;
                    }
                    Console.WriteLine (" Class Name                               Current    Delta");
                    Console.WriteLine (" --------------------------------------- ---------  ----------");
                    SupportClass.TextNumberFormat     longFormatter = SupportClass.TextNumberFormat.getTextNumberInstance ();

                    for (jgl.ForwardIterator iter = sortedTraceables.start();
                            iter.hasMoreElements(); iter.advance ()) {
                        jgl.Pair e = (jgl.Pair) iter.get();
                        string simpleName = (string) e.first;
                        int    count      = -1;
                        if (simpleName.Equals (currString)) {
                            count = (int) currPair.second;
                        } else if (currPairs != null) {
                            while (currPairs.hasMoreElements () &&
                                    string.CompareOrdinal (simpleName, currString) > 0) {
                                currPair   = (jgl.Pair) currPairs.nextElement (); currString = (string) currPair.first;
                                if (currString.Equals (simpleName)) {
                                    count  = (int) currPair.second;
                                    break;
                                }
                            }
                        }
                        if ((simpleName.Length % 2) > 0) {
                            simpleName  = simpleName + " . . . . . . . . . . . . . . . . . . . . . . . . . . . . . . . ";
                        } else {
                            simpleName  = simpleName + "  . . . . . . . . . . . . . . . . . . . . . . . . . . . . . . . ";
                        }
                        simpleName = simpleName.Substring(0, 40);
                        currCount = (int) e.second;
                        int    diff       = 0;
                        if (count > 0) {
                            diff = currCount - count;
                        } else {
                            diff = currCount;
                        }
                        string strCurr = longFormatter.FormatLong (currCount) + "              ";
                        if (diff < 0) {
                            strCurr = strCurr.Substring (0,9);
                        } else {
                            strCurr = strCurr.Substring (0,10);
                        }
                        string strDiff = longFormatter.FormatLong (diff)      + "              ";
                        strDiff = strDiff.Substring (0,10);
                        Console.WriteLine (" " + simpleName + "   "  + strCurr + " " + strDiff);
                    }
                    Console.WriteLine (" ");
                }
            }
            debug              ("ApplicationContext.dumpTraceableObjects: end *********************************");
        }

        /// <summary>
        /// Returns null when the key does not exist; unlike the other key getters it never creates
        /// the key. openReadonly is inverted into OpenSubKey's writable flag.
        /// </summary>
        public static RegistryKey getRenvonixHelpRegistryKeyFromLocalMachine(bool openReadonly) {
            return Registry.LocalMachine.OpenSubKey(RENVONIX_HELP_REGISTRY_KEY_PATH, !openReadonly);
        }
        /// <summary>
        /// Provides the Renvonix Registry Key for Local Machine settings
        /// </summary>
        /// <returns></returns>
        public static RegistryKey getRenvonixIncRegistryKeyFromLocalMachine(bool openReadonly) {
            // Opens the vendor key under HKEY_LOCAL_MACHINE and creates it when absent. A key
            // created this way comes back writable even when openReadonly is true. A null from
            // CreateSubKey becomes an exception with a localized message.
            RegistryKey localMachine = Registry.LocalMachine.OpenSubKey (RENVONIX_INC_KEY_PATH, !openReadonly);
            if (localMachine != null) {
                return localMachine;
            }
            localMachine = Registry.LocalMachine.CreateSubKey(RENVONIX_INC_KEY_PATH);
            if (localMachine == null) {
                throw new Exception(LString.getLocalizedString("CORE_COULD_NOT_GET_4"));
            }
            return localMachine;
        }
        /// <summary>
        /// Provides the Renvonix Registry Key for Local settings
        /// </summary>
        /// <returns></returns>
        public static RegistryKey getRenvonixRegistryKeyFromCurrentUser(bool openReadonly) {
            // Same open-or-create pattern under the current-user hive. It uses
            // RENVONIX_REGISTRY_KEY_PATH, including any appended part, with no version suffix.
            RegistryKey localMachine = Registry.CurrentUser.OpenSubKey(RENVONIX_REGISTRY_KEY_PATH, !openReadonly);
            if (localMachine != null) {
                return localMachine;
            }

            localMachine = Registry.CurrentUser.CreateSubKey(RENVONIX_REGISTRY_KEY_PATH);

            if (localMachine == null) {
                throw new Exception(LString.getLocalizedString("CORE_COULD_NOT_GET"));
            }
            return localMachine;
        }
        /// <summary>
        /// Provides the Renvonix Registry Key for Local Machine settings
        /// </summary>
        /// <returns></returns>
        public static RegistryKey getRenvonixRegistryKeyFromLocalMachine(bool openReadonly) {
            // Adds a suffix to the product path before opening it: \Development in development
            // builds, otherwise the version with commas turned into dots, e.g. ...\Renvonix
            // Design\1.2.3.4. Each version therefore reads its own machine settings. Missing keys
            // are created, and creating keys under HKEY_LOCAL_MACHINE can throw when the process
            // lacks the rights to write there.
            String renvonixRegistryKeyPath = RENVONIX_REGISTRY_KEY_PATH;
            if (com.renvonix.executive.Executive.Development) {
                renvonixRegistryKeyPath += "\\Development";
            } else {
                renvonixRegistryKeyPath +=
                    "\\" + new ProductVersion().VersionQuad.Replace(',', '.');
            }

            RegistryKey localMachine =  Registry.LocalMachine.OpenSubKey(renvonixRegistryKeyPath, !openReadonly);
            if (localMachine != null) {
                return localMachine;
            }

            localMachine = Registry.LocalMachine.CreateSubKey(renvonixRegistryKeyPath);
            if (localMachine == null) {
                throw new Exception(LString.getLocalizedString("CORE_COULD_NOT_GET_2"));
            }
            return localMachine;
        }
        /// <summary>
        /// Provides the Renvonix Value of name from Local settings otherwise null
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public static object getRenvonixRegistryValueFromCurrentUser(string name) {
            // Any exception, whether from opening, creating or reading, is swallowed and reported
            // as null, the same result as a missing value.
            try {
                return getRenvonixRegistryKeyFromCurrentUser(true).GetValue(name);
            } catch (Exception) {
            }
            return null;
        }
        /// <summary>
        /// Provides the Renvonix Value name from Local Machine settings otherwise null
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public static object getRenvonixRegistryValueFromLocalMachine(string name) {
            // Same null-on-failure rule, applied to the versioned or development machine key.
            try {
                return getRenvonixRegistryKeyFromLocalMachine(true).GetValue(name);
            } catch (Exception) {
            }
            return null;
        }
        /// <summary>
        /// Keeps only the part of the full type name after the last dot, so a StringBuilder shows
        /// as "StringBuilder : &lt;hash&gt;". For arrays, the length of the first dimension is
        /// added in brackets. A null object gives "null : 0".
        /// </summary>
        public static String getShortClassNameAndHash(Object obj)
        {
            if (obj == null) {
                return "null : 0";
            }
            String name = obj.GetType().FullName;
            int index = name.LastIndexOf(".");
            String shortName = name.Substring(
                index + 1, name.Length - (index + 1));
            if (obj is global::System.Array) {
                int len = ((global::System.Array)obj).GetLength (0);
                return shortName + "[" + len + "] : " + obj.GetHashCode () + ")";
            }
            return shortName + " : " + obj.GetHashCode();
        }

        /// <summary>
        /// Fixed-width variant: prefixString right-aligns the short class name to classNameLength,
        /// and padString left-aligns the hash to hashLength. A null object shows "null" and a blank
        /// hash field.
        /// </summary>
        public static String getShortClassNameAndHash(Object obj,
                                                      int classNameLength,
                                                      int hashLength) {
            String nameAndHash = "";
            nameAndHash = prefixString(getShortClassName(obj), classNameLength);
            if (obj != null) {
                nameAndHash += ":" + padString(new int?(obj.GetHashCode()),
                                               hashLength);
            } else {
                nameAndHash += ":" + padString("    ", hashLength);
            }
            return nameAndHash;
        }

        /// <summary>
        /// Provides a stack trace display showing calling class/method
        /// names and line numbers (if available)
        /// </summary>
        /// <param name="prefix"></param> Something to prefix each line with if desired
        /// <returns></returns> the current stack as a string
        public static String callStack(String prefix)
        {
            // The stack is captured with file information, so file names and line numbers appear
            // only when symbols are available; a missing file or a line of 0 is left out. Frame 0
            // is callStack itself, and each deeper frame is indented two more spaces after prefix.
            System.Text.StringBuilder retStr = new System.Text.StringBuilder();
            StackTrace st = new StackTrace(true);
            String intPrefix = "";
            for (int i = 0; i < st.FrameCount; i++) {
                StackFrame sf = st.GetFrame(i);
                String file = sf.GetFileName();
                if (file == null) {
                    file = "";
                }
                int line = sf.GetFileLineNumber();

                retStr.Append(prefix + intPrefix + "Method: " +
                    sf.GetMethod());

                if (file.Length > 0) {
                    retStr.Append("\n" + prefix + intPrefix + "File: " +
                        file);
                }

                if (line > 0) {
                    retStr.Append("\n" + prefix + intPrefix + "Line Number: (" +
                        line + ")");
                }
                retStr.Append("\n");
                intPrefix += "  ";
            }
            return retStr.ToString();
        }

        /// <summary>
        /// Same trimming as getShortClassNameAndHash, without the hash. A nested type keeps its
        /// '+'-joined outer name, because only dots are cut.
        /// </summary>
        public static String getShortClassName(Object obj) {
            if (obj == null) {
                return "null";
            }
            String name      = obj.GetType().FullName;
            int    index     = name.LastIndexOf(".");
            return name.Substring(index + 1, name.Length - (index + 1));
        }

        /// <summary>
        /// The nullable overloads format through ToString, which gives an empty string for a null
        /// value, so a null number pads to all blanks instead of the text null.
        /// </summary>
        public static String padString(double? target, int targetLength) {
            return padString(target.ToString(), targetLength);
        }

        public static String padString(int? target, int targetLength) {
            return padString(target.ToString(), targetLength);
        }

        public static String padString(bool? target, int targetLength) {
            return padString(target.ToString(), targetLength);
        }

        /// <summary>
        /// Left-aligns target in a field of targetLength. Shorter text gets trailing spaces cut
        /// from filler; longer text is cut to targetLength-3 characters plus "...". So ("abcdefgh",
        /// 6) gives "abc..." and ("ab", 4) gives "ab  ". The field cannot be wider than filler, and
        /// truncation needs targetLength of at least 3.
        /// </summary>
        public static String padString(String target, int targetLength) {
            String filler = "                                                                           ";
            if (target == null) {
                target = "null";
            }
            if (target.Length > targetLength) {
                return target.Substring(0, targetLength - 3) + "...";
            } else if (target.Length < targetLength) {
                string end = filler.Substring(0, targetLength - target.Length);
                return target + end;
            } else {
                return target;
            }
        }

        public static String padString(Object target, int targetLength) {
            return padString(target.ToString(), targetLength);
        }

        /// <summary>
        /// Same rule, but the chosen padding character is appended one at a time, so filler sets no
        /// width limit: ("7", 3, '0') gives "700".
        /// </summary>
        public static String padString(String target, int targetLength, char paddingChar) {
            if (target == null) {
                target = "null";
            }
            if (target.Length > targetLength) {
                return target.Substring(0, targetLength - 3) + "...";
            } else if (target.Length < targetLength) {
                int numToPad = targetLength - target.Length;
                for (int i = 0; i < numToPad; i++) {
                    target += paddingChar.ToString();
                }
                return target;
            } else {
                return target;
            }
        }

        /// <summary>
        /// Forces exactly numBehindDecimal fraction digits by setting both the minimum and the
        /// maximum, then right-aligns the text to totalLength. With 0 digits and width 3, 7 gives "
        /// 7" and 255 gives "255".
        /// </summary>
        public static String formatNumber(double target,
                                          int numBehindDecimal,
                                          int totalLength) {
            SupportClass.TextNumberFormat     formatter;
            formatter = SupportClass.TextNumberFormat.getTextNumberInstance();
            formatter.setMaximumFractionDigits(numBehindDecimal);
            formatter.setMinimumFractionDigits(numBehindDecimal);
            return prefixString(formatter.FormatDouble(target),
                                totalLength);

        }

        public static String prefixString(double target,
                                          int targetLength) {
            return prefixString(target.ToString(), targetLength);
        }

        public static String prefixString(int target, int targetLength) {
            return prefixString(target.ToString(), targetLength);
        }

        public static String prefixString(bool target, int targetLength) {
            return prefixString(target.ToString(), targetLength);
        }

        /// <summary>
        /// Right-aligns target by putting spaces from filler in front, so ("42", 5) gives "   42".
        /// Text longer than targetLength is cut to targetLength-3 characters plus "...". The same
        /// width limits apply as for padString.
        /// </summary>
        public static String prefixString(String target, int targetLength) {
            String filler = "                                                                           ";
            if (target == null) {
                target = "null";
            }
            if (target.Length > targetLength) {
                return target.Substring(0, targetLength - 3) + "...";
            } else if (target.Length < targetLength) {
                int numToPad = targetLength - target.Length;
                return filler.Substring(0, numToPad) + target;
            } else {
                return target;
            }
        }

        /// <summary>
        /// Same right alignment with a chosen padding character built up in front: ("42", 5, '0')
        /// gives "00042".
        /// </summary>
        public static String prefixString(String target, int targetLength, char paddingChar) {
            if (target == null) {
                target = "null";
            }
            if (target.Length > targetLength) {
                return target.Substring(0, targetLength - 3) + "...";
            } else if (target.Length < targetLength) {
                int numToPad = targetLength - target.Length;
                string tmp = "";
                for (int i = 0; i < numToPad; i++) {
                    tmp += paddingChar.ToString();
                }
                return tmp + target;
            } else {
                return target;
            }
        }

        /// <summary>
        /// Each of the four components returned by ColorScheme is right-aligned to three
        /// characters, so a component of 7 appears as "  7" and rows of colors line up.
        /// </summary>
        public static String getColorComponentString(int ARGBColorInt) {
            int[] rgba = ColorScheme.getARGBComponentsFromInt(ARGBColorInt);
            return "(" + formatNumber(rgba[0],0,3) + "," +
                        formatNumber(rgba[1],0,3) + "," +
                        formatNumber(rgba[2],0,3) + "," +
                        formatNumber(rgba[3],0,3) + ")";
        }

        /// <summary>
        /// Builds from bit 0 upward by prepending, so the highest shown bit ends up on the left.
        /// For 5 with 4 bits: "X", then "-X", then "X-X", then "-X-X".
        /// </summary>
        public static String getIntBitsString(int targetInt,
                                              int numBitsToDisplay) {
            string bitsString = "";
            for (int i = 0; i < numBitsToDisplay; i++) {
                int mask = 1 << i;
                if ((targetInt & mask) != 0) {
                    bitsString = "X" + bitsString;
                } else {
                    bitsString = "-" + bitsString;
                }
            }
            return bitsString;
        }

        /// <summary>
        /// Adds one indented line for each flag that is set, in the fixed order below. An attribute
        /// value with no listed flag leaves only the header line.
        /// </summary>
        public static String getFileAttributesString(FileAttributes attributes) {
            String attribs = " FileAttributes: \n";
            if ((attributes & FileAttributes.Archive) == FileAttributes.Archive) {
                attribs = attribs + "    Archive\n";
            }
            if ((attributes & FileAttributes.Compressed) == FileAttributes.Compressed) {
                attribs = attribs + "    Compressed\n";
            }
            if ((attributes & FileAttributes.Device) == FileAttributes.Device) {
                attribs = attribs + "    Device\n";
            }
            if ((attributes & FileAttributes.Directory) == FileAttributes.Directory) {
                attribs = attribs + "    Directory\n";
            }
            if ((attributes & FileAttributes.Encrypted) == FileAttributes.Encrypted) {
                attribs = attribs + "    Encrypted\n";
            }
            if ((attributes & FileAttributes.Hidden) == FileAttributes.Hidden) {
                attribs = attribs + "    Hidden\n";
            }
            if ((attributes & FileAttributes.Normal) == FileAttributes.Normal) {
                attribs = attribs + "    Normal\n";
            }
            if ((attributes & FileAttributes.NotContentIndexed) == FileAttributes.NotContentIndexed) {
                attribs = attribs + "    NotContentIndexed\n";
            }
            if ((attributes & FileAttributes.Offline) == FileAttributes.Offline) {
                attribs = attribs + "    Offline\n";
            }
            if ((attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly) {
                attribs = attribs + "    ReadOnly\n";
            }
            if ((attributes & FileAttributes.ReparsePoint) == FileAttributes.ReparsePoint) {
                attribs = attribs + "    ReparsePoint\n";
            }
            if ((attributes & FileAttributes.SparseFile) == FileAttributes.SparseFile) {
                attribs = attribs + "    SparseFile\n";
            }
            if ((attributes & FileAttributes.System) == FileAttributes.System) {
                attribs = attribs + "    System\n";
            }
            if ((attributes & FileAttributes.Temporary) == FileAttributes.Temporary) {
                attribs = attribs + "    Temporary\n";
            }
            return attribs;
        }
        /// <summary>
        /// Shows only red, green and blue; unlike the int overload, alpha is left out.
        /// </summary>
        public static String getColorComponentString(System.Drawing.Color wfcColor) {
            return "(" + formatNumber(wfcColor.R, 0, 3) + "," +
                        formatNumber(wfcColor.G, 0, 3) + "," +
                        formatNumber(wfcColor.B, 0, 3) + ")";
        }
        /// <summary>
        /// Echoing to the original console is on by default.
        /// </summary>
        public static void initializeClass (ProblemReporter problemReporter) {
            initializeClass (problemReporter, true);
        }
        /// <summary>
        /// Must run once before Singleton or any thread helper is used. Under the type lock it
        /// asserts that no instance exists, builds the instance (which redirects the console), then
        /// calls initializeContext and problemReporter.initialize, and registers the log and
        /// performance monitors. The singleton field is set before those calls, so logging from
        /// them already reaches the instance.
        /// </summary>
        public static void initializeClass (ProblemReporter problemReporter, bool echoLogToSystemOut) {
            lock (typeof (ApplicationContext)) {
                ErrorHandling.assert (singleton == null,
                    "ApplicationContext has already been initialized");
                singleton = new ApplicationContext (problemReporter, echoLogToSystemOut);
                singleton.initializeContext ();
                problemReporter.initialize ();
                ApplicationMonitor.Singleton.registerMonitorable (singleton.logMonitor);
                ApplicationMonitor.Singleton.registerMonitorable (
                    singleton.performanceMonitor);
            }
        }
        /// <summary>
        /// Sends the message straight to a problem reporter and skips logMask: the default reporter
        /// before initialization, the instance's reporter afterwards.
        /// </summary>
        public static void log (String message) {
            if ( ! ClassInitialized) {
                defaultProblemReporter.log (message);
            } else {
                singleton.ProblemReporter.log (message);
            }
        }
        public static void logException (System.Exception exception) {
            if ( ! ClassInitialized) {
                defaultProblemReporter.logException (exception);
            } else {
                singleton.ProblemReporter.logException (exception);
            }
        }
        /// <summary>
        /// The profiling, replication and repository loggers use their LogEvent type as the message
        /// type, so each message passes only when all of that type's bits are set in logMask.
        /// </summary>
        public static void logProfiling (String message) {
            if ( ! ClassInitialized) {
                Console.WriteLine (message);
            } else {
                singleton.log (LogEvent.PROFILING_TYPE,
                    message);
            }
        }
        public static void logReplication (String message) {
            if ( ! ClassInitialized) {
                Console.WriteLine (message);
            } else {
                singleton.log (LogEvent.REPLICATION_TYPE,
                    message);
            }
        }
        public static void logRepository (String message) {
            if ( ! ClassInitialized) {
                Console.WriteLine (message);
            } else {
                singleton.log (LogEvent.REPOSITORY_TYPE,
                    message);
            }
        }
        public static void logVerbose (String message) {
            if ( ! ClassInitialized) {
                Console.WriteLine (message);
            } else {
                singleton.log (32, message);
            }
        }
        /// <summary>
        /// Reports System.Exceptions that are not bugs in Renvonix specific code
        /// </summary>
        public static void report(System.Exception exception) {
            // Goes to the default reporter before initialization and to the instance's reporter
            // afterwards, as logException does.
            if (!ClassInitialized) {
                defaultProblemReporter.report(exception);
            } else {
                singleton.ProblemReporter.report(exception);
            }
        }
        /// <summary>
        /// Reports System.Exceptions that are not bugs in Renvonix specific code
        /// </summary>
        /// <param name="exception"></param> the exception being reported
        /// <param name="hintToConfirm"></param> whether the report should
        /// suggest the user continue controlled execution
        /// <param name="hintToAbort"></param> whether the report should
        /// suggest the user abort controlled execution
        public static void report(System.Exception exception, bool hintToConfirm, bool hintToAbort) {
            if (!ClassInitialized) {
                defaultProblemReporter.report(exception, hintToConfirm, hintToAbort);
            } else {
                singleton.ProblemReporter.report(exception, hintToConfirm, hintToAbort);
            }
        }
        /// <summary>
        /// destruct runs while singleton is still set, so messages during shutdown still reach the
        /// instance. Clearing it afterwards makes ClassInitialized false and sends later static
        /// logging to the console or the default reporter. A second call does nothing.
        /// </summary>
        public static void terminate() {
            if (singleton != null) {
                singleton.destruct ();
                singleton = null;
            }
        }
        /// <summary>
        /// Reports message levels trace or lower.
        /// </summary>
        /// <param name="message"></param>
        public static void trace (String message)
        {
            // TRACE_MASK itself is the message type, so the message passes only when every
            // TRACE_MASK bit is in logMask, which the LogLevel setter adds at LOG_LEVEL_TRACE.
            if ( ! ClassInitialized) {
                Console.WriteLine (message);
            } else {
                singleton.log (LogEvent.TRACE_MASK, message);
            }
        }
        /// <summary>
        /// A caller blocks sleep with enable false and releases it with enable true. Sleep is
        /// blocked when the set goes from empty to non-empty, and allowed again only when the last
        /// caller leaves. For example, if A blocks, then B blocks, then A releases, sleep is still
        /// blocked; once B releases, it is allowed. Exceptions are swallowed.
        /// </summary>
        public void enableSystemSleeping (Object callerID, bool enable) {
           lock (this) {
              try {
                 bool    initialValue     = enableSleepingCallerSet.isEmpty ();
                 if (enable) {
                    enableSleepingCallerSet.remove (callerID);
                 } else {
                    enableSleepingCallerSet.put    (callerID);
                 }
                 bool    currentValue     = enableSleepingCallerSet.isEmpty ();
                 if ((! initialValue) && (currentValue)) {
                    // ES_CONTINUOUS on its own clears the earlier display and system requirements.
                    ApplicationContext.SetThreadExecutionState (ES_CONTINUOUS);
                    trace ("ApplicationContext: System sleeping is enabled");
                 } else
                 if (initialValue && (! currentValue)) {
                    // Keeps both the system and the display awake until a later call clears the
                    // flags.
                    ApplicationContext.SetThreadExecutionState (ES_CONTINUOUS | ES_DISPLAY_REQUIRED | ES_SYSTEM_REQUIRED);
                    trace ("ApplicationContext: System sleeping is disabled");
                 }
              } catch (System.Exception) {
              }
           }
        }
        /// <summary>
        /// Looks for a resource file beside the calling assembly first, then in sibling module
        /// folders. GetCallingAssembly is the assembly of the method that called this one, so the
        /// search starts from the caller's folder. The caller owns the returned stream and must
        /// close it.
        /// </summary>
        public System.IO.Stream getFileResourceAsStream (string name) {

            // Forward slashes become the platform separator, so names can be written with '/' in
            // either form.
            name = name.Replace ('/', System.IO.Path.DirectorySeparatorChar);

            string[] moduleNames = { "renvonix", "renvonix-client", "renvonix-server", "renvonix-dom","renvonix-core", "renvonix-executive", };

            FileInfo callingAssemblyInfo  = new FileInfo (System.Reflection.Assembly.GetCallingAssembly ().Location);
            DirectoryInfo currDir           = callingAssemblyInfo.Directory;
            Stream        ins;
            try {
                int      lastIndexOf  = name.LastIndexOf (Path.DirectorySeparatorChar);
                string   fileName     = (lastIndexOf) == -1 ? name : name.Substring (lastIndexOf + 1);
                // First try: only the final file name, looked up beside the calling assembly. Any
                // failure falls through to the module search.
                return File.OpenRead (currDir.FullName + Path.DirectorySeparatorChar + fileName);
            } catch (Exception) {
                // ignore
            }
            // Climbs three directory levels, so <root>\renvonix-core\bin\Debug becomes <root>. It
            // then tries <root>\<module>\<name> for each module in the order listed, returning the
            // first file that opens, or null when none does.
            for (int i = 0; i < 3; i++) {
                currDir = currDir.Parent;
            }

            for (int i = 0; i < moduleNames.Length; i++) {
                try {
                    ins = File.OpenRead (currDir.FullName + Path.DirectorySeparatorChar + moduleNames[i] + Path.DirectorySeparatorChar + name);
                } catch (Exception) {
                    continue;
                }
                return ins;
            }
            return null;
        }
        public object getInstanceProperty (string name) {
            return instanceProperties.get (name);
        }
        /// <summary>
        /// Signals the shared notifier exposed through IdleNotifier.
        /// </summary>
        public void noteIdle () {
            idleNotifier.signalEvent ();
        }
        /// <summary>
        /// Appended at the back; destruct pops from the front, so auto-singletons are destroyed in
        /// the order they were registered.
        /// </summary>
        public void registerAutoSingleton (IAutoSingleton autoSingleton) {
            autoSingletons.pushBack (autoSingleton);
        }
        public void setInstanceProperty (string name, object value) {
            instanceProperties.put (name, value);
        }
        /// <summary>
        /// Creates the directory specified by the given directory name.
        /// </summary>
        /// <param name="directoryPath"></param>
        /// <returns></returns> the path without a trailing '\'
        private static string checkDirectory (string directoryPath) {
            // Null passes through unchanged. One trailing backslash is removed, so "C:\Data\"
            // returns "C:\Data", and the directory is created if missing. Creation failures reach
            // the caller.
            if (directoryPath != null) {
                if (directoryPath.EndsWith ("\\")) {
                    directoryPath = directoryPath.Substring (0, directoryPath.Length - 1);
                }
                DirectoryInfo directory  = new DirectoryInfo (directoryPath);
                if ( ! directory.Exists) {
                    directory.Create ();
                }
            }
            return directoryPath;
        }
        /// <summary>
        /// Removes any traceable objects from the traceables list that have
        /// been finalized.
        /// </summary>
        private static void cleanTraceables ()
        {
            // Enumerates a clone so that removing dead entries does not disturb the iteration. The
            // lock is the same one dumpTraceableObjects takes.
            lock (traceables) {
                for (global::System.Collections.IEnumerator i =
                     ((jgl.Deque) traceables.Clone ()).elements ();
                     i.MoveNext();) {
                    WeakReference wr = (WeakReference) i.Current;
                    if ( ! wr.IsAlive) {
                        traceables.remove (wr);
                    }
                }
            }
        }
        /// <summary>
        /// Text after the last dot of the full type name, or the whole name when there is no dot.
        /// </summary>
        private static string getSimpleClassName (Type target) {
            String name      = target.FullName;
            int    index     = name.LastIndexOf (".");
            if ((index == -1)  ||  (index == name.Length))
                return name;
            else
                return name.Substring (index + 1);
        }
        private void destruct () {
            // Set before any teardown, so Terminating reads true for the rest of this method.
            isTerminating = true;

            ApplicationContext.advise ("Application terminating");

            // Only the clocks that were ever requested exist and need stopping.
            if (clock15 != null) clock15.terminate ();
            if (clock5  != null) clock5.terminate  ();
            if (clockPoint2 != null) clockPoint2.terminate ();

            // Auto-singletons self-destruct before the auditor and thread pool stop, so they can
            // still use both while shutting down.
            while (!autoSingletons.isEmpty ()) {
                ((IAutoSingleton) autoSingletons.popFront ()).selfDestruct ();
            }
            auditor.terminate ();
            threadPool.terminate (20000);
            LImage.DisposeCursorCache ();

            // The original console writers are restored before the reporter is terminated, so
            // console output from here on bypasses the log.
            Console.SetOut (oldOutStream);
            Console.SetError (oldErrStream);
            if (problemReporter != null) {
                problemReporter.terminate ();
            }
            // The command line is run as given, with no application name, handle inheritance off,
            // and the current environment and directory. The new process is not waited on, and the
            // result of CreateProcess is not checked.
            if (runOnExit != null) {
                STARTUPINFO  StartupInformation           = new STARTUPINFO ();
                PROCESS_INFORMATION   ProcessInformation  = new PROCESS_INFORMATION ();
                SECURITY_ATTRIBUTES   SecurityAttributes  = new SECURITY_ATTRIBUTES ();

                Kernel32.CreateProcess (   null, 
                                           this.runOnExit,
                                           ref SecurityAttributes,
                                           ref SecurityAttributes,
                                           false, 
                                           0x20,
                                           IntPtr.Zero, 
                                           null, 
                                           ref StartupInformation,
                                           ref ProcessInformation);

            }
        }
        /// <summary>
        /// Hooks unhandled Windows Forms thread exceptions to problemReporter, creates the
        /// application thread pool with MAX_IDLE_THREADS, and logs the product version with
        /// ADVISORY_MASK as its type.
        /// </summary>
        private void initializeContext () {


            System.Windows.Forms.Application.ThreadException += new ThreadExceptionEventHandler (problemReporter.handleThreadException);

            threadPool = new ThreadPool ("App", MAX_IDLE_THREADS);
            ProductVersion productVersion             = new ProductVersion ();
            log (LogEvent.ADVISORY_MASK,
                "Product version = " + productVersion.DisplayVersion +
                "  --  " + productVersion.BuildNumber);
        }
        /// <summary>
        /// Core filter for instance logging. The top bit is cleared before the test, and a message
        /// passes only when all of its type bits are in logMask: with logMask 0111, type 0010
        /// passes and type 1010 does not. A message that passes goes to the problem reporter, to
        /// logMonitor with its original type, and, if echoing is on, to the original console.
        /// </summary>
        private void log (int type, String message) {
            lock (this) {
                int truncatedType = type & int.MaxValue;
                if ((truncatedType & logMask) == truncatedType) {
                    problemReporter.log (message);
                    logMonitor.addEvent (type, message);
                    if (echoLogToSystemOut) {
                        this .oldOutStream.WriteLine (message);
                    }
                }
            }
        }
        /// <summary>
        /// Line-buffering writer installed as Console.Out and Console.Error. TextWriter's base
        /// methods pass text down to Write(char), which forwards here. Characters collect until a
        /// line feed, and then the line is logged as one message with this stream's type.
        /// </summary>
        private class RedirectedStream : System.IO.TextWriter
        {
            private int logType;
            private System.Text.StringBuilder
                        buffer = new System.Text.StringBuilder ();

            internal RedirectedStream (ApplicationContext enclosingInstance, int logType)
            {
                this.enclosingInstance = enclosingInstance;
                this.logType = logType;
            }
            public ApplicationContext Enclosing_Instance
            {
                get
                {
                    return enclosingInstance;
                }

            }
            public override global::System.Text.Encoding Encoding
            {
                get
                {
                    return System.Text.Encoding.UTF8;
                }

            }
            /// <summary>
            /// Carriage returns are dropped and line feeds end the line, so "abc\r\n" logs "abc".
            /// Text with no line feed yet stays in the buffer. The lock keeps concurrent writers
            /// from changing buffer at the same time.
            /// </summary>
            public override void  Write (int b)
            {
                lock (this) {
                    switch (b) {
                        case 0x0a :         // new line
                            Enclosing_Instance.log (logType, buffer.ToString ());
                            // Length and Capacity are both reset so that one long line does not
                            // keep a large buffer allocated.
                            buffer.Length   = 0;
                            buffer.Capacity = 0;
                            break;
                        case 0x0d :         // carriage return
                            break;
                        default :
                            buffer.Append ((System.Char) b);
                            break;
                    }
                }
            }
            public override void  Write (char value)
            {
                Write ((int) value);
            }

            private ApplicationContext enclosingInstance;
        }
        /// <summary>
        /// Strict ordinal less-than on the string first elements of two pairs; it orders
        /// sortedTraceables by simple class name.
        /// </summary>
        private class SortTraceablesPredicate : jgl.BinaryPredicate {
            public bool execute(object first, object second){
                jgl.Pair    e1  = (jgl.Pair) first;
                jgl.Pair    e2  = (jgl.Pair) second;

                return 0 > string.CompareOrdinal((string) e1.first, (string) e2.first);
            }
        }
    }
}
