/*
 * Lists the constituents of one target item as children of a fixed system folder. GetChildrenAsync
 * always runs the recursive lookup. It first reads the item's current RvrVersion and lowers the
 * requested version to it if needed. A recursive query then collects direct and nested
 * constituents, and each result's RelativePath is recomputed from its constituent item. The whole
 * result is returned as a single page.
 */
using ITHit.WebDAV.Server;
using ITHit.WebDAV.Server.Paging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace ZensaNor.Data
{
    public class Constituents : PDMCollection
    {
        public static string CONSTITUENTS_NAME = ".constituents";
        public static string CONSTITUENTS_PATH = ".system/.data/.constituents";
        private string TargetItem { get; set; }
        /// <summary>
        /// Defaults to 0. The recursive lookup may overwrite it with a lower value, so later calls
        /// on the same instance keep that lowered version.
        /// </summary>
        private long RvrVersion {get;set;}
        public Constituents(PDMContext context, string target = null, long rvrVersion = 0) : base(context, CONSTITUENTS_NAME, CONSTITUENTS_PATH)
        {
            this.TargetItem = target;
            this.RvrVersion = rvrVersion;
        }

        /// <summary>
        /// The property names, offset, count and ordering arguments are ignored. Every constituent
        /// comes back in one page.
        /// </summary>
        public async override Task<PageResults> GetChildrenAsync(IList<PropertyName> propNames, long? offset, long? nResults, IList<OrderProperty> orderProps)
        {
            return await this.getConstituentsRecursive();
        }

        /// <summary>
        /// Single-level lookup using the DB context's command. Its total comes from a separate
        /// count query run without parameters, so the total can differ from the number of children
        /// returned.
        /// </summary>
        private async Task<PageResults> getConstituents()
        {
            IList<Constituent> children = new List<Constituent>();
            string folder = CONSTITUENTS_PATH + '/';
            string command = Context.DBContext.GetAllConstituents(); //Constituents for the selected item
            if (TargetItem != null)
            {
                // Parameters are given as a flat name/value array.
                children = await Context.ExecuteConstituentsAsync<Constituent>(folder, command, new object[] { "@ItemId", TargetItem });
            }
            foreach (Constituent constituent in children)
            {
                // Replaces the path set at construction with the vault path of the constituent
                // item.
                string relativePath = await Context.calculateItemPathAsync(constituent.ConstituentItem.ItemId);
                constituent.RelativePath = relativePath;
            }
            var page = new PageResults(children, await Context.ExecuteScalarAsync<long>(Context.DBContext.GetAllConstituentsCount()));
            return page;
        }

        private async Task<PageResults> getConstituentsRecursive()
        {
            IList<Constituent> children = new List<Constituent>();
            string folder = CONSTITUENTS_PATH + '/';
            // command to get all constituents recursively for given item
            string command = "WITH ITM AS\r\n                                                                (\r\n                                                                SELECT Constituents.ItemId, Constituents.ItemRvrVersion, ConstituentId, Constituents.ConstituentRvrVersion,\r\n                                                                        Item.ParentItemId, Guid, ItemDefinition.ItemCategoryId , Date() as Created, Date() as Modified, Item.Name, Item.FileAttributes\r\n\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\tfrom Constituents\r\n                                                                INNER JOIN Item ON Constituents.ConstituentId = Item.ItemId \r\n                                                                INNER JOIN ItemDefinition ON Item.ItemDefinitionId = ItemDefinition.ItemDefinitionId \r\n                                                                WHERE Constituents.ItemId = @ItemId AND ItemRvrVersion = @RvrVersion\r\n                                                                UNION ALL\r\n                                                                SELECT c.ItemId, c.ItemRvrVersion, c.ConstituentId, c.ConstituentRvrVersion, \r\n                                                                        i.ParentItemId, c.Guid, ItemDefinition.ItemCategoryId , Date() as Created, Date() as Modified, i.Name, i.FileAttributes\r\n\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\tfrom Constituents c\r\n                                                                INNER JOIN Item i ON c.ConstituentId = i.ItemId \r\n                                                                INNER JOIN ItemDefinition ON i.ItemDefinitionId = ItemDefinition.ItemDefinitionId \r\n                                                                INNER JOIN ITM ON c.ItemId = ITM.ConstituentId AND c.ItemRvrVersion = ITM.ConstituentRvrVersion\r\n                                                                )\r\n                                                                select * from ITM";
            // With no target item no query runs and the page holds no children.
            if (TargetItem != null)
            {
                // Reads the target item's current RvrVersion so that a request for a newer version
                // can be capped.
                long target = await Context.ExecuteScalarAsync<long>("Select RvrVersion from Item where ItemId = @ItemId", new object[] { "@ItemId", TargetItem });
                // For example, a request for version 7 when the item is at 5 queries version 5. A
                // request for 0 stays 0, because 0 is not greater than 5.
                if(this.RvrVersion > target) { this.RvrVersion = target; };
                // Only the first level is matched on @RvrVersion. Deeper levels follow each link's
                // own ConstituentRvrVersion. Because the query uses UNION ALL, a part reached
                // through two assemblies appears twice.
                children = await Context.ExecuteConstituentsAsync<Constituent>(folder, command, new object[] { "@ItemId", TargetItem, "@RvrVersion", this.RvrVersion });
            }
            foreach (Constituent constituent in children)
            {
                // Makes one awaited path lookup per constituent, one after another.
                string relativePath = await Context.calculateItemPathAsync(constituent.ConstituentItem.ItemId);
                constituent.RelativePath = relativePath;
            }
            // The total is the number of constituents returned for this item.
            var page = new PageResults(children, children.Count);
            return page;
        }

    }
}
