/*
 * Pairs a named metadata thumbnail for a property value type with an empty collection type, and
 * adds a numeric id and a display-name lookup.
 */
namespace com.renvonix.pdm
{
    public class PropertyValueTypesThumbnail : MetadataThumbnailCollection
    {
        public PropertyValueTypesThumbnail() : base() { }
    }

    public class PropertyValueTypeThumbnail : MetadataThumbnail
    {
        private int propertyValueTypeId;
        
        public PropertyValueTypeThumbnail():base()
        {
        }

        public PropertyValueTypeThumbnail(string name, int propertyValueTypeId) : base(name)
        {
            this.propertyValueTypeId = propertyValueTypeId;
        }

        public int PropertyValueTypeId
        {
            get
            {
                return propertyValueTypeId;
            }
            set
            {
                propertyValueTypeId = value;
            }
        }

        /// <summary>
        /// The display text is derived from Name through PDMHelper, and the method is virtual so
        /// subclasses can return something else.
        /// </summary>
        public virtual string getDisplayName()
        {
            return PDMHelper.GetPDMPropertyValueTypeDisplayName(Name);
        }
    }
}
