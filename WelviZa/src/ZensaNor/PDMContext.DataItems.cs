/*
 * Turns rows from commands run through prepareCommand into the PDM WebDAV objects, and resolves
 * request paths to those objects. The list readers build one object per row and derive each child
 * path from the trimmed parent path. The single-image readers keep only the last row they read.
 * The get functions walk a path one segment at a time with scalar lookups, then fetch the final
 * item through ExecuteItemAsync. The version readers strip the query string first, and the path
 * dispatchers hand a path to the first getter whose marker it contains.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using ZensaNor.Data;
using WelviZa.Database;
using WelviZa.Data;
using com.renvonix.repository;
using ITHit.Server;
using ITHit.WebDAV.Server;
using ITHit.WebDAV.Server.DeltaV;

namespace ZensaNor
{
	public partial class PDMContext : ContextCoreAsync<IHierarchyItemAsync>, IDisposable, IAsyncDisposable
	{
		#region "Execute data reader functions"

		/// <summary>
		/// Reads all property values returned by the given command.
		/// </summary>
		/// <param name="command"></param>
		/// <param name="prms"></param>
		/// <returns></returns>
		public async Task<IList<PDMItemPropertyValue>> ExecuteItemPropertyValue<T>(string command,
            params object[] prms)
		{
			// Builds one PDMItemPropertyValue per row; the list is empty when the command returns
			// no rows.
			IList<PDMItemPropertyValue> children = new List<PDMItemPropertyValue>();

			await using (DbDataReader reader = await prepareCommand(command, prms).ExecuteReaderAsync())
			{

				while (await reader.ReadAsync())
				{

					// The three ids are unboxed directly as long, so these columns must hold
					// non-null 64-bit integers or the cast throws InvalidCastException.
					long propertyValueId = (long)reader["PropertyValueId"];
					long propertyId = (long)reader["PropertyId"];
					long itemId = (long)reader["ItemId"];

					// Each typed value column is read with as, so a DBNull or a column of another
					// CLR type becomes null instead of throwing.
					PDMItemPropertyValue child = new PDMItemPropertyValue(this, propertyValueId, propertyId, itemId, reader["ObjectValue"] as long?, reader["IntValue"] as int?, reader["FloatValue"] as float?, reader["StringValue"] as string, reader["DateValue"] as DateTime?);
					children.Add(child);
				}

			}

			return  children;
		}

		/// <summary>
		/// Reads all non derived  items in a given Parent path
		/// </summary>
		/// <typeparam name="T"> The type of the items that are created and returned in the list.</typeparam>
		/// <param name="parentPath"></param>
		/// <param name="command"></param>
		/// <param name="prms"></param>
		/// <returns></returns>
		public async Task<IList<T>> ExecuteDataItemAsync<T>(string parentPath, string command, params object[] prms) where T : class, IHierarchyItemAsync
		{
			IList<T> children = new List<T>();

			// Spaces and slashes are stripped from both ends so the path joins with exactly one
			// separator, e.g. " /safe/folder?x=1" becomes "safe/folder?x=1".
			parentPath = parentPath.Trim(new char[] { ' ', '/' });

			// Anything from the first '?' on is a query string, not part of the parent path:
			// "safe/folder?x=1" becomes "safe/folder". The trim runs first, so a slash just before
			// the '?' is kept.
			if (parentPath.Contains("?"))
			{
				parentPath = parentPath.Substring(0, parentPath.IndexOf("?"));
			}

			await using (var reader = await prepareCommand(command, prms).ExecuteReaderAsync())
			{
				int count = 0;
				bool itemSortOrderFound = false;
				bool displayNameQueried = false;
				bool actualInstancePathQueried = false;
				while (await reader.ReadAsync())
				{
					// Optional columns are probed only on the first row, because every row of one
					// result set has the same columns; the flags then hold for the rest of the
					// loop.
					if (count == 0)
					{
						itemSortOrderFound = columnexists(reader, "ItemSortOrder");
						displayNameQueried = columnexists(reader, "DisplayName");
						actualInstancePathQueried = columnexists(reader, "InstancePath");
					}

					long itemId = (long)reader["ItemId"];
					string itemName = reader.GetString(reader.GetOrdinal("Name"));
					// The child path is the parent, the encoded name and a trailing slash, e.g.
					// "safe/folder/<encoded name>/"; TrimStart drops the leading slash when
					// parentPath is empty.
					string path = (parentPath + '/' + EncodeUtil.EncodeUrlPart(itemName) + '/').TrimStart('/');
					// Created and modified are set to the time of reading, not taken from the row.
					DateTime created = DateTime.Now;
					DateTime modified = DateTime.Now;
					long definitionId = (long)reader["ItemDefinitionId"];
					long parentId = (long)reader["ParentItemId"];
					System.IO.FileAttributes attributes = (System.IO.FileAttributes)(reader.GetInt32(reader.GetOrdinal("FileAttributes")));
					// A null ItemGuid becomes Guid.Empty rather than reaching GetGuid, which would
					// throw.
					Guid guid = reader["ItemGuid"] is DBNull ? Guid.Empty : reader.GetGuid("ItemGuid");
					long itemSortOrder = 0;
					if (itemSortOrderFound) {
                        // A null ItemSortOrder reads as 0, the same value used when the column is
                        // absent.
                        itemSortOrder = (!reader.IsDBNull("ItemSortOrder")) ? (long)reader["ItemSortOrder"] : 0;
					}
					string displayName = string.Empty;
					if (displayNameQueried)
					{
						// DisplayName and InstancePath are read with GetString and no null check,
						// so when the column exists its value must be non-null.
						displayName = reader.GetString(reader.GetOrdinal("DisplayName"));
					}

					string actualInstancePath = string.Empty;
					if (actualInstancePathQueried)
					{
						actualInstancePath = reader.GetString(reader.GetOrdinal("InstancePath"));
					}
					
					ItemInstance child = new ItemInstance(this, itemId, parentId, itemName, path, created, modified, attributes, definitionId, itemSortOrder, guid, displayName, actualInstancePath);
					// as T yields null when T cannot hold an ItemInstance, so the caller's T must
					// be ItemInstance or a type it derives from or implements.
					children.Add(child as T);
				}
			}
			return children;
		}

		public async Task<IList<T>>
		ExecuteConstituentsAsync<T>(string parentPath, 
			string command, params object[] prms) 
			where T : class, IHierarchyItemAsync
		{
			// Builds one Constituent per row, pairing an owner file with a constituent file;
			// unlike ExecuteDataItemAsync, it does not cut a query string from parentPath.
			IList<T> children 
				= new List<T>();

			parentPath 
				= parentPath.Trim(
					new char[] { ' ', '/' });

			await using (DbDataReader reader 
				= await prepareCommand(
					command, prms).ExecuteReaderAsync())
			{

				while (await reader.ReadAsync())
				{

					long ownerItemId = (long)reader["ItemId"];	
					long constituentItemId
					    = (long)reader["ConstituentId"];
					long ownerParentItemId
						= (long)reader["ParentItemID"];
					string ownerName 
						= reader.GetString(reader.GetOrdinal("Name"));
					string guid
						= reader["Guid"] as string;
					// The constituent's path puts the constituent id before the owner id, e.g.
					// parentPath "p", constituent 7 and owner 3 give "p/<encoded 7>/3". Only the
					// first id goes through EncodeUrlPart, and no trailing slash is added.
					string path
						= (parentPath + '/' + 
						    EncodeUtil.EncodeUrlPart(
								constituentItemId.ToString()) + '/' 
							+ ownerItemId.ToString()).TrimStart('/');
					DateTime created = DateTime.Now;
					DateTime modified = DateTime.Now;
					string comment 
						= reader["Name"] as string;
					FileAttributes attributes 
						= (FileAttributes)(reader.GetInt32(reader.GetOrdinal("FileAttributes")));
					int templateId = 0;
					
					// The Guid column holds a repository version reference string; its Guid part
					// is parsed once and given to both PDMFile objects.
					var versionReference = RepositoryVersionReference.fromString(guid);
					Guid olvGuid = new Guid(versionReference.Guid.ToString());
					PDMFile ownerfile = new PDMFile(this, ownerItemId, ownerParentItemId,
						ownerName, (parentPath + '/' + EncodeUtil.EncodeUrlPart(ownerName)).TrimStart('/'),
						created, modified, attributes,
						olvGuid, templateId);

					// The constituent file gets the constituent id but takes its parent id, name,
					// path and attributes from the owner row.
					PDMFile childfile = new PDMFile(this, constituentItemId, ownerParentItemId,
						ownerName, (parentPath + '/' + EncodeUtil.EncodeUrlPart(ownerName)).TrimStart('/'),
						created, modified, attributes,
						olvGuid, templateId);

					ZensaNor.Data.Constituent child
						= new ZensaNor.Data.Constituent(this, ownerfile, childfile, 
						guid, path, comment);
					children.Add(child as T);
				}

			}

			return children;
		}

		public async Task<IList<T>>
		ExecuteConstituentOwnerAsync<T>(string parentPath,
			string command, params object[] prms)
			where T : class, IHierarchyItemAsync
		{
			// Builds one ConstituentOwner per row, each wrapping a PDMFile for the owning item.
			IList<T> children 
				= new List<T>();

			parentPath 
				= parentPath.Trim(
					new char[] { ' ', '/' });

			await using (DbDataReader reader 
				= await prepareCommand(
					command, prms).ExecuteReaderAsync())
			{

				while (await reader.ReadAsync())
				{

					// A row with a null ItemId ends reading: that row and every row after it are
					// skipped, and the items gathered so far are returned.
					if (reader["ItemId"] is DBNull)
					{
						break;
					}

					long ownerItemId = (long)reader["ItemId"];	
					long constituentItemId
					    = (long)reader["ConstituentId"];
					long ownerParentItemId
						= (long)reader["ParentItemID"];
					string ownerName 
						= reader.GetString(reader.GetOrdinal("Name"));
					string guid
						= reader["ItemGuid"] as string;
					// The ids are in the reverse order to ExecuteConstituentsAsync, owner id first
					// and then constituent id, e.g. "p/<encoded 3>/7".
					string path
						= (parentPath + '/' + 
						    EncodeUtil.EncodeUrlPart(
								ownerItemId.ToString()) + '/' 
							+ constituentItemId.ToString()).TrimStart('/');
					DateTime created = DateTime.Now;
					DateTime modified = DateTime.Now;
					string comment 
						= reader["Name"] as string;
					FileAttributes attributes 
						= (FileAttributes)(reader.GetInt32(reader.GetOrdinal("FileAttributes")));
					// A null TemplateId becomes 0, the value ExecuteConstituentsAsync always
					// passes.
					int templateId 
					    = (reader["TemplateId"] is DBNull) ? 
					    0 :
					    (int)reader["TemplateId"];
					// ItemGuid arrives as a string and is parsed here; new Guid throws on a null
					// or malformed value.
					var guidObject = new Guid(guid);

					PDMFile owner = new PDMFile(this, ownerItemId, ownerParentItemId,
						ownerName, (parentPath + '/' + EncodeUtil.EncodeUrlPart(ownerName)).TrimStart('/'),
						created, modified, attributes,
						guidObject, templateId);

					ZensaNor.Data.ConstituentOwner child
						= new ZensaNor.Data.ConstituentOwner(this, 
						constituentItemId, owner, path, comment);
					children.Add(child as T);
				}

				// Returning inside the using block still disposes the reader before the task
				// completes.
				return children;
			}
		}

		public async Task<T>
		ExecutePreviewImageItemAsync<T>(string parentPath,
			string command, params object[] prms)
			where T : class, IHierarchyItemAsync
		{
			// Returns at most one preview image: each row replaces the previous one, so the last
			// row wins, and with no rows the result is null.
			ZensaNor.Data.PreviewImage previewImage = null;

			await using (DbDataReader reader = await prepareCommand(command, prms).ExecuteReaderAsync())
			{
				while (await reader.ReadAsync())
				{
					long itemId			= (long)reader["ItemID"];
					long parentItemId	= (long)reader["ParentItemID"];
					long itemDefId		= (long)reader["ItemDefinitionId"];
					long itemCatId		= (long)reader["ItemCategoryId"];
					string itemName 	= reader.GetString(reader.GetOrdinal("Name"));
					string path			= itemName;
					DateTime created	= reader.GetDateTime(reader.GetOrdinal("Created"));
					DateTime modified	= reader.GetDateTime(reader.GetOrdinal("Modified"));
					// A null Image column becomes an empty array, so PreviewImage always receives
					// a byte array from this reader.
					byte[] imageBytes	= reader["Image"] is DBNull ? new byte[0] : (byte[])reader["Image"];
					FileAttributes attributes = (FileAttributes)(reader.GetInt32(reader.GetOrdinal("FileAttributes")));
					Guid guid = (reader["ItemGuid"] is DBNull) ? Guid.Empty : reader.GetGuid("ItemGuid");

					// Create Image Definition
					ItemDefinition definition = new ItemDefinition(this, itemDefId, path, parentPath, itemCatId, new byte[] {}, created, modified);

					// Create Image
					long imageVersionId = -1;	// unspecified
					previewImage = new ZensaNor.Data.PreviewImage(this, itemId, parentItemId, itemName, 
						parentPath, created, modified, attributes, imageBytes, imageVersionId, guid);
					// The definition is attached after construction, with an empty icon array and
					// the item's own name as its path.
					previewImage.Definition = definition;
				}
			}

			// as T gives null when T cannot hold a PreviewImage.
			return previewImage as T;
		}

		public async Task<T>
		ExecutePropertyIconImageAsync<T>(string parentPath,
			string command, params object[] prms)
			where T : class, IHierarchyItemAsync
		{
			// Like the preview reader, keeps only the last row; the icon's path is parentPath
			// unchanged, and the property name fills both name arguments.
			ZensaNor.Data.PropertyIcon propertyIconImage = null;

			await using (DbDataReader reader = await prepareCommand(command, prms).ExecuteReaderAsync())
			{
				while (await reader.ReadAsync())
				{
					long propertyId		= (long)reader["PropertyId"];
					string propertyName = reader.GetString(reader.GetOrdinal("Name"));
					string path			= parentPath;
					long valueTypeId	= (long)reader["ValueType"];
					// A null ItemDef reads as 0.
					long itemDef 		= (!reader.IsDBNull("ItemDef")) ? (long)reader["ItemDef"] : 0;
					string nameSpace	= reader.GetString(reader.GetOrdinal("Namespace"));
					object iconObject	= (!reader.IsDBNull("PropertyIcon")) ? reader["PropertyIcon"] : null;

					// The icon column may arrive as text or binary. Text is UTF-8 encoded, bytes
					// are used as they are, and null or any other type leaves iconBytes null.
					byte[] iconBytes = null;
					if ( iconObject is string )
					{
						iconBytes = System.Text.Encoding.UTF8.GetBytes( (string)iconObject );
					}
					else if ( iconObject is byte[] )
					{
						iconBytes = (byte[])iconObject;
					}

					propertyIconImage = new ZensaNor.Data.PropertyIcon(this, propertyName, path, propertyId, 
						propertyName, valueTypeId, itemDef, nameSpace, iconBytes);
				}
			}

			return propertyIconImage as T;
		}

		public async Task<T>
		ExecuteItemDefinitionIconImageAsync<T>(string parentPath,
			string command, params object[] prms)
			where T : class, IHierarchyItemAsync
		{
			// Same pattern as the property icon reader: the last row wins, the definition name
			// fills both name arguments, and the icon column is converted the same way.
			ZensaNor.Data.ItemDefinitionIcon itemDefinitionIconImage = null;

			await using (DbDataReader reader = await prepareCommand(command, prms).ExecuteReaderAsync())
			{
				while (await reader.ReadAsync())
				{
					long itemDefId		= (long)reader["ItemDefinitionId"];
					string name 		= reader.GetString(reader.GetOrdinal("ItemDefinitionName"));
					string path			= parentPath;
					long itemCategoryId	= (long)reader["ItemCategoryId"];
					object iconObject	= (!reader.IsDBNull("ItemDefinitionIcon")) ? reader["ItemDefinitionIcon"] : null;

					byte[] iconBytes = null;
					if ( iconObject is string )
					{
						iconBytes = System.Text.Encoding.UTF8.GetBytes( (string)iconObject );
					}
					else if ( iconObject is byte[] )
					{
						iconBytes = (byte[])iconObject;
					}

					itemDefinitionIconImage = new ZensaNor.Data.ItemDefinitionIcon(this, name, path, itemDefId, name, itemCategoryId, iconBytes);
				}
			}

			return itemDefinitionIconImage as T;
		}

		public async Task<T>
		ExecuteVersionPreviewImageItemAsync<T>(string parentPath,
			string command, params object[] prms)
			where T : class, IHierarchyItemAsync
		{
			// Like ExecutePreviewImageItemAsync, but it passes the row's VersionId instead of -1,
			// so the image is tied to one version; the guid falls back to Guid.Empty when null.
			ZensaNor.Data.PreviewImage previewImage = null;

			await using (DbDataReader reader = await prepareCommand(command, prms).ExecuteReaderAsync())
			{
				while (await reader.ReadAsync())
				{
					long itemId			= (long)reader["ItemID"];
					long parentItemId	= (long)reader["ParentItemID"];
					long versionId		= (long)reader["VersionId"];
					long versionNo		= (long)reader["VersionNumber"];
					string comment		= reader.GetString(reader.GetOrdinal("Comment"));
					string creatorName	= reader.GetString(reader.GetOrdinal("CreatorDisplayName"));
					Guid olvGuid = (reader["ItemGuid"] is DBNull) ? Guid.Empty : reader.GetGuid("ItemGuid");
					long olvSerial		= (long)reader["SerialNumber"]; 
					string itemName 	= reader.GetString(reader.GetOrdinal("Name"));
					string path			= itemName;
					long itemCatId		= (long)reader["ItemCategoryId"];
					long itemDefId 		= (long)reader["ItemDefinitionId"];
					DateTime created	= reader.GetDateTime(reader.GetOrdinal("Created"));
					DateTime modified	= reader.GetDateTime(reader.GetOrdinal("Modified"));
					// Image is cast directly, so this reader expects a non-null image, while the
					// non-version reader substitutes an empty array.
					byte[] imageBytes		= (byte[])reader["Image"];
					FileAttributes attributes = (FileAttributes)(reader.GetInt32(reader.GetOrdinal("FileAttributes")));

					// Create Image Definition
					ItemDefinition definition = new ItemDefinition(this, itemDefId, path, parentPath, itemCatId, new byte[] {}, created, modified);

					// Create Image
					previewImage = new ZensaNor.Data.PreviewImage(this, itemId, parentItemId, itemName, 
						parentPath, created, modified, attributes, imageBytes, versionId, olvGuid);
					previewImage.Definition = definition;
				}
			}

			return previewImage as T;
		}

		#endregion

		#region "Get function"

		/// <summary >
		/// Gets an item of the safe by its path.
		/// </summary>      
		private async Task<IHierarchyItemAsync> getItemByPathAsync(string path)
		{
			// Resolves a slash-separated path by walking from rootId one segment at a time, each
			// lookup using the previous segment's id as its parent.
			long parentId = rootId;
			string[] names = path.Split('/');

			// Trailing empty segments from a closing slash are skipped, e.g. "a/b/c/" splits to
			// [a, b, c, ""] and last becomes 2; last never drops below 0.
			int last = names.Length - 1;
			while (last > 0 && names[last] == string.Empty)
			{
				last--;
			}

			// Every segment before last is a folder: "a" is looked up under rootId, then "b" under
			// a's id. Empty segments, such as those from doubled slashes, are passed over.
			for (int i = 0; i < last; i++)
			{
				if(!string.IsNullOrEmpty(names[i]))
				{
					object scalarResult = await ExecuteScalarAsync<object>(DBContext.GetItemByNameByParentId(),
							"@Name", EncodeUtil.DecodeUrlPart(names[i]),
							"@Parent", parentId);

					if (scalarResult != null)
					{
						parentId = (long)scalarResult;
					}
					else
					{
						// Any folder that is not found ends the walk with null.
						return null;
					}
				}
			}

			string command = DBContext.GetItemPropertiesByNameByDefinitionByParent();
			// The parent path is rebuilt from the safe id and the folder segments, e.g. SafeId +
			// "/a/b/"; a single-segment path gets only SafeId + "/".
			string parentPath = (last == 0) ?
				this.pdmSafe.SafeId + "/" :
				this.pdmSafe.SafeId + "/" + string.Join("/", names, 0, last) + "/";

			IList<PDMHierarchyItem> list
				= await ExecuteItemAsync<PDMHierarchyItem>(
					parentPath, command,
					"@Name", EncodeUtil.DecodeUrlPart(names[last]),
					"@Parent", parentId
					);

			// The final segment is looked up by name under the last parent id; the result is null
			// when no row matches.
			return list.FirstOrDefault();
		}

		internal async Task<IHierarchyItemAsync> getItemByGuid(string guid)
		{
			// Looks an item up by guid with project id 0 and an empty parent path, returning the
			// first match or null.
			string command = DBContext.GetItemByGuidAndProjectId();
			string parentPath = "";

			IList<PDMHierarchyItem> list
				= await ExecuteItemAsync<PDMHierarchyItem>(
					parentPath, command,
					"@Guid", guid,
					"@ProjectId", 0
					);

			return list.FirstOrDefault();
		}

		public async Task<IHierarchyItemAsync> getRootFolderAsync()
		{
			// The root item is fetched by rootId, with the safe id as its parent path.
			string command = DBContext.GetItemByItemDefinitionByItemId();

			IList<IHierarchyItemAsync> list
				= await ExecuteItemAsync<IHierarchyItemAsync>(
					pdmSafe.SafeId, command,
					"@ItemId", rootId
					);
			return list.FirstOrDefault();
		}
		
		public async Task<IHierarchyItemAsync> getCurrentFolderAsync()
		{
			// Same shape as the root lookup but for currentId, with a different query.
			string command = dbContext.GetItemPropertiesByItem();

			IList<IHierarchyItemAsync> list
				= await ExecuteItemAsync<IHierarchyItemAsync>(
					pdmSafe.SafeId, command,
					"@ItemId", currentId
					);
			return list.FirstOrDefault();
		}

		#endregion

		#region VersionHistory

		private async Task<VersionHistory> readVersionHistoryAsync(string path)
		{
			// Truncate the parameters to get the hierarchy.item.path
			int andIndex = path.IndexOf('&', path.IndexOf('?'));
			// Keeps only the first query parameter, e.g. "f.txt?version=3&x=1" becomes
			// "f.txt?version=3". The path must contain a '?', since IndexOf with a start of -1
			// throws.
			if (andIndex > 0)
			{
				path = path.Remove(andIndex);
			}
			// Everything before '?' is the item path used for the lookup.
			string itemPath = path.Remove(path.IndexOf('?'));
			IHierarchyItemAsync item = await GetHierarchyItemAsync(itemPath);

			if (item != null)
			{
				// The item must be a PDMFile so its ItemId can be read.
				long newItemId = (item as PDMFile).ItemId;
				string sql = DBContext.GetItemVersionDetails();

				IList<IVersionAsync> versionList = await ExecuteVersion(itemPath, sql,
					"@ItemId", newItemId);

				// A history is returned only when at least one version row exists; the
				// VersionHistory keeps the path with its first query parameter.
				if (versionList.Count > 0)
				{
					return new VersionHistory(this, newItemId, path);
				}
			}

			return null;
		}

		private async Task<IVersionAsync> readVersionAsync(string path, bool isRvrVersion)
		{
			// Truncate the parameters to get the hierarchy.item.path
			int andIndex = path.IndexOf('&', path.IndexOf('?'));
			if (andIndex > 0)
			{
				path = path.Remove(andIndex);
			}

			// The version number is whatever follows the last '=', e.g. "3" from
			// "f.txt?version=3"; it is passed to the query as text.
			string versionNum = path.Substring(path.LastIndexOf('=') + 1);
			string itemPath = path.Remove(path.IndexOf('?'));

			PDMFile item;
			// Unlike readVersionHistoryAsync, this encodes the item path with EncodeUrlPart before
			// the lookup.
			item = (PDMFile)(await GetHierarchyItemAsync(EncodeUtil.EncodeUrlPart(itemPath)));
			if(item == null)
			{
				return null;
			}

			// isRvrVersion chooses both the query and its parameter name, so the two must stay
			// paired.
			string sql = (isRvrVersion) ?
				DBContext.GetItemVersionByRvrVersionNo() :
				DBContext.GetItemVersionByVersionNo();

			string parameterName = isRvrVersion ? "@rvrVersionNum" : "@versionNum";

			IList<IVersionAsync> versionList 
				= await ExecuteVersion(itemPath, sql, 
				"@ItemId", item.ItemId, 
				parameterName, versionNum);
			// Returns the first matching version, or null when there is none.
			return versionList.FirstOrDefault();
		}
		#endregion

		#region "Get Methods specific to the type of item being fetched"

		/// <summary>
		/// create and returns a meta data folder or file.
		/// </summary>
		private async Task<IHierarchyItemAsync> getMetadataItemFromPathAsync(string path)
		{
			// Branches are tested in order and the first substring match wins, so a path holding
			// several markers goes to the earliest branch; a path with none returns null.
			if (path.Contains(PDMTemplates.TEMPLATES_PATH))
			{
				return await getMetadataItemFromTemplatePathAsync(path);
			}
			else if (path.Contains(PDMProperties.PROPERTIES_PATH))
			{
				return await getPropertyFromPathAsync(path);
			}
			else if (path.Contains(PDMRevisions.REVISIONS_PATH))
			{
				return await getRevisionFromPathAsync(path);
			}
			else if (path.Contains(ItemCategories.ITEM_CATEGORIES_PATH))
			{
				return await getItemCategoryFromPathAsync(path);
			}
			else if (path.Contains(ItemDefinitions.ITEM_DEFINITIONS_PATH))
			{
				return await getItemDefinitionFromPathAsync(path);
			}
			else if (path.Contains(PropertyValueTypes.PROP_VALUE_TYPES_PATH ))
			{
				return await getPropertyValueTypeFromPathAsync(path);
			}

			return null;
		}
		
		
		/// <summary>
		/// create and returns a data class instance from path.
		/// </summary>
		private async Task<IHierarchyItemAsync> getDataItemFromPathAsync(string path)
		{
			// Uses the same first-match routing for data items; three of the markers are literal
			// strings rather than constants.
			if (path.Contains(ItemInstances.ITEM_INSTANCES_PATH))
			{
				return await getItemInstancesFromPathAsync(path);
			}
			else if (path.Contains(Constituents.CONSTITUENTS_PATH))
			{
				return await getConstituentsAsync(path);
			}
			else if (path.Contains(WhereUsedCollection.WHEREUSED_PATH))
			{
				return await getWhereUsedAsync(path);
			}
			else if (path.Contains(".system/.data/.previewImage"))
			{
				return await getPreviewImageAsync(path);
			}
			else if (path.Contains(Updates.UPDATES_PATH))
			{
				return await getUpdatesAsync(path);
			}
			else if (path.Contains(".system/.data/.propertyIconImage"))
			{
				return await getPropertyIconImageAsync(path);
			}
			else if (path.Contains(".system/.data/.itemDefinitionIconImage"))
			{
				return await getItemDefintiionIconImageAsync(path);
			}

			return null;
		}

		/// <summary>
		/// create and returns a PDM command item by path.
		/// </summary>
		private async Task<IHierarchyItemAsync> getCommandItemFromPath(string path)
		{
			// Only an exact match with the commands path yields the collection itself.
			if (PDMCommands.COMMANDS_PATH.Equals(path))
			{
				return new PDMCommands(this);
			}

			// Any other path is unescaped and its last segment becomes the command name, e.g.
			// "cmds/run%20x" looks up "run x".
			path = Uri.UnescapeDataString(path);
			string commandLookupValue = System.IO.Path.GetFileName(path);

			if (commandLookupValue != null)
			{
				PDMCommands coll = new PDMCommands(this);
				return await coll.newCommand(commandLookupValue);
			}

			return null;
		}

		#endregion
	}
}
