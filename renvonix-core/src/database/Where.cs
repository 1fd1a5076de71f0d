namespace com.renvonix.database
{
	using com.renvonix.utils;
	using com.objectspace.jgl;
	using System;

	/// <summary>
	/// This object is an SQL WHERE expression...
	/// </summary>
	public class Where: SQLCommand
	{
		/// <summary>
		/// The left operand kind sits in the low 4 bits (mask 15) and the right operand kind in the
		/// next 4 bits (mask 240). Each RIGHT_ value is its LEFT_ value shifted left by 4, for
		/// example 2 &lt;&lt; 4 = 32.
		/// </summary>
		private const int LEFT_MASK = 15;

		private const int LEFT_IDENTIFIER = 1;

		private const int LEFT_LITERAL = 2;

		/// <summary>
		/// For example, a left null and a right literal combine as 4 | 32 = 36.
		/// </summary>
		private const int LEFT_NULL = 4;

		private const int RIGHT_MASK = 240;

		private const int RIGHT_IDENTIFIER = 16;

		private const int RIGHT_LITERAL = 32;

		private const int RIGHT_NULL = 64;

		/// <summary>The root condition of the where, each condition has subconditions
		/// and each sub condition has subconditions...a recursive data structure</summary>
		private RootCondition rootCondition;

		/// <summary>Used during the parsing: a pointer to the current condition</summary>
		private Condition currentCondition;

		/// <summary>True if the next condition has a NOT on it</summary>
		private bool not;

		/// <summary>True if AND/OR groups have been disabled during parsing because
		/// we had an index to use for part of the where.
		/// </summary>
		private bool groupsDisabled;

		/// <summary>stores symbolic stuff</summary>
		private com.objectspace.jgl.Array symbolBuffer = new com.objectspace.jgl.Array();

		/// <summary>
		/// Passes false to SQLCommand, unlike UpdateCommand. Construction raises ObsoleteException.
		/// </summary>
		internal Where(DatabaseConnection connection, TableFactory tableFactory, string commandText) : base(connection, tableFactory, commandText, false)
		{
			throw new ObsoleteException();
		}

		/// <summary>
		/// Raises ObsoleteException, so no index can be chosen for a where clause.
		/// </summary>
		internal virtual bool canUseIndex()
		{
			throw new ObsoleteException();
		}

		internal override void dump()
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

		internal override void onEndParsing()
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

		internal override void prepare()
		{
			throw new ObsoleteException();
		}

		/// <summary>
		/// Raises ObsoleteException, like every other member.
		/// </summary>
		internal virtual void prepareIteratorForIndex(RowIterator rowIterator)
		{
			throw new ObsoleteException();
		}

		/// <summary>
		/// Raises ObsoleteException; rows cannot be tested against the condition.
		/// </summary>
		internal virtual bool test(Row row)
		{
			throw new ObsoleteException();
		}

		/// <summary>
		/// Raises ObsoleteException.
		/// </summary>
		private void checkBuffer()
		{
			throw new ObsoleteException();
		}
	}
}
