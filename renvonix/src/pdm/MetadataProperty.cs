/*
 * A mutable triple of strings (name, namespace and value); the constructor stores its three
 * arguments without any checks.
 */
namespace com.renvonix.pdm
{
    public class MetadataProperty
    {
        public MetadataProperty(string name, string nameSpaceName, string value)
        {
            Name = name;
            NamespaceName = nameSpaceName;
            Value = value;
        }

        public string Name { get; set; }

        public string NamespaceName { get; set; }

        public string Value { get; set; }
    }
}
