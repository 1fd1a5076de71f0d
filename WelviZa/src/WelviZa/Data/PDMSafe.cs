/*
 * Represents one safe as a WebDAV hierarchy item that holds a display name and a GUID. It builds
 * per-safe storage locations by putting that GUID into templates from the shared context's
 * configuration. The server context creates a new instance for each lookup, and an instance holds
 * no state beyond the values passed in. Only property reading returns data; the copy, move, update
 * and delete operations complete without acting.
 */
using ZensaNor;
using WelviZa.Exception;
using ITHit.WebDAV.Server;
using ITHit.WebDAV.Server.Class1;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;

namespace WelviZa.Data
{
    public class PDMSafe : ITHit.WebDAV.Server.IHierarchyItemAsync
        , ITHit.Server.IHierarchyItemBaseAsync
    {
        public PDMSafe(PDMContext context, string safeName, string safeGuid)
        {
            Context = context;
            Name = safeName;
            Guid = safeGuid;
        }
        protected PDMContext Context { get; set; }

        public string Name
        {
            get;
            private set;
        }
        /// <summary>
        /// Placeholder in configured paths and connection strings; ConnectionString and
        /// RepositoryPath replace it with the safe's GUID.
        /// </summary>
        const string SAFENAME = "<<SAFENAME>>";
        public string Guid
        {
            get;
            private set;
        }    
        public string Path {
            get;
            set;
        }
        public DateTime Modified
        {
            get;
            private set;
        }
        public DateTime Created
        {
            get;
            private set;
        }
        public string SafeId {
            get
            {
                return Guid;
            }
        }

        public string ConnectionString
        {
            get {
                // Every occurrence of the placeholder is replaced. For example, a template "Data
                // Source=meta/<<SAFENAME>>.db" with GUID "AB12" gives "Data Source=meta/AB12.db".
                // A template without the placeholder yields the same string for every safe.
                return Context.ContextConfig.ConnectionString.Replace(SAFENAME, SafeId); ;
            }
        }
        public string RepositoryPath
        {
            get
            {
                return Context.ContextConfig.RepositoryPath.Replace(SAFENAME,SafeId);
            }
        }
        public string ManifestFilePath
        {
            get
            {
                // Unlike the two properties above, this path is shared by all safes and is not
                // rewritten.
                return Context.ContextConfig.ManifestFilePath;
            }
        }

        public async Task<IEnumerable<PropertyValue>> GetPropertiesAsync(IList<PropertyName> props, bool allprop)
        {
            // The props and allprop arguments are not consulted. The same two Metadata properties
            // come back for any request, and the name is URL-decoded first.
            IList <PropertyValue> l = new List<PropertyValue>() { new PropertyValue(new PropertyName("SafeName", "Metadata"), ITHit.WebDAV.Server.EncodeUtil.DecodeUrlPart(Name))
               , new PropertyValue(new PropertyName("GUID", "Metadata"), Guid)
            };
            return l;
        }

        /// <summary>
        /// Returns null here; because it is virtual, a subclass can override it to supply a value.
        /// </summary>
        public virtual async  Task<PDMProperty> GetPropertyWithNameAsync(string propertyName)
        {            
            return null;                        
        }

        public async Task<IEnumerable<PropertyName>> GetPropertyNamesAsync()
        {
            return null;
        }

        public async Task CopyToAsync(IItemCollectionAsync destFolder, string destName, bool deep, MultistatusException multistatus)
        {
        }        

        public async Task MoveToAsync(IItemCollectionAsync destFolder, string destName, MultistatusException multistatus)
        {
        }

        
        public async Task UpdatePropertiesAsync(IList<PropertyValue> setProps, IList<PropertyName> delProps, MultistatusException multistatus)
        {

        }

        internal async Task DeleteThisItemAsync()
        {

        }

        public async Task DeleteAsync(MultistatusException multistatus)
        {

        }
    }
}
