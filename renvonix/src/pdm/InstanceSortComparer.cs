/*
 * Orders integer-keyed pairs by ascending key and ignores the string values, so two pairs with
 * equal keys compare as equal whatever their strings are.
 */
using System.Collections.Generic;

namespace com.renvonix.pdm
{
    public class InstanceSortComparer : IComparer<KeyValuePair<int, string>>
    {
        public int Compare(KeyValuePair<int, string> x, KeyValuePair<int, string> y)
        {
            if (x.Key > y.Key)
                return 1;
            else
            {
                if (x.Key == y.Key)
                    return 0;
                else
                    return -1;
            }
        }
    }
}
