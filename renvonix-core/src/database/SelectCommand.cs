/*
 * SelectCommand is the SQLCommand for select statements and passes true for canHaveWhere. It holds
 * a list of SelectColumn entries, a current parser state drawn from its STATE_* codes, the
 * function keyword and column being read, and a distinct flag. Every body here throws
 * ObsoleteException.
 */
using System;
using com.renvonix.utils;
namespace com.renvonix.database
{

    public class SelectCommand : SQLCommand
    {
        /// <summary>
        /// Pairs a column name with a Keyword, which can be a function keyword such as MAX, the one
        /// Keyword built with isFunction true.
        /// </summary>
        private class SelectColumn
        {
            internal SelectColumn(string columnName, Keyword function)
            {
                throw new ObsoleteException();
            }
            internal string columnName;
            internal Keyword function;
        }
        /// <summary>
        /// Passes true for canHaveWhere, so the base SQLCommand constructor receives a
        /// WHERE-capable flag.
        /// </summary>
        internal SelectCommand(DatabaseConnection connection, TableFactory tableFactory, string commandText):base(connection, tableFactory, commandText, true)
        {
            throw new ObsoleteException();
        }

        internal override RowSet execute()
        {
            throw new ObsoleteException();
        }

        internal override void onBeginParsing()
        {
            throw new ObsoleteException();
        }

        internal override void onIdentifier(Identifier identifier)
        {
            throw new ObsoleteException();
        }

        internal override void onKeyword(Keyword keyword)
        {
            throw new ObsoleteException();
        }

        internal override void onLiteral(Literal literal)
        {
            throw new ObsoleteException();
        }

        internal override void onOperator(Operator operator_Renamed)
        {
            throw new ObsoleteException();
        }

        internal override void onSeparator(Separator separator)
        {
            throw new ObsoleteException();
        }

        /// <summary>
        /// Fourteen state codes from 0 to 13; the state field holds one at a time.
        /// </summary>
        private const int STATE_NULL = 0;
        private const int STATE_SELECT = 1;
        private const int STATE_COLUMNS_COLUMN = 2;
        private const int STATE_COLUMNS_SEPARATOR = 3;
        private const int STATE_FROM = 4;
        private const int STATE_TABLES_TABLE = 5;
        private const int STATE_TABLES_SEPARATOR = 6;
        private const int STATE_ON = 7;
        private const int STATE_WHERE = 8;
        private const int STATE_TERMINATED = 9;
        private const int STATE_FUNCTION = 10;
        private const int STATE_FUNCTION_LEFT = 11;
        private const int STATE_FUNCTION_COLUMN = 12;
        private const int STATE_FUNCTION_RIGHT = 13;
        /// <summary>
        /// A JGL Array created by a field initializer, so it is empty and non-null before any
        /// constructor body runs.
        /// </summary>
        private com.objectspace.jgl.Array selectColumns = new com.objectspace.jgl.Array();
        private int state;
        private Keyword functionKeyword;
        private string functionColumn;
        private bool distinct;
    }
}
