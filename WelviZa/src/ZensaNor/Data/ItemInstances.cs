/*
 * Serves a folder of item instances whose children come from database queries, and creates new
 * instances as rows in the Item table. Filters given to the constructor pick the query in
 * GetChildrenAsync, the first set one in the order property, item definition, used-by instance,
 * since time winning over the rest and over the unfiltered listing. CreateFolderAsync and
 * CreateFileAsync check the client's lock token, then createChildAsync inserts the row, writes the
 * display-name property and updates this folder's modified time before a creation notice is sent.
 * createInstancesForDefinition runs CreateFolderAsync over a batch, renaming names that clash.
 */
using ITHit.WebDAV.Server;
using ITHit.WebDAV.Server.Class1;
using ITHit.WebDAV.Server.Paging;
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using WelviZa.Exception;

namespace ZensaNor.Data
{
    public class ItemInstances : PDMFolder
    {
        /// <summary>
        /// Name searched for in CreateFolderAsync to find the top-level instance container's
        /// ItemId.
        /// </summary>
        public static string ITEM_INSTANCES_NAME = ".iteminstances";
        public static string ITEM_INSTANCES_PATH = ".system/.data/.iteminstances";
        /// <summary>
        /// Used only by the unfiltered listing: a value above -1 restricts children to that item
        /// definition under this folder.
        /// </summary>
        private long ItemDefinitionId { get; set; }
        /// <summary>
        /// At most one filter takes effect per listing, following the precedence in
        /// GetChildrenAsync.
        /// </summary>
        private string filterProperty;
        private string filterItemDefinition;
        private string filterUsedByItemInstance;
        /// <summary>
        /// Passed to the database as given; an empty string counts as unset here, while the other
        /// filters count as unset only when null.
        /// </summary>
        private string sinceTime;

        public ItemInstances(PDMContext context, long itemId, long parentId, string name, string path, DateTime created, DateTime modified, FileAttributes fileAttributes, Guid guid, long templateId, long itemDefinitionId, string filterProperty = null, string filterItemDefinition = null, string sinceTime = null, String filterUsedByItemInstance = null)
            : base(context, itemId, parentId, name, path, created, modified, fileAttributes, guid, templateId)
        {
            this.ItemDefinitionId = itemDefinitionId;
            this.filterProperty = filterProperty;
            this.filterItemDefinition = filterItemDefinition;
            this.filterUsedByItemInstance = filterUsedByItemInstance;
            this.sinceTime = sinceTime;
        }

        public async override Task<PageResults> GetChildrenAsync(IList<PropertyName> propNames, long? offset, long? nResults, IList<OrderProperty> orderProps)
        {
            IList<IHierarchyItemAsync> children = new List<IHierarchyItemAsync>();
            // Ordering is not supported for item instances
            if (orderProps != null && orderProps.Count() != 0 && nResults != null && offset != null)
            {
                // Throws only when order properties come together with both offset and nResults;
                // order properties without both paging values fall through to the listing.
                DavException davExc = new DavException(PDMErrors.ZENSANOR_E_NOT_IMPLEMENTED.ToString(), DavStatus.NOT_IMPLEMENTED);
                throw davExc;
            }

            if (filterProperty != null)
            {
                // Simulates GetInstancesFilteredByProperty -> selects all ItemInstances filtered by the propertydefinitionid
                string command = Context.DBContext.GetAllItemInstancesByPropertyDefinition();
                // Every listing query receives the same display-name property key as a parameter.
                children = await Context.ExecuteDataItemAsync<IHierarchyItemAsync>(Path, command, new object[] { "@filterPropertyId", filterProperty, 
                        "@displayNamePropertyName", "PDM_DisplayName~1~DisplayName" });

            }
            else if (filterItemDefinition != null)
            {
                bool isCoreClassDefinition = isDefinitionCoreClassDefinition(filterItemDefinition);
                bool isFolderClassDefinition = false;
                long itemDefinitionId = -1;
                // A non-numeric filter leaves itemDefinitionId at 0, since TryParse assigns 0 on
                // failure, and the lookup below runs with that 0.
                long.TryParse(filterItemDefinition, out itemDefinitionId);
                string sql_itemDefinition = Context.DBContext.GetItemDefinitionImageById();

                IList<ItemDefinition> itemDefinition = await Context.ExecuteItemDefinitionAsync<ItemDefinition>(ZensaNor.ItemDefinitions.ITEM_DEFINITIONS_PATH, sql_itemDefinition, new object[] { "@ItemDefinitionId", itemDefinitionId });
                // Only the first returned definition is consulted; a category id of 0 or less
                // leaves isFolderClassDefinition false.
                if (itemDefinition.Count > 0)
                {
                    long categoryId = itemDefinition[0].ItemCategoryId;
                    if (categoryId > 0)
                    {
                        // The definition's category id, not the definition id, is compared against
                        // the folder category constant.
                        isFolderClassDefinition = isDefinitionFolderClass(categoryId);
                    }
                }
                // Core and folder-class definitions list matching instances with no parent
                // restriction, while other definitions list only instances whose parent is this
                // folder's ItemId.
                if (isCoreClassDefinition || isFolderClassDefinition)
                {
                    string command = Context.DBContext.GetAllInstancesByItemDefintionId();
                    // Simulates GetInstancesFilteredByItemDefinitionId -> selects all ItemInstances filtered by the Itemdefinition
                    children = await Context.ExecuteDataItemAsync<IHierarchyItemAsync>(Path, command, new object[] { "@filterItemDefinitionId", filterItemDefinition,
                        "@displayNamePropertyName", "PDM_DisplayName~1~DisplayName" });
                }
                else
                {
                    string command = Context.DBContext.GetInstancesByItemDefintionId();
                    // Simulates GetInstances
                    children = await Context.ExecuteDataItemAsync<IHierarchyItemAsync>(Path, command, new object[] { "@filterItemDefinitionId", filterItemDefinition, "@ParentItemId", ItemId,
                        "@displayNamePropertyName", "PDM_DisplayName~1~DisplayName" });
                }
            } else if (filterUsedByItemInstance != null)
            {
                string sql = Context.DBContext.GetItemByInstanceName();
                // Resolves the instance name to an ItemId, which then selects the items referring
                // to that instance; this listing has no parent restriction.
                long itemId = await Context.ExecuteScalarAsync<long>(sql, new object[] { "@ItemInstanceName", filterUsedByItemInstance });
                string command = Context.DBContext.GetAllReferringItemsByInstances();
                children = await Context.ExecuteDataItemAsync<IHierarchyItemAsync>(Path, command, new object[] { "@ItemId", itemId, "@displayNamePropertyName", "PDM_DisplayName~1~DisplayName" });
            }
            else if (!string.IsNullOrEmpty(sinceTime)) // Simulates GetAllItemInstancesSince
            {
                string command = Context.DBContext.GetItemInstancesSinceTime();
                // The scalar decides whether anything under this folder is newer than sinceTime;
                // at 0 or less children stays empty and an empty page is returned. When positive,
                // the same full list as the unfiltered branch with no definition restriction is
                // returned.
                long itemInstancesSinceTime = await Context.ExecuteScalarAsync<long>(command, new object[] { "@sinceTime", sinceTime , "@ItemId", ItemId});
                if (itemInstancesSinceTime > 0)
                {
                    string commandForSinceTime = Context.DBContext.GetAllItemInstances();
                    // Fills placeholders {0} and {1} of the command text with the same two fixed
                    // lists used by the unfiltered branch.
                    commandForSinceTime = String.Format(commandForSinceTime, "2, 51", "3, 52");

                    children = await Context.ExecuteDataItemAsync<IHierarchyItemAsync>(Path, commandForSinceTime, new object[] { "@ParentItemId", ItemId, "@displayNamePropertyName", "PDM_DisplayName~1~DisplayName" });
                }
            }
            else
            {
                // Fetch all ItemInstances
                try
                {
                    if (ItemDefinitionId > -1)
                    {
                        string command = Context.DBContext.GetAllItemInstancesByItemDefinitionByInstanceParentId();
                        command = String.Format(command, "2, 51", "3, 52");
                        children = await Context.ExecuteDataItemAsync<IHierarchyItemAsync>(Path, command, new object[] { "@instanceParentId", ItemId, "@ItemDefinitionId", ItemDefinitionId, "@displayNamePropertyName", "PDM_DisplayName~1~DisplayName" });
                    }
                    else
                    {
                        string command = Context.DBContext.GetAllItemInstances();
                        command = String.Format(command, "2, 51", "3, 52");
                        children = await Context.ExecuteDataItemAsync<IHierarchyItemAsync>(Path, command, new object[] { "@ParentItemId", ItemId, "@displayNamePropertyName", "PDM_DisplayName~1~DisplayName" });
                    }
                }
                catch (Exception exc)
                {
                    // Only this unfiltered branch wraps failures; errors from the filtered queries
                    // propagate unchanged.
                    DavException davExc = new DavException(PDMErrors.ZENSANOR_E_UNABLE_TO_FETCH_RESULTS.ToString(), exc);
                    throw davExc;
                }


            }
            // offset and nResults are not applied: the whole list forms one page, and its count is
            // reported as the total.
            var page = new PageResults(children, children.Count);
            return page;
        }

        /// <summary>
        /// Returns true only for a numeric id equal to one of the nine core definition constants; a
        /// non-numeric string gives false.
        /// </summary>
        private bool isDefinitionCoreClassDefinition(string itemDefinitionIdstr)
        {
            long itemDefinitionId = -1;
            // String to long
            if (long.TryParse(itemDefinitionIdstr, out itemDefinitionId))
            {
                // Compare with Constants in MetadataConstants
                if (
                    itemDefinitionId == MetadataConstants.ITEM_DEFINITION_AD_PRT ||
                    itemDefinitionId == MetadataConstants.ITEM_DEFINITION_AD_ASM ||
                    itemDefinitionId == MetadataConstants.ITEM_DEFINITION_AD_SMP ||
                    itemDefinitionId == MetadataConstants.ITEM_DEFINITION_AD_DRW ||
                    itemDefinitionId == MetadataConstants.ITEM_DEFINITION_AD_BOM ||
                    itemDefinitionId == MetadataConstants.ITEM_DEFINITION_AD_GLP ||
                    itemDefinitionId == MetadataConstants.ITEM_DEFINITION_AD_SYM ||
                    itemDefinitionId == MetadataConstants.ITEM_DEFINITION_AD_PCF ||
                    itemDefinitionId == MetadataConstants.ITEM_DEFINITION_AD_SCF
                    )
                {
                    return true;
                }
            }
            return false;
        }

        private bool isDefinitionFolderClass(long itemDefinitionId)
        {
            if (itemDefinitionId == MetadataConstants.ITEM_DEFINITION_FOLDER_CATEGORY_ID)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Update User-Defined properties
        /// </summary>
        /// <param name="setProps">Array of properties to set.</param>
        /// <param name="delProps">Array of properties to delete.</param>
        /// <param name="multistatus">ZensaNorWebDAVServer.Exception to report exceptions to.</param>
        public async override Task UpdatePropertiesAsync(IList<PropertyValue> setProps, IList<PropertyName> delProps, MultistatusException multistatus)
        {
        }

        /// <summary>
        /// Creates a file.
        /// </summary>
        /// <param name="name">File name.</param>
        /// <returns></returns>
        public async override Task<IFileAsync> CreateFileAsync(string name)
        {
            // Without the client's lock token nothing is created and the locked-item error is
            // raised.
            bool tokenExists = await ClientHasTokenAsync();
            if (!tokenExists)
            {
                DavException davExc = new DavException(PDMErrors.ZENSANOR_E_ITEM_LOCKED_EXCEPTION.ToString());
                throw davExc;
            }
            // For files createChildAsync returns a PDMFile, so the cast below holds; the
            // notification path joins this folder's Path with the raw, unencoded name.
            PDMHierarchyItem child = await createChildAsync(name, ItemType.File);
            await Context.socketService.NotifyCreatedAsync(System.IO.Path.Combine(this.Path, name));
            return (IFileAsync)child;
        }

        public async override Task CreateFolderAsync(string name)
        {
            // Verify if the user has the correct permissions to create an instance - RenvonixMate vs Webclient
            bool tokenExists = await ClientHasTokenAsync();
            if (!tokenExists)
            {
                DavException davExc = new DavException(PDMErrors.ZENSANOR_E_ITEM_LOCKED_EXCEPTION.ToString());
                throw davExc;
            }
            // Checking if the new instance has the right name and throws exception
            string sqlToGetIteminstancesTopLevel = "SELECT ItemId from Item WHERE Name=@PathValue";
            // Looks up the ItemId of the item named .iteminstances; a result of 0 or less ends in
            // a not-found error before anything is written.
            long parentItemIdFolder = await Context.ExecuteScalarAsync<long>(sqlToGetIteminstancesTopLevel, new Object[] { "@PathValue", ITEM_INSTANCES_NAME });

            if (parentItemIdFolder > 0)
            {
                string sqlItemNameToFirstParentItemIdMapped = "SELECT EXISTS(SELECT 1 FROM Item WHERE Name=@ItemId AND ParentItemId=@instanceId)";
                // EXISTS yields 1 or 0; the name is checked among children of the top-level
                // container found above, and a match returns with no error and no notification.
                long count = await Context.ExecuteScalarAsync<long>(sqlItemNameToFirstParentItemIdMapped, new Object[] { "@instanceId", parentItemIdFolder, "@ItemId", name });
                // An existing instance with the same name stops creation, so no duplicate
                // row is inserted.
                if (count == 1)
                {
                    // The requested folder is already available.
                    return;
                }

            }
            else
            {
                throw new DavException(PDMErrors.ZENSANOR_E_NOT_FOUND.ToString());
            }

            // For folders createChildAsync returns null, so its result is discarded; the row and
            // display-name property are still written.
            await createChildAsync(name, ItemType.Folder);
            await Context.socketService.NotifyCreatedAsync(System.IO.Path.Combine(this.Path, name));

        }

        private async Task<PDMHierarchyItem> createChildAsync(string name, ItemType itemType)
        {
            // Construct a default ItemDefinition object with the Unknown fields
            ItemDefinition itemDefinitionObj = null;
            IList<IHierarchyItemAsync> children = null;
            // The default item definition is found by the value "Unknown", and the first match
            // supplies the new row's definition id.
            string command = Context.DBContext.GetDefaultItemDefinitionId();
            string sql = "Unknown"; 
            children = await Context.ExecuteItemDefinitionAsync<IHierarchyItemAsync>(ItemDefinitions.ITEM_DEFINITIONS_PATH, command, new object[] { "@UNKNOWN_VALUE", sql});
            itemDefinitionObj = children.FirstOrDefault() as ItemDefinition;

            // Insert into Item query begins
            long newID = -1;
            string createInstanceInItemTableCmd = Context.DBContext.CreateNewItemInstance();
            // FileAttributes 16 and 128 are the values of FileAttributes.Directory and
            // FileAttributes.Normal; newID is still -1 when passed as @Identity.
            await Context.ExecuteNonQueryAsync(createInstanceInItemTableCmd, new Object[] {"@Name", name, 
                "@ItemDefinition", itemDefinitionObj.ItemDefinitionId, "@Parent", ItemId, 
                "@CreatorDisplayName", CurrentUserName, 
                "@FileAttributes", itemType == ItemType.Folder ? 16 : 128, "@Identity", newID });

            // last_insert_rowid() returns the id SQLite gave the most recent insert on the
            // connection, which becomes the new item's id for the property write and the returned
            // object.
            newID = Context.ExecuteScalar<long>("select last_insert_rowid()");

            string decodedItemName = "Current/Recycle Bin";
            string unknownValueUrlEncoded = ITHit.WebDAV.Server.EncodeUtil.EncodeUrlPart(decodedItemName);
            // The recycle bin is resolved by its URL-encoded path, and the cast requires it to be
            // a PDMFolder.
            IHierarchyItemAsync parent = await ((ITHit.Server.ContextAsync<IHierarchyItemAsync>)Context).GetHierarchyItemAsync(unknownValueUrlEncoded);
            var recycleBin = (PDMFolder) parent;

            // In a folder whose name matches the recycle bin's, the new item gets no display-name
            // property and this folder's modified time is left unchanged.
            if (Name != recycleBin.Name)
            {
                // The display name property is used in setting the initial item instance's property value
                string templateStorageCommand = Context.DBContext.GetItemInstanceProperty();
                IList<PDMProperty> oldPropertyList = await Context.ExecutePropertyAsync<PDMProperty>(Path, templateStorageCommand, new object[] { "$Name", "PDM_DisplayName~1~DisplayName" });
                PDMProperty oldProperty = oldPropertyList.FirstOrDefault();
                if (oldProperty != null)
                {
                    long valueType = oldProperty.ValueType;
                    // The property's value type selects the column its value is stored in; that
                    // column name is formatted into the SET command, and the new item's name
                    // becomes its initial display-name value.
                    com.objectspace.jgl.HashMap propertyValueTableList = await Context.getPropertyValueTypeToColumnMap();
                    string propValue = propertyValueTableList.get(valueType) as string;
                    //TEXT, DATE, NUMBER, or INTEGER
                    //DATE, LOGICAL, NUMBER, TEXT_ARRAY, INTEGER
                    string sql1 = Context.DBContext.SetItemInstanceProperty();
                    sql1 = String.Format(sql1, propValue);

                    await Context.ExecuteNonQueryAsync(sql1, new Object[] { "@ItemID", newID, "@PropVal", name, "@PropertyID", oldProperty.PropertyId });
                }

                await UpdateModifiedAsync();
            }

            switch (itemType)
            {
                case ItemType.File:
                    // The path appends the URL-encoded name to this folder's Path, both timestamps
                    // are the current UTC time, the Guid is this folder's, and the template id is
                    // -1.
                    return new PDMFile(Context,
                            newID,
                            this.ItemId,
                            name,
                            Path + '/' + ITHit.WebDAV.Server.EncodeUtil.EncodeUrlPart(name),
                            DateTime.UtcNow,
                            DateTime.UtcNow,
                            FileAttributes.Normal,
                            Guid,
                            -1);
                case ItemType.Folder:
                    // Creating folder under an Item Instance Container or itself is not allowed
                    return null;
                default:
                    return null;
            }
        }


        public async override Task<IEnumerable<PropertyValue>> GetPropertiesAsync(IList<PropertyName> names, bool allprop)
        {
            return new List<PropertyValue>();
        }

        internal async Task<List<Tuple<string,string>>> createInstancesForDefinition(List<string> items)
        {
            List<Tuple<string,string>> result = new List<Tuple<string,string>>();
            // An empty list returns an empty result without any query.
            if (items.Count > 0)
            {
                // No order properties are passed, so the not-implemented check in GetChildrenAsync
                // cannot fire; the listing still follows this folder's constructor filters.
                IEnumerable<IHierarchyItemAsync> existingInstances = (await GetChildrenAsync(new PropertyName[0], 0, 0, null)).Page;
                // The definition id is the second underscore-separated part of the first key only,
                // so "inst_42" gives 42 and every key in the batch is treated as that definition;
                // a key without a numeric second part makes the index or long.Parse throw.
                string[] deconstructedKey = items[0].Split("_");
                long itemDefId = long.Parse(deconstructedKey[1]);
                List<string> itemInstancesInItemDefinition = getItemInstancesInItemDefinition(itemDefId, existingInstances);
                foreach (string item in items)
                {
                    // Each key is checked against existing instances and names created earlier in
                    // this batch, so two equal keys in one batch do not reuse a name.
                    string newInstanceName = getValidInstanceName(itemDefId, item, itemInstancesInItemDefinition);
                    try
                    {
                        // CreateFolderAsync also returns quietly when the name already exists
                        // under the top-level container, so reaching the next line does not prove
                        // a new row was inserted.
                        await CreateFolderAsync(newInstanceName);
                        itemInstancesInItemDefinition.Add(newInstanceName);
                        result.Add(new Tuple<string, string>(item, newInstanceName));
                    }
                    catch (DavException)
                    {
                        // A failed creation reports no instance name for the item, and the
                        // name is not added to the list of taken names.
                        result.Add(new Tuple<string, string>(item, null));
                    }
                }
            }
            return result;
        }

        private List<string> getItemInstancesInItemDefinition(long itemDefId, IEnumerable<IHierarchyItemAsync> existingInstances)
        {
            List<string> existingInstancesOfDefinition = new List<string>();
            foreach (IHierarchyItemAsync item in existingInstances)
            {
                // Every child must be an ItemInstance; any other item makes this cast throw.
                ItemInstance itemInstance = (ItemInstance) item;
                if (itemInstance.ItemDefinitionId == itemDefId)
                    existingInstancesOfDefinition.Add(itemInstance.Name);
            }
            return existingInstancesOfDefinition;
        }

        private string getValidInstanceName(long itemDefId, string newInstanceName, List<string> existingInstancesInItemDefinition)
        {
            bool inList = false;
            foreach (string item in existingInstancesInItemDefinition)
            {
                // Comparison ignores case, so "Part" clashes with an existing "PART".
                if (item.Equals(newInstanceName, StringComparison.OrdinalIgnoreCase))
                {
                    inList = true;
                    break;
                }
            }
            // On a clash the replacement name comes from the context, built from the names already
            // taken for this definition; without a clash the key is used unchanged.
            if (inList)
                return Context.getNewInstanceNameFormatted(existingInstancesInItemDefinition, itemDefId);
            
            return newInstanceName;
        }
    }
}
