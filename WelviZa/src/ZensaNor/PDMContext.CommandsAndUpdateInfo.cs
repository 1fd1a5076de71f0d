/*
 * Builds parameterized SQLite commands on one lazily opened connection and transaction that are
 * kept in fields. It also turns DAV URL paths into checked repository file paths and resolves
 * revision paths to revision or version items. It rebuilds an item's repository path from the item
 * table, caches a map from property value types to storage columns, and reads the caller's
 * identity from the request. The nested classes hold lock and update results for JSON
 * serialization, and their JsonIgnore attributes keep the PDMFile references out of it.
 */
using ZensaNor;
using com.renvonix.pdm;
using com.objectspace.jgl;
using Microsoft.Data.Sqlite;
using Microsoft.Extensions.Hosting;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Security.Cryptography;
using System.Threading.Tasks;
using WelviZa.Data;
using WelviZa.Database;
using WelviZa.Exception;
using ITHit.Server;
using ITHit.WebDAV.Server;
using ITHit.WebDAV.Server.Paging;
using ITHit.WebDAV.Server.DeltaV;
using ITHit.WebDAV.Server.Class1;
using ITHit.WebDAV.Server.Class2;
using System.Text.Json;
using System.Security.Principal;
using WelviZa;
using ICSharpCode.SharpZipLib.Zip;

namespace ZensaNor
{
	public partial class PDMContext : ContextCoreAsync<IHierarchyItemAsync>
	{
        /// <summary>
        /// The first call opens the connection and starts a ReadUncommitted transaction. Later
        /// calls reuse both fields, so every command made here shares one connection.
        /// </summary>
        private SqliteCommand createNewCommand()
        {

            if (connection == null)
            {
                connection = new SqliteConnection(PDMSafe.ConnectionString);
                connection.Open();

                transaction = (SqliteTransaction)connection.BeginTransaction(System.Data.IsolationLevel.ReadUncommitted);
            }
            SqliteCommand cmd = connection.CreateCommand();
            // A transaction that has been committed or rolled back reports a null Connection, so
            // commands created after that are not enlisted in it.
            if (transaction != null && transaction.Connection != null)
            {
                cmd.Transaction = transaction;

            }
            return cmd;
        }

        private SqliteCommand prepareCommand(string command, params object[] prms)
        {
            if (prms.Length % 2 != 0)
            {
                DavException ex = new DavException(PDMErrors.ZENSANOR_E_INVALID_COUNT_OF_PARAMETERS.ToString());
                throw ex;
            }
            SqliteCommand sqlCommand = createNewCommand();
            sqlCommand.CommandText = command;
            for (int i = 0; i < prms.Length; i += 2)
            {

                // Each even-index entry must be a string name. A null name adds only the error
                // code text to the message, because the null-conditional call yields null and
                // concatenation treats it as empty.
                if (prms[i] is string == false)
                {
                    DavException ex = new DavException(prms[i]?.ToString() + PDMErrors.ZENSANOR_E_INVALID_PARAMETER_NAME.ToString());
                    throw ex;
                }
                sqlCommand.Parameters.AddWithValue((string)prms[i], prms[i + 1]);
            }
            return sqlCommand;
        }

        /// <summary>
        /// Splits on "/", drops empty segments, decodes each segment with EncodeUtil.DecodeUrlPart
        /// and skips the first one, which is the safe id that calculateItemPathAsync prepends. For
        /// example, "/S1/docs/report.txt" maps to RepositoryPath joined with "docs/report.txt".
        /// </summary>
        internal string MapPath(string relativePath)
        {
            string[] pathParts = relativePath.Split(new string[] { "/" }, StringSplitOptions.RemoveEmptyEntries).ToArray();
            string[] actualParts = pathParts.Select(p => EncodeUtil.DecodeUrlPart(p)).ToArray();
            string[] actualParts2 = actualParts.Skip(1).ToArray();
            string mappedPath = Path.Combine(PDMSafe.RepositoryPath, string.Join(Path.DirectorySeparatorChar, actualParts2));
            // The check runs after combining because decoded segments such as ".." or a rooted
            // segment could otherwise point outside RepositoryPath.
            if (!isInsideRepository(mappedPath))
            {
                throw new DavException("Path is outside of the repository: " + relativePath);
            }
            return mappedPath;
        }

        /// <summary>
        /// GetFullPath resolves ".." and relative parts, and an empty value becomes the current
        /// directory. Requiring either an exact match or the base plus a separator rejects a
        /// sibling like "/repo2" for base "/repo". The comparison is ordinal and therefore
        /// case-sensitive.
        /// </summary>
        private bool isInsideRepository(string mappedPath)
        {
            string basePath = Path.GetFullPath(string.IsNullOrEmpty(PDMSafe.RepositoryPath) ? "." : PDMSafe.RepositoryPath);
            string fullPath = Path.GetFullPath(string.IsNullOrEmpty(mappedPath) ? "." : mappedPath);
            string basePrefix = Path.EndsInDirectorySeparator(basePath) ? basePath : basePath + Path.DirectorySeparatorChar;
            return fullPath.Equals(basePath, StringComparison.Ordinal)
                || fullPath.StartsWith(basePrefix, StringComparison.Ordinal);
        }

        /// <summary>
        /// Removes the constituent rows that match this item's ItemId and the given version.
        /// </summary>
        public async Task deleteConstituentsForItem(PDMFile file, int rvrVersion)
        {
            await ExecuteNonQueryAsync
            (
                DBContext.DeleteConstituentByItem(),
                "@ItemID", file.ItemId,
                "@ItemRvrVersion", rvrVersion
            );
        }

        /// <summary>
        /// Describes one item lock. File is excluded from JSON, so only the path, token, new-token
        /// flag and index info are serialized.
        /// </summary>
        public class PdmItemLock
		{
            public string ItemPath { get; set; }
            public string LockToken { get; set; }
            public bool IsNewToken { get; set; }
            public PdmIndexFileInfo ItemInfo { get; set; }
            [System.Text.Json.Serialization.JsonIgnore]
            public PDMFile File { get; set; }
        }

        public class PdmItemLocks
        {
            public PdmItemLock[] ItemLocks { get; set; }
        }

        /// <summary>
        /// Reports an item's reference and version together with its lock token, lock user and lock
        /// origin, all set through the constructor.
        /// </summary>
        public class PdmItemInfo
        {
            public PdmItemInfo(string reference, int version, string token, string lockUser, string lockedFrom)
            {
                Reference = reference;
                Version = version;
                LockToken = token;
                LockUser = lockUser;
                LockedFrom = lockedFrom;
            }
            public string Reference { get; set; }
            public int Version { get; set; }
            public string LockToken { get; set; }
            public string LockUser { get; set; }
            public string LockedFrom { get; set; }
        }

        /// <summary>
        /// Describes a folder and its restore location. The child arrays are left null until they
        /// are assigned.
        /// </summary>
        public class PdmFolderInfo
        {
            public PdmFolderInfo(string reference, string restoreLocation)
            {
                Reference = reference;
                RestoreLocation = restoreLocation;
            }
            public string Reference { get; set; }
            public string RestoreLocation { get; set; }
            public PdmItemInfo[] ChildFilesInfo { get; set; }
            public PdmFolderInfo[] ChildFoldersInfo { get; set; }
        }

        /// <summary>
        /// Failed is the only collection the constructor creates. The arrays and Locks stay null
        /// until they are set, and ProcessedItems is never serialized.
        /// </summary>
        public class PdmServerUpdateInfo
        {
            public bool Success { get; set; }
            public string[] Missing { get; set; }
            public string[] Unauthorized { get; set; }
            public string[] Deleted { get; set; }
            public PdmItemInfo[] Updated { get; set; }
            public PdmItemLocks Locks { get; set; }
            public PdmFolderInfo[] ProcessedFolders { get; set; }
            public Dictionary<string, System.Collections.Generic.IList<string>> Failed { get; set; }
            [System.Text.Json.Serialization.JsonIgnore]
            public PDMFile[] ProcessedItems { get; set; }
            public string[] PurgedItems { get; set; }
            public PdmServerUpdateInfo(bool success)
            {
                Failed = new Dictionary<string, IList<string>>();
                Success = success;
            }
        }

        public class PdmServerInstruction
        {
            public PdmServerInstructionCode Instruction { get; set; }
            public string[] ItemPath { get; set; }
            public string[] TargetItemPath { get; set; }
        };

        /// <summary>
        /// The exact REVISIONS_PATH yields the revisions collection. Otherwise the path is
        /// unescaped, the prefix length is cut off, and spaces and slashes are trimmed. One segment
        /// is looked up as a revision id, and two or more as a revision id followed by a version
        /// name. A lookup with no match returns null.
        /// </summary>
        private async Task<IHierarchyItemAsync> getRevisionFromPathAsync(string path)
        {
            if (PDMRevisions.REVISIONS_PATH.Equals(path))
            {
                return new PDMRevisions(this);
            }
            int revPathLen = PDMRevisions.REVISIONS_PATH.Length;
            path = Uri.UnescapeDataString(path);
            // Remove would throw on a path shorter than the prefix.
            if (path.Length < revPathLen)
                return null;
            string name = System.IO.Path.GetFileName(path);
            string rel = path.Remove(0, revPathLen);
            rel = rel.Trim(new char[] { ' ', '/' });
            if (rel == null)
            {
                return null;
            }
            string[] revParts = rel.Split('/');
            if (revParts.Length == 1)
            {
                // For a single segment the file name of the full path equals that segment, so it
                // serves as the revision id.
                string revId = name;
                string command = DBContext.GetRevisionByRevisonId();
                var rev = await ExecuteRevisionAsync<PDMRevision>(PDMRevisions.REVISIONS_PATH, command, "@RevisionId", revId);
                return rev.FirstOrDefault();
            }
            else
            {
                // Only the first two segments are used. The version is queried under
                // REVISIONS_PATH/rev so the result carries that parent path.
                string rev = revParts[0];
                string n = revParts[1];
                string revPath = PDMRevisions.REVISIONS_PATH + "/" + rev;
                string command = DBContext.GetVersionByNameByRevision();
                var vers = await ExecuteVersionAsync<IHierarchyItemAsync>(revPath, command, "@RevisionId", rev, "@Name", n);
                return vers.FirstOrDefault();
            }
        }

        //Return a distinct path that identifies the item uniquely.  
        // File paths need to begin with the safe id to let calls to this function work
        public async Task<string> calculateItemPathAsync(long itemId)
		{
			//Uses a recursive CTE query to give the path.
			string command = @"WITH ITM as
                                (
                                select ItemId, ParentItemId, Name, Name as Path from item
                                WHERE ItemId = @ItemId
                                UNION ALL
                                SELECT i.ItemId, i.ParentItemId, i.name, CAST(i.Name || '/' || ITM.Path as nvarchar(255)) from Item i
                                INNER JOIN ITM ON ITM.ParentItemId = i.ItemId
                                )
                                SELECT Path FROM ITM WHERE ParentItemId = 1;";
			// The CTE starts at the item and climbs through ParentItemId, prepending each
			// ancestor's name. For a.txt in folder docs whose parent is item 1, the row with
			// ParentItemId 1 holds "docs/a.txt".
			string path = await ExecuteScalarAsync<string>(command, "@ItemId", itemId);

            // The result is "/S/docs/a.txt" for safe id S. MapPath drops that first segment again.
            path = "/" + PDMSafe.SafeId + "/" + path;

            return path;
		}

		/// <summary>
		/// Fills propertyValueTypeToColumnMap once, keyed by PropertyValueTypeId. Types 1, 2, 3 and
		/// 7, and 4 map to the Int, Float, String and Date columns, and any other id maps to
		/// ObjectValue.
		/// </summary>
		public async Task createPropertyValueTypeToColumnMapping()
		{
			// A map that already exists is never rebuilt, so repeated calls cost no query.
			if (propertyValueTypeToColumnMap == null)
			{
				propertyValueTypeToColumnMap = new HashMap();
				string command = DBContext.GetAllPropertyValueType();
				var propVals = await ExecutePropertyValueTypeAsync<IHierarchyItemAsync>(PropertyValueTypes.PROP_VALUE_TYPES_PATH, command);
				for (int i = 0; i < propVals.Count(); i++)
				{
					PropertyValueType pv = (PropertyValueType)propVals[i];
					long propertyvaluetypeid = pv.PropertyValueTypeId;

					switch (propertyvaluetypeid)
					{
						case 1:
							propertyValueTypeToColumnMap.add(pv.PropertyValueTypeId,
									"IntValue");
							break;
						case 2:
							propertyValueTypeToColumnMap.add(pv.PropertyValueTypeId,
									"FloatValue");
							break;
						case 3:
						case 7:
							propertyValueTypeToColumnMap.add(pv.PropertyValueTypeId,
									"StringValue");
							break;
						case 4:
							propertyValueTypeToColumnMap.add(pv.PropertyValueTypeId,
									"DateValue");
							break;
						default:
							propertyValueTypeToColumnMap.add(pv.PropertyValueTypeId,
									"ObjectValue");
							break;
					}
				}
			}
		}

        /// <summary>
        /// Virtual so that a subclass can supply the identity in place of the authenticated request
        /// user.
        /// </summary>
        protected internal virtual string getUserNameFromRequest()
        {
            return User.Identity.Name;
        }

        protected internal virtual string getClientNameFromRequest()
        {
            string strClientName = string.Empty;
            // The client name comes from the custom "ClientName" request header.
            Request.Headers.TryGetValue("ClientName", out strClientName);
            return strClientName;
        }

        /// <summary>
        /// Combines both parts as "user@client", for example "user1@station7". This string
        /// identifies who holds a lock.
        /// </summary>
        protected internal virtual string getLockUserFromRequest()
        {
            string user = getUserNameFromRequest();
            string clientName = getClientNameFromRequest();
            return user + "@" + clientName;
        }
    }
}
