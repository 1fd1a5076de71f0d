using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using ITHit.WebDAV.Server;
using ITHit.WebDAV.Server.Paging;
using ITHit.WebDAV.Server.Class1;


using WelviZa.Exception;

using System.Data.Common;

using System.Runtime.CompilerServices;

namespace ZensaNor
{
    /// <summary>
    /// Base for read-only folder entries. Only children, properties and property updates can be
    /// overridden; copy, move, delete, create and property-name requests always throw.
    /// </summary>
    public abstract class PDMCollection : IItemCollectionAsync
    {
        /// <summary>
        /// WebDAV Context
        /// </summary>
        protected PDMContext Context { get; private set; }

        /// <summary>
        /// No argument is checked, so a null context, name or path is stored as given.
        /// </summary>
        public PDMCollection(PDMContext context, string name, string path)
        {
            Context = context;
            Name = name;
            Path = path;
        }

        /// <summary>
        /// Item name.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// WebDAV path.
        /// </summary>
        public string Path { get; set; }

        /// <summary>
        /// Item last modified date.
        /// </summary>
        public DateTime Modified { get { return DateTime.Now; } }

        /// <summary>
        /// Item created date.
        /// </summary>
        public DateTime Created { get { return DateTime.Now; } }

        /// <summary>
        /// Copy Folder to another WebDAV path. This method is called in the context of the destination folder.
        /// </summary>
        /// <param name="destFolder">Destination folder</param>
        /// <param name="destName">Destination folder name.</param>
        /// <param name="deep">Whether to copy folder's content.</param>
        /// <param name="multistatus">Multistatus exception. Errors that occur when copying child items must be added to this array while other items should continue copying. Remaining errors must be thrown until processed by the <see cref="MultistatusException"/></param>
        /// <returns>Returns nothing.</returns>
        public Task CopyToAsync(IItemCollectionAsync destFolder, string destName, bool deep, MultistatusException multistatus)
        {
            // Not virtual and not async, so every subclass refuses copy, and the exception is
            // thrown at the call itself rather than stored in a returned Task. The client gets the
            // not-implemented status.
            throw new DavException($"{ PDMErrors.ZENSANOR_E_NOT_IMPLEMENTED }", DavStatus.NOT_IMPLEMENTED);
        }

        /// <summary>
        /// Delete item. You may optionally provide an implementation which asynchronously deletes file. For example by sending it to the trash bin. 
        /// </summary>
        /// <param name="multistatus">Multistatus exception. Errors that occur when deleting child items must be added to this array while other items should continue deleting. Remaining errors must be thrown until processed by the <see cref="MultistatusException"/></param>
        /// <returns>Returns nothing.</returns>
        public Task DeleteAsync(MultistatusException multistatus)
        {
            // Delete is refused before anything is touched, so the multistatus argument is never
            // filled.
            throw new DavException($"{ PDMErrors.ZENSANOR_E_NOT_IMPLEMENTED }", DavStatus.NOT_IMPLEMENTED);
        }

        /// <summary>
        /// Returns Collection children.
        /// </summary>
        /// <param name="propNames">List of webdav properties to retrieve and return on files and folders. Read more about webdav properties requests here - 
        /// <see cref="PropertyName" /></param>
        /// <param name="offset">The zero-based index at which to begin retrieving results. Should be skipped when <b>nResults</b> is null.</param>
        /// <param name="nResults">Maximum number of files to be returned, -1 means no limit.</param>
        /// <param name="orderProps">The sort order to use.</param>
        /// <returns>Returns paged result.<see cref="PageResults" /></returns>
        public virtual async Task<PageResults> GetChildrenAsync(IList<PropertyName> propNames, long? offset, long? nResults, IList<OrderProperty> orderProps)
        {
            // default implementation - no children
            return null;
        }

        /// <summary>
        /// This method retrieves the values of the specified properties for this resource. If <b>allprop</b> is true, all available
        /// properties are retrieved. The resource should cache properties marked with
        /// <see cref="ProppatchResultCode.Cached" /> result code. If error occurred while retrieving a
        /// property its value should be set to <b>null</b>. The framework will
        /// add PropStat that indicates an error to the response. Returned property must be
        /// one of standard <see cref="WebDavProperties">WebDAV properties</see> or custom
        /// property. Custom webdav properties should be defined in a <see cref="CustomProperty">custom
        /// namespace</see>.
        /// </summary>
        /// <param name="props">List of request properties with, both valid as well as invalid.</param>
        /// <param name="allprop">If true all resource properties should be retrieved, all prop request does not request the values of properties; instead, it returns the names of all properties defined for the resource.</param>
        /// <returns>Collection of property's values.</returns>
        public virtual async Task<IEnumerable<PropertyValue>> GetPropertiesAsync(IList<PropertyName> props, bool allprop)
        {
            // An empty list rather than null, so a property request succeeds with no values.
            // Subclasses override this to report real properties.
            IList<PropertyValue> propertyValues = new List<PropertyValue>();

            return propertyValues;
        }

        /// <summary>
        /// This method retrieves the names of the properties defined for the resource. Returns list of property names, both valid and invalid.
        /// </summary>
        /// <returns>Returns collection of property names.</returns>
        public Task<IEnumerable<PropertyName>> GetPropertyNamesAsync()
        {
            // Not virtual, so a request for property names is always refused, even for a subclass
            // that reports properties through its GetPropertiesAsync override.
            throw new DavException($"{ PDMErrors.ZENSANOR_E_NOT_IMPLEMENTED }", DavStatus.NOT_IMPLEMENTED);
        }

        /// <summary>
        /// Move folder to another location.
        /// </summary>
        /// <param name="destFolder">Destination folder.</param>
        /// <param name="destName">Destination folder name.</param>
        /// <param name="multistatus">Multistatus exception. Errors that occur when moving child items must be added to this array while other items should continue moving. Remaining errors must be thrown until processed by the <see cref="MultistatusException"/></param>
        /// <returns>Returns nothing.</returns>
        public Task MoveToAsync(IItemCollectionAsync destFolder, string destName, MultistatusException multistatus)
        {
            // Move is refused for every destination, including one inside this same folder.
            throw new DavException($"{ PDMErrors.ZENSANOR_E_NOT_IMPLEMENTED }", DavStatus.NOT_IMPLEMENTED);
        }

        /// <summary>
        /// Update, delete of folder properties.
        /// </summary>
        /// <param name="setProps">Properties to be set.The list should not contain reserved IT Hit properties. These should cause an error.</param>
        /// <param name="delProps">Properties to be removed. Both <b>setProps</b> and <b>delProps</b> can be null.</param>
        /// <param name="multistatus">Errors that occur while updating properties must be added to the <b>MultistatusException.PropStats</b> collection. Remaining errors must be thrown until processed by the <see cref="MultistatusException"/></param>
        /// <returns>Returns nothing.</returns>
        public virtual Task UpdatePropertiesAsync(IList<PropertyValue> setProps, IList<PropertyName> delProps, MultistatusException multistatus)
        {
            // Virtual, unlike copy, move and delete, so a subclass can override it to accept
            // property changes. Without an override, every set or remove is refused, even when
            // both lists are null.
            throw new DavException($"{ PDMErrors.ZENSANOR_E_NOT_IMPLEMENTED }", DavStatus.NOT_IMPLEMENTED);
        }

        /// <summary>
        /// Create file in the current folder.
        /// </summary>
        /// <param name="name">Name of the file to create.</param>
        /// <returns>Created file.</returns>
        public Task<IFileAsync> CreateFileAsync(string name)
        {
            // Refused before the name is examined, so no file is created even when the name is
            // empty or already exists.
            throw new DavException($"{ PDMErrors.ZENSANOR_E_NOT_IMPLEMENTED }", DavStatus.NOT_IMPLEMENTED);
        }

        /// <summary>
        /// Create sub-folder in the current folder.
        /// </summary>
        /// <param name="name">Name of folder to create.</param>
        /// <returns>Returns nothing.</returns>
        public Task CreateFolderAsync(string name)
        {
            // Refused in the same way as file creation, so a subclass cannot gain sub-folders
            // without replacing this class.
            throw new DavException($"{ PDMErrors.ZENSANOR_E_NOT_IMPLEMENTED }", DavStatus.NOT_IMPLEMENTED);
        }


    }
}
