using com.renvonix.utils;
using com.objectspace.jgl;

namespace com.renvonix.utils
{
	/// <summary>
	/// Represents a controller that services the synchronous execution of command delegates.
	/// This is to be used when it is automatically known that the calling thread will “wait”
	/// or hold up, until the delegate has finished executing before it returns control to the program.
	/// </summary>
	public interface IThreadBroker
	{
		/// <summary>
		/// Blocks the caller until the function has run on the broker's thread.
		/// </summary>
		void execute(object target, BinaryFunction function, object argument1, object argument2);
		/// <summary>
		/// Queues the function and returns without waiting for it to run.
		/// </summary>
		void executeAsync(object target, BinaryFunction function, object argument1, object argument2);
	}
}
