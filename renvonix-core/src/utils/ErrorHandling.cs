using System;

namespace com.renvonix.utils
{
	/// <summary> <code>ErrorHandling</code> is the utility class that methods should use whenever they
	/// encounter an error situation that ought not happen. Some of its methods throw exceptions (intended
	/// to be caught) while other methods cause breakpoints to be hit (and are not
	/// intended to be caught).
	/// </summary>
	public sealed class ErrorHandling
	{

      //
      // fields:
      //

      // methods:

      // Note: exceptions should be used whenever the API specifically "throws" them. Otherwise,
      // declare and use breakpoint-causing methods of this class.
      public static void  assert(bool success)
      {
         assert(success, "Assert Failed!");
      }

      /// <summary>This method asserts that the argument is true. Use it instead of <b>Debug.Assert</b>.
      ///
      /// <param name="success">A boolean-valued condition that should be true.
      /// </param>
      /// <param name="message">A message to be reported if the assertion fails.
      /// </param>
      /// </summary>
      public static void  assert(bool success, System.String message)
      {
         if (!success)
         {
            // The stack trace is added to the message because the exception may never leave
            // errorFound.
            errorFound(message + "\nStack Trace: \n" + System.Environment.StackTrace);
         }
      }

		/// <summary>Throws an internal error exception. This method should always be used because exceptions are preferred over breakpoints.
		/// </summary>
		public static void  errorFound()
		{
			errorFound("Error Found!");
		}

		/// <summary>Reports an internal error with a message, and rethrows the internal error exception
		/// when breakpoints are allowed.
		/// </summary>
		public static void  errorFound(System.String message)
		{
			// The message is always passed to advise. The exception reaches the caller only when
			// breakpoints are allowed; otherwise this returns normally and the caller carries on
			// past the error.
			try{
			   throw new InvalidStateError(message, false);
				}catch (InvalidStateError e) {
			   ApplicationContext.advise(message);
			   if (ApplicationContext.allowBreakpoints()){
				   throw e;
			   }
			}
		}

      /// <summary>Invalid argument reporting. Permits trapping of errors.
      /// </summary>
      public static void  invalidArgument(System.Object argument)
      {
         // A null argument is concatenated as an empty string.
         errorFound("WARNING! Invalid argument: " + (argument != null ? argument.ToString():null));
      }

		/// <summary>This method reports an internal error with a message saying that the code is not yet implemented. This
		/// method should be used in methods that need implementation and have no legal reason for being called currently.
		/// </summary>
		public static void  notYetImplemented()
		{
			errorFound("WARNING! Not yet implemented.");
		}
        public ErrorHandling()
        {
        }
	}
}
