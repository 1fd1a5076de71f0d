namespace com.renvonix.executive.locale
{
	using System;

	using StreamWriter = System.IO.StreamWriter;
	using Stream = System.IO.Stream;
	using TextWriter = System.IO.TextWriter;

	/// <summary>
	/// The message passed to base is used only by getBaseConstructorMessage to check whether a base
	/// message was given; Message is overridden.
	/// </summary>
	[Serializable]
	public class LException : System.Exception, ILThrowable
	{
		private const long serialVersionUID = 1L;

		/// <summary>Separator placed between exception names when printing a
		/// complete stack trace. </summary>
		internal const string STACK_SEPARATOR = "==================================================";

		/// <summary>Contains the localized message, if this exception has one.
		/// Null, otherwise. Contents of this field cannot be changed because
		/// it is used in the .equals(Object) method to determine whether this
		/// object is equal to another object.</summary>
		public readonly LStringWithArguments localizedMessage;

		/// <summary>Contains the nonlocalized message, if this exception has one.
		/// Null, otherwise. Contents of this field cannot be changed because
		/// it is used in the .equals(Object) method to determine whether this
		/// object is equal to another object.</summary>
		public readonly System.String nonlocalizedMessage;

		/// <summary>Contains the exception "inside" this one.  Null, if
		/// there is none. Contents of this field cannot be changed because
		/// it is used in the .equals(Object) method to determine whether this
		/// object is equal to another object.</summary>
		public readonly System.Exception innerException;

		/// <summary>Create a LException, given the LStringWithArguments. </summary>
		public LException(LStringWithArguments localizedMessage) : base(localizedMessage.ToString())
		{
			this.localizedMessage = localizedMessage;
			this.nonlocalizedMessage = null;
			this.innerException = null;
		}
		/// <summary>Create a LException, given the LString
		/// and the arguments. </summary>
		public LException(LString message, System.Object[] positionalArguments) : this(new LStringWithArguments(message, positionalArguments))
		{
		}
		/// <summary>Create a LException, given the LString. </summary>
		public LException(LString message) : this(new LStringWithArguments(message, LString.NULL_ARGUMENTS))
		{
		}
		/// <summary>Create a LException, given the resourceID
		/// and the arguments. </summary>
		public LException(System.String resourceID, System.Object[] positionalArguments) : this(new LStringWithArguments(resourceID, positionalArguments))
		{
		}
		/// <summary>Create a LException, given the resourceID
		/// and the argument. </summary>
		public LException(System.String resourceID, System.Object positionalArgument) : this(new LStringWithArguments(resourceID, new System.Object[]{positionalArgument}))
		{
		}
		/// <summary>Create a LException, given the resourceID
		/// and the arguments. </summary>
		public LException(System.String resourceID, System.Object positionalArgument1, System.Object positionalArgument2) : this(new LStringWithArguments(resourceID, new System.Object[]{positionalArgument1, positionalArgument2}))
		{
		}
		/// <summary>Create a LException, given the resourceID
		/// and the arguments. </summary>
		public LException(System.String resourceID, System.Object positionalArgument1, System.Object positionalArgument2, System.Object positionalArgument3) : this(new LStringWithArguments(resourceID, new System.Object[]{positionalArgument1, positionalArgument2, positionalArgument3}))
		{
		}
		/// <summary>Create a LException, given the nonlocalized message
		/// or resourceID for the message. </summary>
		/// <param name="isResourceID">True means that this exception has a localized
		/// message; false means that it has a non-localizable message</param>
		public LException(System.String messageOrResourceID, bool isResourceID)
		{
			// Exactly one of localizedMessage and nonlocalizedMessage is set, depending on
			// isResourceID.
			this.localizedMessage = (isResourceID) ? new LStringWithArguments(messageOrResourceID, LString.NULL_ARGUMENTS) : null;
			this.nonlocalizedMessage = (isResourceID) ? null : messageOrResourceID;
			this.innerException = null;
		}
		
		/// <summary>Create a LException, given the inner .NET exception. </summary>
		public LException(System.Exception innerException)
		{
			// No base message is passed here, so getBaseConstructorMessage returns null for this
			// exception and the message is taken from the inner exception.
			this.localizedMessage = null;
			this.nonlocalizedMessage = null;
			this.innerException = innerException;
		}

		/// <summary>Localized version of .getLocalizedMessageLString()
		/// or, if none, .getNonlocalizedMessage(). </summary>
		public override System.String Message
		{
			get
			{
				return getMessage(this);
			}
			
		}
		/// <summary>
		/// Get the localizable message for this exception, if any.
		/// </summary>
		/// <returns>The localizable message for this exception, if any.
		/// Null, otherwise.</returns>
		public virtual LStringWithArguments LocalizedMessageLString
		{
			get
			{
				return this.localizedMessage;
			}
			
		}
		/// <summary>Returns the nonlocalized message, if this exception
		/// has one. </summary>
		public virtual System.String NonlocalizedMessage
		{
			get
			{
				return this.nonlocalizedMessage;
			}
			
		}
		/// <summary>Returns the resourceID for the message, or null if there
		/// is no message or the message cannot be localized. </summary>
		public virtual System.String ResourceID
		{
			get
			{
				if (this.localizedMessage != null)
				{
					// Returns null when the message is either non-localizable or missing.
					return this.localizedMessage.localizableString.resourceID;
				}
				return null;
			}
			
		}

		/// <summary>
		/// Works like getMessage, but uses toDefaultString instead of ToString for localized
		/// messages. It returns null when an ILThrowable has neither message.
		/// </summary>
		public static System.String getDefaultMessage(System.Exception exception)
		{
			System.String result = null;
			exception = getOutermostExceptionWithMessage(exception);
			if (exception is ILThrowable)
			{
				ILThrowable lt = (ILThrowable) exception;
				LStringWithArguments localizedMessage = lt.LocalizedMessageLString;
				System.String nonlocalizedMessage = lt.NonlocalizedMessage;
				if (localizedMessage != null)
				{
					result = localizedMessage.toDefaultString();
				}
				else if (nonlocalizedMessage != null)
				{
					result = nonlocalizedMessage;
				}
			}
			else
			{
				result = exception.Message;
			}
			return result;
		}
		public static System.Exception getInnermostException(System.Exception exception)
		{
			if (exception is System.Reflection.TargetInvocationException)
			{
				// Reflection wrappers are skipped, so the exception returned is the one actually
				// thrown.
				return getInnermostException(((System.Reflection.TargetInvocationException) exception).GetBaseException());
			}
			else if (exception is ILThrowable)
			{
				System.Exception inner = ((ILThrowable) exception).getInnerException();
				if (inner != null)
				{
					return getInnermostException(inner);
				}
			}
			return exception;
		}

		public static System.String getMessage(System.Exception exception)
		{
			System.String result = null;
			exception = getOutermostExceptionWithMessage(exception);
			if (exception is ILThrowable)
			{
				ILThrowable lt = (ILThrowable) exception;
				LStringWithArguments localizedMessage = lt.LocalizedMessageLString;
				System.String nonlocalizedMessage = lt.NonlocalizedMessage;
				if (localizedMessage != null)
				{
					result = localizedMessage.ToString();
				}
				else if (nonlocalizedMessage != null)
				{
					result = nonlocalizedMessage;
				}
			}
			else
			{
				result = exception.Message;
			}
			return result;
		}

		public static System.Exception getOutermostExceptionWithMessage(System.Exception exception)
		{
			if (exception is System.Reflection.TargetInvocationException)
			{
				exception = getOutermostExceptionWithMessage(((System.Reflection.TargetInvocationException) exception).GetBaseException());
			}
			else if (exception is ILThrowable)
			{
				ILThrowable lt = (ILThrowable) exception;
				// Only an exception with no message of its own defers to its inner exception. An
				// exception with its own message is returned as it is.
				if (lt.getBaseConstructorMessage() == null)
				{
					System.Exception inner = lt.getInnerException();
					if (inner != null)
					{
						inner = getOutermostExceptionWithMessage(inner);
						// Falls back to the inner exception only when that exception really has a
						// message.
						if (inner.Message != null)
						{
							exception = inner;
						}
					}
				}
			}
			return exception;
		}

		public static void printCompleteStackTrace(System.Exception exception)
		{
			printCompleteStackTrace(System.Console.Out, exception);
		}
		public static void  printCompleteStackTrace(System.IO.TextWriter writer, System.Exception exception)
		{
			System.Exception innerException = null;
			if (exception is System.Reflection.TargetInvocationException)
			{
				innerException = ((System.Reflection.TargetInvocationException) exception).GetBaseException();
			}
			else if (exception is ILThrowable)
			{
				innerException = ((ILThrowable) exception).getInnerException();
			}
			if (innerException != null)
			{
				// Inner exceptions are printed first, so the root cause is at the top and each
				// outer layer follows a separator.
				printCompleteStackTrace(writer, innerException);
				writer.WriteLine(STACK_SEPARATOR);
			}
			if (exception is ILThrowable)
			{
				((ILThrowable) exception).defaultPrintStackTrace(writer);
			}
			else if ((exception is LRuntimeException) || (exception is LException))
			{
				SupportClass.InvokeMethodAsVirtual(exception, "printStackTrace", new System.Object[]{writer});
			}
			else
			{
				writer.Write(exception.StackTrace);
			}
			// Flushes so the output is complete even when the writer wraps a stream that no one
			// else flushes.
			writer.Flush();
		}
		public static void  printCompleteStackTrace(Stream stream, System.Exception exception)
		{
			// The StreamWriter is left open and not disposed, so the caller's stream stays usable.
			printCompleteStackTrace(new StreamWriter(stream), exception);
		}

		public System.String getBaseConstructorMessage()
		{
			System.String result = base.Message;
			// When no message is given, Exception falls back to a default text naming this exception's
			// type; matching that text is treated as meaning no message.
			System.String message = new System.Exception().Message.Replace(typeof(System.Exception).ToString(), GetType().ToString());
			if (result.Equals(message))
			{
				return null;
			}
			return result;
		}
		public void  defaultPrintStackTrace(TextWriter writer)
		{
			writer.Write(this.StackTrace);
			writer.Flush();
		}
		public System.String getDefaultMessage()
		{
			return getDefaultMessage(this);
		}
		public System.Exception getInnerException()
		{
			return this.innerException;
		}

		public void  printStackTrace()
		{
			printCompleteStackTrace(this);
		}
		public void  printStackTrace(StreamWriter writer)
		{
			printCompleteStackTrace(writer, this);
		}
	}
}
