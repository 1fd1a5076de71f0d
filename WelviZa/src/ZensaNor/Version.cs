/*
 * Exposes a stored file version to the WebDAV engine as a read-only file. Each instance is built
 * from a version row and points a PDMFileStorage at that version's folder, which serves content
 * reads and length. Properties are three fixed values, and the comment is read fresh from the
 * database on every call. The comment is the only thing a client can change; writes, property
 * updates, copy, move and delete all throw a DavException with NOT_ALLOWED.
 */
using ITHit.WebDAV.Server;
using ITHit.WebDAV.Server.Class1;
using ITHit.WebDAV.Server.DeltaV;
using WelviZa.Exception;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace ZensaNor
{
    /// <summary>
    /// One version of a file: a row of the Version table; its content is the copy made at check-in.
    /// Read only: it can be read and commented, not changed, copied or moved.
    /// </summary>
    public class Version : IVersionAsync, IFileAsync
    {
        private readonly PDMContext context;

        public Version(PDMContext context, int versionId, int itemId, int versionNumber, int rvrVersion, string name, string path, DateTime created, string serialNumber, int revisionId, string content)
        {
            this.context = context;
            VersionId = versionId;
            ItemId = itemId;
            VersionNumber = versionNumber;
            RvrVersion = rvrVersion;
            Name = name;
            Path = path;
            Created = created;
            SerialNumber = serialNumber;
            RevisionId = revisionId;
            Content = content;
            // The storage path is the safe id, the versions folder, the item id and the version
            // number. For example, item 42 at version 3 gives "<safe id>/<VERSIONS_PATH>/42/3".
            FileStorage = new PDMFileStorage(context, null, context.PDMSafe.SafeId + "/" + PDMFile.VERSIONS_PATH + "/" + itemId + "/" + versionNumber, versionNumber);
        }

        public int VersionId { get; private set; }
        public int ItemId { get; private set; }
        public int VersionNumber { get; private set; }
        public int RvrVersion { get; private set; }
        public string SerialNumber { get; private set; }
        public int RevisionId { get; private set; }
        public string Content { get; private set; }
        public string Name { get; private set; }
        public string Path { get; set; }
        public DateTime Created { get; private set; }
        /// <summary>
        /// A version is not changed after check-in, so its modification time is its creation time.
        /// </summary>
        public DateTime Modified { get { return Created; } }
        public PDMFileStorage FileStorage { get; private set; }

        public long ContentLength
        {
            // A missing stored file reports a length of 0 instead of throwing.
            get { return FileStorage.fileInfo.Exists ? FileStorage.fileInfo.Length : 0; }
        }

        public string ContentType
        {
            // Extensions with no known type fall back to a generic binary type, as does a name
            // with no extension.
            get { return MimeType.GetMimeType(System.IO.Path.GetExtension(Name)) ?? "application/octet-stream"; }
        }

        /// <summary>
        /// Version number of a version path, e.g. 3 for "a.txt?version=3"; -1 when there is none.
        /// </summary>
        public static int getVersionFromPath(string path)
        {
            // The last "version=" in the path wins, and matching ignores case. A null path yields
            // -1 without reaching Substring.
            int index = path == null ? -1 : path.LastIndexOf("version=", StringComparison.OrdinalIgnoreCase);
            // Only the text up to the next "&" is parsed, so "a.txt?version=3&x=1" gives "3". Both
            // "version=abc" and a bare "version=" fail TryParse and return -1.
            if (index < 0 || !int.TryParse(path.Substring(index + "version=".Length).Split('&')[0], out int number))
            {
                return -1;
            }
            return number;
        }

        public async Task ReadAsync(Stream output, long startIndex, long count)
        {
            await FileStorage.ReadAsync(output, startIndex, count);
        }

        public Task<bool> WriteAsync(Stream content, string contentType, long startIndex, long totalFileSize)
        {
            throw new DavException(PDMErrors.ZENSANOR_E_CANNOT_UPDATE_VERSION.ToString(), DavStatus.NOT_ALLOWED);
        }

        public async Task SetCommentAsync(string comment)
        {
            // The comment is written straight to the database, so the next GetPropertiesAsync call
            // picks it up.
            await context.ExecuteNonQueryAsync(context.DBContext.UpdateVersionComment(), "@Comment", comment, "@VersionId", VersionId);
        }

        public async Task<IEnumerable<PropertyValue>> GetPropertiesAsync(IList<PropertyName> names, bool allprop)
        {
            // A null Comment column becomes an empty string in the list below.
            string comment = await context.ExecuteScalarAsync<string>("SELECT Comment FROM Version WHERE VersionId = @VersionId", "@VersionId", VersionId);
            List<PropertyValue> values = new List<PropertyValue>
            {
                new PropertyValue(new PropertyName("VersionNumber", "PDMSystemProp"), VersionNumber.ToString()),
                new PropertyValue(new PropertyName("RvrVersion", "PDMSystemProp"), RvrVersion.ToString()),
                new PropertyValue(new PropertyName("Comment", "PDMSystemProp"), comment ?? string.Empty)
            };
            // With allprop the requested names are ignored. Otherwise only values whose qualified
            // name is in names are returned, so unknown names produce no entry.
            return allprop ? values : values.Where(v => names.Contains(v.QualifiedName)).ToList();
        }

        public async Task<IEnumerable<PropertyName>> GetPropertyNamesAsync()
        {
            // Passing allprop true makes the empty name list irrelevant, so all three names come
            // back, at the cost of the comment query.
            return (await GetPropertiesAsync(new List<PropertyName>(), true)).Select(v => v.QualifiedName).ToList();
        }

        public Task UpdatePropertiesAsync(IList<PropertyValue> setProps, IList<PropertyName> delProps, MultistatusException multistatus)
        {
            throw new DavException(PDMErrors.ZENSANOR_E_CANNOT_UPDATE_VERSION_PROPERTIES.ToString(), DavStatus.NOT_ALLOWED);
        }

        public Task CopyToAsync(IItemCollectionAsync destFolder, string destName, bool deep, MultistatusException multistatus)
        {
            throw new DavException(PDMErrors.ZENSANOR_E_CANNOT_COPY_VERSION.ToString(), DavStatus.NOT_ALLOWED);
        }

        public Task MoveToAsync(IItemCollectionAsync destFolder, string destName, MultistatusException multistatus)
        {
            throw new DavException(PDMErrors.ZENSANOR_E_CANNOT_MOVE_VERSION.ToString(), DavStatus.NOT_ALLOWED);
        }

        /// <summary>
        /// Deletion is refused with NOT_ALLOWED like the other changes.
        /// </summary>
        public Task DeleteAsync(MultistatusException multistatus)
        {
            throw new DavException(PDMErrors.ZENSANOR_E_NOT_IMPLEMENTED.ToString(), DavStatus.NOT_ALLOWED);
        }
    }
}
