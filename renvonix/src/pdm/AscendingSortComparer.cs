/*
 * Sorts strings in ascending order with culture-sensitive string.CompareTo; a null left operand
 * throws NullReferenceException.
 */
using System.Collections.Generic;

namespace com.renvonix.pdm
{
    public class AscendingSortComparer : IComparer<string>
    {
        public int Compare(string x, string y)
        {
            return x.CompareTo(y);
        }
        public AscendingSortComparer()
        {
        }
    }
}
