/*
 * Serves the list of property value types as a WebDAV collection at a fixed path and lets a client
 * add a new type. GetChildrenAsync returns every row from one query along with a separately
 * queried total. UpdatePropertiesAsync turns a Metadata PropertyValueTypeName into an insert built
 * from a format string. The class also holds column-name constants and an enum of named value-type
 * numbers.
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

namespace ZensaNor
{
    public class PropertyValueTypes : PDMCollection
    {
        public static string PROP_VALUE_TYPES_NAME = ".proptypes";
        public static string PROP_VALUE_TYPES_PATH = ".system/.metadata/.proptypes";

        public PropertyValueTypes(PDMContext context) : base(context, PROP_VALUE_TYPES_NAME, PROP_VALUE_TYPES_PATH)
        {

        }

        //For easy field value reference.
        public const string COL_OBJECT_VALUE = "ObjectValue";
        public const string COL_INT_VALUE = "IntValue";
        public const string COL_FLOAT_VALUE = "FloatValue";
        public const string COL_STRING_VALUE = "StringValue";
        public const string COL_DATE_VALUE = "DateValue";


        //Enum
        public enum PropertyValueTypeNames
        {
            /// <summary>
            /// Each value is set explicitly, and PDMProperties writes the literal 3 as ValueType,
            /// which equals Text. Renumbering a member would break that match.
            /// </summary>
            Integer = 1,
            Real = 2,
            Text = 3,
            DateTime = 4,
            ItemSingleSelect = 5,
            ItemMultiSelect = 6,
            MultilineText = 7

        }

        public override async Task<PageResults> GetChildrenAsync(IList<PropertyName> propNames, long? offset, long? nResults, IList<OrderProperty> orderProps)
        {

            IList<IHierarchyItemAsync> children = null;

            // The request is refused only when ordering, offset and result count are all given;
            // otherwise paging arguments are ignored.
            if (orderProps != null && orderProps.Count() != 0 && nResults != null && offset != null)
            {
                DavException davEx = new DavException(PDMErrors.ZENSANOR_E_NOT_IMPLEMENTED.ToString(), DavStatus.NOT_IMPLEMENTED);
                throw davEx;
            }

            string cmdText = Context.DBContext.GetAllPropertyValueType();

            children = await Context.ExecutePropertyValueTypeAsync<IHierarchyItemAsync>(Path, cmdText);

            IEnumerable<IHierarchyItemAsync> items = children;

            // The total comes from its own count query, separate from the row query above.
            long count = await Context.ExecuteScalarAsync<long>(Context.DBContext.GetPropertyValueTypeCount());

            return new PageResults(items, count); ;
        }

        public override async Task UpdatePropertiesAsync(IList<PropertyValue> setProps, IList<PropertyName> delProps, MultistatusException multistatus)
        {
            try
            {


                List<Pair> sets = new List<Pair>();

                for (int i = 0; i < setProps.Count; i++)
                {
                    // Only PropertyValueTypeName in the Metadata namespace is taken, and that name
                    // is also used as the column name.
                    if (setProps[i].QualifiedName.Name == "PropertyValueTypeName")
                    {
                        if (setProps[i].QualifiedName.Namespace == "Metadata")
                        {
                            sets.Add(new Pair(setProps[i].QualifiedName.Name, setProps[i].Value));
                        }
                    }
                }

                String columnNames = "";
                String columnValus = "";
                List<object> args = new List<object>();

                for (int i = 0; i < sets.Count; i++)
                {

                    string value = sets[i].second.ToString();

                    // Empty text, or "null" in any case, is inserted as SQL NULL with no
                    // parameter.
                    value = (value == string.Empty || value.ToUpper() == "NULL" ? null : value);

                    string param = "@Value" + i;

                    columnNames += sets[i].first.ToString();
                    // For "Length", columnNames is "PropertyValueTypeName" and columnValus is
                    // "@Value0". For "null", columnValus is "NULL" and args stays empty.
                    columnValus += (value == null ? "NULL" : param);

                    if (value != null)
                    {
                        args.Add(param);
                        args.Add(value);
                    }
                    
                    if (i < sets.Count - 1)
                    {
                        columnValus += ",";
                        columnNames += ",";
                    }
                }


                // AddNewPropertyvalueType is a format string whose {0} takes the names and {1} the
                // values. Unlike the PDMProperties insert, no timestamp columns are appended.
                String cmdtext = String.Format(Context.DBContext.AddNewPropertyvalueType(), columnNames, columnValus);

                await Context.ExecuteNonQueryAsync(cmdtext, args.ToArray());
            }

            catch (System.Exception e)
            {
                // The failure is wrapped without being written to the console, unlike the other
                // update methods.
                var davEx = new DavException(PDMErrors.ZENSANOR_E_PROPERTY_UPDATION_FAILED.ToString(), e);
               
                throw davEx;
            }
        }
    }
}
