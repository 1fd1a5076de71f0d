/*
 * A PDM-specific exception that passes each constructor's arguments unchanged to LException and
 * adds no state or behavior of its own. The overloads differ only in how the message or resource
 * id and up to three positional arguments, or an array of them, or an inner exception, are
 * supplied.
 */
using com.renvonix.executive.locale;
using System;

namespace com.renvonix.pdm
{
    public class PdmException : LException
    {
        public PdmException(string messageOrResourceID, bool isResourceID) : base(messageOrResourceID, isResourceID)
        {
        }

        public PdmException(string resourceID, object[] positionalArguments) : base(resourceID, positionalArguments)
        {
        }

        public PdmException(string resourceID, object positionalArgument) : base(resourceID, positionalArgument)
        {
        }

        public PdmException(string resourceID, object positionalArgument1, object positionalArgument2) : base(resourceID, positionalArgument1, positionalArgument2)
        {
        }

        public PdmException(string resourceID, object positionalArgument1, object positionalArgument2, object positionalArgument3) : base(resourceID, positionalArgument1, positionalArgument2, positionalArgument3)
        {
        }

        public PdmException(Exception innerException) : base(innerException)
        {
        }
    }
}
