/*
 * The base for the thumbnail collection types. It keeps thumbnails in a lazily created
 * com.objectspace.jgl Array, which it exposes both as a Sequence and as a MetadataThumbnail array.
 */
using com.objectspace.jgl;
using System.Linq;

namespace com.renvonix.pdm
{
    public abstract class MetadataThumbnailCollection
    {
        private Sequence thumbnails;

        public virtual Sequence Thumbnails
        {
            get
            {
                if (this.thumbnails == null)
                {
                    this.thumbnails = new com.objectspace.jgl.Array();
                }
                return thumbnails;
            }
        }

        /// <summary>
        /// Reading casts every element, so an element that is not a MetadataThumbnail makes the
        /// cast throw. Writing appends to the existing items instead of replacing them, and a null
        /// array throws in the foreach.
        /// </summary>
        public MetadataThumbnail[] RawThumbnails
        {
            get
            {
                return Thumbnails.Cast<MetadataThumbnail>().ToArray();
            }
            set
            {
                foreach (MetadataThumbnail thumbnail in value)
                {
                    this.addThumbnail(thumbnail);
                }
            }
        }

        /// <summary>
        /// Repeats the lazy creation done in Thumbnails, because it works on the field directly.
        /// </summary>
        public virtual void addThumbnail(MetadataThumbnail metadataThumbnail)
        {
            if (this.thumbnails == null)
            {
                this.thumbnails = new com.objectspace.jgl.Array();
            }

            // pushBack appends at the end, so thumbnails stay in the order they were added.
            thumbnails.pushBack(metadataThumbnail);
        }

        protected MetadataThumbnailCollection()
        {
        }
    }
}
