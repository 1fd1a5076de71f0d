/*
 * A concrete but otherwise empty MetadataThumbnailCollection; all of its storage and behavior come
 * from the base class.
 */
namespace com.renvonix.pdm
{
    public class ItemCategoriesThumbnail : MetadataThumbnailCollection
    {
        public ItemCategoriesThumbnail()
            : base()
        {
        }
    }
}
