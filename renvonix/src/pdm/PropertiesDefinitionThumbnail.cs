/*
 * Declares a metadata thumbnail collection type with no members of its own.
 */
namespace com.renvonix.pdm {
    public class PropertiesDefinitionThumbnail : MetadataThumbnailCollection {
        public PropertiesDefinitionThumbnail() : base() { }
    }
}
