using System;
using System.Runtime.InteropServices;

namespace com.renvonix.utils
{
    /// <summary>
    /// Sequential layout keeps the field order fixed for the native reader. Two 32-bit fields make
    /// 8 bytes, so reordering or resizing them breaks the shared layout.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct RemoteServerProcessAttachInfo
    {
        /// <summary>
        /// The UI process ID owning the window
        /// </summary>
        public UInt32 m_dwParentProcessID;
        /// <summary>
        /// This is used to create a unique mapping object name.
        /// We could use the Id of the UI process.  But in theory the UI process ID 
        /// could recycle in this asynchronous world.
        /// So another tick value used to make the mapping object unique.
        /// </summary>
        public UInt32 m_ulProcessKey;
    }
}
