/*
 * LogicalCondition is a Condition subtype that holds a logical Operator, a parent link and an
 * ordered JGL Array of child conditions. It overrides Condition's members for child management,
 * logical operators, group ending, end of parsing, preparation, index use and row testing. The
 * constructor passes false as the base not flag, and every body here throws ObsoleteException.
 */
using System;
using com.renvonix.utils;
namespace com.renvonix.database
{
    
    public class LogicalCondition : Condition
    {
        /// <summary>
        /// Always passes false for the base not argument, while LikeCondition and
        /// RelationalCondition take that flag as a parameter.
        /// </summary>
        internal LogicalCondition(DatabaseConnection connection, TableFactory tableFactory, string commandText, Operator logical):base(connection, tableFactory, commandText, false)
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
        /// logical is internal and not readonly, so other types in the assembly can replace it
        /// after construction.
        /// </summary>
        internal Operator logical;
        private Condition parent;
        /// <summary>
        /// C# runs field initializers before the base constructor call, so children is already a
        /// non-null empty Array while Condition's constructor runs.
        /// </summary>
        private com.objectspace.jgl.Array children = new com.objectspace.jgl.Array();
    }
}
