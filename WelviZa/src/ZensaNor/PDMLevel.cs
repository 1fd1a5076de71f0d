/*
 * Presents a metadata level as a WebDAV folder. Its children are the properties attached to the
 * level, which are loaded through the shared context by LevelId. Its WebDAV properties are four
 * fixed Metadata values built from the constructor's fields. Deleting removes the level's MtdLevel
 * row and then tells the socket service about Path. Copying, moving, listing property names,
 * updating properties and creating files or folders throw a NOT_IMPLEMENTED DavException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using ITHit.WebDAV.Server;

using ITHit.WebDAV.Server.Paging;
using System.IO;
using ITHit.WebDAV.Server.Class1;

using WelviZa.Exception;
using System.Collections;
using System.Xml.XPath;


namespace ZensaNor
{
    public class PDMLevel : IFolderAsync
    {
        /// <summary>
        /// itemId becomes LevelId, the key used by the property queries and by the delete; Path is
        /// handed to ExecutePropertyAsync when children are built and is sent with the deletion
        /// notification.
        /// </summary>
        public PDMLevel(PDMContext context, long itemId, long templateId, string name, string path, long itemDefinitionId, DateTime created, DateTime modified, FileAttributes fileAttributes)
        {
            this.Context = context;
            this.LevelId = itemId;
            this.Name = name;
            this.Path = path;
            this.ItemDefinitionId = itemDefinitionId;
            this.Created = created;
            this.Modified = modified;
            this.TemplateId = templateId;
        }

        private PDMContext Context { get; set; }

        public Int64 LevelId { get; private set; }

        public String Name { get; private set; }

        public String Path { get; set; }

        public Int64 ItemDefinitionId { get; private set; }

        public DateTime Modified { get; private set; }

        public DateTime Created { get; private set; }

        public Int64 TemplateId { get; private set; }

        /// <summary>
        /// The method isn't async, so the exception is thrown at the moment of the call instead of
        /// being carried in a returned task; NOT_IMPLEMENTED is reported to the client as 501.
        /// </summary>
        public Task CopyToAsync(IItemCollectionAsync destFolder, String destName, Boolean deep, MultistatusException multistatus)
        {
            DavException ex = new DavException(PDMErrors.ZENSANOR_E_NOT_IMPLEMENTED.ToString(), DavStatus.NOT_IMPLEMENTED);
            throw ex;
        }

        /// <summary>
        /// The row is removed before the notification, so if the delete throws, no notification is
        /// sent.
        /// </summary>
        public async Task DeleteAsync(MultistatusException multistatus)
        {
            await DeleteThisItemAsync(); // [HINT] - actual delete happens here
            // let websocket service know that the item has changed.
            await Context.socketService.NotifyDeletedAsync(this.Path);
        }

        public virtual async Task<PageResults> GetChildrenAsync(IList<PropertyName> propNames, Int64? offset, Int64? nResults, IList<OrderProperty> orderProps)
        {

            IList<IHierarchyItemAsync> itemList = null;

            // Properties are loaded only when a request asks for no ordering or no paging. When it
            // asks for both, it gets 501, as for templates and revisions.
            if (orderProps == null || orderProps.Count() == 0  || !nResults.HasValue || !offset.HasValue)
            {
                // The SQL text comes from DBContext; parameters are passed as a flat array of
                // alternating names and values, here LevelId bound as @LevelId.
                string sql = Context.DBContext.GetPDMPropertyByLevelID();
                IList<IHierarchyItemAsync> resultList = await Context.ExecutePropertyAsync<IHierarchyItemAsync>(Path, sql,
                    new object[]{
                    "@LevelId", LevelId
                });
                itemList = resultList;
            }
            else
                throw new DavException(PDMErrors.ZENSANOR_E_NOT_IMPLEMENTED.ToString(), DavStatus.NOT_IMPLEMENTED);
            // The total is the length of the list just loaded, and offset and nResults are never
            // applied: for a level with 5 properties, a request with offset 2 and nResults 2 and
            // no ordering still gets all 5 items and a total of 5.
            return new PageResults(itemList, itemList.Count);
        }
        /// <summary>
        /// Gets the property of this level with the given display name
        /// </summary>
        /// <param name="displayName"></param>
        /// <returns></returns>
        public virtual async Task<PDMProperty> GetPropertyWithDisplayNameAsync(String displayName)
        {
            string sql = Context.DBContext.GetPDMPropertyByLevelByDisplayName();
            IList<PDMProperty> resultList = await Context.ExecutePropertyAsync<PDMProperty>(Path, sql, new object[]
            {
                "@LevelId", LevelId,
                "@DisplayName", displayName
            });
            // Yields null when no property has that display name; if several match, the first row
            // the query returns wins.
            return resultList.FirstOrDefault();
        }

        /// <summary>
        /// The four values come only from the fields set in the constructor, with no database call;
        /// allprop returns all of them without looking at names.
        /// </summary>
        public virtual async Task<IEnumerable<PropertyValue>> GetPropertiesAsync(IList<PropertyName> names, Boolean allprop)
        {
            IList<PropertyValue> requestedPropVals = new List<PropertyValue>();
            IList<PropertyValue> complete = new List<PropertyValue>();
            complete.Add(new PropertyValue(new PropertyName("LevelId", "Metadata"), this.LevelId.ToString()));
            complete.Add(new PropertyValue(new PropertyName("LevelName", "Metadata"), this.Name.ToString()));
            complete.Add(new PropertyValue(new PropertyName("ItemDefinitionId", "Metadata"), this.ItemDefinitionId.ToString()));
            complete.Add(new PropertyValue(new PropertyName("TemplateId", "Metadata"), this.TemplateId.ToString()));
            if (allprop)
                requestedPropVals = complete;
            else
            {
                foreach (var item in complete)
                {
                    // Otherwise a value is kept only when names holds an equal PropertyName, so
                    // asking only for LevelName in the Metadata namespace returns just that value.
                    if (names.Contains(item.QualifiedName))
                    {
                        requestedPropVals.Add(item);
                    }
                }
            }

            return requestedPropVals;
        }

        /// <summary>
        /// Listing property names, moving and updating properties are not supported for a level and
        /// throw NOT_IMPLEMENTED as soon as they are called.
        /// </summary>
        public Task<IEnumerable<PropertyName>> GetPropertyNamesAsync()
        {
            DavException ex = new DavException(PDMErrors.ZENSANOR_E_NOT_IMPLEMENTED.ToString(), DavStatus.NOT_IMPLEMENTED);
            throw ex;
        }
        public Task MoveToAsync(IItemCollectionAsync destFolder, String destName, MultistatusException multistatus)
        {

            DavException ex = new DavException(PDMErrors.ZENSANOR_E_NOT_IMPLEMENTED.ToString(), DavStatus.NOT_IMPLEMENTED);
            throw ex;
        }
        public Task UpdatePropertiesAsync(IList<PropertyValue> setProps, IList<PropertyName> delProps, MultistatusException multistatus)
        {
            DavException ex = new DavException(PDMErrors.ZENSANOR_E_NOT_IMPLEMENTED.ToString(), DavStatus.NOT_IMPLEMENTED);
            throw ex;
        }

        /// <summary>
        /// Called by DeleteAsync before it notifies. Unlike the other queries here, this SQL is
        /// written inline instead of being taken from DBContext, and it removes only the MtdLevel
        /// row whose LevelId matches.
        /// </summary>
        internal async Task DeleteThisItemAsync()
        {

            string sql = "DELETE FROM MtdLevel WHERE LevelId = @LevelId";


            await Context.ExecuteNonQueryAsync(sql, new Object[]{
                       "@LevelId", LevelId
                    });
        }

        /// <summary>
        /// A level can't hold created files or folders; both calls throw NOT_IMPLEMENTED.
        /// </summary>
        public Task<IFileAsync> CreateFileAsync(string name)
        {
            DavException ex = new DavException(PDMErrors.ZENSANOR_E_NOT_IMPLEMENTED.ToString(), DavStatus.NOT_IMPLEMENTED);
            throw ex;
        }

        public Task CreateFolderAsync(string name)
        {
            DavException ex = new DavException(PDMErrors.ZENSANOR_E_NOT_IMPLEMENTED.ToString(), DavStatus.NOT_IMPLEMENTED);
            throw ex;
        }
    }
}
