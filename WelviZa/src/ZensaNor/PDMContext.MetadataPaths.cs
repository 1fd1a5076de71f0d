/*
 * Resolves WebDAV request paths under several metadata roots into hierarchy items (templates,
 * properties, item categories, item definitions, property value types, item instances,
 * constituents, where-used collections, preview images, updates, and property and item-definition
 * icons), and builds names for new item instances. Most resolvers follow the same steps. They
 * compare the path with the root constant of the target type and return a new collection object
 * when it matches exactly. Otherwise they strip the root and any single recognised query
 * parameter, then pass a SQL string from DBContext and named parameters to one of the context's
 * Execute*Async helpers. The first row found is returned, or null when there is none. Every item
 * built here receives this context, and several resolvers call back into the context's general
 * path resolvers.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Linq;

using ITHit.WebDAV.Server;
using ITHit.WebDAV.Server.Paging;
using ITHit.Server;
using System.Security.Claims;
using WelviZa.Database;

namespace ZensaNor
{
    /// <summary>
    /// Context that provides methods to work with metadtata and WebDAV resources
    /// </summary>
    public partial class PDMContext : ContextCoreAsync<IHierarchyItemAsync>
    {
        /// <summary>
        /// Resolves a path at or below the templates root. The root itself yields a new
        /// PDMTemplates. One segment below it names a template, two segments name a template and
        /// one of its levels, and three or more name a template, a level, a property on that level
        /// and then nested properties. Null is returned as soon as any lookup in the chain finds
        /// nothing.
        /// </summary>
        private async Task<IHierarchyItemAsync> getMetadataItemFromTemplatePathAsync(string path)
        {
            //https://server/renvonix/dav/#/Explorer/PDM/Templates
            if (PDMTemplates.TEMPLATES_PATH.Equals(path))
            {
                return new PDMTemplates(this);
            }

            // The exact-root check above runs on the raw path, while the length check and segment
            // logic below work on the unescaped path.
            int templatesPathLength = PDMTemplates.TEMPLATES_PATH.Length;

            path = Uri.UnescapeDataString(path);

            // Only the length is checked, not the prefix. A path shorter than the root would make
            // the Remove below throw ArgumentOutOfRangeException, so it yields null instead.
            if (path.Length < templatesPathLength)
            {
                return null;
            }

            // Path.GetFileName returns the text after the last separator. This, not segments[0],
            // is the name the one-segment branch queries by.
            string tempTargetPath = Path.GetFileName(path);
            string innerPath = path.Remove(0, templatesPathLength);


            // Surrounding spaces and slashes are trimmed so that a trailing slash does not add a
            // segment. For example, a remainder of "/T1/L1/" becomes "T1/L1", which splits into
            // ["T1", "L1"]. An empty remainder splits into a single empty segment and takes the
            // one-segment branch.
            innerPath = innerPath.Trim(' ', '/');
            if (innerPath == null)
            {
                return null;
            }

            // Empty entries are kept, so a doubled slash produces an empty segment that is then
            // looked up like any other name.
            string[] segments = innerPath.Split('/');


            //if one segment, get a template by template name
            if (segments.Length == 1)
            {
                string templateName = tempTargetPath;
                string template_sql = DBContext.GetTemplateByName();
                // The template is matched on @TemplateName. FirstOrDefault turns an empty result
                // into null.
                IList<PDMTemplate> templates_list = await ExecuteTemplateAsync<PDMTemplate>(PDMTemplates.TEMPLATES_PATH, template_sql, "@TemplateName", templateName);
                return templates_list.FirstOrDefault();
            }//https://server/renvonix/dav/#/Explorer/Templates/{date}/PN_ULTRA_BASIC


            //if two segments - get a level in the template with that name.
            if (segments.Length == 2)
            {
                string template = segments[0];
                string activeLevel = segments[1];

                // The helper receives the template's own path (root + "/" + template name) as the
                // parent path of the level it builds.
                string path_query1 = PDMTemplates.TEMPLATES_PATH + "/" + template;
                string level_sql = DBContext.GetLevelByLevelNameByTemplateName();
                // A level is matched on both its name and its template's name, so levels with the
                // same name under different templates stay distinct.
                IList<PDMLevel> levels_list = await ExecuteLevelAsync<PDMLevel>(path_query1, level_sql, "@LevelName", activeLevel, "@TemplateName", template);
                return levels_list.FirstOrDefault();
            }//https://server/renvonix/dav/#/Explorer/PDM/Templates/{date}/PN1_NO_UMS_PRT


            //https://server/renvonix/dav/Explorer/PDM/Templates/AP_3_Levels/Levels/Levels/Files/Files


            //if three or more - get the property of the level property with that name.
            int segmentsCount = segments.Length - 1;
            // For three or more segments, segments[0] is the template and segments[1] the level.
            // segments[2] is matched against the level's property display names, and each later
            // segment against the property names of the previous match. For example, "T/L/P1/P2"
            // resolves level L of template T, then display name P1, then name P2 under P1.
            string template2 = segments[0];
            string level2 = segments[1];

            //the last path property name on array  index
            string propertyName = segments[2];

            //the path
            string path_query = PDMTemplates.TEMPLATES_PATH + "/" + template2;

            //sql query
            string level_sql2 = DBContext.GetLevelByLevelNameByTemplateName();

            PDMLevel active_level = null;
            PDMProperty active_property_item = null;

            //active level list
            IList<PDMLevel> levels_list2 = await ExecuteLevelAsync<PDMLevel>(path_query, level_sql2, "@LevelName", level2, "@TemplateName", template2);

            //get the first active level
            active_level = levels_list2.FirstOrDefault();
            // If the level is missing, there is nothing to walk, so the result is null.
            if (active_level == null)
            {
                return null;
            }

            //get property
            PDMProperty pdm_prop = await active_level.GetPropertyWithDisplayNameAsync(propertyName);

            // The first property is found by display name. Every deeper property is found by name.
            active_property_item = pdm_prop;

            PDMProperty iteration_item = active_property_item;


            // Indices 0 to 2 are already consumed. With exactly three segments the loop does not
            // run, and the level's property is returned directly, or null if it was not found.
            for (int i = 3; i < segments.Length; i++)
            {
                propertyName = segments[i];

                //Level < propert
                //Level < property < property
                //Level < property < property < property < property

                if (iteration_item == null)
                {
                    // Stops the descent once an earlier name had no match. A miss on the final
                    // segment leaves iteration_item null, and that null is returned.
                    return null;
                }

                PDMProperty prpOf = await iteration_item.GetPropertyWithNameAsync(propertyName);

                iteration_item = prpOf;
            }


            return iteration_item;
        }

        /// <summary>
        /// For Properties SubPath
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        private async Task<IHierarchyItemAsync> getPropertyFromPathAsync(string path)
        {
            //set full path
            string resolvedPath = path;

            // Each filter comes from one optional query parameter. Because the checks form an
            // else-if chain, at most one filter is set, chosen in the order valuetype, itemdef,
            // defaultPropsForitemdef, itemInstance, itemInstanceName, since.
            string valueType = null;
            string itemDef = null;
            string filterDefaultPropsByItemDef = null;
            string filterInstanceId = null;
            string sinceTime = null;
            string filterInstanceName = null;


            // Each branch parses the query in the same way. It cuts the path at the first '&'
            // after '?', takes the text after the last '=' as the value, and keeps the part before
            // '?' (trimmed of spaces and slashes) as resolvedPath. For example,
            // "<root>?valuetype=Text&page=2" becomes "<root>?valuetype=Text", so valueType is
            // "Text" and resolvedPath is "<root>".
            if (path.Contains("?valuetype="))
            {
                // IndexOf returns -1 when there is no '&', and then the path is left whole.
                int amp = path.IndexOf('&', path.IndexOf('?'));
                if (amp > 0)
                {
                    // The path variable itself is shortened, so the Path assigned to the result
                    // later keeps the first query parameter but drops anything after the first
                    // '&'.
                    path = path.Remove(amp);
                }
                valueType = path.Substring(path.LastIndexOf('=') + 1);
                resolvedPath = path.Remove(path.IndexOf('?'));
                resolvedPath = resolvedPath.Trim(' ', '/');
            }
            else if (path.Contains("?itemdef="))
            {
                int amp = path.IndexOf('&', path.IndexOf('?'));
                if (amp > 0)
                {
                    path = path.Remove(amp);
                }
                itemDef = path.Substring(path.LastIndexOf('=') + 1);
                resolvedPath = path.Remove(path.IndexOf('?'));
                resolvedPath = resolvedPath.Trim(' ', '/');
            }
            else if (path.Contains("?defaultPropsForitemdef="))
            {
                int amp = path.IndexOf('&', path.IndexOf('?'));
                if (amp > 0)
                {
                    path = path.Remove(amp);
                }
                filterDefaultPropsByItemDef = path.Substring(path.LastIndexOf('=') + 1);
                resolvedPath = path.Remove(path.IndexOf('?'));
                resolvedPath = resolvedPath.Trim(' ', '/');
            }
            else if (path.Contains("?itemInstance="))
            {
                int amp = path.IndexOf('&', path.IndexOf('?'));
                if (amp > 0)
                {
                    path = path.Remove(amp);
                }
                filterInstanceId = path.Substring(path.LastIndexOf('=') + 1);
                resolvedPath = path.Remove(path.IndexOf('?'));
                resolvedPath = resolvedPath.Trim(' ', '/');
            }
            else if (path.Contains("itemInstanceName="))
            {
                int amp = path.IndexOf('&', path.IndexOf('?'));
                if (amp > 0)
                {
                    path = path.Remove(amp);
                }
                filterInstanceName = path.Substring(path.LastIndexOf('=') + 1);
                resolvedPath = path.Remove(path.IndexOf('?'));
                resolvedPath = resolvedPath.Trim(' ', '/');
            }
            else if (path.Contains("?since="))
            {
                int amp = path.IndexOf('&', path.IndexOf('?'));
                if (amp > 0)
                {
                    path = path.Remove(amp);
                }
                sinceTime = path.Substring(path.LastIndexOf('=') + 1);
                resolvedPath = path.Remove(path.IndexOf('?'));
                resolvedPath = resolvedPath.Trim(' ', '/');
            }

            //https://server/renvonix/dav/Explorer/PDM/Properties
            if (PDMProperties.PROPERTIES_PATH.Equals(resolvedPath))
            {
                // Stays -1 when the lookup returns a null list.
                long propDefsItemId = -1;

                try
                {
                    //get the itemdef id
                    string tempTargetPropDefs = Path.GetFileName(resolvedPath);
                    // Splits the root path into its last name and the folder before it, using the
                    // first occurrence of that name. For example, "A/B/Properties" gives the name
                    // "Properties" and the folder "A/B/".
                    int indexOfTempTargetPropDefs = resolvedPath.IndexOf(tempTargetPropDefs);
                    string propDefsFolder = resolvedPath.Remove(indexOfTempTargetPropDefs);

                    // sql query
                    string active_item_query = DBContext.GetItemInstanceDefinition();
                    // Looks up the folder record that represents the root by its name under its
                    // parent folder. Its ItemId becomes the id passed to PDMProperties.
                    IList<IHierarchyItemAsync> items_list = await ExecuteItemAsync<IHierarchyItemAsync>(propDefsFolder, active_item_query, "@targetItem", tempTargetPropDefs);

                    if (items_list != null)
                    {
                        PDMFolder pdm_folder = items_list.FirstOrDefault() as PDMFolder;
                        propDefsItemId = pdm_folder.ItemId;
                    }
                }
                catch (Exception ex)
                {
                    // Any exception from the lookup or the cast is rethrown as a DavException
                    // whose message is the error code's name, with the original exception kept as
                    // the inner exception.
                    var davExp = new DavException(WelviZa.Exception.PDMErrors.ZENSANOR_E_UNABLE_TO_FETCH_RESULTS.ToString(), ex);
                    throw davExp;
                }

                PDMProperties prpDefs;

                // When every filter is null, the else branch passes those same nulls explicitly,
                // so both branches build an equivalent object in that case.
                if (valueType != null || itemDef != null || filterDefaultPropsByItemDef != null || filterInstanceId != null || sinceTime != null || filterInstanceName != null)
                {
                    prpDefs = new PDMProperties(this, propDefsItemId, valueType, itemDef, filterDefaultPropsByItemDef, filterInstanceId, sinceTime, filterInstanceName);
                }
                else
                {
                    prpDefs = new PDMProperties(this, propDefsItemId, null, null, null, null, null, null);
                }

                // Path is set from the query-bearing path rather than from resolvedPath, so the
                // active filter stays part of the item's path.
                prpDefs.Path = path;
                return prpDefs;
            }

            int propsPathLength = PDMProperties.PROPERTIES_PATH.Length;

            string tempTargetPath = System.IO.Path.GetFileName(path);

            // Below the root, the remainder is a slash-separated chain of property names, walked
            // by the loop below.
            string innerPath = path.Remove(0, propsPathLength);
            innerPath = innerPath.Trim(' ', '/');

            if (innerPath == null)
            {
                return null;
            }

            string[] segments = innerPath.Split('/');

            int propertyIndex = 0;

            PDMProperty pdm_proper = null;

            propertyIndex = 0;
            // Each segment is looked up under the property found for the previous one, starting at
            // parent id 0 under the properties root. Once a segment finds no match, the lookup
            // stops and returns null.
            while (propertyIndex < segments.Length)
            {
                // Segments come from the raw request path, so each one is URL-decoded before it is
                // compared with stored names.
                string tempTargetItem = EncodeUtil.DecodeUrlPart(segments[propertyIndex]);

                // sql query
                long parentId = pdm_proper != null ? pdm_proper.PropertyId : 0;
                // The parent's own path is passed as the directory for the next match. For
                // example, "<root>/Color/Shade" first finds Color under the root with parent id 0,
                // then finds Shade using Color's PropertyId and Color's path.
                string currentDir = pdm_proper != null ? pdm_proper.Path : PDMProperties.PROPERTIES_PATH;
                string active_item_query = DBContext.GetPropertyByPropertyName();

                IList<PDMProperty> prop_list = await ExecutePropertyAsync<PDMProperty>(currentDir, active_item_query, "@PropertyName", tempTargetItem, "@ParentId", parentId);
                pdm_proper = prop_list.FirstOrDefault();
                if (pdm_proper == null)
                {
                    return null;
                }

                propertyIndex++;
            }

            // An empty remainder still produces one empty segment, so the walk queries a property
            // named "" under parent 0.
            return pdm_proper;
        }

        /// <summary>
        /// For ItemCategories SubPath
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>

        private async Task<IHierarchyItemAsync> getItemCategoryFromPathAsync(string path)
        {
            // The exact root yields a new ItemCategories collection without touching the database.
            if (ItemCategories.ITEM_CATEGORIES_PATH.Equals(path))
            {
                return new ItemCategories(this);
            }

            int itemCategoriesPathLength = ItemCategories.ITEM_CATEGORIES_PATH.Length;

            // Only the decoded last path component is queried, so any intermediate segments below
            // the root do not affect the result.
            string nameOrId = ITHit.WebDAV.Server.EncodeUtil.DecodeUrlPart(System.IO.Path.GetFileName(path));

            string innerPath = path.Remove(0, itemCategoriesPathLength);

            innerPath = innerPath.Trim(' ', '/');
            if (innerPath == null)
            {
                return null;
            }

            //sql
            string item_cat_sql = DBContext.GetItemCategoryDefintion();

            // The category is matched on @ItemCategoryName under the categories root. The first
            // row is returned, or null when there is none.
            IList<IHierarchyItemAsync> item_cats_names_list = await ExecuteItemCategoryAsync<IHierarchyItemAsync>(ItemCategories.ITEM_CATEGORIES_PATH, item_cat_sql, "@ItemCategoryName", nameOrId);

            IHierarchyItemAsync result = item_cats_names_list.FirstOrDefault();

            return result;
        }

        /// <summary>
        /// For ItemDefinitions SubPath
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>

        private async Task<IHierarchyItemAsync> getItemDefinitionFromPathAsync(string path)
        {
            //set full path
            string resolvedPath = path;

            // Unlike the properties resolver, these three filters are tested with separate ifs.
            // Because the first matching block already cuts the path at its first '&', a later key
            // is found only if it still remains. For example, "?category=3&since=X" sets
            // categoryId to "3" and leaves sinceTime null.
            string categoryId = null;
            string propertyId = null;
            string sinceTime = null;

            if (path.Contains("?category="))
            {
                int amp = path.IndexOf('&', path.IndexOf('?'));
                if (amp > 0)
                {
                    path = path.Remove(amp);
                }
                categoryId = path.Substring(path.LastIndexOf('=') + 1);
                resolvedPath = path.Remove(path.IndexOf('?'));
                resolvedPath = resolvedPath.Trim(' ', '/');
            }

            if (path.Contains("?propertyId="))
            {
                int amp = path.IndexOf('&', path.IndexOf('?'));
                if (amp > 0)
                {
                    path = path.Remove(amp);
                }
                propertyId = path.Substring(path.LastIndexOf('=') + 1);
                resolvedPath = path.Remove(path.IndexOf('?'));
                resolvedPath = resolvedPath.Trim(' ', '/');
            }

            if (path.Contains("?since="))
            {
                int amp = path.IndexOf('&', path.IndexOf('?'));
                if (amp > 0)
                {
                    path = path.Remove(amp);
                }
                sinceTime = path.Substring(path.LastIndexOf('=') + 1);
                resolvedPath = path.Remove(path.IndexOf('?'));
                resolvedPath = resolvedPath.Trim(' ', '/');
            }

            //https://server/renvonix/dav/Explorer/PDM/ItemDefinitions
            if (ItemDefinitions.ITEM_DEFINITIONS_PATH.Equals(resolvedPath))
            {
                // Stays -1 when the lookup returns a null list.
                long itemDefsItemId = -1;

                try
                {
                    //get the itemdef id
                    string tempTargetItemDefs = Path.GetFileName(resolvedPath);
                    // Same split as for the properties root: the last name, and the folder text
                    // before its first occurrence.
                    int indexOfTempTargetItemDef = resolvedPath.IndexOf(tempTargetItemDefs);
                    string itemDefsFolder = resolvedPath.Remove(indexOfTempTargetItemDef);

                    // sql query
                    string item_def_query = DBContext.GetItemInstanceDefinition();
                    // Fetches the folder record of the item-definitions root. Its ItemId scopes
                    // the ItemDefinitions collection built below.
                    IList<IHierarchyItemAsync> items_list = await ExecuteItemAsync<IHierarchyItemAsync>(itemDefsFolder, item_def_query, "@targetItem", tempTargetItemDefs);

                    if (items_list != null)
                    {
                        PDMFolder pdm_folder = items_list.FirstOrDefault() as PDMFolder;
                        itemDefsItemId = pdm_folder.ItemId;
                    }
                }
                catch (Exception ex)
                {
                    // Any exception here, including a failed cast or a missing first row, is
                    // rethrown as a DavException that carries the error code's name.
                    var davExp = new DavException(WelviZa.Exception.PDMErrors.ZENSANOR_E_UNABLE_TO_FETCH_RESULTS.ToString(), ex);
                    throw davExp;
                }

                // Only one filter reaches the constructor, with precedence propertyId, then
                // categoryId, then sinceTime. The constructor takes, in order, the category, the
                // property id and the since value after the id.
                if (propertyId != null)
                {
                    ItemDefinitions itmDefsPrpId = new ItemDefinitions(this, itemDefsItemId, null, propertyId, null);
                    itmDefsPrpId.Path = path;
                    return itmDefsPrpId;
                }

                if (categoryId != null)
                {
                    ItemDefinitions itmDefsCategories = new ItemDefinitions(this, itemDefsItemId, categoryId, null, null);
                    itmDefsCategories.Path = path;
                    return itmDefsCategories;
                }

                if (sinceTime != null)
                {
                    ItemDefinitions itmDefSince = new ItemDefinitions(this, itemDefsItemId, null, null, sinceTime);
                    itmDefSince.Path = path;
                    return itmDefSince;
                }

                ItemDefinitions itmDefs = new ItemDefinitions(this, itemDefsItemId, null, null, null);
                itmDefs.Path = path;
                return itmDefs;
            }

            // Below the root, only the last path component is used as the definition name, passed
            // as @defName without URL decoding.
            int itemDefsPathLength = ItemDefinitions.ITEM_DEFINITIONS_PATH.Length;

            string tempTargetItem = System.IO.Path.GetFileName(path);

            string innerPath = path.Remove(0, itemDefsPathLength);
            innerPath = innerPath.Trim(' ', '/');

            if (innerPath == null)
            {
                return null;
            }

            // sql query
            string active_item_query = DBContext.GetItemDefinitionByName();

            IList<IHierarchyItemAsync> items_list1 = await ExecuteItemDefinitionAsync<IHierarchyItemAsync>(ItemDefinitions.ITEM_DEFINITIONS_PATH, active_item_query, "@defName", tempTargetItem);

            IHierarchyItemAsync selected_item = items_list1.FirstOrDefault();
            return selected_item;
        }

        /// <summary>
        ///  For PropertyValueType SubPath
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>

        private async Task<IHierarchyItemAsync> getPropertyValueTypeFromPathAsync(string path)
        {
            // The exact root yields a new PropertyValueTypes collection.
            if (PropertyValueTypes.PROP_VALUE_TYPES_PATH.Equals(path))
            {
                return new PropertyValueTypes(this);
            }

            int valueTypesPathLength = PropertyValueTypes.PROP_VALUE_TYPES_PATH.Length;
            string tempTargetValueTypesPath = System.IO.Path.GetFileName(path);

            string innerPath = path.Remove(0, valueTypesPathLength);
            innerPath = innerPath.Trim(' ', '/');

            if (innerPath == null)
            {
                return null;
            }

            string[] propValues = innerPath.Split('/');
           
            string propValueType = propValues[0];

            // The type name is the URL-decoded last path component, queried as @typeName under the
            // value-types root. The first row is returned, or null when there is none.
            string typeName = EncodeUtil.DecodeUrlPart(tempTargetValueTypesPath);

            string prop_value_sql = DBContext.GetPropertyValueTypeByPropertyValueTypeName();

            IList<IHierarchyItemAsync> prop_value_type_list = await ExecutePropertyValueTypeAsync<IHierarchyItemAsync>(PropertyValueTypes.PROP_VALUE_TYPES_PATH, prop_value_sql, "@typeName", typeName);

            IHierarchyItemAsync result = prop_value_type_list.FirstOrDefault();
            return result;

        }

        /// <summary>
        /// For PropertyValue SubPath
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        private async Task<IHierarchyItemAsync> getPropertyValueFromPathAsync(string path)
        {
            return null;
        }

        /// <summary>
        /// For Instances SubPath
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        private async Task<IHierarchyItemAsync> getItemInstancesFromPathAsync(string path)
        {
            //set full path
            string resolvedPath = path;

            // The four filters form an else-if chain, so at most one is set, chosen in the order
            // propertyId, itemDefinitionId, itemInstanceName, since. Each value is parsed as in
            // the properties resolver: cut at the first '&', take the value after the last '=',
            // and keep the text before '?' as resolvedPath.
            string propertyId = null;
            string itemDefinitionId = null;
            string itemInstance = null;

            string sinceTime = null;

            if (path.Contains("?propertyId="))
            {
                int amp = path.IndexOf('&', path.IndexOf('?'));
                if (amp > 0)
                {
                    path = path.Remove(amp);
                }
                propertyId = path.Substring(path.LastIndexOf('=') + 1);
                resolvedPath = path.Remove(path.IndexOf('?'));
                resolvedPath = resolvedPath.Trim(' ', '/');
            }
            else if (path.Contains("?itemDefinitionId="))
            {
                int amp = path.IndexOf('&', path.IndexOf('?'));
                if (amp > 0)
                {
                    path = path.Remove(amp);
                }
                itemDefinitionId = path.Substring(path.LastIndexOf('=') + 1);
                resolvedPath = path.Remove(path.IndexOf('?'));
                resolvedPath = resolvedPath.Trim(' ', '/');
            }
            else if (path.Contains("?itemInstanceName="))
            {
                int amp = path.IndexOf('&', path.IndexOf('?'));
                if (amp > 0)
                {
                    path = path.Remove(amp);
                }
                itemInstance = path.Substring(path.LastIndexOf('=') + 1);
                resolvedPath = path.Remove(path.IndexOf('?'));
                resolvedPath = resolvedPath.Trim(' ', '/');
            }
            else if (path.Contains("?since="))
            {
                int amp = path.IndexOf('&', path.IndexOf('?'));
                if (amp > 0)
                {
                    path = path.Remove(amp);
                }
                sinceTime = path.Substring(path.LastIndexOf('=') + 1);
                resolvedPath = path.Remove(path.IndexOf('?'));
                resolvedPath = resolvedPath.Trim(' ', '/');
            }

            //https://server/renvonix/dav/Explorer/PDM/ItemInstances
            if (ZensaNor.Data.ItemInstances.ITEM_INSTANCES_PATH.Equals(resolvedPath))
            {
                IList<IHierarchyItemAsync> items = null;

                try
                {
                    //get the itemdef id
                    string tempTargetItemInstances = Path.GetFileName(resolvedPath);
                    // Splits the root path into its last name and the folder text before the first
                    // occurrence of that name, so the root's folder record can be fetched by name.
                    int indexOfTempTargetItemIntance = resolvedPath.IndexOf(tempTargetItemInstances);
                    string folderIntanceItemDef = resolvedPath.Remove(indexOfTempTargetItemIntance);

                    // sql query
                    string active_item_query = DBContext.GetItemInstanceDefinition();
                   IList<IHierarchyItemAsync> temp_items = await ExecuteItemAsync<IHierarchyItemAsync>(folderIntanceItemDef, active_item_query, "@targetItem", tempTargetItemInstances);

                    items = temp_items;
                }
                catch (Exception ex)
                {
                    // The exception is written to the console before it is wrapped in a
                    // DavException that carries the error code's name.
                    Console.WriteLine(ex);
                    var davExp = new DavException(WelviZa.Exception.PDMErrors.ZENSANOR_E_UNABLE_TO_FETCH_RESULTS.ToString(), ex);
                    throw davExp;
                }

                // A null list, an empty list or a first row that is not a PDMFolder all lead to a
                // null result.
                PDMFolder folder = (items?.FirstOrDefault()) as PDMFolder;
                if (folder != null)
                {
                    // The collection copies the folder record's identity, timestamps, attributes
                    // and template id. It also receives the filter values, and at most one of them
                    // is non-null.
                    return new ZensaNor.Data.ItemInstances(this, folder.ItemId, folder.ParentId, folder.Name, folder.Path,
                      folder.Created, folder.Modified, folder.fileAttributes, folder.Guid, folder.TemplateId, -1, propertyId, itemDefinitionId, sinceTime, itemInstance);
                }
                return null;
            }

            // Below the root, an instance is looked up by its last path component among the data
            // items whose parent is the root folder.
            IHierarchyItemAsync result = null;

            try
            {
                int itemInstancePathLength = ZensaNor.Data.ItemInstances.ITEM_INSTANCES_PATH.Length;

                // The target name is taken from the full path before the root is stripped, so it
                // is the final component of the request path.
                string targetItem = System.IO.Path.GetFileName(path);

                path = path.Remove(0, itemInstancePathLength);
                path = path.Trim(' ', '/');

                if (path == null)
                {
                    return null;
                }

                string[] parts = path.Split('/');


                string targetPath = parts[0];

                // The root folder's ItemId is needed as @instanceParentId, so the root is resolved
                // through GetHierarchyItemAsync and cast to ItemInstances. A result of another
                // type throws InvalidCastException, which the catch below rewraps.
                ZensaNor.Data.ItemInstances parentInstanceFolder = (ZensaNor.Data.ItemInstances)await GetHierarchyItemAsync(ZensaNor.Data.ItemInstances.ITEM_INSTANCES_PATH);

                long instanceParentId = -1;

                // When the root cannot be resolved, no query runs and the result stays null.
                if (parentInstanceFolder != null)
                {
                    instanceParentId = parentInstanceFolder.ItemId;

                    string active_data_item_sql = DBContext.GetItemInstances();
                    // string.Format fills the {0} and {1} placeholders of the SQL text with the
                    // literal lists "2, 51" and "3, 52" before the query runs.
                    active_data_item_sql = string.Format(active_data_item_sql, "2, 51", "3, 52");

                    IList<IHierarchyItemAsync> data_items_list = await ExecuteDataItemAsync<IHierarchyItemAsync>(ZensaNor.Data.ItemInstances.ITEM_INSTANCES_PATH, active_data_item_sql, "@Name", targetItem, "@instanceParentId", instanceParentId);

                    result = data_items_list.FirstOrDefault();
                }
            }
            catch (Exception ex)
            {
                // The exception is logged to the console and rethrown as a DavException with the
                // fetch-failure code.
                Console.WriteLine(ex);
                var davExp = new DavException(WelviZa.Exception.PDMErrors.ZENSANOR_E_UNABLE_TO_FETCH_RESULTS.ToString(), ex);
                throw davExp;
            }
            return result;
        }

        /// <summary>
        /// Whitelisted as internal named instances
        /// </summary>
        /// <param name="instanceDisplayName"></param>
        /// <returns></returns>
        internal bool doesDisplayNameStartsWithInternalPrefix(string instanceDisplayName)
        {
            // Returns true only for names that begin with "CD_", the prefix the name builders
            // below produce. The comparison is case-sensitive and uses the current culture, and a
            // null name throws NullReferenceException.
            if(instanceDisplayName.StartsWith("CD_") == true)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Every overload ends here. The result is "CD_" + itemDefId + "_Instance_" + (highestIndex
        /// + 1); for example, highestIndex 4 and itemDefId 12 give "CD_12_Instance_5". In the
        /// default unchecked context, long.MaxValue wraps to long.MinValue.
        /// </summary>
        internal string getNewInstanceNameFormatted(long highestIndex, long itemDefId)
        {
            long tempInstanceIndex = highestIndex + 1;
            string deterministicInstanceName = "CD_"+ itemDefId+ "_Instance_" + tempInstanceIndex;
            return deterministicInstanceName;
        }

        /// <summary>
        /// The whole string must parse as a number; it is not split on '_'. So "7" gives index 8,
        /// while "CD_3_Instance_7" fails to parse, counts as 0 and gives "Instance_1".
        /// </summary>
        internal string getNewInstanceNameFormatted(string instanceNameWithHighestIndex, long itemDefId)
        {
            long actualHighestInstanceIndex = 0;
            bool parsed = long.TryParse(instanceNameWithHighestIndex, out actualHighestInstanceIndex);
            if (!parsed)
            {
                actualHighestInstanceIndex = 0;
            }
            var deterministicInstanceName = getNewInstanceNameFormatted(actualHighestInstanceIndex, itemDefId);
            return deterministicInstanceName;
        }

        /// <summary>
        /// Each item is cast to ItemInstance, so any other item type throws InvalidCastException.
        /// The names are collected and passed to the string-list overload. A null or empty sequence
        /// yields "Instance_1".
        /// </summary>
        internal string getNewInstanceNameFormatted(IEnumerable<IHierarchyItemAsync> existingInstances, long itemDefId)
        {
            List<string> existingInstanceNames = new List<string>();
            if (existingInstances != null && existingInstances.Count() > 0)
            {
                foreach (IHierarchyItemAsync item in existingInstances)
                {
                    ItemInstance iist = (ItemInstance)item;
                    existingInstanceNames.Add(iist.Name);
                }
            }

            var deterministicInstanceName = getNewInstanceNameFormatted(existingInstanceNames, itemDefId);
            
            return deterministicInstanceName;
        }

        /// <summary>
        /// For each name, the text after its last '_' is parsed and the largest value is kept.
        /// Unparsable suffixes count as 0, and negative ones never exceed the starting 0. For
        /// example, ["CD_12_Instance_3", "CD_12_Instance_10", "Other"] gives 10, so the result is
        /// "CD_12_Instance_11". A name's id part is not compared with itemDefId.
        /// </summary>
        internal string getNewInstanceNameFormatted(IList<string> existingInstances, long itemDefId)
        {
            long actualHighestInstanceIndex = 0;

            if (existingInstances != null && existingInstances.Count > 0)
            {
                foreach (string instanceSynthReqFormat in existingInstances)
                {
                    string tempParsedSuffixIndex = instanceSynthReqFormat.Split('_').Last();

                    long tempIndex = 0;
                    bool parsed = long.TryParse(tempParsedSuffixIndex, out tempIndex);

                    if (!parsed)
                    {
                        tempIndex = 0;
                    }

                    if(tempIndex > actualHighestInstanceIndex)
                    {
                        actualHighestInstanceIndex = tempIndex;
                    }
                }
            }

            var deterministicInstanceName = getNewInstanceNameFormatted(actualHighestInstanceIndex, itemDefId);

            return deterministicInstanceName;
        }

        /// <summary>
        /// For Constituent SubPath
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        private async Task<IHierarchyItemAsync> getConstituentsAsync(string path)
        {
            // The exact root yields an unscoped Constituents collection with no item id and
            // version 0.
            if (ZensaNor.Data.Constituents.CONSTITUENTS_PATH.Equals(path))
            {
                return new ZensaNor.Data.Constituents(this, null, 0);
            }

            // Expects "?item=<item path>", optionally followed by "&rvrversion=<number>". Without
            // a version, 0 is passed on.
            if (path.Contains("?item="))
            {
                long rvrVersion = 0; //default value, latest version
                string queryPart = "?item=";

                //remove query options
                int rvrVersionQueryParamIndex = path.IndexOf("&rvrversion=", path.IndexOf(queryPart));

                if (rvrVersionQueryParamIndex > 0)
                {
                    string paramPair = path.Substring(rvrVersionQueryParamIndex);
                    if (paramPair.Contains("&rvrversion="))
                    {
                        // Everything after the first '=' of "&rvrversion=..." is parsed.
                        // Int64.Parse throws FormatException when that text is not a plain number.
                        // For example, "X?item=/Docs/a.prt&rvrversion=3" gives version 3 and trims
                        // the path to "X?item=/Docs/a.prt".
                        var pair = paramPair.Substring(paramPair.IndexOf('=') + 1);
                        rvrVersion = Int64.Parse(pair);
                    }
                    path = path.Remove(rvrVersionQueryParamIndex);
                }

                // The target item path is all text after "?item=", passed without URL decoding to
                // getItemByPathAsync.
                string targetItemPath = path.Substring(path.IndexOf(queryPart) + queryPart.Length);

                IHierarchyItemAsync hier_item = await getItemByPathAsync(targetItemPath);
                // If the item path does not resolve to a PDMFile, file_item is null and nothing is
                // returned.
                PDMFile file_item = hier_item as PDMFile;
                if (file_item == null)
                {
                    return null;
                }

                string itemId = file_item.ItemId.ToString();
                // The collection is keyed by the file's ItemId as a string, together with the
                // requested version.
                ZensaNor.Data.Constituents constituents = new ZensaNor.Data.Constituents(this, itemId, rvrVersion);
                // Path keeps "?item=..." but no longer has the version part.
                constituents.Path = path;

                return constituents;
            }

            return null;
        }

        /// <summary>
        /// For WhereUsed SubPath
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        private async Task<IHierarchyItemAsync> getWhereUsedAsync(string path)
        {
            if (ZensaNor.Data.WhereUsedCollection.WHEREUSED_PATH.Equals(path))
            {
                return new ZensaNor.Data.Constituents(this, null, 0);
            }

            // The "?item=" and "&rvrversion=" parsing matches the constituents resolver, including
            // the FormatException from Int64.Parse on a non-numeric version.
            if (path.Contains("?item="))
            {
                long rvrVersion = 0; //default value, latest version
                string queryPart = "?item=";

                //remove query options
                int rvrVersionQueryParamIndex = path.IndexOf("&rvrversion=", path.IndexOf(queryPart));

                if (rvrVersionQueryParamIndex > 0)
                {
                    string paramPair = path.Substring(rvrVersionQueryParamIndex);
                    if (paramPair.Contains("&rvrversion="))
                    {
                        var pair = paramPair.Substring(paramPair.IndexOf('=') + 1);
                        rvrVersion = Int64.Parse(pair);
                    }
                    path = path.Remove(rvrVersionQueryParamIndex);
                }

                string targetItemPath = path.Substring(path.IndexOf(queryPart) + queryPart.Length);

                IHierarchyItemAsync hier_item = await getItemByPathAsync(targetItemPath);
                // Unlike the constituents resolver, a path that does not resolve to a PDMFile is
                // not rejected here, and a null file_item is passed to WhereUsedCollection as it
                // is.
                PDMFile file_item = hier_item as PDMFile;

                ZensaNor.Data.WhereUsedCollection whereUsed = new ZensaNor.Data.WhereUsedCollection(this, file_item, rvrVersion);
                whereUsed.Path = path;

                return whereUsed;
            }

            return null;
        }

        /// <summary>
        /// For PreviewImage SubPath
        /// </summary>
        /// <param name="itemPath"></param>
        /// <returns></returns>
        internal async Task<byte[]> getPreviewImageDataAsync(string itemPath)
        {
            // Returns the image bytes, or null when resolution yields null or an item that is not
            // a PreviewImage.
            IHierarchyItemAsync hier_item = await getPreviewImageAsync(itemPath);
            ZensaNor.Data.PreviewImage previewImage = hier_item as ZensaNor.Data.PreviewImage;

            return previewImage?.Image;
        }

        /// <summary>
        /// For PreviewImage SubPath
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        private async Task<IHierarchyItemAsync> getPreviewImageAsync(string path)
        {
            IHierarchyItemAsync result;

            string activePath = path;

            Guid guidFileValue = Guid.Empty;

            // Empty entries are removed so that a trailing slash does not leave an empty last
            // segment. That last segment must parse as a Guid.
            string[] pathSegments = activePath.Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
            string tempGuidStringPath = pathSegments.Last();

            // With "?version=", the version is the text after the last '=' and is passed to the
            // query as a string. The Guid segment is then taken again from the part before '?',
            // because the first split kept the query text in the last segment.
            if (path.Contains("?version="))
            {
                string versionValue = path.Substring(path.LastIndexOf('=') + 1);
                string remainingPath = path.Remove(path.IndexOf('?'));

                pathSegments = remainingPath.Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
                tempGuidStringPath = pathSegments.Last();

                //3536a32c-3bb3-4317-b06f-3c3ee7cfb3b0
                if (Guid.TryParse(tempGuidStringPath, out guidFileValue))
                {
                    string query = DBContext.GetVersionPreviewImage();
                    try
                    {
                        // The full path, query included, is passed as the item's path. Any failure
                        // of the versioned lookup becomes a DavException with the not-found code.
                        PDMHierarchyItem preview_item = await ExecuteVersionPreviewImageItemAsync<PDMHierarchyItem>(path, query, "@GuidValue", guidFileValue, "@VersionNumber", versionValue);
                        result = preview_item;
                    }
                    catch (Exception ex)
                    {
                        throw new DavException(WelviZa.Exception.PDMErrors.ZENSANOR_E_NOT_FOUND.ToString(), ex);
                    }
                }
                else
                {
                    // A last segment that is not a Guid yields null without querying.
                    result = null;
                }
            }
            else
            {
                //3536a32c-3bb3-4317-b06f-3c3ee7cfb3b0
                if (Guid.TryParse(tempGuidStringPath, out guidFileValue))
                {
                    string query = DBContext.GetPreviewImage();

                    // The unversioned lookup has no try/catch, so its exceptions propagate
                    // unchanged.
                    PDMHierarchyItem preview_item = await ExecutePreviewImageItemAsync<PDMHierarchyItem>(path, query, "@GuidValue", guidFileValue);

                    return preview_item;
                }
                else
                {
                    result = null;
                }
            }
            
            return result;
        }

        /// <summary>
        /// For Updates SubPath
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        private async Task<IHierarchyItemAsync> getUpdatesAsync(string path)
        {
            // The exact root yields an Updates collection with no since value.
            if (ZensaNor.Data.Updates.UPDATES_PATH.Equals(path))
            {
                return new ZensaNor.Data.Updates(this, null);
            }

            if (path.Contains("?since="))
            {
                // The since value is the text after the last '=' anywhere in the path. It is not
                // cut at '&'.
                string versionValue = path.Substring(path.LastIndexOf('=') + 1);
                ZensaNor.Data.Updates updates = new ZensaNor.Data.Updates(this, versionValue);
                return updates;
            }
            
            return null;
        }
        
        /// <summary>
        /// For Property Definition Icon SubPath
        /// </summary>
        /// <param name="itemPath"></param>
        /// <returns></returns>
        internal async Task<byte[]> getPropertyDefinitionIconDataAsync(string itemPath)
        {
            // Returns the icon bytes, or null when resolution yields null or an item that is not a
            // PropertyIcon.
            IHierarchyItemAsync hier_item = await getPropertyIconImageAsync(itemPath);
            ZensaNor.Data.PropertyIcon propertyIcon = hier_item as ZensaNor.Data.PropertyIcon;

            return propertyIcon?.PropertyImage;
        }

        /// <summary>
        /// For Property Definition Icon SubPath
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        private async Task<IHierarchyItemAsync> getPropertyIconImageAsync(string path)
        {
            string activePath = path;

            int propertyId = -1;

            string[] pathSegments = activePath.Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
            string tempPropValue = pathSegments.Last();

            // The last non-empty segment must parse as an int property id. For example, ".../42"
            // queries @PropertyId 42. A non-numeric or out-of-range segment yields null.
            if (int.TryParse(tempPropValue, out propertyId))
            {
                string query = DBContext.GetPropertyIconImageById();

                ZensaNor.Data.PropertyIcon propertyIcon = await ExecutePropertyIconImageAsync<ZensaNor.Data.PropertyIcon>(path, query, "@PropertyId", propertyId);

                return propertyIcon;
            }

            return null;
        }
        
        /// <summary>
        /// For Item Definition Icon Sub Path
        /// </summary>
        /// <param name="itemPath"></param>
        /// <returns></returns>
        internal async Task<byte[]> getItemDefinitionIconDataAsync(string itemPath)
        {
            // Returns the icon bytes, or null when resolution yields null or an item that is not
            // an ItemDefinitionIcon.
            IHierarchyItemAsync hier_item = await getItemDefintiionIconImageAsync(itemPath);
            ZensaNor.Data.ItemDefinitionIcon itemDefIcon = hier_item as ZensaNor.Data.ItemDefinitionIcon;

            return itemDefIcon?.ItemDefinitionImage;
        }

        /// <summary>
        /// For Item Definition Image SubPath
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        private async Task<IHierarchyItemAsync> getItemDefintiionIconImageAsync(string path)
        {
            string activePath = path;

            int itemDefinitionId = -1;

            string[] pathSegments = activePath.Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
            string tempPropValue = pathSegments.Last();

            // Same scheme as the property icon: the last non-empty segment parsed as an int
            // becomes @ItemDefinitionId, and anything non-numeric yields null.
            if (int.TryParse(tempPropValue, out itemDefinitionId))
            {
                string query = DBContext.GetItemDefinitionImageById();

                ZensaNor.Data.ItemDefinitionIcon itemDefIcon = await ExecuteItemDefinitionIconImageAsync<ZensaNor.Data.ItemDefinitionIcon>(path, query, "@ItemDefinitionId", itemDefinitionId);

                return itemDefIcon;
            }

            return null;
        }
    }
}
