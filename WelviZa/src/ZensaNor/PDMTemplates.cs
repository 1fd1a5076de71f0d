/*
 * Presents ".system/.metadata/.templates" as a WebDAV folder whose children are the stored
 * templates. A static field holds one shared instance, created by the first getSingleton call.
 * Listing runs a template query and a separate count query, both with 0 as the parent key.
 * Creating a subfolder inserts a new template by name. Properties are always empty, and the
 * remaining operations throw DavException with the not-implemented status.
 */
using WelviZa.Exception;
using ITHit.WebDAV.Server;
using ITHit.WebDAV.Server.Class1;
using ITHit.WebDAV.Server.Paging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace ZensaNor
{
    public class PDMTemplates : IFolderAsync
    {
        protected PDMContext Context { get; private set; }
        public static string TEMPLATES_NAME = ".templates";
        /// <summary>
        /// Computed once when the type initialises, so a later change to TEMPLATES_NAME does not
        /// change this path.
        /// </summary>
        public static string TEMPLATES_PATH = ".system/.metadata/" + TEMPLATES_NAME;
        static PDMTemplates singleton = null;
        /// <summary>
        /// The first call creates the instance with its context. Later calls return that same
        /// instance and ignore their argument.
        /// </summary>
        public static PDMTemplates getSingleton(PDMContext contextIn)
        {
            if (singleton == null)
            {
                singleton = new PDMTemplates(contextIn);
            }
            return singleton;
        }
        public string Path { get; set; }
        /// <summary>
        /// Public, so callers can also create instances outside getSingleton.
        /// </summary>
        public PDMTemplates(PDMContext context)
        {
            Context = context;
            Path = TEMPLATES_PATH;
        }

        /// <inheritdoc/>
        public string Name { get { return TEMPLATES_NAME; } }

        /// <inheritdoc/>
        public DateTime Modified { get { return DateTime.Now; } }
        /// <inheritdoc/>
        public DateTime Created { get { return DateTime.Now; } }

        public Task CopyToAsync(IItemCollectionAsync destFolder, string destName, bool deep, MultistatusException multistatus)
        {
            throw new DavException(PDMErrors.ZENSANOR_E_NOT_IMPLEMENTED.ToString(), DavStatus.NOT_IMPLEMENTED);
        }

        public Task DeleteAsync(MultistatusException multistatus)
        {
            throw new DavException(PDMErrors.ZENSANOR_E_NOT_IMPLEMENTED.ToString(), DavStatus.NOT_IMPLEMENTED);
        }


        /// <summary>
        /// Same paging rule as a single template: it throws only when ordering, offset and count
        /// are all present, and otherwise returns every template.
        /// </summary>
        public virtual async Task<PageResults> GetChildrenAsync(IList<PropertyName> propNames, long? offset, long? nResults, IList<OrderProperty> orderProps)
        {
            IList<IHierarchyItemAsync> children = null;

            if (orderProps != null && orderProps.Count() != 0 && nResults.HasValue && offset.HasValue)
            {
                throw new NotImplementedException();
            }
            String ts = Context.DBContext.GetMTDTemplate();
            // Zero is passed as the item key, so templates are read from the top level and built
            // under this folder's Path.
            children = await Context.ExecuteTemplateAsync<IHierarchyItemAsync>(this.Path, ts, "@ItemId", 0);
            IEnumerable<IHierarchyItemAsync> retChildren = children;
            // The total comes from its own count query rather than from children.Count.
            long? totalCount = await Context.ExecuteScalarAsync<long>(Context.DBContext.GetMTDTemplateCount(), "@Parent", 0);
            return new PageResults(retChildren, totalCount);
        }

        /// <summary>
        /// Returns an empty list whatever names are requested or whether allprop is set.
        /// </summary>
        public virtual async Task<IEnumerable<PropertyValue>> GetPropertiesAsync(IList<PropertyName> props, bool allprop)
        {
            IList<PropertyValue> requestedPropVals = new List<PropertyValue>();
            return requestedPropVals;
        }

        public Task<IEnumerable<PropertyName>> GetPropertyNamesAsync()
        {
            throw new DavException(PDMErrors.ZENSANOR_E_NOT_IMPLEMENTED.ToString(), DavStatus.NOT_IMPLEMENTED);
        }

        public Task MoveToAsync(IItemCollectionAsync destFolder, string destName, MultistatusException multistatus)
        {
            throw new DavException(PDMErrors.ZENSANOR_E_NOT_IMPLEMENTED.ToString(), DavStatus.NOT_IMPLEMENTED);
        }

        public Task UpdatePropertiesAsync(IList<PropertyValue> setProps, IList<PropertyName> delProps, MultistatusException multistatus)
        {
            throw new DavException(PDMErrors.ZENSANOR_E_NOT_IMPLEMENTED.ToString(), DavStatus.NOT_IMPLEMENTED);
        }
        public Task<ITHit.WebDAV.Server.Class1.IFileAsync> CreateFileAsync(string name)
        {
            throw new DavException(PDMErrors.ZENSANOR_E_NOT_IMPLEMENTED.ToString(), DavStatus.NOT_IMPLEMENTED);
        }

        /// <summary>
        /// Adds a template named after the new folder. A null name raises an invalid-template-name
        /// error, while an empty string is still passed to the insert.
        /// </summary>
        public async Task CreateFolderAsync(string name)
        {
            String sSQL = Context.DBContext.AddNewTemplate();
            if (name != null)
            {
                await Context.ExecuteNonQueryAsync(sSQL, "@TemplateName", name);
            }
            else
            {
                throw new DavException(PDMErrors.ZENSANOR_E_INVALID_TEMPLATE_NAME.ToString());
            }
        }
    }
}
