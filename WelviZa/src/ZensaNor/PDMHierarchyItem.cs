/*
 * Abstract base for database-backed WebDAV items: it keeps an item's row data, and it handles
 * custom properties, locks, copy, move, delete and file attributes for derived types. Each
 * operation fetches SQL text from Context.DBContext and runs it through Context with named
 * parameters. Lock checks go through GetActiveLocksAsync, which gathers the item's own locks plus
 * deep locks from every ancestor. Copy, move, delete and attribute changes update the database
 * first and then touch FileSystemItem only while Context.Exception is null. Property and lock
 * changes end by notifying Context.socketService with the item's Path.
 */
using ITHit.WebDAV.Server;
using ITHit.WebDAV.Server.Class1;
using ITHit.WebDAV.Server.Class2;
using ITHit.WebDAV.Server.MicrosoftExtensions;
using ITHit.WebDAV.Server.Paging;
using ZensaNor.Data;
using WelviZa.Exception;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using com.objectspace.jgl;

namespace ZensaNor
{
    /// <summary>
    /// Derived types must supply copy, move and delete, and can use the CopyThisItemAsync,
    /// MoveThisItemAsync and DeleteThisItemAsync helpers for the database side of each.
    /// </summary>
    public abstract class PDMHierarchyItem : IHierarchyItemAsync, ILockAsync, IMsItemAsync
    {
        internal const string SNIPPET = "snippet";
        internal const string ITEMNAME = "ITEMNAME";
        internal const string ITEMID = "ITEMID";
        internal const string ITEM_GUID = "GUID";
		internal const string CURRENT_VERSION = "CURRENT_VERSION";
		internal const string REVISION_ID = "REVISION_ID";
		internal const string REVISION_DESCRIPTION = "REVISION_DESCRIPTION";
		internal const string ITEM_DEFINITION_ID = "ItemDefinitionId";
        internal const string TEMPLATE_ID = "TemplateId";
        internal const string FILE_SIZE = "FILE_SIZE";

        public abstract Task CopyToAsync(IItemCollectionAsync destFolder, string destName, bool deep, MultistatusException multistatus);

        public abstract Task MoveToAsync(IItemCollectionAsync destFolder, string destName, MultistatusException multistatus);

        public abstract Task DeleteAsync(MultistatusException multistatus);

        /// <summary>
        /// Every query, scalar lookup and notification in this class goes through this context.
        /// </summary>
        protected PDMContext Context { get; private set; }

        public long ItemId { get; private set; }

        public string Name { get; private set; }

        /// <summary>
        /// Path can be reassigned, but ItemLevel is derived from it only when initializeItemLevel
        /// runs, so it is not refreshed by a later assignment alone.
        /// </summary>
        public string Path { get; set; }

        public DateTime Created { get; private set; }

        public DateTime Modified { get; private set; }

        public long ParentId { get; private set; }

        /// <summary>
        /// Assigned from outside the constructor; copy, move, delete and SetFileAttributesAsync
        /// call it whenever Context.Exception is null, so it must be set before those run.
        /// </summary>
        internal IPDMFileSystemItem FileSystemItem { get; set; }

        /// <summary>
        /// Number of path segments minus one, or 0 for top-level items and the root.
        /// </summary>
        protected int ItemLevel { get; private set; }

        /// <summary>
        /// Raw attributes as loaded; GetFileAttributesAsync may add Hidden on top of them, and
        /// CopyThisItemAsync passes them on to a copied folder.
        /// </summary>
        public System.IO.FileAttributes fileAttributes;

        public Guid Guid { get; private set; }

        public long TemplateId { get; private set; }

        /// <summary>
        /// Stores the row values as given and then derives ItemLevel, so path must be non-null
        /// here.
        /// </summary>
        public PDMHierarchyItem(PDMContext context,
            long itemId,
            long parentId,
            string name,
            string path,
            DateTime created,
            DateTime modified,
            FileAttributes fileAttributes,
            Guid guid,
            long templateId)
        {
            Context = context;
            ItemId = itemId;
            ParentId = parentId;
            Name = name;
            Path = path;
            Created = created;
            Modified = modified;
            this.fileAttributes = fileAttributes;
            Guid = guid;
            this.TemplateId = templateId;

            // Must follow the Path assignment, because the level is computed from Path.
            initializeItemLevel();
        }

        /// <summary>
        /// Trims slashes at both ends and counts segments: "/a/b/c.txt" gives three parts and level
        /// 2, "/a/" gives one part and level 0, and "/" trims to "" which splits into one empty
        /// part, also level 0.
        /// </summary>
        protected void initializeItemLevel()
        {
            string[] parts = Path.Trim('/').Split('/');
            if (parts.Length >= 2)
                ItemLevel = parts.Length - 1;
            else
                ItemLevel = 0;
        }

        /// <summary>
        /// Items at least two segments deep are looked up by ParentId; shallower items get the root
        /// folder instead.
        /// </summary>
        public async Task<PDMFolder> GetParentAsync()
        {
            string[] parts = Path.Trim('/').Split('/');
            string parentFolderPath = "/";

            if (parts.Length >= 2)
            {
                // Joins the first parts.Length-2 segments and adds a slash, so "/a/b/c" yields
                // "a/" and "/a/b" yields "/"; this string is passed as the path argument of
                // ExecuteItemAsync.
                parentFolderPath = string.Join("/", parts, 0, parts.Length - 2) + "/";
                string commandText = Context.DBContext.GetItemParent();
                var results = await Context.ExecuteItemAsync<PDMFolder>(parentFolderPath, commandText, "@ItemId", ParentId).ConfigureAwait(false);
                // Null when the parent query returns no rows.
                return results.FirstOrDefault();
            }
            else
            {
                // The as cast yields null if the root is not a PDMFolder.
                var root = await Context.getRootFolderAsync().ConfigureAwait(false);
                return root as PDMFolder;
            }


        }

        /// <summary>
        /// The base version ignores names and allprop and returns an empty list;
        /// GetPropertyNamesAsync reads its output, so overriding this also changes what that method
        /// reports.
        /// </summary>
        public virtual async Task<IEnumerable<PropertyValue>> GetPropertiesAsync(IList<PropertyName> names, bool allprop)
        {
            IList<PropertyValue> properties = new List<PropertyValue>();
            
            return properties;
        }
		
		
		

        /// <summary>
        /// Fails with the locked error unless the client holds a token for an active lock. In the
        /// Microsoft namespace only Win32CreationTime and Win32LastModifiedTime are written,
        /// straight to the Created and Modified columns; other names in that namespace are skipped.
        /// Every other namespace goes to SetPropertyAsync. The in-memory Created and Modified
        /// properties are not changed.
        /// </summary>
        public virtual async Task UpdatePropertiesAsync(IList<PropertyValue> setProps, IList<PropertyName> delProps, MultistatusException multistatus)
        {
            await RequireHasTokenAsync().ConfigureAwait(false);

            foreach (PropertyValue prop in setProps)
            {
                 // Exact, case-sensitive comparison against the Microsoft namespace URI.
                 if (prop.QualifiedName.Namespace == "urn:schemas-microsoft-com:")
                {
                    // Values are parsed with en-US rules and converted to UTC; a value
                    // DateTime.Parse cannot read throws FormatException and stops the rest of the
                    // update.
                    if (prop.QualifiedName.Name == "Win32CreationTime")
                        await SetDbFieldAsync("Created", DateTime.Parse(prop.Value, new CultureInfo("en-US")).ToUniversalTime()).ConfigureAwait(false);
                    else if (prop.QualifiedName.Name == "Win32LastModifiedTime")
                        await SetDbFieldAsync("Modified", DateTime.Parse(prop.Value, new CultureInfo("en-US")).ToUniversalTime()).ConfigureAwait(false);
                }
                else
                    await SetPropertyAsync(prop).ConfigureAwait(false);
            }

            // Removals run only after all set operations have finished.
            foreach (PropertyName propertyName in delProps)
            {
                await RemovePropertyAsync(propertyName.Name, propertyName.Namespace);
            }
            // Sent once, after every set and remove has completed.
            await Context.socketService.NotifyUpdatedAsync(Path);

        }

        /// <summary>
        /// Asks for all properties with an empty name list and keeps only their qualified names;
        /// with the base GetPropertiesAsync the result is empty.
        /// </summary>
        public virtual async Task<IEnumerable<PropertyName>> GetPropertyNamesAsync()
        {
            IList<PropertyName> propNames = new List<PropertyName>();
            foreach (PropertyValue prop in await GetPropertiesAsync(new PropertyName[0], true).ConfigureAwait(false))
            {
                propNames.Add(prop.QualifiedName);
            }

            return propNames;
        }

        /// <summary>
        /// Passes when the item has no active locks at all, or when the request carries at least
        /// one of their tokens.
        /// </summary>
        protected async Task RequireHasTokenAsync()
        {
            bool hasLock = await ClientHasTokenAsync().ConfigureAwait(false);
            if (!hasLock)
            {
                DavException exception = new DavException(PDMErrors.ZENSANOR_E_ITEM_LOCKED_EXCEPTION.ToString());

                throw exception;
                
            }
            
        }

        /// <summary>
        /// Same as the full overload, with string.Empty as the lockFrom value.
        /// </summary>
        public async Task<LockResult> LockAsync(LockLevel level, bool isDeep, TimeSpan? timeout, string owner)
        {
            LockResult result = await this.LockAsync(level, isDeep, timeout, owner, string.Empty);
            return result;
        }

        /// <summary>
        /// Conflict checks come first: the item and its ancestors, then, for deep locks, every
        /// descendant. A token is written only after both checks pass. The new token and the
        /// applied timeout are returned to the caller.
        /// </summary>
        public async Task<LockResult> LockAsync(LockLevel level, bool isDeep, TimeSpan? timeout, string owner, string lockFrom)
        {           

            // For a shared request only existing exclusive locks conflict; for an exclusive
            // request any existing lock conflicts.
            bool itemLocked = await ItemHasLockAsync(level == LockLevel.Shared ).ConfigureAwait(false);

            if (itemLocked)
            {
                DavException exception = new DavException(PDMErrors.ZENSANOR_E_ITEM_LOCKED_EXCEPTION.ToString());

                throw exception;
            }

            // Throws a MultistatusException naming the first locked descendant found, so a deep
            // lock is refused if any item below holds a conflicting lock.
            if (isDeep)
                await FindLocksDownAsync(this, level == LockLevel.Shared ).ConfigureAwait(false);

            // Default timeout is 5 minutes.
            if (!timeout.HasValue || timeout == TimeSpan.MaxValue)
                timeout = TimeSpan.FromMinutes(5);
            // A missing or infinite timeout becomes five minutes, so expires is UtcNow plus five
            // minutes in that case, and UtcNow plus the requested span otherwise.
            DateTime expires = DateTime.UtcNow + timeout.Value;

            // The token is a fresh GUID string and is the key later used by refresh and unlock.
            string token = Guid.NewGuid().ToString();
            // The lock row carries item id, token, shared and deep flags, expiry, owner and
            // lockFrom.
            string commandText = Context.DBContext.AddExpirationTime();
            await Context.ExecuteNonQueryAsync(commandText, "@ItemID", ItemId, "@Token", token, "@Shared", level == LockLevel.Shared, "@Deep", isDeep,
                                           "@Expires", expires, "@Owner", owner, "@LockedFrom", lockFrom).ConfigureAwait(false);

            // Records the lock time on the item's own row.
            await UpdateLockUnlockTimeAsync().ConfigureAwait(false);

            await Context.socketService.NotifyLockedAsync(Path);

            return new LockResult(token, timeout.Value);
        }

        /// <summary>
        /// The token may belong to this item's own lock or to a deep lock on an ancestor, since
        /// both are in the active list. An unknown token fails with PRECONDITION_FAILED. The new
        /// timeout is set on the in-memory LockInfo, and only the expiry is updated in the
        /// database, matched by token.
        /// </summary>
        public async Task<RefreshLockResult> RefreshLockAsync(string token, TimeSpan? timeout)
        {
            IEnumerable<LockInfo> locks = await GetActiveLocksAsync().ConfigureAwait(false);
            LockInfo lockInfo = locks
                .FirstOrDefault(l => l.Token == token);

            if (lockInfo == null)
            {
                PDMErrors lockError = PDMErrors.ZENSANOR_E_LOCK_DOESNT_EXIST;
                throw new DavException(lockError.ToString(), DavStatus.PRECONDITION_FAILED);
            }

            // Default timeout is 5 minutes.
                lockInfo.TimeOut = timeout == null || timeout == TimeSpan.MaxValue ? TimeSpan.FromMinutes(5) : (TimeSpan)timeout;
            // With timeout null or MaxValue the lock is extended to UtcNow plus five minutes;
            // otherwise to UtcNow plus the given span.
            DateTime expires = DateTime.UtcNow + (TimeSpan)lockInfo.TimeOut;

            string commandText = Context.DBContext.UpdateExpirationTime();
            await Context.ExecuteNonQueryAsync(commandText, "@Expires", expires, "@Token", token).ConfigureAwait(false);
            await Context.socketService.NotifyLockedAsync(Path);
            // Level, depth and owner are taken from the lock that was found, not from the request.
            return new RefreshLockResult(lockInfo.Level, lockInfo.IsDeep, (TimeSpan)lockInfo.TimeOut, lockInfo.Owner);
        }

        /// <summary>
        /// The token must match some active lock, including an ancestor's deep lock. The delete is
        /// keyed on the token alone, so such a token removes that ancestor lock, while the lock
        /// time is still recorded on this item.
        /// </summary>
        public async Task UnlockAsync(string lockToken)
        {
            IEnumerable<LockInfo> locks = await GetActiveLocksAsync().ConfigureAwait(false);
            if (locks.All(l => l.Token != lockToken))
            {
                throw new DavException(PDMErrors.ZENSANOR_E_LOCK_TOKEN_DOESNT_MATCH.ToString(), DavStatus.PRECONDITION_FAILED);
            }

            await Context.ExecuteNonQueryAsync(Context.DBContext.DeleteLockByToken(), "@Token", lockToken).ConfigureAwait(false);

            await UpdateLockUnlockTimeAsync().ConfigureAwait(false);

            await Context.socketService.NotifyUnLockedAsync(Path);
        }


        /// <summary>
        /// The base version always throws NOT_IMPLEMENTED with PRECONDITION_FAILED; types that
        /// support restore override it.
        /// </summary>
        public virtual async Task<(bool, Dictionary<string, string>)> RestoreAsync()
        {
            throw new DavException(PDMErrors.ZENSANOR_E_NOT_IMPLEMENTED.ToString(), DavStatus.PRECONDITION_FAILED);
        }

        /// <summary>
        /// Like RestoreAsync, this throws NOT_IMPLEMENTED unless overridden.
        /// </summary>
        public virtual async Task<bool> PurgeAsync()
        {
            throw new DavException(PDMErrors.ZENSANOR_E_NOT_IMPLEMENTED.ToString(), DavStatus.PRECONDITION_FAILED);
        }
        

        /// <summary>
        /// Collects all locks on this item, then climbs the parent chain and adds only deep locks
        /// from each ancestor. Each step costs one scalar query plus one lock query.
        /// </summary>
        public async Task<IEnumerable<LockInfo>> GetActiveLocksAsync()
        {
            long entryId = ItemId;
            List<LockInfo> resLocks = new List<LockInfo>();
            resLocks.AddRange(await GetLocksAsync(entryId, false).ConfigureAwait(false));

            // Searching locks in parent items.
            while (true)
            {
                // Replaces entryId with its parent's id; the loop ends only when this query yields
                // 0, so the parent chain must end there.
                entryId = await Context.ExecuteScalarAsync<long>(Context.DBContext.GetParentIdByItem(), "@ItemId", entryId)
                                                                .ConfigureAwait(false);
                if (entryId == 0) break;
                resLocks.AddRange(await GetLocksAsync(entryId, true).ConfigureAwait(false));
            }

            return resLocks;
        }

        /// <summary>
        /// Writes one custom property value for this item. The encoded name is decoded, and its
        /// definition is looked up by name and namespace. An existing value row for this item is
        /// then either inserted or updated. The value type chooses the column. For the ObjectValue
        /// column, names are resolved to item ids under ItemInstances before storing.
        /// </summary>
        protected virtual async Task SetPropertyAsync(PropertyValue prop)
        {
            PDMProperty property = null;
            // Decodes the WebDAV-safe name: "l_0_0_l" becomes a space and "l_0_1_l" becomes "~",
            // so "Partl_0_0_lNo" becomes "Part No".
            string decodedPropertyName = prop.QualifiedName.Name.Replace("l_0_0_l", " ");
            decodedPropertyName = decodedPropertyName.Replace("l_0_1_l", '~'.ToString());

            string commandText = Context.DBContext.GetPDMPropertyByNamespaceAndName();
            var meta = await Context.ExecutePropertyAsync<PDMProperty>(
                                                                        PDMProperties.PROPERTIES_PATH,
                                                                        commandText,
                                                                        "@Name", decodedPropertyName,
                                                                        "@Namespace", prop.QualifiedName.Namespace
                                                                    ).ConfigureAwait(false);

            IList<PDMProperty> pdmPropertyInstance = meta;
            // When several definitions match, only the first is used.
            if (pdmPropertyInstance != null && pdmPropertyInstance.Count > 0)
            {
                property = pdmPropertyInstance[0];
            }

            IList<PDMItemPropertyValue> values = null;
            // Existing values are looked up only for a known definition, so a new definition
            // always takes the insert path.
            if (property != null)
            {
                commandText = Context.DBContext.GetItemPropertyValueByItemAndProperty();
                values = await Context.ExecuteItemPropertyValue<PDMItemPropertyValue>(commandText, "@ItemID", ItemId, "@PropertyId", property.PropertyId).ConfigureAwait(false);
            }

            // The item at ITEM_INSTANCES_PATH must be an ItemInstances; the direct cast on the
            // next line throws otherwise.
            IHierarchyItemAsync itemInstancesInstance = await ((ITHit.Server.ContextAsync<IHierarchyItemAsync>)Context).GetHierarchyItemAsync(ItemInstances.ITEM_INSTANCES_PATH).ConfigureAwait(false);

            ItemInstances itemInstances = (ItemInstances)itemInstancesInstance;

            // This id is the parent under which referenced item names are resolved.
            long itemInstancesItemId = itemInstances.ItemId;

            if (values == null || values.Count == 0)
            {
                // A new definition is created with value type 3, and that type also picks the
                // column for its first value.
                long propValueType = (long)3;
                long propertyID = 0;
                if (property == null)
                {
                    await Context.ExecuteNonQueryAsync(
                                                         Context.DBContext.AddNewMetadata(),
                                                         "@Name", decodedPropertyName,
                                                         "@Namespace", prop.QualifiedName.Namespace,
                                                         "@ValueType", propValueType
                                                     ).ConfigureAwait(false);

                    // Reads the id straight after the metadata insert; this relies on no other
                    // insert happening in between.
                    propertyID = Context.ExecuteScalar<long>(Context.DBContext.GetLastInsertedRowId());
                }
                else
                {
                    propertyID = property.PropertyId;
                }

                if (property != null)
                {
                    propValueType = property.ValueType;
                }

                // Maps the numeric value type to the value column name, which is placed into the
                // command's {0} placeholder.
                HashMap propValues = await Context.getPropertyValueTypeToColumnMap().ConfigureAwait(false);
                string columnName = propValues.get(propValueType) as string;

                string insertItemPropertyValueCommand = Context.DBContext.SetItemInstanceProperty();
                insertItemPropertyValueCommand = string.Format(insertItemPropertyValueCommand, columnName);

                // ObjectValue values are treated as names of items under ItemInstances and stored
                // as their ids.
                if (columnName == "ObjectValue")
                {

                    // For a list like "A, B, X", each trimmed name is looked up; if A is 12, B is
                    // 15 and X is not found, "12,15" is stored, and unknown names are dropped.
                    if (prop.Value.Contains(","))
                    {
                        string[] propValues2 = prop.Value.Split(',');

                        if (propValues2 != null && propValues2.Length > 0)
                        {
                            long itemId = 0;

                            List<long> propValIds = new List<long>();
                            for (int i = 0; i < propValues2.Length; i++)
                            {
                                string cmText = Context.DBContext.GetItemByNameByParentId();
                                itemId = await Context.ExecuteScalarAsync<long>(cmText, "@Name", propValues2[i].Trim(), "@Parent", itemInstancesItemId).ConfigureAwait(false);
                                if (itemId > 0)
                                {
                                    propValIds.Add(itemId);
                                }
                            }

                            string val = null;
                            if (propValIds.Count > 0)
                            {
                                val = String.Join(",", propValIds);
                            }

                            // If no name in the list resolves, no value row is inserted at all.
                            if (val != null)
                            {                               
                                await Context.ExecuteNonQueryAsync(insertItemPropertyValueCommand,
                                                                      "@ItemID", ItemId,
                                                                      "@PropertyID", propertyID,
                                                                      "@PropVal", val
                                                                  ).ConfigureAwait(false);
                            }

                        }
                    }
                    else
                    {
                        string getCommand = Context.DBContext.GetItemByNameByParentId();
                        long itemId = 0;
                        // A blank value skips the lookup and falls through to storing the raw
                        // text.
                        if (string.IsNullOrWhiteSpace(prop.Value) || prop.Value == null)
                        {
                            itemId = 0;
                        }
                        else
                        {
                            itemId = await Context.ExecuteScalarAsync<long>(getCommand, "@Name", prop.Value, "@Parent", itemInstancesItemId).ConfigureAwait(false);
                        }

                        // A resolved name stores the item id; otherwise the raw text is stored
                        // unchanged.
                        if (itemId > 0)
                        {
                            await Context.ExecuteNonQueryAsync(insertItemPropertyValueCommand,
                                                                 "@ItemID", ItemId,
                                                                 "@PropertyID", propertyID,
                                                                 "@PropVal", itemId
                                                             ).ConfigureAwait(false);

                        }
                        else
                        {
                            await Context.ExecuteNonQueryAsync(insertItemPropertyValueCommand,
                                                                  "@ItemID", ItemId,
                                                                  "@PropertyID", propertyID,
                                                                  "@PropVal", prop.Value
                                                              ).ConfigureAwait(false);
                        }

					}
					

				}
				else
				{
					// Non-object columns store the raw text as sent.
					await Context.ExecuteNonQueryAsync(insertItemPropertyValueCommand,
															 "@ItemID", ItemId,
															 "@PropertyID", propertyID,
															 "@PropVal", prop.Value
														 ).ConfigureAwait(false);
				}

			}
			else
			{

                // Only the first existing value row is updated; it is matched by its valueId.
                PDMItemPropertyValue propertyValue = values[0];

                long propValueType = 3;
                if (property != null)
                {
                    propValueType = property.ValueType;
                }

                HashMap propValues = await Context.getPropertyValueTypeToColumnMap().ConfigureAwait(false);

                string columnName = propValues.get(propValueType) as string;

                commandText = Context.DBContext.UpdateItemPropertyValue();
                commandText = String.Format(commandText, columnName);

                // Starts as the raw text and is replaced only when a reference resolves.
                string propVal = prop.Value;

                if (columnName == "ObjectValue")
                {
                    string getCommand = Context.DBContext.GetItemByNameByParentId();
                    long itemId = 0;
                    // Unlike the insert path, a list where no name resolves keeps the raw text
                    // instead of writing nothing; "A, X" with only A as 12 becomes "12".
                    if (propVal.Contains(","))
                    {
                        string[] propValues2 = propVal.Split(',');


                        List<long> propValIds = new List<long>();

                        if (propValues2 != null && propValues2.Length > 0)
                        {
                            for (int i = 0; i < propValues2.Length; i++)
                            {
                                itemId = await Context.ExecuteScalarAsync<long>(getCommand, "@Name", propValues2[i].Trim(), "@Parent", itemInstancesItemId).ConfigureAwait(false);
                                if (itemId > 0)
                                {
                                    propValIds.Add(itemId);
                                }
                            }

                            string val = null;
                            if (propValIds.Count > 0)
                            {
                                val = String.Join(",", propValIds);
                            }

                            if (val != null)
                            {
                                propVal = val;
                            }
                        }
                    }
                    else
                    {
                        // Empty input clears the value to an empty string; a single name becomes
                        // its id if found, and otherwise the raw text stays.
                        if (string.IsNullOrEmpty(prop.Value))
                        {
                            propVal = string.Empty;
                        }
                        else
                        {
                            itemId = await Context.ExecuteScalarAsync<long>(getCommand, "@Name", prop.Value, "@Parent", itemInstancesItemId).ConfigureAwait(false);
                            if (itemId > 0)
                            {
                                propVal = itemId.ToString();
                            }
                        }
                    }
                }

                await Context.ExecuteNonQueryAsync(commandText,
                                                      "@PropVal", propVal,
                                                      "@ValueId", propertyValue.valueId
                                                  ).ConfigureAwait(false);

                // Only after an update, and only when the display-name property is stored as a
                // string on a path under ItemInstances, are references to this instance refreshed;
                // the insert path never triggers it.
                if (decodedPropertyName.Equals("PDM_DisplayName~1~DisplayName")
                    && columnName== "StringValue" && Path.Contains(ItemInstances.ITEM_INSTANCES_NAME))
                {
                    await this.updateReferredInstanceDisplayName();
                }

            }
        }

        /// <summary>
        /// Runs the instance-reference display-name update keyed on this item's id.
        /// </summary>
        protected internal async Task updateReferredInstanceDisplayName()
        {
            string commnadText = Context.DBContext.UpdateInstanceReferenceDisplayName();
            await Context.ExecuteNonQueryAsync(commnadText, "@ItemId", ItemId);
        }

        /// <summary>
        /// Applies the same name decoding as SetPropertyAsync. It then finds this item's value id
        /// for the name and namespace and deletes the value by that id.
        /// </summary>
        protected virtual async Task RemovePropertyAsync(string name, string ns)
        {
            string decodedPropertyName = name.Replace("l_0_0_l", " ");
            decodedPropertyName = decodedPropertyName.Replace("l_0_1_l", '~'.ToString());

            string commandText = Context.DBContext.GetItemPropertyValueByNameByNamespaceByItemId();

            long PropertyValueID = await Context.ExecuteScalarAsync<long>(commandText, "@ItemID", this.ItemId, "@Name", decodedPropertyName, "@Namespace", ns).ConfigureAwait(false);

            commandText = Context.DBContext.DeleteItemPropertyValueByPropertyId();
            await Context.ExecuteNonQueryAsync(commandText, "@PropertyValueId", PropertyValueID).ConfigureAwait(false);
        }

        /// <summary>
        /// Copies this item's row into destFolder as destName, or overwrites destItem's row when it
        /// exists. Either way it then copies all property values from source to destination. It
        /// returns a PDMFolder for a new folder copy and null in every other case.
        /// </summary>
        internal async Task<PDMFolder> CopyThisItemAsync(PDMFolder destFolder, PDMHierarchyItem destItem, string destName)
        {
            PDMFolder createdFolder = null;

            long destID;
            if (destItem == null)
            {
                string commandText = Context.DBContext.CopyItem();
                // -1 is sent as @Identity; the real new id is read back afterwards.
                destID = (long)-1;
                await Context.ExecuteNonQueryAsync(commandText, "@Name", destName, "@Parent", destFolder.ItemId,
                                               "@ItemId", ItemId, "@Identity", destID).ConfigureAwait(false);
                
                // Must run right after the copy insert, so the last inserted id is the new row.
                destID = Context.ExecuteScalar<long>(Context.DBContext.GetLastInsertedRowId());


                await destFolder.UpdateModifiedAsync().ConfigureAwait(false);

                // The returned folder's path is destFolder.Path plus the encoded name plus a
                // trailing slash. Both timestamps are now, attributes and TemplateId come from the
                // source, and Guid comes from destFolder.
                if (this is IFolderAsync)
                    createdFolder = new PDMFolder(Context, destID,
                                                  destFolder.ItemId, destName,
                                               destFolder.Path + EncodeUtil.EncodeUrlPart(destName) + "/",
                                               DateTime.UtcNow, DateTime.UtcNow, fileAttributes,
                                               destFolder.Guid, this.TemplateId);

                // Storage is copied shallowly with a fresh MultistatusException, and only when the
                // database step left no context exception.
                if (Context.Exception == null)
                    await FileSystemItem.CopyToAsync(destFolder, destName, false, new MultistatusException()).ConfigureAwait(false);
            }
            else
            {
                destID = destItem.ItemId;
                string commandText = Context.DBContext.UpdateItemOnCopy();
                await Context.ExecuteNonQueryAsync(commandText, "@SrcID", ItemId, "@DestID", destID).ConfigureAwait(false);
                // Clears the destination's values first, so the copied set replaces them rather
                // than merging with them.
                await Context.ExecuteNonQueryAsync(Context.DBContext.DeleteItemPropertyValue(), "@ItemID", destID).ConfigureAwait(false);
            }

            string copyCommandText = Context.DBContext.AddItemPropertyValueOnCopy();
            await Context.ExecuteNonQueryAsync(copyCommandText, "@SrcID", ItemId, "@DestID", destID).ConfigureAwait(false);

            return createdFolder;
        }

        /// <summary>
        /// Reparents and renames the row in one command. It then touches the modified date of both
        /// the old parent and the destination, and moves storage only when no context exception was
        /// recorded.
        /// </summary>
        internal async Task MoveThisItemAsync(PDMFolder destFolder, string destName, PDMFolder parent)
        {
            string commandText = Context.DBContext.UpdateItemParent();
            await Context.ExecuteNonQueryAsync(commandText, "@ItemID", ItemId, "@Name", destName, "@Parent", destFolder.ItemId).ConfigureAwait(false);
            
            await parent.UpdateModifiedAsync().ConfigureAwait(false);
            await destFolder.UpdateModifiedAsync().ConfigureAwait(false);

            if (Context.Exception == null)
                await FileSystemItem.MoveToAsync(destFolder, destName, new MultistatusException()).ConfigureAwait(false);
        }

        /// <summary>
        /// Resolves the parent before deleting, so its modified date can be updated afterwards.
        /// </summary>
        internal virtual async Task DeleteThisItemAsync()
        {
            PDMFolder parentFolder = await GetParentAsync();
            await DeleteThisItemAsync(parentFolder).ConfigureAwait(false);
        }

        /// <summary>
        /// Deletes the row, then the stored file when no context exception exists; a null
        /// parentFolder only skips the date update.
        /// </summary>
        internal async Task DeleteThisItemAsync(PDMFolder parentFolder)
        {
            await Context.ExecuteNonQueryAsync(Context.DBContext.DeleteItem(), "@ItemID", ItemId).ConfigureAwait(false);
            if (Context.Exception == null)
                await FileSystemItem.DeleteAsync().ConfigureAwait(false);

            if (parentFolder != null)
            {
                await parentFolder.UpdateModifiedAsync().ConfigureAwait(false);
            }
        }

        private async Task<List<LockInfo>> GetLocksAsync(long itemId, bool onlyDeep)
        {
            string commandText;
            if (onlyDeep)
            {
                commandText = Context.DBContext.GetLockByItemByDate();
                return await Context.ExecuteLockInfo(commandText, "@ItemID", itemId, "@Deep", true).ConfigureAwait(false);
            }
            commandText = Context.DBContext.GetTokenByItemByDate();
            return await Context.ExecuteLockInfo(commandText, "@ItemID", itemId).ConfigureAwait(false);
        }

        /// <summary>
        /// Returns the first active lock, inherited ones included, whose owner parses to exactly
        /// this user name, compared case-sensitively; returns null if none matches.
        /// </summary>
        internal async Task<LockInfo> isLockedBy(string user)
        {
            LockInfo result = null;
            IEnumerable<LockInfo> locks = await this.GetActiveLocksAsync().ConfigureAwait(false);
            if (locks != null)
            {
                if (locks.Count() > 0)
                {
                    foreach (LockInfo lck in locks)
                    {
                        (string Username, string LockFromApp) = this.Context.parseLockOwner(lck.Owner);
                        if (Username.Equals(user))
                        {
                            result = lck;
                            break;
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// With locks t1 and t2 active and the client sending t2, this returns true; one matching
        /// token is enough.
        /// </summary>
        internal async Task<bool> ClientHasTokenAsync()
        {
            IEnumerable<LockInfo> locks = await GetActiveLocksAsync().ConfigureAwait(false);
            List<LockInfo> docLocks = locks.ToList();

            if (docLocks.Count == 0)
                return true;

            IList<string> clientLockTokens = Context.Request.GetClientLockTokens();

            return docLocks.Any(il => clientLockTokens.Contains(il.Token));
        }

        /// <summary>
        /// With skipShared false any lock counts; with it true only an exclusive one does, so a
        /// lone shared lock returns false.
        /// </summary>
        protected async Task<bool> ItemHasLockAsync(bool skipShared)
        {
            IEnumerable<LockInfo> locks = await GetActiveLocksAsync().ConfigureAwait(false);
            List<LockInfo> docLocks = locks.ToList();

            if (docLocks.Count == 0)
                return false;

            return !skipShared || docLocks.Any(l => l.Level == LockLevel.Exclusive);
        }

        /// <summary>
        /// Walks descendants depth-first, checking each child before descending into it. The first
        /// locked one raises a MultistatusException holding its path. Every child must be a
        /// PDMHierarchyItem, because the as cast result is used without a null check.
        /// </summary>
        protected static async Task FindLocksDownAsync(IHierarchyItemAsync root, bool skipShared)
        {
            if (root is IFolderAsync folder)
            {
                // Asks for children with no property names and null paging and sort arguments, and
                // walks only the returned Page.
                PageResults pageResults = await folder.GetChildrenAsync(new PropertyName[0], null, null, null).ConfigureAwait(false);
                foreach (IHierarchyItemAsync child in pageResults.Page)
                {
                    PDMHierarchyItem dbchild = child as PDMHierarchyItem;
                    bool hasLock = await dbchild.ItemHasLockAsync(skipShared).ConfigureAwait(false);
                    if (hasLock)
                    {
                        MultistatusException mex = new MultistatusException();
                        DavException exception = new DavException(PDMErrors.ZENSANOR_E_ITEM_LOCKED_EXCEPTION.ToString());

                        mex.AddInnerException(dbchild.Path, exception);
                        throw mex;
                    }

                    await FindLocksDownAsync(child, skipShared).ConfigureAwait(false);
                }
            }
        }

        /// <summary>
        /// Touches the modified date through a command keyed on this item's id.
        /// </summary>
        internal async Task UpdateModifiedAsync()
        {
            await Context.ExecuteNonQueryAsync(Context.DBContext.UpdateItemModifiedDate(), "@ItemId", ItemId).ConfigureAwait(false);
        }

        /// <summary>
        /// Called after both locking and unlocking to record the time on this item's row.
        /// </summary>
        internal async Task UpdateLockUnlockTimeAsync()
        {
            await Context.ExecuteNonQueryAsync(Context.DBContext.UpdateItemLockedUnlockedTime(), "@ItemId", ItemId).ConfigureAwait(false);
        }

        /// <summary>
        /// Empty string when the context has no user.
        /// </summary>
        protected string CurrentUserName
        {
            get
            {
                if (Context.User == null)
                    return string.Empty;
                return Context.User.Identity.Name;
            }
        }

        /// <summary>
        /// The column name is formatted into the SQL text while the value goes in as a parameter,
        /// so columnName must be a real column name.
        /// </summary>
        internal void SetDbField<T>(string columnName, T value)
        {
            string commandText = string.Format(Context.DBContext.UpdateItemDBField(), columnName);
            Context.ExecuteNonQuery(commandText, "@value", value, "@ItemId", ItemId);
        }

        /// <summary>
        /// Async form of SetDbField, shared by the timestamp, attribute and delete-flag setters.
        /// </summary>
        protected async Task SetDbFieldAsync<T>(string columnName, T value)
        {
            string commandText = string.Format(Context.DBContext.UpdateItemDBField(), columnName);
            await Context.ExecuteNonQueryAsync(commandText, "@value", value, "@ItemId", ItemId).ConfigureAwait(false);
        }
        /// <summary>
        /// Names starting with "." are reported as Hidden without changing the stored field; ".git"
        /// with Directory returns Directory|Hidden.
        /// </summary>
        public async Task<FileAttributes> GetFileAttributesAsync()
        {
            if (Name.StartsWith("."))
            {
                return fileAttributes | FileAttributes.Hidden;
            }
            return fileAttributes;
        }

        /// <summary>
        /// Stores the attributes as an int, then applies them to storage when no context exception
        /// exists; the in-memory fileAttributes field is left as it was.
        /// </summary>
        public async Task SetFileAttributesAsync(FileAttributes value)
        {
            await SetDbFieldAsync("FileAttributes", (int)value).ConfigureAwait(false);
            if (Context.Exception == null)
                await FileSystemItem.SetFileStorageAttributesAsync(value).ConfigureAwait(false);
        }

        /// <summary>
        /// Normalizes to one leading slash and cuts at the last slash: "a/b/c/" becomes "/a/b/c"
        /// and then "/a/b", while "/a" or "/" yields an empty string.
        /// </summary>
        protected static string GetParentPath(string path)
        {
            string currentpath = $"/{path.Trim('/')}";
            int pos = currentpath.LastIndexOf("/");
            currentpath = currentpath.Substring(0, pos);
            return currentpath;
        }

        /// <summary>
        /// Writes the flag to the IsDelete column of this item's row.
        /// </summary>
        protected internal async Task MarkThisItemAsDelete(bool value)
        {
            await SetDbFieldAsync("IsDelete", value);
        }

        /// <summary>
        /// Records the given parent id in the PreDeleteParentItemId column.
        /// </summary>
        protected internal async Task SetPreDeleteParentItemId(long preDeleteParentItemId)
        {
            await SetDbFieldAsync("PreDeleteParentItemId", preDeleteParentItemId);
        }

    }
}
