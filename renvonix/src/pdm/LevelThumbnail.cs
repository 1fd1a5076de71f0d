/*
 * A named metadata thumbnail that adds a template id, a definition id and a definition name. The
 * constructor supplies the two ids, while the name starts null and can only be set through its
 * property.
 */
namespace com.renvonix.pdm
{
    public class LevelThumbnail : MetadataThumbnail
    {
        private int templateId;
        private int itemDefinitionId;
        /// <summary>
        /// The constructor does not set this field, so it stays null until ItemDefinitionName is
        /// assigned.
        /// </summary>
        private string itemDefintionName;

        public LevelThumbnail(string name, int templateId, int itemDefinitionId)
            : base(name)
        {
            this.templateId = templateId;
            this.itemDefinitionId = itemDefinitionId;
        }

        /// <summary>
        /// All three properties are virtual, so a subclass can replace how they are stored or read.
        /// </summary>
        public virtual int TemplateId
        {
            set
            {
                this.templateId = value;
            }
            get
            {
                return this.templateId;
            }
        }

        public virtual int ItemDefinitionId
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


        public virtual string ItemDefinitionName
        {
            get
            {
                return this.itemDefintionName;
            }
            set
            {
                this.itemDefintionName = value;
            }
        }



    }
}
