/*
 * Separator is a Symbol subtype for the four punctuation tokens "(", ")", "," and ";", with codes
 * 1 to 4. getSeparator takes a single char. The constructor and getSeparator throw
 * ObsoleteException, so initializing the type raises a TypeInitializationException.
 */
using com.renvonix.utils;
namespace com.renvonix.database
{
    public sealed class Separator : Symbol
    {
        internal Separator(string symbol, int enumValue):base(symbol, enumValue)
        {
            throw new ObsoleteException();
        }

        internal static Separator getSeparator(char character)
        {
            throw new ObsoleteException();
        }

        /// <summary>
        /// Unlike Keyword and Operator, this class has no SymbolMap, and its lookup takes a char
        /// rather than a string.
        /// </summary>
        private static readonly Separator leftParenSeparator = new Separator("(", LEFT_PAREN);
        private static readonly Separator rightParenSeparator = new Separator(")", RIGHT_PAREN);
        private static readonly Separator commaSeparator = new Separator(",", COMMA);
        private static readonly Separator semicolonSeparator = new Separator(";", SEMICOLON);

        public const int LEFT_PAREN = 1;
        public const int RIGHT_PAREN = 2;
        public const int COMMA = 3;
        public const int SEMICOLON = 4;
    }
}
