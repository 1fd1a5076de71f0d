namespace com.renvonix.executive
{
    /// <summary>
    /// Interface for wizard "reset" functions.
    /// </summary>
    public interface IOnCancel
    {
        /// <summary>
        /// Called when a wizard cancel button is clicked
        /// by the user.
        /// </summary>
        void execute();
    }

    /// <summary>
    /// Our "NULL" implementation of the IOnCancel interface
    /// @since 1/2009
    /// </summary>
    public class NullOnCancel : IOnCancel
    {
        /// <summary>
        /// Does nothing
        /// </summary>
        public virtual void execute()
        { }       
    }

    /// <summary>
    /// Our "NULL" IOnCancel instance.
    /// @since 1/2009
    /// </summary>
    public struct IOnCancel_Fields
    {
        /// <summary>
        /// Shared do-nothing instance to pass instead of null, so callers can invoke execute()
        /// without a null check.
        /// </summary>
        public static readonly NullOnCancel NULL_ON_CANCEL = new NullOnCancel();
    }
}
