/*
 * Holds integer and string constants that describe engineering properties: bit-valued property
 * kinds, numeric data-type codes, string property IDs, rotation-point and rendering codes, and
 * custom-ID prefixes. The only logic is GetNonLocalizeIDName, which maps each listed ID string to
 * a fixed name written as a literal, so no localized lookup is involved, and returns null for
 * anything else. The class keeps no state; callers read the values directly.
 */
using System;

namespace com.renvonix.engineering{

	/// <summary>
	///  This is really not an interface - it is basically for constimts.
	/// </summary>
	public class IEngineeringProperties
	{
		// GENERAL THEMES -----------------------------
		public const int TYPE_ORDINARY = 1;
		/// <summary>
		/// The TYPE_ values are distinct powers of two, so several can share one int as a mask; for
		/// example TYPE_USER_SPECIFIED | TYPE_CUSTOM_VAULT gives 16 + 32 = 48, and (mask &amp;
		/// TYPE_CORE) != 0 tests a single kind.
		/// </summary>
		public const int TYPE_CORE = 2;
		public const int TYPE_COMPUTED = 4;

		// designer properties
		public const int TYPE_USER_SPECIFIED = 16;

		//custom designer properties
		public const int TYPE_CUSTOM_VAULT = 32;
		/// <summary>
		/// The three custom kinds use bits 32, 64 and 128 and match by name the three custom ID
		/// prefixes near the end of the class.
		/// </summary>
		public const int TYPE_CUSTOM_NON_VAULT = 64;
		public const int TYPE_CUSTOM_PDM_SAFE = 128;

		/// <summary>
		/// standard data types for properties.
		/// </summary>
		public const int DATA_TYPE_NUMBER = 0;
		/// <summary>
		/// Unlike the TYPE_ values, data types are consecutive codes from 0 to 16, so a value names
		/// exactly one type and must not be OR-ed; 1 | 2 gives 3, which is DATA_TYPE_PARAMETER
		/// rather than text plus date.
		/// </summary>
		public const int DATA_TYPE_TEXT = 1;
		public const int DATA_TYPE_DATE = 2;
		public const int DATA_TYPE_PARAMETER = 3;
		public const int DATA_TYPE_INTEGER = 4;
		public const int DATA_TYPE_PRECISION = 5;
		public const int DATA_TYPE_TIME = 6;
		public const int DATA_TYPE_TIMESTAMP = 7;
		public const int DATA_TYPE_BOOLEAN = 8;
		public const int DATA_TYPE_LOOKUP = 9;
		public const int DATA_TYPE_MULTILOOKUP = 10;
		public const int DATA_TYPE_INTEGER64 = 11;
		public const int DATA_TYPE_FILETIME = 12;
		public const int DATA_TYPE_MULTILINETEXT = 13;
		public const int DATA_TYPE_ACL = 14;
		public const int DATA_TYPE_SINGLE_SELECT = 15;
		public const int DATA_TYPE_MULTI_SELECT = 16;

		// Property IDs that mirror the designer names
		public const String ID_DESCRIPTION = "description";
		/// <summary>
		/// ID_PART_NUMBER, ID_PART_NAME, ID_DESCRIPTION and ID_VERSION_COMMENT hold the same text
		/// as NUMBER_KEY, NAME_KEY, DESCRIPTION_KEY and VERSION_COMMENT_KEY in
		/// IEngineeringWorkspace_Fields, so the two sets compare equal only while both are changed
		/// together.
		/// </summary>
		public const String ID_PART_NUMBER = "number";
		public const String ID_PART_NAME = "name";
		public const String ID_VERSION_COMMENT = "Version_Comment";
		public const String ID_COMMENT = "ID_703E63AD_2069_4CFC_B884_E876EFCBBA62";
		public const String ID_MATERIAL = "ID_1BBAA1AE_4252_4788_8DB0_11B0452E9AE6";
		public const String ID_REVISION = "ID_15A5CE98_780F_455C_9268_6E60571591E1";
		public const String ID_SUPPLIER = "ID_B10871FD_4858_4E25_9615_6A368AE53A8F";
		public const String ID_VENDOR = "ID_A048931E_476A_4AFB_B148_563BD18CDB64";
		public const String ID_COST_CENTER = "ID_E310F753_638C_4FD4_B4C1_E6E290F95FA8";
		public const String ID_CREATED_BY = "ID_3C5166E4_AD01_4766_A78E_6C797A0FC039";
		public const String ID_CREATING_APP = "ID_B879C5D5_23A7_40ab_9B39_DC47E96AA659";
		public const String ID_CREATED_DATE = "ID_4CB7AABE_C9E9_4faa_8082_F9C3934B1D72";
		public const String ID_DOCUMENT_NUMBER = "ID_21D13FF4_60F5_4dca_8178_67E25A0865C0";
		public const String ID_ENG_APPROVAL_DATE = "ID_5140E82D_BD86_4688_8FEA_B95AE66C105C";
		public const String ID_ENG_APPROVED_BY = "ID_C7A7C85C_2799_4d21_B30F_9112639A48F9";
		public const String ID_ESTIMATED_COST = "ID_48BEDB45_76D6_486a_85C6_35DC4EF14B53";
		public const String ID_KEYWORDS = "ID_321C9A1F_1AB2_45b1_8A32_849027F0D4D3";
		public const String ID_LAST_AUTHOR = "ID_D6332117_4AD2_49c5_AB02_46CD4300145E";
		public const String ID_LAST_UPDATE_DATE = "ID_242BA30D_CE86_4acf_B1E4_62D713F51E90";
		public const String ID_MFG_APPROVED_BY = "ID_75B0C521_4D1B_417c_89E6_4728FD9E4947";
		public const String ID_MFG_APPROVED_DATE = "ID_F40BEF92_8A2E_41c5_9CF1_AEE44C34F7E3";
		public const String ID_MODIFIED = "ID_9E3BE6A3_4B14_4a85_AB53_902F81C9EA87";
		public const String ID_PRODUCT = "ID_4B076A93_C9BF_4269_96AF_C29594B76B4C";
		public const String ID_RECEIVED_FROM = "ID_75C0FA48_F849_468c_821F_7DCA927CD4D7";
		public const String ID_STOCK_SIZE = "ID_E063E6DB_F5FB_405D_8809_814412957B9D";
		public const String ID_TITLE = "ID_050FB185_45EB_4fda_9DFA_2C70E6A49063";
		public const String ID_WEBLINK = "ID_D2DD516E_B836_49d3_9979_23D317918408";
		public const String ID_QUANTITY = "ID_42B49253_FE2F_49a1_A5AF_7B2706A78B6A";
		public const String ID_WEIGHT = "ID_41B364E9_07E7_4b56_A5D6_0440AD3DC43E";
		/// <summary>
		/// These IDs are readable words rather than the long hexadecimal form above;
		/// GetNonLocalizeIDName matches both forms by exact text.
		/// </summary>
		public const String ID_TOTAL_WEIGHT = "ID_TOTAL_WEIGHT";
		public const String ID_VOLUME = "ID_VOLUME";
		public const String ID_SURFACE_AREA = "ID_SURFACE_AREA";
		public const String ID_DENSITY = "ID_DENSITY";

		public const String ID_CONFIG_NAME = "ID_CONFIGURATION_NAME";
		public const String ID_PART_CONFIG_NAME = "ID_PART_CONFIGURATION_NAME";
		public const String ID_PART_FILE_NAME = "ID_PART_FILE_NAME";

		/// <summary>
		/// Matches the exact, case-sensitive text of one of the ID constants and returns its fixed
		/// name, e.g. "number" returns "PART_NUMBER" and ID_VOLUME returns "VOLUME". Any other
		/// string, including a differently cased ID, a custom ID starting with IDNV_, or null,
		/// falls to the default branch and yields null, so callers must check the result before
		/// using it.
		/// </summary>
		public static String GetNonLocalizeIDName(String name){
		switch(name){
			case ID_DESCRIPTION:
				return "DESCRIPTION";
			case ID_PART_NUMBER:
				return "PART_NUMBER";
			case ID_PART_NAME:
				return "PART_NAME";
			case ID_VERSION_COMMENT:
				return "VERSION_COMMNET";
			case ID_COMMENT:
				return "COMMENT";
			case ID_MATERIAL:
				return "MATERIAL";
			case ID_REVISION:
				return "REVISION";
			case ID_SUPPLIER:
				return "SUPPLIER";
			case ID_VENDOR:
				return "VENDOR";
			case ID_COST_CENTER:
				return "COST_CENTER";
			case ID_CREATED_BY:
				return "CREATED_BY";
			case ID_CREATING_APP:
				return "CREATING_APP";
			case ID_CREATED_DATE:
				return "CREATED_DATE";
			case ID_DOCUMENT_NUMBER:
				return "DOCUMENT_NUMBER";
			case ID_ENG_APPROVAL_DATE:
				return "ENG_APPROVAL_DATE";
			case ID_ENG_APPROVED_BY:
				return "ENG_APPROVED_BY";
			case ID_ESTIMATED_COST:
				return "ESTIMATED_COST";
			case ID_KEYWORDS:
				return "KEYWORDS";
			case ID_LAST_AUTHOR:
				return "LAST_AUTOHOR";
			case ID_LAST_UPDATE_DATE:
				return "LAST_UPDATE_DATE";
			case ID_MFG_APPROVED_BY:
				return "";
			case ID_MFG_APPROVED_DATE:
				return "MFG_APPROVED_DATE";
			case ID_MODIFIED:
				return "MODIFIED";
			case ID_PRODUCT:
				return "PRODUCT";
			case ID_RECEIVED_FROM:
				return "RECEIVED_FROM";
			case ID_STOCK_SIZE:
				return "STOCK_SIZE";
			case ID_TITLE:
				return "TITLE";
			case ID_WEBLINK:
				return "WEBLINK";
			case ID_QUANTITY:
				return "QUANTITY";
			case ID_WEIGHT:
				return "WEIGHT";
			case ID_TOTAL_WEIGHT:
				return "TOTAL_WEIGHT";
			case ID_VOLUME:
				return "VOLUME";
			case ID_SURFACE_AREA:
				return "SURFACE_AREA";
			case ID_DENSITY:
				return "DENSITY";
			case ID_CONFIG_NAME:
				return "CONFIG_NAME";
			case ID_PART_CONFIG_NAME:
				return "PART_CONFIG_NAME";
			case ID_PART_FILE_NAME:
				return "PART_FILE_NAME";
			default:
				return null;
		}
		}

		public const int VOLUME_ROTATION_POINT = 0;
		public const int MASS_ROTATION_POINT = 1;
		public const int ORIGIN_ROTATION_POINT = 2;

		/// <summary>
		/// Rendering mode is a tri-state: 0 leaves the choice to hardware detection, 1 forces it on
		/// and -1 forces it off; ADVANCED_RENDERING_DEFAULT below is 1, the same value as forced
		/// on.
		/// </summary>
		public const int ADVANCED_RENDERING_HARDWARE_DETECT = 0;
		public const int ADVANCED_RENDERING_FORCE_ENABLED = 1;
		public const int ADVANCED_RENDERING_FORCE_DISABLDED = -1;

		// Custom property ids:
		public const String CUSTOM_NON_VAULT_PROP_ID_PREFIX = "IDNV_";
		public const String CUSTOM_PDM_SAFE_PROP_ID_PREFIX = "PDM_";
		/// <summary>
		/// ID_V_CP_ shares its first three characters with the standard ID_ constants, so telling a
		/// vault custom ID from a standard one needs a test on the whole prefix, such as
		/// StartsWith(CUSTOM_VAULT_PROP_ID_PREFIX), not on ID_ alone.
		/// </summary>
		public const String CUSTOM_VAULT_PROP_ID_PREFIX = "ID_V_CP_";

		// Defaults
		public const int ADVANCED_RENDERING_DEFAULT = 1;
	}
}
