using System;
using System.IO;
using System.Net.Http.Headers;
using System.Text.Json;
using Microsoft.AspNetCore.WebUtilities;
using System.Threading.Tasks;
using System.Collections.Generic;
using ITHit.WebDAV.Server.Paging;
using ITHit.WebDAV.Server;
using com.renvonix.pdm;
using ZensaNor.Data;

namespace ZensaNor
{
    /// <summary>
    /// Represents folder with commands.
    /// </summary>
    public class PDMCommands : PDMCollection
    {
        /// <summary>
        /// Command name to lock online items.
        /// </summary>
        public const string PdmLockItemsCommand = "PdmLockItemsCommand";

        /// <summary>
        /// Command name to unlock online items.
        /// </summary>
        public const string PdmUnlockItemsCommand = "PdmUnlockItemsCommand";

        /// <summary>
        /// Command name to checkout online items.
        /// </summary>
        public const string PdmCheckoutItemsCommand = "PdmCheckoutItemsCommand";

        /// <summary>
        /// Command name to lock and checkout online items.
        /// </summary>
        public const string PdmLockAndCheckoutItemsCommand = "PdmLockAndCheckoutItemsCommand";

        /// <summary>
        /// Command name to download online files.
        /// </summary>
        public const string PdmBulkDownloadCommand = "PdmBulkDownloadCommand";

        /// <summary>
        /// Command name to download versions of online files.
        /// </summary>
        public const string PdmBulkDownloadVersionsCommand = "PdmBulkDownloadVersionsCommand";

        /// <summary>
        /// Command name to upload files to server.
        /// </summary>
        public const string PdmBulkUploadCommand = "PdmBulkUploadCommand";

        /// <summary>
        /// Command name to upload file to server.
        /// </summary>
        public const string PdmFileUploadCommand = "PdmFileUploadCommand";

        /// <summary>
        /// Command name to delete current repository safe.
        /// </summary>
        public const string PdmDeleteSafeCommand = "PdmDeleteSafeCommand";

        /// <summary>
        /// Command name to restore files versions.
        /// </summary>
        public const string PdmRestoreVersionsCommand = "PdmRestoreVersionsCommand";

        /// <summary>
        /// Command name to restore items.
        /// </summary>
        public const string PdmRestoreItemsCommand = "PdmRestoreItemsCommand";

        /// <summary>
        /// Command name to ge items original path.
        /// </summary>
        public const string PdmItemsOriginalPathCommand = "PdmItemsOriginalPathCommand";

        /// <summary>
        /// Command name to purge items.
        /// </summary>
        public const string PdmPurgeItemsCommand = "PdmPurgeItemsCommand";

        /// <summary>
        /// Command name to get folder index.
        /// </summary>
        public const string PdmGetFolderIndexCommand = "PdmGetFolderIndexCommand";

        /// <summary>
        /// Command name to get whether folder was modified since given time.
        /// </summary>
        public const string PdmGetFolderModifiedSinceCommand = "PdmGetFolderModifiedSinceCommand";

        /// <summary>
        /// Command name to get when item was modified since last time.
        /// </summary>
        public const string PdmGetFolderModifiedTimeSinceCommand = "PdmGetFolderModifiedTimeSinceCommand";

        /// <summary>
        /// Command name to get preview image of file.
        /// </summary>
        public const string PdmGetPreviewImageCommand = "PdmGetPreviewImageCommand";

        /// <summary>
        /// Command name to get property definition icon.
        /// </summary>
        public const string PdmGetPropertyDefinitionIconCommand = "PdmGetPropertyDefinitionIconCommand";

        /// <summary>
        /// Command name to get item definition icon.
        /// </summary>
        public const string PdmGetItemDefinitionIconCommand = "PdmGetItemDefinitionIconCommand";

        /// <summary>
        /// Command name to update items properties.
        /// </summary>
        public const string PdmUpdateItemsPropertiesCommand = "PdmUpdateItemsPropertiesCommand";

        /// <summary>
        /// Command name to get metadata.
        /// </summary>
        public const string PdmGetMetadataCommand = "PdmGetMetadataCommand";

        /// <summary>
        /// Command name to create items.
        /// </summary>
        public const string PdmCreateItemsCommand = "PdmCreateItemsCommand";
        
        /// <summary>
        /// Command name to delete items
        /// </summary>
        public const string PdmDeleteItemsCommand = "PdmDeleteItemsCommand";

        /// <summary>
        /// Command name to get constituents info.
        /// </summary>
        public const string PdmGetItemsConstituentsCommand = "PdmGetItemsConstituentsCommand";

        /// <summary>
        /// Gets PDMCommands singleton instance.
        /// </summary>
        /// <param name="contextIn">Current context.</param>
        /// <returns></returns>
        public static PDMCommands getSingleton(PDMContext contextIn)
        {
            // A new instance is created for each call so that it uses the given context. The
            // static field only records the most recent instance.
            PDMCommands commands = new PDMCommands(contextIn);
            singleton = commands;
            return commands;
        }

        public static string COMMANDS_NAME = ".commands";
        public static string COMMANDS_PATH = ".system/.commands";

        public static string UPLOADS_PATH = ".system/.data/.uploads";

        /// <summary>
        /// The commands folder lives at ".system/.commands" under the name ".commands". Command
        /// lookups go through newCommand by name.
        /// </summary>
        public PDMCommands(PDMContext context) : base(context, COMMANDS_NAME, COMMANDS_PATH) { }

        /// <summary>
        /// Gets children commands.
        /// </summary>
        /// <param name="propNames"></param>
        /// <param name="offset"></param>
        /// <param name="nResults"></param>
        /// <param name="orderProps"></param>
        public override async Task<PageResults> GetChildrenAsync(IList<PropertyName> propNames, long? offset, long? nResults, IList<OrderProperty> orderProps)
        {
            // Only five commands are listed as children. The others can still be reached by name
            // through newCommand but do not show up in listings.
            IList<IHierarchyItemAsync> children = new List<IHierarchyItemAsync>();

            // Create instances of all children simple command files.
            children.Add(newCheckoutCommand());
            children.Add(await newLockCommand());
            children.Add(await newUnlockCommand());
            children.Add(await newLockAndCheckoutCommand());
            children.Add(await newBulkDownloadCommand());

            return new PageResults(children, children.Count);
        }

        /// <summary>
        /// Maps a command name to a fresh handler instance. Unknown names return null, which
        /// callers must treat as not found.
        /// </summary>
        public async Task<IHierarchyItemAsync> newCommand(string name)
        {
            switch (name)
            {
                case PdmLockItemsCommand:
                    return await newLockCommand();

                case PdmUnlockItemsCommand:
                    return await newUnlockCommand();

                case PdmCheckoutItemsCommand:
                    return newCheckoutCommand();

                case PdmLockAndCheckoutItemsCommand:
                    return await newLockAndCheckoutCommand();

                case PdmBulkDownloadCommand:
                    return await newBulkDownloadCommand();

                case PdmBulkDownloadVersionsCommand:
                    return await newBulkDownloadVersionsCommand();

                case PdmRestoreVersionsCommand:
                    return await newRestoreVersionsCommand();

                case PdmBulkUploadCommand:
                    return await newBulkUploadCommand();

                case PdmFileUploadCommand:
                    return await newFileUploadCommand();

                case PdmDeleteSafeCommand:
                    return await newDeleteSafeCommand();

                case PdmRestoreItemsCommand:
                    return await newRestoreItemsCommand();

                case PdmItemsOriginalPathCommand:
                    return await newItemsOriginalPathCommand();

                case PdmPurgeItemsCommand:
                    return await newPurgeItemsCommand();

                case PdmGetFolderIndexCommand:
                    return await newGetFolderIndexCommand();

                case PdmGetFolderModifiedSinceCommand:
                    return await newGetIsFolderModifiedSinceCommand();

                case PdmGetFolderModifiedTimeSinceCommand:
                    // The handler built here registers itself under
                    // PdmGetFolderModifiedSinceCommand, not under the name that selected it.
                    return await newGetFolderModifiedTimeSinceCommand();

                case PdmGetPreviewImageCommand:
                    return await newGetPreviewImageCommand();

                case PdmGetPropertyDefinitionIconCommand:
                    return await newGetPropertyDefinitionIconCommand();

                case PdmGetItemDefinitionIconCommand:
                    return await newGetItemDefinitionIconCommand();

                case PdmUpdateItemsPropertiesCommand:
                    return await newUpdateItemsPropertiesCommand();

                case PdmGetMetadataCommand:
                    return await newGetMetadataCommand();

                case PdmCreateItemsCommand:
                    return await newCreateItemsCommand();
                
                case PdmDeleteItemsCommand:
                    return await newDeleteItemsCommand();
                
                case PdmGetItemsConstituentsCommand:
                    return await newGetItemsConstituentsCommand();

                default:
                    return null;
            }
        }

        #region Helpers

        /// <summary>
        /// Returns null when the request has no body (ContentLength zero). Callers that pass the
        /// result straight to JsonSerializer.Deserialize then throw ArgumentNullException, while
        /// the bulk upload and property update commands test for null first.
        /// </summary>
        private async Task<string> getJsonStringFromRequest(PDMContext context)
        {
            string jsonStr = null;

            var request = context.Request;
            var stream = request.InputStream;
            // The cast to int limits the body to int.MaxValue bytes. A larger ContentLength wraps
            // to a negative or wrong value, and the body is then treated as empty.
            var totalBytes = (int)request.ContentLength;

            if (totalBytes > 0)
            {
                // The content length is used only as the reader's buffer size. ReadToEndAsync
                // still reads until the stream ends, and the true flag lets a byte order mark
                // override the declared encoding.
                using (StreamReader reader = new StreamReader(stream, request.ContentEncoding, true, totalBytes))
                {
                    jsonStr = await reader.ReadToEndAsync();
                }
            }

            return jsonStr;
        }

        private string getUserNameFromRequest(PDMContext context)
        {
            return context.User.Identity.Name;
        }

        /// <summary>
        /// Resolves fileName against basePath and refuses with FORBIDDEN any result outside
        /// basePath, so a header value such as "../x" or an absolute path cannot escape the uploads
        /// folder. Both sides are made absolute first, so "." and relative segments are compared in
        /// normalized form.
        /// </summary>
        private static string combineUploadPath(string basePath, string fileName)
        {
            string fullBase = System.IO.Path.GetFullPath(string.IsNullOrEmpty(basePath) ? "." : basePath);
            string fullPath = System.IO.Path.GetFullPath(System.IO.Path.Combine(fullBase, fileName));
            // The prefix check needs a trailing separator. Without it, a base of "/data/up" would
            // also accept "/data/upload2/x", since that string starts with "/data/up".
            string prefix = fullBase.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString()) ? fullBase : fullBase + System.IO.Path.DirectorySeparatorChar;

            if (!fullPath.StartsWith(prefix, StringComparison.Ordinal))
            {
                throw new DavException("Invalid attached file name.", DavStatus.FORBIDDEN);
            }

            // The checked absolute path is used only for validation. The caller gets basePath
            // combined with fileName as given, so a relative base stays relative.
            return System.IO.Path.Combine(basePath, fileName);
        }

        private string getClientNameFromRequest(PDMContext context)
        {
            string clientName = string.Empty;

            // TryGetValue sets clientName to null when the header is absent, so the empty-string
            // initial value never survives a missing header.
            Context.Request.Headers.TryGetValue("ClientName", out clientName);

            return clientName;
        }

        /// <summary>
        /// Expects a PdmItemLocks document and returns only the item paths from it, in order; lock
        /// tokens and item info in the input are dropped. A null input yields null rather than an
        /// empty list.
        /// </summary>
        private IList<string> getItemsListFromJson(string param)
        {
            if (param == null)
                return null;

            IList<string> itemsList = new List<string>();

            PDMContext.PdmItemLocks dataObj = JsonSerializer.Deserialize<PDMContext.PdmItemLocks>(param);

            foreach (var itemLock in dataObj.ItemLocks)
            {
                itemsList.Add(itemLock.ItemPath);
            }

            return itemsList;
        }

        /// <summary>
        /// Builds the JSON lock reply with one entry per tuple, keeping input order. Item1 is the
        /// file, Item2 the path reported back, Item3 the lock result whose token is returned.
        /// </summary>
        private async Task<string> getJsonStringFromLocksInfo(IList<Tuple<PDMFile, string, ITHit.WebDAV.Server.Class2.LockResult>> locksInfo, string user)
        {
            PDMContext.PdmItemLocks itemLockList = new PDMContext.PdmItemLocks
            {
            };

            string lockInfosJson;

            int itemCount = locksInfo.Count;
            itemLockList.ItemLocks = new PDMContext.PdmItemLock[itemCount];

            for (int itemIndex = 0; itemIndex < itemCount; itemIndex++)
            {
                var lockInfo = locksInfo[itemIndex];

                string itemPath = lockInfo.Item2;
                var lockResult = lockInfo.Item3;

                var file = lockInfo.Item1;

                // The cast with "as" yields null if the current version is not a Version, and the
                // next line then throws a NullReferenceException.
                Version itemVersion = (await file.VersionHistory.GetCurrentVersionAsync()) as Version;

                int currentVersion = itemVersion.VersionNumber;

                // The lock and modified times use local server time (DateTime.Now), not UTC.
                // CachedVersion is fixed at 1 whatever the current version number is.
                PdmIndexFileInfo fileInfo = new PdmIndexFileInfo
                {
                    Name = file.Name,
                    Guid = file.Guid.ToString(),
                    LockUser = user,
                    LockTimestamp = DateTime.Now,
                    CurrentVersion = currentVersion,
                    Reference = itemPath,
                    Cached = true,
                    RvrVersion = (int)file.RvrVersion,
                    CachedVersion = 1,
                    LocallyModified = false,
                    ModifiedTime = DateTime.Now,
                    NewFile = false,
                    PropertiesSyncedWithWorkingCopy = false,
                    FileSize = file.ContentLength
                };

                PDMContext.PdmItemLock thisItemResult = new PDMContext.PdmItemLock()
                {
                    ItemPath = itemPath,
                    LockToken = lockResult.Token,                    
                    ItemInfo = fileInfo
                };

                itemLockList.ItemLocks[itemIndex] = thisItemResult;
            }

            lockInfosJson = JsonSerializer.Serialize(itemLockList);

            return lockInfosJson;

        }

        /// <summary>
        /// Saves the file part of a multipart body to the uploads folder under the name in the
        /// "fileAttached" header. Returns null when that header is absent, and then the body is not
        /// read at all.
        /// </summary>
        private async Task<string> getInputFileFromRequest()
        {
            string targetPath = UPLOADS_PATH;
            string pkgFilePath = null;
            string headerValue;

            var request = Context.Request;
            if (request.Headers.TryGetValue("fileAttached", out headerValue))
            {
                // The header value is validated against the uploads folder before any file is
                // created.
                pkgFilePath = combineUploadPath(targetPath, headerValue);

                var msg = request.InputStream;

                string boundary = string.Empty;
                if (MediaTypeHeaderValue.TryParse(request.ContentType, out MediaTypeHeaderValue mediaTypeHeader))
                {
                    foreach (var param in mediaTypeHeader.Parameters)
                    {
                        if (param.Name.Equals("boundary"))
                        {
                            boundary = param.Value;
                            // The quotes around a quoted boundary parameter are turned into spaces
                            // and trimmed off, so the MultipartReader receives the bare boundary.
                            boundary = boundary.Replace('"', ' ').Trim();
                            break;
                        }
                    }
                }

                var reader = new MultipartReader(boundary, msg);

                MultipartSection section = await reader.ReadNextSectionAsync();

                while (section != null)
                {
                    if (ContentDispositionHeaderValue.TryParse(section.ContentDisposition, out ContentDispositionHeaderValue contentDisposition))
                    {
                        // Only form-data sections that name a file are written. Every such section
                        // goes to the same path, so with several file sections the last one wins.
                        if (contentDisposition.DispositionType.Equals("form-data") && !string.IsNullOrEmpty(contentDisposition.FileName))
                        {
                            using (var targetStream = System.IO.File.Create(pkgFilePath))
                            {
                                await section.Body.CopyToAsync(targetStream);
                            }
                        }
                    }

                    section = await reader.ReadNextSectionAsync();
                }
            }

            return pkgFilePath;
        }

        #endregion

        #region Ad-hoc commands.

        /// <summary>
        /// Creates the new instance of PDMCommand class set to lock items.
        /// </summary>
        /// <returns>Online items lock command handler.</returns>
        private async Task<IHierarchyItemAsync> newLockCommand()
        {
            return new PDMCommand(Context, Path, PdmLockItemsCommand, PDMCommand.PDMCommandReturnType.Json, async () =>
            {
                string jsonStr = await getJsonStringFromRequest(Context);
                string user = getUserNameFromRequest(Context);
                string clientName = getClientNameFromRequest(Context);

                // Lock takes a plain JSON array of paths, while lock-and-checkout below takes a
                // PdmItemLocks document. The false flag means no checkout.
                string[] itemsList = JsonSerializer.Deserialize<string[]>(jsonStr);

                PDMContext.PdmServerUpdateInfo res = await Context.lockItems(itemsList, false, user, clientName);

                string resultStr = JsonSerializer.Serialize(res);

                return resultStr;

            });
        }

        /// <summary>
        /// Creates the new instance of PDMCommand class set to unlock items.
        /// </summary>
        /// <returns>Online items unlock command handler.</returns>
        private async Task<IHierarchyItemAsync> newUnlockCommand()
        {
            return new PDMCommand(Context, Path, PdmUnlockItemsCommand, PDMCommand.PDMCommandReturnType.Json, async () =>
            {
                string jsonStr = await getJsonStringFromRequest(Context);

                // Each pair arrives as a Tuple, which System.Text.Json reads from an object with
                // Item1 and Item2 properties.
                List<Tuple<string, string>> unlockItems = JsonSerializer.Deserialize<List<Tuple<string, string>>>(jsonStr);

                PDMContext.PdmServerUpdateInfo res = await Context.unlockItems(unlockItems);

                string resultStr = JsonSerializer.Serialize(res);

                return resultStr;
            });
        }

        /// <summary>
        /// Creates the new instance of PDMCommand class set to lock and checkout items.
        /// </summary>
        /// <returns>Online items lock command handler.</returns>
        private async Task<IHierarchyItemAsync> newLockAndCheckoutCommand()
        {
            return new PDMCommand(Context, Path, PdmLockAndCheckoutItemsCommand, PDMCommand.PDMCommandReturnType.Json, async () =>
            {
                string jsonStr = await getJsonStringFromRequest(Context);
                string user = getUserNameFromRequest(Context);
                string clientName = getClientNameFromRequest(Context);

                IList<string> itemsList = getItemsListFromJson(jsonStr);

                // Here the true flag also checks the items out. A null item list, from an empty
                // body, is passed through unchanged.
                PDMContext.PdmServerUpdateInfo res = await Context.lockItems(itemsList, true, user, clientName);

                string resultStr = JsonSerializer.Serialize(res);

                return resultStr;
            });
        }

        /// <summary>
        /// Creates the new instance of PDMCommand class set to checkout items.
        /// </summary>
        /// <returns>Online items checkout command handler.</returns>
        private IHierarchyItemAsync newCheckoutCommand()
        {
            return new PDMCommand(Context, Path, PdmCheckoutItemsCommand, PDMCommand.PDMCommandReturnType.String, async () =>
            {
                string jsonStr = await getJsonStringFromRequest(Context);

                string[] items = JsonSerializer.Deserialize<string[]>(jsonStr);

                await Context.checkoutItems(items);

                // On success the reply is always the literal "Success". Failures surface only as
                // exceptions from checkoutItems.
                return ("Success");
            });
        }

        /// <summary>
        /// Creates the new instance of PDMCommand class set to bulk download files.
        /// </summary>
        /// <returns>Bulk download files command handler.</returns>
        private async Task<IHierarchyItemAsync> newBulkDownloadCommand()
        {
            return new PDMCommand(Context, Path, PdmBulkDownloadCommand, PDMCommand.PDMCommandReturnType.File, async () =>
            {
                string jsonStr = await getJsonStringFromRequest(Context);

                List<Tuple<string, int>> downloadItems = JsonSerializer.Deserialize<List<Tuple<string, int>>>(jsonStr);

                // Each tuple is a path and an int. The true flag is the only thing that separates
                // this command from the versions download below, which passes false.
                string res = await Context.bulkDownloadFiles(downloadItems, true);

                return res;
            });
        }

        /// <summary>
        /// Creates the new instance of PDMCommand class set to bulk download file versions.
        /// </summary>
        /// <returns>Bulk download versions command handler.</returns>
        private async Task<IHierarchyItemAsync> newBulkDownloadVersionsCommand()
        {
            return new PDMCommand(Context, Path, PdmBulkDownloadVersionsCommand, PDMCommand.PDMCommandReturnType.File, async () =>
            {
                string jsonStr = await getJsonStringFromRequest(Context);

                List<Tuple<string, int>> downloadItems = JsonSerializer.Deserialize<List<Tuple<string, int>>>(jsonStr);

                string res = await Context.bulkDownloadFiles(downloadItems, false);

                return res;
            });
        }

        /// <summary>
        /// Creates the new instance of PDMCommand class set to restore file versions.
        /// </summary>
        /// <returns>Restore file versions command handler.</returns>
        private async Task<IHierarchyItemAsync> newRestoreVersionsCommand()
        {
            return new PDMCommand(Context, Path, PdmRestoreVersionsCommand, PDMCommand.PDMCommandReturnType.Json, async () =>
            {
                string jsonStr = await getJsonStringFromRequest(Context);

                // Each entry is a path, an int and a bool, passed unchanged to
                // restoreVersionsToCurrentAsync.
                List<Tuple<string, int, bool>> restoreItems = JsonSerializer.Deserialize<List<Tuple<string, int, bool>>>(jsonStr);

                PDMContext.PdmServerUpdateInfo res = await Context.restoreVersionsToCurrentAsync(restoreItems);

                string resultStr = JsonSerializer.Serialize(res);

                return resultStr;
            });
        }

        /// <summary>
        /// Creates the new instance of PDMCommand class set to bulk upload files.
        /// </summary>
        /// <returns>Bulk upload files command handler.</returns>
        private async Task<IHierarchyItemAsync> newBulkUploadCommand()
        {
            return new PDMCommand(Context, Path, PdmBulkUploadCommand, PDMCommand.PDMCommandReturnType.Json, async () =>
            {
                // This initial value is always overwritten by the updateServer result below.
                PDMContext.PdmServerUpdateInfo updatedInfo = new PDMContext.PdmServerUpdateInfo(true);

                string targetRootPath = Context.RepositoryPath;

                PDMContext.PdmServerInstruction[] instructions = null;

                string pkgFilePath = null;
                string headerValue;

                var request = Context.Request;
                if (request.Headers.TryGetValue("fileAttached", out headerValue))
                {
                    // The uploads folder is resolved with MapPath. The package path is passed on
                    // even when no file has been written there yet.
                    pkgFilePath = combineUploadPath(Context.MapPath(" /" + UPLOADS_PATH), headerValue);
                }
                
                // A missing body leaves instructions null, and null is passed to updateServer as
                // is.
                string jsonStr = await getJsonStringFromRequest(Context);

                if (jsonStr != null)
                {
                    instructions = JsonSerializer.Deserialize<PDMContext.PdmServerInstruction[]>(jsonStr);
                }

                string user = getUserNameFromRequest(Context);
                string clientName = getClientNameFromRequest(Context);

                updatedInfo = await Context.updateServer(instructions, pkgFilePath, targetRootPath, user, clientName);

                string resultStr = JsonSerializer.Serialize(updatedInfo);

                return resultStr;

            });
        }

        /// <summary>
        /// Creates the new instance of PDMCommand class set to upload file.
        /// </summary>
        /// <returns>Upload file command handler.</returns>
        private async Task<IHierarchyItemAsync> newFileUploadCommand()
        {
            return new PDMCommand(Context, Path, PdmFileUploadCommand, PDMCommand.PDMCommandReturnType.Json, async () =>
            {
                // Rollback transaction in case we has uncommited changed. We can not update the file and its properties in the same time bacause properties update is in transaction but the file is not inside the transaction
                await Context.RollBackTransactionAsync();

                string fileName = Context.Request.Headers["FileName"];
                string fileSize = Context.Request.Headers["FileSize"];

                // A missing or non-numeric FileSize header makes long.Parse throw, and the upload
                // is aborted.
                long fileSizeLong = long.Parse(fileSize);

                string user = getUserNameFromRequest(Context);

                string newFileName = await Context.uploadFileAsync(fileName, fileSizeLong, user);

                string resultStr = JsonSerializer.Serialize(newFileName);

                return resultStr;
            });
        }

        /// <summary>
        /// Creates the new instance of PDMCommand class set to delete current repository safe.
        /// </summary>
        /// <returns>Delete current repository safe command handler.</returns>
        private async Task<IHierarchyItemAsync> newDeleteSafeCommand()
        {
            return new PDMCommand(Context, Path, PdmDeleteSafeCommand, PDMCommand.PDMCommandReturnType.Json, async () =>
            {
                // The result is serialized as whatever object deleteCurrentSafe returns, and there
                // is no request body.
                object success = await Context.deleteCurrentSafe();

                string resultStr = JsonSerializer.Serialize(success);

                return resultStr;
            });
        }

        /// <summary>
        /// Creates the new instance of PDMCommand class set to restore items.
        /// </summary>
        /// <returns>Restore items command handler.</returns>
        private async Task<IHierarchyItemAsync> newRestoreItemsCommand()
        {
            return new PDMCommand(Context, Path, PdmRestoreItemsCommand, PDMCommand.PDMCommandReturnType.Json, async () =>
            {
                string jsonStr = await getJsonStringFromRequest(Context);
                string user = getUserNameFromRequest(Context);
                string clientName = getClientNameFromRequest(Context);

                List<Tuple<string, string>> items = JsonSerializer.Deserialize<List<Tuple<string, string>>>(jsonStr);

                PDMContext.PdmServerUpdateInfo res = await Context.restoreItems(items, user, clientName);

                string resultStr = JsonSerializer.Serialize(res);

                return resultStr;
            });
        }

        /// <summary>
        /// Creates the new instance of PDMCommand class set to purge items.
        /// </summary>
        /// <returns>Purge items command handler.</returns>
        private async Task<IHierarchyItemAsync> newPurgeItemsCommand()
        {
            return new PDMCommand(Context, Path, PdmPurgeItemsCommand, PDMCommand.PDMCommandReturnType.Json, async () =>
            {
                string jsonStr = await getJsonStringFromRequest(Context);
                string user = getUserNameFromRequest(Context);
                string clientName = getClientNameFromRequest(Context);

                List<Tuple<string, string>> items = JsonSerializer.Deserialize<List<Tuple<string, string>>>(jsonStr);

                PDMContext.PdmServerUpdateInfo res = await Context.purgeItems(items, user, clientName);

                string resultStr = JsonSerializer.Serialize(res);

                return resultStr;
            });
        }

        /// <summary>
        /// Creates the new instance of PDMCommand class set to get items original path.
        /// </summary>
        /// <returns>Items original path command handler.</returns>
        private async Task<IHierarchyItemAsync> newItemsOriginalPathCommand()
        {
            return new PDMCommand(Context, Path, PdmItemsOriginalPathCommand, PDMCommand.PDMCommandReturnType.Json, async () =>
            {
                string jsonStr = await getJsonStringFromRequest(Context);
                string user = getUserNameFromRequest(Context);
                string clientName = getClientNameFromRequest(Context);

                List<Tuple<string, string>> items = JsonSerializer.Deserialize<List<Tuple<string, string>>>(jsonStr);

                PDMContext.PdmServerUpdateInfo res = await Context.getItemOriginalPath(items, user, clientName);

                string resultStr = JsonSerializer.Serialize(res);

                return resultStr;
            });
        }

        /// <summary>
        /// Creates the new instance of PDMCommand class set to get metadata.
        /// </summary>
        /// <returns>Get metadata command handler.</returns>
        private async Task<IHierarchyItemAsync> newGetMetadataCommand()
        {
            return new PDMCommand(Context, Path, PdmGetMetadataCommand, PDMCommand.PDMCommandReturnType.Json, async () =>
            {
                string jsonStr = await getJsonStringFromRequest(Context);

                // The body is a KeyValuePair read as an object with Key and Value properties. The
                // path's substrings are checked in order, so a path that contains several markers
                // goes to the first matching branch.
                var keyValue = JsonSerializer.Deserialize<KeyValuePair<string, bool>>(jsonStr);

                string path = keyValue.Key;
                bool includePropertyValueTypes = keyValue.Value;

                if (path.Contains(PDMProperties.PROPERTIES_PATH))
                {
                    var res = await Context.getPropertiesByPath(path, includePropertyValueTypes);
                    
                    string resultStr = JsonSerializer.Serialize(res.ToArray());

                    return resultStr;
                }
                else if (path.Contains(ItemDefinitions.ITEM_DEFINITIONS_PATH))
                {
                    var res = await Context.getItemDefinitionsByPath(path, includePropertyValueTypes);
                    
                    string resultStr = JsonSerializer.Serialize(res.ToArray());

                    return resultStr;
                }
                else if (path.Contains(ItemInstances.ITEM_INSTANCES_PATH))
                {
                    var res = await Context.getItemInstancesByPath(path, includePropertyValueTypes);
                    
                    string resultStr = JsonSerializer.Serialize(res.ToArray());

                    return resultStr;
                }
                else if (path.Contains(PropertyValueTypes.PROP_VALUE_TYPES_PATH))
                {
                    var res = await Context.getPropertyValueTypesByPath(path, includePropertyValueTypes);
                    
                    string resultStr = JsonSerializer.Serialize(res.ToArray());

                    return resultStr;
                }

                // A path that matches no known section yields an empty JSON array, not an error.
                return JsonSerializer.Serialize((new List<IHierarchyItemAsync>()).ToArray());
            });
        }

        /// <summary>
        /// Creates the new instance of PDMCommand class set to create items of specified definition.
        /// </summary>
        /// <returns>Create items command handler.</returns>
        private async Task<IHierarchyItemAsync> newCreateItemsCommand()
        {
            return new PDMCommand(Context, Path, PdmCreateItemsCommand, PDMCommand.PDMCommandReturnType.Json, async () =>
            {
                string jsonStr = await getJsonStringFromRequest(Context);

                KeyValuePair<string, List<string>> dataObj = JsonSerializer.Deserialize<KeyValuePair<string, List<string>>>(jsonStr);
                
                List<Tuple<string, string>> result = new List<Tuple<string, string>>();

                string definitionPath = dataObj.Key;
                List<string> items = dataObj.Value;
                
                IHierarchyItemAsync targetItem = await Context.GetHierarchyItemAsync(definitionPath);
                ItemInstances targetItemInstances = targetItem as ItemInstances;

                // If the definition path does not resolve to ItemInstances, the reply is an empty
                // list.
                if (targetItemInstances != null)
                {
                    result = await targetItemInstances.createInstancesForDefinition(items);
                }

                string resultStr = JsonSerializer.Serialize(result);

                return resultStr;
            });
        }
        
        /// <summary>
        /// Creates the new instance of PDMCommand class set to delete items.
        /// </summary>
        /// <returns>Batch delete items command handler.</returns>
        private async Task<IHierarchyItemAsync> newDeleteItemsCommand()
        {
            return new PDMCommand(Context, Path, PdmDeleteItemsCommand, PDMCommand.PDMCommandReturnType.None, async () =>
            {
                string jsonStr = await getJsonStringFromRequest(Context);
                List<string> items = JsonSerializer.Deserialize<List<string>>(jsonStr);

                // One MultistatusException collects the per-item failures reported by DeleteAsync.
                // It is thrown after the loop when any failure was collected.
                MultistatusException multistatusException = new MultistatusException();
                
                foreach (string item in items)
                {
                    try
                    {
                        IHierarchyItemAsync targetItem = await Context.GetHierarchyItemAsync(item);
                        if (targetItem != null)
                        {
                            await targetItem.DeleteAsync(multistatusException);
                        }
                    }
                    catch (DavException ex)
                    {
                        multistatusException.AddInnerException(item, ex);
                    }
                }

                if (multistatusException.InnerExceptions.Count > 0)
                {
                    throw multistatusException;
                }

                // Returns true when no failure was collected.
                return true;
            });
        }

        /// <summary>
        /// Creates the new instance of PDMCommand class set to get items constituents info.
        /// </summary>
        /// <returns>Items constituents info command handler.</returns>
        private async Task<IHierarchyItemAsync> newGetItemsConstituentsCommand()
        {
            return new PDMCommand(Context, Path, PdmGetItemsConstituentsCommand, PDMCommand.PDMCommandReturnType.Json, async () =>
            {
                string jsonStr = await getJsonStringFromRequest(Context);

                List<KeyValuePair<string, long>> items = JsonSerializer.Deserialize<List<KeyValuePair<string, long>>>(jsonStr);

                ItemsConstituentsInfo res = await Context.getItemsConstituentsAsync(items);

                string resultStr = JsonSerializer.Serialize(res);

                return resultStr;
            });
        }

        /// <summary>
        /// Creates the new instance of PDMCommand class set to get folder index.
        /// </summary>
        /// <returns>Folder index command handler.</returns>
        private async Task<IHierarchyItemAsync> newGetFolderIndexCommand()
        {
            return new PDMCommand(Context, Path, PdmGetFolderIndexCommand, PDMCommand.PDMCommandReturnType.Json, async () =>
            {
                string jsonStr = await getJsonStringFromRequest(Context);

                PdmFolderIndex res = await Context.getFolderIndex(jsonStr);

                string resultStr = JsonSerializer.Serialize(res);

                return resultStr;
            });
        }
        
        /// <summary>
        /// Creates the new instance of PDMCommand class set to get whether folder was changed
        /// since passed time.
        /// </summary>
        /// <returns>Folder modified since command handler.</returns>
        private async Task<IHierarchyItemAsync> newGetIsFolderModifiedSinceCommand()
        {
            return new PDMCommand(Context, Path, PdmGetFolderModifiedSinceCommand, PDMCommand.PDMCommandReturnType.Json, async () =>
            {
                string result = string.Empty;
                
                string jsonStr = await getJsonStringFromRequest(Context);
                string headerValue;

                // Without a SinceTime header, the reply is an empty string rather than JSON.
                if (Context.Request.Headers.TryGetValue("SinceTime", out headerValue))
                {
                    bool isUpdated = await Context.isFolderUpdatedSince(jsonStr, headerValue);
                    // The answer is serialized as the JSON string "true" or "false", not as a JSON
                    // boolean.
                    string resultIsUpdated = isUpdated ? "true" : "false";
                    result = JsonSerializer.Serialize(resultIsUpdated);
                }
                
                return result;
            });
        }
        
        /// <summary>
        /// Creates the new instance of PDMCommand class set to get when folder was modified since passed time.
        /// </summary>
        /// <returns>Folder modified time command handler.</returns>
        private async Task<IHierarchyItemAsync> newGetFolderModifiedTimeSinceCommand()
        {
            return new PDMCommand(Context, Path, PdmGetFolderModifiedSinceCommand, PDMCommand.PDMCommandReturnType.Json, async () =>
            {
                string result = string.Empty;
                
                string jsonStr = await getJsonStringFromRequest(Context);
                string headerValue;
                
                if (Context.Request.Headers.TryGetValue("SinceTime", out headerValue))
                {
                    DateTime? modifiedTime = await Context.getFolderUpdatedTimeSince(jsonStr, headerValue);
                    // A null time serializes to JSON null. Without a SinceTime header, the reply
                    // is an empty string.
                    result = JsonSerializer.Serialize(modifiedTime);
                }
                
                return result;
            });
        }

        /// <summary>
        /// Creates the new instance of PDMCommand class set to get preview image.
        /// </summary>
        /// <returns>Preview image command handler.</returns>
        private async Task<IHierarchyItemAsync> newGetPreviewImageCommand()
        {
            return new PDMCommand(Context, Path, PdmGetPreviewImageCommand, PDMCommand.PDMCommandReturnType.ByteArray, async () =>
            {
                string jsonStr = await getJsonStringFromRequest(Context);

                byte[] res = await Context.getPreviewImageDataAsync(jsonStr);

                return res;
            });
        }

        /// <summary>
        /// Creates the new instance of PDMCommand class set to get property definition icon.
        /// </summary>
        /// <returns>Property definition icon command handler.</returns>
        private async Task<IHierarchyItemAsync> newGetPropertyDefinitionIconCommand()
        {
            return new PDMCommand(Context, Path, PdmGetPropertyDefinitionIconCommand, PDMCommand.PDMCommandReturnType.ByteArray, async () =>
            {
                string jsonStr = await getJsonStringFromRequest(Context);

                byte[] res = await Context.getPropertyDefinitionIconDataAsync(jsonStr);

                return res;
            });
        }

        /// <summary>
        /// Creates the new instance of PDMCommand class set to get item definition icon.
        /// </summary>
        /// <returns>Item definition icon command handler.</returns>
        private async Task<IHierarchyItemAsync> newGetItemDefinitionIconCommand()
        {
            return new PDMCommand(Context, Path, PdmGetItemDefinitionIconCommand, PDMCommand.PDMCommandReturnType.ByteArray, async () =>
            {
                string jsonStr = await getJsonStringFromRequest(Context);

                byte[] res = await Context.getItemDefinitionIconDataAsync(jsonStr);

                return res;
            });
        }

        /// <summary>
        /// Creates the new instance of PDMCommand class set to update items properties.
        /// </summary>
        /// <returns>Update items properties command handler.</returns>
        private async Task<IHierarchyItemAsync> newUpdateItemsPropertiesCommand()
        {
            return new PDMCommand(Context, Path, PdmUpdateItemsPropertiesCommand, PDMCommand.PDMCommandReturnType.Json, async () =>
            {
                PDMContext.PdmServerUpdateInfo updatedInfo = new PDMContext.PdmServerUpdateInfo(true);

                string targetRootPath = Context.RepositoryPath;

                ItemUpdatePropertiesInstruction[] instructions = null;
                string jsonStr = await getJsonStringFromRequest(Context);

                // As with bulk upload, an empty body passes null instructions on to
                // updateItemsProperties.
                if (jsonStr != null)
                {
                    instructions = JsonSerializer.Deserialize<ItemUpdatePropertiesInstruction[]>(jsonStr);
                }

                string user = getUserNameFromRequest(Context);
                string clientName = getClientNameFromRequest(Context);

                updatedInfo = await Context.updateItemsProperties(instructions, user, clientName);
                
                string resultStr = JsonSerializer.Serialize(updatedInfo);

                return resultStr;

            });
        }

        #endregion

        /// <summary>
        /// Most recently created instance; see getSingleton.
        /// </summary>
        private static PDMCommands singleton = null;
    }
}
