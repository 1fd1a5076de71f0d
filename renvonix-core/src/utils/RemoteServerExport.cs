/*
 * Starts one helper process per caller-chosen uint key and talks to it through WM_COPYDATA
 * messages sent to its window. CreateServerProcess launches the executable chosen by
 * GetServerFilePath, waits until it is idle, and finds its first visible window through
 * EnumWindows and wndenumproc. It records the process and the window in two static maps under the
 * key, then sends an attach message. Each key-based TransferBuffer call resolves the window
 * through GetWindowOfServerProcess, which starts or restarts the process when no live window is
 * stored. DestroyServerProcess asks the process to detach and waits, TerminateServerProcess kills
 * it, and both drop the key from both maps.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using System.Diagnostics;
using com.renvonix.utils;
using com.renvonix.utils.windows;
using System.Collections.Generic;

namespace com.renvonix.utils
{
    public class RemoteServerExport
    {
        public const uint SW_MINIMIZE = 6;

        private const string REMOTE_SERVER_APPNAME = "RemoteServer";
        private const string REMOTE_SERVER_WNDCLASSNAME = "RemoteServerClass";
        public const string REMOTE_SERVER_SHARED_MEMORY_IN = "REMOTE_SERVER_SHAREDMEMORY_IN";
        public const string REMOTE_SERVER_SHARED_MEMORY_OUT = "REMOTE_SERVER_SHAREDMEMORY_OUT";
        private const string REMOTE_SERVER_EXECUTEKEY = "CalledBySyrevexDesign";
        /// <summary>
        /// Message codes carried in the dwData field of a WM_COPYDATA message, not sent as window
        /// messages of their own.
        /// </summary>
        private const uint RWM_ON_ATTACH = 1025;
        private const uint RWM_ON_DETACH = 2;
        /// <summary>
        /// Maps a key to its process information; an entry is added right after CreateProcess
        /// succeeds, before the window is known, and is removed by DestroyServerProcess or
        /// TerminateServerProcess.
        /// </summary>
        private static Dictionary<uint, com.renvonix.utils.windows.PROCESS_INFORMATION> s_piRemoteServerMap = new Dictionary<uint, com.renvonix.utils.windows.PROCESS_INFORMATION>();
        /// <summary>
        /// Scratch slot that wndenumproc fills, because an EnumWindows callback cannot hand the
        /// handle back directly; callers clear it before and after each enumeration while holding
        /// lockObject.
        /// </summary>
        static nint s_hRemoteServerWindowTmp = IntPtr.Zero;
        /// <summary>
        /// Maps a key to the server window; an entry is set only once a window has been found for
        /// that key's process.
        /// </summary>
        private static Dictionary<uint, nint> s_hRemoteServerWindowHandleMap = new Dictionary<uint, nint>();
        /// <summary>
        /// Guards writes to both maps and to the scratch window handle.
        /// </summary>
        private static Object lockObject = new Object();

      

        /// <summary>
        /// All members are static, so instances carry no state.
        /// </summary>
        public RemoteServerExport()
        {
            
        }

        /// <summary>
        /// Copies a struct's marshaled layout into a new byte array through a temporary unmanaged
        /// buffer of Marshal.SizeOf bytes, which is freed before returning.
        /// </summary>
        public static byte[] StructToByte(object obj)
        {
            int size = Marshal.SizeOf(obj);
            byte[] bytes = new byte[size];

            IntPtr structPtr = Marshal.AllocHGlobal(size);

            Marshal.StructureToPtr(obj, structPtr, true);

            Marshal.Copy(structPtr, bytes, 0, size);

            Marshal.FreeHGlobal(structPtr);

            return bytes;



        }
        /// <summary>
        /// Rebuilds a struct from the first Marshal.SizeOf(T) bytes of the buffer; a shorter buffer
        /// throws and extra bytes are ignored, so a 10-byte buffer read as an 8-byte struct uses
        /// bytes 0 to 7.
        /// </summary>
        public static T ByteToStruct<T>(byte[] buffer) where T : struct
        {
            int size = Marshal.SizeOf(typeof(T));

            if (size > buffer.Length)
            {
                throw new System.Exception("object(struct) size and input byte size different");
            }

            IntPtr structPtr = Marshal.AllocHGlobal(size);

            Marshal.Copy(buffer, 0, structPtr, size);

            T obj = (T)Marshal.PtrToStructure(structPtr, typeof(T));

            Marshal.FreeHGlobal(structPtr);

            return obj;
        }


        /// <summary>
        /// Sends a message with no payload: the empty string gives a zero byte count, so no data is
        /// attached.
        /// </summary>
        public static uint TransferMessage(uint uiMessage, bool bPost = false, uint ulProcessKey = 0)
        {
            return TransferBuffer(uiMessage, "", bPost, ulProcessKey);
        }

        /// <summary>
        /// Encodes the text as UTF-16 without a terminating null, so "ab" becomes 4 bytes.
        /// </summary>
        public static uint TransferBuffer(uint uiMessage, string lpszText, bool bPost = false, uint ulProcessKey = 0)
        {
            return TransferBuffer(uiMessage, Encoding.Unicode.GetByteCount(lpszText), Encoding.Unicode.GetBytes(lpszText), bPost, ulProcessKey);
        }

        /// <summary>
        /// Resolving the window may start or restart the server process for this key before
        /// anything is sent.
        /// </summary>
        public static uint TransferBuffer(uint uiMessage, int uBufferSizeByte, byte[] lpBuffer, bool bPost = false, uint ulProcessKey = 0)
        {
            return TransferBuffer(GetWindowOfServerProcess(ulProcessKey), uiMessage, uBufferSizeByte, lpBuffer, bPost);
        }

        /// <summary>
        /// Returns the server window procedure's result for a send, or 0 for a successful post and
        /// 1 for a failed one; a missing window or a failed allocation also returns 0, after
        /// ErrorHandling.assert(false).
        /// </summary>
        public static uint TransferBuffer(IntPtr hWndServer, uint uiMessage, int uBufferSizeByte, byte[] lpBuffer, bool bPost = false, uint ulProcessKey = 0)
        {          
            uint uiReturn = 0;
      

            COPYDATASTRUCT copyDataBuffer = new COPYDATASTRUCT();

            if (hWndServer == IntPtr.Zero)
            {
                ErrorHandling.assert(false); //RemoteServer가 Ready 되지 않았는데 데이터를 보내려 했을 경우
      

                return 0;
            }



           
            // The message code travels in dwData and any payload in lpData and cbData.
            copyDataBuffer.dwData = new IntPtr(uiMessage);
      
            // A payload is attached only when the array is non-empty and the stated size is
            // nonzero; the whole array is copied and cbData is set to its length, not to
            // uBufferSizeByte.
            if (lpBuffer.Length > 0 && uBufferSizeByte != 0)
            {
                copyDataBuffer.lpData = Marshal.AllocHGlobal(lpBuffer.Length);

                if (copyDataBuffer.lpData == IntPtr.Zero)
                {
                    ErrorHandling.assert(false); //Remote Server가 Ready되지 않은 경우 및 메모리. 실패
                    return 0;
                }
              

                Marshal.Copy(lpBuffer, 0, copyDataBuffer.lpData, lpBuffer.Length); 
                copyDataBuffer.cbData = lpBuffer.Length;

              
            }

            //RemoteServer 윈도우에 메시지 보냄
            if (bPost)
            {
                if (User32.PostMessage(hWndServer, WndMessage.WM_COPYDATA, IntPtr.Zero, ref copyDataBuffer))
                {
                    uiReturn = 0;
                }
                else
                {
                    uiReturn = 1;
                }

            }
            else
            {
                // SendMessage blocks until the server's window has handled the message, so the
                // unmanaged copy stays valid while it is read and can be freed afterwards.
                uiReturn = (uint)(int)User32.SendMessage(hWndServer, WndMessage.WM_COPYDATA, IntPtr.Zero, ref copyDataBuffer);
            }
         

            // Also reached when no payload was attached; lpData is then zero, and FreeHGlobal does
            // nothing with a zero pointer.
            Marshal.FreeHGlobal(copyDataBuffer.lpData);

            return uiReturn;
        }

        /// <summary>
        /// Builds the executable name from the bitness of this process, so 8-byte pointers give
        /// RemoteServer_x64.exe. It looks in the product directory first and then in the
        /// development bin folder, and returns an empty string if neither file exists.
        /// </summary>
        public static string GetServerFilePath()
        {
            string strSiteInformationExportServerPath = "";
           
            string strBaseDir = "";

            if (IntPtr.Size == 8)
                strBaseDir = "_x64";
            else
                strBaseDir = "_x86";

            strSiteInformationExportServerPath = ApplicationContext.ProductDirectory + "\\" + REMOTE_SERVER_APPNAME + strBaseDir + strSiteInformationExportServerPath + ".exe";

            string sourcePath1 = ApplicationContext.DevelopmentDirectory + "\\bin\\" + REMOTE_SERVER_APPNAME + strBaseDir + ".exe";

            if (System.IO.File.Exists(strSiteInformationExportServerPath))
            {
                return strSiteInformationExportServerPath;
            }
            else if (System.IO.File.Exists(sourcePath1))
            {
                return sourcePath1;
            }

            ErrorHandling.assert(false);

            return "";
        }

        /// <summary>
        /// EnumWindows callback: lparam carries the wanted process ID. The first visible window
        /// owned by that process goes into the scratch slot, and returning false stops the
        /// enumeration; returning true continues it.
        /// </summary>
        public static bool wndenumproc(IntPtr hwnd, IntPtr lparam)
        {
            if (( User32.GetWindowLong(hwnd, (int)WindowLongIndexFlags.GWL_STYLE) & (uint)WindowStyles.WS_VISIBLE) > 0)
            {
                uint ulPid;

                User32.GetWindowThreadProcessId(hwnd, out ulPid);

                if ((IntPtr)ulPid == lparam)
                {
                    s_hRemoteServerWindowTmp = hwnd;

                    return false;
                }
            }

            return true;

        }

        /// <summary>
        /// Returns true only when a new process was started, its window was found and the attach
        /// message was sent. A key whose entry has a nonzero process handle is left running: its
        /// stored data comes back through the out parameters and the result is false.
        /// </summary>
        public static bool CreateServerProcess(uint ulProcessKey, out PROCESS_INFORMATION piRemoteServer, out IntPtr hRemoteServerWindow)
        {

            string strExecuteRemoteServer;
            STARTUPINFO si = new STARTUPINFO();
            SECURITY_ATTRIBUTES sec = new SECURITY_ATTRIBUTES();
 
            hRemoteServerWindow = IntPtr.Zero;
            // try to use the piRemoteServerMap instead of process ID since that should be valid
            if (s_piRemoteServerMap.TryGetValue(ulProcessKey, out piRemoteServer))
            {
                if (piRemoteServer.hProcess != IntPtr.Zero)
                {
                    s_hRemoteServerWindowHandleMap.TryGetValue(ulProcessKey, out hRemoteServerWindow);
                    return false;//ALCOR 374099 - do not return a bad window handle
                }
            }



            strExecuteRemoteServer = GetServerFilePath();
            if (string.IsNullOrEmpty(strExecuteRemoteServer))
            {
                ErrorHandling.assert(false);
                return false;
            }


            // Command line: the quoted executable path followed by the execute key as a slash
            // switch.
            strExecuteRemoteServer = String.Format("\"{0}\" /{1}", strExecuteRemoteServer, REMOTE_SERVER_EXECUTEKEY);

            si.dwFlags = 6;
            si.dwX = 32667;
            si.dwY = 32667;
            si.dwXSize = 1;
            si.dwYSize = 1;
            si.wShowWindow = 6;// 6-minimize

      

            if(!Kernel32.CreateProcess(null, strExecuteRemoteServer, ref sec, ref sec, false, 0, IntPtr.Zero, null, ref si, ref piRemoteServer))
            {
                Console.WriteLine("Failed Create Process");
                ErrorHandling.assert(false);
                return false;
            }

            lock (lockObject)
            {
                // Recorded before the window search, so the failure path below can find the entry
                // and close the handles through DestroyServerProcess.
                s_piRemoteServerMap[ulProcessKey] = piRemoteServer;
            }

            // uint.MaxValue is the infinite timeout; the process must be idle for input before its
            // window can be expected to exist.
            User32.WaitForInputIdle(piRemoteServer.hProcess, uint.MaxValue);


            // The scratch slot is reset before and after the search under the lock, so another
            // thread's search cannot leave a stale handle or read this one.
            lock (lockObject)
            {
                s_hRemoteServerWindowTmp = IntPtr.Zero;
                User32.EnumWindows(new EnumWindowsProc(wndenumproc), (IntPtr)piRemoteServer.dwProcessId);
                hRemoteServerWindow = s_hRemoteServerWindowTmp;
                s_hRemoteServerWindowTmp = IntPtr.Zero;
            }
            // If no live window appears, the search is repeated once after 3 seconds; if it still
            // fails, the process is killed and its handles and map entries are dropped.
            if (hRemoteServerWindow == IntPtr.Zero || !User32.IsWindow(hRemoteServerWindow))
            {
                ErrorHandling.assert(false);
                System.Threading.Thread.Sleep(3000);
                lock (lockObject)
                {
                    s_hRemoteServerWindowTmp = IntPtr.Zero;
                    User32.EnumWindows(new EnumWindowsProc(wndenumproc), (IntPtr)piRemoteServer.dwProcessId);
                    hRemoteServerWindow = s_hRemoteServerWindowTmp;
                    s_hRemoteServerWindowTmp = IntPtr.Zero;
                }
                if (hRemoteServerWindow == IntPtr.Zero || !User32.IsWindow(hRemoteServerWindow))
                {
                    Kernel32.TerminateProcess(piRemoteServer.hProcess, 0);
                    DestroyServerProcess(ulProcessKey);
                    return false;
                }
            }
            lock (lockObject)
            {
                s_hRemoteServerWindowHandleMap[ulProcessKey] = hRemoteServerWindow;
            }

            // The attach payload holds this process's ID and the key. It is marshaled the same way
            // as StructToByte and sent synchronously, and GetWindowOfServerProcess now finds the
            // window stored just above.
            RemoteServerProcessAttachInfo attachInfo;
            //	ALCOR 326444 - star using the process ID for notification
            attachInfo.m_dwParentProcessID = Kernel32.GetCurrentProcessId();
            //	stay with the procress key for actual functions though
            attachInfo.m_ulProcessKey = ulProcessKey;


            int size = Marshal.SizeOf(attachInfo);
            byte[] bytes = new byte[size];

            IntPtr structPtr = Marshal.AllocHGlobal(size);
            Marshal.StructureToPtr(attachInfo, structPtr, true);
            Marshal.Copy(structPtr, bytes, 0, size);
            Marshal.FreeHGlobal(structPtr);




            // The reply to the attach message is not checked; success is reported once it has been
            // sent.
            TransferBuffer(RWM_ON_ATTACH, size, bytes, false,ulProcessKey);


            return true;

        }

       
        /// <summary>
        /// A missing entry or a zero process handle counts as already destroyed and returns true.
        /// With a live window, the detach message is sent and the process gets up to 10 seconds to
        /// exit; it is not killed here. In every remaining case the handles are closed and both
        /// entries removed. The result is whether uiWait equals WAIT_OBJECT_0, where uiWait starts
        /// at 0 and changes only when the wait runs.
        /// </summary>
        public static bool DestroyServerProcess(uint ulProcessKey)
        {
            uint uiWait = 0;
            com.renvonix.utils.windows.PROCESS_INFORMATION piRemoteServer;
            if (!s_piRemoteServerMap.TryGetValue(ulProcessKey, out piRemoteServer))
            {
                return true;
        
            }
            if (piRemoteServer.hProcess == IntPtr.Zero)
            {
                return true;
            }

            IntPtr hWnd;
            if (s_hRemoteServerWindowHandleMap.TryGetValue(ulProcessKey, out hWnd))
            {
                
                if (hWnd != IntPtr.Zero && User32.IsWindow(hWnd))
                {
                    TransferMessage(RWM_ON_DETACH, false, ulProcessKey);
                
                    uiWait = Kernel32.WaitForSingleObject(piRemoteServer.hProcess, 10000);
                    ErrorHandling.assert(uiWait == (uint)WaitForSingleObject.WAIT_OBJECT_0);
                 
                }
            }
          
            Kernel32.CloseHandle(piRemoteServer.hProcess);
            Kernel32.CloseHandle(piRemoteServer.hThread);
            lock (lockObject)
            {
                s_piRemoteServerMap.Remove(ulProcessKey);
                s_hRemoteServerWindowHandleMap.Remove(ulProcessKey);
            }

            return uiWait == (uint)WaitForSingleObject.WAIT_OBJECT_0;
        }



        /// <summary>
        /// Ends the process at once with exit code 0, without sending the detach message, and drops
        /// both map entries; a missing entry or a zero handle returns true.
        /// </summary>
        public static bool TerminateServerProcess(uint ulProcessKey)
        {
            bool retVal = false;

            com.renvonix.utils.windows.PROCESS_INFORMATION piRemoteServer;
            if (!s_piRemoteServerMap.TryGetValue(ulProcessKey, out piRemoteServer))
            {
                
                return true;
            }
            if (piRemoteServer.hProcess == IntPtr.Zero)
            {        
                return true;
            }

            retVal = Kernel32.TerminateProcess(piRemoteServer.hProcess, 0);
            lock (lockObject)
            {
                s_piRemoteServerMap.Remove(ulProcessKey);
                s_hRemoteServerWindowHandleMap.Remove(ulProcessKey);
            }
  
            return retVal;
        }

        /// <summary>
        /// Starts the process when the key has no entry or its handle is zero, then returns the
        /// process handle held after that attempt; the result flag of CreateServerProcess is not
        /// checked.
        /// </summary>
        public static IntPtr GetHandleOfServerProcess(uint ulProcessKey)
        {
            PROCESS_INFORMATION piRemoteServer;
            IntPtr hRemoteServerWindow;
            if (s_piRemoteServerMap.TryGetValue(ulProcessKey, out piRemoteServer))
            {
                if (piRemoteServer.hProcess == IntPtr.Zero)
                {
                    CreateServerProcess(ulProcessKey, out piRemoteServer, out hRemoteServerWindow);
                }
            }
            else
            {
                CreateServerProcess(ulProcessKey, out piRemoteServer, out hRemoteServerWindow);
            }

            return piRemoteServer.hProcess;
        }

        /// <summary>
        /// Returns the stored window while it is still a window. Otherwise a recorded live process
        /// is destroyed first and a new one is created, so any send for this key may start a
        /// process; if creation fails, zero is returned.
        /// </summary>
        public static IntPtr GetWindowOfServerProcess(uint ulProcessKey)
        {
            IntPtr hRemoteServerWindow = IntPtr.Zero;
            s_hRemoteServerWindowHandleMap.TryGetValue(ulProcessKey, out hRemoteServerWindow);

            if (hRemoteServerWindow == IntPtr.Zero || !User32.IsWindow(hRemoteServerWindow))
            {
            

                PROCESS_INFORMATION piRemoteServer;
                if (s_piRemoteServerMap.TryGetValue(ulProcessKey, out piRemoteServer))
                {
                    if (piRemoteServer.hProcess != IntPtr.Zero)
                    {
                        DestroyServerProcess(ulProcessKey);
                    }
                }
                if (!CreateServerProcess(ulProcessKey, out piRemoteServer, out hRemoteServerWindow))
                {
                    ErrorHandling.assert(false);
                    return IntPtr.Zero;
                }

                 
            }

            ErrorHandling.assert(hRemoteServerWindow != IntPtr.Zero);
            return hRemoteServerWindow;
        }
    }
}
