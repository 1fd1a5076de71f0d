using System;
using com.objectspace.jgl;

namespace com.renvonix.utils
{
    /// <summary>
    /// This class applies an UnaryFunction on elements of a Containers. It is similar to the function 
    /// apply defined in STL. C++. 
    /// </summary>
    public sealed class ApplyingOnCondition
    {
        /// <summary>
        /// Private constructor to ensure that this class won't be instantiated
        /// </summary>
        private ApplyingOnCondition()
        {
        }

        /// <summary>
        /// enumerates the elements of an a container from the InputIterator first to the limit
        /// depends on the return of the UnaryFunction using the function execute(). 
        /// </summary>
        public static UnaryFunction apply(InputIterator first, InputIterator last,
                                             UnaryFunction function)
        {
            // Both iterators must belong to the same container.
            if (!first.isCompatibleWith(last))
                throw new ArgumentException("iterators not compatible");

            // Calls function on each element until last is reached or function returns false. The
            // element that returned false has already been consumed. A non-bool result makes the
            // cast throw.
            for (bool ret = true; !first.Equals(last) && ret; ret = (bool) function.execute(first.nextElement()))
            {
            }

            // Returns function so the caller can read any state it gathered.
            return function;
        }

        /// <summary>
        /// Cover function with sanity check
        /// start() and finish() must exist in the top level container to use this method
        /// </summary>
        public static UnaryFunction apply(Container container, UnaryFunction function)
        {
            // Throws InvalidCastException if start() or finish() does not return an InputIterator.
            return apply((InputIterator) container.start(), (InputIterator) container.finish(),
                         function);
        }
    }
}
