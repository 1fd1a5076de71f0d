/*
 * Presents one item definition's stored icon image as a WebDAV file whose bytes live in a database
 * column, not on disk. The constructor receives the image bytes already loaded, and ReadAsync,
 * ContentLength and ContentType are derived from them and from Name. WriteAsync buffers an upload
 * and stores it with the same update statement DeleteAsync uses, DeleteAsync passing DBNull
 * instead of bytes. After either database write, UpdateParentModifiedAsync refreshes the modified
 * time of the item definitions container.
 */
using ITHit.Server;
using ITHit.WebDAV.Server;
using ITHit.WebDAV.Server.Class1;
using WelviZa.Exception;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ITHit.WebDAV.Server.Class2;
using System.IO;

namespace ZensaNor.Data
{
    public partial class ItemDefinitionIcon : IFileAsync
    {
        public PDMContext Context { get; private set; }

        public long ItemDefinitionId { get; private set; }
        public string ItemDefinitionName { get; private set; }
        public long ItemCategoryId { get; private set; }
        /// <summary>
        /// Icon bytes as loaded at construction; null means no image, which ContentLength reports
        /// as 0. WriteAsync and DeleteAsync change only the database row, not this array.
        /// </summary>
        public byte[] ItemDefinitionImage { get; private set; }

        public const string ITEMDEFINITIONICON_IMAGE_PATH= ".system/.data/.itemDefinitionIconImage";
        /// <summary>
        /// Upper bound on the read chunk in WriteAsync; smaller uploads get a chunk exactly their
        /// size.
        /// </summary>
        const int bufSize = (1024 * 1024); // 1MB

        public ItemDefinitionIcon(PDMContext context, string name, string path, long itemDefinitionId, string itemDefinitionName, long itemCategoryId, byte[] itemDefinitionIcon)
        {
            this.Context = context;
            this.ItemDefinitionId = itemDefinitionId;
            this.ItemDefinitionName = itemDefinitionName;
            this.ItemCategoryId = itemCategoryId;
            this.ItemDefinitionImage = itemDefinitionIcon;

            this.Name = name;
            this.Path = path;
        }
        public string Name { get; private set; }

        public string Path { get; set; }

        public DateTime Modified { get; private set; }

        public DateTime Created { get; private set; }

        public string Etag { get; private set; }

        public string ContentType
        {
            get {
                string contentType = null;
                // The extension is whatever follows the last dot, so "icon.large.png" gives "png";
                // a name with no dot, or an extension the lookup does not resolve, falls back to
                // application/octet-stream.
                int iPos = Name.LastIndexOf('.');
                if (iPos != -1)
                {
                    contentType = MimeType.GetMimeType(Name.Substring(iPos + 1));
                }
                if (string.IsNullOrEmpty(contentType))
                {
                    contentType = "application/octet-stream";
                }
                return contentType;
            }
        }

        public long ContentLength
        {
            get
            {
                if (this.ItemDefinitionImage == null)
                {
                    return 0;
                }
                return this.ItemDefinitionImage.Length;
            }
        }

        public async Task DeleteAsync(MultistatusException multistatus)
        {
            // Reuses the image update statement with DBNull, so the definition row stays and only
            // its image is cleared.
            string sql = Context.DBContext.UpdateItemDefintionImageById();
            try
            {
                await Context.ExecuteNonQueryAsync(sql, new Object[] { "@ItemDefinitionIcon", DBNull.Value, "@ItemDefinitionId", ItemDefinitionId });
                await UpdateParentModifiedAsync();
            }
            catch (Exception e)
            {
                // Any database or parent-update failure surfaces as a DavException with the
                // database-failure code, without the original exception attached.
                throw new DavException(PDMErrors.ZENSANOR_E_DATABASE_OPERATION_FAILED.ToString());
            }

        }

        public async Task<IEnumerable<PropertyValue>> GetPropertiesAsync(IList<PropertyName> props, bool allprop)
        {
            return new PropertyValue[] { };
        }

        // Returns names of custom properties.
        public async Task<IEnumerable<PropertyName>> GetPropertyNamesAsync()
        {
            return new PropertyName[] { };
        }

        public async Task ReadAsync(System.IO.Stream output, long startIndex, long count)
        {
            try
            {
                // The whole array is written in one call, and a null image writes nothing.
                if (this.ItemDefinitionImage != null)
                {
                    await output.WriteAsync(this.ItemDefinitionImage, 0, this.ItemDefinitionImage.Length);
                }
            }
            catch (System.IO.IOException)
            {
                // File might not exist because it is deleted or renamed by another client.
            }
        }

        public async Task<bool> WriteAsync(System.IO.Stream content, string contentType, long startIndex, long totalFileSize)
        {
            if (contentType == null)
            {
                contentType = string.Empty;
            }
            // A declared size of zero or less stores nothing and still returns true, leaving any
            // existing image in place.
            if (totalFileSize > 0)
            {
                if (!content.CanRead)
                {
                    // Empty file contains no content.
                    return true;
                }
                // The cast cannot overflow because the value never exceeds bufSize; a 300-byte
                // upload gets a 300-byte chunk, a 3 MB upload a 1 MB chunk and three loop passes.
                byte[] chunk = new byte[(int)Math.Min(bufSize, totalFileSize)];
                try
                {
                    long byteCount = 0;
                    int read;
                    using MemoryStream data = new MemoryStream();
                    // Stops once totalFileSize bytes are read even if the stream holds more, or
                    // earlier when a read returns 0; each read requests only the bytes still
                    // missing, so the last read of a 2.5 MB upload asks for 0.5 MB.
                    while (byteCount < totalFileSize && (read = await content.ReadAsync(chunk, 0, (int)Math.Min(chunk.Length, totalFileSize - byteCount))) > 0)
                    {
                        data.Write(chunk, 0, read);
                        byteCount += read;
                    }
                    // A stream that yields no bytes leaves the stored image unchanged.
                    if (byteCount > 0)
                    {
                        byte[] buffer = data.ToArray();
                        string sql = Context.DBContext.UpdateItemDefintionImageById();
                        try
                        {
                            await Context.ExecuteNonQueryAsync(sql, new Object[] { "@ItemDefinitionIcon", buffer, "@ItemDefinitionId", ItemDefinitionId });
                            await UpdateParentModifiedAsync();
                        }
                        catch (Exception e)
                        {
                            throw new DavException(PDMErrors.ZENSANOR_E_NOT_FOUND.ToString());
                        }
                    }   
                }
                catch (System.IO.IOException ex)
                {
                    // Stream read errors carry the read-content code and keep the IOException as
                    // inner exception.
                    DavException davExc = new DavException(PDMErrors.ZENSANOR_E_READ_CONTENT_FAILED.ToString(), ex);
                    throw davExc;
                }
            }
            return true;
        }

        internal async Task UpdateParentModifiedAsync()
        {
            // Resolves the fixed item definitions path, not this icon's Path; if the result is not
            // an ItemDefinitions, no timestamp is updated and no error is raised.
            IHierarchyItemAsync parent = await ((ContextAsync<IHierarchyItemAsync>)Context).GetHierarchyItemAsync(ItemDefinitions.ITEM_DEFINITIONS_PATH);

            ItemDefinitions itemDefinitions = parent as ItemDefinitions;
            if (itemDefinitions != null)
            {
                await itemDefinitions.UpdateModifiedAsync();
            }

        }

    }

}
