/*
 * Extends SQLParser with three bool flags, a set of scanner states and an SQLCommand field. Its
 * constructor, execute, parse, processSymbol, isNumeric and the static isReadOnlyCommand each
 * throw ObsoleteException.
 */
using System;
using com.renvonix.utils;
using com.objectspace.jgl;
namespace com.renvonix.database
{
	public sealed class CommandProcessor:SQLParser
	{
		internal bool haveInsert;
		internal bool haveInto;
		internal bool haveValues;
		private const int STATE_NULL=0;
		private const int STATE_TEXT=1;
		private const int STATE_QUOTED=2;
		private SQLCommand command;
		/// <summary>
		/// The SQLParser base constructor runs with the connection, factory and text before this
		/// body throws, so any work it does has already happened.
		/// </summary>
		internal CommandProcessor(DatabaseConnection connection, TableFactory tableFactory, System.String commandText):base(connection, tableFactory, commandText)
		{
            throw new com.renvonix.utils.ObsoleteException();
		}
		
		internal static bool isReadOnlyCommand(System.String commandText)
		{
            throw new com.renvonix.utils.ObsoleteException();
		}
		
		internal RowSet execute()
		{
            throw new com.renvonix.utils.ObsoleteException();
		}
		
		private void  parse()
		{
            throw new com.renvonix.utils.ObsoleteException();
		}
		
		private void  processSymbol(System.String symbol)
		{
            throw new com.renvonix.utils.ObsoleteException();
		}
		
		private bool isNumeric(System.String symbol)
		{
            throw new com.renvonix.utils.ObsoleteException();
		}
	}
}
