using System;
using System.Collections.Generic;

namespace com.renvonix.pdm
{
    /// <summary>
    /// Sorts by Item5 only, so tuples with the same Item5 compare equal whatever their other fields
    /// hold.
    /// </summary>
    public class PropertySortComparer : IComparer<Tuple<string, string, string, int, int, bool>>
    {
        /// <summary>
        /// Compares two objects and returns a value indicating whether 
        /// one is less than, equal to, or greater than the other.
        /// </summary>
        /// <param name="x">Tuple<string, string, string, int, int, bool></param>
        /// <param name="y">Tuple<string, string, string, int, int, bool></param>
        public int Compare(Tuple<string, string, string, int, int, bool> x, Tuple<string, string, string, int, int, bool> y)
        {
            // Written as comparisons instead of subtraction, so large values cannot overflow.
            if (x.Item5 > y.Item5)
                return 1;
            else
            {
                if (x.Item5 == y.Item5)
                    return 0;
                else
                    return -1;
            }
        }
    }
}
