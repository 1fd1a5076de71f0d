/*
 * SQLCommand subclass with a five-value state set and a table name. It overrides execute and every
 * parser callback except onEndParsing; each of these, and the constructor, throws
 * ObsoleteException.
 */
using com.renvonix.utils;
namespace com.renvonix.database
{
	public class DeleteCommand : SQLCommand
	{
		/// <summary>
		/// The states run from 0 to 4, with no column-list states, unlike InsertCommand and
		/// CreateTableCommand.
		/// </summary>
		private const int STATE_NULL = 0;
		private const int STATE_DELETE = 1;
		private const int STATE_TABLE = 2;
		private const int STATE_WHERE = 3;
		private const int STATE_TERMINATED = 4;
		private int state;
		private string tableName;

		/// <summary>
		/// Unlike InsertCommand and CreateTableCommand, it passes true as the fourth SQLCommand
		/// argument. That base constructor runs before this body throws.
		/// </summary>
		internal DeleteCommand(DatabaseConnection connection, TableFactory tableFactory, string commandText) : base(connection, tableFactory, commandText, true)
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
