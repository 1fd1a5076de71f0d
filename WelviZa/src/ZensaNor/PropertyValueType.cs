/*
 * Holds one property value type row as a WebDAV item that exposes its id and name. Renames,
 * deletes and name updates are written directly through Context.DBContext commands keyed by
 * PropertyValueTypeId. Unlike PDMProperty, none of them touches a parent modified date.
 * DeleteAsync and MoveToAsync notify socket clients after the database call, and copying and
 * listing property names answer with NOT_IMPLEMENTED.
 */
using WelviZa.Exception;
using com.objectspace.jgl;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.Common;
using System.Threading.Tasks;
using SQLitePCL;
using ITHit.WebDAV.Server;

namespace ZensaNor
{
    public class PropertyValueType : IHierarchyItemAsync
    {
        /// <summary>
        /// Values are kept as passed in and are not refreshed after an update or rename.
        /// </summary>
        public PropertyValueType(PDMContext context, long propertyValueTypeId, string name, string path, DateTime created, DateTime modified)
        {
            Context = context;
            PropertyValueTypeId = propertyValueTypeId;
            Name = name;
            Path = path;
            Created = created;
            Modified = modified;
        }

        protected PDMContext Context { get; set; }

        public long PropertyValueTypeId { get; private set; }

        public string Name { get; private set; }

        public DateTime Modified { get; private set; }

        public DateTime Created { get; private set; }

        public string Path { get; set; }

        public Task CopyToAsync(IItemCollectionAsync destFolder, string destName, bool deep, MultistatusException multistatus)
        {
            var davEx = new DavException(PDMErrors.ZENSANOR_E_NOT_IMPLEMENTED.ToString(), DavStatus.NOT_IMPLEMENTED);
            throw davEx;
        }

        public async Task DeleteAsync(MultistatusException multistatus)
        {
            await DeleteThisItemAsync();

            // The notification runs only after the delete succeeds, since an exception from the
            // delete skips it.
            await Context.socketService.NotifyDeletedAsync(Path);

        }

        public virtual async Task<IEnumerable<PropertyValue>> GetPropertiesAsync(IList<PropertyName> names, bool allprop)
        {
            IList<PropertyValue> properties = new List<PropertyValue>();

            properties.Add(new PropertyValue(new PropertyName("PropertyValueTypeId", "Metadata"), EncodeUtil.EncodeUrlPart(PropertyValueTypeId.ToString())));

            // Name is URL-decoded on output, while the id is URL-encoded.
            properties.Add(new PropertyValue(new PropertyName("Name", "Metadata"), EncodeUtil.DecodeUrlPart(Name)));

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
                String cmdText = Context.DBContext.UpdatePropertyValueTypeName();

                // Only the name changes in the database. destFolder is used only for the
                // notification path.
                await Context.ExecuteNonQueryAsync(cmdText, "@NewName", destName, "@PropertyValueTypeId", PropertyValueTypeId);
            }

            // The notification is sent even when destName is null and nothing was renamed.
            await Context.socketService.NotifyMovedAsync(Path, destFolder.Path + EncodeUtil.EncodeUrlPart(destName));
        }

        public async Task UpdatePropertiesAsync(IList<PropertyValue> setProps, IList<PropertyName> delProps, MultistatusException multistatus)
        {
            try
            {


                List<Pair> sets = new List<Pair>();

                for (int i = 0; i < setProps.Count; i++)
                {
                    // Here "Name" matches in any namespace. Its value goes to column
                    // PropertyValueTypeName, and any other name is ignored.
                    if (setProps[i].QualifiedName.Name == "Name")
                    {
                        sets.Add(new Pair("PropertyValueTypeName", setProps[i].Value));
                    }
                }

                if (sets.Count > 0)
                {
                    String columns = "";
                    List<object> args = new List<object>();

                    for (int i = 0; i < sets.Count; i++)
                    {

                        // A null Value throws here and is rethrown as the wrapped DavException
                        // below.
                        string value = sets[i].second.ToString();

                        // Empty text, or the text "null" in any case, is written as
                        // NULL.
                        value = (value == string.Empty || value.ToUpper() == "NULL" ? null : value);

                        string param = "@Value" + i;

                        // "Length" gives "PropertyValueTypeName=@Value0". "null" or "" gives
                        // "PropertyValueTypeName=NULL" and adds no argument.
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

                    var cmdtext = String.Format(Context.DBContext.UpdatePropertyValueType(), columns);

                    // The id pair goes last and selects the row that UpdatePropertyValueType's {0}
                    // SET list applies to.
                    args.Add("@PropertyValueTypeId");
                    args.Add(PropertyValueTypeId);

                    await Context.ExecuteNonQueryAsync(cmdtext, args.ToArray());

                }

            }
            catch (System.Exception e)
            {
                // Any failure is logged and rethrown as a property-update DavException that wraps
                // the original.
                System.Console.WriteLine(e);

                var davEx = new DavException(PDMErrors.ZENSANOR_E_PROPERTY_UPDATION_FAILED.ToString(), e);
                
                throw davEx;
            }
        }

        /// <summary>
        /// Removes the row only. There is no parent bump, and the notification comes from
        /// DeleteAsync.
        /// </summary>
        internal async Task DeleteThisItemAsync()
        {

            string cmdText = Context.DBContext.DeletePropertyValueType();

            await Context.ExecuteNonQueryAsync(cmdText, "@PropertyValueTypeId", PropertyValueTypeId);
        }

    }
}
