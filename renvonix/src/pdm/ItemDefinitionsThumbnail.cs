namespace com.renvonix.pdm
{
    /// <summary>
    /// Collection of item definition summaries; it adds nothing to the base collection.
    /// </summary>
    public class ItemDefinitionsThumbnail : MetadataThumbnailCollection
    {
        public ItemDefinitionsThumbnail()
            : base()
        {
        }
    }
}
