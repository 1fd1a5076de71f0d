/*
 * Signals that access to a file was denied, keeping the FileInfo and passing its full path into
 * the localized message.
 */
using System.IO;
using com.renvonix.executive.locale;

namespace com.renvonix.utils
{
    public class AccessDeniedException : LRuntimeException
    {
        public readonly FileInfo file;

        public AccessDeniedException (FileInfo file) : base("CORE_ACCESS_IS_DENIED_2", file.FullName)
        {
            this.file = file;
        }
    }
}
