/*
 * Lists the items changed since a given time as the children of a virtual collection. The
 * constructor's time string becomes the @sinceTime parameter of the DBContext query, and each
 * returned item gets its path recomputed from its ItemId before the list is returned as one page.
 */
using WelviZa.Exception;
using ITHit.WebDAV.Server;
using ITHit.WebDAV.Server.Class1;
using ITHit.WebDAV.Server.Paging;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace ZensaNor.Data
{
    public class Updates : PDMCollection
    {
        public static string UPDATES_NAME = ".updates";
        public static string UPDATES_PATH = ".system/.data/.updates";
        private string SinceTime { get; set; }
        public Updates(PDMContext context,string sinceTime) : base(context, UPDATES_NAME, UPDATES_PATH)
        {
            this.SinceTime = sinceTime;
        }
        public async override Task<PageResults> GetChildrenAsync(IList<PropertyName> propNames, long? offset, long? nResults, IList<OrderProperty> orderProps)
        {
            PageResults pageResults = await getModifiedItems();

            return pageResults;
        }

        async Task<PageResults> getModifiedItems()
        {
            IList<IHierarchyItemAsync> children = new List<IHierarchyItemAsync>();

            string rootPath = UPDATES_NAME + "/";

            string sqlQuery = this.Context.DBContext.GetAllUpdatedItems();

            object[] queryValues = new object[] { "@sinceTime", this.SinceTime };
            // The ".updates/" root path goes to the query helper, but the loop below overwrites
            // each item's path.
            children = await this.Context.ExecuteItemAsync<IHierarchyItemAsync>(rootPath, sqlQuery, queryValues);
            //get path of each item
            foreach (PDMHierarchyItem item in children)
            {
                string itemPath = await this.Context.calculateItemPathAsync(item.ItemId); ;
                // Folders get a trailing slash, so a computed "docs/specs" becomes "docs/specs/";
                // files keep the computed path.
                if (item is PDMFolder)
                    item.Path = itemPath + "/";
                else
                    item.Path = itemPath;

            }

            // All rows form a single page whose total equals the row count.
            return new PageResults(children, children.Count);

        }



    }
}
