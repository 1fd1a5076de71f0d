namespace com.renvonix.pdm
{
    /// <summary>
    /// Kinds of secured PDM items, derived from the item type (PdmItemThumbnail.SecureItemType).
    /// </summary>
    public enum PDMSecureObjectType
    {
        Unknown,
        Model,
        Appearance,
        Template,
        ContentPack
    }
}
