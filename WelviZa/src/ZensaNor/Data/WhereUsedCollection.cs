/*
 * A virtual folder that lists the items referring to one target file. GetChildrenAsync asks
 * getReferringItemsAsync for the current referrers and puts the target itself first.
 * getReferringItemsAsync chooses a SQL query from its flags and runs it with the target's ItemId
 * and RvrVersion. It then fills in each owner's path with a separate path lookup per row, so the
 * number of database calls grows with the number of results.
 */
using Microsoft.Data.Sqlite;
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Threading.Tasks;
using ZensaNor;
using ITHit.WebDAV.Server;
using ITHit.WebDAV.Server.Paging;
using WelviZa.Database;

namespace ZensaNor.Data
{
    public class WhereUsedCollection : PDMCollection
    {
        /// <summary>
        /// These static fields are not readonly, and the constructor passes them to the base class
        /// as this folder's name and path.
        /// </summary>
        public static string WHEREUSED_NAME = ".whereused";
        public static string WHEREUSED_PATH = ".system/.data/.whereused";
        private PDMFile TargetItem { get; set; }
        private long RvrVersion { get; set; }
        public WhereUsedCollection(PDMContext context, PDMFile targetItem, long rvrVersion = 0) : base(context, WHEREUSED_NAME, WHEREUSED_PATH)
        {
            TargetItem = targetItem;
            RvrVersion = rvrVersion;
        }

        public async override Task<PageResults> GetChildrenAsync(IList<PropertyName> propNames, long? offset, long? nResults, IList<OrderProperty> orderProps)
        {
            string path = WHEREUSED_PATH + "/";
            // Because currentOnly is true, the current-only query is used and the recursive flag
            // has no effect.
            IList<ConstituentOwner> items = await getReferringItemsAsync(true, true);
            if (items != null)
            {
                // The target is inserted only when a list came back. With no TargetItem the list
                // is null, and a null child list reaches PageResults.
                ConstituentOwner currItem = new ConstituentOwner(this.Context, 0, TargetItem, path, TargetItem.Name);
                items.Insert(0, currItem);
            }
            IEnumerable<IHierarchyItemAsync> children = items;
            // The total comes from a separate count query, not from items.Count. The propNames,
            // offset, nResults and orderProps arguments are not used here.
            long count = await Context.ExecuteScalarAsync<long>(Context.DBContext.GetAllConstituentsCount());
            return new PageResults(children, count);
        }

        public async Task<IList<ConstituentOwner>> getReferringItemsAsync(bool recursive = false, bool currentOnly = false, bool includeDeleted = false )
        {
            if (TargetItem != null)
            {
                string referencePath = WHEREUSED_PATH + "/";
                string sql = null;
                // currentOnly takes precedence over the other flags. includeDeleted matters only
                // for the recursive, not-current query.
                if (currentOnly) {
                    sql = Context.DBContext.GetAllWhereUsedCurrent();
                } else {
                    sql = recursive ? Context.DBContext.GetAllWhereUsed(includeDeleted) : Context.DBContext.GetWhereUsed();
                }
                string sourceItemId = TargetItem.ItemId.ToString();
                IList<ConstituentOwner> items = await Context.ExecuteConstituentOwnerAsync<ConstituentOwner>(referencePath, sql,
                    "@ItemId", sourceItemId, "@RvrVersion", RvrVersion);
                if (items != null)
                {
                    foreach (ConstituentOwner item in items)
                    {
                        var path = await Context.calculateItemPathAsync(item.OwnerItem.ItemId);
                        item.RelativePath = path;
                        // RelativePath keeps the slashes, while OwnerItem.Path is trimmed. For
                        // example, "/A/B" is stored as "/A/B" and as "A/B".
                        path = path.Trim('/');
                        item.OwnerItem.Path = path;
                    }
                }
                return items;
            }
            // A missing target returns null, not an empty list.
            return null;
        }
    }
}
