/*
 * Repository-specific exception whose constructors all pass their arguments straight to
 * LException. A message can be given as text or as a resource ID, with one to three positional
 * arguments or an array of them. It can also wrap an inner exception.
 */
using System;
using com.renvonix.executive;
using com.renvonix.executive.locale;

namespace com.renvonix.repository
{
	public class RepositoryException : LException
	{
        /// <summary>
        /// The flag tells the base class how to treat the string, either as a resource ID or as
        /// message text.
        /// </summary>
        public RepositoryException(String messageOrResourceID, bool isResourceID)
            : base(messageOrResourceID, isResourceID)
		{
		}

        public RepositoryException(String resourceID, Object[] positionalArguments)
			: base(resourceID, positionalArguments)
		{
		}

        public RepositoryException(String resourceID, Object positionalArgument)
			: base(resourceID, positionalArgument)
		{
		}

        public RepositoryException(String resourceID, Object positionalArgument1, Object positionalArgument2)
			: base(resourceID, positionalArgument1, positionalArgument2)
		{
		}

        public RepositoryException(String resourceID, Object positionalArgument1, Object positionalArgument2, Object positionalArgument3)
			: base(resourceID, positionalArgument1, positionalArgument2, positionalArgument3)
		{
		}

        /// <summary>
        /// Wraps another exception; no resource ID or message is supplied here.
        /// </summary>
        public RepositoryException(Exception innerException)
			: base(innerException) { }
	}
}
