/*
 * Represents one item instance row as a WebDAV hierarchy item whose data lives in database tables
 * reached through the shared PDMContext. Reads build metadata properties from queries plus values
 * held in the object. Writes run SQL through Context.ExecuteNonQueryAsync and then touch the
 * modified time of the item and, through UpdateParentModifiedAsync, of the item-instances
 * collection. Delete and move send a notification through Context.socketService after the database
 * change, so clients hear of it only once it is stored. Copying and listing property names are
 * refused with a not-implemented DavException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ITHit.WebDAV.Server;
using ITHit.WebDAV.Server.Paging;
using WelviZa.Data;
using WelviZa.Exception;
using ZensaNor.Data;
using ITHit.Server;
using System.IO;
using com.objectspace.jgl;
using System.Data.Common;

namespace ZensaNor
{
    public class ItemInstance : PDMItem
    {
        /// <summary>
        /// Passes -1 as the last base argument and keeps its own copies of id, name, path and
        /// dates. ItemDefinitionId, sort order, display name and ActualInstancePath exist only on
        /// this class. The parent id is handed to the base but not kept here.
        /// </summary>
        public ItemInstance(PDMContext context, long itemId, long parentId, String name, String path, DateTime created, DateTime modified, System.IO.FileAttributes fileAttributes,
            long itemDefinitionId, long itemSortOrder, Guid guid, string dislayName, string actualInstancePath)
            : base(context, itemId, parentId, name, path, created, modified, fileAttributes, guid, -1)
        { 
            Context = context;
            ItemId = itemId;
            Name = name;
            Path = path;
            Created = created;
            Modified = modified;
            ItemDefinitionId = itemDefinitionId; 
            ItemSortOrder = itemSortOrder;
            DisplayName = dislayName;
            ActualInstancePath = actualInstancePath;
        }

        protected PDMContext Context { get; set; }

        #region "Properties"

        public long ItemId { get; private set; }
        public string Name { get; private set; }

        public DateTime Modified { get; private set; }

        public DateTime Created { get; private set; }

        public String Path { get; set; }
        public long ItemDefinitionId { get; private set; }

        public long ItemSortOrder { get; private set; }
        public string DisplayName { get; private set; }

        public string ActualInstancePath { get; private set; }

        #endregion



        /// <summary>
        /// Copying is not supported for item instances.
        /// </summary>
        /// <param name="destFolder">Target folder.</param>
        /// <param name="destName">Target name.</param>
        /// <param name="deep">Specifies whether children should be also copied.</param>
        /// <param name="multistatus">Reports about an error, if any.</param>
        public override Task CopyToAsync(IItemCollectionAsync destFolder, string destName, bool deep, MultistatusException multistatus)
        {
            // Because the method is not async, the DavException is thrown by the call itself
            // rather than carried in a returned Task.
            DavException davEx = new DavException(PDMErrors.ZENSANOR_E_NOT_IMPLEMENTED.ToString(), DavStatus.NOT_IMPLEMENTED);
            throw davEx;
        }

        /// <summary>
        /// Asynchronously deletes hierarchy item from the repository.
        /// </summary>
        /// <param name="multistatus">Reports about an error, if any.</param>
        public override async Task DeleteAsync(MultistatusException multistatus)
        {

            // The database rows are removed first. Clients are told about the old Path only after
            // the delete succeeded, since an exception skips the notification.
            await DeleteThisItemAsync();
            await Context.socketService.NotifyDeletedAsync(Path);

        }

        /// <summary>
        /// Asynchronously returns item property values.
        /// </summary>
        /// <param name="names">Property names, may be null when allprop is true.</param>
        /// <param name="allprop">
        /// Specifies whether request all item properties.
        /// </param>
        public override async Task<IEnumerable<PropertyValue>> GetPropertiesAsync(IList<PropertyName> names, bool allprop)
        {
            IList<PropertyValue> requestedPropVals = new List<PropertyValue>();

            if (names != null)
            {
                // When every requested name is in the DAV: namespace and allprop is false, an
                // empty list is returned without any database query. An empty names list also
                // takes this path, since both counts are zero.
                if ((names.Count == names.Where(x => x.Namespace == "DAV:").Count() && allprop == false))
                {
                    return requestedPropVals;
                }
            }

            // Parameters are given as alternating name and value arguments. The returned list is
            // used directly, and the fixed metadata values below are appended to it.
            IList<PropertyValue> listPropertyValue = await Context.ExecutePropertyValueAsync(Context.DBContext.GetAllItemProperties(), "@ItemID", ItemId, "@ItemDefinitionID", ItemDefinitionId);

            if (listPropertyValue != null)
                requestedPropVals = listPropertyValue;
            // Identity values are URL-encoded into the Metadata namespace. The referral flag is
            // "True" or "False" from bool.ToString before it is encoded.
            requestedPropVals.Add(new PropertyValue(new PropertyName(ITEMID, "Metadata"), EncodeUtil.EncodeUrlPart(ItemId.ToString())));
            requestedPropVals.Add(new PropertyValue(new PropertyName("Name", "Metadata"), EncodeUtil.EncodeUrlPart(Name)));
            requestedPropVals.Add(new PropertyValue(new PropertyName(ITEM_DEFINITION_ID, "Metadata"), EncodeUtil.EncodeUrlPart(ItemDefinitionId.ToString())));

            bool isReferred = await checkIfInstanceIsReferredByProperty();
            requestedPropVals.Add(new PropertyValue(new PropertyName("IsInstanceReferred", "Metadata"), EncodeUtil.EncodeUrlPart(isReferred.ToString())));

            // A sort order of -1 or less is treated as unset, so the ItemSortOrder property is
            // left out entirely.
            if (ItemSortOrder > -1)
            {
                requestedPropVals.Add(new PropertyValue(new PropertyName("ItemSortOrder", "Metadata"), EncodeUtil.EncodeUrlPart(ItemSortOrder.ToString())));
            }

            return requestedPropVals;
        }

        private async Task<bool> checkIfInstanceIsReferredByProperty()
        {
            string query = Context.DBContext.FindPropertyByInstance();

            IList<IHierarchyItemAsync> listProperty = null;
            // The instance counts as referred when the query returns at least one property whose
            // lookup matches this ItemId.
            listProperty = await Context.ExecutePropertyAsync<IHierarchyItemAsync>(this.Path, query, "@ItemInstanceId", ItemId);

            if (listProperty.Count > 0)
            {
                return true;
            }
            return false;        
        }

        /// <summary>
        /// Asynchronously gets single property.
        /// </summary>
        /// <param name="propertyName">Property name</param>
        public virtual Task<PDMProperty> GetPropertyWithNameAsync(string propertyName)
        {
            return null;
        }

        /// <summary>
        /// Listing property names is not supported for item instances.
        /// </summary>
        public override Task<IEnumerable<PropertyName>> GetPropertyNamesAsync()
        {
            DavException davEx = new DavException(PDMErrors.ZENSANOR_E_NOT_IMPLEMENTED.ToString(), DavStatus.NOT_IMPLEMENTED);
            throw davEx;
        }

        /// <summary>
        /// Asynchronously moves or renames a hierarchy item.
        /// </summary>
        /// <param name="destFolder">Destination folder.</param>
        /// <param name="destName">Destination name.</param>
        /// <param name="multistatus">Reports about an error, if any.</param>
        public override async Task MoveToAsync(IItemCollectionAsync destFolder, string destName, MultistatusException multistatus)
        {
            // A null destName skips the rename and the timestamp updates, but clients are still
            // notified of a move. When destFolder is a folder, the parent is written as well.
            if(destName != null) {
                // The rename is written before the parent change, and then the modified times of
                // the item and of the item-instances collection are updated. A destFolder that is
                // not a PDMFolder leaves the current parent in place.
                string query = Context.DBContext.UpdateItemName();            
                await Context.ExecuteNonQueryAsync(query, "@NewName", destName, "@ItemID", ItemId);
                if (destFolder is PDMFolder destDavFolder)
                {
                    await Context.ExecuteNonQueryAsync(Context.DBContext.UpdateItemParent(), "@ItemID", ItemId, "@Name", destName, "@Parent", destDavFolder.ItemId);
                }
                await UpdateModifiedAsync();
                await UpdateParentModifiedAsync();
             
            }
            
            // The new path is the destination folder path followed by the URL-encoded new name.
            await Context.socketService.NotifyMovedAsync(Path, destFolder.Path + EncodeUtil.EncodeUrlPart(destName));
        }

        /// <summary>
        /// Asynchronously updates item properties.
        /// </summary>
        public override async Task UpdatePropertiesAsync(IList<PropertyValue> setProps, IList<PropertyName> delProps, MultistatusException multistatus)
        {
            try
            {
                // Metadata-namespace writes of the item definition id and of the sort order are
                // split out into their own updates. Every other property goes through
                // SetPropertyAsync one at a time.
                List<Pair> catList = new List<Pair>();
                List<Pair> sortList = new List<Pair>();
                for (int i = 0; i < setProps.Count; i++)
                {
                    if (setProps[i].QualifiedName.Name == ITEM_DEFINITION_ID)
                    {
                        if (setProps[i].QualifiedName.Namespace == "Metadata")
                        {
                            catList.Add(new Pair(setProps[i].QualifiedName.Name, setProps[i].Value));
                            continue;
                        }
                    }
                    if (setProps[i].QualifiedName.Name == "ItemSortOrder")
                    {
                        if (setProps[i].QualifiedName.Namespace == "Metadata")
                        {
                            sortList.Add(new Pair(setProps[i].QualifiedName.Name, setProps[i].Value));
                            continue;
                        }
                    }
                    await this.SetPropertyAsync(setProps[i]);
                }
                // FileAttributes=128 is always added, so the SET clause built below is never
                // empty.
                catList.Add(new Pair("FileAttributes", 128));

                string catValues = "";
                List<object> catParams = new List<object>();
                for (int j = 0; j < catList.Count; j++)
                {
                    string value = catList[j].second.ToString();
                    // An empty value, or the value "NULL" in any letter case, is written as
                    // SQL NULL rather than passed as a parameter.
                    value = value == string.Empty || value.ToUpper() == "NULL" ? null : value;
                    // For a definition-id value "7", the loop produces
                    // "X=@CatValue0,FileAttributes=@CatValue1", where X is that property's name,
                    // with catParams ["@CatValue0","7","@CatValue1","128"]. A NULL value adds no
                    // parameter, and the index j keeps the parameter names unique.
                    string paramName = "@CatValue" + j;
                    catValues = catValues + catList[j].first.ToString() + "=" + (value == null ? "NULL" : paramName);
                    if (value != null)
                    {
                        catParams.Add(paramName);
                        catParams.Add(value);
                    }
                    if (j < catList.Count - 1)
                    {
                        catValues = catValues + ",";
                    }
                }

                // The built assignments fill {0} of the UpdateItemInstance template, and ItemId
                // fills {1}.
                string updateCat = string.Format(Context.DBContext.UpdateItemInstance(),
                    catValues,
                    ItemId);
                await Context.ExecuteNonQueryAsync(updateCat, catParams.ToArray());

                // Only the first collected sort order is written, even if the request supplied
                // more than one.
                if (sortList.Count > 0)
                {
                    string updateSortOrder = "UPDATE Item SET ItemSortOrder = @itemSortOrder WHERE ItemId = @ItemId";

                    await Context.ExecuteNonQueryAsync(updateSortOrder,
                           "@itemSortOrder", sortList[0].second,
                           "@ItemId", ItemId);
                }

                IList<IHierarchyItemAsync> listProperty = null;

                if (delProps != null)
                {
                    String name = Name;

                    for (int i = 0; i < delProps.Count; i++)
                    {
                        string propNS = delProps[i].Namespace;
                        // Property names arrive with "l_0_0_l" in place of a space and "l_0_1_l"
                        // in place of '~'. They are restored before the lookup by name and
                        // namespace.
                        string propName = delProps[i].Name.Replace("l_0_0_l", " ");
                        propName = propName.Replace("l_0_1_l", '~'.ToString());
                        string query = "SELECT MtdProperty.PropertyId, PropertyValueType.PropertyValueTypeName, MtdProperty.ValueType, MtdProperty.ItemDef," +
                                    " MtdProperty.Name, Date() as Created, Date() as Modified, MtdProperty.Namespace, MtdProperty.PropertyIcon, MtdProperty.AddValuesOnTheFly"
                                    + " FROM MtdProperty JOIN PropertyValueType ON MtdProperty.ValueType = PropertyValueType.PropertyValueTypeId"
                                    + " WHERE MtdProperty.Name=@PropertyName AND MtdProperty.Namespace=@PropertyNamespace";
                        listProperty = (await Context.ExecutePropertyAsync<IHierarchyItemAsync>(Path, query, "@PropertyName", propName, "@PropertyNamespace", propNS));

                        // Names with no matching property, or with a non-positive id, are skipped
                        // without error. Only this item's value row is deleted; the property
                        // definition stays.
                        if (listProperty.Count > 0)
                        {
                            PDMProperty property = (PDMProperty)listProperty[0];
                            long propId = property.PropertyId;

                            if (propId > 0)
                            {
                                string delQuery = "DELETE FROM ItemPropertyValue WHERE ItemPropertyValue.ItemId = @ItemId AND ItemPropertyValue.PropertyId=@PropertyId";
                                await Context.ExecuteNonQueryAsync(delQuery, "@ItemId", ItemId, "@PropertyId", propId);
                            }

                        }
                    }

                }

                // Modified times are touched only after every set and delete has succeeded.
                await this.UpdateModifiedAsync();
                await this.UpdateParentModifiedAsync();
            }
            catch (Exception e)
            {
                // Any failure, including a DavException raised by SetPropertyAsync, is printed and
                // rewrapped as a property-update failure.
                Console.WriteLine(e);

                DavException davEx = new DavException(PDMErrors.ZENSANOR_E_PROPERTY_UPDATION_FAILED.ToString(), e);
                throw davEx;
            }

        }

        internal async Task UpdateParentModifiedAsync()
        {
            // Looks up the collection at ITEM_INSTANCES_PATH and touches its modified time. If the
            // path resolves to anything other than ItemInstances, nothing changes.
            IHierarchyItemAsync item = await Context.GetHierarchyItemAsync(ItemInstances.ITEM_INSTANCES_PATH);
            if (item is ZensaNor.Data.ItemInstances itemInstances)
            {
                await itemInstances.UpdateModifiedAsync();
            }
        }

        internal override async Task DeleteThisItemAsync()
        {
            try
            {
                // Ids of zero or less have no row, so nothing is deleted. Property values are
                // removed before the item row, so no value is left pointing at a deleted item. Any
                // error is printed and rewrapped as an unable-to-delete DavException.
                if (ItemId > 0)
                {
                    await Context.ExecuteNonQueryAsync(Context.DBContext.DeleteItemPropertyValue(), "@ItemId", ItemId);
                    await Context.ExecuteNonQueryAsync(Context.DBContext.DeleteItem(), "@ItemID", ItemId);
                    await UpdateParentModifiedAsync();   
                }

            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                DavException davEx = new DavException(PDMErrors.ZENSANOR_E_UNABLE_TO_DELETE.ToString(), e);
                throw davEx;
            }
        }

        /// <summary>
        /// Moves this item into the folder at "Current/Recycle Bin". A subfolder named after the
        /// item and its id is created there, for example "Pump 42" for Name "Pump" and ItemId 42.
        /// The item is then reparented into that subfolder and its lock row is removed. If the bin
        /// or the new subfolder cannot be resolved, nothing is moved.
        /// </summary>
        private async void pushToBin()
        {   
            
            PDMFolder parent = await this.GetParentAsync();
         
            string repoPath = Context.RepositoryPath;
            string recycleDisplayName = "Current/Recycle Bin";
            string recycleFolderPath = System.IO.Path.Combine(repoPath, recycleDisplayName);
            String recycleBinPath = EncodeUtil.EncodeUrlPart(recycleDisplayName);
            IHierarchyItemAsync itm = await Context.GetHierarchyItemAsync(recycleBinPath);
            PDMFolder binFolderItem = itm as PDMFolder;
            if (binFolderItem != null)
            {
                string movetoFolder = Name + " " + ItemId.ToString();
                //First create new folder by moved item name in recycle bin
                await binFolderItem.CreateFolderAsync(movetoFolder);

                PDMHierarchyItem child = await binFolderItem.FindChildAsync(movetoFolder);
                if (child is PDMFolder destDavFolder)
                {
                    string updateQuery = Context.DBContext.UpdateItemParent();

                    await Context.ExecuteNonQueryAsync(updateQuery, "@ItemID", ItemId, "@Name", Name, "@Parent", destDavFolder.ItemId);

                    updateQuery = Context.DBContext.DeleteItemInstanceLock();

                    await Context.ExecuteNonQueryAsync(updateQuery, "@ItemID",  ItemId);

                    await parent.UpdateModifiedAsync();
                    await destDavFolder.UpdateModifiedAsync();

                    // Both the old parent and the new subfolder get a new modified time before
                    // clients are told of the move to the subfolder path plus the encoded name.
                    await Context.socketService.NotifyMovedAsync(this.Path, destDavFolder.Path + EncodeUtil.EncodeUrlPart(Name));
                }
            }

        }

    }
}
