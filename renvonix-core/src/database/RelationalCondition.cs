/*
 * RelationalCondition is a Condition subtype that compares a left and a right operand, each held
 * as an object, with a relational Operator for a named table. It keeps a ValueBytes for each
 * operand and a scratch pair, a scenario code for the literal and column combination, a value
 * type, column indexes, and private helpers that compare null, long, double and string ValueBytes.
 * Its static constructor throws ObsoleteException, so the first use of the type raises a
 * TypeInitializationException before any instance constructor runs.
 */
using com.renvonix.utils;
namespace com.renvonix.database
{
    public class RelationalCondition : Condition
    {
        internal RelationalCondition(DatabaseConnection connection, TableFactory tableFactory, string commandText, string tableName, bool not, object leftOperand, Operator relation, object rightOperand):base(connection, tableFactory, commandText, not)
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

        internal override bool test(Row row)
        {
            throw new ObsoleteException();
        }

        /// <summary>
        /// Like the three compare*ValueBytes helpers, it takes a bool[] named equalOut; an array
        /// argument lets the callee write element 0 and the caller read that value afterward.
        /// </summary>
        private bool checkForNullValueBytes(ValueBytes left, ValueBytes right, bool[] equalOut)
        {
            throw new ObsoleteException();
        }

        /// <summary>
        /// Takes two arrays with separate start offsets but a single count, so both slices have the
        /// same length.
        /// </summary>
        private int compareLongBytes(sbyte[] left, int leftStartAt, sbyte[] right, int rightStartAt, int count)
        {
            throw new ObsoleteException();
        }

        private bool compareDoubleValueBytes(ValueBytes left, ValueBytes right, bool[] equalOut)
        {
            throw new ObsoleteException();
        }

        private bool compareLongValueBytes(ValueBytes left, ValueBytes right, bool[] equalOut)
        {
            throw new ObsoleteException();
        }

        private bool compareStringValueBytes(ValueBytes left, ValueBytes right, bool[] equalOut)
        {
            throw new ObsoleteException();
        }
        /// <summary>
        /// The five scenario codes run from 0 to 4, and the scenario field holds one of them.
        /// </summary>
        private const int LITERAL_LITERAL_TRUE = 0;
        private const int LITERAL_LITERAL_FALSE = 1;
        private const int COLUMN_LITERAL = 2;
        private const int LITERAL_COLUMN = 3;
        private const int COLUMN_COLUMN = 4;
        /// <summary>
        /// These three static readonly fields have no initializer, so only the static constructor
        /// can assign them.
        /// </summary>
        private static readonly ValueBytes NULL_STRING_VALUE_BYTES;
        private static readonly ValueBytes NULL_LONG_VALUE_BYTES;
        private static readonly ValueBytes NULL_DOUBLE_VALUE_BYTES;

        /// <summary>
        /// When a static constructor throws, the runtime wraps the exception in a
        /// TypeInitializationException, and every later use of the type in the same AppDomain
        /// throws again.
        /// </summary>
        static RelationalCondition()
        {
            throw new ObsoleteException();
        }
        private string tableName;
        private object leftOperand;
        private ValueBytes leftOperandValueBytes;
        private Operator relation;
        private object rightOperand;
        private ValueBytes rightOperandValueBytes;
        private int scenario;
        private int type;
        private int leftColumnIndex;
        private int rightColumnIndex;
        private Condition parent;
        /// <summary>
        /// These initializers run before base(...), so both scratch ValueBytes exist before
        /// Condition's constructor runs; they are distinct from leftOperandValueBytes and
        /// rightOperandValueBytes.
        /// </summary>
        private ValueBytes leftValueBytes = new ValueBytes();
        private ValueBytes rightValueBytes = new ValueBytes();
    }
}
