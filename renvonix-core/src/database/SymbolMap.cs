/*
 * SymbolMap holds an array of Symbol instances and offers lookup by spelling. A nested
 * BinaryPredicate orders symbols by ordinal comparison of their spellings. The constructor and
 * lookup throw ObsoleteException; only the predicate runs.
 */
using System;
using com.renvonix.utils;
namespace com.renvonix.database
{
    
    public class SymbolMap
    {
        private class AnonymousClassBinaryPredicate : com.objectspace.jgl.BinaryPredicate
        {
            public AnonymousClassBinaryPredicate(SymbolMap enclosingInstance)
            {
                InitBlock(enclosingInstance);
            }
            private void  InitBlock(SymbolMap enclosingInstance)
            {
                this.Enclosing_Instance = enclosingInstance;
            }
            public SymbolMap Enclosing_Instance { get; private set; }

            /// <summary>
            /// Returns true only when left's spelling sorts strictly before right's by UTF-16 code.
            /// For example, "AND" and "NOT" give true because 'A' is 65 and 'N' is 78, swapping
            /// them gives false, and equal spellings give false. The comparison is case-sensitive,
            /// and casting a non-Symbol argument throws InvalidCastException.
            /// </summary>
            public virtual bool execute(System.Object left, System.Object right)
            {
                Symbol b = (Symbol) left;
                Symbol a = (Symbol) right;
                return String.CompareOrdinal(b.symbol, a.symbol) < 0;
            }
        }

        internal SymbolMap(Symbol[] symbols)
        {
            throw new ObsoleteException();
        }

        internal virtual Symbol lookup(System.String symbol)
        {
            throw new ObsoleteException();
        }
        
        private Symbol[] sortedSymbols;
    }
}
