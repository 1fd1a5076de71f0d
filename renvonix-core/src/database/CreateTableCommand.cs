/*
 * SQLCommand subclass that pairs parser callbacks (onBeginParsing, onIdentifier, onKeyword,
 * onLiteral, onOperator, onSeparator, onEndParsing) with an eighteen-value state set. It also
 * holds fields for the current column's name, type and attributes, plus a buffer array. Every
 * callback, execute and the constructor throw ObsoleteException.
 */
using System;
using com.renvonix.utils;
using com.objectspace.jgl;
namespace com.renvonix.database
{
    public class CreateTableCommand : SQLCommand
    {
        /// <summary>
        /// The states run from 0 to 17 and each value is distinct, so a new state needs the next
        /// free value, 18.
        /// </summary>
        private const int STATE_NULL = 0;
        private const int STATE_CREATE = 1;
        private const int STATE_TABLE = 2;
        private const int STATE_TABLE_NAME = 3;
        private const int STATE_COLUMN_LEFT = 4;
        private const int STATE_COLUMN_NAME = 5;
        private const int STATE_COLUMN_TYPE = 6;
        private const int STATE_COLUMN_LENGTH_LEFT = 7;
        private const int STATE_COLUMN_LENGTH = 8;
        private const int STATE_COLUMN_LENGTH_RIGHT = 9;
        private const int STATE_COLUMN_SEPARATOR = 10;
        private const int STATE_COLUMN_RIGHT = 11;
        private const int STATE_NOT = 12;
        private const int STATE_NOT_NULL = 13;
        private const int STATE_PRIMARY = 14;
        private const int STATE_PRIMARY_KEY = 15;
        private const int STATE_IGNORE_REMAINDER = 16;
        private const int STATE_TERMINATED = 17;
        private int state;
        private System.String tableName;
        private System.String currentColumnName;
        /// <summary>
        /// The explicit 0 matches the default for an int field. It is not one of the
        /// ColumnDefinition type codes, which start at 1.
        /// </summary>
        private int currentColumnType = 0;
        private int currentColumnAttributes;
        /// <summary>
        /// C# runs instance field initializers before the base constructor call, so this array is
        /// created even though the constructor then throws.
        /// </summary>
        private com.objectspace.jgl.Array columnDefinitionBuffer = new com.objectspace.jgl.Array();

        /// <summary>
        /// Passes false as the fourth SQLCommand argument, where DeleteCommand passes true. The
        /// base constructor runs before this body throws.
        /// </summary>
        internal CreateTableCommand(DatabaseConnection connection, TableFactory tableFactory, System.String commandText) : base(connection, tableFactory, commandText, false)
        {
            throw new com.renvonix.utils.ObsoleteException();
        }

        internal override RowSet execute()
        {
            throw new com.renvonix.utils.ObsoleteException();
        }

        internal override void onBeginParsing()
        {
            throw new com.renvonix.utils.ObsoleteException();
        }

        internal override void onEndParsing()
        {
            throw new com.renvonix.utils.ObsoleteException();
        }

        internal override void onIdentifier(Identifier identifier)
        {
            throw new com.renvonix.utils.ObsoleteException();
        }

        internal override void onKeyword(Keyword keyword)
        {
            throw new com.renvonix.utils.ObsoleteException();
        }

        internal override void onLiteral(Literal literal)
        {
            throw new com.renvonix.utils.ObsoleteException();
        }

        internal override void onOperator(Operator operator_Renamed)
        {
            throw new com.renvonix.utils.ObsoleteException();
        }

        internal override void onSeparator(Separator separator)
        {
            throw new com.renvonix.utils.ObsoleteException();
        }
    }
}
