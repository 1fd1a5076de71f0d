/*
 * Converts between arrays of integer handles and IntPtr values in both directions, and parses a
 * handle from a string. Incoming arrays may hold Int32 or Int64 values. The outgoing arrays here
 * are built as Int64 because is64Bit is set to true, and null input gives an empty array rather
 * than an exception.
 */
using System.Runtime.InteropServices;
using com.objectspace.jgl;
using System;
using Array = System.Array;

namespace com.renvonix.utils {
    public class IntPtrHelper {
        /// <summary>
        /// The element type is taken from the first element only: if it is Int64, every element is
        /// unboxed as Int64, otherwise as int. An array that mixes types or holds other types
        /// therefore throws InvalidCastException.
        /// </summary>
        public static IntPtr[] IntPtrArrayFromSysArray(Array integerHandleArray) {
            if (integerHandleArray == null) {
                return new IntPtr[0];
            }
            int count = integerHandleArray.Length;
            if (count == 0) {
                return new IntPtr[0];
            }
            IntPtr[] intPtrArray = new IntPtr[count];
            object firstObj = integerHandleArray.GetValue(0);
            Boolean isInt64 = false;
            if (firstObj is Int64) {
                isInt64 = true;
            }
            for (int i = 0; i < count; i++) {
                IntPtr intPtr;
                if (isInt64) {
                    Int64 integerHandle = (Int64)integerHandleArray.GetValue(i);
                    intPtr = new IntPtr(integerHandle);
                } else {
                    int integerHandle = (int)integerHandleArray.GetValue(i);
                    intPtr = new IntPtr(integerHandle);
                }
                intPtrArray[i] = intPtr;
            }
            return intPtrArray;
        }
        public static Array SysArrayFromIntPtrArray(IntPtr[] pointerArray) {
            Array integerHandleArray = null;
            Boolean is64Bit = true;
            if (pointerArray == null) {
                if (is64Bit) {
                    return new Int64[0];
                } else {
                    return new Int32[0];
                }
            }
            Int32 count = pointerArray.Length;
            // Each IntPtr is widened with ToInt64, so the result has the same length and order as
            // the input.
            if (is64Bit) {
                integerHandleArray = new Int64[count];
            } else {
                integerHandleArray = new Int32[count];
            }
            for (Int32 i = 0; i < count; i++) {
                if (is64Bit) {
                    ((Int64[])integerHandleArray)[i] = pointerArray[i].ToInt64();
                } else {
                    ((Int32[])integerHandleArray)[i] = pointerArray[i].ToInt32();
                }
            }
            return integerHandleArray;
        }
        public static Array SysArrayFromIntPtrSequence(Sequence intPtrSequence) {
            Array integerHandleArray = null;
            Boolean is64Bit = true;
            if (intPtrSequence == null) {
                if (is64Bit) {
                    return new Int64[0];
                } else {
                    return new Int32[0];
                }
            }
            // The array is sized from size() before enumerating, and each enumerated element must
            // be a boxed IntPtr or the cast throws.
            Int32 count = intPtrSequence.size();
            if (is64Bit) {
                integerHandleArray = new Int64[count];
            } else {
                integerHandleArray = new Int32[count];
            }
            Int32 i = 0;
            object enumerated;
            System.Collections.IEnumerator enumerator = intPtrSequence.elements();
            while (enumerator.MoveNext()) {
                enumerated = enumerator.Current;
                if (is64Bit) {
                    ((Int64[])integerHandleArray)[i] = ((IntPtr)enumerated).ToInt64();
                } else {
                    ((Int32[])integerHandleArray)[i] = ((IntPtr)enumerated).ToInt32();
                }
                i++;
            }
            return integerHandleArray;
        }
        public static IntPtr IntPtrFromString(string pointerString) {
            IntPtr tmpPtr = new IntPtr();
            int tmpInt32 = new Int32();
            // Marshal.SizeOf of an IntPtr equals that of an Int32 only in a 32-bit process, so the
            // string is parsed as Int32 there and as Int64 otherwise; Parse throws on text that is
            // not a number in that range.
            if (Marshal.SizeOf(tmpPtr) == Marshal.SizeOf(tmpInt32)) {
                return new IntPtr(Int32.Parse(pointerString));
            } else {
                return new IntPtr(Int64.Parse(pointerString));
            }
        }
    }
}
