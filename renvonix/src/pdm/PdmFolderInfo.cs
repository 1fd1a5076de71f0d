/*
 * A plain pair of strings, a reference and a restore location, both stored as given and settable
 * afterwards.
 */
namespace com.renvonix.pdm
{
    public class PdmFolderInfo
    {
        public PdmFolderInfo(string reference, string restoreLocation)
        {
            Reference = reference;
            RestoreLocation = restoreLocation;
        }

        public string Reference { get; set; }

        public string RestoreLocation { get; set; }
    }
}
