/*
 * Runs SQLite commands through the shared prepareCommand helper and turns the result rows into the
 * objects the WebDAV engine works with: versions, property values, locks, templates, revisions,
 * levels, properties, item categories, item definitions and property value types. Each
 * list-building method opens a reader in a using block, maps named columns of every row to one
 * object, and returns the list, which is empty when the query yields no rows. The tree-building
 * methods give each child a path made from the parent path, a slash, the URL-encoded child name
 * and a trailing slash. The scalar and non-query methods run a command without walking rows, and
 * ExecuteReaderAsync hands its open reader to the caller, who must dispose it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Text;
using System.Threading.Tasks;

using Microsoft.Data.Sqlite;

using ITHit.Server;
using ITHit.WebDAV.Server;
using ITHit.WebDAV.Server.Class2;
using ITHit.WebDAV.Server.DeltaV;

namespace ZensaNor
{
    /// <summary>
    ///     Engine context class. Extends the ContextCoreAsync class, and gives the following new methods
    ///     to the engine :
    ///     
    ///         ExecuteNonQuery, ExecuteNonQueryAsync, ExecuteReaderAsync - These methods execute commands in the database
    ///         ExecuteLockInfo, ExecuteVersion - These methods execute commands and handle the outputted rows
    ///         Execute<T>Async - (where T is a type) returns a list populated with the rows pointed to by the query.
    /// </summary>
    public partial class PDMContext : ContextCoreAsync<IHierarchyItemAsync>
    {

        /// <summary>
        /// Used by the version class to get the list of versions and populate it.
        /// </summary>
        public async Task<IList<IVersionAsync>> ExecuteVersion(string itemPath, string command, params object[] prms)
        {
            // Stays empty when the command returns no rows, so callers get an empty list rather
            // than null.
            IList<IVersionAsync> versions = new List<IVersionAsync>();
            using (SqliteDataReader reader = await prepareCommand(command, prms).ExecuteReaderAsync())
            {
                while (await reader.ReadAsync())
                {
                    // A VersionId of -1 or above is kept as read, and any lower value is replaced
                    // by -1; ItemId on the next line follows the same rule.
                    var itemId = (reader.GetInt32(reader.GetOrdinal("VersionId")) > -1) ? reader.GetInt32(reader.GetOrdinal("VersionId")) : -1;
                    var itemItemId = (reader.GetInt32(reader.GetOrdinal("ItemId")) > -1) ? reader.GetInt32(reader.GetOrdinal("ItemId")) : -1;     
                    var number = reader.GetInt32(reader.GetOrdinal("VersionNumber"));
                    var name = reader.GetString(reader.GetOrdinal("Name"));
                    // SerialNumber is read as an integer but handed to Version as text.
                    var serialNumber = reader.GetInt32(reader.GetOrdinal("SerialNumber")).ToString();
                    // IsDBNull takes the column name here; Content becomes null for a NULL column
                    // instead of throwing from GetString.
                    var content = (!reader.IsDBNull("Content")) ? reader.GetString(reader.GetOrdinal("Content")) : null;
                    var created = reader.GetDateTime(reader.GetOrdinal("Created"));
                    // A NULL RevisionId or RvrVersion becomes -1, so -1 is the "none" value
                    // Version receives for both.
                    var revision = (!reader.IsDBNull("RevisionId")) ? reader.GetInt32(reader.GetOrdinal("RevisionId")) : -1;
                    var rvrVersion = (!reader.IsDBNull("RvrVersion")) ? reader.GetInt32(reader.GetOrdinal("RvrVersion")) : -1;
                    // The version path is the item path plus a query part with the raw number,
                    // e.g. itemPath "docs/a.txt" and VersionNumber 3 give "docs/a.txt?version=3";
                    // itemPath is used exactly as passed.
                    var path = itemPath + "?version=" + number.ToString();
                    // VersionId goes in the first id slot and ItemId in the second;
                    // ExecuteVersionAsync fills the same slots with 0 and ItemId.
                    Version version = new Version(this, itemId, itemItemId, number, rvrVersion, name, path, created, serialNumber, revision, content);
                    versions.Add(version);
                }
            }
            return versions;
        }

        /// <summary>
        /// A helper method which populates the properties collection
        /// </summary>
        public async Task<IList<PropertyValue>> ExecutePropertyValueAsync(string command, params object[] prms)
        {
            List<PropertyValue> properties = new List<PropertyValue>();
            using (SqliteDataReader reader = await prepareCommand(command, prms).ExecuteReaderAsync())
            {
                while (await reader.ReadAsync())
                {
                    var name = reader.GetString(reader.GetOrdinal("Name"));
                    var space = reader.GetString(reader.GetOrdinal("Namespace"));
                    var val = reader.GetString(reader.GetOrdinal("PropVal"));

                    // Spaces and then tildes in the property name are replaced by the alternate
                    // delimiter constants before the name is used; the namespace is left
                    // unchanged.
                    string temp = name.Replace(" ", PROP_WHITESPACE_ALTERNATE_DELIMITER);
                    temp = temp.Replace('~'.ToString(), PROP_TILDE_ALTERNATE_DELIMITER);

                    // The stored value is URL-decoded here, the opposite of ExecutePropertyAsync,
                    // which encodes both name and value.
                    properties.Add(new PropertyValue(new PropertyName(temp, space), EncodeUtil.DecodeUrlPart(val)));
                }
            }
            return properties;
        }

        // Handles item property values when the SP returns the Item,ItemDefinition with the PropertyValue
        public async Task<Dictionary<long, IList<Object>>> ExecuteItemPropertyValuesAsync(string command, params object[] prms)
        {
            // Maps each item id to the list of values read for it; items with no rows get no
            // entry.
            Dictionary<long, IList<Object>> result = new Dictionary<long, IList<Object>>();
            using (SqliteDataReader reader = await prepareCommand(command, prms).ExecuteReaderAsync())
            {
                while (await reader.ReadAsync())
                {
                    // The Item column is read as a 32-bit integer and widened to long for the key.
                    long itemId = reader.GetInt32(reader.GetOrdinal("Item"));
                    long itemDefinitionId = reader.GetInt32(reader.GetOrdinal("ItemDefinitionId"));
                    var name = reader.GetString(reader.GetOrdinal("Name"));
                    var space = reader.GetString(reader.GetOrdinal("Namespace"));
                    var val = reader.GetString(reader.GetOrdinal("PropVal"));

                    IList<Object> valuelist;
                    // The per-item list is created on the first row for that id, and later rows
                    // for the same id are appended in the order the reader returns them.
                    if (!(result.TryGetValue(itemId, out valuelist)))
                    {
                        valuelist = new List<Object>();
                        result.Add(itemId, valuelist);
                    }

                    // Same name substitution and value decoding as ExecutePropertyValueAsync, so
                    // both methods produce matching property names.
                    string temp = name.Replace(" ", PROP_WHITESPACE_ALTERNATE_DELIMITER);
                    temp = temp.Replace('~'.ToString(), PROP_TILDE_ALTERNATE_DELIMITER);
                    PropertyValue property = new PropertyValue(new PropertyName(temp, space), EncodeUtil.DecodeUrlPart(val));

                    // Rows with Item 0 are stored as a Tuple of item definition id and value, all
                    // others as a bare PropertyValue, so the list under key 0 holds tuples and
                    // callers must test the element type. E.g. rows (Item 0, definition 5) and
                    // (Item 7, definition 5) give result[0] = [Tuple(5, value)] and result[7] =
                    // [value].
                    if (itemId == 0)  
                    {
                        Tuple<long, PropertyValue> thisTuple = new Tuple<long, PropertyValue>(itemDefinitionId, property);
                        valuelist.Add(thisTuple);
                    }
                    else
                    {
                        valuelist.Add(property);
                    }

                }
            }
            return result;
        }

        /// <summary>
        /// Builds property values from the Name, Namespace and Default columns, URL-encoding both
        /// name and default value; unlike ExecutePropertyValueAsync it applies no space or tilde
        /// substitution.
        /// </summary>
        public async Task<IList<PropertyValue>> ExecutePropertyAsync(string command, params object[] prms)
        {
            List<PropertyValue> properties = new List<PropertyValue>();
            using (SqliteDataReader reader = await prepareCommand(command, prms).ExecuteReaderAsync())
            {
                while (await reader.ReadAsync())
                {
                    var name = reader.GetString(reader.GetOrdinal("Name"));
                    var space = reader.GetString(reader.GetOrdinal("Namespace"));
                    var val = reader.GetString(reader.GetOrdinal("Default"));

                    properties.Add(new PropertyValue(new PropertyName(EncodeUtil.EncodeUrlPart(name), space), EncodeUtil.EncodeUrlPart(val)));
                }
            }
            return properties;
        }


        /// <summary>
        /// A base execute query command which takes the prepared command, and
        /// 
        /// intantiates it, sets the prms and then executes it.
        /// </summary>
        public T ExecuteScalar<T>(string command, params object[] prms)
        {
            // A NULL result becomes default(T), e.g. 0 for long or null for string; any other
            // value is unboxed directly, so T must match the runtime type SQLite returns, such as
            // long for INTEGER columns.
            object value = prepareCommand(command, prms).ExecuteScalar();
            if (value is DBNull) return default(T); else return (T)value;
        }

        /// <summary>
        /// A base execute query command which takes the prepared command, and
        /// 
        /// intantiates it, sets the prms and then executes it.
        /// </summary>
        public async Task<T> ExecuteScalarAsync<T>(string command, params object[] prms)
        {
            // Same NULL handling and direct cast as ExecuteScalar, but awaited.
            object value = await prepareCommand(command, prms).ExecuteScalarAsync();
            if (value is DBNull) return default(T); else return (T)value;
        }

        /// <summary>
        /// A base execute query command which takes the prepared command, and
        /// 
        /// intantiates it, sets the prms and then executes it.
        /// </summary>
        public void ExecuteNonQuery(string command, params object[] prms)
        {
            // The affected-row count is discarded.
            prepareCommand(command, prms).ExecuteNonQuery();
        }

        public async Task ExecuteNonQueryAsync(string command, params object[] prms)
        {
            await prepareCommand(command, prms).ExecuteNonQueryAsync();
        }

        /// <summary>
        /// Takes ready-built SqliteParameter objects instead of plain values, so their names must
        /// match the placeholders in the command text; passing SqliteParameter arguments selects
        /// this overload over the object one.
        /// </summary>
        public async Task ExecuteNonQueryAsync(string command, params SqliteParameter[] prms)
        {
            // Builds its own command instead of going through prepareCommand, so the parameters
            // are added exactly as given.
            SqliteCommand myCommand = createNewCommand();
            myCommand.CommandText = command;
            myCommand.Parameters.AddRange(prms);
            await myCommand.ExecuteNonQueryAsync();
        }

        /// <summary>
        /// A base execute query command which takes the prepared command, and
        ///
        /// intantiates it, sets the prms and then executes it.
        /// </summary>
        public async Task<SqliteDataReader> ExecuteReaderAsync(CommandBehavior commandBehavior, string command, params object[] prms)
        {
            // The reader is returned open and not disposed here; the caller owns it, and
            // commandBehavior is passed straight to the provider.
            SqliteDataReader reader = await prepareCommand(command, prms).ExecuteReaderAsync(commandBehavior);
            return reader;
        }

        /// <summary>
        /// Get the LockInfo for a given item.
        /// </summary>
        public async Task<List<LockInfo>> ExecuteLockInfo(string command, params object[] prms)
        {
            List<LockInfo> lockInfo = new List<LockInfo>();
            using (SqliteDataReader reader = await prepareCommand(command, prms).ExecuteReaderAsync())
            {
                while (await reader.ReadAsync())
                {
                    LockInfo li = new LockInfo();
                    li.Token = reader.GetString(reader.GetOrdinal("Token"));
                    // A true Shared column means a shared lock; false means exclusive.
                    li.Level = reader.GetBoolean(reader.GetOrdinal("Shared")) ? LockLevel.Shared : LockLevel.Exclusive;
                    li.IsDeep = reader.GetBoolean(reader.GetOrdinal("Deep"));
                    string lockOwner = reader.GetString(reader.GetOrdinal("LockedFrom"));
                    DateTime expires = reader.GetDateTime(reader.GetOrdinal("Expires"));
                    // Expires is compared against UTC now, so it is treated as a UTC time; a lock
                    // expiring at 10:05 read at 10:00 gets a 5-minute timeout, and one already
                    // past gets TimeSpan.Zero rather than a negative span.
                    if (expires <= DateTime.UtcNow) li.TimeOut = TimeSpan.Zero; else li.TimeOut = expires - DateTime.UtcNow; 
                    // Owner is reported as the stored owner, an at sign and the LockedFrom value,
                    // e.g. "user@host".
                    li.Owner = reader.GetString(reader.GetOrdinal("Owner")) + "@" + lockOwner;
                    lockInfo.Add(li);
                }
            }
            return lockInfo;
        }

        /// <summary>
        /// Executes a given SP and populates a list of Items of type T with its results.
        /// </summary>
        /// <param name="parentPath">The urlencoded parent folder path.</param>
        /// <param name="command">SP to execute.</param>
        /// <param name="prms">List of parameters to identify parent folder.</param>
        /// <returns>List of members that can be any class that implements the IHierarchyItemAsync.</returns>
        public async Task<IList<T>> ExecuteTemplateAsync<T>(string parentPath, string command, params object[] prms) where T : class, IHierarchyItemAsync
        {
            IList<T> children = new List<T>();

            using (SqliteDataReader reader = await prepareCommand(command, prms).ExecuteReaderAsync())
            {
                while (await reader.ReadAsync())
                {
                    // Indexing the reader and casting to long requires TemplateId to come back as
                    // a SQLite integer; other storage types would fail the cast.
                    long templateId = (long)reader["TemplateId"];
                    // Templates are created with parent folder id 0.
                    long parentFolderId = 0;
                    string name = reader.GetString(reader.GetOrdinal("Name"));
                    // The parent path is not trimmed here; only a leading slash of the joined
                    // result is removed, so an empty parentPath and name "Parts" give "Parts/".
                    string path = (parentPath + "/" + EncodeUtil.EncodeUrlPart(name) + "/").TrimStart('/');
                    DateTime created = reader.GetDateTime(reader.GetOrdinal("Created"));
                    DateTime modified = reader.GetDateTime(reader.GetOrdinal("Modified"));
                    // Every template is marked Hidden.
                    FileAttributes fileAttributes = FileAttributes.Hidden;

                    PDMTemplate resource = new PDMTemplate(this, templateId, parentFolderId, name, path, created, modified, fileAttributes);
                    // The as cast adds null rather than throwing when T cannot hold a PDMTemplate;
                    // the other tree-building methods below use the same cast.
                    children.Add(resource as T);
                }
            }


            return children;
        }


        /// <summary>
        /// Executes a given SP and populates a list of Items of type T with its results.
        /// </summary>
        /// <param name="parentPath">The urlencoded parent folder path.</param>
        /// <param name="command">SP to execute.</param>
        /// <param name="prms">List of parameters to identify parent folder.</param>
        /// <returns>List of members that can be any class that implements the IHierarchyItemAsync.</returns>
        public async Task<IList<T>> ExecuteRevisionAsync<T>(string parentPath, string command, params object[] prms) where T : class, IHierarchyItemAsync
        {
            IList<T> children = new List<T>();

            using (SqliteDataReader reader = await prepareCommand(command, prms).ExecuteReaderAsync())
            {
                while (await reader.ReadAsync())
                {
                    long revisionId = (long)reader["RevisionId"];
                    long parentFolderId = 0;
                    // A revision has no name column; its numeric id is used as both display name
                    // and path segment, e.g. id 12 under "revs" gives "revs/12/".
                    string name = revisionId.ToString();
                    string path = (parentPath + "/" + EncodeUtil.EncodeUrlPart(revisionId.ToString()) + "/").TrimStart('/');
                    DateTime created = reader.GetDateTime(reader.GetOrdinal("Created"));
                    DateTime modified = reader.GetDateTime(reader.GetOrdinal("Modified"));
                    FileAttributes fileAttributes = FileAttributes.Hidden;

                    // Description is read with GetString, which assumes the column holds text.
                    var descr = reader.GetString(reader.GetOrdinal("Description"));

                    PDMRevision resource = new PDMRevision(this, revisionId, descr, parentFolderId, name, path, created, modified, fileAttributes);
                    children.Add(resource as T);
                }
            }


            return children;
        }

        /// <summary>
        /// Executes a given SP and populates a list of Items of type T with its results.
        /// </summary>
        /// <param name="parentPath">The urlencoded parent folder path.</param>
        /// <param name="command">SP to execute.</param>
        /// <param name="prms">List of parameters to identify parent folder.</param>
        /// <returns>List of members that can be any class that implements the IHierarchyItemAsync.</returns>
        public async Task<IList<T>> ExecuteLevelAsync<T>(string parentPath, string command, params object[] prms) where T : class, IHierarchyItemAsync
        {
            IList<T> children = new List<T>();

            // Spaces and slashes are trimmed from both ends of the parent, e.g. " /root/templates/
            // " becomes "root/templates", and child "Level1" then gets "root/templates/Level1/".
            parentPath = parentPath.Trim(' ', '/');

            using (SqliteDataReader reader = await prepareCommand(command, prms).ExecuteReaderAsync())
            {
                while (await reader.ReadAsync())
                {
                    long levelId = (long)reader["LevelId"];
                    // The level's parent folder id is taken from the TemplateId column.
                    long parentFolderId = (long)reader["TemplateId"];
                    string name = reader.GetString(reader.GetOrdinal("Name"));
                    string path = (parentPath + "/" + EncodeUtil.EncodeUrlPart(name) + "/").TrimStart('/');
                    DateTime created = reader.GetDateTime(reader.GetOrdinal("Created"));
                    DateTime modified = reader.GetDateTime(reader.GetOrdinal("Modified"));
                    FileAttributes fileAttributes = FileAttributes.Hidden;

                    long itemDefinitionId = (long)reader["ItemDefinitionId"];

                    PDMLevel resource = new PDMLevel(this, levelId, parentFolderId, name, path, itemDefinitionId, created, modified, fileAttributes);
                    children.Add(resource as T);
                }
            }


            return children;
        }

    
        /// <summary>
        /// Executes a given SP and populates a list of Items of type T with its results.
        /// </summary>
        /// <param name="parentPath">The urlencoded parent folder path.</param>
        /// <param name="command">SP to execute.</param>
        /// <param name="prms">List of parameters to identify parent folder.</param>
        /// <returns>List of members that can be any class that implements the IHierarchyItemAsync.</returns>
        public async Task<IList<T>> ExecuteVersionAsync<T>(string parentPath, string command, params object[] prms) where T : class, IHierarchyItemAsync
        {
            IList<T> children = new List<T>();

            parentPath = parentPath.Trim(' ', '/');

            using (SqliteDataReader reader = await prepareCommand(command, prms).ExecuteReaderAsync())
            {
                while (await reader.ReadAsync())
                {
                    // Parent item id is always 0 and ItemId fills the second id slot, unlike
                    // ExecuteVersion, which passes VersionId and ItemId.
                    int parentItemId = 0;
                    int itemId = reader.GetInt32(reader.GetOrdinal("ItemId"));
                    var number = reader.GetInt32(reader.GetOrdinal("VersionNumber"));
                    var name = reader.GetString(reader.GetOrdinal("Name"));
                    var serialNumber = reader.GetInt32(reader.GetOrdinal("SerialNumber")).ToString();
                    var content = (!reader.IsDBNull("Content"))?reader.GetString(reader.GetOrdinal("Content")):null;
                    var created = reader.GetDateTime(reader.GetOrdinal("Created"));
                    var revision = (!reader.IsDBNull("RevisionId")) ? reader.GetInt32(reader.GetOrdinal("RevisionId")) : -1;
                    var rvrVersion = (!reader.IsDBNull("RvrVersion")) ? reader.GetInt32(reader.GetOrdinal("RvrVersion")) : -1;
                    // Here the path is built from the version name as a folder segment, not from
                    // the "?version=" form used by ExecuteVersion.
                    var path = (parentPath + "/" + EncodeUtil.EncodeUrlPart(name) + "/").TrimStart('/');
                    Version version = new Version(this, parentItemId, itemId, number, rvrVersion, name, path, created, serialNumber, revision, content);
                    children.Add(version as T);
                }
            }


            return children;
        }



        /// <summary>
        /// Executes a given SP and populates a list of Items of type T with its results.
        /// </summary>
        /// <param name="parentPath">The urlencoded parent folder path.</param>
        /// <param name="command">SP to execute.</param>
        /// <param name="prms">List of parameters to identify parent folder.</param>
        /// <returns>List of members that can be any class that implements the IHierarchyItemAsync.</returns>
        public async Task<IList<T>> ExecutePropertyAsync<T>(string parentPath, string command, params object[] prms) where T : class, IHierarchyItemAsync
        {
            IList<T> children = new List<T>();

            parentPath = parentPath.Trim(' ', '/');
            // Anything from the first question mark on is dropped, e.g. "defs/Part?x=1" becomes
            // "defs/Part", so a query part never ends up inside child paths.
            if (parentPath.Contains("?"))
            {
                parentPath = parentPath.Substring(0, parentPath.IndexOf("?"));
            }

            using (SqliteDataReader reader = await prepareCommand(command, prms).ExecuteReaderAsync())
            {
                int counter = 0;
                bool propertySortOrderFound = false;
                bool displayNameFieldFound = false;

                while (await reader.ReadAsync())
                {
                    // PropertySortOrder and SetAsDisplayName are probed by name, so a result set
                    // without these columns still loads, with defaults of 0 and false.
                    if (counter == 0)
                    {
                        propertySortOrderFound = columnexists(reader, "PropertySortOrder");
                        displayNameFieldFound = columnexists(reader, "SetAsDisplayName");
                    }
                    long id = (long)reader["PropertyId"];
                    string name = reader.GetString(reader.GetOrdinal("Name"));
                    string path = (parentPath + "/" + EncodeUtil.EncodeUrlPart(name) + "/").TrimStart('/');
                    long valueType = (long)reader["ValueType"];
                    long itemDefinitionId = 0;
                    // A NULL ItemDef leaves itemDefinitionId at 0.
                    if (!(reader.IsDBNull("ItemDef")))  itemDefinitionId = (long)reader["ItemDef"];
                    string valueTypeName = (!reader.IsDBNull("PropertyValueTypeName")) 
                                           ? EncodeUtil.EncodeUrlPart(reader.GetString(reader.GetOrdinal("PropertyValueTypeName"))) : null;
                    DateTime created = reader.GetDateTime(reader.GetOrdinal("Created"));
                    DateTime modified = reader.GetDateTime(reader.GetOrdinal("Modified"));
                    string space = reader.GetString(reader.GetOrdinal("Namespace"));
                    // The icon is the raw blob, or null when the column is NULL.
                    byte[] icon = (!reader.IsDBNull("PropertyIcon")) ? (byte[])reader["PropertyIcon"] : null;

                    var AddOnTheFly = (!reader.IsDBNull("AddValuesOnTheFly")) ? reader.GetString(reader.GetOrdinal("AddValuesOnTheFly")) : null;
                    bool AddOnTheFlyBool;
                    // AddValuesOnTheFly is stored as text; bool.TryParse accepts "True" or "false"
                    // in any case, and null or any other text such as "1" yields false.
                    bool.TryParse(AddOnTheFly, out AddOnTheFlyBool);
                    long SortOrder = 0;
                    if (propertySortOrderFound)
                    {
                        // Only read when the column exists; a NULL value gives 0.
                        SortOrder = (!reader.IsDBNull("PropertySortOrder")) ? (long)reader["PropertySortOrder"] : 0;
                    }

                    bool DisplayNameField = false;
                    long DisplayNameFieldLong;
                    if (displayNameFieldFound)
                    {
                        // SetAsDisplayName is text parsed as a number; only a value of 1 sets the
                        // flag, and NULL or text that doesn't parse leaves it false.
                        string DisplayNameFieldString = (!reader.IsDBNull("SetAsDisplayName")) ? reader.GetString(reader.GetOrdinal("SetAsDisplayName")) : null;
                        long.TryParse(DisplayNameFieldString, out DisplayNameFieldLong);
                        DisplayNameField = DisplayNameFieldLong == 1 ? true : false;
                    }

                    PDMProperty resource = new PDMProperty(this, id, name, path, valueType, valueTypeName, itemDefinitionId, created, modified, space, icon, AddOnTheFlyBool, SortOrder, DisplayNameField);
                    children.Add(resource as T);
                }
            }


            return children;
        }

        /// <summary>
        /// Scans the reader's column names with a culture-invariant, case-insensitive comparison;
        /// returns false when the reader has no columns.
        /// </summary>
        private bool columnexists(SqliteDataReader reader, string columnname)
        {
            for (int j = 0; j < reader.FieldCount; j++)
            {
                if (reader.GetName(j).Equals(columnname, StringComparison.InvariantCultureIgnoreCase))
                {
                    return true;
                }
            }
            return false;
        }

        // Populates the item categories
        public async Task<IList<T>> ExecuteItemCategoryAsync<T>(string parentPath, string command, params object[] prms) where T : class, IHierarchyItemAsync
        {
            IList<T> children = new List<T>();

            parentPath = parentPath.Trim(' ', '/');

            using (SqliteDataReader reader = await prepareCommand(command, prms).ExecuteReaderAsync())
            {
                while (await reader.ReadAsync())
                {
                    long itemCategoryId = (long)reader["ItemCategoryId"];
                    // The stored category name is URL-decoded for display and re-encoded for the
                    // path, so a stored encoded name produces the same path segment.
                    string name = EncodeUtil.DecodeUrlPart(reader.GetString(reader.GetOrdinal("ItemCategoryName")));
                    string path = (parentPath + "/" + EncodeUtil.EncodeUrlPart(name) + "/").TrimStart('/');
                    // Categories carry no stored dates; created and modified are the local time at
                    // which the row is read, and the same holds for item definitions and property
                    // value types below.
                    var created = DateTime.Now;
                    var modified = DateTime.Now;

                    ItemCategory resource = new ItemCategory(this, itemCategoryId, name, path, created, modified);
                    children.Add(resource as T);
                }
            }


            return children;
        }
        // Populates the item definitions

        public async Task<IList<T>> ExecuteItemDefinitionAsync<T>(string parentPath, string command, params object[] prms) where T : class, IHierarchyItemAsync
        {
            IList<T> children = new List<T>();

            parentPath = parentPath.Trim(' ', '/');

            // As in ExecutePropertyAsync, a query part is cut from the parent path before child
            // paths are built.
            if (parentPath.Contains("?"))
            {
                parentPath = parentPath.Substring(0, parentPath.IndexOf("?"));
            }

            using (SqliteDataReader reader = await prepareCommand(command, prms).ExecuteReaderAsync())
            {
                while (await reader.ReadAsync())
                {
                    long itemDefinitionId = (long)reader["ItemDefinitionId"];
                    string name = reader.GetString(reader.GetOrdinal("ItemDefinitionName"));
                    // The category id is kept on each definition alongside its name and icon.
                    long itemCategoryId = (long)reader["ItemCategoryId"];
                    string path = (parentPath + "/" + EncodeUtil.EncodeUrlPart(name) + "/").TrimStart('/');
                    // The definition icon is the raw blob, or null for a NULL column.
                    var icon = (!reader.IsDBNull("ItemDefinitionIcon")) ? (byte[])reader["ItemDefinitionIcon"] : null;
                    var created = DateTime.Now;
                    var modified = DateTime.Now;

                    ItemDefinition resource = new ItemDefinition(this, itemDefinitionId, name, path, itemCategoryId, icon, created, modified);
                    children.Add(resource as T);
                }
            }


            return children;
        }

        // Populates the property value types
        public async Task<IList<T>> ExecutePropertyValueTypeAsync<T>(string parentPath, string command, params object[] prms) where T : class, IHierarchyItemAsync
        {
            IList<T> children = new List<T>();

            parentPath = parentPath.Trim(' ', '/');

            using (SqliteDataReader reader = await prepareCommand(command, prms).ExecuteReaderAsync())
            {
                while (await reader.ReadAsync())
                {
                    long propertyValueTypeId = (long)reader["PropertyValueTypeId"];

                    // The type name is decoded for display and re-encoded for the path segment, as
                    // with item categories.
                    string name = EncodeUtil.DecodeUrlPart(reader.GetString(reader.GetOrdinal("PropertyValueTypeName")));
                    string path = (parentPath + "/" + EncodeUtil.EncodeUrlPart(name) + "/").TrimStart('/');
                    var created = DateTime.Now;
                    var modified = DateTime.Now;

                    PropertyValueType resource = new PropertyValueType(this, propertyValueTypeId, name, path, created, modified);
                    children.Add(resource as T);
                }
            }


            return children;
        }

    }
}
