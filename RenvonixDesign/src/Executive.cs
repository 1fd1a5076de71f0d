/*
 * Starts the desktop application: it finds the installed version, checks the license interactively
 * and then hands control to a client assembly. The singleton constructor reads this executable's
 * file version and opens the matching per-version registry key under the machine hive. It sets the
 * working directory to the Program folder and clears temp files, using a core assembly it loads by
 * reflection. Main passes the command line to run, which normalizes it through preprocessArguments
 * and then switches on a two-character option: -X calls Main on a named type in a named DLL, and
 * -Y goes through execute. execute runs checkForRegistration, which loops over license-agent
 * results and dialogs until it passes or aborts, and then launch invokes the client Main. Static
 * state (singleton, instanceID) is guarded by locks on the Executive type.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Net;
using System.Linq;
using System.Net.Security;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;
using com.renvonix.utils.windows;
using com.renvonix.utils;
using com.renvonix.executive.license;
using com.renvonix.executive.locale;
using System.Management;
using Microsoft.Win32;
using com.renvonix.util;
using System.Text;

namespace com.renvonix.executive
{
	public class Executive
	{
		/// <summary>
		/// Machine-wide hive: the per-version key holding the home directory is read here, and
		/// being able to open the product key here for writing is what sets
		/// hasAdministrativePrivileges.
		/// </summary>
		public static readonly RegistryKey RENVONIX_REGISTRY_ROOT_KEY = Microsoft.Win32.Registry.LocalMachine;
		/// <summary>
		/// Per-user hive, used by getAppProductID and cacheLicenseProductID as the fallback
		/// location for the cached product ID.
		/// </summary>
		public static readonly RegistryKey RENVONIX_REGISTRY_CURRENT_KEY = Microsoft.Win32.Registry.CurrentUser;
		/// <summary>
		/// Core assembly loaded by getCoreAssembly from the Program folder; deleteTempFiles,
		/// getDisplayVersion and getProductVersion reach its types only through reflection.
		/// </summary>
		private static readonly string RENVONIX_CORE_DLL_NAME = "renvonix-core.dll";
		/// <summary>
		/// Client assembly loaded by launch, whose com.renvonix.app.Client.Main receives
		/// applicationArguments.
		/// </summary>
		private static readonly string RENVONIX_DLL_NAME = "renvonix.dll";
		

		public const int CSIDL_LOCAL_APPDATA = 0x001c; // <user name>\Local Settings\Application Data (non roaming)
		public const int CSIDL_FLAG_CREATE = 0x8000; // new for Win2K, or this in to force creation of folder
		
		public const string RENVONIX_VERSION = "V28";
		public const int EXECUTIVE_VERSION = 16; // increment if executive/setup require an update.
		/// <summary>
		/// Value indicating Yes/True in the windows registry.
		/// </summary>
		public const string VALUE_TRUE = "yes";
		/// <summary>
		/// Value indicating No/False in the windows registry.
		/// </summary>
		public const string VALUE_FALSE = "no";
		/// <summary>
		/// Relative key path used under both hives; the per-version subkey is this path plus a
		/// backslash plus the string from getInstalledVersion.
		/// </summary>
		public const string RENVONIX_REGISTRY_KEY_PATH = "Software\\Renvonix, Inc.\\Renvonix Design";
		/// <summary>
		/// Registry sub key for display settings.
		/// </summary>
		public const string REG_DISPLAY = "Display Settings";
		/// <summary>
		/// Prefered hardware driver name in the registry.
		/// </summary>
		public const string REG_PREFERRED_HW_DRIVER_NAME = "Preferred Hardware Driver Name";
		/// <summary>
		/// Per-version value holding the install home; code appends PROGRAM_DIRECTORY_NAME with no
		/// separator, so the stored path must end with one, e.g. "D:\\Home\\" yields
		/// "D:\\Home\\Program".
		/// </summary>
		public const string HOME_DIRECTORY_VALUE = "HomeDirectory";
		public const string HTML_DIRECTORY_VALUE = "HtmlDirectory";
		public const string STARTUP_VALUE = "StartUp";
		public const string PRODUCT_VERSION_VALUE = "ProductVersion";
		/// <summary>
		/// Per-user string value read by useExistingInstance; it is compared case-insensitively
		/// with VALUE_TRUE, and a missing value counts as yes.
		/// </summary>
		public const string USE_EXISTING_INSTANCE_VALUE = "UseExistingInstance";
		public const string SOURCE_INFO_VALUE = "SourceInfo";
		public const string REGISTRATION_TYPE_VALUE = "RegistrationType";
		public const string SWAP_STATE_VALUE = "SwapState";
		public const string LOG_DISCO_LOOKUP_VALUE = "LogDiscoLookup";
		public const string EXECUTIVE_VERSION_VALUE = "ExecutiveVersion";
		/* Registry key indicator for product Id */
		public const string SPLASH_PAGE_PREFERENCE_VALUE = "StartUpCached";
		public const string SOURCE_CLIENT_VALUE = "Client";
		public const string SPLASH_IMAGE_VALUE = "SplashImage";
		public const string SPLASH_ICON_VALUE = "SplashIcon";
		public const string SPLASH_PAGE_LAYOUT_VALUE = "SplashPageLayout";
		public const string SPLASH_FONT_VALUE = "SplashFont";
		public const string SPLASH_COLORS_VALUE = "SplashColors";
		/* End */
		public const string HOST_EXECUTABLE_VALUE = "HostExecutable";
		public const int STARTUP_ONLINE = 1;
		public const int STARTUP_OFFLINE = 2;

		public const string DOWNLOAD_DIRECTORY_NAME = "Download";

		public const string TEMP_DIRECTORY_NAME = "Temp";

		public const string PROGRAM_DIRECTORY_NAME = "Program";

		public const string IMAGES_DIRECTORY = "images";

		/// <summary>
		/// Expands to the relative path "images\\Splash".
		/// </summary>
		public const string SPLASH_IMAGES_DIRECTORY = IMAGES_DIRECTORY + "\\Splash";

		public const string TEMP_SETUP_DLL_NAME = "TempRenvonix-setup.dll";

		public const string SETUP_DLL_NAME = "renvonix-setup.dll";

		public const string SETUP_CLASS_NAME = "com.renvonix.executive.setup.Setup2";

		// Setup Version 9
		public const string PROPERTY_SETUP_CAB_URL = "SetupCabUrl";
		public const string PROPERTY_SETUP_CAB_CHECKSUM = "SetupCabChecksum";
		public const string PROPERTY_SETUP_CAB_VERSION = "SetupCabVersion";

		public const string PROPERTY_LICENSE_KEY_UPDATE = "UpdateLicenseKey";
		public const string PROPERTY_LICENSE_INFO_URL = "LicenseInfoURL";
		public const string PROPERTY_LICENSE_REQUEST_URL = "AddLicenseRequestURL";

		// Apex 14
		public const string PROPERTY_NL_KEY_UPDATE = "UpdateLicenseKey";
		public const string PROPERTY_NL_DISTRIBUTION = "NetworkLicenseDistribution";
		public const string PROPERTY_NL_REFRESH_INTERVAL = "NetworkLicenseRefreshInterval";
		public const string PROPERTY_NL_TIME_TO_SHUTDOWN = "NetworkLicenseTimeToShutdown";
		public const string PROPERTY_NL_TRUE_EXPIRATION = "NetworkLicenseTrueExpiration";
		public const string PROPERTY_NL_RETURN = "NetworkLicenseReturn";

		// Language Pack 14.1
		public const string PROPERTY_LANGUAGE_PACK_INFO = "LanguagePackInfo";
		public const string PROPERTY_LANGUAGE_PENDING_LIST = "LanguagePendingList";

		public const string LICENSE_KEY_RESPONSE_UPDATE = "KEY:"; //Update the License Key
																  //CURRENT:OK Success...server checks in or out license.
		public const string LICENSE_KEY_RESPONSE_OK = "CURRENT:OK";
		public const string LICENSE_KEY_RESPONSE_LIMIT = "CURRENT:LIMIT"; //Restart Business Layer
		public const string LICENSE_KEY_RESPONSE_LICENSE = "CURRENT:LICENSE"; //Trigger NL Counting
		public const string LICENSE_KEY_RESPONSE_INVALIDATE = "CURRENT:INVALIDATE"; //Clear up license info.
		public const string LICENSE_KEY_RESPONSE_TERMINATE = "CURRENT:TERMINATE"; //Close CAD app
		public const string LICENSE_KEY_RESPONSE_INVALID = "DENIED:LICENSE";
		public const string LICENSE_KEY_RESPONSE_GRANT_LIMIT = "DENIED:LIMIT"; //If network and no more seats.
		public const string LICENSE_KEY_RESPONSE_AUTHENTICATE = "DENIED:AUTHENTICATION";

		public const string CONTEXT_SETUP_VERSION = "SetupVersion";
		public const string CONTEXT_OS_VERSION = "OSVersion";
		public const string CONTEXT_OS_VERSION_EX = "OSVersionEx";
		public const string CONTEXT_PREFERRED_LOCALE = "PreferredLocale";
		public const string CONTEXT_SITE_KEY = "SiteKey";
		public const string CONTEXT_INSTANCE_ID = "InstanceID";
		public const string CONTEXT_SOURCE = "Source";
		public const string CONTEXT_COMPUTER_NAME = "ComputerName";
		public const string CONTEXT_INSTALLED_VERSION = "InstalledVersion";
		public const string CONTEXT_LICENSE_KEY = "LicenseKey";
		public const string CONTEXT_LICENSE_KEY_EXCEPTION = "LicenseKeyException";
		public const string CONTEXT_LICENSE_NAME = "LicenseName";
		public const string CONTEXT_EXECUTIVE_VERSION = "ExecutiveVersion";
		public const string CONTEXT_VERIFIED_IDENTITIES = "VerifiedIdentities";
		public const string CONTEXT_FIRST_VERIFIED_IDENTITY = "FirstVerifiedIdentity";
		public const string CONTEXT_PRODUCT_ID = "ProductID";
		public const string CONTEXT_USER_NAME = "UserName";
		public const string CONTEXT_PASSWORD = "Password";
		public const string CONTEXT_SOURCE_INFO = "SourceInfo";
		public const string CONTEXT_LOCAL_LAUNCH_TIME = "LocalLaunchTime";
		public const string CONTEXT_OS_PLATFORM = "OSPlatform";
		public const string CONTEXT_PROCESS_PLATFORM = "ProcessPlatform";
		public const string CONTEXT_DIPSLAY_ADAPTER = "DisplayAdapter";
		public const string MACRO_CD_DOWNLOAD = "$URL$";
		public const string RESPONSE_DELIMITER = "|";
		public const int MASK_ALLOW_WORK_OFFLINE = 0x800000;
		/// <summary>
		/// Byte size of a GUID, used to size the unmanaged buffer that CoCreateGuid fills.
		/// </summary>
		private const int GUID_SIZE = 16;
		
		/// <summary>
		/// Outcomes of one pass of the registration loop: ABORT ends it (unless the dialog chose
		/// viewer mode), PASS ends it successfully, and RETRY queries the license agent again.
		/// </summary>
		private const int REGISTRATION_ABORT = 0;
		private const int REGISTRATION_PASS = 1;
		private const int REGISTRATION_RETRY = 2;

		/// <summary>
		/// Writes a new 16-byte GUID into the buffer and returns 0 on success.
		/// </summary>
		[DllImport("ole32", EntryPoint="CoCreateGuid")]
		public static extern int CoCreateGuid(IntPtr pguid);
		/// <summary>
		/// Native helper that hands an argument to an already running instance; it reports success
		/// by writing a nonzero value into result[0].
		/// </summary>
		[DllImport("RenvonixUtils.dll", EntryPoint="InvokeInstance", CharSet=CharSet.Auto)]
		private static extern void InvokeInstance(string argument, byte[] result);
		/// <summary>
		/// Same convention as InvokeInstance: result[0] becomes nonzero when another instance is
		/// running.
		/// </summary>
		[DllImport("RenvonixUtils.dll", EntryPoint="IsInstanceRunning", CharSet=CharSet.Auto)]
		private static extern void IsInstanceRunning(byte[] result);
		/// <summary>
		/// Fills pszPath with a folder path and returns 0 on success; the caller must provide a
		/// builder with MAX_PATH (260) capacity.
		/// </summary>
		[DllImport("ShFolder", CharSet = CharSet.Unicode)]
		public static extern int SHGetFolderPath(int hwndOwner, int nFolder, int hToken,
		  int dwFlags, System.Text.StringBuilder pszPath);

		/// <summary>
		/// Created lazily by Singleton; the constructor does registry and file-system work and can
		/// throw.
		/// </summary>
		private static Executive singleton = null;
		
		/// <summary>
		/// Arguments forwarded to whichever Main is invoked; this stays empty unless
		/// loadApplicationArguments finds elements at or past its start index.
		/// </summary>
		private string[] applicationArguments = new string[0];
		/// <summary>
		/// Per-process GUID string, computed once by InstanceID and then reused.
		/// </summary>
		private static string instanceID = null;
		
		/// <summary>
		/// Fallback root for the locale directory when the common application data path cannot be
		/// obtained.
		/// </summary>
		private const String DEFAULT_HOME_DIRECTORY_PATH = "C:\\Renvonix";
		private const String PRODUCT_NAME = "Renvonix Design";
		private const string LOCALE_DIR_NAME = "Lang";

		public readonly DirectoryInfo homeDir;
		public readonly DirectoryInfo programDir;

		/// <summary>
		/// Set once in the constructor; true only if the product key under the machine hive opened
		/// for writing.
		/// </summary>
		public readonly bool hasAdministrativePrivileges;

		public readonly RegistryKey installedVersionKey;

		/// <summary>
		/// Ensures the body of cleanUp runs once, however many times it is called.
		/// </summary>
		private bool cleanUpDone = false;
		/// <summary>
		/// Set when the user picks Retry after LicenseAgent.resetLicense; execute then starts a
		/// fresh copy of the executable after cleanup.
		/// </summary>
		private bool restartApp = false;

		private Executive() 
		{
			// Must run before any form or control is created, or the license dialogs would draw
			// without visual styles.
			Application.EnableVisualStyles();
			Localizer.initialize();

			// Runs before the version checks below; it resolves the home path from the registry on
			// its own and swallows every failure, so a missing key does not stop construction at
			// this point.
			deleteTempFiles();

            // This is the executable's file version, not a registry value; it is null when the
            // file has no version resource.
            String installedVersion = getInstalledVersion();
            if (installedVersion == null)
            {
                throw new Exception("Error getting installed version");
            }
            // A null result means no registry entries exist for the version this executable
            // carries.
            installedVersionKey = RENVONIX_REGISTRY_ROOT_KEY.OpenSubKey(
              RENVONIX_REGISTRY_KEY_PATH + "\\" + installedVersion, false);

            if (installedVersionKey == null)
            {
                throw new RegistryEntriesNotFoundException("Invalid program home registry sub key: " +
                  installedVersion);
            }

            String installedVersionHomePath = (String)installedVersionKey.GetValue(HOME_DIRECTORY_VALUE);
                      
			if (installedVersionHomePath == null)
			{
				throw new RegistryEntriesNotFoundException("Invalid program home directory value in registry under " +
				  installedVersion);
			}

			// Throws if the Program folder is missing, which aborts construction; later relative
			// paths resolve against this folder.
			System.IO.Directory.SetCurrentDirectory(installedVersionHomePath + PROGRAM_DIRECTORY_NAME);

			homeDir = new DirectoryInfo(installedVersionHomePath);
			programDir = new DirectoryInfo(homeDir.FullName + PROGRAM_DIRECTORY_NAME);

            bool adminApprvd = false;
            
            try
            {
                // Opening for write is the privilege probe: OpenSubKey throws SecurityException
                // when access is denied (caught below) and returns null when the key is absent,
                // and both cases leave adminApprvd false.
                adminApprvd = (RENVONIX_REGISTRY_ROOT_KEY.OpenSubKey(RENVONIX_REGISTRY_KEY_PATH, true) != null);
            }
            catch (Exception)
            {
            }
          
            hasAdministrativePrivileges = adminApprvd;
        }

		/// <summary>
		/// Called from execute's finally block; the lock and the flag make later or concurrent
		/// calls do nothing.
		/// </summary>
		internal virtual void cleanUp()
		{
			lock (this)
			{
				if (!cleanUpDone)
				{
					onTerminate();
					ImageSplashPage.SplashEnabled = false;
					cleanUpDone = true;
				}
			}
		}
		public RegistryKey InstalledVersionKey
		{
			get 
			{
				return installedVersionKey;
			}
		}
		public bool HasAdminPrivilege
		{
			get
			{
				return hasAdministrativePrivileges;
			}
		}
		/// <summary>
		/// The lock makes concurrent first calls produce a single ID. The unmanaged buffer is freed
		/// in finally even if the copy throws. If CoCreateGuid returns nonzero, the
		/// default-constructed Guid is formatted and cached instead.
		/// </summary>
		public static string InstanceID
		{
			get
			{
				lock (typeof(Executive))
				{
					if (instanceID == null)
					{
						IntPtr pguid = (IntPtr.Zero);
						try
						{
							// get pointer to 16 bytes of memory
							pguid = System.Runtime.InteropServices.Marshal.AllocHGlobal(GUID_SIZE);
							Guid guidVal = new Guid();
							if (CoCreateGuid(pguid) == 0)
							{
								sbyte[] guidBytes = new sbyte[GUID_SIZE];
								System.Runtime.InteropServices.Marshal.Copy(pguid, SupportClass.ToByteArray(guidBytes), 0, GUID_SIZE);
								guidVal = new Guid(SupportClass.ToByteArray(guidBytes));
							}
							instanceID = guidVal.ToString();
						}
						finally
						{
							System.Runtime.InteropServices.Marshal.FreeHGlobal(pguid);
						}
					}
					return instanceID;
				}
			}
		}
		public static string OSVersionText
		{
			get
			{
				return Environment.OSVersion.VersionString;
			}
		}

		/// <summary>
		/// The first access runs the constructor; if that throws, singleton stays null and the next
		/// access tries again.
		/// </summary>
		public static Executive Singleton
		{
			get
			{
				lock (typeof(Executive))
				{
					if (singleton==null) 
						singleton=new Executive();
					return singleton;
				}
			}
		}

		public static string getTempOrAppDirectoryPath(bool wantAppDirectory)
		{
			lock (typeof(Executive))
			{
				string aPath;
				try
				{
					// 260 characters is the MAX_PATH capacity SHGetFolderPath expects.
					StringBuilder aBuilder = new StringBuilder(260);
					if (SHGetFolderPath(0,
						CSIDL_LOCAL_APPDATA | CSIDL_FLAG_CREATE,
						0,
						0,
						aBuilder) != 0)
					{
						throw new Exception();
					}
					aPath = aBuilder.ToString();
					if (wantAppDirectory)
						aPath = aPath + System.IO.Path.DirectorySeparatorChar + PRODUCT_NAME;
					else
						aPath = new FileInfo(aPath).DirectoryName;
				}
				catch (Exception)
				{
					return Singleton.homeDir.FullName;
				}
				if (aPath.EndsWith("\\"))
				{
					aPath = aPath.Substring(0, aPath.Length - 1);
				}
				return aPath;
			}
		}
		
		/// <summary>
		/// Looks in three places in order: the machine key's cached value, the same value under the
		/// current user, and then the machine key's "pe" value, whose presence maps to 4. Any
		/// exception, such as a missing key (NullReferenceException) or a non-integer value
		/// (InvalidCastException), is swallowed, and the method returns whatever was found so far,
		/// possibly null.
		/// </summary>
		public static int? getAppProductID()
		{
			int? nProductId = null;
			try
			{
				String installedVersion = Executive.getInstalledVersion();
				RegistryKey key = Executive.RENVONIX_REGISTRY_ROOT_KEY.OpenSubKey(
				  Executive.RENVONIX_REGISTRY_KEY_PATH + "\\" + installedVersion, false);
				nProductId = (int?)key.GetValue(Executive.SPLASH_PAGE_PREFERENCE_VALUE);
				if (nProductId == null)
				{
					RegistryKey curUserkey = Executive.RENVONIX_REGISTRY_CURRENT_KEY.OpenSubKey(
					  Executive.RENVONIX_REGISTRY_KEY_PATH + "\\" + installedVersion, false); // For previous code compatiblity.				
					nProductId = (int?)curUserkey.GetValue(Executive.SPLASH_PAGE_PREFERENCE_VALUE);
					if (nProductId == null)
					{
						if (((int?)key.GetValue("pe")).HasValue)
						{
							nProductId = 4;
						}
					}
					curUserkey.Close();
				}
				key.Close();
			}
			catch (Exception)
			{
			}
			return nProductId;
		}
		/// <summary>
		/// A product ID of 4 selects the ATOM3D_ICON resource; null or any other value selects the
		/// small default icon.
		/// </summary>
		public static Icon getAppIcon()
		{
			Icon iconApp = null;
			if (getAppProductID().GetValueOrDefault() == 4)
			{
				iconApp = LImage.getLocalizedIcon("ATOM3D_ICON");
			}
			else
			{
				iconApp = LImage.getLocalizedIcon("RENVONIX_ICON_SMALL");
			}
			return iconApp;
		}

		/// <summary>
		/// This method will not return </summary>
		[STAThread]
		public static void Main(string[] arguments)
		{
			try
			{
				// The process always ends through Environment.Exit, with 0 here after run returns
				// normally.
				Singleton.run(arguments);
				Environment.Exit(0);
			}
			catch(Exception x)
			{
				// Code invoked by reflection throws TargetInvocationException; GetBaseException
				// digs out the innermost exception so the IUserCancelled test below sees the real
				// one.
				if (x is TargetInvocationException)
					x = ((TargetInvocationException)x).GetBaseException();

				// A user cancellation exits quietly with code 0; any other error is shown in a
				// dialog and exits with 1.
				if (x is IUserCancelled)
					Environment.Exit(0);
				ExceptionDialog.showException(x, true, true, null);
				Environment.Exit(1);
			}
		}
	
		/// <summary>
		/// Errors from Create are swallowed; Refresh reloads the cached state so Exists reflects
		/// what is on disk now, and the method throws only if the directory is still missing. An
		/// existing directory passes unchanged.
		/// </summary>
		public static DirectoryInfo makeDirectory(string path)
		{
			DirectoryInfo dir = new DirectoryInfo(path);
			try
			{
				dir.Create();
			}
			catch (Exception)
			{
			}
			dir.Refresh();
			if (!dir.Exists)
				throw new Exception("Could not create directory " + dir);
			return dir;
		}
		
		public virtual string[] ApplicationArguments
		{
			get
			{
				// Returns a copy, so callers cannot change the stored arguments.
				return (string[]) applicationArguments.Clone();
			}
		}
		
		public virtual bool invokeInstance(string argument)
		{
			// Starts out false, so a failing native call (for example, the DLL cannot be loaded)
			// makes this method return false.
			byte[] result = new byte[]{Convert.ToByte(false)};
			try
			{
				InvokeInstance(argument, result);
			}
			catch (Exception x)
			{
				Console.WriteLine("Encountered exception: " + x.ToString());
			}
			return Convert.ToBoolean(result[0]);
		}
		
		public virtual bool InstanceRunning
		{
			get
			{
				byte[] result = new byte[]{Convert.ToByte(false)};
				try
				{
					IsInstanceRunning(result);
				}
				catch (Exception x)
				{
					Console.WriteLine("Encountered exception: " + x.ToString());
				}
				return Convert.ToBoolean(result[0]);
			}
		}


		/// <summary>
		/// Both methods wrap LicenseAgent.getOfflineRequest, passing 0 here for activation and 1
		/// below for deactivation; request is set first because it goes in by ref.
		/// </summary>
		public int getOfflineActivationRequest(
		  out String request, out int licStatus)
		{
			request = "";
			licStatus = 0;
			return LicenseAgent.getOfflineRequest(
			  0, ref request, out licStatus);
		}
		public int getOfflineDeactivationRequest(
		  out String request, out int licStatus)
		{
			request = "";
			licStatus = 0;
			return LicenseAgent.getOfflineRequest(
			  1, ref request, out licStatus);
		}

		/// <summary>
		/// Tries the machine key first; if that throws (access denied, or a missing key causing a
		/// null dereference), it writes the same DWord under the current user, and a second failure
		/// is ignored.
		/// </summary>
		private static void cacheLicenseProductID()
		{
			String installedVersion = null;
			try
			{
				installedVersion = Executive.getInstalledVersion();
				RegistryKey key = Executive.RENVONIX_REGISTRY_ROOT_KEY.OpenSubKey(
				  Executive.RENVONIX_REGISTRY_KEY_PATH + "\\" + installedVersion, true);
				key.SetValue(Executive.SPLASH_PAGE_PREFERENCE_VALUE,
				  LicenseAgent.LicenseKey.ProductID, RegistryValueKind.DWord);
				key.Close();
			}
			catch (Exception)
			{
				try
				{

					RegistryKey key = Executive.RENVONIX_REGISTRY_CURRENT_KEY.OpenSubKey(
					  Executive.RENVONIX_REGISTRY_KEY_PATH + "\\" + installedVersion, true);
					key.SetValue(Executive.SPLASH_PAGE_PREFERENCE_VALUE,
					  LicenseAgent.LicenseKey.ProductID, RegistryValueKind.DWord);
					key.Close();
				}
				catch (Exception)
				{
				}
			}
		}
        
		/// <summary>
		/// Returns true when the license passes or when the user aborts but chose viewer mode. It
		/// returns false on any other abort or on an exception, which is logged. Each pass stamps
		/// the registration info, calls CheckLicense with licFlags and maps the result to a dialog
		/// and a regOption. Only RETRY resets licStatus to 0, so the loop ends either by PASS or by
		/// an abort exit.
		/// </summary>
		private bool checkForRegistration() 
		{
			bool retVal = false;
			try
			{
				int licStatus = 0;
				int attachmentStatus = 0;

				int licFlags = 0;
				bool isLicPresent = true;

				StartupFlowDialog dlg = new StartupFlowDialog();
				int regOption = Executive.REGISTRATION_ABORT;

				// On the first pass the loop runs because licStatus starts at 0 and regOption
				// starts at ABORT.
				while ((licStatus <= 0) && (regOption != Executive.REGISTRATION_PASS))
				{
					// Reset on every pass, so any case that sets nothing counts as an abort.
					regOption = Executive.REGISTRATION_ABORT;

					ImageSplashPage.ShowWorking(true);
					LicenseAgent.stampRegistrationInfo();

					attachmentStatus = LicenseAgent.CheckLicense(
					  licFlags, out licStatus);
					ImageSplashPage.ShowWorking(false);

					// Checked before licStatus. Retry here resets the license and sets restartApp
					// but leaves regOption at ABORT, so the loop ends and execute relaunches the
					// process.
					if(attachmentStatus == (int)LicenseAgent.LicenseAttachmentStatusCode.LICENSE_ATTACH_STATUS_UNINITIALIZED)
					{
						dlg.StatusCodes = new int[] { attachmentStatus, licStatus };
						dlg.State = StartupFlowDialog.LicenseStatus.BadLicenseStatus;
						if (dlg.ShowDialog() == DialogResult.Retry)
						{
							LicenseAgent.resetLicense();
							this.restartApp = true;
						}
					}
					else
					{
						switch(licStatus)
						{
							// This case and the ones that follow, up to SUBSCRIPTION_EXPIRED, only
							// show an error dialog; regOption stays ABORT, so the method ends
							// unless viewer mode was chosen.
							case (int)LicenseAgent.LicensingAPIError.PASSIVE_LIBRARY_INVALID_NIAG_HASH_OR_OFFLINE_CA_SIG:
							{
								dlg.StatusCodes = new int[] { attachmentStatus, licStatus };
								dlg.State = StartupFlowDialog.LicenseStatus.InvalidPassiveLibrary;
								dlg.ShowDialog();
								break;
							}
							case (int)LicenseAgent.LicensingAPIError.PASSIVE_LIBRARY_CORRUPT_OR_INTERNAL_ERROR:
							{
								dlg.StatusCodes = new int[] { attachmentStatus, licStatus };
								dlg.State = StartupFlowDialog.LicenseStatus.PassiveLibraryError;
								dlg.ShowDialog();
								break;
							}
							case (int)LicenseAgent.LicensingAPIError.PASSIVE_AGENT_FPC_HASH_NOT_LOADED:
							{
								dlg.StatusCodes = new int[] { attachmentStatus, licStatus };
								dlg.State = StartupFlowDialog.LicenseStatus.PassiveLicenseImportError;
								dlg.ShowDialog();
								break;
							}
							case (int)LicenseAgent.LicensingAPIError.INVALID_LICENSE:
							{
								dlg.StatusCodes = new int[] { attachmentStatus, licStatus };
								dlg.State = StartupFlowDialog.LicenseStatus.InvalidLibrary;
								if (dlg.ShowDialog() == DialogResult.Retry)
								{
									LicenseAgent.resetLicense();
									this.restartApp = true;
								}
								break;
							}
							case (int)LicenseAgent.LicensingAPIError.LIBRARY_CORRUPTED:
							{
								dlg.StatusCodes = new int[] { attachmentStatus, licStatus };
								dlg.State = StartupFlowDialog.LicenseStatus.LibraryError;
								if (dlg.ShowDialog() == DialogResult.Retry)
								{
									LicenseAgent.resetLicense();
									this.restartApp = true;
								}
								break;
							}
							// The clock and promo-code errors show their dialogs without
							// StatusCodes.
							case (int)LicenseAgent.LicensingAPIError.LICENSE_MANAGER_REQUEST_INVALID_TIME_NOT_SET:
							{
								dlg.State = StartupFlowDialog.LicenseStatus.BackDateError;
								dlg.ShowDialog();
								break;
							}
							case (int)LicenseAgent.LicensingAPIError.LICENSE_MANAGER_REQUEST_INVALID_TIME_BAD_BORN_ON_DATE:
							{
								dlg.State = StartupFlowDialog.LicenseStatus.BornOnDateFailed;
								dlg.ShowDialog();
								break;
							}
							case (int)LicenseAgent.LicensingAPIError.LICENSE_MANAGER_INVALID_PROMOTION_CODE:
							{
								dlg.State = StartupFlowDialog.LicenseStatus.PromoCodeInvalidError;
								dlg.ShowDialog();
								break;
							}
							case (int)LicenseAgent.LicensingAPIError.TRIAL_PROVISION_FAILED_LOCKED:
							{
								dlg.State = StartupFlowDialog.LicenseStatus.TrialActivationFailed;
								dlg.ShowDialog();
								break;
							}
							case (int)LicenseAgent.LicensingAPIError.SUBSCRIPTION_EXPIRED:
							{
								dlg.State = StartupFlowDialog.LicenseStatus.LicenseSubscriptionExpired;
								dlg.ShowDialog();
								break;
							}
							// saveRegistrationInfo is first tried with whatever the dialog already
							// holds, and the RegistrationRequired dialog is shown only while
							// saving fails. Abort leaves only the inner loop, with regOption set
							// to ABORT; a successful save leaves RETRY so the license is checked
							// again.
							case (int)LicenseAgent.LicensingAPIError.LICENSE_MANAGER_REQUEST_INVALID_INFO_MISSING:
							{
								regOption = Executive.REGISTRATION_RETRY;
								while (!LicenseAgent.saveRegistrationInfo(dlg.FirstName,
								  dlg.LastName, dlg.EmailAddress, dlg.Phone, dlg.Country))
								{
									dlg.State = StartupFlowDialog.LicenseStatus.RegistrationRequired;
									if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.Abort)
									{
										regOption = Executive.REGISTRATION_ABORT;
										break; // Return false and exit
									}
								}
								break; // Process registration 
							}
							// Retry here checks again with licFlags reset to 0.
							case (int)LicenseAgent.LicensingAPIError.NO_LIC_CORE_FILE:
							{
								dlg.State = StartupFlowDialog.LicenseStatus.Unlicensed_Offline;
								if (dlg.ShowDialog() == DialogResult.Retry)
								{
									regOption = Executive.REGISTRATION_RETRY;
									licFlags = 0;
								}
								break;
							}
							case (int)LicenseAgent.LicensingAPIError.NO_LICENSE:
							{
								regOption = this.processRegistration(dlg,
								  StartupFlowDialog.LicenseStatus.LeaseExpiredError, false);
								break;
							}
							// Only this case asks processRegistration to require registration info
							// first. If the user picked a trial or a promo code is stored, the
							// next CheckLicense call gets licFlags 1.
							case (int)LicenseAgent.LicensingAPIError.TRIAL_AVAILABLE:
							{
								regOption = this.processRegistration(dlg,
								  StartupFlowDialog.LicenseStatus.Unlicensed_TrialAvailable, true);
								if ((regOption == Executive.REGISTRATION_RETRY) &&
									(dlg.IsTrialSelected || this.promoCodePresent()))
								{
									licFlags = 1;
								}
								break;
							}
							// With licFlags 0, the continue-trial dialog appears when no promo
							// code is stored, or when one is stored and 7 or fewer days remain;
							// otherwise it retries at once with flag 1. Example: promo stored with
							// 10 days left skips the dialog, the next pass returns IN_TRIAL with
							// licFlags 1, and that reaches PASS. With 5 days left the dialog is
							// shown.
							case (int)LicenseAgent.LicensingAPIError.IN_TRIAL:
							{
								if (licFlags == 0)
								{
									bool isPromoCodePresent = this.promoCodePresent();
									int daysRemaining = LicenseAgent.TrialDaysRemaining;
									if (isPromoCodePresent == false || (isPromoCodePresent == true && daysRemaining <= 7))
									{
										dlg.TrialDaysRemaining = LicenseAgent.TrialDaysRemaining;
										regOption = this.processRegistration(dlg,
										  StartupFlowDialog.LicenseStatus.ContinueTrial, false);
										if ((regOption == Executive.REGISTRATION_RETRY) &&
											dlg.IsTrialSelected)
										{
											licFlags = 1;
										}
									}
									else
									{
										regOption = Executive.REGISTRATION_RETRY; // Skip trial expiration (Promo Code present).
										licFlags = 1;
									}
								}
								else
								{
									regOption = Executive.REGISTRATION_PASS;
								}
								break;
							}
							case (int)LicenseAgent.LicensingAPIError.TRIAL_EXPIRED:
							{
								regOption = this.processRegistration(dlg,
								  StartupFlowDialog.LicenseStatus.TrialExpired, false);
								break;
							}
							case (int)LicenseAgent.LicensingAPIError.TRIAL_NOT_AVAIL:
							{
								regOption = this.processRegistration(dlg,
								  StartupFlowDialog.LicenseStatus.Unlicensed_TrialUnavailable, false);
								break;
							}
							case (int)LicenseAgent.LicensingAPIError.MAX_CLIENTS_LICENSED:
							{
								regOption = this.processRegistration(dlg,
								  StartupFlowDialog.LicenseStatus.InstallLimit, false);
								break;
							}
							case (int)LicenseAgent.LicensingAPIError.LICENSE_DOES_NOT_MATCH_FPC:
							{
								regOption = this.processRegistration(dlg,
								  StartupFlowDialog.LicenseStatus.IncorrectLicense, false);
								break;
							}
							case (int)LicenseAgent.LicensingAPIError.LICENSE_NO_LONGER_VALID:
							{
								regOption = this.processRegistration(dlg,
								  StartupFlowDialog.LicenseStatus.LicenseReturnedError, false);
								break;
							}
							// Any other licStatus counts as a failure when attachmentStatus is
							// negative or licStatus is 0 or less, and as a pass otherwise.
							default:
							{
								if ((attachmentStatus < 0) || (licStatus <= 0))
								{
									dlg.StatusCodes = new int[] { attachmentStatus, licStatus };
									dlg.State = StartupFlowDialog.LicenseStatus.ActivationFailed;
									dlg.ShowDialog();
								}
								else
								{
									// isLicPresent becomes false after any RETRY, so the success
									// dialog appears only when this run activated the license; a
									// license valid at the first check launches silently.
									if (!isLicPresent)
									{
										dlg.State = StartupFlowDialog.LicenseStatus.ActivationSuccess;
										dlg.ShowDialog();
									}
									regOption = Executive.REGISTRATION_PASS;
									// Clears the stored promo code once the license passes.
									LicenseAgent.removePromoCode();
								}
								break;
							}
						}
					}
					// RETRY sets licStatus back to 0 so the while condition holds again even if
					// CheckLicense had returned a positive status.
					if (regOption == Executive.REGISTRATION_RETRY)
					{
						isLicPresent = false;
						licStatus = 0;
					}
					else
					{
						if (regOption == Executive.REGISTRATION_ABORT)
						{
							// Viewer mode lets the user go on without a license: the method
							// returns true and the loop ends.
							if (dlg.RunAsViewer)
							{
								retVal = true;
								break;
							}
							else
							{
								// An early return skips the two calls after the loop, but the
								// finally block still runs.
								return false;
							}
						}
						else
						{
							if (regOption == Executive.REGISTRATION_PASS)
							{
								retVal = true;
							}
						}
					}
				}
				// Reached only when the loop ends by PASS or by the viewer-mode break.
				LicenseAgent.clearCachedLicense();
				cacheLicenseProductID();
			}
			catch (Exception x)
			{
				// retVal keeps whatever value it had when the exception was thrown.
				SupportClass.WriteStackTrace(x, Console.Error);
			}
			finally
			{
				// Undoes stampRegistrationInfo on every exit path and hides the splash page.
				LicenseAgent.unstampRegistrationInfo();
				ImageSplashPage.SplashEnabled = false;
			}
			return retVal;
		}

		/// <summary>
		/// Shows the dialog in the given state and converts the user's choice into an outcome. PASS
		/// comes only from a successful offline certificate import. RETRY means a key, trial or
		/// promo code was recorded and the license agent must be asked again. ABORT covers
		/// cancellation and failures.
		/// </summary>
		private int processRegistration(StartupFlowDialog dlg, StartupFlowDialog.LicenseStatus state, bool checkForUserRegInfo)
		{
			if (checkForUserRegInfo)
			{
				// Uses the same save-then-prompt loop as the INFO_MISSING case, but an Abort here
				// leaves the method at once.
				if (!LicenseAgent.registrationInfoExists())
				{
					while (!LicenseAgent.saveRegistrationInfo(dlg.FirstName,
					  dlg.LastName, dlg.EmailAddress, dlg.Phone, dlg.Country))
					{
						dlg.State = StartupFlowDialog.LicenseStatus.RegistrationRequired;
						if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.Abort)
						{
							return Executive.REGISTRATION_ABORT;
						}
					}
				}
			}
			dlg.State = state;
			// Pre-fills the dialog with the license key the agent already holds, if there is one.
			String actlKey = LicenseAgent.LicenseKeyString;
			if (!String.IsNullOrWhiteSpace(actlKey))
			{
				dlg.LicenseKey = actlKey;
			}
			if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.Abort)
			{
				return Executive.REGISTRATION_ABORT;
			}
			else
			{
				// Offline path: the typed key is stored unless the user chose a trial, and the
				// user then provides a certificate. A null certificate means the user backed out.
				if (dlg.IsOfflineActivation) // Import certificate.
				{
					if (!dlg.IsTrialSelected)
					{
						actlKey = dlg.LicenseKey;
						LicenseAgent.storeLicenseKey(actlKey);
					}
					dlg.State = StartupFlowDialog.LicenseStatus.ActivateOfflineLicense;
					dlg.ShowDialog();
					String offlineCert = dlg.OfflineCertificate;
					if (offlineCert == null)
					{
						return Executive.REGISTRATION_ABORT;
					}
					else
					{
						// actlKey here is either the typed key or, for a trial, the key the agent
						// already held.
						if (!String.IsNullOrWhiteSpace(actlKey))
						{
							LicenseAgent.storeLicenseKey(actlKey);
						}

						int attachmentResult = 0;

						int setError = LicenseAgent.importOfflineCertificate(offlineCert,
						  out attachmentResult);

						// A negative value from either the import or the attachment means failure;
						// the two codes are shown so the user can report them.
						if ((setError < 0) || (attachmentResult < 0))
						{
							dlg.StatusCodes = new int[] { setError, attachmentResult };
							dlg.State = StartupFlowDialog.LicenseStatus.ImportCertficateFailed;
							dlg.ShowDialog();
							return Executive.REGISTRATION_ABORT;
						}
						else
						{
							dlg.State = StartupFlowDialog.LicenseStatus.ActivationSuccess;
							dlg.ShowDialog();
							// Success here skips another CheckLicense pass: the caller treats PASS
							// as final.
							return Executive.REGISTRATION_PASS;
						}
					}
				}
				else
				{
					// A trial or promo-code choice leads to RETRY. An entered promo code is
					// checked online: a valid code is stored; for an invalid one, anything but
					// Abort on the error dialog still falls through to RETRY without storing it. A
					// failed download aborts.
					if (dlg.IsTrialSelected || dlg.IsPromoCodeEntered)
					{
						if (dlg.IsPromoCodeEntered)
						{
							String aPromoCode = dlg.PromoCode;
							try
							{
								if (this.checkPromoCode(aPromoCode))
								{
									LicenseAgent.storePromoCode(aPromoCode);
								}
								else
								{
									dlg.State = StartupFlowDialog.LicenseStatus.PromoCodeInvalidError;
									if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.Abort)
									{
										return Executive.REGISTRATION_ABORT;
									}
								}
							}
							catch (Exception)
							{
								dlg.State = StartupFlowDialog.LicenseStatus.PromoCodeRetrievalFailure;
								dlg.ShowDialog();
								return Executive.REGISTRATION_ABORT;
							}
						}
						return Executive.REGISTRATION_RETRY;
					}
					else
					{
						// Online activation only stores the key; RETRY makes the next CheckLicense
						// pass do the activation. An empty key counts as an abort.
						if (!String.IsNullOrWhiteSpace(dlg.LicenseKey)) // Online Activation.
						{
							if (!LicenseAgent.storeLicenseKey(dlg.LicenseKey))
							{
								String aErrorMsg = LString.getLocalizedString("MSG_BOX_ERROR_STORING_LICENSE");
								String aTitle = LString.getLocalizedString("RENVONIX_ERROR");
								MessageBox.Show(aErrorMsg, aTitle,
								  MessageBoxButtons.OK, MessageBoxIcon.Error);
								return Executive.REGISTRATION_ABORT;
							}

							return Executive.REGISTRATION_RETRY;
						}
						else
						{
							return Executive.REGISTRATION_ABORT;
						}
					}
				}
			}
		}

		// Delete all files in temp directory.
		private void deleteTempFiles()
		{
			// The temp path comes from a static TempPath property found by reflection in the core
			// assembly. Only the top-level files are deleted, and subfolders stay. A file that
			// cannot be deleted is skipped, and any failure to find the path ends the method
			// quietly.
			try
			{
				String tempPath = (String)getCoreAssembly().GetType(
				  "com.renvonix.os.OSAdapter").GetProperty("TempPath",
				  BindingFlags.Static | BindingFlags.Public).GetValue(null, null);

				DirectoryInfo tempDir = new DirectoryInfo(tempPath);

				foreach (FileInfo aFile in tempDir.GetFiles())
				{
					try
					{
						aFile.Delete();
					}
					catch (Exception)
					{
					}
				}
			}
			catch(Exception)
			{
			}
		}
		
		private void execute()
		{
			try
			{
				// Gives LicenseAgent the version before the license check uses it.
				LicenseAgent.setInstalledVersion(getInstalledVersion());
                // checkForRegistration's finally and cleanUp both turn the splash page off again.
                ImageSplashPage.SplashEnabled = true;
				if (checkForRegistration()) 
				{
					launch();
				}
			}
			finally
			{
				// Runs even if launch throws; cleanUp comes before the restart so the splash and
				// termination steps finish first.
				cleanUp();
				if (restartApp == true)
				{
					STARTUPINFO sInfo = new STARTUPINFO();
					PROCESS_INFORMATION pInfo = new PROCESS_INFORMATION();
					SECURITY_ATTRIBUTES sAttribs = new SECURITY_ATTRIBUTES();

					// Creates an instance in started state and returns the process handle and thread handle
					String appname = Application.ExecutablePath;
					
					Kernel32.CreateProcess(
					  null, appname, ref sAttribs, ref sAttribs,
					  false, Kernel32.NORMAL_PRIORITY_CLASS, (IntPtr)0, null, ref sInfo, ref pInfo);
				}
			}
		}

		/// <summary>
		/// Loads the client assembly from the Program folder and invokes its static Main;
		/// exceptions thrown inside it arrive wrapped in TargetInvocationException, which Main
		/// unwraps.
		/// </summary>
		private void launch()
		{
			Assembly clientAssembly = Assembly.LoadFrom(
			  programDir.FullName + "\\" + RENVONIX_DLL_NAME); 
			  
			Type clientType = clientAssembly.GetType("com.renvonix.app.Client");

			MethodInfo main = clientType.GetMethod("Main");

			main.Invoke(null, new object[]{applicationArguments});
		}

		/// <summary>
		/// Copies the elements from startAt to the end. For example, ["-Y", "file"] with startAt 1
		/// gives ["file"]. When startAt is not less than the length, the previous value, empty at
		/// first, is kept.
		/// </summary>
		private void loadApplicationArguments(string[] arguments, int startAt)
		{
			if (startAt < arguments.Length)
			{
				applicationArguments = new string[arguments.Length-startAt];

				for (int i = 0; i < applicationArguments.Length; i++)
				{
					applicationArguments[i] = arguments[startAt+i];
				}
			}
		}

		/// <summary>
		/// The executable's file version; it names the per-version registry subkey and is given to
		/// LicenseAgent.
		/// </summary>
		public static string getInstalledVersion()
		{
			return FileVersionInfo.GetVersionInfo(
			  Assembly.GetExecutingAssembly().Location).FileVersion;
		}

		/// <summary>
		/// Creates the core ProductVersion type through its parameterless constructor and calls its
		/// ShortVersionNumber getter by name; any failure returns null.
		/// </summary>
		public static string getDisplayVersion()
		{
			string displayVersion = null;
			try
			{
				Type productVersionType = getCoreAssembly().GetType("com.renvonix.utils.ProductVersion");
				MethodInfo shortVersionNumberMethod = productVersionType.GetMethod("get_ShortVersionNumber");
				Object productVersionObject = productVersionType.GetConstructor(System.Type.EmptyTypes).Invoke(null);
				displayVersion = (string)shortVersionNumberMethod.Invoke(productVersionObject, null);
			}
			catch (Exception)
			{ // Do not stop execution (In case of a failure).
			}
			return displayVersion;
		}

		/// <summary>
		/// Same reflection path as getDisplayVersion but reads VersionQuad; a failure is written to
		/// debug output and gives null.
		/// </summary>
		public static string getProductVersion()
		{
			string productVersion = null;
			try
			{
				Type productVersionType = getCoreAssembly().GetType("com.renvonix.utils.ProductVersion");
				MethodInfo versionQuadMethod = productVersionType.GetMethod("get_VersionQuad");
				Object productVersionObject = productVersionType.GetConstructor(System.Type.EmptyTypes).Invoke(null);
				productVersion = (string)versionQuadMethod.Invoke(productVersionObject, null);
			}
			catch (Exception xException)
			{
				Debug.WriteLine(xException.ToString());
				// Do not stop execution (In case of a failure).
			}
			return productVersion;
		}

		/// <summary>
		/// Development mode is not supported; always returns false.
		/// </summary>
		public static bool Development
		{
			get 
			{
				return false;
			}
		}

		/// <summary>
		/// Reads the home path from the registry again instead of using homeDir, so it works inside
		/// the constructor before homeDir is set. A missing key raises NullReferenceException,
		/// which every caller here catches.
		/// </summary>
		private static Assembly getCoreAssembly()
		{
			return Assembly.LoadFrom((String)RENVONIX_REGISTRY_ROOT_KEY.OpenSubKey(
			RENVONIX_REGISTRY_KEY_PATH + "\\" + getInstalledVersion(), false).GetValue(HOME_DIRECTORY_VALUE)
			+ PROGRAM_DIRECTORY_NAME + Path.DirectorySeparatorChar + RENVONIX_CORE_DLL_NAME); 
			
		}

		/// <summary>
		/// Reports "64" or "32" for the operating system, or null if the query throws.
		/// </summary>
		private String OSPlatform
		{
			get
			{
				try
				{
					return (Environment.Is64BitOperatingSystem) ? "64" : "32";
				}
				catch(Exception xException)
				{
					Debug.WriteLine(xException.ToString());
					return null; // This information is not considered to be a blocker.
				}
			}
		}

		/// <summary>
		/// A pointer size of 8 bytes gives "64" and 4 bytes gives "32"; any other size gives null.
		/// </summary>
		private String ProcessPlatform
		{
			get
			{
				try
				{
					if (IntPtr.Size == 8)
					{
						return "64";
					}
					else
					{
						if (IntPtr.Size == 4)
						{
							return "32";
						}
					}
				}
				catch (Exception xException)
				{
					Debug.WriteLine(xException.ToString());
					return null; // This information is not considered to be a blocker.
				}
				return null; // This information is not considered to be a blocker.
			}
		}

		/// <summary>
		/// Reads the preferred driver name from the per-user display settings. The sentinel default
		/// tells a missing value apart from a stored one, and an empty string counts as absent. A
		/// missing key or subkey returns null, and a non-string value causes a cast exception that
		/// is logged and also yields null.
		/// </summary>
		private String DisplayAdapter
		{
			get
			{
				String preferredDriver = null;
				try
				{
					RegistryKey key = Registry.CurrentUser.OpenSubKey(RENVONIX_REGISTRY_KEY_PATH, false);
					if (key == null)
					{
						return null;
					}
					RegistryKey subKey = key.OpenSubKey(REG_DISPLAY, true);
					if (subKey == null)
					{
						return null;
					}
					String hwDriver = (String)(subKey.GetValue(REG_PREFERRED_HW_DRIVER_NAME, "not_found_default"));
					if (hwDriver is String && hwDriver.Length > 0 &&
						String.Compare(hwDriver, "not_found_default") != 0)
					{
						preferredDriver = hwDriver;
					}
				}
				catch (Exception xException)
				{
					Debug.WriteLine(xException.ToString());
					// Do Nothing: Default False.
				}
				return preferredDriver; // This information is not considered to be a blocker.
			}
		}

		private void onTerminate()
		{
		}

		/// <summary>
		/// Turns the raw command line into a switch-led array for run. Null or empty input becomes
		/// ["-Y"]. One argument not starting with '-' is taken as a file: it is forwarded to a
		/// running instance when allowed, and otherwise run as ["-Y", argument]. One argument
		/// starting with '-' is split into tokens as a packed command line. Two or more arguments
		/// pass through unchanged.
		/// </summary>
		private String[] preprocessArguments(String[] arguments, out bool proceed)
		{
			proceed = true;
			if (arguments == null)
			{
				return new String[]{"-Y"};
			}
			switch (arguments.Length)
			{
				case 0:
				{
					return new String[]{"-Y"};
				}
			
				case 1:
				{
					String argument = arguments[0];

					if (argument[0] != '-')
					{
						// Only when the UseExistingInstance preference allows it and another
						// instance is running; proceed becomes false when that instance accepts
						// the argument, and run then returns without doing anything.
						if (useExistingInstance() && InstanceRunning)
						{
							//replace the " caracter with "" caracter for files/path with spaces.
							String arg = stringReplace(argument, "\"", "");
							proceed = !invokeInstance(arg);
							if (!proceed)
							{ // For second instance.
							    return arguments;
							}
							else
							{
								return new String[]{"-Y", argument};
							}
						} // For first instance or if not using existing instance.
						return new String[]{"-Y", argument};
					}
					else
					{
						// Splits on whitespace outside quotes and treats quotes as delimiters.
						// Example: -X a "b c" becomes ["-X", "a", "b c"]. Text after an unclosed
						// quote is still added at the end.
						ArrayList paramArr = ArrayList.Synchronized(new ArrayList(10));
						bool hasQuote = false;
						String parameter = "";
						int len = argument.Length;
						char[] chrArray = new char[len];

						SupportClass.GetCharsFromString(argument, 0, len, chrArray, 0);
						for (int i = 0; i < len; i++)
						{
							char c = chrArray[i];
							
							if (char.IsWhiteSpace(c))
							{
								if (hasQuote)
								{
									parameter = parameter + c.ToString();
								}
								else
								{
									if (parameter.Length != 0)
									{
										paramArr.Add(parameter);
										parameter = "";
									}
								}
							}
							else
							{
								if (c == '\"')
								{ // Quote
									if (!hasQuote)
									{
										hasQuote = true;
									}
									else
									{ // Second Quote.
										// A closing quote adds the token even when it is empty, so
										// a pair of quotes with nothing between them adds an empty
										// string.
										paramArr.Add(parameter);
										parameter = "";
										hasQuote = false;
									}
								}
								else
								{
									parameter = parameter + c.ToString();
								}
							}
						}
						if (parameter.Length != 0)
						{
							paramArr.Add(parameter);
						}
						String[] paramStr = new String[paramArr.Count];
						paramArr.CopyTo(paramStr);
						return paramStr;
					}
				}
			}
			return arguments;
		}
		/// <summary>
		/// Replaces every occurrence by cutting at the first match and recursing on the rest.
		/// Example: removing quotes from "a" "b" gives a b. A source with no match is returned
		/// unchanged.
		/// </summary>
		private String stringReplace(string source, String stringToBeReplaced, String replaceWithString)
		{
			int nPos = source.IndexOf(stringToBeReplaced);
			String sResultStr;
			if (nPos >= 0)
			{
				String before, after = "";
				before = source.Substring(0, nPos);
				after = source.Substring(nPos + stringToBeReplaced.Length, source.Length - (nPos + stringToBeReplaced.Length));
				sResultStr = stringReplace(after, stringToBeReplaced, replaceWithString);
				sResultStr = before + replaceWithString + sResultStr;

				return sResultStr;
			}
			return source;
		}

		private void run(String[] arguments)
		{
			bool proceed;
			arguments = preprocessArguments(arguments, out proceed);
			if (!proceed)
			{
				return;
			}
			// After preprocessing, the first element must be exactly two characters starting with
			// '-'; the letter is matched regardless of case.
			if (arguments[0].Length != 2 || arguments[0][0] != '-')
			{
				throw new Exception("Invalid arguments");
			}
			switch (Char.ToUpper(arguments[0][1]))
			{
				// Needs a class name and a DLL base name. For example, -x Ns.Tool tools a loads
				// Program\\tools.dll and calls Ns.Tool.Main(["a"]).
				case 'X': // load an executable.  
					if (arguments.Length < 3)
					{
						throw new Exception("Missing argument");
					}
					else
					{						
						string className = arguments[1];
						string dllName = arguments[2];
						Assembly executiveAssembly = Assembly.LoadFrom(programDir.FullName + "\\" + dllName + ".dll"); 
						Type aType = executiveAssembly.GetType(className);
						loadApplicationArguments(arguments, 3);
						aType.GetMethod("Main").Invoke(null, new Object[]{ applicationArguments });
					}
					break;
				case 'Y':
					// Everything after -Y goes to the client Main; Singleton is the same instance
					// that run is called on.
					loadApplicationArguments(arguments, 1);
					Singleton.execute();
					break;
				default:
					throw new Exception("Invalid command switch");
			}
		}

		/// <summary>
		/// Defaults to true when the per-user key is missing or the value is not a string;
		/// otherwise only "yes", in any case, gives true.
		/// </summary>
		private bool useExistingInstance()
		{
			bool result = true;
			RegistryKey subKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey
				(RENVONIX_REGISTRY_KEY_PATH, false);
			if (subKey != null)
			{
				Object obj = subKey.GetValue(USE_EXISTING_INSTANCE_VALUE);
				if (obj is String)
				{
					result = VALUE_TRUE.ToUpper().Equals(((String)obj).ToUpper());
				}
			 }
			return result;
		}
		
		/// <summary>
		/// Builds CommonApplicationData, then the product name, then Lang, using
		/// DEFAULT_HOME_DIRECTORY_PATH as the base when the folder lookup fails. The folder is
		/// created if absent. Errors while building the path are rethrown as ApplicationException
		/// carrying only the message, and a failure in Create propagates.
		/// </summary>
		private System.IO.DirectoryInfo getResourceDir()
		{
			System.IO.DirectoryInfo localeDir = null;
			try
			{
				string commonApplicationDirPath = null;
				try
				{
					commonApplicationDirPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData);
				}
				catch (Exception exception)
				{
					Debug.WriteLine(exception);
				}

				commonApplicationDirPath = commonApplicationDirPath != null ? commonApplicationDirPath + Path.DirectorySeparatorChar + PRODUCT_NAME : DEFAULT_HOME_DIRECTORY_PATH;
				localeDir = new System.IO.DirectoryInfo(commonApplicationDirPath + Path.DirectorySeparatorChar + LOCALE_DIR_NAME);
			}
			catch (System.Exception stateExc)
			{
				throw new System.ApplicationException(stateExc.Message);
			}
			// Create the directory if it does not exist.
			if (localeDir != null && !(localeDir.Exists))
			{
				localeDir.Create();
			}
			return localeDir;
		}

		private DirectoryInfo getCommonApplicationProductDir()
		{
			// If the lookup throws, the empty base produces a path rooted at the current drive;
			// the directory is not created here.
			String commonApplicationDirPath = "";
			try
			{
				commonApplicationDirPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData);
			}
			catch (Exception exception)
			{
				Debug.WriteLine(exception); // Do Nothing.
			}
			return new DirectoryInfo(commonApplicationDirPath + Path.DirectorySeparatorChar + PRODUCT_NAME);
		}

		/// <summary>
		/// Downloads a semicolon-separated list from one of two addresses, chosen by whether the
		/// extra package is installed. Entries are trimmed, blanks are skipped, and the match
		/// ignores case: for example, the list "A1; b2;" accepts "B2". Network errors propagate to
		/// processRegistration, which shows PromoCodeRetrievalFailure.
		/// </summary>
		private bool checkPromoCode(string code)
		{
			string webURL = (LicenseAgent.isAtomPackageInstalled()) ? "https://www.cadvendor.example/update/0A3Dpcod.txt" :
			  "https://www.cadvendor.example/update/0ADpcod.txt";

			WebClient wc3 = new WebClient();
			// These ServicePointManager settings are process-wide and affect every later web
			// request in the process.
			ServicePointManager.Expect100Continue = true;
			ServicePointManager.DefaultConnectionLimit = 9999;
			ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls
			  | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;

			Stream resultStr = wc3.OpenRead(webURL);
			String listDataStr = null;
			using (StreamReader sr_read = new StreamReader(resultStr))
			{
				listDataStr = sr_read.ReadToEnd();
			}
			if (!String.IsNullOrWhiteSpace(listDataStr))
			{
				String[] aPromoCodesArr = listDataStr.Split(';')
				  .Select(sValue => sValue.Trim()).ToArray();

				foreach (String aPromoCode in aPromoCodesArr)
				{
					if (!String.IsNullOrWhiteSpace(aPromoCode))
					{
						if (string.Equals(code, aPromoCode,
							StringComparison.OrdinalIgnoreCase))
						{
							return true;
						}
					}
				}
			}
			return false;
		}

		private bool promoCodePresent()
		{
			return LicenseAgent.isPromoCodePresent();
		}

		/// <summary>
		/// Trims one trailing backslash, creates the directory if it is missing, and returns the
		/// trimmed path; null is returned unchanged.
		/// </summary>
		private static string checkDirectory(string directoryPath)
		{
			if (directoryPath != null)
			{
				if (directoryPath.EndsWith("\\"))
				{
					directoryPath = directoryPath.Substring(0, directoryPath.Length - 1);
				}
				DirectoryInfo dir = new DirectoryInfo(directoryPath);
				if (!dir.Exists)
				{
					dir.Create();
				}
			}
			return directoryPath;
		}
	}

}
