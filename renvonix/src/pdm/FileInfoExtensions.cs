/*
 * Builds a path in the same directory by inserting text between a file's base name and its
 * extension.
 */
using System.IO;

namespace com.renvonix.pdm
{
    public static class FileInfoExtensions
    {
        public static string ConcatToName(this FileInfo fileInfo, string stringToConcat)
        {
            var filename = fileInfo.Name;
            var nameWithoutExt = Path.GetFileNameWithoutExtension(filename);
            var extension = Path.GetExtension(filename);
            // For example, report.txt with "_v2" gives report_v2.txt. Only the last extension is
            // kept apart, and a name with no extension simply gets the text appended.
            var newFilename = nameWithoutExt + stringToConcat + extension;
            return Path.Combine(fileInfo.DirectoryName, newFilename);
        }
    }
}
