using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using System.Threading.Tasks;
using WelviZa.Exception;
using com.objectspace.jgl;
using ITHit.WebDAV.Server;
using ITHit.WebDAV.Server.Paging;

namespace ZensaNor
{
    /// <summary>
    /// Represents WebDAV file.
    /// </summary>
    public class PDMItem : PDMHierarchyItem
    {
        public ItemDefinition Definition { get; set; }

        public PDMItem(PDMContext context, long itemId, long parentId, string name, string path, DateTime created, DateTime modified, System.IO.FileAttributes fileAttributes, Guid guid, long templateId) : base(context, itemId, parentId, name, path, created, modified, fileAttributes, guid, templateId)
        {

        }

        /// <summary>
        /// Called by Engine when the item should be copied.
        /// </summary>
        /// <param name="destFolder">Destination parent folder where the file should be copied to.</param>
        /// <param name="destName">Destination file name</param>
        /// <param name="deep">Indicates if Depth:Infinity header present and the file should be copied as is.
        /// For files this parameter is always true.</param>
        /// <param name="multistatus">Report exceptions here <see cref="MultistatusException"/> when copying collection content.</param>
        public override async Task CopyToAsync(IItemCollectionAsync destFolder, string destName, bool deep, MultistatusException multistatus)
        {
            // Only a PDMFolder can be a copy target; any other collection type is reported as a
            // missing destination with 409 Conflict.
            if (!(destFolder is PDMFolder destDavFolder && destDavFolder != null))
            {
                throw new DavException(PDMErrors.ZENSANOR_E_DESTINATION_FOLDER_DOESNT_EXIST.ToString(), DavStatus.CONFLICT);
            }
            // The copy is refused unless the client holds the lock token for the destination
            // folder, since a new child is added to it.
            bool clientHasPwdToken = await destDavFolder.ClientHasTokenAsync();
            if (clientHasPwdToken == false)
            {
                throw new DavException(PDMErrors.ZENSANOR_E_NO_TOKEN_FOR_DESTINATION_FOLDER.ToString());
            }

            // Check if there already exists a file with the same name in the destination folder
            PDMHierarchyItem destItem = await destDavFolder.FindChildAsync(destName);
            // An existing item with the target name is deleted first, so the copy replaces it
            // rather than sitting beside it.
            if (destItem != null)
                try
                {
                    // Overwrite it
                    await destItem.DeleteAsync(multistatus);
                }
                catch (DavException ex)
                {
                    // If the overwrite delete fails, the error is added to multistatus and the
                    // copy is dropped for this item; nothing is written and no notification is
                    // sent.
                    multistatus.AddInnerException(destItem.Path, ex);
                    return;
                }

            // Passing null as the second argument copies the item without any other item standing
            // in for it.
            await CopyThisItemAsync(destDavFolder, null, destName);

            // The destination name is URL-encoded before it is joined to the folder path, so
            // connected clients get the same encoded path the server serves.
            await Context.socketService.NotifyCreatedAsync(destFolder.Path + EncodeUtil.EncodeUrlPart(destName));
        }

        /// <summary>
        /// Called by Engine when the item should be deleted.
        /// When all child items can't be deleted, throw this exception listing items that failed to delete.<br/>
        /// Server must also delete all locks associated with the items.
        /// </summary>
        /// <param name="multistatus">Exception listing items that failed to delete.</param>
        public override async Task DeleteAsync(MultistatusException multistatus)
        {
            // The parent is read before the item is marked deleted, so its id is still available
            // to record.
            PDMFolder parent = await GetParentAsync();
            // Delete only marks the item; the row stays in place.
            await MarkThisItemAsDelete(true);
            // The former parent id is kept with the deleted item so it can later be traced back to
            // the folder it came from.
            await SetPreDeleteParentItemId(parent.ItemId);
            await Context.socketService.NotifyDeletedAsync(Path);
        }

        /// <summary>
        /// Called by Engine when the item should be moved (renamed).
        /// </summary>
        /// <param name="destFolder">Parent folder where the file or folder should be moved.</param>
        /// <param name="destName">File or folder new name.</param>
        /// <param name="multistatus">Report exceptions here <see cref="MultistatusException" /> when moving collection content.</param>
        public override async Task MoveToAsync(IItemCollectionAsync destFolder, string destName, MultistatusException multistatus)
        {
            PDMErrors error;

            // Only a PDMFolder is accepted as a move target; anything else gives 409 Conflict.
            if (!(destFolder is PDMFolder destDavFolder))
            {
                error = PDMErrors.ZENSANOR_E_DESTINATION_FOLDER_DOESNT_EXIST;
                throw new DavException(error.ToString(), DavStatus.CONFLICT);
            }
            PDMFolder parent = await GetParentAsync();
            // An item with no parent is the root and can never be moved.
            if (parent == null)
            {
                error = PDMErrors.ZENSANOR_E_CANNOT_MOVE_ROOT;
                throw new DavException(error.ToString(), DavStatus.CONFLICT);
            }
            // A move changes three places: the item, its old parent and the new folder. The client
            // must hold a token for all three, and checks stop at the first one that fails.
            bool lacksToken = !await ClientHasTokenAsync() || !await destDavFolder.ClientHasTokenAsync() || !await parent.ClientHasTokenAsync();
            if (lacksToken)
            {
                error = PDMErrors.ZENSANOR_E_ITEM_LOCKED_EXCEPTION;
                DavException exception = new DavException(error.ToString());
                throw exception;
            } 
            
            // Check if there already exists a file with the same name in the destination folder
            PDMHierarchyItem destItem = await destDavFolder.FindChildAsync(destName);
            if (destItem != null)
            {
                try
                {
                    // If the overwrite target is a PDMFile, it is checked out before it is
                    // deleted. Any other item type gives null here.
                    PDMFile file = destItem as PDMFile;
                    if (file != null)
                        await file.CheckOutAsync(false);
                    // Overwrite it
                    await destItem.DeleteAsync(multistatus);
                }
                catch (DavException ex)
                {
                    // When the overwrite fails, it is reported through multistatus and the item
                    // stays where it is.
                    multistatus.AddInnerException(destItem.Path, ex);
                    return;
                }
            }
            // The old parent is passed so the move can be recorded against the folder the item is
            // leaving.
            string oldPath = Path;
            await MoveThisItemAsync(destDavFolder, destName, parent);
            // The notification carries the path from before the move and the new full path.
            await Context.socketService.NotifyMovedAsync(oldPath, destDavFolder.Path + EncodeUtil.EncodeUrlPart(destName));
        }

        /// <summary>
        /// Gets the files or folders properties. Engine only asks for properties client requested in "Prop" WebDAV tag.
        /// This list is not pre filtered and your server must ensure that only requested properties are returned to client.
        /// </summary>
        /// <param name="names">Properties requested by client. Engine doesn't ask for all properties by default.
        /// For example, Windows Explorer asks for LockToken, LockDiscovery and SupportedLock.</param>
        public override async Task<IEnumerable<PropertyValue>> GetPropertiesAsync(IList<PropertyName> names, bool allprop)
        {
            IList<PropertyValue> requestedPropVals  = new List<PropertyValue>();
            // Properties are loaded for this item id and its definition. Definition must be set
            // before this call.
            IList<PropertyValue> result             = await Context.ExecutePropertyValueAsync(Context.DBContext.GetAllItemProperties(), new object[] { "@ItemID", ItemId, "@ItemDefinitionID", Definition.ItemDefinitionId });
            PropertyName propName                   = names.FirstOrDefault(s => s.Name == SNIPPET);

            // The definition id and template id are always added under the "PDMSystemProp"
            // namespace, whether or not they are stored as item properties.
            result.Add(new PropertyValue(new PropertyName(ITEM_DEFINITION_ID, "PDMSystemProp"), Definition.ItemDefinitionId.ToString()));
            result.Add(new PropertyValue(new PropertyName(TEMPLATE_ID, "PDMSystemProp"), TemplateId.ToString()));

            // With allprop, every loaded property is returned, including the two system ones;
            // otherwise only those whose qualified name was requested.
            if (allprop)
            {
                requestedPropVals = result;
            }
            else
            {
                foreach (PropertyValue item in result)
                {
                    if (names.Contains(item.QualifiedName))
                    {
                        requestedPropVals.Add(item);
                    }
                }
            }

            return requestedPropVals;
        }


        /// <summary>
        /// Callers await the returned task, so the DavException thrown on failure reaches them.
        /// </summary>
        public async Task setItemDisplayName(string itemPath, string propVal, long itemId)
        {
            try
            {
                string                  query       = Context.DBContext.GetItemInstanceProperty();
                // The current display-name property is looked up by its fixed key to find its id
                // and value type.
                IList<PDMProperty>      result      = await Context.ExecutePropertyAsync<PDMProperty>(itemPath, query, new object[] { "$Name", "PDM_DisplayName~1~DisplayName" });
                PDMProperty             oldProperty = result.FirstOrDefault();

                // If no display-name property exists, nothing is written and no error is raised.
                if (oldProperty != null)
                {
                    long        valueType               = oldProperty.ValueType;
                    // The value type picks the typed column the value goes into. The column name
                    // is put into the query text, since a column cannot be passed as a parameter.
                    HashMap     propertyValueTypeMap    = await Context.getPropertyValueTypeToColumnMap();
                    string      colName                 = propertyValueTypeMap.get(valueType) as string;
                    string      setKeyValQuery          = Context.DBContext.SetItemInstanceProperty();
                    setKeyValQuery                      = String.Format(setKeyValQuery, colName);

                    await Context.ExecuteNonQueryAsync(setKeyValQuery, new object[] { "@ItemID", itemId, "@PropVal", propVal, "@PropertyID", oldProperty.PropertyId });
                }
            }
            catch (Exception)
            {
                // Any failure in the lookup or the update is reported as not found, and the
                // original exception is dropped.
                throw new DavException(PDMErrors.ZENSANOR_E_NOT_FOUND.ToString());
            }
        }
    }
}
