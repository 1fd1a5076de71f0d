/*
 * Gathers shared constant data for the PDM code: property key lists, item definition and category
 * ids, internal property key names, value type names and server command names.
 * PDM_INTERNAL_PROPERTY_KEYS is built by reflection from the string constants of the nested
 * InternalPDMPropertyKeys class, and the static constructor builds the other key lists. The nested
 * classes hold only constants or a readonly list, so reading them does not run the PDMConstants
 * static constructor.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System;

namespace com.renvonix.pdm
{
    public static class PDMConstants
    {
        /// <summary>
        /// Returns the values of the public static const fields of exactly type T that are declared
        /// on the given type. IsLiteral keeps only const fields, !IsInitOnly drops static readonly
        /// ones, and the exact FieldType test skips consts of other types. A type with no matching
        /// fields gives an empty list.
        /// </summary>
        public static List<T> GetAllPublicConstantValues<T>(this Type type)
        {
            return type
                .GetFields(BindingFlags.Public | BindingFlags.Static)
                .Where(fi => fi.IsLiteral && !fi.IsInitOnly && fi.FieldType == typeof(T))
                .Select(x => (T)x.GetRawConstantValue())
                .ToList();
        }

        public static List<string> PDM_DAV_PROPERTY_KEYS;
        public static List<string> PDM_URN_SCHEMAS_MS_PROPERTY_KEYS;
        /// <summary>
        /// As a field initializer, this runs before the static constructor body. Its contents
        /// follow InternalPDMPropertyKeys, so both DISPLAY_NAME and INSTANCE_REFERRED are included.
        /// </summary>
        public static List<string> PDM_INTERNAL_PROPERTY_KEYS = GetAllPublicConstantValues<string>(typeof(InternalPDMPropertyKeys));
        
        /// <summary>
        /// Builds a fresh list on every call, so a caller that changes the result does not affect
        /// later callers.
        /// </summary>
        public static List<string> GetAdditionalBuiltInProperty() {
            List<string> propertynamelist = new List<string>();
            propertynamelist.AddRange(new string[] { "name", "number", "Version_Comment", "description" });
            return propertynamelist.ToList();
        }
        /// <summary>
        /// Runs once, on first use of any PDMConstants static member, after the field initializers
        /// of PDM_INTERNAL_PROPERTY_KEYS and CUSTOM_NON_VAULT_PROPERTY_PREFIX have run.
        /// </summary>
        static PDMConstants()
        {
            // After the static constructor finishes, this list holds four keys:
            // Win32FileAttributes plus the three added two lines below.
            PDM_URN_SCHEMAS_MS_PROPERTY_KEYS = new List<string>();
            PDM_URN_SCHEMAS_MS_PROPERTY_KEYS.Add("Win32FileAttributes");
            PDM_DAV_PROPERTY_KEYS = new List<string>();
            PDM_URN_SCHEMAS_MS_PROPERTY_KEYS.AddRange(new string[] { "iscollection", "isFolder", "ishidden" });

            STANDARD_ENGINEERING_PROPERTY_KEYS = new List<string>();
            
            // Adds 26 fixed identifier strings, kept in the order listed.
            STANDARD_ENGINEERING_PROPERTY_KEYS.AddRange(new string[] {"ID_703E63AD_2069_4CFC_B884_E876EFCBBA62",
                        "ID_1BBAA1AE_4252_4788_8DB0_11B0452E9AE6",
                        "ID_15A5CE98_780F_455C_9268_6E60571591E1",
                        "ID_B10871FD_4858_4E25_9615_6A368AE53A8F",
                        "ID_A048931E_476A_4AFB_B148_563BD18CDB64",
                        "ID_E310F753_638C_4FD4_B4C1_E6E290F95FA8",
                        "ID_3C5166E4_AD01_4766_A78E_6C797A0FC039",
                        "ID_B879C5D5_23A7_40ab_9B39_DC47E96AA659",
                        "ID_4CB7AABE_C9E9_4faa_8082_F9C3934B1D72",
                        "ID_21D13FF4_60F5_4dca_8178_67E25A0865C0",
                        "ID_5140E82D_BD86_4688_8FEA_B95AE66C105C",
                        "ID_C7A7C85C_2799_4d21_B30F_9112639A48F9",
                        "ID_48BEDB45_76D6_486a_85C6_35DC4EF14B53",
                        "ID_321C9A1F_1AB2_45b1_8A32_849027F0D4D3",
                        "ID_D6332117_4AD2_49c5_AB02_46CD4300145E",
                        "ID_242BA30D_CE86_4acf_B1E4_62D713F51E90",
                        "ID_75B0C521_4D1B_417c_89E6_4728FD9E4947",
                        "ID_F40BEF92_8A2E_41c5_9CF1_AEE44C34F7E3",
                        "ID_9E3BE6A3_4B14_4a85_AB53_902F81C9EA87",
                        "ID_4B076A93_C9BF_4269_96AF_C29594B76B4C",
                        "ID_75C0FA48_F849_468c_821F_7DCA927CD4D7",
                        "ID_E063E6DB_F5FB_405D_8809_814412957B9D",
                        "ID_050FB185_45EB_4fda_9DFA_2C70E6A49063",
                        "ID_42B49253_FE2F_49a1_A5AF_7B2706A78B6A",
                        "ID_D2DD516E_B836_49d3_9979_23D317918408",
                        "ID_E6E51E08_2427_446C_968B_26372EA765C4"});
        }
        /// <summary>
        /// A static field rather than a const, so it is read at run time instead of being inlined,
        /// and its value can be reassigned.
        /// </summary>
        public static string CUSTOM_NON_VAULT_PROPERTY_PREFIX = "IDNV_";

        /// <summary>
        /// Has no initializer; the static constructor assigns it before any code can read it.
        /// </summary>
        public static List<string> STANDARD_ENGINEERING_PROPERTY_KEYS;


        /// <summary>
        /// The const values here are copied into calling code at compile time, so a change reaches
        /// another assembly only after that assembly is rebuilt.
        /// </summary>
        public static class ItemDefinitionConstants
        {
            /// <summary>
            /// Nine consecutive definition ids, 31 through 39.
            /// </summary>
            public const int ITEM_DEFINITION_AD_PRT = 31;
            public const int ITEM_DEFINITION_AD_SMP = 32;
            public const int ITEM_DEFINITION_AD_ASM = 33;
            public const int ITEM_DEFINITION_AD_DRW = 34;
            public const int ITEM_DEFINITION_AD_BOM = 35;
            public const int ITEM_DEFINITION_AD_GLP = 36;
            public const int ITEM_DEFINITION_AD_SYM = 37;
            public const int ITEM_DEFINITION_AD_PCF = 38;
            public const int ITEM_DEFINITION_AD_SCF = 39;

            public const int RESERVED_CATEGORY_ID_MIN = 2;
            public const int RESERVED_CATEGORY_ID_MAX = 50;

            /// <summary>
            /// This id lies just below RESERVED_CATEGORY_ID_MIN, and the two ids after it lie just
            /// above RESERVED_CATEGORY_ID_MAX, so none of the three falls between 2 and 50.
            /// </summary>
            public const int CUSTOMCLASS_CATEGORY_ID = 1;

            public const int CORECLASS_CATEGORY_ID = 51;
            public const int FOLDERCLASS_CATEGORY_ID = 52;



            public const string CUSTOMCLASS_UNKNOWN = "Unknown";

            /// <summary>
            /// static readonly fixes only the reference; the list itself stays mutable, so items
            /// can still be added or removed at run time.
            /// </summary>
            public static readonly List<int> CORE_NON_DOCUMENT_CATEGORIES = new List<int>()
            {
                53,
                54,
                56
            };
        }

        /// <summary>
        /// Reflection turns each public string const here into an entry of
        /// PDM_INTERNAL_PROPERTY_KEYS, so adding or removing one changes that list; a static
        /// readonly field or a non-string const would not be picked up.
        /// </summary>
        public static class InternalPDMPropertyKeys
        {
            /// <summary>
            /// Follows the id~type~displayName form that PdmCustomProperties.makeCustomProperty
            /// splits apart; it would give id PDM_DisplayName, type 1 and display name DisplayName.
            /// </summary>
            public const string DISPLAY_NAME = "PDM_DisplayName~1~DisplayName";
            public const string ITEMNAME = "ITEMNAME";
            public const string ITEMID = "ITEMID";
            public const string GUID = "GUID";
            public const string CURRENT_VERSION = "CURRENT_VERSION";
            public const string REVISION_ID = "REVISION_ID";
            public const string REVISION_DESCRIPTION = "REVISION_DESCRIPTION";
            public const string ITEM_DEFINITION_ID = "ItemDefinitionId";
            public const string TEMPLATE_ID = "TemplateId";
            public const string VALUE_TYPE = "ValueType";
            public const string VALUE_TYPE_NAME = "ValueTypeName";
            /// <summary>
            /// A different string from ITEM_DEFINITION_ID, so the two name separate keys.
            /// </summary>
            public const string ITEM_DEF_ID = "ItemDefId";
            public const string ITEM_DEFINITION_NAME = "ItemDefinitionName";
            public const string ITEM_CATEGORY_ID = "ItemCategoryId";
            public const string ADD_VALUES_ON_THE_FLY = "AddValuesOnTheFly";
            public const string PROPERTY_NAMESPACE = "Namespace";
            public const string VERSION_STR = "Version";
            public const string FILE_SIZE = "FILE_SIZE";
            public const string SETASDISPLAYNAME = "SetAsDisplayName";
            public const string PROPERTYSORTORDER = "PropertySortOrder";
            public const string ITEMSORTORDER = "ItemSortOrder";
            public const string PROPERTY_DEFINITION_ID = "PropertyId";


            public const string INSTANCE_REFERRED = "IsInstanceReferred";
        }

        /// <summary>
        /// The member names match the strings in PropertyValueDataTypes, so ToString on a member
        /// gives the matching string; for example, Real has the value 2 and gives "Real".
        /// </summary>
        public enum PropertyValueTypeNames : int
        {
            Integer = 1,
            Real = 2,
            Text = 3,
            DateTime = 4,
            ItemSingleSelect = 5,
            ItemMultiSelect = 6,
            MultilineText = 7
        }

        /// <summary>
        /// The same seven names as the enum, held as strings and declared in a different order.
        /// </summary>
        public static class PropertyValueDataTypes
        {
            public const string MULTILINE_TEXT = "MultilineText";
            public const string INTEGER = "Integer";
            public const string REAL = "Real";
            public const string DATE_TIME = "DateTime";
            public const string SINGLE_SELECT = "ItemSingleSelect";
            public const string MULTI_SELECT = "ItemMultiSelect";
            public const string TEXT = "Text";
        }

        /// <summary>
        /// Each constant's value equals its own field name.
        /// </summary>
        public static class PdmServerCommands
        {
            public const string PdmLockItemsCommand = "PdmLockItemsCommand";
            public const string PdmUnlockItemsCommand = "PdmUnlockItemsCommand";
            public const string PdmCheckoutItemsCommand = "PdmCheckoutItemsCommand";
            public const string PdmLockAndCheckoutItemsCommand = "PdmLockAndCheckoutItemsCommand";
            public const string PdmBulkDownloadCommand = "PdmBulkDownloadCommand";
            public const string PdmBulkDownloadVersionsCommand = "PdmBulkDownloadVersionsCommand";
            public const string PdmBulkUploadCommand = "PdmBulkUploadCommand";
            public const string PdmFileUploadCommand = "PdmFileUploadCommand";
            public const string PdmDeleteSafeCommand = "PdmDeleteSafeCommand";
            public const string PdmRestoreVersionsCommand = "PdmRestoreVersionsCommand";
            public const string PdmRestoreItemsCommand = "PdmRestoreItemsCommand";
            public const string PdmItemsOriginalPathCommand = "PdmItemsOriginalPathCommand";
            public const string PdmPurgeItemsCommand = "PdmPurgeItemsCommand";
            public const string PdmGetFolderIndexCommand = "PdmGetFolderIndexCommand";
            public const string PdmGetFolderModifiedSinceCommand = "PdmGetFolderModifiedSinceCommand";
            public const string PdmGetFolderModifiedTimeSinceCommand = "PdmGetFolderModifiedTimeSinceCommand";
            public const string PdmGetPreviewImageCommand = "PdmGetPreviewImageCommand";
            public const string PdmGetPropertyDefinitionIconCommand = "PdmGetPropertyDefinitionIconCommand";
            public const string PdmGetItemDefinitionIconCommand = "PdmGetItemDefinitionIconCommand";
            public const string PdmUpdateItemsPropertiesCommand = "PdmUpdateItemsPropertiesCommand";
            public const string PdmGetMetadataCommand = "PdmGetMetadataCommand";
            public const string PdmCreateItemsCommand = "PdmCreateItemsCommand";
            public const string PdmDeleteItemsCommand = "PdmDeleteItemsCommand";
            public const string PdmGetItemsConstituentsCommand = "PdmGetItemsConstituentsCommand";
        }
    }
}
