using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using System.Threading.Tasks;
using WelviZa.Exception;
using com.objectspace.jgl;
using ITHit.WebDAV.Server;
using ITHit.WebDAV.Server.Paging;

namespace ZensaNor
{
    /// <summary>
    /// Virtual collection listing all item categories. Adding properties to it creates a new
    /// category.
    /// </summary>
    public class ItemCategories : PDMCollection
    {
        /// <summary>
        /// The leading dot puts the collection under the hidden ".system/.metadata" tree shown in
        /// the path below.
        /// </summary>
        public static string ITEM_CATEGORIES_NAME = ".itemcategories";
        public static string ITEM_CATEGORIES_PATH = ".system/.metadata/.itemcategories";

        public ItemCategories(PDMContext context) : base(context, ITEM_CATEGORIES_NAME, ITEM_CATEGORIES_PATH)
        {

        }

        /// <summary>
        /// Gets paged list of files and folders without properties using range of items.
        /// </summary>
        /// <param name="offset">Specifies the offset (position of the first item) of the page.
        /// Offset is number of items from the beginning and starts at 0.
        /// Engine uses this parameter when client includes a Range header to HTTP GET request.
        /// Engine will never provide visitor with <b>offset</b> and <b>nResults</b> when Engine is in CalDAV or CardDAV mode.
        /// See also <see cref="GetChildrenAsync(IList{PropertyName}, int?, int?, IList{OrderProperty})"/>.</param>
        /// <param name="nResults">Specifies the maximum number of items to return. This parameter is set together with
        /// the offset. Engine never requests more than 256 items at a time so the page will never be larger that this number.
        /// Engine will never provide visitor with <b>offset</b> and <b>nResults</b> when Engine is in CalDAV or CardDAV mode.
        /// </param>
        /// <param name="propNames">List of properties to return with children.
        /// You can safely ignore this parameter if you don't implement Property Preloading in your WebDAV server
        /// by always returning empty list: <br/>
        /// <code>return new PageResults(list, total, new List>PropertyValue>());</code>
        /// More info: <see href="https://www.webdavsystem.com/server/creating_webdav_server/properties/#preload" /></param>
        /// <param name="orderProps">List of order properties. If specified, only offset and nResults properties are used.
        /// Engine will never provide visitor with <b>orderProps</b> when Engine is in CalDAV or CardDAV mode.</param>
        /// <returns>This method must return a collection of child files and folders as <see cref="PageResults"/> object.
        /// In case range is not selected this method must return all available items, ignoring nResults and
        /// a cancellation token that may be passed as method parameter in an overload method.
        /// Engine will only call this method when WebDAV client requests the collection
        /// using WebDAV Range header. For example, Microsoft Office uses Range header to work with large folders quickly. In case you can't
        /// return a page range you can safely throw <b>DavException</b> with DavStatus = 501 (not implemented).
        /// In this case Engine will remember this configuration at runtime and will no longer call paging method.</returns>
        public override async Task<PageResults> GetChildrenAsync(IList<PropertyName> propNames, long? offset, long? nResults, IList<OrderProperty> orderProps)
        {
            IList<IHierarchyItemAsync> list = null;
            // Sorted paging is refused with 501 Not Implemented only when ordering, offset and
            // page size are all given. Every other request returns the full list.
            if ((orderProps != null && orderProps.Count() != 0) && nResults.HasValue && offset.HasValue)
            {
                throw new DavException(PDMErrors.ZENSANOR_E_NOT_IMPLEMENTED.ToString(), DavStatus.NOT_IMPLEMENTED);
            }
            else
            {
                string query    = Context.DBContext.GetAllItemcategory();
                // Offset and nResults are never applied, so the whole category list is returned
                // each time.
                list            = await Context.ExecuteItemCategoryAsync<IHierarchyItemAsync>(Path, query);
            }
            IEnumerable<IHierarchyItemAsync> items  = list;
            // Total comes from a separate count query, so it can differ from the list length if
            // categories change between the two queries.
            long total                              = await Context.ExecuteScalarAsync<long>(Context.DBContext.GetItemCategoryCount());
            PageResults results                     = new PageResults(items, total);
            return results;
        }

        /// <summary>
        /// Called by Engine to update the file or folder properties.
        /// You must not apply any property changes if exception returned in overload method is not null.
        /// </summary>
        public override async Task UpdatePropertiesAsync(IList<PropertyValue> setProps, IList<PropertyName> delProps, MultistatusException multistatus)
        {
            try
            {
                List<Pair>  data    = new List<Pair>();
                // Only "ItemCategoryName" in the "Metadata" namespace is used; other properties in
                // the request are silently ignored.
                for (int i = 0; i < setProps.Count; i++)
                {
                    if (setProps[i].QualifiedName.Name == "ItemCategoryName")
                    {
                        if (setProps[i].QualifiedName.Namespace == "Metadata")
                        {
                            data.Add(new Pair(setProps[i].QualifiedName.Name, setProps[i].Value));
                        }
                    }
                }
                string valuesstring   = "";
                string paramstring    = "";
                List<object> args     = new List<object>();

                // This builds a column list and a matching values list for the insert. For
                // example, with one name "Parts", paramstring is "ItemCategoryName" and
                // valuesstring is "@Value0", with args ["@Value0","Parts"].
                for (int i = 0; i < data.Count; i++)
                {
                    string val      = data[i].second.ToString();
                    // An empty value, or one equal to "NULL" in any case, is
                    // stored as SQL NULL and gets no parameter.
                    val             = (val == string.Empty || val.ToUpper() == "NULL") ? null : val;
                    string paramName = "@Value" + i;
                    paramstring    += data[i].first.ToString();
                    valuesstring   += (val == null) ? ("NULL") : paramName;
                    if (val != null)
                    {
                        args.Add(paramName);
                        args.Add(val);
                    }
                    // Commas go only between entries, so both lists end without a trailing
                    // separator.
                    if (i < data.Count - 1)
                    {
                        valuesstring    += ",";
                        paramstring     += ",";
                    }
                }
                // With no matching property, both lists are empty and the insert query is still
                // run with them.
                string query    = String.Format(Context.DBContext.CreateNewItemCategory(), paramstring, valuesstring);
                await Context.ExecuteNonQueryAsync(query, args.ToArray());
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                throw new DavException(PDMErrors.ZENSANOR_E_PROPERTY_UPDATION_FAILED.ToString(), e);
            }
        }
    }
}
