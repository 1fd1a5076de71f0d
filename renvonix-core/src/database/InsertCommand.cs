/*
 * SQLCommand subclass with a thirteen-value state set, named for a column list and a values list,
 * plus arrays for column names and field values. Its constructor, execute and every parser
 * callback throw ObsoleteException.
 */
using System;
using com.renvonix.utils;
using com.objectspace.jgl;
namespace com.renvonix.database
{
	public class InsertCommand:SQLCommand
	{
		private const int STATE_NULL=0;
		private const int STATE_INSERT=1;
		private const int STATE_TABLE=2;
		/// <summary>
		/// The COLUMNS and VALUES groups each have LEFT, item, SEPARATOR and RIGHT states, numbered
		/// 3 to 6 and 8 to 11, with VALUES at 7 between them.
		/// </summary>
		private const int STATE_COLUMNS_LEFT=3;
		private const int STATE_COLUMNS_COLUMN=4;
		private const int STATE_COLUMNS_SEPARATOR=5;
		private const int STATE_COLUMNS_RIGHT=6;
		private const int STATE_VALUES=7;
		private const int STATE_VALUES_LEFT=8;
		private const int STATE_VALUES_VALUE=9;
		private const int STATE_VALUES_SEPARATOR=10;
		private const int STATE_VALUES_RIGHT=11;
		private const int STATE_TERMINATED=12;
		private int state;
		private System.String tableName;
		/// <summary>
		/// C# runs field initializers before the SQLCommand base constructor, so both arrays exist
		/// even though the constructor body throws.
		/// </summary>
		private com.objectspace.jgl.Array columnNames=new com.objectspace.jgl.Array();
		private com.objectspace.jgl.Array fieldValues=new com.objectspace.jgl.Array();
		
		/// <summary>
		/// Passes false as the fourth SQLCommand argument, as CreateTableCommand does and
		/// DeleteCommand does not.
		/// </summary>
		internal InsertCommand(DatabaseConnection connection, TableFactory tableFactory, System.String commandText):base(connection, tableFactory, commandText, false)
		{
            throw new com.renvonix.utils.ObsoleteException();
		}
		
		internal override RowSet execute()
		{
            throw new com.renvonix.utils.ObsoleteException();
		}
		
		internal override void  onBeginParsing()
		{
            throw new com.renvonix.utils.ObsoleteException();
		}
		
		internal override void  onEndParsing()
		{
            throw new com.renvonix.utils.ObsoleteException();
		}

        internal override void  onIdentifier(Identifier identifier)
		{
            throw new com.renvonix.utils.ObsoleteException();
        }

        internal override void  onKeyword(Keyword keyword)
		{
            throw new com.renvonix.utils.ObsoleteException();
        }

        internal override void  onLiteral(Literal literal)
		{
            throw new com.renvonix.utils.ObsoleteException();
        }

        internal override void  onOperator(Operator operator_Renamed)
		{
            throw new com.renvonix.utils.ObsoleteException();
        }

        internal override void  onSeparator(Separator separator)
		{
            throw new com.renvonix.utils.ObsoleteException();
        }
	}
}
