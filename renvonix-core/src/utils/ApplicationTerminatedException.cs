using com.renvonix.executive.locale;

namespace com.renvonix.utils
{
	/// <summary>
	/// Thrown when the application has already terminated and the caller should exit.
	/// </summary>
	public class ApplicationTerminatedException : LRuntimeException
	{
		public ApplicationTerminatedException(string messageOrResourceID, bool isResourceID) : base(messageOrResourceID, isResourceID) {}
		/// <summary>
		/// The message here is literal text, not a resource id.
		/// </summary>
		public ApplicationTerminatedException() : base("Normal termination" , false) {}

        /// <summary>
        /// The first argument is a resource id, filled in with the one positional argument.
        /// </summary>
        public ApplicationTerminatedException(string resourceID, object positionalArgument) : base(resourceID, positionalArgument) {}
	}
}
