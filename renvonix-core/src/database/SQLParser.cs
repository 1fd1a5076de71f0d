/*
 * SQLParser is an abstract base that stores the connection, table factory and command text for its
 * subclasses and offers throwIncomplete, throwInvalid and a private static throwException. Every
 * body here throws ObsoleteException.
 */
using System;
using com.renvonix.utils;
namespace com.renvonix.database
{
    
    public abstract class SQLParser
    {
        protected internal SQLParser(DatabaseConnection connection, TableFactory tableFactory, System.String commandText)
        {
            throw new ObsoleteException();
        }

        protected internal void throwIncomplete()
        {
            throw new ObsoleteException();
        }

        /// <summary>
        /// near is typed as Object, so any token type or value can be passed.
        /// </summary>
        protected internal void throwInvalid(System.Object near)
        {
            throw new ObsoleteException();
        }

        private static void throwException(String message)
        {
            throw new ObsoleteException();
        }
        protected internal DatabaseConnection connection;
        protected internal TableFactory tableFactory;
        protected internal System.String commandText;
    }
}
