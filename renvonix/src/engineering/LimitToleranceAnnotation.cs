/*
 * Declares a limit tolerance annotation whose only constructor is private, so outside code cannot
 * create one.
 */
using com.renvonix.utils;

using com.objectspace.jgl;

namespace com.renvonix.engineering
{
    public class LimitToleranceAnnotation : DimensionAnnotation
    {
        private LimitToleranceAnnotation()
            : base()
        {
        }
    }
}
