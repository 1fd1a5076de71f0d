/*
 * Condition subclass with a parent and a single child slot that overrides Parent and every
 * abstract member of Condition, each override throwing ObsoleteException. It does not override
 * addLogicalOperator, addTerminalCondition, beginGroup, endGroup or onEndParsing, so those come
 * from Condition and throw there.
 */
using System;
using com.renvonix.utils;
namespace com.renvonix.database
{
	public class ConditionGroup:Condition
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
		private Condition parent;
		/// <summary>
		/// A single Condition reference rather than a collection.
		/// </summary>
		private Condition child;
		
		/// <summary>
		/// The Condition constructor throws before this body is reached.
		/// </summary>
		internal ConditionGroup(DatabaseConnection connection, TableFactory tableFactory, System.String commandText, bool not):base(connection, tableFactory, commandText, not)
		{
            throw new com.renvonix.utils.ObsoleteException();
		}
		
		internal override void  addChild(Condition child)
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
