/*
 * Property value kinds numbered 0 to 5, with Int64 as the underlying type.
 */
using System;

namespace ZensaNor
{
        public enum PropertyAffinity : Int64
        {
            None = 0,
            Integer = 1,
            Real = 2,
            Text = 3,
            Date = 4,
            Object = 5
        }
}
