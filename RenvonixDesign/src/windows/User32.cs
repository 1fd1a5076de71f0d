/*
 * Wraps user32 for the rest of the program: each public method reads Kernel32.IsWindows on every
 * call and then either forwards its arguments unchanged to the matching extern in the private
 * NativeMethods class, or returns a fixed failure value without touching native code. No state is
 * kept beyond the INVALID_HANDLE_VALUE constant. WaitForInputIdle differs: it first asks
 * Kernel32.processOf for a Process behind the handle and waits through Process.WaitForInputIdle
 * when one exists, falling back to the native call only when none is found.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace com.renvonix.utils.windows
{
	/// <summary>
	/// user32 functions the program calls. They call user32 on Windows; elsewhere (no Win32
	/// windows, hooks or message queues) they answer plainly: zero, false or IntPtr.Zero.
	/// </summary>
	public class User32
	{
		/// <summary>
		/// Pointer-sized -1, which is distinct from IntPtr.Zero; some Win32 functions report
		/// failure with one value and some with the other.
		/// </summary>
		public static readonly IntPtr INVALID_HANDLE_VALUE = new IntPtr(-1);

		private static bool IsWindows
		{
			get { return Kernel32.IsWindows; }
		}

		public static int CallNextHookEx(IntPtr hhk, int nCode, IntPtr wParam, IntPtr lParam)
		{
			// Off Windows there is no next hook, so 0 is returned as if no hook handled the event.
			return IsWindows ? NativeMethods.CallNextHookEx(hhk, nCode, wParam, lParam) : 0;
		}

		public static IntPtr CreateIconIndirect(ref IconInfo icon)
		{
			return IsWindows ? NativeMethods.CreateIconIndirect(ref icon) : IntPtr.Zero;
		}

		public static bool DestroyIcon(IntPtr hIcon)
		{
			return IsWindows ? NativeMethods.DestroyIcon(hIcon) : false;
		}

		public static IntPtr DispatchMessage(ref MSG lpmsg)
		{
			return IsWindows ? NativeMethods.DispatchMessage(ref lpmsg) : IntPtr.Zero;
		}

		public static bool EnumWindows(EnumWindowsProc lpEnumFunc, IntPtr lParam)
		{
			return IsWindows ? NativeMethods.EnumWindows(lpEnumFunc, lParam) : false;
		}

		public static IntPtr GetDlgItem(IntPtr hDlg, int nIDDlgItem)
		{
			return IsWindows ? NativeMethods.GetDlgItem(hDlg, nIDDlgItem) : IntPtr.Zero;
		}

		public static bool GetIconInfo(IntPtr hIcon, ref IconInfo pIconInfo)
		{
			return IsWindows ? NativeMethods.GetIconInfo(hIcon, ref pIconInfo) : false;
		}

		/// <summary>Gets a message of the calling thread; -1 (error) where there is no Win32 queue.</summary>
		public static int GetMessage(ref MSG lpMsg, IntPtr hWnd, uint wMsgFilterMin, uint wMsgFilterMax)
		{
			// A message loop should continue only while the result is greater than 0; -1 is
			// nonzero, so a loop that tests only for 0 would never end.
			return IsWindows ? NativeMethods.GetMessage(ref lpMsg, hWnd, wMsgFilterMin, wMsgFilterMax) : -1;
		}

		public static int GetWindowLong(IntPtr hWnd, int nIndex)
		{
			return IsWindows ? NativeMethods.GetWindowLong(hWnd, nIndex) : 0;
		}

		public static uint GetWindowThreadProcessId(IntPtr hWnd, out uint lpdwProcessId)
		{
			if (IsWindows)
				return NativeMethods.GetWindowThreadProcessId(hWnd, out lpdwProcessId);
			// The out parameter has to be assigned on every path, so both ids come back as 0.
			lpdwProcessId = 0;
			return 0;
		}

		public static bool IsWindow(IntPtr hWnd)
		{
			return IsWindows ? NativeMethods.IsWindow(hWnd) : false;
		}

		public static IntPtr LoadCursorFromFile(string lpFileName)
		{
			return IsWindows ? NativeMethods.LoadCursorFromFile(lpFileName) : IntPtr.Zero;
		}

		public static bool PostMessage(IntPtr hWnd, WndMessage Msg, IntPtr wParam, ref COPYDATASTRUCT lParam)
		{
			return IsWindows ? NativeMethods.PostMessage(hWnd, Msg, wParam, ref lParam) : false;
		}

		public static bool PostThreadMessage(uint idThread, int Msg, IntPtr wParam, IntPtr lParam)
		{
			return IsWindows ? NativeMethods.PostThreadMessage(idThread, Msg, wParam, lParam) : false;
		}

		public static IntPtr SendMessage(IntPtr hWnd, WndMessage Msg, IntPtr wParam, ref COPYDATASTRUCT lParam)
		{
			// SendMessage waits until the target window has handled the message, so the marshalled
			// COPYDATASTRUCT and the block at lpData stay valid for the handler; the result is
			// whatever the window procedure returns.
			return IsWindows ? NativeMethods.SendMessage(hWnd, Msg, wParam, ref lParam) : IntPtr.Zero;
		}

		public static bool SetDlgItemText(IntPtr hDlg, int nIDDlgItem, string lpString)
		{
			return IsWindows ? NativeMethods.SetDlgItemText(hDlg, nIDDlgItem, lpString) : false;
		}

		public static IntPtr SetWindowsHookEx(HookType idHook, HookProc lpfn, IntPtr hMod, uint dwThreadId)
		{
			// A zero result means the hook was not set; the import keeps the error code for
			// Marshal.GetLastWin32Error.
			return IsWindows ? NativeMethods.SetWindowsHookEx(idHook, lpfn, hMod, dwThreadId) : IntPtr.Zero;
		}

		public static bool TranslateMessage(ref MSG lpMsg)
		{
			return IsWindows ? NativeMethods.TranslateMessage(ref lpMsg) : false;
		}

		public static bool UnhookWindowsHookEx(IntPtr hhk)
		{
			return IsWindows ? NativeMethods.UnhookWindowsHookEx(hhk) : false;
		}

		/// <summary>Waits until the process waits for input; for processes started here it waits for their main window.</summary>
		public static uint WaitForInputIdle(IntPtr hProcess, uint dwMilliseconds)
		{
			// processOf returns null when it has no Process for the handle, and the handle then
			// goes to the native call.
			Process p = Kernel32.processOf(hProcess);
			if (p != null)
			{
				try
				{
					// uint.MaxValue, the Win32 INFINITE, becomes -1, which
					// Process.WaitForInputIdle treats as no limit; other values are capped at
					// int.MaxValue, so 3,000,000,000 ms waits 2,147,483,647 ms and 5000 stays
					// 5000. true maps to 0 and false to Kernel32.WAIT_TIMEOUT, matching the native
					// return codes.
					return p.WaitForInputIdle(dwMilliseconds == uint.MaxValue ? -1 : (int) Math.Min(dwMilliseconds, int.MaxValue)) ? 0 : Kernel32.WAIT_TIMEOUT;
				}
				catch (Exception)
				{
					// Process.WaitForInputIdle throws when, for example, the process has exited or
					// has no graphical interface; the error is reported as 0xFFFFFFFF, the native
					// failure value.
					return 0xFFFFFFFF;
				}
			}
			return IsWindows ? NativeMethods.WaitForInputIdle(hProcess, dwMilliseconds) : 0xFFFFFFFF;
		}

		/// <summary>
		/// The externs are private, so they are reached only through the checks above. Imports with
		/// SetLastError = true keep the thread's error code for Marshal.GetLastWin32Error, and the
		/// others do not keep it; imports that take strings use CharSet.Auto to pick the entry
		/// point.
		/// </summary>
		private static class NativeMethods
		{
			[DllImport("user32")]
			internal static extern int CallNextHookEx(IntPtr hhk, int nCode, IntPtr wParam, IntPtr lParam);
			[DllImport("user32", SetLastError = true)]
			internal static extern IntPtr CreateIconIndirect(ref IconInfo icon);
			[DllImport("user32", SetLastError = true)]
			internal static extern bool DestroyIcon(IntPtr hIcon);
			[DllImport("user32")]
			internal static extern IntPtr DispatchMessage(ref MSG lpmsg);
			[DllImport("user32")]
			internal static extern bool EnumWindows(EnumWindowsProc lpEnumFunc, IntPtr lParam);
			[DllImport("user32")]
			internal static extern IntPtr GetDlgItem(IntPtr hDlg, int nIDDlgItem);
			[DllImport("user32")]
			internal static extern bool GetIconInfo(IntPtr hIcon, ref IconInfo pIconInfo);
			/// <summary>
			/// Declared to return int, not bool, because the native function returns -1 on error,
			/// which a bool would turn into true.
			/// </summary>
			[DllImport("user32")]
			internal static extern int GetMessage(ref MSG lpMsg, IntPtr hWnd, uint wMsgFilterMin, uint wMsgFilterMax);
			[DllImport("user32")]
			internal static extern int GetWindowLong(IntPtr hWnd, int nIndex);
			[DllImport("user32")]
			internal static extern uint GetWindowThreadProcessId(IntPtr hWnd, out uint lpdwProcessId);
			[DllImport("user32")]
			internal static extern bool IsWindow(IntPtr hWnd);
			[DllImport("user32", CharSet = CharSet.Auto)]
			internal static extern IntPtr LoadCursorFromFile(string lpFileName);
			[DllImport("user32", CharSet = CharSet.Auto)]
			internal static extern bool PostMessage(IntPtr hWnd, WndMessage Msg, IntPtr wParam, ref COPYDATASTRUCT lParam);
			[DllImport("user32")]
			internal static extern bool PostThreadMessage(uint idThread, int Msg, IntPtr wParam, IntPtr lParam);
			[DllImport("user32", CharSet = CharSet.Auto)]
			internal static extern IntPtr SendMessage(IntPtr hWnd, WndMessage Msg, IntPtr wParam, ref COPYDATASTRUCT lParam);
			[DllImport("user32", CharSet = CharSet.Auto)]
			internal static extern bool SetDlgItemText(IntPtr hDlg, int nIDDlgItem, string lpString);
			[DllImport("user32", SetLastError = true)]
			internal static extern IntPtr SetWindowsHookEx(HookType idHook, HookProc lpfn, IntPtr hMod, uint dwThreadId);
			[DllImport("user32")]
			internal static extern bool TranslateMessage(ref MSG lpMsg);
			[DllImport("user32")]
			internal static extern bool UnhookWindowsHookEx(IntPtr hhk);
			[DllImport("user32")]
			internal static extern uint WaitForInputIdle(IntPtr hProcess, uint dwMilliseconds);
		}
	}
}
