/*
 * An abstract base for a tree of thumbnails, where each subclass builds its own reference string
 * by appending to a StringBuilder. Equals, GetHashCode and ToString all go through Reference, so
 * every call rebuilds the string. The parent link and the prepath value are stored here for
 * subclasses to use.
 */
using System;
using System.Text;

namespace com.renvonix.repository
{
    [Serializable]
    public abstract class Thumbnail
    {
        private const long serialVersionUID = 3691607543351829086L;
        private Thumbnail parent;
        private System.String prepath;

        public virtual System.String Reference
        {
            get
            {
                StringBuilder nameBuffer = new StringBuilder();
                buildNameComponent(nameBuffer);
                return nameBuffer.ToString();
            } // reference
        }

        /// <summary>
        /// Two thumbnails are equal when their built references match. GetHashCode uses the
        /// same reference, so equal thumbnails hash alike.
        /// </summary>
        public override bool Equals(System.Object that)
        {
            if (!(that is Thumbnail))
            {
                // For a non-Thumbnail argument this falls back to object.Equals, which is
                // reference equality and so yields false.
                return base.Equals(that);
            }
            return (Reference.Equals(((Thumbnail)that).Reference));
        }

        internal virtual System.String Prepath
        {
            set
            {
                prepath = value;
            }
            get
            {
                return prepath;
            }
        }

        internal virtual void setParent(Thumbnail parent)
        {
            this.parent = parent;
        }

        public virtual Thumbnail getParent()
        {
            return parent;
        }

        public override System.String ToString()
        {
            return Reference;
        }

        /// <summary>
        /// Subclasses append their part of the name to the buffer; Reference passes in an empty
        /// buffer.
        /// </summary>
        protected internal abstract void buildNameComponent(StringBuilder nameBuffer);

        public override int GetHashCode()
        {
            return Reference.GetHashCode();
        }

        public Thumbnail()
        {
        }

        public abstract void dump();
    }
}
