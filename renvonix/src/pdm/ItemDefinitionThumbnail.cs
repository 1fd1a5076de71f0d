/*
 * A named metadata thumbnail that carries an integer definition id, settable through its property.
 */
namespace com.renvonix.pdm
{
    public class ItemDefinitionThumbnail : MetadataThumbnail
    {
        private int itemDefinitionId;

        /// <summary>
        /// Leaves the name null and the id at 0 until the Name and ItemDefinitionId setters assign
        /// them.
        /// </summary>
        public ItemDefinitionThumbnail()
            : base()
        {

        }

        public ItemDefinitionThumbnail(string itemDefinitionName, int itemDefinitionId)
            : base(itemDefinitionName)
        {
            this.itemDefinitionId = itemDefinitionId;
        }

        public int ItemDefinitionId
        {
            get
            {
                return this.itemDefinitionId;
            }
            set
            {
                this.itemDefinitionId = value;
            }
        }
    }
}
