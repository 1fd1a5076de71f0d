/*
 * Converts a folder thumbnail into a version reference at version 0. It parses the thumbnail's
 * Reference, turns the relative item part into a GUID through PDMHelper.Singleton, and combines
 * that with the repository identifier and the folder path.
 */
using com.renvonix.repository;

namespace com.renvonix.pdm
{
    public static class PDMFolderThumbnailExtensions
    {
        public static RepositoryVersionReference getReference(this FolderThumbnail folderThumbnail)
        {
            ReferenceParser referenceParser = new ReferenceParser(folderThumbnail.Reference);
            var relativePath = referenceParser.RelativeItemReference;
            var guid = PDMHelper.Singleton.guidFromRelativePath(relativePath);
            return new RepositoryVersionReference(new RepositoryReference(folderThumbnail.RepositoryIdentifier, referenceParser.FolderPath, guid), 0);
        }
    }
}
