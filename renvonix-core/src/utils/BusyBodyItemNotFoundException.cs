/*
 * Runtime exception carrying a fixed message saying a requested busy body item could not be
 * located.
 */
using com.renvonix.net;
using com.renvonix.executive.locale;
using com.objectspace.jgl;

namespace com.renvonix.utils
{
    public class BusyBodyItemNotFoundException : com.renvonix.executive.locale.LRuntimeException
    {
        public BusyBodyItemNotFoundException()
            : base("Unable to locate the requested BusyBodyItem.", false)
        { }
    }
}
