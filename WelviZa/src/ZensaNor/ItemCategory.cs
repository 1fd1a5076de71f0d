/*
 * Represents one item category row as a WebDAV item, exposing its id and name as Metadata
 * properties. Renaming, name updates and deletion run parameterized statements through the shared
 * context, passing arguments as a flat array of alternating parameter names and values. Delete and
 * move then send a path notification through the context's socket service. Copying and listing
 * property names reject the request as not implemented.
 */
using WelviZa.Exception;
using com.objectspace.jgl;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Configuration;
using ITHit.WebDAV.Server;
using ITHit.WebDAV.Server.Class1;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;


using System;
using System.Data.Common;
using System.Linq;

namespace ZensaNor
{
    /// <summary>
    /// Represents an item category.
    /// </summary>
    public class ItemCategory : IHierarchyItemAsync
    {
        #region Constructor
        /// <summary>
        /// The propertyId argument becomes ItemCategoryId, the key used by the rename, update and
        /// delete statements.
        /// </summary>
        public ItemCategory(PDMContext context, long propertyId, string name, string path, DateTime created, DateTime modified)
        {
            Context         = context;
            ItemCategoryId  = propertyId;
            Name            = name;
            Path            = path;
            Created         = created;
            Modified        = modified;
        }
        #endregion
        protected PDMContext Context            { get; set; }
        public long ItemCategoryId              { get; private set; }
        public string Name                      { get; private set; }
        public DateTime Modified                { get; private set; }
        public DateTime Created                 { get; private set; }
        /// <summary>
        /// Path is the only public setter, so callers can repoint the item; it is the path sent in
        /// delete and move notifications.
        /// </summary>
        public string Path                      { get; set; }

        public Task CopyToAsync(IItemCollectionAsync destFolder, string destName, bool deep, MultistatusException multistatus)
        {
            throw new DavException(PDMErrors.ZENSANOR_E_NOT_IMPLEMENTED.ToString(), DavStatus.NOT_IMPLEMENTED);
        }

        public async Task DeleteAsync(MultistatusException multistatus)
        {
            // The row is removed before the notification, so a failing delete throws and no
            // deletion is announced.
            await DeleteThisItemAsync();
            await Context.socketService.NotifyDeletedAsync(Path);
        }

        /// <summary>
        /// Gets the files or folders properties. Engine only asks for properties client requested in "Prop" WebDAV tag.
        /// </summary>
        /// <param name="names">Properties requested by client. Engine doesn't ask for all properties by default.
        /// For example, Windows Explorer asks for LockToken, LockDiscovery and SupportedLock.</param>
        public virtual async Task<IEnumerable<PropertyValue>> GetPropertiesAsync(IList<PropertyName> names, bool allprop)
        {
            IList<PropertyValue> requestedPropVals = new List<PropertyValue>();
            // Only the id is URL-encoded; the name is returned as stored.
            requestedPropVals.Add(new PropertyValue(new PropertyName("ItemCategoryId", "Metadata"), EncodeUtil.EncodeUrlPart(ItemCategoryId.ToString())));
            requestedPropVals.Add(new PropertyValue(new PropertyName("Name", "Metadata"), Name));
            return requestedPropVals;
        }

        public virtual Task<PDMProperty> GetPropertyWithNameAsync(string propertyName)
        {
            return null;
        }

        /// <summary>
        /// Gets names of files or folder properties.
        /// <note>Please not that dead properties values are cached by Engine after
        /// calling method "GetProperty(s)/UpdateProperty(s)" or during the UpdateProperties process.</note>
        /// </summary>
        /// <returns>Returns list of property names.</returns>
        public Task<IEnumerable<PropertyName>> GetPropertyNamesAsync()
        {
            throw new DavException(PDMErrors.ZENSANOR_E_NOT_IMPLEMENTED.ToString(), DavStatus.NOT_IMPLEMENTED);
        }

        /// <summary>
        /// Only the name changes in the database; destFolder is used just to build the new path in
        /// the notification. With a null destName no statement runs, but the notification is still
        /// sent.
        /// </summary>
        public async Task MoveToAsync(IItemCollectionAsync destFolder, string destName, MultistatusException multistatus)
        {
            if (destName != null)
            {
                string query = Context.DBContext.RenameItemCategory();
                await Context.ExecuteNonQueryAsync(query, new object[] { "@NewName", destName, "@ItemCategoryId", ItemCategoryId });
            }
            await Context.socketService.NotifyMovedAsync(Path, destFolder.Path + EncodeUtil.EncodeUrlPart(destName));
        }

        public async Task UpdatePropertiesAsync(IList<PropertyValue> setProps, IList<PropertyName> delProps, MultistatusException multistatus)
        {
            try
            {
                List<Pair>      data    = new List<Pair>();
                for (int i = 0; i < setProps.Count; i++)
                {
                    // The WebDAV property "Name" in the "Metadata" namespace maps to the
                    // ItemCategoryName column; any other property is ignored.
                    if (setProps[i].QualifiedName.Name == "Name")
                    {
                        if (setProps[i].QualifiedName.Namespace == "Metadata")
                        {
                            data.Add(new Pair("ItemCategoryName", setProps[i].Value));

                        }
                    }
                }
                if (data.Count > 0)
                {
                    string valuesstring = "";
                    List<object> args   = new List<object>();
                    for (int i = 0; i < data.Count; i++)
                    {
                        string val    = data[i].second.ToString();
                        // An empty value, or one that is exactly "NULL" in any case, becomes SQL
                        // NULL.
                        val           = (val == string.Empty || val.ToUpper() == "NULL") ? null : val;
                        string paramName = "@Value" + i;

                        // For example, a Name of "Tools" gives the set list
                        // "ItemCategoryName=@Value0" with args "@Value0", "Tools", while "null"
                        // gives "ItemCategoryName=NULL" and adds no value pair.
                        valuesstring += data[i].first.ToString() + "=" + ((val == null) ? ("NULL") : paramName);
                        if (val != null)
                        {
                            args.Add(paramName);
                            args.Add(val);
                        }

                        if (i < data.Count - 1)
                        {
                            valuesstring += ",";
                        }
                    }
                    // The assembled set list fills the format placeholder of the update statement.
                    string query = String.Format(Context.DBContext.UpdateItemCategory(), valuesstring);
                    // The id pair is appended after all value pairs, giving, for the "Tools"
                    // example, "@Value0", "Tools", "@ItemCategoryId", id.
                    args.Add("@ItemCategoryId");
                    args.Add(ItemCategoryId);
                    await Context.ExecuteNonQueryAsync(query, args.ToArray());
                }
                else
                {
                    // No matching property means nothing to update; this exception is caught below
                    // and rethrown as a property update failure.
                    throw new DavException();
                }
            }
            catch (Exception e)
            {
                // Every failure, including the one above, is written to the console and wrapped so
                // the caller sees a single update failure code with the cause attached.
                Console.WriteLine(e);
                throw new DavException(PDMErrors.ZENSANOR_E_PROPERTY_UPDATION_FAILED.ToString(), e);
            }
        }

        internal async Task DeleteThisItemAsync()
        {
            // The delete statement names its key parameter @catId, unlike the @ItemCategoryId used
            // by rename and update.
            await Context.ExecuteNonQueryAsync(Context.DBContext.DeleteItemCategory(), new object[] { "@catId", ItemCategoryId});
        }
    }
}
