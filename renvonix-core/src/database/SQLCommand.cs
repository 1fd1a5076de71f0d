/*
 * SQLCommand is an abstract SQLParser subtype that receives parsed tokens through one handler each
 * for keywords, identifiers, literals, operators and separators, with hooks for the start and end
 * of parsing. Subclasses implement execute to return a RowSet. It holds a table name and a Where,
 * and the constructor takes a canHaveWhere flag. Its non-abstract members throw ObsoleteException.
 */
using System;
using com.renvonix.utils;
namespace com.renvonix.database
{
    
    public abstract class SQLCommand : SQLParser
    {
        protected internal virtual System.String TableName
        {
            get
            {
                throw new ObsoleteException();
            }

            set
            {
                throw new ObsoleteException();
            }
        }

        protected internal SQLCommand(DatabaseConnection connection, TableFactory tableFactory, System.String commandText, bool canHaveWhere):base(connection, tableFactory, commandText)
        {
            throw new ObsoleteException();
        }

        /// <summary>
        /// There are six abstract members, execute and the five on* handlers, and a concrete
        /// subclass must implement all of them.
        /// </summary>
        internal abstract RowSet execute();

        internal virtual void  dump()
        {
            throw new ObsoleteException();
        }

        internal virtual void  onBeginParsing()
        {
            throw new ObsoleteException();
        }

        internal abstract void  onIdentifier(Identifier identifier);

        internal abstract void  onKeyword(Keyword keyword);

        internal abstract void  onLiteral(Literal literal);

        internal virtual void  onEndParsing()
        {
            throw new ObsoleteException();
        }

        internal abstract void  onOperator(Operator operator_Renamed);

        internal abstract void  onSeparator(Separator separator);

        internal virtual void  prepare()
        {
            throw new ObsoleteException();
        }
        private string tableName;
        /// <summary>
        /// Protected internal, so subclasses and other types in the assembly read the Where
        /// directly rather than through a property.
        /// </summary>
        protected internal Where where;
    }  

}
