/*
 * Presents the set of all revisions as a WebDAV folder at the fixed path
 * .system/.metadata/.revisions. Listing children returns every revision row, and reading
 * properties reports the newest revision as LastRevisionId. Creating a folder creates a revision.
 * UpdatePropertiesAsync carries the main flow: it reads Metadata values from a property update,
 * picks or creates a revision, moves the listed versions to it in the database, places the
 * matching files under that revision in file storage, and notifies the socket service.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using ITHit.WebDAV.Server;
using ITHit.WebDAV.Server.Paging;
using System.Threading;
using System.Data;
using System.Collections;
using System.Data.Common;
using System.IO;
using WelviZa.Exception;
using ITHit.WebDAV.Server.Class1;
using System.Xml.XPath;


namespace ZensaNor
{
    public class PDMRevisions : IFolderAsync
    {
        // [hint] - create a common pdmrevisions.
        public static PDMRevisions getSingleton(PDMContext contextIn)
        {
            if (singleton == null)
            {
                singleton = new PDMRevisions(contextIn);
            }
            return singleton;
        }

        protected PDMContext Context { get; private set; }

        public static String REVISIONS_NAME = ".revisions";
        /// <summary>
        /// Static initializers run in textual order, so REVISIONS_NAME is already set when this
        /// path is built.
        /// </summary>
        public static String REVISIONS_PATH = ".system/.metadata/" + REVISIONS_NAME;

        private static PDMRevisions singleton = null;

        public String Path { get; set; }

        public PDMRevisions(PDMContext context)
        {
            this.Context = context;
            this.Path =REVISIONS_PATH;
        }
        public string Name
        {
            get
            {
                return REVISIONS_NAME;
            }
        }
        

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
            // Ordering combined with paging gets a 501; every other request gets all revisions,
            // unpaged.
            if (orderProps != null && orderProps.Count() > 0 && nResults.HasValue && offset.HasValue)
            {
                DavException ex = new DavException(PDMErrors.ZENSANOR_E_NOT_IMPLEMENTED.ToString(), DavStatus.NOT_IMPLEMENTED);
                throw ex;
            }
           
            
                string sql = Context.DBContext.GetRevisions();
                IList<IHierarchyItemAsync> resultList = await Context.ExecuteRevisionAsync<IHierarchyItemAsync>(Path, sql,
                    new object[] { });
                itemList = resultList;
            

            var children = itemList;
            // The total comes from a separate count query with @Parent bound to 0, not from the
            // length of the list just loaded.
            PageResults p = new PageResults(children, await Context.ExecuteScalarAsync<Int64>(Context.DBContext.GetRevisionCount(), new object[]{
                                                                                                                    "@Parent", 0
                                                                                                                }));

            return p;
        }

        /// <summary>
        /// props and allprop are ignored. The one value produced, LastRevisionId, is the Name of
        /// the first row from GetMaxRevision, and no rows means an empty result.
        /// UpdatePropertiesAsync parses that same Name as a number.
        /// </summary>
        public virtual async Task<IEnumerable<PropertyValue>> GetPropertiesAsync(IList<PropertyName> props, Boolean allprop)
        {
            List<PropertyValue> requestedPropVals = new List<PropertyValue>();

            string sql = Context.DBContext.GetMaxRevision();
            IList<IHierarchyItemAsync> resultList = await Context.ExecuteRevisionAsync<IHierarchyItemAsync>(Path, sql, new Object[] { });
            
            if (resultList.Count>0)
            requestedPropVals.Add(new PropertyValue(new PropertyName("LastRevisionId", "Metadata"), resultList[0].Name));


            return requestedPropVals;
        }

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
        /// <summary>
        /// Only Metadata entries named NewRevisionId, VersionIds, ItemPaths and Description are
        /// read; every other entry, and all of delProps, is ignored.
        /// </summary>
        public async Task UpdatePropertiesAsync(IList<PropertyValue> setProps, IList<PropertyName> delProps, MultistatusException multistatus)
        {
            // -1 means there is no usable revision id. It stays -1 when NewRevisionId is missing
            // or not a number, and then both the database step and the file step below are
            // skipped.
            Int64 newRevisionId = -1;
            string description = string.Empty;
            string strVersionIds = string.Empty;
            string strItemPaths = string.Empty;
            bool createNewRevision = false;
            // Nothing is acted on until the loop ends, so the order of entries doesn't matter; a
            // repeated name keeps its last value, but once createNewRevision is true it stays
            // true.
            foreach (PropertyValue pv in setProps)
            {
                if (pv.QualifiedName.Namespace == "Metadata")
                {
                    if (pv.QualifiedName.Name == "NewRevisionId")
                    {
                        Int64 rev = -1;
                        bool parsed = Int64.TryParse(pv.Value, out rev);
                        if (parsed == true)
                        {
                            newRevisionId = rev;
                            string sql = Context.DBContext.GetMaxRevision();
                            IList<IHierarchyItemAsync> resultList = await Context.ExecuteRevisionAsync<IHierarchyItemAsync>(Path, sql, new Object[] { });

                            if (resultList.Count > 0)
                            {
                                string strCurrentRev = resultList[0].Name;
                                Int64 currentRev = -1;
                                parsed = Int64.TryParse(strCurrentRev, out currentRev);
                                // A request for an id older than the newest revision sets the
                                // flag: with 5 as the newest, asking for 3 sets it, while asking
                                // for 5 or 7 leaves it clear.
                                if (parsed && currentRev > rev)
                                {
                                    createNewRevision = true;
                                }
                            }
                        }
                    }
                    else if (pv.QualifiedName.Name == "VersionIds")
                    {
                        strVersionIds = pv.Value;
                    }
                    else if (pv.QualifiedName.Name == "ItemPaths")
                    {
                        strItemPaths = pv.Value;
                    }
                    else if (pv.QualifiedName.Name == "Description")
                    {
                        description = pv.Value;
                    }
                }
            }

            if (createNewRevision)
            {
                newRevisionId = await makeNewRevision(description);
            }

            string[] versionIds = null;
            // Int64.Parse throws FormatException for any entry that isn't a whole number, such as
            // the empty one in "4,,7", before any version is moved.
            if (newRevisionId > -1 && !string.IsNullOrWhiteSpace(strVersionIds))
            {
                versionIds = strVersionIds.Split(",");
                Int64[] argVersionIds = Array.ConvertAll(versionIds, new Converter<string, Int64>(Int64.Parse));

                // The flag is set again and cleared only when the chosen revision exists and has
                // no versions yet. For example, asking for 3 with 5 as the newest creates 6 above,
                // 6 is found empty and is reused; asking for 5 when 5 already holds versions, or
                // for 9 when there is no revision 9, creates a new one.
                createNewRevision = true;
                string sql = Context.DBContext.GetRevisionByRevisionId();
                IList<IHierarchyItemAsync> matchingRevisions = await Context.ExecuteRevisionAsync<IHierarchyItemAsync>(Path, sql, new Object[] {"@RevisionId", 
                                                                                                                                           newRevisionId });
                if (matchingRevisions.Count > 0)
                {
                    string versionsSql = Context.DBContext.GetVersionByRevisionID();
                    IList<IHierarchyItemAsync> revisionVersions = await Context.ExecuteVersionAsync<IHierarchyItemAsync>(Path, versionsSql,
                    new object[] {
                    "@RevisionId", newRevisionId });
                    if (revisionVersions.Count == 0)
                    {
                        createNewRevision = false;
                    }
                }
                if (createNewRevision)
                {
                    newRevisionId = await makeNewRevision(description);
                }
                // The parsed ids, joined again with commas, are formatted into the SQL text, while
                // the revision id is bound as a parameter.
                string updateSql = string.Format(Context.DBContext.UpdateVersionByRevisionId(), string.Join(",", argVersionIds));
                await Context.ExecuteNonQueryAsync(updateSql, new Object[] {
                             "@RevisionId", newRevisionId
                         });
            }

            // The file step also needs versionIds, which are set only when the database step above
            // ran.
            if (Context.Exception == null && !string.IsNullOrWhiteSpace(strItemPaths))
            {
                String[] itemPaths = strItemPaths.Split(",");
                if (versionIds != null)
                {
                    int index = 0;
                    // Paths are paired with version ids by position: fewer paths than ids makes
                    // GetValue throw IndexOutOfRangeException, and extra paths are ignored.
                    while (index < versionIds.Length)
                    {
                        string strVersionId = versionIds.GetValue(index) as string;
                        string strItemPath = itemPaths.GetValue(index) as string;
                        // The slash is trimmed for the version lookup and the storage call and
                        // added back for the item lookup, so "docs/a.txt/" becomes "docs/a.txt"
                        // and then "docs/a.txt/" again.
                        strItemPath = strItemPath.TrimEnd('/');
                        Int64 versionId = -1;
                        if (Int64.TryParse(strVersionId, out versionId))
                        {
                            string versionSql = Context.DBContext.GetVersionByRevisionByVersion();
                            // The lookup uses both ids, so a version is found only if the update
                            // above moved it into newRevisionId.
                            IList<Version> versions = await Context.ExecuteVersionAsync<Version>(strItemPath, versionSql,
                                                  new object[] {
                                                   "@RevisionId", newRevisionId
                                                ,  "@VersionId", versionId });
                            if (versions.Count > 0)
                            {

                                int itemId = versions[0].ItemId;
                                int versionNumber = versions[0].VersionNumber;



                                string itemSql = Context.DBContext.GetItemByItemID();
                                IList<PDMHierarchyItem> items = await Context.ExecuteItemAsync<PDMHierarchyItem>(strItemPath + "/", itemSql,
                                        new object[] { "@ItemId", itemId });
                                if (items.Count > 0)
                                {
                                    // Only PDMFile items go into the revision directory; any other
                                    // item is skipped.
                                    PDMFile file = items[0] as PDMFile;
                                    if (file != null)
                                    {
                                        

                                        await file.FileStorage.putUnderRevisionDirectory(strItemPath, versionNumber, file.Name, newRevisionId);
                                    }

                                    
                                }

                            }
                        }
                        index++;
                    }
                }
            }
            // Sent whenever the method gets this far, even when no Metadata entry was recognised;
            // an exception thrown earlier skips it.
            await Context.socketService.NotifyUpdatedAsync(Path);

        }

        public async Task<long> makeNewRevision(string description)
        {
            Int64 newRev = -1;
            string sql = Context.DBContext.AddNewRevision();
            await Context.ExecuteNonQueryAsync(sql, new object[] {
                                              "@Name", description
                                          });
            newRev = Context.ExecuteScalar<Int64>(Context.DBContext.GetLastInsertedRowId(), new object[] { });
            return newRev;
        }

        public Task<IFileAsync> CreateFileAsync(string name)
        {
            DavException ex = new DavException(PDMErrors.ZENSANOR_E_NOT_IMPLEMENTED.ToString(), DavStatus.NOT_IMPLEMENTED);
            throw ex;
        }

        /// <summary>
        /// The requested folder name becomes the new revision's name, but the notification uses the
        /// new id. For example, a folder "Release A" that gets id 12 is reported as 12 under Path,
        /// joined with System.IO.Path.Combine.
        /// </summary>
        public async Task CreateFolderAsync(string name)
        {
            long newRev = await makeNewRevision(name);

            await Context.socketService.NotifyCreatedAsync(System.IO.Path.Combine(this.Path, newRev.ToString()));
        }

    }
}
