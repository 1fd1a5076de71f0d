/*
 * Abstract test of whether an IFace is included; IsConditional reports true unless a subclass
 * overrides it.
 */
using com.renvonix.topology;

namespace com.renvonix.design
{
    public abstract class RenvonixAppearanceTarget
    {
        virtual public bool IsConditional
        {
            get
            {
                return true;
            }
        }
        public abstract bool includesFace(IFace item);
    }
}
