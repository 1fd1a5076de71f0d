/*
 * Orders property definition thumbnails by DisplayName using culture-sensitive comparison; a null
 * DisplayName on x throws NullReferenceException.
 */
using System.Collections.Generic;

namespace com.renvonix.pdm
{
    public class PropertyNameSortComparer : IComparer<PropertyDefinitionThumbnail>
    {
        public int Compare(PropertyDefinitionThumbnail x, PropertyDefinitionThumbnail y)
        {
            return x.DisplayName.CompareTo(y.DisplayName);
        }
        public PropertyNameSortComparer()
        {
        }
    }
}
