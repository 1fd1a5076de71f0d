/*
 * Orders definition thumbnails by Name using culture-sensitive string comparison; a null Name on x
 * throws NullReferenceException.
 */
using System.Collections.Generic;

namespace com.renvonix.pdm
{
    public class ItemDefinitionSortComparer : IComparer<ItemDefinitionThumbnail>
    {
        public int Compare(ItemDefinitionThumbnail x, ItemDefinitionThumbnail y)
        {
            return x.Name.CompareTo(y.Name);
        }
        public ItemDefinitionSortComparer()
        {
        }
    }
}
