using System;
using com.renvonix.utils;
namespace com.renvonix.database
{
    
    /// <summary>
    /// A literal value as written in the SQL text. isQuoted separates quoted strings from bare
    /// numbers.
    /// </summary>
    public sealed class Literal
    {
        public override bool Equals(System.Object that)
        {
            throw new ObsoleteException();
        }

        public override string ToString()
        {
            throw new ObsoleteException();
        }

        /// <summary>
        /// Uses the base hash, not a hash derived from the literal. Equal literals can therefore
        /// land in different hash buckets.
        /// </summary>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        internal readonly string literal;
        internal readonly bool isQuoted;
        private ValueBytes valueBytes;

        internal Literal(string isLiteral, bool isQuoted)
        {
            throw new ObsoleteException();
        }

        /// <summary>
        /// The three converters turn the same text into double, long or string value bytes, so a
        /// literal can be compared against a column of any of those types.
        /// </summary>
        internal ValueBytes toDoubleValueBytes()
        {
            throw new ObsoleteException();
        }

        internal ValueBytes toLongValueBytes()
        {
            throw new ObsoleteException();
        }

        internal ValueBytes toStringValueBytes()
        {
            throw new ObsoleteException();
        }

    }
}
