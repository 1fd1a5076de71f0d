using System;
namespace com.renvonix.executive
{
    /// <summary>
    /// Exception indicates user claims cancel responsibility.
    /// @since 1/2009
    /// </summary>
    [Serializable]
    public class UserCancelledException : Exception, com.renvonix.util.IUserCancelled
    {
        /// <summary>
        /// Default ctor.
        /// </summary>
        public UserCancelledException() : base()
        {
        }
    }
}
