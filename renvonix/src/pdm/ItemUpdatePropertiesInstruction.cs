/*
 * Carries one item path with the properties to change and the properties to remove; the arrays are
 * stored by reference, without copying or null checks.
 */
namespace com.renvonix.pdm
{
    public class ItemUpdatePropertiesInstruction
    {
        public ItemUpdatePropertiesInstruction(string itemPath, MetadataProperty[] propertiesToModify, MetadataProperty[] propertiesToDelete)
        {
            ItemPath = itemPath;
            PropertiesToModify = propertiesToModify;
            PropertiesToDelete = propertiesToDelete;
        }

        public string ItemPath { set; get; }

        public MetadataProperty[] PropertiesToModify { set; get; }

        public MetadataProperty[] PropertiesToDelete { set; get; }
    }
}
