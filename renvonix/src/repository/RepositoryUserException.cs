using com.renvonix.executive;
using System;

namespace com.renvonix.repository
{

    /// <summary>
    /// RepositoryUserException - Repository Exceptions that should be directly shown to the user
    /// </summary>
    public class RepositoryUserException : RepositoryException, IUserException
    {

        /// <summary>
        /// New RepositoryUserException
        /// </summary>
        /// <param name="messageOrResourceID">
        ///         the message or a message resource ID </param>
        /// <param name="isResourceID">
        ///         a boolean that indicates whether the first parameter is a message or a
        ///         message resource ID </param>
        public RepositoryUserException(System.String messageOrResourceID, bool isResourceID)
            : base(messageOrResourceID, isResourceID)
        {
        }


        /// <summary>
        /// New RepositoryUserException </summary>
        /// <param name="resourceID">
        ///         the message resource ID </param>
        /// <param name="positionalArguments">
        ///         positional arguments to be used when filling in the message
        ///         represented by the message resource ID </param>
        public RepositoryUserException(System.String resourceID, System.Object[] positionalArguments)
            : base(resourceID, positionalArguments)
        {
        }


        /// <summary>
        /// New RepositoryUserException </summary>
        /// <param name="resourceID">
        ///         the message resource ID </param>
        /// <param name="positionalArgument">
        ///         positional argument to be used when filling in the message
        ///         represented by the message resource ID </param>
        public RepositoryUserException(System.String resourceID, System.Object positionalArgument)
            : base(resourceID, positionalArgument)
        {
        }


        /// <summary>
        /// New RepositoryUserException </summary>
        /// <param name="resourceID">
        ///         the message resource ID </param>
        /// <param name="positionalArgument1">
        ///         first positional argument to be used when filling in the
        ///         message represented by the message resource ID </param>
        /// <param name="positionalArgument2">
        ///         second positional argument to be used when filling in the
        ///         message represented by the message resource ID </param>
        public RepositoryUserException(System.String resourceID, System.Object positionalArgument1, System.Object positionalArgument2)
            : base(resourceID, positionalArgument1, positionalArgument2)
        {
        }


        /// <summary>
        /// New RepositoryUserException </summary>
        /// <param name="resourceID">
        ///         the message resource ID </param>
        /// <param name="positionalArgument1">
        ///         first positional argument to be used when filling in the
        ///         message represented by the message resource ID </param>
        /// <param name="positionalArgument2">
        ///         second positional argument to be used when filling in the
        ///         message represented by the message resource ID </param>
        /// <param name="positionalArgument3">
        ///         third positional argument to be used when filling in the
        ///         message represented by the message resource ID </param>
        public RepositoryUserException(System.String resourceID, System.Object positionalArgument1, System.Object positionalArgument2, System.Object positionalArgument3)
            : base(resourceID, positionalArgument1, positionalArgument2, positionalArgument3)
        {
        }
    }
}
