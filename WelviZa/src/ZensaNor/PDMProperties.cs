/*
 * Serves property definitions as a WebDAV collection backed by SQL commands from
 * Context.DBContext. GetChildrenAsync runs one query, picked by the first constructor filter that
 * is not null, and pairs the rows with a total from a separate count query. UpdatePropertiesAsync
 * on the collection inserts a new definition row built from Metadata properties. It then reads the
 * row back by its new id, may rename it through PDMProperty.MoveToAsync, and finally bumps the
 * item's modified date through UpdateModifiedAsync. PDMProperty also calls UpdateModifiedAsync on
 * this collection when it changes.
 */
using WelviZa.Exception;
using com.objectspace.jgl;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using System.Threading.Tasks;
using SQLitePCL;
using ITHit.WebDAV.Server;
using ITHit.WebDAV.Server.Paging;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Configuration.Json;

namespace ZensaNor
{
    public class PDMProperties : PDMCollection
    {
        /// <summary>
        /// PDMProperty.UpdateParentModifiedAsync looks this collection up by PROPERTIES_PATH, so
        /// renaming the path changes which item gets its modified date bumped.
        /// </summary>
        public static string PROPERTIES_NAME = ".properties";
        public static string PROPERTIES_PATH = ".system/.metadata/.propdefs";

        /// <summary>
        /// All filters are stored as given, but GetChildrenAsync applies only one. The order is
        /// value type, item definition, default props by item definition, instance id, instance
        /// name, then since time.
        /// </summary>
        public PDMProperties(PDMContext context, long itemId, string filterValueType = null, string filterItemDef = null, string filterDefaultPropsByItemDef = null, string filterInstanceId = null, string sinceTime = null, string filterInstanceName = null) : base(context, PROPERTIES_NAME, PROPERTIES_PATH)
        {
			ItemId = itemId;
            this.filterValueType = filterValueType;
            this.filterItemDef = filterItemDef;
            this.filterDefaultPropsByItemDef = filterDefaultPropsByItemDef;
            this.filterInstanceId = filterInstanceId;
            this.sinceTime = sinceTime;
            this.filterInstanceName = filterInstanceName;
        }

        /// <summary>
        /// ItemId is read only by the since-time count and by UpdateModifiedAsync.
        /// </summary>
        public long ItemId { get; private set; }

        private string filterValueType;
        private string filterItemDef;
        private string filterDefaultPropsByItemDef;
        private string filterInstanceId;
        private string sinceTime;
        private string filterInstanceName;

        public override async Task<PageResults> GetChildrenAsync(IList<PropertyName> propNames, long? offset, long? nResults, IList<OrderProperty> orderProps)
        {

            IList<IHierarchyItemAsync> children = new List<IHierarchyItemAsync>();

            // A request is refused only when it has ordering, offset and result count all
            // together. In every other case offset and nResults are ignored and the full result
            // list is returned.
            if (orderProps != null && orderProps.Count() != 0 && nResults != null && offset != null)
            {
                
                DavException davEx = new DavException(PDMErrors.ZENSANOR_E_NOT_IMPLEMENTED.ToString(), DavStatus.NOT_IMPLEMENTED);
                
                throw davEx;
            }


            if (filterValueType != null)
            {

                string cmdText = Context.DBContext.GetPDMPropertyByValueType();

                // ExecutePropertyAsync takes the collection Path, the command text, then parameter
                // names and values in alternation.
                children = await Context.ExecutePropertyAsync<IHierarchyItemAsync>(Path, cmdText, "@filterValueType", filterValueType);
            }
            else if (filterItemDef != null)
            {

                string cmdText = Context.DBContext.GetPropertyByItemDefintiionId();

                children = await Context.ExecutePropertyAsync<IHierarchyItemAsync>(Path, cmdText, "@filterItemDef", filterItemDef);
            }
            else if (filterDefaultPropsByItemDef != null)
            {

                string cmdText = Context.DBContext.GetPDMPropertyByItemDef();

                // The value is bound under the same @filterItemDef name as the branch above, but a
                // different query runs.
                children = await Context.ExecutePropertyAsync<IHierarchyItemAsync>(Path, cmdText, "@filterItemDef", filterDefaultPropsByItemDef);
            }
            else if (filterInstanceId != null)
            {
                string cmdText = Context.DBContext.FindPropertyByInstance();

                children = await Context.ExecutePropertyAsync<IHierarchyItemAsync>(Path, cmdText, "@ItemInstanceId", filterInstanceId);
            }
            else if(filterInstanceName != null) 
            {
                string getId = Context.DBContext.GetItemByInstanceName();

                // The instance name is first resolved to an id. The same query as the instance-id
                // branch then runs with that id.
                long itemInstanceId = await Context.ExecuteScalarAsync<long>(getId, "@ItemInstanceName", filterInstanceName);
                    
                string cmdText = Context.DBContext.FindPropertyByInstance();

                children = await Context.ExecutePropertyAsync<IHierarchyItemAsync>(Path, cmdText, "@ItemInstanceId", itemInstanceId);
            }
            else if(sinceTime != null) {
                string countCmd = Context.DBContext.GetPDMPropertyCountSinceTime();

                // This counts rows changed since sinceTime for ItemId. When the count is zero,
                // children stays the empty list created at the start. When it is positive, the
                // full unfiltered list is returned.
                long recCount = await Context.ExecuteScalarAsync<long>(countCmd, "@ItemId", ItemId, "@sinceTime", sinceTime);

                if (recCount > 0)
                {
                    string cmdText = Context.DBContext.GetPDMProperty();

                    children = await Context.ExecutePropertyAsync<IHierarchyItemAsync>(Path, cmdText);
                }

            }
            else
            {
                string cmdText = Context.DBContext.GetPDMProperty();

                children = await Context.ExecutePropertyAsync<IHierarchyItemAsync>(Path, cmdText);
            }


            IEnumerable<IHierarchyItemAsync> items = children;

            // The total comes from a query with no filter arguments, so it does not depend on
            // which branch filled children.
            long count = await Context.ExecuteScalarAsync<long>(Context.DBContext.GetPDMPropertyCount());

            return new PageResults(items, count); ;

        }

        public override async Task UpdatePropertiesAsync(IList<PropertyValue> setProps, IList<PropertyName> delProps, MultistatusException multistatus)
        {
            try
            {

                // Only names in the Metadata namespace are taken. MtdPropertyName maps to column
                // Name, ItemDefinitionId to ItemDef, and Namespace to Namespace. Any other name is
                // ignored.
                List<Pair> sets = new List<Pair>();

                // When no Namespace was supplied, each column written below is followed by
                // ValueType and a fixed Namespace value. When one was supplied, only ValueType is
                // appended.
                bool hasNamespace = false;

                for (int i = 0; i < setProps.Count; i++)
                {
                    if (setProps[i].QualifiedName.Name == "MtdPropertyName")
                    {
                        if (setProps[i].QualifiedName.Namespace == "Metadata")
                        {
                            sets.Add(new Pair("Name", setProps[i].Value));//Set Name
                        }
                    }
                    if (setProps[i].QualifiedName.Name == "ItemDefinitionId")
                    {
                        if (setProps[i].QualifiedName.Namespace == "Metadata")
                        {
                            sets.Add(new Pair("ItemDef", setProps[i].Value));//Set ItemDefId
                        }
                    }
                    if (setProps[i].QualifiedName.Name == "Namespace")
                    {
                        if (setProps[i].QualifiedName.Namespace == "Metadata")
                        {
                            sets.Add(new Pair("Namespace", setProps[i].Value));//Set Namespace
                            hasNamespace = true;
                        }
                    }

                }

                String columns = "";
                String values = "";
                List<object> args = new List<object>();

                for (int i = 0; i < sets.Count; i++)
                {
                    // A null Value throws here. The catch below turns that into the
                    // property-update DavException.
                    string value = sets[i].second.ToString();

                    // Empty text, or text that is exactly "null" in any case, is stored as SQL
                    // NULL.
                    value = (value == string.Empty || value.ToUpper() == "NULL" ? null : value);

                    // Parameter names follow the position in sets. A NULL entry leaves a gap, e.g.
                    // @Value0 and @Value2 with no @Value1.
                    string param = "@Value" + i;

                    if (!hasNamespace)
                    {

                        columns = columns + sets[i].first.ToString() + ",ValueType,Namespace";

                        // With one MtdPropertyName of "Width" and no Namespace, columns becomes
                        // "Name,ValueType,Namespace" and values "@Value0,'3','PDMProp'". The
                        // literal 3 equals PropertyValueTypeNames.Text.
                        values += (value == null ? "NULL" : param) + ",'" + 3 + "'" + ",'PDMProp'";
 
                    }
                    else
                    {
                        columns = columns + sets[i].first.ToString() + ",ValueType";

                        values += (value == null ? "NULL" : param) + ",'" + 3 + "'";
                    }

                    if (value != null)
                    {
                        // args holds name and value in alternation. A NULL entry is written inline
                        // as SQL NULL, so it adds nothing here.
                        args.Add(param);
                        args.Add(value);
                    }

                    if (i < sets.Count - 1)
                    {
                        values += ",";
                        columns += ",";
                    }
                }


                // The separator before the timestamp columns is added only when something comes
                // before them. With no matched properties, the insert holds just the two
                // timestamps.
                if (sets.Count > 0)
                {
                    values += ",";
                    columns += ",";
                }
                    

                columns += "CreatedDateTime, ModifiedDateTime";
                values += "DATETIME(), DATETIME()";

                // AddNewPDMProperty supplies a format string whose {0} receives the column list
                // and {1} the value list.
                String cmdtext = String.Format(Context.DBContext.AddNewPDMProperty(), columns, values);


                await Context.ExecuteNonQueryAsync(cmdtext, args.ToArray());


                // The new id is read right after the insert, with no other statement on this
                // context in between.
                long newId = Context.ExecuteScalar<long>(Context.DBContext.GetLastInsertedRowId());

                string cmdText = Context.DBContext.GetPDMProperty();

                IList<PDMProperty> rows = await Context.ExecutePropertyAsync<PDMProperty>(Path, cmdText);

                // All definitions are loaded and the one with the new id is picked. If none
                // matches, the rename step is skipped.
                PDMProperty prop = rows.Where(x => x.PropertyId == newId).FirstOrDefault();

                if (prop != null)
                {
                    // Only names with exactly three '~'-separated parts are renamed. Every
                    // occurrence of the third part inside the first part is replaced by the new
                    // id. For example, "Size_X~abc~X" with id 42 becomes "Size_42~abc~X".
                    string[] twoParts = prop.Name.Split('~');

                    if (twoParts.Length == 3)
                    {
                        string first = twoParts[0].Replace(twoParts[2], newId.ToString());

                        twoParts[0] = first;

                        var combined = string.Join('~', twoParts);

                        // The rename goes through PDMProperty.MoveToAsync with this collection as
                        // the destination. That updates the name, bumps this collection's modified
                        // date and sends a moved notification. The multistatus passed in is a new
                        // instance that is then dropped.
                        await prop.MoveToAsync(this, combined, new MultistatusException());
                    }
                }
             

                await UpdateModifiedAsync();

            }
            catch (System.Exception e)
            {
                // Any failure is logged to the console and wrapped, including one raised after the
                // insert has already run.
                System.Console.WriteLine(e);

                var davEx = new DavException(PDMErrors.ZENSANOR_E_PROPERTY_UPDATION_FAILED.ToString(), e);
                
                throw davEx;
            }
        }

        internal async Task UpdateModifiedAsync()
        {
            // Sets the modified date of the item whose id is ItemId.
            await Context.ExecuteNonQueryAsync(Context.DBContext.UpdateItemModifiedDate(), "@ItemId", ItemId);
        }


    }
}
