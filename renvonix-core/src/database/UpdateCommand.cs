namespace com.renvonix.database
{
	using com.renvonix.utils;
	using com.objectspace.jgl;

	/// <summary>
	/// Executes an OQL update
	/// </summary>
	public class UpdateCommand: SQLCommand
	{
		/// <summary>The original state of the parser</summary>
		private const int STATE_NULL = 0;

		/// <summary>We've seen "update"</summary>
		private const int STATE_UPDATE = 1;

		/// <summary>We've seen &lt;table></summary>
		private const int STATE_TABLE = 2;

		/// <summary>We've seen set</summary>
		private const int STATE_SET = 3;

		/// <summary>We've seen &lt;column></summary>
		private const int STATE_SET_COLUMN = 4;

		/// <summary>We've seen =</summary>
		private const int STATE_SET_ASSIGN = 5;

		/// <summary>We've seen &lt;value></summary>
		private const int STATE_SET_VALUE = 6;

		/// <summary>We've seen ,</summary>
		private const int STATE_SET_SEPARATOR = 7;

		/// <summary>We've seen where</summary>
		private const int STATE_WHERE = 8;

		/// <summary>We've seen ';'</summary>
		private const int STATE_TERMINATED = 9;

		/// <summary>Current state</summary>
		private int state;

		/// <summary>The name of the table to act on</summary>
		private string tableName;

		/// <summary>List of column names to update</summary>
		private com.objectspace.jgl.Array columnNames = new com.objectspace.jgl.Array();

		/// <summary>List of values to update</summary>
		private com.objectspace.jgl.Array fieldValues = new com.objectspace.jgl.Array();

		/// <summary>
		/// Passes true to SQLCommand, while Where passes false. The parser states run in order:
		/// update, table, set, then column, =, value, repeated after each comma, then where or ';'.
		/// </summary>
		internal UpdateCommand(DatabaseConnection connection, TableFactory tableFactory, string commandText) : base(connection, tableFactory, commandText, true)
		{
			throw new ObsoleteException();
		}

		/// <summary>
		/// Raises ObsoleteException; no update is carried out.
		/// </summary>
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

		/// <summary>
		/// The parameter is named operator_Renamed because operator is a C# keyword.
		/// </summary>
		internal override void onOperator(Operator operator_Renamed)
		{
			throw new ObsoleteException();
		}

		internal override void onSeparator(Separator separator)
		{
			throw new ObsoleteException();
		}
	}
}
