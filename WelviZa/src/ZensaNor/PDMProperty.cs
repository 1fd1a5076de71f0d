/*
 * Holds one property definition row as a WebDAV item, with fields set in the constructor and
 * published as Metadata properties. Changes go straight to the database through Context.DBContext
 * commands: UpdatePropertiesAsync rewrites chosen columns, MoveToAsync renames and DeleteAsync
 * removes the row. Each change that reaches the database also bumps the modified date of the
 * PDMProperties collection found at PDMProperties.PROPERTIES_PATH. MoveToAsync and DeleteAsync
 * notify socket clients after the database call, and copying and listing property names answer
 * with NOT_IMPLEMENTED.
 */
using WelviZa.Exception;
using com.objectspace.jgl;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using System.Threading.Tasks;
using ITHit.WebDAV.Server;
using SQLitePCL;

namespace ZensaNor
{
    public class PDMProperty : IHierarchyItemAsync
    {
        /// <summary>
        /// Values are kept as passed in. Nothing is reread from the database, so after an update or
        /// rename this object still holds its earlier values.
        /// </summary>
        public PDMProperty(PDMContext context, long propertyId, string name, string path, long valueType, string valueTypeName, long itemDefId, DateTime created, DateTime modified, string nameSpace, byte[] propertyIcon, bool addValuesOnTheFly, long propertySortOrder, bool isDisplayName)
        {
            Context = context;
            PropertyId = propertyId;
            Name = name;
            Path = path;
            ValueType = valueType;
            ValueTypeName = valueTypeName;
            ItemDefId = itemDefId;
            Created = created;
            Modified = modified;
            NameSpace = nameSpace;
            PropertyIcon = propertyIcon;
            AddValuesOnTheFly = addValuesOnTheFly;
            PropertySortOrder = propertySortOrder;
            IsDisplayName = isDisplayName;
        }

        protected PDMContext Context { get; set; }

        public long PropertyId { get; private set; }

        public string Name { get; private set; }

        public long ValueType { get; private set; }
        public string ValueTypeName { get; private set; }
        public long ItemDefId { get; private set; }

        /// <summary>
        /// Path is the only property with a public setter. MoveToAsync leaves it unchanged and uses
        /// it as the old path in its notification.
        /// </summary>
        public string Path { get; set; }

        public DateTime Modified { get; private set; }

        public DateTime Created { get; private set; }

        public string NameSpace { get; private set; }

        public byte[] PropertyIcon { get; private set; }

        public bool AddValuesOnTheFly { get; private set; }

        public long PropertySortOrder { get; private set; }

        public bool IsDisplayName { get; private set; }


        public Task CopyToAsync(IItemCollectionAsync destFolder, string destName, bool deep, MultistatusException multistatus)
        {
            var davEx = new DavException(PDMErrors.ZENSANOR_E_NOT_IMPLEMENTED.ToString(), DavStatus.NOT_IMPLEMENTED);
            
            throw davEx;
        }

        public async Task DeleteAsync(MultistatusException multistatus)
        {
            // The row is deleted and the parent bumped before the notification. If either step
            // throws, no deletion is announced.
            await DeleteThisItemAsync();

            await Context.socketService.NotifyDeletedAsync(Path);
        }

        public virtual async Task<IEnumerable<PropertyValue>> GetPropertiesAsync(IList<PropertyName> names, bool allprop)
        {
            IList<PropertyValue> properties = new List<PropertyValue>();

            // Numbers and flags are URL-encoded, while Name and Namespace are passed as they are.
            // Namespace goes through ToString, so a null NameSpace throws.
            properties.Add(new PropertyValue(new PropertyName("PropertyId", "Metadata"), EncodeUtil.EncodeUrlPart(PropertyId.ToString())));

            properties.Add(new PropertyValue(new PropertyName("Name", "Metadata"), Name));

            properties.Add(new PropertyValue(new PropertyName("ValueType", "Metadata"), EncodeUtil.EncodeUrlPart(ValueType.ToString())));
           
            properties.Add(new PropertyValue(new PropertyName("ValueTypeName", "Metadata"), EncodeUtil.EncodeUrlPart(ValueTypeName)));

            properties.Add(new PropertyValue(new PropertyName("ItemDefId", "Metadata"), EncodeUtil.EncodeUrlPart(ItemDefId.ToString())));

            properties.Add(new PropertyValue(new PropertyName("Namespace", "Metadata"), NameSpace.ToString()));

            properties.Add(new PropertyValue(new PropertyName("AddValuesOnTheFly", "Metadata"), EncodeUtil.EncodeUrlPart(AddValuesOnTheFly.ToString())));

            // The icon bytes are returned as UTF-8 text, or as an empty string when there is no
            // icon. This one property uses the PDMProp namespace instead of Metadata.
            properties.Add(new PropertyValue(new PropertyName("PropertyIcon", "PDMProp"), PropertyIcon != null ? System.Text.Encoding.UTF8.GetString(PropertyIcon) : ""));

            // A negative sort order, such as -1, leaves PropertySortOrder out of the result.
            if (PropertySortOrder > -1)
            {
                properties.Add(new PropertyValue(new PropertyName("PropertySortOrder", "Metadata"), EncodeUtil.EncodeUrlPart(PropertySortOrder.ToString())));
            }
           
            properties.Add(new PropertyValue(new PropertyName("SetAsDisplayName", "Metadata"), EncodeUtil.EncodeUrlPart(IsDisplayName.ToString())));

            return properties;
        }

        public virtual Task<PDMProperty> GetPropertyWithNameAsync(string propertyName)
        {
            return null;
        }

        public Task<IEnumerable<PropertyName>> GetPropertyNamesAsync()
        {
            var davEx = new DavException(PDMErrors.ZENSANOR_E_NOT_IMPLEMENTED.ToString(), DavStatus.NOT_IMPLEMENTED);
            
            throw davEx;
        }

        public async Task MoveToAsync(IItemCollectionAsync destFolder, string destName, MultistatusException multistatus)
        {
            if (destName != null)
            {

                // Only the name changes in the database. destFolder is not stored and is used only
                // to build the notification path.
                String cmdText = Context.DBContext.UpdatePDMPropertyName();


                await Context.ExecuteNonQueryAsync(cmdText, "@NewName", destName, "@PropertyId", PropertyId);

                await UpdateParentModifiedAsync();
            }


            // The notification is sent even when destName is null and nothing was renamed. Its new
            // path is destFolder.Path followed by the URL-encoded destName.
            await Context.socketService.NotifyMovedAsync(Path, destFolder.Path + EncodeUtil.EncodeUrlPart(destName));
        }

        public async Task UpdatePropertiesAsync(IList<PropertyValue> setProps, IList<PropertyName> delProps, MultistatusException multistatus)
        {
            try
            {

                // Only Metadata-namespace names are accepted: Name, ValueType, ItemDefId (written
                // to column ItemDef) and AddValuesOnTheFly. Any other name is ignored.
                List<Pair> sets = new List<Pair>();


                for (int i = 0; i < setProps.Count; i++)
                {
                    if (setProps[i].QualifiedName.Name == "Name")
                    {
                        if (setProps[i].QualifiedName.Namespace == "Metadata")
                        {
                            sets.Add(new Pair("Name", setProps[i].Value));//Set Name                       
                        }
                    }
                    if (setProps[i].QualifiedName.Name == "ValueType")
                    {
                        if (setProps[i].QualifiedName.Namespace == "Metadata")
                        {
                            sets.Add(new Pair("ValueType", setProps[i].Value));//Set ValueType
                        }
                    }
                    if (setProps[i].QualifiedName.Name == "ItemDefId")
                    {
                        if (setProps[i].QualifiedName.Namespace == "Metadata")
                        {
                            sets.Add(new Pair("ItemDef", setProps[i].Value));//Set ItemDefId
                        }
                    }
                    if (setProps[i].QualifiedName.Name == "AddValuesOnTheFly")
                    {
                        if (setProps[i].QualifiedName.Namespace == "Metadata")
                        {
                            sets.Add(new Pair("AddValuesOnTheFly", setProps[i].Value));//Set AddValuesOnTheFly
                        }
                    }

                }

                if (sets.Count > 0)
                {
                    String columns = "";
                    List<object> args = new List<object>();

                    for (int i = 0; i < sets.Count; i++)
                    {

                        // A null Value throws here and ends up as the wrapped DavException below.
                        string value = sets[i].second.ToString();

                        // Empty text or the text "null" (any case) clears
                        // the column.
                        value = (value == string.Empty || value.ToUpper() == "NULL" ? null : value);

                        string param = "@Value" + i;

                        // With Name "Width" and ItemDefId "", columns becomes
                        // "Name=@Value0,ItemDef=NULL" and args holds "@Value0","Width".
                        columns = columns + sets[i].first.ToString() + "=" + (value == null ? "NULL" : param);

                        if (value != null)
                        {
                            args.Add(param);
                            args.Add(value);
                        }

                        if (i < sets.Count - 1)
                        {
                            columns += ",";
                        }
                    }

                    // UpdatePDMProperty is a format string whose {0} receives the SET list. The
                    // @PropertyId pair appended next selects the row.
                    var cmdtext = String.Format(Context.DBContext.UpdatePDMProperty(), columns);

                    args.Add("@PropertyId");
                    args.Add(PropertyId);

                    await Context.ExecuteNonQueryAsync(cmdtext, args.ToArray());

                    // This row's modified date is set first, then the parent collection's. Both
                    // are skipped when no accepted name was given.
                    await UpdateModifiedAsync();

                    await UpdateParentModifiedAsync();
                }

            }
            catch (System.Exception e)
            {
                // Any failure is logged and rethrown as a property-update DavException with the
                // original as its inner exception.
                System.Console.WriteLine(e);

                var davEx = new DavException(PDMErrors.ZENSANOR_E_PROPERTY_UPDATION_FAILED.ToString(), e);
                throw davEx;
            }
        }

        /// <summary>
        /// Sends no notification; DeleteAsync adds that after calling this.
        /// </summary>
        internal async Task DeleteThisItemAsync()
        {

            string cmdText = Context.DBContext.DeletePDMProperty();

            await Context.ExecuteNonQueryAsync(cmdText, "@PropertyId", PropertyId);

            await UpdateParentModifiedAsync();
        }

        internal async Task UpdateModifiedAsync()
        {

            string cmdText = Context.DBContext.UpdatePropertyDefinitionModifiedDate();

            await Context.ExecuteNonQueryAsync(cmdText, "@PropertyId", PropertyId);
        }

        /// <summary>
        /// Looks up the collection through the context at the fixed PROPERTIES_PATH, not through
        /// this item's Path. If the item found there is not a PDMProperties, nothing is updated.
        /// </summary>
        internal async Task UpdateParentModifiedAsync()
        {
            IHierarchyItemAsync item = await Context.GetHierarchyItemAsync(PDMProperties.PROPERTIES_PATH);

            PDMProperties folder = item as PDMProperties;

            if (folder != null)
            {
                await folder.UpdateModifiedAsync();
            }

        }
    }
}
