/*
 * Keyword is a Symbol subtype that pairs each SQL word the parser can meet with an integer code
 * and a flag marking it as a function name, and it gathers every instance into a SymbolMap for
 * lookup by spelling. Static field initializers build the instances, passing each one's spelling,
 * its public code constant and its flag to the constructor, which hands the first two to Symbol.
 * The constructor and getKeyword both throw ObsoleteException, so initializing the type raises a
 * TypeInitializationException.
 */
using com.renvonix.utils;
namespace com.renvonix.database
{
    public sealed class Keyword : Symbol
    {
        /// <summary>
        /// These three instances are internal, so other types in the assembly can refer to them
        /// directly; the remaining instances are private to this class and reachable only through
        /// symbolMap.
        /// </summary>
        internal static readonly Keyword insertKeyword = new Keyword("INSERT", INSERT, false);
        internal static readonly Keyword intoKeyword = new Keyword("INTO", INTO, false);
        internal static readonly Keyword valuesKeyword = new Keyword("VALUES", VALUES, false);
        private static readonly Keyword deleteKeyword = new Keyword("DELETE", DELETE, false);
        private static readonly Keyword fromKeyword = new Keyword("FROM", FROM, false);
        private static readonly Keyword whereKeyword = new Keyword("WHERE", WHERE, false);
        private static readonly Keyword updateKeyword = new Keyword("UPDATE", UPDATE, false);
        private static readonly Keyword setKeyword = new Keyword("SET", SET, false);
        private static readonly Keyword selectKeyword = new Keyword("SELECT", SELECT, false);
        private static readonly Keyword beginKeyword = new Keyword("BEGIN", BEGIN, false);
        private static readonly Keyword transactionKeyword = new Keyword("TRANSACTION", TRANSACTION, false);
        private static readonly Keyword commitKeyword = new Keyword("COMMIT", COMMIT, false);
        private static readonly Keyword rollbackKeyword = new Keyword("ROLLBACK", ROLLBACK, false);
        /// <summary>
        /// MAX is the only keyword created with isFunction set to true; every other instance here
        /// passes false.
        /// </summary>
        private static readonly Keyword maxKeyword = new Keyword("MAX", MAX, true);
        private static readonly Keyword inKeyword = new Keyword("IN", IN, false);
        private static readonly Keyword createKeyword = new Keyword("CREATE", CREATE, false);
        private static readonly Keyword tableKeyword = new Keyword("TABLE", TABLE, false);
        private static readonly Keyword varcharKeyword = new Keyword("VARCHAR", VARCHAR, false);
        private static readonly Keyword intKeyword = new Keyword("INT", INT, false);
        private static readonly Keyword nullKeyword = new Keyword("NULL", NULL, false);
        private static readonly Keyword textKeyword = new Keyword("TEXT", TEXT, false);
        private static readonly Keyword floatKeyword = new Keyword("FLOAT", FLOAT, false);
        private static readonly Keyword uniqueIdentifierKeyword = new Keyword("UNIQUEIDENTIFIER", UNIQUEIDENTIFIER, false);
        private static readonly Keyword primaryKeyword = new Keyword("PRIMARY", PRIMARY, false);
        private static readonly Keyword keyKeyword = new Keyword("KEY", KEY, false);
        private static readonly Keyword uniqueKeyword = new Keyword("UNIQUE", UNIQUE, false);
        private static readonly Keyword referencesKeyword = new Keyword("REFERENCES", REFERENCES, false);
        private static readonly Keyword foreignKeyword = new Keyword("FOREIGN", FOREIGN, false);
        /// <summary>
        /// DISTINCT takes code 30, not 29, so the codes from INSERT to DISTINCT are not contiguous
        /// and no keyword uses 29.
        /// </summary>
        private static readonly Keyword distinctKeyword = new Keyword("DISTINCT", DISTINCT, false);

        /// <summary>
        /// Each constant is the enumValue paired with the matching spelling in the fields above.
        /// Because they are const, reading one does not run the static initializers.
        /// </summary>
        public const int INSERT = 1;
        public const int INTO = 2;
        public const int VALUES = 3;
        public const int DELETE = 4;
        public const int FROM = 5;
        public const int WHERE = 6;
        public const int UPDATE = 7;
        public const int SET = 8;
        public const int SELECT = 9;
        public const int BEGIN = 10;
        public const int TRANSACTION = 11;
        public const int COMMIT = 12;
        public const int ROLLBACK = 13;
        public const int MAX = 14;
        public const int IN = 15;
        public const int CREATE = 16;
        public const int TABLE = 17;
        public const int VARCHAR = 18;
        public const int INT = 19;
        public const int NULL = 20;
        public const int TEXT = 21;
        public const int FLOAT = 22;
        public const int UNIQUEIDENTIFIER = 23;
        public const int PRIMARY = 24;
        public const int KEY = 25;
        public const int UNIQUE = 26;
        public const int REFERENCES = 27;
        public const int FOREIGN = 28;
        public const int DISTINCT = 30;
        /// <summary>
        /// Parallels the constructor's isFunction argument; among the static instances only MAX is
        /// built with that argument true.
        /// </summary>
        internal bool isFunction;

        /// <summary>
        /// symbolMap comes after all the keyword fields because static initializers run in textual
        /// order; declared earlier, its array would be built from fields that are still null. It
        /// lists all 29 instances, the internal ones included.
        /// </summary>
        private static readonly SymbolMap symbolMap = new SymbolMap(new Symbol[]{insertKeyword, intoKeyword, valuesKeyword, deleteKeyword, fromKeyword, whereKeyword, updateKeyword, setKeyword, selectKeyword, beginKeyword, transactionKeyword, commitKeyword, rollbackKeyword, maxKeyword, inKeyword, createKeyword, tableKeyword, varcharKeyword, intKeyword, nullKeyword, textKeyword, floatKeyword, uniqueIdentifierKeyword, primaryKeyword, keyKeyword, uniqueKeyword, referencesKeyword, foreignKeyword, distinctKeyword}
   );

        /// <summary>
        /// base(symbol, enumValue) runs Symbol's constructor before this body, and that constructor
        /// also throws ObsoleteException, so the exception comes from the base call.
        /// </summary>
        internal Keyword(string symbol, int enumValue, bool isFunction):base(symbol, enumValue)
        {
            throw new ObsoleteException();
        }

        /// <summary>
        /// Throws ObsoleteException for every argument, null included.
        /// </summary>
        internal static Keyword getKeyword(string symbol)
        {
            throw new ObsoleteException();
        }
    }
}
