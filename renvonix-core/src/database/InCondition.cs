/*
 * Condition subclass built from a table name, a column name, a negation flag and an Array of
 * contents. It has fields for a column type, a row index, a column index, a ValueBytes buffer, a
 * subquery and a parent. It overrides Parent, every abstract member, addTerminalCondition and
 * beginGroup, and each override throws ObsoleteException.
 */
using System;
using com.renvonix.utils;
using com.objectspace.jgl;
namespace com.renvonix.database
{
	public class InCondition:Condition
	{
		override internal Condition Parent
		{
			get
			{
                throw new com.renvonix.utils.ObsoleteException();
			}
			set
			{
                throw new com.renvonix.utils.ObsoleteException();
			}
		}
		
		private string tableName;
		private System.String tableColumn;
		private int type;
		private int rowIndex;
		private int columnIndex;
		/// <summary>
		/// The field initializer runs before the Condition base constructor, so this allocation
		/// happens even though construction then throws.
		/// </summary>
		private ValueBytes testValueBytes=new ValueBytes();
		private SQLCommand subquery;
		private Condition parent;
		
		/// <summary>
		/// Chains to the Condition constructor, which throws, so this body is never reached.
		/// </summary>
		internal InCondition(DatabaseConnection connection, TableFactory tableFactory, System.String commandText, System.String tableName, bool not, System.String tableColumn, com.objectspace.jgl.Array contents):base(connection, tableFactory, commandText, not)
		{
            throw new com.renvonix.utils.ObsoleteException();
        }
		
		internal override void  addChild(Condition child)
		{
            throw new com.renvonix.utils.ObsoleteException();
        }
		
		internal override Condition addTerminalCondition(Condition condition)
		{
            throw new com.renvonix.utils.ObsoleteException();
        }
		
		internal override Condition beginGroup(bool not)
		{
            throw new com.renvonix.utils.ObsoleteException();
        }
		
		internal override bool canUseIndex()
		{
            throw new com.renvonix.utils.ObsoleteException();
        }
		
		internal override void  dump(System.String prefix)
		{
            throw new com.renvonix.utils.ObsoleteException();
        }
		
		internal override void  prepare()
		{
            throw new com.renvonix.utils.ObsoleteException();
        }
		
		internal override void  prepareIteratorForIndex(RowIterator rowIterator)
		{
            throw new com.renvonix.utils.ObsoleteException();
        }
		
		internal override void  replaceChild(Condition oldChild, Condition newChild)
		{
            throw new com.renvonix.utils.ObsoleteException();
        }
		
		internal override bool test(Row row)
		{
            throw new com.renvonix.utils.ObsoleteException();
        }
	}
}
