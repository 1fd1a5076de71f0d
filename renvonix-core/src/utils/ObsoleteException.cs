/*
 * Application exception signalling obsolete code, carrying a default message unless a custom one
 * is given.
 */
using System;

namespace com.renvonix.utils {
    public class ObsoleteException : ApplicationException {
        public ObsoleteException() : base("This method or class has been marked as obsolete.") { }
        public ObsoleteException(string message) : base(message) { }
    }
}
