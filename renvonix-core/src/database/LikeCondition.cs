/*
 * LikeCondition is a Condition subtype that holds a table column name, a filter string and a
 * parent link, and it overrides Condition's tree-building, preparation, index and row-testing
 * members. Its constructor forwards the connection, table factory, command text and not flag to
 * Condition, and its own body throws ObsoleteException, as does every override here.
 */
using com.renvonix.utils;
namespace com.renvonix.database
{
    public class LikeCondition : Condition
    {
        internal LikeCondition(DatabaseConnection connection, TableFactory tableFactory, string commandText, bool not, string tableColumn, string filter):base(connection, tableFactory, commandText, not)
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

        internal override Condition addTerminalCondition(Condition condition)
        {
            throw new ObsoleteException();
        }

        internal override Condition beginGroup(bool not)
        {
            throw new ObsoleteException();
        }

        internal override bool canUseIndex()
        {
            throw new ObsoleteException();
        }

        internal override void dump(string prefix)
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

        /// <summary>
        /// Takes a Row and returns a bool; it throws ObsoleteException for any row.
        /// </summary>
        internal override bool test(Row row)
        {
            throw new ObsoleteException();
        }
        /// <summary>
        /// The constructor parameters tableColumn and filter have the same names as these fields
        /// and hide them inside the constructor, so an assignment there needs this. to reach the
        /// field.
        /// </summary>
        private string tableColumn;
        private string filter;
        private Condition parent;
    }
}
