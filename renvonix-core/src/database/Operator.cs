/*
 * Operator is a Symbol subtype for the six comparison symbols and the three logical words AND, OR
 * and NOT, each with an integer code and an isLogical flag. All nine instances go into a SymbolMap
 * for lookup by spelling, and the six comparisons also go into the embeddedOperators array. The
 * constructor and both lookup methods throw ObsoleteException, so initializing the type raises a
 * TypeInitializationException.
 */
using com.renvonix.utils;
namespace com.renvonix.database
{
    public sealed class Operator : Symbol
    {
        internal Operator(string symbol, int enumValue, bool isLogical):base(symbol, enumValue)
        {
            throw new ObsoleteException();
        }

        internal static Operator getOperator(string symbol)
        {
            throw new ObsoleteException();
        }

        internal static Operator getEmbeddedOperator(string symbol, int[] operatorStartsAtOut)
        {
            throw new ObsoleteException();
        }

        /// <summary>
        /// The three word operators are built with isLogical true, and the six symbol operators are
        /// built with false.
        /// </summary>
        private static readonly Operator notEqualOperator = new Operator("<>", NOT_EQUAL, false);
        private static readonly Operator greaterEqualOperator = new Operator(">=", GREATER_EQUAL, false);
        private static readonly Operator lessEqualOperator = new Operator("<=", LESS_EQUAL, false);
        private static readonly Operator equalOperator = new Operator("=", EQUAL, false);
        private static readonly Operator greaterOperator = new Operator(">", GREATER, false);
        private static readonly Operator lessOperator = new Operator("<", LESS, false);
        private static readonly Operator andOperator = new Operator("AND", AND, true);
        private static readonly Operator orOperator = new Operator("OR", OR, true);
        private static readonly Operator notOperator = new Operator("NOT", NOT, true);

        /// <summary>
        /// Both collections are declared after the nine operator fields because static initializers
        /// run in textual order; placed earlier, they would hold nulls.
        /// </summary>
        private static readonly SymbolMap symbolMap = new SymbolMap(new Symbol[]{notEqualOperator, greaterEqualOperator, lessEqualOperator, equalOperator, greaterOperator, lessOperator, andOperator, orOperator, notOperator});
        /// <summary>
        /// Holds only the six comparison operators, with the two-character ones first; each
        /// one-character symbol "=", "&gt;" and "&lt;" occurs inside at least one of "&lt;&gt;",
        /// "&gt;=" and "&lt;=".
        /// </summary>
        private static readonly Operator[] embeddedOperators = new Operator[] {notEqualOperator, greaterEqualOperator, lessEqualOperator, equalOperator, greaterOperator, lessOperator};

        /// <summary>
        /// The codes run from 1 to 9 with no gaps; each one is paired with a spelling in the fields
        /// above, for example "&lt;&gt;" with NOT_EQUAL, which is 2.
        /// </summary>
        public const int EQUAL = 1;
        public const int NOT_EQUAL = 2;
        public const int GREATER = 3;
        public const int GREATER_EQUAL = 4;
        public const int LESS = 5;
        public const int LESS_EQUAL = 6;
        public const int AND = 7;
        public const int OR = 8;
        public const int NOT = 9;
        internal bool isLogical;

    }
}
