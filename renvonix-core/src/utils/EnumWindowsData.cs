/*
 * Holds a process id and a remote server window handle, both typed as IntPtr.
 */
using System;

namespace com.renvonix.utils
{
    internal struct EnumWindowsData
    {
        public IntPtr ProcessId;
        public IntPtr hRemoteServerWindow;
    }
}
