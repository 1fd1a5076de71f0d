/*
 * Allocation modes 0 to 2 as integers, each paired with a string name in the same order. A new
 * mode needs both an integer and its matching string.
 */
using System;
using HashMap = com.objectspace.jgl.HashMap;
using Vector = System.Collections.ArrayList;

namespace com.renvonix.net
{
    public struct IServiceAdapter_Fields
    {
        public static readonly int ALLOCATION_NONE = 0;
        public static readonly int ALLOCATION_LOCAL = 1;
        public static readonly int ALLOCATION_FREE = 2;

        public static readonly System.String ALLOCATION_NONE_STRING = "AllocationNone";
        public static readonly System.String ALLOCATION_LOCAL_STRING = "AllocationLocal";
        public static readonly System.String ALLOCATION_FREE_STRING = "AllocationFree";
    }
}
