/*
 * Exposes one stored item definition as a WebDAV hierarchy item, working through the SQL helpers
 * on PDMContext. Reading properties merges the stored property values with four Metadata values
 * built from the fields. Updating sorts each incoming property into one of four groups: columns of
 * the definition row, linked property values, a display name flag, and sort orders. It writes each
 * group in turn, then stamps the modified date on this definition and on the ItemDefinitions
 * collection. Delete removes linked rows before the definition row. Move only renames, and copying
 * or listing property names throws NOT_IMPLEMENTED.
 */
using ITHit.WebDAV.Server;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ITHit.Server;
using com.objectspace.jgl;
using WelviZa.Exception;

namespace ZensaNor
{
    public class ItemDefinition : IHierarchyItemAsync
    {
        /// <summary>
        /// The constructor only stores values and touches no database, so the fields keep what the
        /// caller read even after MoveToAsync or UpdatePropertiesAsync change the row.
        /// </summary>
        public ItemDefinition(PDMContext context, long Id, string name, string path, long categoryId, byte[] itemDefIcon, DateTime created, DateTime modified)
        {
            Context = context;

            ItemDefinitionId = Id;
            ItemCategoryId = categoryId;
            ItemDefinitionIcon = itemDefIcon;
            Name = name;
            Path = path;
            Created = created;
            Modified = modified;
        }

        /// <summary>
        /// Every member below reaches the database through Context: it gives the query texts
        /// (DBContext), the execute helpers and the socketService used for change notifications.
        /// </summary>
        protected PDMContext Context { get; set; }

        public long ItemDefinitionId { get; private set; }
        public long ItemCategoryId { get; private set; }
        public string Name { get; private set; }
        public byte[] ItemDefinitionIcon { get; private set; }
        public DateTime Modified { get; private set; }
        public DateTime Created { get; private set; }

        /// <summary>
        /// Path is the only public property with a public setter; DeleteAsync and MoveToAsync pass
        /// it to the socket notifications.
        /// </summary>
        public string Path { get; set; }

        /// <summary>
        /// Copy ignores its arguments and always throws a DavException with NOT_IMPLEMENTED status.
        /// </summary>
        public Task CopyToAsync(IItemCollectionAsync destFolder, string destName, bool deep, MultistatusException multistatus)
        {
            DavException oException = new DavException(PDMErrors.ZENSANOR_E_NOT_IMPLEMENTED.ToString(), DavStatus.NOT_IMPLEMENTED);
            throw oException;
        }

        public async Task DeleteAsync(MultistatusException multistatus)
        {
            // Delete this item
            await DeleteThisItemAsync();
            // The notification is sent only after the rows are deleted and the parent date is
            // stamped; if any of those steps throws, no notification is sent.
            await Context.socketService.NotifyDeletedAsync(Path);
        }

        public virtual async Task<IEnumerable<PropertyValue>> GetPropertiesAsync(IList<PropertyName> names, bool allprop)
        {
            IList<PropertyValue> requestedPropVals = new List<PropertyValue>();

            // The stored values are loaded with the definition id bound to @ItemDefId; propVals
            // below is the same list object, so the Metadata entries are appended to it directly.
            IList<PropertyValue> props = await Context.ExecutePropertyValueAsync(Context.DBContext.GetItemDefinitionProperty(), "@ItemDefId", ItemDefinitionId);
            // Return the requested properties.
            IList<PropertyValue> propVals = props;

            // handle hidden properties
            propVals.Add(new PropertyValue(new PropertyName("ItemDefinitionId", "Metadata"), ItemDefinitionId.ToString()));
            // These Metadata entries are added after the stored values and are always present,
            // whether or not they are stored as properties.
            propVals.Add(new PropertyValue(new PropertyName("ItemCategoryId", "Metadata"), ItemCategoryId.ToString()));
            propVals.Add(new PropertyValue(new PropertyName("Name", "Metadata"), Name));
            // The icon bytes are decoded as UTF-8 text; a null icon gives an empty string.
            propVals.Add(new PropertyValue(new PropertyName("ItemDefinitionIcon", "Metadata"), ItemDefinitionIcon != null ? System.Text.UTF8Encoding.UTF8.GetString(ItemDefinitionIcon) : ""));

            // With allprop the whole merged list is returned and names is ignored.
            if (allprop)
            {
                requestedPropVals = propVals;
            }
            else
            {
                foreach (var propVal in propVals)
                {
                    // Names match on QualifiedName, so name and namespace must both agree; a
                    // requested name with no value produces no entry and no error.
                    if (names.Contains(propVal.QualifiedName))
                        requestedPropVals.Add(propVal);
                }
            }

            return requestedPropVals;
        }

        public virtual Task<PDMProperty> GetPropertyWithNameAsync(string propertyName)
        {
            return null;
        }

        public Task<IEnumerable<PropertyName>> GetPropertyNamesAsync()
        {
            // Always throws a DavException with NOT_IMPLEMENTED status.
            DavException oException = new DavException(PDMErrors.ZENSANOR_E_NOT_IMPLEMENTED.ToString(), DavStatus.NOT_IMPLEMENTED);
            throw oException;
        }

        /// <summary>
        /// Only the name changes in the database; destFolder is used only to build the notification
        /// path. With a null destName the rename and the parent stamp are skipped, but the
        /// notification still runs.
        /// </summary>
        public async Task MoveToAsync(IItemCollectionAsync destFolder, string destName, MultistatusException multistatus)
        {
            if (destName != null)
            {
                string sqlQuery = Context.DBContext.UpdateItemDefinitionName();
                // rename
                await Context.ExecuteNonQueryAsync(sqlQuery, "@NewName", destName, "@ItemDefinitionId", ItemDefinitionId);
                await UpdateParentModifiedAsync();
            }
            // No separator is added, so the new path is destFolder.Path followed directly by the
            // URL-encoded destName.
            await Context.socketService.NotifyMovedAsync(Path, destFolder.Path + EncodeUtil.EncodeUrlPart(destName));
        }

        /// <summary>
        /// Each set property is sorted into one of four lists. Those lists then become a definition
        /// row update, linked value upserts, a display name flag change and sort orders. Deletes
        /// are handled only when no linked values were set. Any failure is wrapped in a
        /// DavException.
        /// </summary>
        public async Task UpdatePropertiesAsync(IList<PropertyValue> setProps, IList<PropertyName> delProps, MultistatusException multistatus)
        {
            try
            {
                // lstItemDef holds column and value pairs for the definition row;
                // lstItemDefPropDef holds stored property names with their new values; the last
                // two hold display name and sort order requests.
                List<Pair> lstItemDef = new List<Pair>();
                List<Pair> lstItemDefPropDef = new List<Pair>();
                List<Pair> lstItemPropDefIsDisplayName = new List<Pair>();
                List<Pair> lstPropSortOrder = new List<Pair>();

                for (int i = 0; i < setProps.Count; i++)
                {
                    // Incoming names carry tokens that stand for a space and a tilde; they are
                    // turned back before any comparison or lookup.
                    string propertyName = setProps[i].QualifiedName.Name.Replace("l_0_0_l", " ");
                    propertyName = propertyName.Replace("l_0_1_l", "~");
                    // A Metadata Name is written to the ItemDefinitionName column.
                    if (propertyName == "Name" && setProps[i].QualifiedName.Namespace == "Metadata")
                    {
                        lstItemDef.Add(new Pair("ItemDefinitionName", setProps[i].Value));
                    }
                    else if (propertyName == "ItemCategoryId" && setProps[i].QualifiedName.Namespace == "Metadata")
                    {
                        lstItemDef.Add(new Pair("ItemCategoryId", setProps[i].Value));
                    }
                    else if (setProps[i].QualifiedName.Namespace != "Metadata" && setProps[i].QualifiedName.Namespace != "PDMSystemProp")
                    {
                        string sqlQueryIfPropertyExists = "SELECT EXISTS(SELECT 1 FROM MtdProperty WHERE Name = @Name)";
                        long isExisting = await Context.ExecuteScalarAsync<long>(sqlQueryIfPropertyExists, "@Name", propertyName);
                        if (isExisting > 0)
                            lstItemDefPropDef.Add(new Pair(propertyName, setProps[i].Value));
                    }
                    else if (propertyName == "SetAsDisplayName" && setProps[i].QualifiedName.Namespace == "Metadata")
                    {
                        lstItemPropDefIsDisplayName.Add(new Pair(propertyName, setProps[i].Value));
                    }
                    else if (propertyName == "PropertySortOrder" && setProps[i].QualifiedName.Namespace == "Metadata")
                    {
                        lstPropSortOrder.Add(new Pair(propertyName, setProps[i].Value));
                    }
                }

                if (lstItemDef.Count > 0)
                {
                    string concateValue = "";
                    List<object> parameters = new List<object> { "@ItemDefinitionId", ItemDefinitionId };
                    //Update the ItemDef
                    for (int i = 0; i < lstItemDef.Count; i++)
                    {
                        string value = lstItemDef[i].second.ToString();
                        // An empty value, or the value "null" in any case, is written as SQL NULL.
                        value = value == string.Empty || value.ToUpper() == "NULL" ? null : value;
                        // The SET list is built with the index i in each parameter name to keep
                        // them unique. For example, Name "Pump" and an empty ItemCategoryId give
                        // "ItemDefinitionName=@Value0,ItemCategoryId=NULL", with parameters
                        // @ItemDefinitionId, id, @Value0, "Pump".
                        concateValue += lstItemDef[i].first.ToString() + "=" + (value == null ? "NULL" : "@Value" + i);
                        if (value != null)
                        {
                            parameters.Add("@Value" + i);
                            parameters.Add(value);
                        }
                        if (i < lstItemDef.Count - 1)
                            concateValue += ",";
                    }
                    // The SET list replaces {0} in the update template from DBContext.
                    string sqlQuery = string.Format(Context.DBContext.UpdateItemDefinitionProperty(), concateValue);
                    await Context.ExecuteNonQueryAsync(sqlQuery, parameters.ToArray());
                }

                // Because of the else below, delProps are acted on only when no linked values were
                // set in this same request.
                if (lstItemDefPropDef.Count > 0)
                {
                    // Update the Item Definition with the associated properties
                    for (int i = 0; i < lstItemDefPropDef.Count; i++)
                    {
                        string sqlquery = Context.DBContext.GetPropertyByPropertyName();
                        // A name that passed the MtdProperty check but finds no rows here is
                        // skipped without error.
                        IList<PDMProperty> propdetails = await Context.ExecutePropertyAsync<PDMProperty>(PDMProperties.PROPERTIES_PATH, sqlquery, "@PropertyName", lstItemDefPropDef[i].first);
                        if (propdetails.Count > 0)
                        {
                            long defPropertyId = propdetails[0].PropertyId;
                            long valueType = propdetails[0].ValueType;

                            // The value type selects the column that holds values of that type;
                            // the insert below splices this name into its column list.
                            HashMap mapValueTypeToColumnName = await Context.getPropertyValueTypeToColumnMap();
                            string columnName = mapValueTypeToColumnName.get(valueType) as string;

                            string sqlQueryIfItemDefinitionPropDefIsExisting = "SELECT COUNT(*) FROM ItemDefPropertyDef WHERE PropertyDefinitionId = @PropertyId AND ItemDefinitionId = @ItemDefinitionId";
                            long existingIndex = await Context.ExecuteScalarAsync<long>(sqlQueryIfItemDefinitionPropDefIsExisting, "@PropertyId", defPropertyId, "@ItemDefinitionId", ItemDefinitionId);
                            // A link row for this definition and property is updated if one
                            // exists; otherwise it is inserted.
                            if (existingIndex > 0)
                            {
                                string sqlUpdateQuery = Context.DBContext.UpdateItemDefPropDefValues();
                                // update the value
                                await Context.ExecuteNonQueryAsync(sqlUpdateQuery, "@ItemDefValue", lstItemDefPropDef[i].second,
                                                                    "@ItemDefinitionId", ItemDefinitionId,
                                                                    "@DefColname", columnName,
                                                                    "@PropertyDefinitionId", defPropertyId);
                                // Sort orders are matched to properties by the same index i; a
                                // property past the end of the PropertySortOrder list keeps its own.
                                if (i < lstPropSortOrder.Count)
                                {
                                    // update the prop sort order
                                    string sortQuery = "UPDATE ItemDefPropertyDef SET PropertySortOrder = @sortOrder WHERE ItemDefPropertyDef.ItemDefinitionId = @ItemDefinitionId \r\n" +
                                                                    "AND ItemDefPropertyDef.PropertyDefinitionId = @PropertyDefinitionId";

                                    await Context.ExecuteNonQueryAsync(sortQuery, "@sortOrder", lstPropSortOrder[i].second,
                                                                      "@ItemDefinitionId", ItemDefinitionId,
                                                                      "@PropertyDefinitionId", defPropertyId);
                                }
                            }
                            else
                            {
                                //insert
                                string sqlInsertQuery = string.Format("INSERT INTO ItemDefPropertyDef(ItemDefinitionId, PropertyDefinitionId, {0})" +
                                                        " VALUES (@ItemDefinitionId, @PropertyId, @ColumnData)", columnName);
                                // The new link row stores the value in the column for its type;
                                // its sort order then follows the same index rule as the update
                                // branch.
                                await Context.ExecuteNonQueryAsync(sqlInsertQuery, "@ItemDefinitionId", ItemDefinitionId, "@PropertyId", defPropertyId, "@ColumnData", lstItemDefPropDef[i].second);
                                if (i < lstPropSortOrder.Count)
                                {
                                    // update the prop sort order
                                    string sortQuery = "UPDATE ItemDefPropertyDef SET PropertySortOrder = @sortOrder WHERE ItemDefPropertyDef.ItemDefinitionId = @ItemDefinitionId \r\n" +
                                                                    "AND ItemDefPropertyDef.PropertyDefinitionId = @PropertyDefinitionId";

                                    await Context.ExecuteNonQueryAsync(sortQuery, "@sortOrder", lstPropSortOrder[i].second,
                                                                      "@ItemDefinitionId", ItemDefinitionId,
                                                                      "@PropertyDefinitionId", defPropertyId);
                                }
                            }
                        }
                    }
                }
                else if (delProps != null && delProps.Count > 0)
                {
                    // Only the first entry of delProps is used; its name is decoded with the same
                    // tokens as the set names.
                    string prop = delProps[0].Namespace;
                    string deletePropName = delProps[0].Name.Replace("l_0_0_l", " ");
                    deletePropName = deletePropName.Replace("l_0_1_l", "~");

                    IList<PDMProperty> properties = await Context.ExecutePropertyAsync<PDMProperty>(Path, Context.DBContext.GetPropertyByNameByNamespace(), "@PropName", deletePropName, "@PropNamespace", prop);
                    // FirstOrDefault takes the first property that matches both name and
                    // namespace.
                    PDMProperty propDetails = properties.FirstOrDefault();
                    //Update the deleted property on ItemDefPropertyDef
                    await Context.ExecuteNonQueryAsync(Context.DBContext.DeleteItemDefPropDefByItemDefByPropId(), "@ItemDefinitionId", ItemDefinitionId, "PropertyId", propDetails.PropertyId);
                }

                /*
                 * For displayname properties
                 */
                //Update the ItemPropertyDef with SetAsDisplayName
                if (lstItemPropDefIsDisplayName.Count > 0)
                {
                    // The value of SetAsDisplayName is itself a property name, decoded like the
                    // others, or the word RemoveDisplayName; only the first such request is used.
                    string propertyName = ((string)lstItemPropDefIsDisplayName[0].second).Replace("l_0_0_l", " ");
                    propertyName = propertyName.Replace("l_0_1_l", "~");

                    string sqlquery = Context.DBContext.GetPropertyByPropertyName();
                    IList<PDMProperty> properties = await Context.ExecutePropertyAsync<PDMProperty>(PDMProperties.PROPERTIES_PATH, sqlquery, "@PropertyName", propertyName);
                    // The request goes on only if the named property exists or the value is
                    // RemoveDisplayName.
                    if (properties.Count > 0 || propertyName.Equals("RemoveDisplayName"))
                    {
                        if (propertyName.Equals("RemoveDisplayName"))
                        {
                            //update all the values to false
                            string sqlQueryIfItemPropDefIsExisting = "SELECT COUNT(*) FROM ItemDefPropertyDef WHERE SetAsDisplayName = @displayNameVal AND ItemDefinitionId = @ItemDefinitionId";
                            // Counts this definition's link rows flagged 1; only if there is at
                            // least one does the update clear the flag on all of them.
                            long displayNameIndex = await Context.ExecuteScalarAsync<long>(sqlQueryIfItemPropDefIsExisting,
                                "@displayNameVal", 1,
                                "@ItemDefinitionId", ItemDefinitionId);
                            if (displayNameIndex > 0)
                            {
                                string sqlUpdateQuery = "UPDATE ItemDefPropertyDef \r\n" +
                                                                "SET SetAsDisplayName = @displayNameVal \r\n" +
                                                                "WHERE ItemDefPropertyDef.ItemDefinitionId = @ItemDefinitionId";
                                if (!string.IsNullOrEmpty(propertyName))
                                {
                                    await Context.ExecuteNonQueryAsync(sqlUpdateQuery,
                                                                        "@displayNameVal", 0,
                                                                        "@ItemDefinitionId", ItemDefinitionId);
                                }
                            }
                        }
                        else
                        {
                            // This branch sets the flag on the named property's row only; it does
                            // not clear flags already set on other rows, so more than one row can
                            // carry 1.
                            long defPropertyId = properties[0].PropertyId;
                            long valueType = properties[0].ValueType;

                            HashMap mapValueTypeToColumnName = await Context.getPropertyValueTypeToColumnMap();
                            string columnName = mapValueTypeToColumnName.get(valueType) as string;

                            //update for specific property
                            string sqlQueryIfItemPropDefIsExisting = "SELECT COUNT(*) FROM ItemDefPropertyDef WHERE PropertyDefinitionId = @PropertyId AND ItemDefinitionId = @ItemDefinitionId";
                            long existingIndex = await Context.ExecuteScalarAsync<long>(sqlQueryIfItemPropDefIsExisting, "@PropertyId", defPropertyId, "@ItemDefinitionId", ItemDefinitionId);
                            if (existingIndex > 0)
                            {
                                string sqlUpdateQuery = "UPDATE ItemDefPropertyDef \r\n" +
                                                                "SET SetAsDisplayName = @isDisplayName \r\n" +
                                                                "WHERE ItemDefPropertyDef.ItemDefinitionId = @ItemDefinitionId \r\n" +
                                                                "AND ItemDefPropertyDef.PropertyDefinitionId = @PropertyDefinitionId";
                                if (!string.IsNullOrEmpty(propertyName))
                                {
                                    await Context.ExecuteNonQueryAsync(sqlUpdateQuery, 
                                                                       "@isDisplayName", 1,
                                                                       "@ItemDefinitionId", ItemDefinitionId,
                                                                       "@DefColname", columnName,
                                                                       "@PropertyDefinitionId", defPropertyId);

                                }
                            }
                            else
                            {
                                //insert
                                string propname = "SetAsDisplayName";
                                // With no link row yet, one is inserted with SetAsDisplayName set
                                // to 1 and no value column filled.
                                string sqlInsertQuery = string.Format("INSERT INTO ItemDefPropertyDef(ItemDefinitionId, PropertyDefinitionId, {0})" +
                                                        " VALUES (@ItemDefinitionId, @PropertyId, @ColumnData)", propname);
                                await Context.ExecuteNonQueryAsync(sqlInsertQuery, 
                                                                   "@ItemDefinitionId", ItemDefinitionId, 
                                                                   "@PropertyId", defPropertyId, 
                                                                   "@ColumnData", 1);
                            }
                        }
                    }
                }

                // Both dates are stamped even when no property was recognised, first this
                // definition's and then the collection's.
                await UpdateModifiedAsync();
                await UpdateParentModifiedAsync();
            }
            catch (System.Exception e)
            {
                // The error is written to the console and thrown again as a DavException with the
                // original as inner exception; statements already run are not undone here.
                System.Console.WriteLine(e);
                DavException oException = new DavException(PDMErrors.ZENSANOR_E_PROPERTY_UPDATION_FAILED.ToString(), e);
                throw oException;
            }
        }

        internal async Task DeleteThisItemAsync()
        {
            // The linked ItemDefPropertyDef rows go first, so none is left pointing at the removed
            // definition row.
            await Context.ExecuteNonQueryAsync(Context.DBContext.DeleteItemDefPropertyDefByItemDefinition(), "@ItemDefinitionId", ItemDefinitionId);
            await Context.ExecuteNonQueryAsync(Context.DBContext.DeleteItemDefinition(), "@ItemDefinitionId", ItemDefinitionId);

            await UpdateParentModifiedAsync();
        }

        internal async Task UpdateModifiedAsync()
        {
            // Stamps this definition's own modified date.
            await Context.ExecuteNonQueryAsync(Context.DBContext.UpdateItemDefinitionModifiedDate(), "@ItemDefinitionId", ItemDefinitionId);
        }

        internal async Task UpdateParentModifiedAsync()
        {
            // Update Item collection
            var ItemDefs = await Context.GetHierarchyItemAsync(ItemDefinitions.ITEM_DEFINITIONS_PATH) as ItemDefinitions;
            if (ItemDefs != null)
                await ItemDefs.UpdateModifiedAsync();
        }
    }
}
