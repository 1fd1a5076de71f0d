/*
 * Serves the icon image of one property definition as a WebDAV file, reading from the byte array
 * passed to the constructor and writing to a database column keyed by PropertyId. An upload
 * buffers the incoming stream and stores it through the DBContext update query, and delete runs
 * the same query with a database null. After each database change succeeds,
 * UpdateParentModifiedAsync refreshes the properties collection's modified time, so the write
 * always comes first and the parent refresh second. Copy, move and property updates throw
 * not-implemented, and property queries return empty sets.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using ITHit.WebDAV.Server;
using ITHit.WebDAV.Server.Class1;
using WelviZa.Exception;

namespace ZensaNor.Data
{
    public class PropertyIcon : IFileAsync
    {
        public const string PROPERTYICON_IMAGE_PATH = ".system/.data/.propertyIconImage";
        /// <summary>
        /// Upper bound of the read buffer, 1,048,576 bytes; smaller uploads get a buffer of exactly
        /// their announced size.
        /// </summary>
        private const int bufSize = 1048576;

        public PDMContext Context { get; private set; }
        public long PropertyId { get; private set; }
        public string PropertyName { get;private set; }
        public long ValueType { get; private set; }
        public long ItemDef { get; private set; }
        public string NameSpaceName { get; private set; }
        public byte[] PropertyImage { get; private set; }


        public PropertyIcon(PDMContext context, string name, string path,  long propertyId, string propertyName, long valueType, long itemDef, string nameSpaceName, byte[] propertyIcon)
        {
            this.Context = context;
            this.PropertyId = propertyId;
            this.PropertyName = propertyName;
            this.ValueType = valueType;
            this.ItemDef = itemDef;
            this.NameSpaceName = nameSpaceName;
            this.PropertyImage = propertyIcon;
            this.Name = name;
            this.Path = path;
        }

        public string Name { get; private set; }

        public string Path { get; set; }

        public System.DateTime Modified { get; private set; }

        public System.DateTime Created { get; private set; }

        public string Etag { get; private set; }

        public string ContentType
        {
            get
            {
                // Get MimeType by extension.
                string mime = null;

                // Takes the text after the last dot of Name as the extension, so "flag.png" looks
                // up "png"; a name with no dot, or an extension MimeType does not resolve, falls
                // back to application/octet-stream.
                int i = this.Name.LastIndexOf('.');
                if (i != -1)
                {
                    mime = MimeType.GetMimeType(this.Name.Substring(i + 1));
                }
                if (string.IsNullOrEmpty(mime))
                    mime = "application/octet-stream";

                return mime;
            }
        }

        public long ContentLength
        {
            get
            {
                if (this.PropertyImage == null)
                    return 0;

                return this.PropertyImage.Length;
            }
        }
        public async Task ReadAsync(System.IO.Stream output, long startIndex, long count)
        {
            try
            {
                await output.WriteAsync(this.PropertyImage, 0, this.PropertyImage.Length);
            }
            catch (System.IO.IOException)
            {
            }
        }
        /// <summary>
        /// Returns true on every path that does not throw; a totalFileSize of zero or less, or an
        /// unreadable stream, stores nothing.
        /// </summary>
        public async Task<bool> WriteAsync(System.IO.Stream content, string contentType, long startIndex, long totalFileSize)
        {
            if (contentType == null)
                contentType = string.Empty;

            if (totalFileSize > 0)
            {
                if (!content.CanRead)
                    return true;

                // Read the content in chunks, up to the announced size.
                {
                    try
                    {
                        byte[] fileContent;
                        using (MemoryStream received = new MemoryStream())
                        {
                            // The cast cannot overflow because Math.Min caps the value at bufSize:
                            // a totalFileSize of 3,000,000 gives a 1,048,576-byte buffer, while
                            // 500 gives 500.
                            byte[] buffer = new byte[(int)Math.Min(bufSize, totalFileSize)];
                            long remaining = totalFileSize;
                            int read;
                            // Each read asks for at most the buffer length or what remains,
                            // whichever is smaller; with 3,000,000 bytes and full reads that is
                            // 1,048,576, 1,048,576, then 902,848. The loop ends at the announced
                            // size or when the stream ends early.
                            while (remaining > 0 && (read = await content.ReadAsync(buffer, 0, (int)Math.Min(buffer.Length, remaining))) > 0)
                            {
                                await received.WriteAsync(buffer, 0, read);
                                remaining -= read;
                            }
                            fileContent = received.ToArray();
                        }
                        int n = fileContent.Length;
                        // An empty result, from a stream that ended at once, leaves the stored
                        // icon unchanged.
                        if (n > 0)
                        {
                            string sql = this.Context.DBContext.UpdatePropertyImageById();
                            try
                            {
                                // Parameters are passed as alternating name and value arguments.
                                // Any failure here or in the parent refresh becomes a
                                // ZENSANOR_E_NOT_FOUND DavException without the original exception
                                // attached.
                                await Context.ExecuteNonQueryAsync(sql, "@PropertyIcon", fileContent, "@PropertyId", this.PropertyId);
                                await UpdateParentModifiedAsync();
                            }
                            catch (System.Exception)
                            {
                                {
                                    throw new DavException(PDMErrors.ZENSANOR_E_NOT_FOUND.ToString());
                                }
                            }

                        }
                    }
                    catch (IOException ex)
                    {
                        // Stream read failures are rethrown as a DavException with the IOException
                        // as the inner exception.
                        throw new DavException(PDMErrors.ZENSANOR_E_READ_CONTENT_FAILED.ToString(), ex);
                    }
                }

            }

            return true;
        }

        public async Task CopyToAsync(IItemCollectionAsync destFolder, string destName, bool deep, MultistatusException multistatus)
        {
            throw new DavException(PDMErrors.ZENSANOR_E_NOT_IMPLEMENTED.ToString(), DavStatus.NOT_IMPLEMENTED);
        }

        public async Task MoveToAsync(IItemCollectionAsync destFolder, string destName, MultistatusException multistatus)
        {
            throw new DavException(PDMErrors.ZENSANOR_E_NOT_IMPLEMENTED.ToString(), DavStatus.NOT_IMPLEMENTED);
        }

        public async Task DeleteAsync(MultistatusException multistatus)
        {

            string sql = this.Context.DBContext.UpdatePropertyImageById();
            // Delete reuses the upload query with DBNull as the icon value, so it clears the
            // stored image instead of running a separate statement.
            var queryValues = new object[] { "@PropertyIcon", DBNull.Value, "@PropertyId", this.PropertyId };
            try
            {
                await Context.ExecuteNonQueryAsync(sql, queryValues);
                await UpdateParentModifiedAsync();
            }
            catch (System.Exception)
            {
                // Any failure in the update or in the parent refresh is reported as
                // ZENSANOR_E_DATABASE_OPERATION_FAILED.
                throw new DavException(PDMErrors.ZENSANOR_E_DATABASE_OPERATION_FAILED.ToString());
            }
        }

        public async Task<IEnumerable<PropertyValue>> GetPropertiesAsync(IList<PropertyName> props, bool allprop)
        {
            // An empty array answers every property request, whether it names properties or asks
            // for allprop.
            PropertyValue[] p = new PropertyValue[0];
            return p;
        }

        public async Task<IEnumerable<PropertyName>> GetPropertyNamesAsync()
        {
            PropertyName[] p = new PropertyName[0];
            return p;
        }

        public async Task UpdatePropertiesAsync(IList<PropertyValue> setProps, IList<PropertyName> delProps, MultistatusException multistatus)
        {
            throw new DavException(PDMErrors.ZENSANOR_E_NOT_IMPLEMENTED.ToString(), DavStatus.NOT_IMPLEMENTED);
        }
        internal async Task UpdateParentModifiedAsync()
        {

            // Looks up the properties collection by its fixed path; if the result is not a
            // PDMProperties, including null, the refresh is skipped without error.
            IHierarchyItemAsync pi = await Context.GetHierarchyItemAsync(PDMProperties.PROPERTIES_PATH);
            if (pi is PDMProperties p)
            {
                await p.UpdateModifiedAsync();
            }
        }
    }
}
