/*
 * Wraps the Windows Credential Manager and credential UI APIs, declaring the native constants and
 * the Advapi32 and credui entry points. On top of them it offers enumeration and deletion.
 * getCredentials calls CredEnumerate, copies each native structure into a managed Credential, then
 * frees the native buffer. removeCredential deletes one credential by target name and type. Main
 * is a small console tool that either lists the credentials matching filters (-l) or removes every
 * credential matching each filter (-r), calling getCredentials before removeCredential.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using com.renvonix.utils.windows;
namespace com.renvonix.os
	{
	public class CredentialManager
		{
		/// <summary>
		/// Static fields initialise in textual order. Fields derived from others, such as the
		/// wildcard name length, the CREDUI_* lengths and NERR_PasswordExpired, must stay below
		/// their sources or they would read default values.
		/// </summary>
		public static int CRED_MAX_STRING_LENGTH = 256;
		public static int CRED_MAX_USERNAME_LENGTH = 513;
		public static int CRED_MAX_GENERIC_TARGET_NAME_LENGTH = 32767;
		/// <summary>
		/// 256 + 80 + 1 gives 337, one more than CREDUI_MAX_DOMAIN_TARGET_LENGTH (256 + 80 = 336).
		/// </summary>
		public static int CRED_MAX_DOMAIN_TARGET_NAME_LENGTH = 256 + 80 + 1;
		public static int CRED_MAX_VALUE_SIZE = 256;
		public static int CRED_MAX_ATTRIBUTES = 64;
		public static string CRED_SESSION_WILDCARD_NAME = "*Session";
		/// <summary>
		/// Equals 8, the character count of the wildcard name above.
		/// </summary>
		public static int CRED_SESSION_WILDCARD_NAME_LENGTH = CRED_SESSION_WILDCARD_NAME.Length;
		public static string CRED_PASSPORT_WILDCARD = "Passport.Net\\*";
		public static int CRED_FLAGS_PROMPT_NOW = 2;
		public static int CRED_FLAGS_USERNAME_TARGET = 4;
		public static int CRED_FLAGS_PERSIST_CRED_BLOB = 8;
		/// <summary>
		/// 14 is the OR of the three flag bits 2, 4 and 8.
		/// </summary>
		public static int CRED_FLAGS_VALID_FLAGS = 14;
		public static int CRED_TYPE_GENERIC = 1;
		public static int CRED_TYPE_DOMAIN_PASSWORD = 2;
		public static int CRED_TYPE_DOMAIN_CERTIFICATE = 3;
		public static int CRED_TYPE_DOMAIN_VISIBLE_PASSWORD = 4;
		public static int CRED_TYPE_MAXIMUM = 5;
		public static int CRED_MAX_CREDENTIAL_BLOB_SIZE = 512;
		public static int CRED_PERSIST_NONE = 0;
		public static int CRED_PERSIST_SESSION = 1;
		public static int CRED_PERSIST_LOCAL_MACHINE = 2;
		public static int CRED_PERSIST_ENTERPRISE = 3;
		public static int CRED_TI_SERVER_FORMAT_UNKNOWN = 1;
		public static int CRED_TI_DOMAIN_FORMAT_UNKNOWN = 2;
		public static int CRED_TI_ONLY_PASSWORD_REQUIRED = 4;
		public static int CRED_TI_USERNAME_TARGET = 8;
		public static int CRED_TI_CREATE_EXPLICIT_CRED = 16;
		public static int CRED_TI_WORKGROUP_MEMBER = 32;
		/// <summary>
		/// 63 combines all six CRED_TI_* bits from 1 through 32.
		/// </summary>
		public static int CRED_TI_VALID_FLAGS = 63;
		public static int CERT_HASH_LENGTH = 20;
		public static int NNLEN = 80;
		public static int CREDUI_MAX_MESSAGE_LENGTH = 32767;
		public static int CREDUI_MAX_CAPTION_LENGTH = 128;
		public static int CREDUI_MAX_GENERIC_TARGET_LENGTH = CRED_MAX_GENERIC_TARGET_NAME_LENGTH;
		public static int CREDUI_MAX_DOMAIN_TARGET_LENGTH = CRED_MAX_STRING_LENGTH + NNLEN;
		public static int CREDUI_MAX_USERNAME_LENGTH = CRED_MAX_USERNAME_LENGTH;
		/// <summary>
		/// 512 / 2 gives 256, so 256 UTF-16 characters at 2 bytes each fill the 512-byte blob.
		/// </summary>
		public static int CREDUI_MAX_PASSWORD_LENGTH = CRED_MAX_CREDENTIAL_BLOB_SIZE / 2;
		public static int CREDUI_FLAGS_INCORRECT_PASSWORD = 1;
		public static int CREDUI_FLAGS_DO_NOT_PERSIST = 2;
		public static int CREDUI_FLAGS_REQUEST_ADMINISTRATOR = 4;
		public static int CREDUI_FLAGS_EXCLUDE_CERTIFICATES = 8;
		public static int CREDUI_FLAGS_REQUIRE_CERTIFICATE = 16;
		public static int CREDUI_FLAGS_SHOW_SAVE_CHECK_BOX = 64;
		public static int CREDUI_FLAGS_ALWAYS_SHOW_UI = 128;
		public static int CREDUI_FLAGS_REQUIRE_SMARTCARD = 256;
		public static int CREDUI_FLAGS_PASSWORD_ONLY_OK = 512;
		public static int CREDUI_FLAGS_VALIDATE_USERNAME = 1024;
		public static int CREDUI_FLAGS_COMPLETE_USERNAME = 2048;
		public static int CREDUI_FLAGS_PERSIST = 4096;
		public static int CREDUI_FLAGS_SERVER_CREDENTIAL = 16384;
		public static int CREDUI_FLAGS_EXPECT_CONFIRMATION = 131072;
		public static int CREDUI_FLAGS_GENERIC_CREDENTIALS = 262144;
		public static int CREDUI_FLAGS_USERNAME_TARGET_CREDENTIALS = 524288;
		public static int CREDUI_FLAGS_KEEP_USERNAME = 1048576;
		public static int STATUS_LOGON_FAILURE = -1073741715;
		public static int STATUS_WRONG_PASSWORD = -1073741718;
		public static int STATUS_PASSWORD_EXPIRED = -1073741711;
		public static int STATUS_PASSWORD_MUST_CHANGE = -1073741276;
		public static int STATUS_ACCESS_DENIED = -1073741790;
		public static int STATUS_DOWNGRADE_DETECTED = -1073740920;
		public static int NERR_BASE = 2100;
		/// <summary>
		/// 2100 + 142 = 2242.
		/// </summary>
		public static int NERR_PasswordExpired = NERR_BASE + 142;
		public static int ERROR_NOT_FOUND = 1168;
		/// <summary>
		/// SetLastError = true lets callers read the native error with Marshal.GetLastWin32Error
		/// right after a false return, as getCredentials and removeCredential do.
		/// </summary>
		[DllImport("Advapi32", SetLastError = true, CharSet = CharSet.Unicode)]
		public static extern bool CredDelete(string name, int type, int flags);
		/// <summary>
		/// Count and Credentials are one-element arrays. They receive the number of matches and the
		/// pointer to the native array of credential pointers.
		/// </summary>
		[DllImport("Advapi32", SetLastError = true, CharSet = CharSet.Unicode)]
		public static extern bool CredEnumerate(string Filter, int Flags, int[] Count, IntPtr[] Credentials);
		[DllImport("Advapi32", SetLastError = true, CharSet = CharSet.Unicode)]
		public static extern void CredFree(IntPtr Buffer);
		[DllImport("Advapi32", SetLastError = true, CharSet = CharSet.Unicode)]
		public static extern bool CredGetSessionTypes(int[] MaximumPersistCount, int[] MaximumPersist);
		[DllImport("Advapi32", SetLastError = true, CharSet = CharSet.Unicode)]
		public static extern bool CredGetTargetInfo(string TargetName, int Flags, int TargetInfo);
		[DllImport("Advapi32", SetLastError = true, CharSet = CharSet.Unicode)]
		public static extern bool CredMarshalCredential(int CredType, int Credential, int MarshaledCredential);
		[DllImport("Advapi32", SetLastError = true, CharSet = CharSet.Unicode)]
		public static extern bool CredRead(string TargetName, int Type, int Flags, int[] Credential);
		[DllImport("Advapi32", SetLastError = true, CharSet = CharSet.Unicode)]
		public static extern bool CredReadDomainCredentials(_CREDENTIAL_TARGET_INFORMATION TargetInfo, int Flags, int[] Count, int Credentials);
		[DllImport("Advapi32", SetLastError = true, CharSet = CharSet.Unicode)]
		public static extern bool CredRename(string OldTargetName, string NewTargetName, int Type, int Flags);
		[DllImport("Advapi32", SetLastError = true, CharSet = CharSet.Unicode)]
		public static extern bool CredUnMarshalCredential(string MarshaledCredential, int[] CredType, int[] Credential);
		[DllImport("Advapi32", SetLastError = true, CharSet = CharSet.Unicode)]
		public static extern bool CredWrite(_CREDENTIAL Credential, int Flags);
		[DllImport("Advapi32", SetLastError = true, CharSet = CharSet.Unicode)]
		public static extern bool CredWriteDomainCredentials(_CREDENTIAL_TARGET_INFORMATION TargetInfo, _CREDENTIAL Credential, int Flags);
		[DllImport("credui", SetLastError = true, CharSet = CharSet.Unicode)]
		public static extern int CredUIPromptForCredentials(_CREDUI_INFO pUiInfo, string pszTargetName, int Reserved, int dwAuthError, string[] pszUserName, int ulUserNameMaxChars, string[] pszPassword, int ulPasswordMaxChars, bool[] pfSave, int dwFlags);
		[DllImport("credui", SetLastError = true, CharSet = CharSet.Unicode)]
		public static extern int CredUIParseUserName(string pszUserName, string[] pszUser, int ulUserMaxChars, string[] pszDomain, int ulDomainMaxChars);
		[DllImport("credui", SetLastError = true, CharSet = CharSet.Unicode)]
		public static extern int CredUICmdLinePromptForCredentials(string pszTargetName, int Reserved, int dwAuthError, string[] pszUserName, int ulUserMaxChars, string[] pszPassword, int ulPasswordMaxChars, bool[] pfSave, int dwFlags);
		[DllImport("credui", SetLastError = true, CharSet = CharSet.Unicode)]
		public static extern int CredUIConfirmCredentials(string pszTargetName, bool bConfirm);
		public CredentialManager()
			{
			}
		/// <summary>
		/// A null filter enumerates every credential.
		/// </summary>
		public virtual Credential[] getCredentials()
			{
			return getCredentials(null);
			}
		public virtual Credential[] getCredentials(string filter)
			{
			// Element 0 starts as IntPtr.Zero, so the finally block frees only a buffer that
			// CredEnumerate actually returned. Both the early return and thrown exceptions pass
			// through the free.
			IntPtr[] credentialBuffer = new IntPtr[1];
			int[] count = new int[1];
			Credential[] credentials = new Credential[0];
			try
				{
				int flags = 0;
				if (!CredEnumerate(filter, flags, count, credentialBuffer))
					{
					// Finding no match is not an error here. The empty array created at the start
					// is returned, and the finally block still runs.
					if (Marshal.GetLastWin32Error() == ERROR_NOT_FOUND)
						{
						return credentials;
						}
					throw new Win32Exception(Marshal.GetLastWin32Error());
					}
				credentials = new Credential[count[0]];
				for (int i = 0; i < count[0]; i++)
					{
					// Entry i of the returned pointer array sits at offset i * IntPtr.Size. Each
					// structure is copied to managed memory before the buffer is freed.
					_CREDENTIAL credential = (_CREDENTIAL)Marshal.PtrToStructure(Marshal.ReadIntPtr(credentialBuffer[0], i * IntPtr.Size), typeof(_CREDENTIAL));
					// If building an element throws, the partly filled array is dropped and the
					// buffer is still freed.
					credentials[i] = new Credential(credential);
					}
				}
			finally
				{
				if (credentialBuffer[0] != IntPtr.Zero)
					{
					CredFree(credentialBuffer[0]);
					}
				}
			return credentials;
			}
		/// <summary>
		/// Uses the credential's TargetName and Type as the key for CredDelete. Throws
		/// Win32Exception with the native error when deletion fails.
		/// </summary>
		public virtual void removeCredential(Credential credential)
			{
			if (!CredDelete(credential.TargetName, credential.Type, 0))
				{
				throw new Win32Exception(Marshal.GetLastWin32Error());
				}
			}
		/// <summary>
		/// Prints a header with the filter and match count, then each credential's ToString
		/// separated by blank lines. A null filter prints as an empty string in the header.
		/// </summary>
		private void listCredentials(string filter)
			{
			Credential[] array = getCredentials(filter);
			Console.Out.WriteLine("Credentials matching filter " + filter + " (" + array.Length + "):");
			for (int i = 0; i < array.Length; i++)
				{
				Console.Out.WriteLine();
				Console.Out.WriteLine((object)array[i]);
				}
			}
		[STAThread]
		public static void Main(string[] args)
			{
			// printUsageAndExit ends the process, so args[0] below is read only when at least one
			// argument exists.
			if (args.Length == 0)
				{
				printUsageAndExit();
				}
			CredentialManager credentialManager = new CredentialManager();
			string text = args[0];
			if (text.Equals("-l"))
				{
				try
					{
					// With filters, each one is listed in turn. A single try surrounds the whole
					// loop, so an exception stops the remaining filters.
					if (args.Length == 1)
						{
						credentialManager.listCredentials(null);
						}
					else
						{
						for (int i = 1; i < args.Length; i++)
							{
							string filter = args[i];
							credentialManager.listCredentials(filter);
							Console.Out.WriteLine();
							}
						}
					}
				catch (Exception thr)
					{
					Console.Error.WriteLine("Error retrieving credentials:");
					SupportClass.WriteStackTrace(thr, Console.Error);
					}
				}
			else
				{
				// Any first argument other than -l must be -r followed by at least one filter.
				// Otherwise usage is printed and the process ends.
				if (!text.Equals("-r") || args.Length <= 1)
					{
					printUsageAndExit();
					return;
					}
				for (int j = 1; j < args.Length; j++)
					{
					string filter2 = args[j];
					// Each filter has its own try. A failure while enumerating or deleting for one
					// filter is reported and the next filter is still processed. Deletions already
					// made for that filter stay done.
					try
						{
						Credential[] credentials = credentialManager.getCredentials(filter2);
						foreach (Credential credential in credentials)
							{
							Console.Out.WriteLine("Removing " + credential.TargetName + "...");
							credentialManager.removeCredential(credential);
							}
						}
					catch (Exception thr2)
						{
						Console.Error.WriteLine("Error retrieving Passport credentials:");
						SupportClass.WriteStackTrace(thr2, Console.Error);
						}
					}
				}
			}
		/// <summary>
		/// Exits with status 0 after printing, whether reached from missing or from unrecognised
		/// arguments.
		/// </summary>
		public static void printUsageAndExit()
			{
			Console.Out.WriteLine("Usage: jview com.renvonix.os.CredentialManager (-l [credential1 [credential2...]] | -r credential1 [credential2...])");
			Console.Out.WriteLine("   -l                               List all credentials");
			Console.Out.WriteLine("   -l filter1 [filter2...]          List the credentials matching the given filters");
			Console.Out.WriteLine("   -r credential1 [credential2...]  Remove the given credentials");
			Environment.Exit(0);
			}
		}
	}
