/*
 * Abstract base for condition nodes that are also SQLParsers. Subclasses supply Parent, addChild,
 * replaceChild, prepare, test, dump and the two index hooks. The virtual tree-building methods
 * throw ObsoleteException unless a subclass overrides them. The single constructor throws after
 * the SQLParser base runs, and every subclass constructor must chain to it, so no Condition of any
 * kind can be created.
 */
using System;
using com.renvonix.utils;
namespace com.renvonix.database
{
	/// <version>  3/24/2010
	/// </version>
	public abstract class Condition:SQLParser
	{
		protected internal const System.String INDENT="  ";
		protected internal  bool not;
		
		internal abstract Condition Parent
		{
			get;
			set;
		}

		/// <summary>
		/// These virtual members throw here. InCondition overrides addTerminalCondition and
		/// beginGroup, which also throw.
		/// </summary>
		internal virtual Condition addLogicalOperator(Operator logical)
		{
            throw new com.renvonix.utils.ObsoleteException();
		}
		
		internal abstract void  addChild(Condition child);
		
		internal virtual Condition addTerminalCondition(Condition condition)
		{
            throw new com.renvonix.utils.ObsoleteException();
		}
		
		internal virtual Condition beginGroup(bool not)
		{
            throw new com.renvonix.utils.ObsoleteException();
		}
		
		internal abstract bool canUseIndex();
		
		internal abstract void  dump(System.String prefix);
		
		internal virtual Condition endGroup()
		{
            throw new com.renvonix.utils.ObsoleteException();
		}
		
		internal virtual void  onEndParsing()
		{
            throw new com.renvonix.utils.ObsoleteException();
		}
		
		internal abstract void  prepare();
		
		internal abstract void  prepareIteratorForIndex(RowIterator rowIterator);
		
		internal abstract void  replaceChild(Condition oldChild, Condition newChild);
		
		internal abstract bool test(Row row);
		
		internal Condition(DatabaseConnection connection, TableFactory tableFactory, System.String commandText, bool not):base(connection, tableFactory, commandText)
		{
            throw new com.renvonix.utils.ObsoleteException();
		}
	}
}
