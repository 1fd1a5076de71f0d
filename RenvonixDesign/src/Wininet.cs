using System;
using System.Runtime.InteropServices;
using System.Text;

/// <summary>
/// wininet functions and constants the program calls. On Windows they call wininet; elsewhere
/// (no wininet) the HTTP calls fail with ERROR_NOT_SUPPORTED, and InternetGetConnectedState
/// answers from the machine's network interfaces.
/// </summary>
public class Wininet
{
	public const int ERROR_SUCCESS = 0;
	public const int ERROR_NOT_SUPPORTED = 50;
	public const int ERROR_INSUFFICIENT_BUFFER = 122;
	public const int ERROR_CANCELLED = 1223;
	public const int ERROR_INTERNET_INCORRECT_PASSWORD = 12014;
	public const int ERROR_INTERNET_FORCE_RETRY = 12032;
	public const int ERROR_INTERNET_SEC_CERT_DATE_INVALID = 12037;
	public const int ERROR_INTERNET_SEC_CERT_CN_INVALID = 12038;
	public const int ERROR_INTERNET_CLIENT_AUTH_CERT_NEEDED = 12044;
	public const int ERROR_INTERNET_INVALID_CA = 12045;
	public const int ERROR_INTERNET_SEC_CERT_ERRORS = 12055;
	public const int ERROR_INTERNET_SEC_CERT_NO_REV = 12056;
	public const int ERROR_INTERNET_SEC_CERT_REV_FAILED = 12057;
	public const int ERROR_HTTP_HEADER_NOT_FOUND = 12150;

	public const int FLAGS_ERROR_UI_FILTER_FOR_ERRORS = 0x01;
	public const int FLAGS_ERROR_UI_FLAGS_CHANGE_OPTIONS = 0x02;
	public const int FLAGS_ERROR_UI_FLAGS_GENERATE_DATA = 0x04;

	public const int HTTP_ADDREQ_FLAG_ADD = 0x20000000;
	/// <summary>
	/// 0x80000000 does not fit an int, so unchecked keeps the bits. The value is int.MinValue.
	/// </summary>
	public const int HTTP_ADDREQ_FLAG_REPLACE = unchecked((int) 0x80000000);

	public const int HTTP_QUERY_CONTENT_LENGTH = 5;
	public const int HTTP_QUERY_STATUS_CODE = 19;
	public const int HTTP_QUERY_RAW_HEADERS_CRLF = 22;
	public const int HTTP_QUERY_LOCATION = 33;
	/// <summary>
	/// Or'ed into an info level to get the value as a number. For example, HTTP_QUERY_STATUS_CODE |
	/// HTTP_QUERY_FLAG_NUMBER = 0x20000013, which pairs with the int[] overload of HttpQueryInfo.
	/// It shares its bits with HTTP_ADDREQ_FLAG_ADD but applies to a different call.
	/// </summary>
	public const int HTTP_QUERY_FLAG_NUMBER = 0x20000000;

	public const int HTTP_STATUS_OK = 200;
	public const int HTTP_STATUS_MOVED = 301;
	public const int HTTP_STATUS_REDIRECT = 302;
	public const int HTTP_STATUS_REDIRECT_METHOD = 303;
	public const int HTTP_STATUS_DENIED = 401;
	public const int HTTP_STATUS_PROXY_AUTH_REQ = 407;

	public const int ICU_ESCAPE = unchecked((int) 0x80000000);

	public const int INTERNET_FLAG_PRAGMA_NOCACHE = 0x00000100;
	public const int INTERNET_FLAG_IGNORE_CERT_CN_INVALID = 0x00001000;
	public const int INTERNET_FLAG_IGNORE_CERT_DATE_INVALID = 0x00002000;
	public const int INTERNET_FLAG_IGNORE_REDIRECT_TO_HTTPS = 0x00004000;
	public const int INTERNET_FLAG_IGNORE_REDIRECT_TO_HTTP = 0x00008000;
	public const int INTERNET_FLAG_KEEP_CONNECTION = 0x00400000;
	public const int INTERNET_FLAG_SECURE = 0x00800000;
	public const int INTERNET_FLAG_NO_CACHE_WRITE = 0x04000000;

	public const int INTERNET_OPEN_TYPE_PRECONFIG = 0;
	public const int INTERNET_OPTION_CONNECT_TIMEOUT = 2;
	public const int INTERNET_OPTION_SECURITY_FLAGS = 31;
	public const int INTERNET_OPTION_PROXY_USERNAME = 43;
	public const int INTERNET_OPTION_PROXY_PASSWORD = 44;
	public const int INTERNET_SERVICE_HTTP = 3;
	public const int SECURITY_FLAG_IGNORE_UNKNOWN_CA = 0x00000100;

	/// <summary>
	/// Field order and types mirror the native structure and must not change. Auto gives wide
	/// strings on Windows. dwStructSize has to hold the marshalled size before the struct is
	/// passed.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
	public struct URL_COMPONENTS
	{
		public uint dwStructSize;
		public string szScheme;
		public uint dwSchemeLength;
		public int nScheme;
		public string szHostName;
		public uint dwHostNameLength;
		/// <summary>
		/// Ports from 32768 to 65535 read as negative here. Mask with 0xFFFF to get the real
		/// number, so -1 gives 65535.
		/// </summary>
		public short nPort;
		public string szUserName;
		public uint dwUserNameLength;
		public string szPassword;
		public uint dwPasswordLength;
		public string szUrlPath;
		public uint dwUrlPathLength;
		public string szExtraInfo;
		public uint dwExtraInfoLength;
	}

	/// <summary>
	/// Read once per process. Only Win32NT counts as Windows.
	/// </summary>
	private static readonly bool IsWindows = Environment.OSVersion.Platform == PlatformID.Win32NT;

	/// <summary>
	/// Kept per thread so a failure on one thread is not reported by GetLastError on another, as
	/// with the native last error. Only fail() writes it and nothing clears it, so once set it
	/// stays ERROR_NOT_SUPPORTED.
	/// </summary>
	[ThreadStatic]
	private static int lastError;

	/// <summary>
	/// Returns false so it can stand as the other branch of a bool ternary.
	/// </summary>
	private static bool fail()
	{
		lastError = ERROR_NOT_SUPPORTED;
		return false;
	}

	/// <summary>
	/// IntPtr.Zero is the handle wininet itself returns on failure, so callers need only one check.
	/// </summary>
	private static IntPtr failHandle()
	{
		fail();
		return IntPtr.Zero;
	}

	/// <summary>True when some network interface other than loopback is up.</summary>
	public static bool InternetGetConnectedState(int[] lpdwFlags, int dwReserved)
	{
		if (IsWindows)
			return NativeMethods.InternetGetConnectedState(lpdwFlags, dwReserved);
		// lpdwFlags needs at least one element. No connection-type bits are known off Windows, so
		// the flags report none.
		lpdwFlags[0] = 0;
		return System.Net.NetworkInformation.NetworkInterface.GetIsNetworkAvailable();
	}

	public static IntPtr InternetOpen(string lpszAgent, int dwAccessType, string lpszProxyName, string lpszProxyBypass, int dwFlags)
	{
		return IsWindows ? NativeMethods.InternetOpen(lpszAgent, dwAccessType, lpszProxyName, lpszProxyBypass, dwFlags) : failHandle();
	}

	public static IntPtr InternetConnect(IntPtr hInternet, string lpszServerName, int nServerPort, string lpszUsername, string lpszPassword, int dwService, int dwFlags, int dwContext)
	{
		return IsWindows ? NativeMethods.InternetConnect(hInternet, lpszServerName, nServerPort, lpszUsername, lpszPassword, dwService, dwFlags, dwContext) : failHandle();
	}

	public static IntPtr HttpOpenRequest(IntPtr hConnect, string lpszVerb, string lpszObjectName, string lpszVersion, string lpszReferer, int lplpszAcceptTypes, int dwFlags, int dwContext)
	{
		return IsWindows ? NativeMethods.HttpOpenRequest(hConnect, lpszVerb, lpszObjectName, lpszVersion, lpszReferer, lplpszAcceptTypes, dwFlags, dwContext) : failHandle();
	}

	public static bool HttpAddRequestHeaders(IntPtr hRequest, string lpszHeaders, int dwHeadersLength, int dwModifiers)
	{
		return IsWindows ? NativeMethods.HttpAddRequestHeaders(hRequest, lpszHeaders, dwHeadersLength, dwModifiers) : fail();
	}

	public static bool HttpSendRequest(IntPtr hRequest, string lpszHeaders, int dwHeadersLength, IntPtr lpOptional, int dwOptionalLength)
	{
		return IsWindows ? NativeMethods.HttpSendRequest(hRequest, lpszHeaders, dwHeadersLength, lpOptional, dwOptionalLength) : fail();
	}

	/// <summary>Queries a header into the buffer at the given address (an int, as the callers pass it).</summary>
	public static bool HttpQueryInfo(IntPtr hRequest, int dwInfoLevel, int lpvBuffer, int[] lpdwBufferLength, int[] lpdwIndex)
	{
		// The int address is widened into an IntPtr for the native call.
		return IsWindows ? NativeMethods.HttpQueryInfo(hRequest, dwInfoLevel, new IntPtr(lpvBuffer), lpdwBufferLength, lpdwIndex) : fail();
	}

	/// <summary>Queries a numeric header into the first element of the buffer.</summary>
	public static bool HttpQueryInfo(IntPtr hRequest, int dwInfoLevel, int[] lpvBuffer, int[] lpdwBufferLength, int[] lpdwIndex)
	{
		return IsWindows ? NativeMethods.HttpQueryInfo(hRequest, dwInfoLevel, lpvBuffer, lpdwBufferLength, lpdwIndex) : fail();
	}

	public static bool InternetReadFile(IntPtr hFile, IntPtr lpBuffer, int dwNumberOfBytesToRead, int[] lpdwNumberOfBytesRead)
	{
		return IsWindows ? NativeMethods.InternetReadFile(hFile, lpBuffer, dwNumberOfBytesToRead, lpdwNumberOfBytesRead) : fail();
	}

	public static bool InternetSetOption(IntPtr hInternet, int dwOption, IntPtr lpBuffer, int dwBufferLength)
	{
		return IsWindows ? NativeMethods.InternetSetOption(hInternet, dwOption, lpBuffer, dwBufferLength) : fail();
	}

	public static bool InternetCrackUrl(string lpszUrl, int dwUrlLength, int dwFlags, ref URL_COMPONENTS lpUrlComponents)
	{
		return IsWindows ? NativeMethods.InternetCrackUrl(lpszUrl, dwUrlLength, dwFlags, ref lpUrlComponents) : fail();
	}

	public static bool InternetGetCookie(string lpszUrl, string lpszCookieName, StringBuilder lpszCookieData, int[] lpdwSize)
	{
		return IsWindows ? NativeMethods.InternetGetCookie(lpszUrl, lpszCookieName, lpszCookieData, lpdwSize) : fail();
	}

	public static bool InternetSetCookie(string lpszUrl, string lpszCookieName, string lpszCookieData)
	{
		return IsWindows ? NativeMethods.InternetSetCookie(lpszUrl, lpszCookieName, lpszCookieData) : fail();
	}

	public static int InternetErrorDlg(int hWnd, IntPtr hRequest, int dwError, int dwFlags, int lppvData)
	{
		// Off Windows this answers as if the user had closed the dialog, and leaves lastError
		// untouched.
		return IsWindows ? NativeMethods.InternetErrorDlg(hWnd, hRequest, dwError, dwFlags, lppvData) : ERROR_CANCELLED;
	}

	public static bool InternetCloseHandle(IntPtr hInternet)
	{
		return IsWindows ? NativeMethods.InternetCloseHandle(hInternet) : fail();
	}

	/// <summary>The error code of the last failed call on this thread.</summary>
	public static int GetLastError()
	{
		// This reads the code stored because every import sets SetLastError. Read it right after
		// the failing call, before any other platform call on this thread replaces it.
		return IsWindows ? Marshal.GetLastWin32Error() : lastError;
	}

	/// <summary>The system's text for an error code.</summary>
	public static string formatMessage(int errorCode)
	{
		// Uses the runtime's lookup of the system message text for the code.
		return new System.ComponentModel.Win32Exception(errorCode).Message;
	}

	/// <summary>
	/// Each import binds only on its first call, and every wrapper checks IsWindows before calling,
	/// so wininet is never looked up where it does not exist. CharSet.Auto picks the wide-character
	/// entry points on Windows.
	/// </summary>
	private static class NativeMethods
	{
		[DllImport("wininet", SetLastError = true)]
		internal static extern bool InternetGetConnectedState(int[] lpdwFlags, int dwReserved);
		[DllImport("wininet", SetLastError = true, CharSet = CharSet.Auto)]
		internal static extern IntPtr InternetOpen(string lpszAgent, int dwAccessType, string lpszProxyName, string lpszProxyBypass, int dwFlags);
		[DllImport("wininet", SetLastError = true, CharSet = CharSet.Auto)]
		internal static extern IntPtr InternetConnect(IntPtr hInternet, string lpszServerName, int nServerPort, string lpszUsername, string lpszPassword, int dwService, int dwFlags, int dwContext);
		[DllImport("wininet", SetLastError = true, CharSet = CharSet.Auto)]
		internal static extern IntPtr HttpOpenRequest(IntPtr hConnect, string lpszVerb, string lpszObjectName, string lpszVersion, string lpszReferer, int lplpszAcceptTypes, int dwFlags, int dwContext);
		[DllImport("wininet", SetLastError = true, CharSet = CharSet.Auto)]
		internal static extern bool HttpAddRequestHeaders(IntPtr hRequest, string lpszHeaders, int dwHeadersLength, int dwModifiers);
		[DllImport("wininet", SetLastError = true, CharSet = CharSet.Auto)]
		internal static extern bool HttpSendRequest(IntPtr hRequest, string lpszHeaders, int dwHeadersLength, IntPtr lpOptional, int dwOptionalLength);
		[DllImport("wininet", SetLastError = true, CharSet = CharSet.Auto)]
		internal static extern bool HttpQueryInfo(IntPtr hRequest, int dwInfoLevel, IntPtr lpvBuffer, int[] lpdwBufferLength, int[] lpdwIndex);
		[DllImport("wininet", SetLastError = true, CharSet = CharSet.Auto)]
		internal static extern bool HttpQueryInfo(IntPtr hRequest, int dwInfoLevel, int[] lpvBuffer, int[] lpdwBufferLength, int[] lpdwIndex);
		[DllImport("wininet", SetLastError = true)]
		internal static extern bool InternetReadFile(IntPtr hFile, IntPtr lpBuffer, int dwNumberOfBytesToRead, int[] lpdwNumberOfBytesRead);
		[DllImport("wininet", SetLastError = true, CharSet = CharSet.Auto)]
		internal static extern bool InternetSetOption(IntPtr hInternet, int dwOption, IntPtr lpBuffer, int dwBufferLength);
		[DllImport("wininet", SetLastError = true, CharSet = CharSet.Auto)]
		internal static extern bool InternetCrackUrl(string lpszUrl, int dwUrlLength, int dwFlags, ref URL_COMPONENTS lpUrlComponents);
		[DllImport("wininet", SetLastError = true, CharSet = CharSet.Auto)]
		internal static extern bool InternetGetCookie(string lpszUrl, string lpszCookieName, StringBuilder lpszCookieData, int[] lpdwSize);
		[DllImport("wininet", SetLastError = true, CharSet = CharSet.Auto)]
		internal static extern bool InternetSetCookie(string lpszUrl, string lpszCookieName, string lpszCookieData);
		[DllImport("wininet", SetLastError = true)]
		internal static extern int InternetErrorDlg(int hWnd, IntPtr hRequest, int dwError, int dwFlags, int lppvData);
		[DllImport("wininet", SetLastError = true)]
		internal static extern bool InternetCloseHandle(IntPtr hInternet);
	}
}
