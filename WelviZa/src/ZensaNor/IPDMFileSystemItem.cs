/*
 * The operations an item exposes: creating a child, ranged reading and writing, copy, move, delete
 * and updating file-storage attributes.
 */
using ITHit.WebDAV.Server;
using System.IO;
using System.Threading.Tasks;

namespace ZensaNor
{
    public interface IPDMFileSystemItem
    {
        Task CreateChildItem(string name, ItemType itemType);
        Task ReadAsync(Stream output, long startIndex, long count);
        /// <summary>
        /// startIndex and totalFileSize let content arrive in ranges. The bool result reports back
        /// to the caller of each write.
        /// </summary>
        Task<bool> WriteAsync(Stream content, string contentType, long startIndex, long totalFileSize);
        Task CopyToAsync(IItemCollectionAsync destFolder, string destName, bool deep, MultistatusException multistatus);
        Task MoveToAsync(IItemCollectionAsync destFolder, string destName, MultistatusException multistatus);
        Task DeleteAsync();
        Task SetFileStorageAttributesAsync(FileAttributes value);
    }
}
