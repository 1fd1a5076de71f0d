using ZensaNor.Data;
using WelviZa.Exception;
using ITHit.WebDAV.Server;
using ITHit.WebDAV.Server.DeltaV;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace ZensaNor
{
    /// <summary>
    /// Version History
    /// </summary>
    public class VersionHistory : IHistoryAsync
    {
        /// <summary>
        /// Shared data context; every query here goes through its DBContext and ExecuteVersion.
        /// </summary>
        private readonly PDMContext context;
        private readonly long itemId;
        /// <summary>
        /// Constructs Version History object
        /// </summary>
        public VersionHistory(PDMContext context, long itemId, string path)
        {
            this.context = context;
            this.itemId = itemId;
            Path = path;
        }

        /// <summary>
        /// Path
        /// </summary>
        public string Path { get; set; }

        /// <summary>
        /// Name
        /// </summary>
        public string Name
        {
            // Name, Created and Modified are not served for a history resource. Reading any of
            // them answers the client with 501 Not Implemented.
            get { throw new DavException(PDMErrors.ZENSANOR_E_NOT_IMPLEMENTED.ToString(), DavStatus.NOT_IMPLEMENTED); }
        }

        /// <summary>
        /// Created
        /// </summary>
        public DateTime Created
        {
            get { throw new DavException(PDMErrors.ZENSANOR_E_NOT_IMPLEMENTED.ToString(), DavStatus.NOT_IMPLEMENTED); }
        }

        /// <summary>
        /// Modified
        /// </summary>
        public DateTime Modified
        {
            get { throw new DavException(PDMErrors.ZENSANOR_E_NOT_IMPLEMENTED.ToString(), DavStatus.NOT_IMPLEMENTED); }
        }
      
        /// <summary>
        /// Gets the current version
        /// </summary>
        public async Task<IVersionAsync> GetCurrentVersionAsync( )
        {
            // The current version is the row with the highest version number for this item.
            var sql = this.context.DBContext.GetMaxVersionByItemByVersion();

            // Path must contain a '?'. Everything from it on is cut off, so the versions are
            // addressed by the bare file path. A Path with no '?' gives IndexOf -1, and Remove
            // then throws ArgumentOutOfRangeException.
            IList<IVersionAsync> FileItemsOutline = await context.ExecuteVersion(Path.Remove(Path.IndexOf('?')), sql, "@ItemId", itemId);

            // FirstOrDefault yields null when the item has no versions.
            return FileItemsOutline.FirstOrDefault();
        }

        /// <summary>
        /// Returns every version of the item. propNames does not narrow the query.
        /// </summary>
        public async Task<IEnumerable<IVersionAsync>> GetVersionSetAsync(IList<PropertyName> propNames)
        {
            var sql = this.context.DBContext.GetAllItemVersions();

            // The same '?' rule on Path applies here as in GetCurrentVersionAsync.
            IList<IVersionAsync> FileItemsOutline = await context.ExecuteVersion(Path.Remove(Path.IndexOf('?')), sql, "@ItemId", itemId);

            return FileItemsOutline;
        }

        /// <summary>
        /// The root version is the row with the lowest version number. The result is null when the
        /// item has no versions.
        /// </summary>
        public async Task<IVersionAsync> GetRootVersionAsync()
        {
            var sql = this.context.DBContext.GetMinVersionByItemByVersion();

            IList<IVersionAsync> FileItemsOutline = await context.ExecuteVersion(Path.Remove(Path.IndexOf('?')), sql, "@ItemId", itemId);

            return FileItemsOutline.FirstOrDefault();
        }

        /// <param name="destFolder">Destination folder</param>
        /// <param name="destName">New item name</param>
        /// <param name="deep">Recursive copy or not</param>
        /// <param name="multistatus">
        /// You can optionally return a MultistatusException exception
        /// to return information about all successfully copied items
        /// and items not copied due to errors.
        /// </param>
        public async Task CopyToAsync(IItemCollectionAsync destFolder, string destName, bool deep, MultistatusException multistatus)
        {
            // To copy the history resource, you must return 405 Method Not Allowed error code.
            throw new DavException(PDMErrors.ZENSANOR_E_CANNOT_COPY_HISTORY_RESOURCE.ToString(), DavStatus.NOT_ALLOWED);
        }


        /// <param name="destFolder">Destination folder</param>
        /// <param name="destName">New item name</param>
        public async Task MoveToAsync(IItemCollectionAsync destFolder, string destName, MultistatusException multistatus)
        {
            // To move the history resource, you must return 405 Method Not Allowed error code.
            throw new DavException(PDMErrors.ZENSANOR_E_CANNOT_MOVE_HISTORY_RESOURCE.ToString(), DavStatus.NOT_ALLOWED);
        }

        /// <param name="multistatus">
        /// You can optionally return a MultistatusException exception
        /// to return information about all successfully deleted items
        /// and items not deleted due to errors.
        /// </param>        
        public async Task DeleteAsync(MultistatusException multistatus)
        {
            // To delete the history resource, you must return 405 Method Not Allowed error code.
            throw new DavException(PDMErrors.ZENSANOR_E_CANNOT_DELETE_HISTORY_RESOURCE.ToString(), DavStatus.NOT_ALLOWED);
        }

        /// <summary>
        /// Property reads, name listing and updates are refused with 405, the same as copy, move
        /// and delete.
        /// </summary>
        public async Task<IEnumerable<PropertyValue>> GetPropertiesAsync(IList<PropertyName> names, bool allprop)
        {
            // To get the history resource properties, you must return 405 Method Not Allowed error code.
            throw new DavException(PDMErrors.ZENSANOR_E_CANNOT_GET_HISTORY_RESOURCE.ToString(), DavStatus.NOT_ALLOWED);
        }

        public async Task<IEnumerable<PropertyName>> GetPropertyNamesAsync()
        {
            // To get the property names of the history resource, you must return 405 Method Not Allowed error code.
            throw new DavException(PDMErrors.ZENSANOR_E_CANNOT_GET_PROPERTYNAMES_HISTORY_RESOURCE.ToString(), DavStatus.NOT_ALLOWED);
        }

        /// <param name="setProps">Array of properties to be set.</param>
        /// <param name="delProps">Array of properties to be deleted.</param>
        /// <param name="multistatus">You can optionally return a MultistatusException exception to return information about all properties successfully set and properties not set due to errors.</param>
        public async Task UpdatePropertiesAsync(IList<PropertyValue> setProps, IList<PropertyName> delProps, MultistatusException multistatus)
        {
            // To modify the properties, you must return 405 Method Not Allowed error code.
            throw new DavException(PDMErrors.ZENSANOR_E_CANNOT_UPDATE_PROPERTIES_HISTORY_RESOURCE.ToString(), DavStatus.NOT_ALLOWED);
        }
    }
}
