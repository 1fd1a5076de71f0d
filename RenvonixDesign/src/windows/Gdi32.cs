using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;

namespace com.renvonix.utils.windows
{
	/// <summary>
	/// gdi32 functions the program calls. They call gdi32 on Windows; elsewhere (no GDI device
	/// contexts) they answer plainly, and GetDeviceCaps answers from the screen (1024 x 768 when there is none).
	/// </summary>
	public class Gdi32
	{
		private static bool IsWindows
		{
			get { return Kernel32.IsWindows; }
		}

		// Off Windows a memory device context is the device context of a 1 x 1 bitmap's graphics,
		// which Graphics.FromHdc accepts; DeleteDC releases it.
		private static readonly Dictionary<IntPtr, Graphics> memoryContexts = new Dictionary<IntPtr, Graphics>();

		public static IntPtr CreateCompatibleDC(IntPtr hdc)
		{
			if (IsWindows)
				return NativeMethods.CreateCompatibleDC(hdc);
			Graphics graphics = Graphics.FromImage(new Bitmap(1, 1));
			IntPtr memoryContext = graphics.GetHdc();
			lock (memoryContexts)
				memoryContexts[memoryContext] = graphics;
			return memoryContext;
		}

		public static bool DeleteDC(IntPtr hdc)
		{
			if (IsWindows)
				return NativeMethods.DeleteDC(hdc);
			Graphics graphics;
			lock (memoryContexts)
			{
				if (!memoryContexts.TryGetValue(hdc, out graphics))
					return false;
				memoryContexts.Remove(hdc);
			}
			graphics.ReleaseHdc(hdc);
			graphics.Dispose();
			return true;
		}

		public static bool GetCharABCWidths(IntPtr hdc, uint uFirstChar, uint uLastChar, ABC[] lpabc)
		{
			return IsWindows ? NativeMethods.GetCharABCWidths(hdc, uFirstChar, uLastChar, lpabc) : false;
		}

		public static uint GetCharacterPlacement(IntPtr hdc, string lpString, int nCount, int nMaxExtent, ref GCP_RESULTS lpResults, uint dwFlags)
		{
			return IsWindows ? NativeMethods.GetCharacterPlacement(hdc, lpString, nCount, nMaxExtent, ref lpResults, dwFlags) : 0;
		}

		/// <summary>Device capabilities; off Windows the screen's resolution in pixels and millimetres at 96 dpi.</summary>
		public static int GetDeviceCaps(IntPtr hdc, int nIndex)
		{
			if (IsWindows)
				return NativeMethods.GetDeviceCaps(hdc, nIndex);
			System.Drawing.Rectangle screen;
			try
			{
				screen = System.Windows.Forms.SystemInformation.VirtualScreen;
			}
			catch (Exception)
			{
				screen = new System.Drawing.Rectangle(0, 0, 1024, 768);
			}
			switch (nIndex)
			{
				case 4: return screen.Width * 254 / 960;
				case 6: return screen.Height * 254 / 960;
				case 8: return screen.Width;
				case 10: return screen.Height;
				case 88:
				case 90: return 96;
				default: return 0;
			}
		}

		public static bool GetTextExtentPoint32(IntPtr hdc, string lpString, int cbString, ref SIZE lpSize)
		{
			return IsWindows ? NativeMethods.GetTextExtentPoint32(hdc, lpString, cbString, ref lpSize) : false;
		}

		public static uint SetTextAlign(IntPtr hdc, uint fMode)
		{
			return IsWindows ? NativeMethods.SetTextAlign(hdc, fMode) : 0xFFFFFFFF;
		}

		private static class NativeMethods
		{
			[DllImport("gdi32")]
			internal static extern IntPtr CreateCompatibleDC(IntPtr hdc);
			[DllImport("gdi32")]
			internal static extern bool DeleteDC(IntPtr hdc);
			[DllImport("gdi32", CharSet = CharSet.Auto)]
			internal static extern bool GetCharABCWidths(IntPtr hdc, uint uFirstChar, uint uLastChar, [Out] ABC[] lpabc);
			[DllImport("gdi32", CharSet = CharSet.Auto)]
			internal static extern uint GetCharacterPlacement(IntPtr hdc, string lpString, int nCount, int nMaxExtent, ref GCP_RESULTS lpResults, uint dwFlags);
			[DllImport("gdi32")]
			internal static extern int GetDeviceCaps(IntPtr hdc, int nIndex);
			[DllImport("gdi32", CharSet = CharSet.Auto)]
			internal static extern bool GetTextExtentPoint32(IntPtr hdc, string lpString, int cbString, ref SIZE lpSize);
			[DllImport("gdi32")]
			internal static extern uint SetTextAlign(IntPtr hdc, uint fMode);
		}
	}

	/// <summary>shell32 functions the program calls, answered with Process.Start (the desktop's opener).</summary>
	public class Shell32
	{
		private const uint SEE_MASK_NOCLOSEPROCESS = 0x40;

		/// <summary>Opens the file (or runs the program) with the given arguments; above 32 on success.</summary>
		public static IntPtr ShellExecute(IntPtr hwnd, string lpOperation, string lpFile, string lpParameters, string lpDirectory, ShowWindowCommands nShowCmd)
		{
			try
			{
				System.Diagnostics.ProcessStartInfo startInfo = new System.Diagnostics.ProcessStartInfo(lpFile, lpParameters ?? "");
				startInfo.UseShellExecute = true;
				if (lpOperation != null && lpOperation != "open")
					startInfo.Verb = lpOperation;
				if (lpDirectory != null)
					startInfo.WorkingDirectory = lpDirectory;
				System.Diagnostics.Process.Start(startInfo);
				return new IntPtr(42);
			}
			catch (System.ComponentModel.Win32Exception)
			{
				return new IntPtr(31);
			}
			catch (Exception)
			{
				return new IntPtr(2);
			}
		}

		public static bool ShellExecuteEx(ref SHELLEXECUTEINFO lpExecInfo)
		{
			try
			{
				System.Diagnostics.ProcessStartInfo startInfo = new System.Diagnostics.ProcessStartInfo(lpExecInfo.lpFile, lpExecInfo.lpParameters ?? "");
				startInfo.UseShellExecute = true;
				if (lpExecInfo.lpDirectory != null)
					startInfo.WorkingDirectory = lpExecInfo.lpDirectory;
				System.Diagnostics.Process p = System.Diagnostics.Process.Start(startInfo);
				lpExecInfo.hInstApp = new IntPtr(42);
				lpExecInfo.hProcess = (p != null && (lpExecInfo.fMask & SEE_MASK_NOCLOSEPROCESS) != 0) ? Kernel32.addProcess(p) : IntPtr.Zero;
				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}
	}

	/// <summary>advapi32 crypto functions the program calls, answered with .NET.</summary>
	public class Advapi32
	{
		private static readonly System.Security.Cryptography.RandomNumberGenerator random = System.Security.Cryptography.RandomNumberGenerator.Create();

		/// <summary>Fills the first dwLen bytes of pbBuffer with cryptographically strong random bytes.</summary>
		public static bool CryptGenRandom(IntPtr hProv, uint dwLen, byte[] pbBuffer)
		{
			if (pbBuffer == null || dwLen > pbBuffer.Length)
				return false;
			byte[] bytes = new byte[dwLen];
			lock (random)
			{
				random.GetBytes(bytes);
			}
			Array.Copy(bytes, pbBuffer, dwLen);
			return true;
		}

		public static bool CryptReleaseContext(IntPtr hProv, int dwFlags)
		{
			return true;
		}
	}
}
