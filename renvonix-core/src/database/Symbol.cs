/*
 * Symbol is the abstract base shared by Keyword, Operator and Separator, pairing a spelling with
 * an integer code; its constructor and ToString throw ObsoleteException.
 */
using com.renvonix.utils;
namespace com.renvonix.database
{
    public abstract class Symbol
    {
        protected internal Symbol(string symbol, int enumValue)
        {
            throw new ObsoleteException();
        }

        public override string ToString()
        {
            throw new ObsoleteException();
        }
        internal string symbol;
        internal int enumValue;
    }
}
