/*
 * RowIterator holds a DatabaseClient, a TableManager, an includeTransactionData flag, a JGL
 * HashMap keyed by index column, an OrderedSet of possible rows with an int index and a long index
 * position, and a non-generic enumerator. A nested BinaryPredicate orders boxed long values in
 * ascending order. The properties, constructor and methods throw ObsoleteException; only the
 * predicate runs.
 */
using com.renvonix.utils;
namespace com.renvonix.database
{
    public sealed class RowIterator
    {
        /// <summary>
        /// execute unboxes both arguments as long and returns true only when left is strictly less
        /// than right. For example, 3L and 7L give true, while 7L and 7L give false. Unboxing needs
        /// the exact type, so a boxed int in either argument throws InvalidCastException.
        /// </summary>
        private class AnonymousClassBinaryPredicate : com.objectspace.jgl.BinaryPredicate
        {
            public AnonymousClassBinaryPredicate(RowIterator enclosingInstance)
            {
                InitBlock(enclosingInstance);
            }
            /// <summary>
            /// Only stores the enclosing RowIterator; execute never reads it.
            /// </summary>
            private void InitBlock(RowIterator enclosingInstance)
            {
                this.Enclosing_Instance = enclosingInstance;
            }
            public RowIterator Enclosing_Instance { get; private set; }

            public bool execute(object left, object right)
            {
                return (long) left < (long) right;
            }
        }

        internal long CurrentIndexPosition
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

        internal Row NextRow
        {
            get
            {
                throw new ObsoleteException();
            }
        }

        internal object TransactionData
        {
            get
            {
                throw new ObsoleteException();
            }
        }

        internal RowIterator(DatabaseClient client, TableManager tableManager, bool includeTransactionData)
        {
            throw new ObsoleteException();
        }

        internal void addValueHashCode(int columnIndex, long valueHashCode)
        {
            throw new ObsoleteException();
        }

        internal void prepareForIndexing()
        {
            throw new ObsoleteException();
        }
        /// <summary>
        /// client is internal and not readonly, unlike tableManager, which is private.
        /// </summary>
        internal DatabaseClient client;
        private TableManager tableManager;
        private bool includeTransactionData;
        private com.objectspace.jgl.HashMap indexColumnMap;
        private com.objectspace.jgl.OrderedSet possibleRows;
        private int possibleIndex;
        private long currentIndexPosition;
        private System.Collections.IEnumerator position;
    }
}
