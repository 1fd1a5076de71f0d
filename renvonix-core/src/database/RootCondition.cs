/*
 * RootCondition is a Condition subtype that holds a single child condition rather than a list, and
 * it overrides Condition's members for child management, logical operators, group ending, end of
 * parsing, preparation, index use and row testing. Its constructor passes false as the base not
 * flag, and every body here throws ObsoleteException.
 */
using com.renvonix.utils;
namespace com.renvonix.database
{
    public class RootCondition : Condition
    {
        /// <summary>
        /// Passes false as the base not argument, the same as LogicalCondition.
        /// </summary>
        internal RootCondition(DatabaseConnection connection, TableFactory tableFactory, string commandText):base(connection, tableFactory, commandText, false)
        {
            throw new ObsoleteException();
        }

        internal override Condition Parent
        {
            get
            {
                throw new ObsoleteException();
            }

            set
            {
                throw new ObsoleteException();
            }
        }

        internal override void addChild(Condition child)
        {
            throw new ObsoleteException();
        }

        internal override Condition addLogicalOperator(Operator logical)
        {
            throw new ObsoleteException();
        }

        internal override void dump(string prefix)
        {
            throw new ObsoleteException();
        }

        internal override Condition endGroup()
        {
            throw new ObsoleteException();
        }

        internal override bool canUseIndex()
        {
            throw new ObsoleteException();
        }

        internal override void onEndParsing()
        {
            throw new ObsoleteException();
        }

        internal override void prepare()
        {
            throw new ObsoleteException();
        }

        internal override void prepareIteratorForIndex(RowIterator rowIterator)
        {
            throw new ObsoleteException();
        }

        internal override void replaceChild(Condition oldChild, Condition newChild)
        {
            throw new ObsoleteException();
        }

        internal override bool test(Row row)
        {
            throw new ObsoleteException();
        }
        /// <summary>
        /// A single Condition slot, unlike the children array in LogicalCondition; addChild and
        /// replaceChild are still overridden here.
        /// </summary>
        private Condition child;
    }
}
