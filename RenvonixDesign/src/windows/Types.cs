/*
 * Declares the managed shapes of Win32 records, flag sets and callbacks so that P/Invoke can pass
 * them to native functions. Every struct and class here uses sequential layout, so field order and
 * field widths must match the native record exactly: reordering a field or changing its width
 * shifts every field after it. Records with a size field (cb, cbSize, nLength, StructSize) expect
 * the caller to set it to Marshal.SizeOf of the type before the call. A struct is passed with ref
 * to be read or filled in place, while LOGFONT and the credential records are classes and go by
 * reference as they are.
 */
using System;
using System.Runtime.InteropServices;

// Structs, enums and delegates of the Win32 API as the wrappers in this namespace use them.
namespace com.renvonix.utils.windows
{
	[StructLayout(LayoutKind.Sequential)]
	public struct MEMORYSTATUS
	{
		/// <summary>
		/// Set by the caller to the struct's size; dwMemoryLoad comes back as a percentage from 0
		/// to 100 and the other fields as byte counts held in 32 bits.
		/// </summary>
		public uint dwLength;
		public uint dwMemoryLoad;
		public uint dwTotalPhys;
		public uint dwAvailPhys;
		public uint dwTotalPageFile;
		public uint dwAvailPageFile;
		public uint dwTotalVirtual;
		public uint dwAvailVirtual;
	}

	[StructLayout(LayoutKind.Sequential)]
	public struct PROCESS_INFORMATION
	{
		/// <summary>
		/// Both handles are opened for the caller, who has to close them when done with them.
		/// </summary>
		public IntPtr hProcess;
		public IntPtr hThread;
		public int dwProcessId;
		public int dwThreadId;
	}

	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
	public struct STARTUPINFO
	{
		/// <summary>
		/// cb must hold the struct's size; CharSet.Auto decides how the string fields are
		/// marshalled, so the struct has to go to a function imported with the same character set.
		/// </summary>
		public int cb;
		public string lpReserved;
		public string lpDesktop;
		public string lpTitle;
		public int dwX;
		public int dwY;
		public int dwXSize;
		public int dwYSize;
		public int dwXCountChars;
		public int dwYCountChars;
		public int dwFillAttribute;
		/// <summary>
		/// dwFlags chooses which of the other fields are read at all; for example, wShowWindow is
		/// used only when the show-window flag is set in it.
		/// </summary>
		public int dwFlags;
		public short wShowWindow;
		public short cbReserved2;
		public IntPtr lpReserved2;
		public IntPtr hStdInput;
		public IntPtr hStdOutput;
		public IntPtr hStdError;
	}

	[StructLayout(LayoutKind.Sequential)]
	public struct SECURITY_ATTRIBUTES
	{
		public int nLength;
		public IntPtr lpSecurityDescriptor;
		/// <summary>
		/// A Win32 BOOL held as a 4-byte int: 0 means the handle is not inherited, any other value
		/// means it is.
		/// </summary>
		public int bInheritHandle;
	}

	[StructLayout(LayoutKind.Sequential)]
	public struct SYSTEM_INFO
	{
		/// <summary>
		/// processorArchitecture and reserved together fill one 32-bit slot of the native record,
		/// so pageSize keeps its native offset.
		/// </summary>
		public ushort processorArchitecture;
		public ushort reserved;
		public uint pageSize;
		/// <summary>
		/// IntPtr fields take the width of the running process, 4 bytes in a 32-bit process and 8
		/// in a 64-bit one, which moves the offsets of all later fields.
		/// </summary>
		public IntPtr minimumApplicationAddress;
		public IntPtr maximumApplicationAddress;
		public IntPtr activeProcessorMask;
		public uint numberOfProcessors;
		public uint processorType;
		public uint allocationGranularity;
		public ushort processorLevel;
		public ushort processorRevision;
	}

	[StructLayout(LayoutKind.Sequential)]
	public struct SYSTEMTIME
	{
		/// <summary>
		/// Month runs 1 to 12, DayOfWeek 0 to 6 with 0 for Sunday, and Milliseconds 0 to 999.
		/// </summary>
		public ushort Year;
		public ushort Month;
		public ushort DayOfWeek;
		public ushort Day;
		public ushort Hour;
		public ushort Minute;
		public ushort Second;
		public ushort Milliseconds;
	}

	[StructLayout(LayoutKind.Sequential)]
	public struct POINT
	{
		public int X;
		public int Y;
	}

	[StructLayout(LayoutKind.Sequential)]
	public struct MSG
	{
		public IntPtr hwnd;
		public uint message;
		public IntPtr wParam;
		public IntPtr lParam;
		public uint time;
		public POINT pt;
	}

	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
	public struct SHELLEXECUTEINFO
	{
		public int cbSize;
		public uint fMask;
		public IntPtr hwnd;
		public string lpVerb;
		public string lpFile;
		public string lpParameters;
		public string lpDirectory;
		public int nShow;
		public IntPtr hInstApp;
		public IntPtr lpIDList;
		public string lpClass;
		public IntPtr hkeyClass;
		public uint dwHotKey;
		public IntPtr hIcon;
		public IntPtr hProcess;
	}

	[StructLayout(LayoutKind.Sequential)]
	public struct COPYDATASTRUCT
	{
		/// <summary>
		/// cbData is the byte count of the block at lpData; that block must be unmanaged memory
		/// that stays valid until the receiving window has handled the message.
		/// </summary>
		public IntPtr dwData;
		public int cbData;
		public IntPtr lpData;
	}

	[StructLayout(LayoutKind.Sequential)]
	public struct IconInfo
	{
		/// <summary>
		/// The bool is marshalled as a 4-byte BOOL; true describes an icon, false a cursor whose
		/// hotspot is given by xHotspot and yHotspot.
		/// </summary>
		public bool fIcon;
		public int xHotspot;
		public int yHotspot;
		public IntPtr hbmMask;
		public IntPtr hbmColor;
	}

	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
	public class LOGFONT
	{
		public int lfHeight;
		public int lfWidth;
		public int lfEscapement;
		public int lfOrientation;
		public int lfWeight;
		public byte lfItalic;
		public byte lfUnderline;
		public byte lfStrikeOut;
		public byte lfCharSet;
		public byte lfOutPrecision;
		public byte lfClipPrecision;
		public byte lfQuality;
		public byte lfPitchAndFamily;
		/// <summary>
		/// The face name is stored inline in 32 characters, one of which is the terminating null,
		/// so names longer than 31 characters do not fit.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
		public string lfFaceName;
	}

	[StructLayout(LayoutKind.Sequential)]
	public struct SIZE
	{
		public int cx;
		public int cy;
	}

	[StructLayout(LayoutKind.Sequential)]
	public struct ABC
	{
		/// <summary>
		/// abcA and abcC are signed because a glyph may overhang its cell on either side; abcB is
		/// the drawn width.
		/// </summary>
		public int abcA;
		public uint abcB;
		public int abcC;
	}

	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
	public struct GCP_RESULTS
	{
		/// <summary>
		/// Order, Dx, CaretPos, Class and Glyphs point to arrays the caller allocates, or are zero
		/// when not wanted; GlyphCount gives their length.
		/// </summary>
		public int StructSize;
		public string OutString;
		public IntPtr Order;
		public IntPtr Dx;
		public IntPtr CaretPos;
		public IntPtr Class;
		public IntPtr Glyphs;
		public int GlyphCount;
		public int MaxFit;
	}

	/// <summary>Drive kinds; each value carries its Win32 name and a short name.</summary>
	public enum DriveType : uint
	{
		/// <summary>
		/// Each value has two names, so Enum.ToString on a value may give either one; compare
		/// values, not names.
		/// </summary>
		DRIVE_UNKNOWN = 0, UNKNOWN = 0,
		DRIVE_NO_ROOT_DIR = 1, NO_ROOT_DIR = 1,
		DRIVE_REMOVABLE = 2, REMOVABLE = 2,
		DRIVE_FIXED = 3, FIXED = 3,
		DRIVE_REMOTE = 4, REMOTE = 4,
		DRIVE_CDROM = 5, CDROM = 5,
		DRIVE_RAMDISK = 6, RAMDISK = 6
	}

	[Flags]
	public enum FileMapAccess : uint
	{
		FILE_MAP_COPY = 0x0001,
		FILE_MAP_WRITE = 0x0002,
		FILE_MAP_READ = 0x0004,
		/// <summary>
		/// 0x1f covers COPY, WRITE and READ plus two more bits with no name here.
		/// </summary>
		FILE_MAP_ALL_ACCESS = 0x001f,
		FILE_MAP_EXECUTE = 0x0020
	}

	[Flags]
	public enum FileMapProtection : uint
	{
		/// <summary>
		/// The PAGE_ values are alternatives to each other; a SEC_ value is combined with one of
		/// them.
		/// </summary>
		PAGE_READONLY = 0x02,
		PAGE_READWRITE = 0x04,
		PAGE_WRITECOPY = 0x08,
		SEC_COMMIT = 0x8000000,
		SEC_RESERVE = 0x4000000
	}

	[Flags]
	public enum ProcessAccess : uint
	{
		TERMINATE = 0x0001,
		VM_READ = 0x0010,
		QUERY_INFORMATION = 0x0400,
		SYNCHRONIZE = 0x100000,
		/// <summary>
		/// 0x1F0FFF contains every other member of this enum, SYNCHRONIZE included.
		/// </summary>
		ALL_ACCESS = 0x1F0FFF
	}

	[Flags]
	public enum ThreadAccess : int
	{
		TERMINATE = 0x0001,
		SUSPEND_RESUME = 0x0002,
		GET_CONTEXT = 0x0008,
		SET_CONTEXT = 0x0010,
		SET_INFORMATION = 0x0020,
		QUERY_INFORMATION = 0x0040
	}

	public enum HookType : int
	{
		WH_MSGFILTER = -1,
		WH_KEYBOARD = 2,
		WH_GETMESSAGE = 3,
		WH_CALLWNDPROC = 4,
		WH_CBT = 5,
		WH_MOUSE = 7
	}

	public enum ShowWindowCommands : int
	{
		Hide = 0,
		Normal = 1,
		ShowMinimized = 2,
		/// <summary>
		/// ShowMaximized and Maximize are two names for 3.
		/// </summary>
		ShowMaximized = 3,
		Maximize = 3,
		ShowNoActivate = 4,
		Show = 5,
		Minimize = 6,
		Restore = 9
	}

	public enum WndMessage : uint
	{
		WM_CLOSE = 0x0010,
		WM_QUIT = 0x0012,
		WM_COPYDATA = 0x004A
	}

	public enum WindowLongIndexFlags : int
	{
		/// <summary>
		/// Negative indexes read fields of the window itself; non-negative ones read the extra
		/// bytes a window class reserves.
		/// </summary>
		GWL_WNDPROC = -4,
		GWL_STYLE = -16,
		GWL_EXSTYLE = -20
	}

	[Flags]
	public enum WindowStyles : uint
	{
		WS_VISIBLE = 0x10000000,
		WS_MINIMIZE = 0x20000000,
		WS_CHILD = 0x40000000
	}

	/// <summary>Indexes for Gdi32.GetDeviceCaps.</summary>
	public enum GetDeviceCaps : int
	{
		/// <summary>
		/// 4 and 6 give millimetres, 8 and 10 pixels, and 88 and 90 pixels per logical inch across
		/// and down.
		/// </summary>
		HorizontalSize = 4,
		VerticalSize = 6,
		HorizontalResolution = 8,
		VerticalResolution = 10,
		LogicalPixelsPerInch = 88,
		LogicalPixelsY = 90
	}

	[Flags]
	public enum GCPFlags : uint
	{
		// NoReorder and NoLigate mean leaving out GCP_REORDER and GCP_LIGATE.
		NoReorder = 0,
		NoLigate = 0,
		Glyphs = 0x0010,
		Fit = 0x00100000
	}

	/// <summary>
	/// Native code reaches the hook procedure through a function pointer, so the delegate passed to
	/// SetWindowsHookEx must stay referenced until the hook is removed, or the garbage collector
	/// may free it.
	/// </summary>
	public delegate int HookProc(int nCode, IntPtr wParam, IntPtr lParam);

	/// <summary>
	/// Returning false stops the enumeration early.
	/// </summary>
	public delegate bool EnumWindowsProc(IntPtr hwnd, IntPtr lParam);
}

// The credential records of advapi32 (CredRead, CredWrite, ...), in the namespace of the
// credential classes that use them.
namespace com.renvonix.os
{
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
	public class _CREDENTIAL
	{
		public int Flags;
		public int Type;
		public string TargetName;
		public string Comment;
		public System.Runtime.InteropServices.ComTypes.FILETIME LastWritten;
		/// <summary>
		/// CredentialBlob points to CredentialBlobSize bytes, and Attributes points to
		/// AttributeCount _CREDENTIAL_ATTRIBUTE records.
		/// </summary>
		public int CredentialBlobSize;
		public IntPtr CredentialBlob;
		public int Persist;
		public int AttributeCount;
		public IntPtr Attributes;
		public string TargetAlias;
		public string UserName;
	}

	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
	public class _CREDENTIAL_ATTRIBUTE
	{
		public string Keyword;
		public int Flags;
		public int ValueSize;
		public IntPtr Value;
	}

	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
	public class _CREDENTIAL_TARGET_INFORMATION
	{
		public string TargetName;
		public string NetbiosServerName;
		public string DnsServerName;
		public string NetbiosDomainName;
		public string DnsDomainName;
		public string DnsTreeName;
		public string PackageName;
		public int Flags;
		public int CredTypeCount;
		public IntPtr CredTypes;
	}

	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
	public class _CREDUI_INFO
	{
		/// <summary>
		/// cbSize must hold the record's size before it is passed.
		/// </summary>
		public int cbSize;
		public IntPtr hwndParent;
		public string pszMessageText;
		public string pszCaptionText;
		public IntPtr hbmBanner;
	}
}
