/*
 * Adds a read-only integer category id to a named metadata thumbnail; the constructor fixes both
 * the name and the id.
 */
namespace com.renvonix.pdm
{
    public class ItemCategoryThumbnail : MetadataThumbnail
    {
        private int itemCategoryId;

        public ItemCategoryThumbnail(string itemCategoryName, int itemCategoryId)
            : base(itemCategoryName)
        {
            this.itemCategoryId = itemCategoryId;
        }

        public int ItemCategoryId
        {
            get
            {
                return this.itemCategoryId;
            }
        }
    }
}
