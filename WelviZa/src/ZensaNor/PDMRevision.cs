/*
 * Presents one revision as a WebDAV folder whose children are the versions assigned to it, loaded
 * through the shared context by RevisionId. Apart from its accessors, only the child listing does
 * any work. Property reads return nothing, and copying, deleting, moving, listing property names,
 * updating properties and creating files or folders throw a NOT_IMPLEMENTED DavException. Both
 * timestamps are read from the clock.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using ITHit.WebDAV.Server;

using ITHit.WebDAV.Server.Paging;
using System.IO;
using ITHit.WebDAV.Server.Class1;

using WelviZa.Exception;
using System.Collections;
using System.Xml.XPath;


namespace ZensaNor
{
    public class PDMRevision : IFolderAsync
    {
        protected PDMContext Context { get; private set; }
        public Int64 RevisionId { get; private set; }
        public string Description { get; private set; }

        /// <summary>
        /// RevisionId is the key used to select this revision's versions; Path is handed to
        /// ExecuteVersionAsync along with that query.
        /// </summary>
        public PDMRevision(PDMContext context, Int64 revisionId, string description, long parentId, String name, String path, DateTime created, DateTime modified, FileAttributes fileAttributes)
        {
            this.Context = context;
            this.RevisionId = revisionId;
            this.Description = description;
            this.Name = name;
            this.Path = path;
        }




        public string Name { get; protected set; }
        

        public String Path { get; set; }
        /// <summary>
        /// Modified and Created are not stored: each read returns DateTime.Now in local time, so
        /// two reads of the same revision can differ.
        /// </summary>
        public DateTime Modified
        {
            get
            {
                return DateTime.Now;
            }
        }

        public DateTime Created
        {
            get
            {
                return DateTime.Now;
            }
        }


        public Task CopyToAsync(IItemCollectionAsync destFolder, String destName, Boolean deep, MultistatusException multistatus)
        {
            DavException ex = new DavException(PDMErrors.ZENSANOR_E_NOT_IMPLEMENTED.ToString(), DavStatus.NOT_IMPLEMENTED);
            throw ex;
        }

        public Task DeleteAsync(MultistatusException multistatus)
        {
            DavException ex = new DavException(PDMErrors.ZENSANOR_E_NOT_IMPLEMENTED.ToString(), DavStatus.NOT_IMPLEMENTED);
            throw ex;
        }

        public virtual async Task<PageResults> GetChildrenAsync(IList<PropertyName> propNames, Int64? offset, Int64? nResults, IList<OrderProperty> orderProps)
        {
            IList<IHierarchyItemAsync> itemList = null;
            // A 501 is returned only when a request asks for ordering and paging together. Any
            // other request gets every version of the revision, unpaged; for example, offset 0 and
            // nResults 10 with no ordering.
            if (orderProps != null && orderProps.Count() > 0 && nResults.HasValue && offset.HasValue)
            {
                DavException ex = new DavException(PDMErrors.ZENSANOR_E_NOT_IMPLEMENTED.ToString(), DavStatus.NOT_IMPLEMENTED);
                throw ex;
            }
            else
            {
                string sql = Context.DBContext.GetVersionByRevision();
                IList<IHierarchyItemAsync> resultList = await Context.ExecuteVersionAsync<IHierarchyItemAsync>(Path, sql,
                   new object[]{
                       "@RevisionId", RevisionId
                   });
                itemList = resultList;
            }

            var children = itemList;
            // The total reported with the page is not the number of versions loaded. It comes from
            // GetRevisionCount with @Parent bound to 0, so it doesn't depend on RevisionId.
            PageResults p = new PageResults(children, await Context.ExecuteScalarAsync<Int64>(Context.DBContext.GetRevisionCount(), new object[]{
                                                                                                                    "@Parent", 0
                                                                                                                }));

            return p;
        }

        /// <summary>
        /// Returns an empty list for every request, whatever props and allprop hold.
        /// </summary>
        public virtual async Task<IEnumerable<PropertyValue>> GetPropertiesAsync(IList<PropertyName> props, Boolean allprop)
        {
            List<PropertyValue> requestedPropVals = new List<PropertyValue>();

            return requestedPropVals;
        }

        /// <summary>
        /// The remaining operations are not supported for a single revision and throw
        /// NOT_IMPLEMENTED at the moment of the call, because none of these methods is async.
        /// </summary>
        public Task<IEnumerable<PropertyName>> GetPropertyNamesAsync()
        {
            DavException ex = new DavException(PDMErrors.ZENSANOR_E_NOT_IMPLEMENTED.ToString(), DavStatus.NOT_IMPLEMENTED);
            throw ex;
        }
        public Task MoveToAsync(IItemCollectionAsync destFolder, String destName, MultistatusException multistatus)
        {
            DavException ex = new DavException(PDMErrors.ZENSANOR_E_NOT_IMPLEMENTED.ToString(), DavStatus.NOT_IMPLEMENTED);
            throw ex;
        }
        public Task UpdatePropertiesAsync(IList<PropertyValue> setProps, IList<PropertyName> delProps, MultistatusException multistatus)
        {
            DavException ex = new DavException(PDMErrors.ZENSANOR_E_NOT_IMPLEMENTED.ToString(), DavStatus.NOT_IMPLEMENTED);
            throw ex;
        }

        public Task<IFileAsync> CreateFileAsync(string name)
        {
            DavException ex = new DavException(PDMErrors.ZENSANOR_E_NOT_IMPLEMENTED.ToString(), DavStatus.NOT_IMPLEMENTED);
            throw ex;
        }

        public Task CreateFolderAsync(string name)
        {
            DavException ex = new DavException(PDMErrors.ZENSANOR_E_NOT_IMPLEMENTED.ToString(), DavStatus.NOT_IMPLEMENTED);
            throw ex;
        }

    }
}
