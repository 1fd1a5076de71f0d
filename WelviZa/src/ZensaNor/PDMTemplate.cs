/*
 * Exposes one template, identified by TemplateId, as a WebDAV folder whose children are its
 * levels. Each database operation takes a SQL string from Context.DBContext and runs it through
 * one of Context's execute helpers, passing the id as "@TemplateId". Properties report the id and
 * an assigned flag from a scalar query. Property updates write a row built from up to three
 * Metadata properties. Most other operations throw DavException with the not-implemented status.
 */
using WelviZa.Exception;
using ITHit.WebDAV.Server;
using ITHit.WebDAV.Server.Class1;
using ITHit.WebDAV.Server.Paging;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace ZensaNor
{
    public class PDMTemplate : IFolderAsync
    {
        protected PDMContext Context { get; private set; }
        protected long TemplateId { get; private set; }

        /// <summary>
        /// Keeps the context, template id, name and path that the other members read.
        /// </summary>
        public PDMTemplate(PDMContext context, long templateId, long parentId, string name,
            string path, DateTime created, DateTime modified, FileAttributes fileAttributes)
        {
            Context = context;
            TemplateId = templateId;
            Name = name;
            Path = path;
        }

        /// <inheritdoc/>
        public string Name { get; protected set; }

        /// <summary>
        /// Passed as the parent path when the child levels are built in GetChildrenAsync.
        /// </summary>
        public string Path { get; set; }

        /// <inheritdoc/>
        public DateTime Modified { get { return DateTime.Now; } }
        /// <inheritdoc/>
        public DateTime Created { get { return DateTime.Now; } }

        public Task CopyToAsync(IItemCollectionAsync destFolder, string destName, bool deep, MultistatusException multistatus)
        {
            throw new DavException(PDMErrors.ZENSANOR_E_NOT_IMPLEMENTED.ToString(), DavStatus.NOT_IMPLEMENTED);
        }

        /// <summary>
        /// Runs the DeleteTemplate statement for this id. Any failure of the query is reported as a
        /// DavException with the not-implemented code and status, and the original exception is not
        /// attached.
        /// </summary>
        public async Task DeleteAsync(MultistatusException multistatus)
        {
            try
            {
                await Context.ExecuteNonQueryAsync(Context.DBContext.DeleteTemplate(), "@TemplateId", TemplateId);
            }
            catch (Exception)
            {
                throw new DavException(PDMErrors.ZENSANOR_E_NOT_IMPLEMENTED.ToString(), DavStatus.NOT_IMPLEMENTED);
            }
        }

        /// <summary>
        /// Paging and ordering are not applied. The method throws only when ordering, offset and
        /// count are all given. In every other case it returns the full list, so offset 10 with
        /// nResults 5 and no ordering still returns all levels.
        /// </summary>
        public virtual async Task<PageResults> GetChildrenAsync(IList<PropertyName> propNames, long? offset, long? nResults, IList<OrderProperty> orderProps)
        {
            IList<IHierarchyItemAsync> children = null;

            if (orderProps != null && orderProps.Count() != 0 && nResults.HasValue && offset.HasValue)
            {
                throw new NotImplementedException();
            }

            String ts = Context.DBContext.GetTemplateByLevel();
            // Levels are read for this template id and built as children under this folder's Path.
            children = await this.Context.ExecuteLevelAsync<IHierarchyItemAsync>(this.Path, ts, "@TemplateId", TemplateId);

            IEnumerable<IHierarchyItemAsync> retChildren = children;

            // The total is the number of levels returned above.
            long? totalCount = children.Count;
            return new PageResults(retChildren, totalCount);
        }

        /// <summary>
        /// Both properties and the assigned-count query are produced on every call, even when
        /// neither is requested.
        /// </summary>
        public virtual async Task<IEnumerable<PropertyValue>> GetPropertiesAsync(IList<PropertyName> names, bool allprop)
        {
            var requestedPropVals = new List<PropertyValue>();
            var props = new List<PropertyValue> { };
            props.Add(new PropertyValue(new PropertyName("TemplateId", "Metadata"), TemplateId.ToString()));
            String sSQL = Context.DBContext.checkTemplateAssigned();
            long retVal = await Context.ExecuteScalarAsync<long>(sSQL, "@TemplateId", TemplateId);
            // Any nonzero count becomes "True" and zero becomes "False", so a count of 3 gives
            // "True".
            props.Add(new PropertyValue(new PropertyName("IsAssigned", "Metadata"), (retVal == 0 ? false : true).ToString()));

            if (allprop)
            {
                requestedPropVals = props;
            }
            else
            {
                foreach (PropertyValue p in props)
                {
                    // Depends on PropertyName equality. Requested names that match neither
                    // property are dropped, not reported.
                    if (names.Contains(p.QualifiedName))
                    {
                        requestedPropVals.Add(p);
                    }
                }
            }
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

        /// <summary>
        /// Only three Metadata properties are used: LevelName is written to the Name column, while
        /// TemplateId and ItemDefinitionId keep their own names. Every other property is skipped
        /// without error.
        /// </summary>
        public async Task UpdatePropertiesAsync(IList<PropertyValue> setProps, IList<PropertyName> delProps, MultistatusException multistatus)
        {
            try
            {
                List<com.objectspace.jgl.Pair> pS = new List<com.objectspace.jgl.Pair>();

                for (int i = 0; i < setProps.Count; ++i)
                {
                    if (setProps[i].QualifiedName.Name == "LevelName" && setProps[i].QualifiedName.Namespace == "Metadata")
                    {
                        pS.Add(new com.objectspace.jgl.Pair("Name", setProps[i].Value));
                        continue;
                    }
                    if (setProps[i].QualifiedName.Name == "TemplateId" && setProps[i].QualifiedName.Namespace == "Metadata")
                    {
                        pS.Add(new com.objectspace.jgl.Pair(setProps[i].QualifiedName.Name, setProps[i].Value));
                        continue;
                    }
                    if (setProps[i].QualifiedName.Name == "ItemDefinitionId" && setProps[i].QualifiedName.Namespace == "Metadata")
                    {
                        pS.Add(new com.objectspace.jgl.Pair(setProps[i].QualifiedName.Name, setProps[i].Value));
                        continue;
                    }
                }
                // If no recognised property was sent, no statement runs at all.
                if (pS.Count > 0)
                {
                    String lValues = "";
                    String pValues = "";
                    List<object> parameters = new List<object>();
                    for (int i = 0; i < pS.Count; ++i)
                    {
                        var v = pS[i].second.ToString();
                        // Empty values and the exact value "null" in any letter case become
                        // SQL NULL.
                        v = (v == string.Empty || string.Equals(v, "NULL", StringComparison.OrdinalIgnoreCase)) ? null : v;
                        pValues = pValues + pS[i].first.ToString();
                        // The parameter suffix is the index in pS, so a NULL in the middle leaves
                        // a gap. For [(Name,"A"),(TemplateId,""),(ItemDefinitionId,"7")] this
                        // gives "Name,TemplateId,ItemDefinitionId" and "@Value0,NULL,@Value2".
                        lValues = lValues + ((v == null) ? "NULL" : "@Value" + i);
                        if (v != null)
                        {
                            // Parameters alternate name then value, for example
                            // ["@Value0","A","@Value2","7"], and only non-null values get an
                            // entry.
                            parameters.Add("@Value" + i);
                            parameters.Add(v);
                        }
                        if (i < pS.Count - 1)
                        {
                            lValues = lValues + ",";
                            pValues = pValues + ",";
                        }
                    }
                    // The column list and value list fill the first and second format slots of the
                    // AddNewLevel statement. Column names come only from the three fixed names
                    // above, while values travel as parameters.
                    String ts = String.Format(Context.DBContext.AddNewLevel(), pValues, lValues);
                    await Context.ExecuteNonQueryAsync(ts, parameters.ToArray());
                }
            }
            catch (Exception ex)
            {
                // Any failure, including one from the database, is rethrown as a property-update
                // error with the original exception attached.
                throw new DavException(PDMErrors.ZENSANOR_E_PROPERTY_UPDATION_FAILED.ToString(), ex);
            }
        }

        /// <summary>
        /// Files cannot be created under a template.
        /// </summary>
        public Task<ITHit.WebDAV.Server.Class1.IFileAsync> CreateFileAsync(string name)
        {
            throw new DavException(PDMErrors.ZENSANOR_E_NOT_IMPLEMENTED.ToString(), DavStatus.NOT_IMPLEMENTED);
        }

        public Task CreateFolderAsync(string name)
        {
            throw new DavException(PDMErrors.ZENSANOR_E_NOT_IMPLEMENTED.ToString(), DavStatus.NOT_IMPLEMENTED);
        }
    }
}
