/*
 * Exposes a stored preview image, held in memory as a byte array with a version id, as a WebDAV
 * file in the PDM hierarchy. Reading writes the whole array to the output, the length comes from
 * the array, and the content type is always generic binary. Property requests return either
 * nothing or the item GUID, and every copy, move, delete, purge, restore and property-change
 * method throws a not-implemented DavException.
 */
using WelviZa.Exception;
using ITHit.WebDAV.Server;
using ITHit.WebDAV.Server.Class1;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace ZensaNor.Data
{
    public class PreviewImage : PDMFile
    {
        public const string PREVIEW_IMAGE_PATH = ".system/.data/.previewImage";
        public byte[] Image { get; private set; }
        public long VersionId { get; private set; }

        /// <summary>
        /// Keeps the image bytes and version id as given, and hands the other values to the PDMFile
        /// base with -1L as its final argument.
        /// </summary>
        public PreviewImage(PDMContext context, long itemId, long parentId, string name, string path, DateTime created, DateTime modified, FileAttributes fileAttributes, byte[] previewImage, long versionId, Guid guid) : base(context, itemId, parentId, name, path, created, modified, fileAttributes, guid, -1L)
        {
            this.Image = previewImage;
            this.VersionId = versionId;
        }

        public override long ContentLength
        {
            get
            {
                // A null image reports length 0 rather than throwing, so size queries still get an
                // answer.
                if (this.Image == null)
                    return 0;

                return this.Image.Length;
            }
        }

        public override string ContentType
        {
            get
            {
                string mime = "application/octet-stream";

                return mime;
            }
        }


        public async override Task ReadAsync(System.IO.Stream output, long byteStart, long count)
        {
            try
            {
                // Writes the full Image array in one call; any IOException from the output stream
                // is caught and dropped, so the returned task still completes normally.
                await output.WriteAsync(this.Image, 0, this.Image.Length);
            }
            catch (System.IO.IOException)
            {
            }
        }

        public async override Task<IEnumerable<PropertyValue>> GetPropertiesAsync(IList<PropertyName> names, bool allprop)
        {
            IList<PropertyValue> l = new List<PropertyValue>();
            // If only few properties are reqested and there are none in it, return now.
            if (names != null)
            {
                // Returns an empty list when every requested name is in the DAV: namespace and
                // allprop is false; for example [DAV:getetag] gives nothing, and so does an empty
                // names list, since 0 equals 0.
                if (names.Count == names.Where(x => x.Namespace == "DAV:").Count() && !allprop)
                    return l;
            }
            // Any other request, including a null names list, gets exactly one value: the GUID in
            // uppercase under ITEM_GUID in the PDMSystemProp namespace, whatever names were asked
            // for.
            l.Add(new PropertyValue(new PropertyName(ITEM_GUID, "PDMSystemProp"), Guid.ToString().ToUpper()));

            return l;
        }

        public async override Task CopyToAsync(IItemCollectionAsync destFolder, string destName, bool deep, MultistatusException multistatus)
        {
            // Because the method is async, the DavException is stored in the returned task and
            // reaches the caller when it awaits, carrying the not-implemented status.
            throw new DavException(PDMErrors.ZENSANOR_E_NOT_IMPLEMENTED.ToString(), DavStatus.NOT_IMPLEMENTED);
        }

        public async override Task MoveToAsync(IItemCollectionAsync destFolder, string destName, MultistatusException multistatus)
        {
            throw new DavException(PDMErrors.ZENSANOR_E_NOT_IMPLEMENTED.ToString(), DavStatus.NOT_IMPLEMENTED);
        }

        public async override Task DeleteAsync(MultistatusException multistatus)
        {
            throw new DavException(PDMErrors.ZENSANOR_E_NOT_IMPLEMENTED.ToString(), DavStatus.NOT_IMPLEMENTED);
        }
        internal async override Task DeleteThisItemAsync()
        {
            throw new DavException(PDMErrors.ZENSANOR_E_NOT_IMPLEMENTED.ToString(), DavStatus.NOT_IMPLEMENTED);
        }
        public async override Task<bool> PurgeAsync()
        {

            throw new DavException(PDMErrors.ZENSANOR_E_NOT_IMPLEMENTED.ToString(), DavStatus.NOT_IMPLEMENTED);
        }

        public async override Task<(bool, Dictionary<string, string>)> RestoreAsync()
        {
            throw new DavException(PDMErrors.ZENSANOR_E_NOT_IMPLEMENTED.ToString(), DavStatus.NOT_IMPLEMENTED);
        }

        public async override Task UpdatePropertiesAsync(IList<PropertyValue> setProps, IList<PropertyName> delProps, MultistatusException multistatus)
        {
            throw new DavException(PDMErrors.ZENSANOR_E_NOT_IMPLEMENTED.ToString(), DavStatus.NOT_IMPLEMENTED);
        }

        protected async override Task SetPropertyAsync(PropertyValue prop)
        {
            throw new DavException(PDMErrors.ZENSANOR_E_NOT_IMPLEMENTED.ToString(), DavStatus.NOT_IMPLEMENTED);
        }

        protected async override Task RemovePropertyAsync(string name, string ns)
        {
            throw new DavException(PDMErrors.ZENSANOR_E_NOT_IMPLEMENTED.ToString(), DavStatus.NOT_IMPLEMENTED);
        }
    }
}
