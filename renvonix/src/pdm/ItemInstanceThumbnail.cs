/*
 * A metadata thumbnail for an instance. Besides the inherited Name, it keeps a separate copy of
 * the name it was created with, plus a path and a GUID, all held as plain settable strings.
 */
namespace com.renvonix.pdm
{
    public class ItemInstanceThumbnail : MetadataThumbnail
    {
        /// <summary>
        /// Set from the constructor argument and left alone when Name is later reassigned, so it
        /// keeps the creation-time name unless it is set directly.
        /// </summary>
        private string originalItemInstanceName;

        private string actualInstancePath;

        private string itemInstanceGuid;

        /// <summary>
        /// Leaves every string field null, including OriginalItemInstanceName.
        /// </summary>
        public ItemInstanceThumbnail()
            : base()
        {
        }

        public ItemInstanceThumbnail(string itemInstanceName)
            : base(itemInstanceName)
        {
            this.originalItemInstanceName = itemInstanceName;
        }

        public string OriginalItemInstanceName
        {
            get
            {
                return this.originalItemInstanceName;
            }
            set
            {
                this.originalItemInstanceName = value;
            }
        }

        public string ActualInstancePath
        {
            get
            {
                return this.actualInstancePath;
            }
            set
            {
                this.actualInstancePath = value;
            }
        }

        public string ItemInstanceGuid
        {
            get
            {
                return this.itemInstanceGuid;
            }
            set
            {
                this.itemInstanceGuid = value;
            }
        }
    }
}
