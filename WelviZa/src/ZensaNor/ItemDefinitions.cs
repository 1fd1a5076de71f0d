/*
 * Serves the set of all item definitions as one collection at a fixed path under the metadata
 * folder. Listing applies at most one filter, tested in order: category, then property id, then a
 * since-time check that returns every definition only if the query for ItemId reports a change.
 * Setting properties on the collection inserts a new definition row from the name and category
 * values. It then stamps the modified date of the item ItemId, which ItemDefinition also reaches
 * after its own changes.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ITHit.WebDAV.Server;
using ITHit.WebDAV.Server.Paging;
using WelviZa.Exception;
using com.objectspace.jgl;
using System.Linq;

namespace ZensaNor
{
    public class ItemDefinitions : PDMCollection
    {
        public static String ITEM_DEFINITIONS_NAME = ".itemdefs";
        /// <summary>
        /// ItemDefinition.UpdateParentModifiedAsync finds this collection through
        /// ITEM_DEFINITIONS_PATH.
        /// </summary>
        public static String ITEM_DEFINITIONS_PATH = ".system/.metadata/.itemdefs";

        /// <summary>
        /// The filters are fixed when the instance is built; GetChildrenAsync uses the first
        /// non-empty one.
        /// </summary>
        private string filterCategory;
        private string filterProperty;
        private string sinceTime;

        /// <summary>
        /// ItemId is the item whose modified date UpdateModifiedAsync stamps, and the one the
        /// since-time query checks.
        /// </summary>
        public long ItemId { get; private set; }

        public ItemDefinitions(PDMContext context, long itemId, string filterCategory = null, string filterProperty = null, string sinceTime = null)
            : base(context, ITEM_DEFINITIONS_NAME, ITEM_DEFINITIONS_PATH)
        {
            this.ItemId = itemId;
            this.filterCategory = filterCategory;
            this.filterProperty = filterProperty;
            this.sinceTime = sinceTime;
        }


        public override async Task<PageResults> GetChildrenAsync(IList<PropertyName> propNames, long? offset, long? nResults, IList<OrderProperty> orderProps)
        {
            IList<IHierarchyItemAsync> children = new List<IHierarchyItemAsync>();

            // The request is refused only when ordering, count and offset are all given; otherwise
            // offset and nResults go unused and the whole list is returned.
            if (orderProps != null && orderProps.Count() != 0 && nResults != null && offset != null)
            {
                DavException oException = new DavException(PDMErrors.ZENSANOR_E_NOT_IMPLEMENTED.ToString(), DavStatus.NOT_IMPLEMENTED);
                throw oException;
            }

            // 1. Filter parameters - CategoryId, PropertyId(s)
            if (!string.IsNullOrEmpty(filterCategory))
            {
                string sqlQuery = Context.DBContext.GetItemDefinitonWithFilter();
                children = await Context.ExecuteItemDefinitionAsync<IHierarchyItemAsync>(Path, sqlQuery, "@filterCategory", filterCategory);
            }
            else if (!string.IsNullOrEmpty(filterProperty))
            {
                string sqlQuery = Context.DBContext.GetItemDefinitionClassByPropertyId();
                children = await Context.ExecuteItemDefinitionAsync<IHierarchyItemAsync>(Path, sqlQuery, "@filterPropertyId", filterProperty);
            }
            else if (!string.IsNullOrEmpty(sinceTime))
            {
                string sqlQueryIfItemIsModified = Context.DBContext.GetItemDefinitionSinceTime();
                long resultItemIndex = await Context.ExecuteScalarAsync<long>(sqlQueryIfItemIsModified, "@ItemId", ItemId, "@sinceTime", sinceTime);
                // A result of zero leaves children empty, so no definitions are listed.
                if (resultItemIndex > 0)
                {
                    string sqlQuery = Context.DBContext.GetAllItemDefinition();
                    children = await Context.ExecuteItemDefinitionAsync<IHierarchyItemAsync>(Path, sqlQuery);
                }
            }
            else
            {
                string sqlQuery = Context.DBContext.GetAllItemDefinition();
                // Return all definitions
                children = await Context.ExecuteItemDefinitionAsync<IHierarchyItemAsync>(Path, sqlQuery);
            }

            IEnumerable<IHierarchyItemAsync> pageChildren = children;

            // The total comes from a separate count of all definitions, whichever branch filled
            // children.
            long nTotal = await Context.ExecuteScalarAsync<long>(Context.DBContext.GetAllItemDefinitionCount());

            return new PageResults(pageChildren, nTotal);
        }

        /// <summary>
        /// Creates a new definition row, not an update of an existing one. It uses only Metadata
        /// ItemDefinitionName and ItemCategoryId, then appends the creation and modified
        /// timestamps.
        /// </summary>
        public override async Task UpdatePropertiesAsync(IList<PropertyValue> setProps, IList<PropertyName> delProps, MultistatusException multistatus)
        {
            try
            {
                bool isCategorySet = false;
                List<Pair> list_ItemDef = new List<Pair>();
                for (int i = 0; i < setProps.Count; i++)
                {
                    // The name is read from ItemDefinitionName here, while ItemDefinition reads it
                    // from Metadata Name.
                    if (setProps[i].QualifiedName.Name == "ItemDefinitionName")
                    {
                        if (setProps[i].QualifiedName.Namespace == "Metadata")
                        {
                            string itemDefName = setProps[i].Value;
                            list_ItemDef.Add(new Pair("ItemDefinitionName", itemDefName));
                        }
                    }
                    if (setProps[i].QualifiedName.Name == "ItemCategoryId")
                    {
                        if (setProps[i].QualifiedName.Namespace == "Metadata")
                        {
                            list_ItemDef.Add(new Pair("ItemCategoryId", setProps[i].Value));
                            isCategorySet = true;
                        }
                    }
                }

                string concateCol = "";
                string concateValue = "";
                List<object> parameters = new List<object>();
                for (int i = 0; i < list_ItemDef.Count; i++)
                {
                    string value = list_ItemDef[i].second.ToString();
                    // An empty value, or "null" in any case, is written as SQL NULL and gets no
                    // parameter.
                    value = value == string.Empty || value.ToUpper() == "NULL" ? null : value;
                    // Without a category in the request, each column gets ItemCategoryId with the
                    // literal '1' after it, for example columns
                    // "ItemDefinitionName,ItemCategoryId" and values "@Value0,'1'". A NULL name
                    // still gets the '1', so the column and value counts match.
                    if (!isCategorySet)
                    {
                        concateCol += list_ItemDef[i].first.ToString() + ",ItemCategoryId";
                        concateValue += (value == null ? "NULL" : "@Value" + i) + ",'1'";  // category 
                    }
                    else
                    {
                        concateCol += list_ItemDef[i].first.ToString();
                        concateValue += value == null ? "NULL" : "@Value" + i;
                    }
                    if (value != null)
                    {
                        parameters.Add("@Value" + i);
                        parameters.Add(value);
                    }
                    if (i < list_ItemDef.Count - 1)
                    {
                        concateValue += ",";
                        concateCol += ",";
                    }
                }

                // This comma joins the property columns to the timestamp columns. With both values
                // set, "Pump" and "7" give columns
                // "ItemDefinitionName,ItemCategoryId,CreatedDateTime, ModifiedDateTime" and values
                // "@Value0,@Value1,DATETIME(), DATETIME()".
                if (list_ItemDef.Count > 0)
                {
                    concateValue += ",";
                    concateCol += ",";
                }

                concateCol += "CreatedDateTime, ModifiedDateTime";
                concateValue += "DATETIME(), DATETIME()";

                // The column list fills {0} and the value list fills {1} of the insert template.
                string query = string.Format(Context.DBContext.AddNewItemDefinition(), concateCol, concateValue);

                await Context.ExecuteNonQueryAsync(query, parameters.ToArray());
                await UpdateModifiedAsync();
            }
            catch (System.Exception e)
            {
                System.Console.WriteLine(e);
                DavException oException = new DavException(PDMErrors.ZENSANOR_E_PROPERTY_UPDATION_FAILED.ToString(), e);
                throw oException;
            }
        }

        internal async Task UpdateModifiedAsync()
        {
            // Stamps the modified date of the item with id ItemId.
            await Context.ExecuteNonQueryAsync(Context.DBContext.UpdateItemModifiedDate(), "@ItemId", ItemId);
        }
    }
}
