/*
 * Defines an exception that carries one of three things: a localizable message with positional
 * arguments, a plain-text message, or a wrapped inner exception. Message text, default text and
 * stack-trace printing are all handed to static helpers on LException. Each constructor ends in
 * one of three field-setting forms, which leave the other two fields null. The accessors expose
 * those fields so the helpers can choose what to show.
 */
using System;

using SysString = System.String;

namespace com.renvonix.executive.locale
{
    [Serializable]
    public class LRuntimeException:SystemException,ILThrowable
    {
        //**************************************************
        // Constants
        //**************************************************

        private const long serialVersionUID = 1;


        //**************************************************
        // Readonly Instance Fields
        //**************************************************

        public readonly LStringWithArguments localizedMessage;
        /// <summary>
        /// Set only by the string/bool constructor when isResourceID is false; every other
        /// constructor leaves it null.
        /// </summary>
        public readonly SysString nonlocalizedMessage;
        /// <summary>
        /// Kept in its own field because no constructor passes an inner exception to the base, so
        /// Exception.InnerException stays null; callers read it through getInnerException.
        /// </summary>
        public readonly Exception innerException;

        /// <summary>
        /// Only this form hands a message to the base exception; the other localized forms chain
        /// here, while the string/bool and Exception forms use the parameterless base constructor.
        /// </summary>
        public LRuntimeException(LStringWithArguments localizedMessage) : base(localizedMessage.ToString())
        {
            this.localizedMessage = localizedMessage;
            this.nonlocalizedMessage = null;
            this.innerException = null;
        }

        //**************************************************
        // Constructors
        //**************************************************

        public LRuntimeException(LString message, Object[] positionalArguments):this(
            new LStringWithArguments(message, positionalArguments))
        {
        }

        public LRuntimeException(LString message)
            : this(new LStringWithArguments(message, LString.NULL_ARGUMENTS))
        {
        }


        public LRuntimeException(string resourceID, Object[] positionalArguments)
            : this(
                    new LStringWithArguments(resourceID, positionalArguments))
        {
        }

        public LRuntimeException(string resourceID, Object positionalArgument)
            : this(
                    new LStringWithArguments(resourceID, new Object[] { positionalArgument }))
        {
        }

        public LRuntimeException(string resourceID, Object positionalArgument1, Object positionalArgument2)
            : this(
                    new LStringWithArguments(resourceID, new Object[] { positionalArgument1, positionalArgument2 }))
        {
        }

        public LRuntimeException(string resourceID, Object positionalArgument1, Object positionalArgument2, Object positionalArgument3)
            : this(
                    new LStringWithArguments(resourceID, new Object[] { positionalArgument1, positionalArgument2, positionalArgument3 }))
        {
        }

        /// <summary>
        /// With isResourceID true the text becomes a resource ID with no arguments; otherwise it is
        /// kept verbatim. Either way the base message stays the default one.
        /// </summary>
        public LRuntimeException(string messageOrResourceID, bool isResourceID)
        {
            this.localizedMessage = isResourceID ? new LStringWithArguments(messageOrResourceID, LString.NULL_ARGUMENTS) : null;
            this.nonlocalizedMessage = isResourceID ? null : messageOrResourceID;
            this.innerException = null;
        }

        public LRuntimeException(System.Exception innerException) : base()
        {
            this.localizedMessage = null;
            this.nonlocalizedMessage = null;
            this.innerException = innerException;
        }

        /// <summary>
        /// Returns the text given to the base constructor, or null when it equals the default
        /// message of a bare SystemException, which is what the string/bool and Exception
        /// constructors leave behind.
        /// </summary>
        public System.String getBaseConstructorMessage()
        {
            System.String msg = base.Message;
            System.String sysMsg = new System.SystemException().Message;
            if (msg.Equals(sysMsg))
            {
                return null;
            }
            else
            {
                return msg;
            }
        }

        /// <summary>
        /// Writes only this exception's own stack text and flushes; StackTrace is null until the
        /// exception has been thrown.
        /// </summary>
        public void defaultPrintStackTrace(System.IO.TextWriter writer)
        {
            writer.Write(this.StackTrace);
            writer.Flush();
        }

        public System.String getDefaultMessage()
        {
            return LException.getDefaultMessage(this);
        }

        public Exception getInnerException()
        {
            return innerException;
        }

        public virtual LStringWithArguments LocalizedMessageLString
        {
            get
            {
                return localizedMessage;
            }
        }

        /// <summary>
        /// Overriding Message means every reader of it, including Exception.ToString, gets the text
        /// LException.getMessage builds; base.Message above bypasses this override.
        /// </summary>
        public override System.String Message
        {
            get
            {
                return LException.getMessage(this);
            }
        }

        public virtual System.String NonlocalizedMessage
        {
            get
            {
                return nonlocalizedMessage;
            }
        }

        public virtual System.String ResourceID
        {
            get
            {
                // Null when the exception holds a plain message or only an inner exception.
                return localizedMessage != null ? localizedMessage.localizableString.resourceID : null;
            }
        }

        public void printStackTrace()
        {
            LException.printCompleteStackTrace(this);
        }

        public void printStackTrace(System.IO.TextWriter writer)
        {
            LException.printCompleteStackTrace(writer, this);
        }
    }
}
