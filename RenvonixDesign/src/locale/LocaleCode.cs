/*
 * Maps locale IDs and three-letter codes to LocaleCode values, all built from one static table
 * whose rows hold a display name, a lowercase three-letter code and a numeric ID. The tables are
 * built lazily: the first call to LocaleCodes, lookupLocale or lookupThreeLetterCode that finds
 * its table null runs setupTables, which fills the array and both hashtables from countryCodes.
 * lookupLocale keys on CultureInfo.LCID, and lookupThreeLetterCode keys on a lowercased code.
 * Equality and hashing use only the numeric ID, so two instances with the same ID act as the same
 * hashtable key.
 */
using System;
using System.Collections;
using System.Globalization;

namespace com.renvonix.executive.locale
{
	
	public class LocaleCode
	{
		/// <summary>
		/// Matches DEFAULT_LOCALE's three-letter code, but it is a separate literal, so changing
		/// one does not change the other.
		/// </summary>
		public const string DEFAULT_LOCALE_TLA = "enu";
		
		/// <summary>
		/// Prefix for resource keys built by toLocalizedLanguage; for example, code "FRA" yields
		/// the key "lang_name_fra".
		/// </summary>
		public const string LANGUAGE_TAG = "lang_name_";		
		
		/// <summary>
		/// Not a row of countryCodes, so no lookup ever returns it; ID 0 matches no table entry.
		/// </summary>
		public static readonly LocaleCode UNKNOWN_LOCALE_CODE = new LocaleCode("Unknown Language", "unk", 0);
		
		/// <summary>
		/// Built apart from the table's row with the same values. Equals and GetHashCode use only
		/// the ID, so it equals the "enu" instance that lookupThreeLetterCode returns even though
		/// it is a different object.
		/// </summary>
		public static readonly LocaleCode DEFAULT_LOCALE = new LocaleCode("English (United States)", "enu", 1033);
		
		/// <summary>
		/// Rows are {display name, three-letter code, decimal ID as a string}. A code must be
		/// lowercase for lookupThreeLetterCode to find it, and an ID must parse as an int or
		/// setupTables throws. Codes "aze" and "uzb" each appear on two rows: both rows go into
		/// languageTable and localeLookup, but threeLetterLookup keeps the later one (Azeri
		/// (Latin), 1068; Uzbek (Latin), 1091).
		/// </summary>
		private static readonly System.String[][] countryCodes = new System.String[][]{new System.String[]{"Afrikaans", "afk", "1078"}, new System.String[]{"Albanian", "sqi", "1052"}, new System.String[]{"Arabic (Algeria)", "arg", "5121"}, new System.String[]{"Arabic (Bahrain)", "arh", "15361"}, new System.String[]{"Arabic (Egypt)", "are", "3073"}, new System.String[]{"Arabic (Iraq)", "ari", "2049"}, new System.String[]{"Arabic (Jordan)", "arj", "11265"}, new System.String[]{"Arabic (Kuwait)", "ark", "13313"}, new System.String[]{"Arabic (Lebanon)", "arb", "12289"}, new System.String[]{"Arabic (Libya)", "arl", "4097"}, new System.String[]{"Arabic (Morocco)", "arm", "6145"}, new System.String[]{"Arabic (Oman)", "aro", "8193"}, new System.String[]{"Arabic (Qatar)", "arq", "16385"}, new System.String[]{"Arabic (Saudi Arabia)", "ara", "1025"}, new System.String[]{"Arabic (Syria)", "ars", "10241"}, new System.String[]{"Arabic (Tunisia)", "art", "7169"}, new System.String[]{"Arabic (U.A.E.)", "aru", "14337"}, new System.String[]{"Arabic (Yemen)", "ary", "9217"}, new System.String[]{"Armenian", "hye", "1067"}, new System.String[]{"Azeri (Cyrillic)", "aze", "2092"}, new System.String[]{"Azeri (Latin)", "aze", "1068"}, new System.String[]{"Basque", "euq", "1069"}, new System.String[]{"Belarusian", "bel", "1059"}, new System.String[]{"Bulgarian", "bgr", "1026"}, new System.String[]{"Catalan", "cat", "1027"}, new System.String[]{"Chinese (Hong Kong S.A.R.)", "zhh", "3076"}, new System.String[]{"Chinese (Macau S.A.R.)", "zhm", "5124"}, new System.String[]{"Chinese (PRC)", "chs", "2052"}, new System.String[]{"Chinese (Singapore)", "zhi", "4100"}, new System.String[]{"Chinese (Taiwan)", "cht", "1028"}, new System.String[]{"Croatian", "hrv", "1050"}, new System.String[]{"Czech", "csy", "1029"}, new System.String[]{"Danish", "dan", "1030"}, new System.String[]{"Divehi", "div", "1125"}, new System.String[]{"Dutch (Belgium)", "nlb", "2067"}, new System.String[]{"Dutch (Netherlands)", "nld", "1043"}, new System.String[]{"English (Australia)", "ena", "3081"}, new System.String[]{"English (Belize)", "enl", "10249"}, new System.String[]{"English (Canada)", "enc", "4105"}, new System.String[]{"English (Caribbean)", "enb", "9225"}, new System.String[]{"English (Ireland)", "eni", "6153"}, new System.String[]{"English (Jamaica)", "enj", "8201"}, new System.String[]{"English (New Zealand)", "enz", "5129"}, new System.String[]{"English (Philippines)", "enp", "13321"}, new System.String[]{"English (South Africa)", "ens", "7177"}, new System.String[]{"English (Trinidad)", "ent", "11273"}, new System.String[]{"English (United Kingdom)", "eng", "2057"}, new System.String[]{"English (United States)", "enu", "1033"}, new System.String[]{"English (Zimbabwe)", "enw", "12297"}, new System.String[]{"Estonian", "eti", "1061"}, new System.String[]{"Faeroese", "fos", "1080"}, new System.String[]{"Farsi", "far", "1065"}, new System.String[]{"Finnish", "fin", "1035"}, new System.String[]{"French (Belgium)", "frb", "2060"}, new System.String[]{"French (Canada)", "frc", "3084"}, new System.String[]{"French (France)", "fra", "1036"}, new System.String[]{"French (Luxembourg)", "frl", "5132"}, new System.String[]{"French (Monaco)", "frm", "6156"}, new System.String[]{"French (Switzerland)", "frs", "4108"}, new System.String[]{"FYRO Macedonian", "mki", "1071"}, new System.String[]{"Galician", "glc", "1110"}, new System.String[]{"Georgian", "kat", "1079"}, new System.String[]{"German (Austria)", "dea", "3079"}, new System.String[]{"German (Germany)", "deu", "1031"}, new System.String[]{"German (Liechtenstein)", "dec", "5127"}, new System.String[]{"German (Luxembourg)", "del", "4103"}, new System.String[]{"German (Switzerland)", "des", "2055"}, new System.String[]{"Greek", "ell", "1032"}, new System.String[]{"Gujarati", "guj", "1095"}, new System.String[]{"Hebrew", "heb", "1037"}, new System.String[]{"Hindi", "hin", "1081"}, new System.String[]{"Hungarian", "hun", "1038"}, new System.String[]{"Icelandic", "isl", "1039"}, new System.String[]{"Indonesian", "ind", "1057"}, new System.String[]{"Italian (Italy)", "ita", "1040"}, new System.String[]{"Italian (Switzerland)", "its", "2064"}, new System.String[]{"Japanese", "jpn", "1041"}, new System.String[]{"Kannada", "kan", "1099"}, new System.String[]{"Kazakh", "kkz", "1087"}, new System.String[]{"Konkani", "knk", "1111"}, new System.String[]{"Korean", "kor", "1042"}, new System.String[]{"Kyrgyz (Cyrillic)", "kyr", "1088"}, new System.String[]{"Latvian", "lvi", "1062"}, new System.String[]{"Lithuanian", "lth", "1063"}, new System.String[]{"Malay (Brunei Darussalam)", "msb", "2110"}, new System.String[]{"Malay (Malaysia)", "msl", "1086"}, new System.String[]{"Marathi", "mar", "1102"}, new System.String[]{"Mongolian (Cyrillic)", "mon", "1104"}, new System.String[]{"Norwegian (Bokmal)", "nor", "1044"}, new System.String[]{"Norwegian (Nynorsk)", "non", "2068"}, new System.String[]{"Polish", "plk", "1045"}, new System.String[]{"Portuguese (Brazil)", "ptb", "1046"}, new System.String[]{"Portuguese (Portugal)", "ptg", "2070"}, new System.String[]{"Punjabi", "pan", "1094"}, new System.String[]{"Romanian", "rom", "1048"}, new System.String[]{"Russian", "rus", "1049"}, new System.String[]{"Sanskrit", "san", "1103"}, new System.String[]{"Serbian (Cyrillic)", "srb", "3098"}, new System.String[]{"Serbian (Latin)", "srl", "2074"}, new System.String[]{"Slovak", "sky", "1051"}, new System.String[]{"Slovenian", "slv", "1060"}, new System.String[]{"Spanish (Argentina)", "ess", "11274"}, new System.String[]{"Spanish (Bolivia)", "esb", "16394"}, new System.String[]{"Spanish (Chile)", "esl", "13322"}, new System.String[]{"Spanish (Colombia)", "eso", "9226"}, new System.String[]{"Spanish (Costa Rica)", "esc", "5130"}, new System.String[]{"Spanish (Dominican Republic)", "esd", "7178"}, new System.String[]{"Spanish (Ecuador)", "esf", "12298"}, new System.String[]{"Spanish (El Salvador)", "ese", "17418"}, new System.String[]{"Spanish (Guatemala)", "esg", "4106"}, new System.String[]{"Spanish (Honduras)", "esh", "18442"}, new System.String[]{"Spanish (Mexico)", "esm", "2058"}, new System.String[]{"Spanish (Nicaragua)", "esi", "19466"}, new System.String[]{"Spanish (Panama)", "esa", "6154"}, new System.String[]{"Spanish (Paraguay)", "esz", "15370"}, new System.String[]{"Spanish (Peru)", "esr", "10250"}, new System.String[]{"Spanish (Puerto Rico)", "esu", "20490"}, new System.String[]{"Spanish (International Sort)", "esn", "3082"}, new System.String[]{"Spanish (Traditional Sort)", "esp", "1034"}, new System.String[]{"Spanish (Uruguay)", "esy", "14346"}, new System.String[]{"Spanish (Venezuela)", "esv", "8202"}, new System.String[]{"Swahili", "swk", "1089"}, new System.String[]{"Swedish (Finland)", "svf", "2077"}, new System.String[]{"Swedish", "sve", "1053"}, new System.String[]{"Syriac", "syr", "1114"}, new System.String[]{"Tamil", "tam", "1097"}, new System.String[]{"Tatar", "ttt", "1092"}, new System.String[]{"Telugu", "tel", "1098"}, new System.String[]{"Thai", "tha", "1054"}, new System.String[]{"Turkish", "trk", "1055"}, new System.String[]{"Ukrainian", "ukr", "1058"}, new System.String[]{"Urdu", "urd", "1056"}, new System.String[]{"Uzbek (Cyrillic)", "uzb", "2115"}, new System.String[]{"Uzbek (Latin)", "uzb", "1091"}, new System.String[]{"Vietnamese", "vit", "1066"}};
		
		/// <summary>
		/// Maps a lowercase three-letter code to its LocaleCode; null until setupTables runs.
		/// </summary>
		private static Hashtable threeLetterLookup;
		/// <summary>
		/// Maps a boxed int ID to its LocaleCode; null until setupTables runs.
		/// </summary>
		private static Hashtable localeLookup;
		/// <summary>
		/// One entry per countryCodes row, in table order, including both rows of each repeated
		/// code.
		/// </summary>
		private static LocaleCode[] languageTable;
		
		private readonly System.String language;
		private readonly System.String threeLetterCode;
		private readonly int localeID;
		
		
		/// <summary>
		/// Private, so the only instances are the two static fields and the ones setupTables
		/// creates.
		/// </summary>
		private LocaleCode(System.String language, System.String threeLetterCode, int localeID)
		{
			this.language = language;
			this.threeLetterCode = threeLetterCode;
			this.localeID = localeID;
		}
		
		/// <summary>
		/// Returns the shared array itself, in countryCodes order; the first read builds all the
		/// tables.
		/// </summary>
		public static LocaleCode[] LocaleCodes
		{
			get
			{
				if (languageTable == null)
				{
					setupTables();
				}
				return languageTable;
			}
			
		}
		public virtual System.String Language
		{
			get
			{
				return language;
			}
			
		}
		public virtual int LocaleID
		{
			get
			{
				return localeID;
			}
			
		}
		public virtual System.String ThreeLetterCode
		{
			get
			{
				return threeLetterCode;
			}
			
		}
		/// <summary>
		/// Matches on CultureInfo.LCID; for example, a culture with LCID 1036 gives French
		/// (France). Returns null for a null argument or when nothing is found.
		/// </summary>
		public static LocaleCode lookupLocale(System.Globalization.CultureInfo locale)
		{
			if (locale == null)
			{
				return null;
			}
			// Checks only this table; setupTables assigns all three static fields in one pass.
			if (localeLookup == null)
			{
				setupTables();
			}
			// The Hashtable indexer returns null for a missing key, so the cast yields null
			// instead of throwing.
			LocaleCode localeCode = (LocaleCode) localeLookup[locale.LCID];
			if (localeCode == null)
			{
				return (LocaleCode) localeLookup[locale.GetHashCode()];
			}
			return localeCode;
		}
		
		/// <summary>
		/// Case-insensitive: "ENU" and "enu" both give English (United States). Any string that is
		/// not exactly three characters long returns null before the tables are built.
		/// </summary>
		public static LocaleCode lookupThreeLetterCode(System.String threeLetterCode)
		{
			if (threeLetterCode == null || threeLetterCode.Length != 3)
			{
				return null;
			}
			if (threeLetterLookup == null)
			{
				setupTables();
			}
			return (LocaleCode) threeLetterLookup[threeLetterCode.ToLower()];
		}
		
		/// <summary>
		/// The code is not checked against the table, so an unknown code still produces a key and
		/// is passed to LString.
		/// </summary>
		public static System.String toLocalizedLanguage(System.String threeLetterCode)
		{
			if (threeLetterCode == null)
			{
				return null;
			}
			return com.renvonix.executive.locale.LString.getLocalizedString(LANGUAGE_TAG + threeLetterCode.ToLower());
		}
		
		/// <summary>
		/// Compares IDs only, so the name and three-letter code play no part; the two "aze" rows
		/// are unequal because their IDs differ.
		/// </summary>
		public  override bool Equals(object that)
		{
			if (!(that is LocaleCode))
				return false;
            return ((LocaleCode) that).localeID == localeID;
		}
		
		/// <summary>
		/// Ignores this instance's own code and uses only the argument.
		/// </summary>
		public virtual System.String getLocalizedLanguage(System.String threeLetterCode)
		{
			return toLocalizedLanguage(threeLetterCode);
		}
		
		public override System.String ToString()
		{
			return language;
		}
		
		/// <summary>
		/// Each call builds a new array and new hashtables and replaces the old ones. Rows are read
		/// in order, so for a repeated code the later row wins in that hashtable.
		/// </summary>
		private static void  setupTables()
		{
			languageTable = new LocaleCode[countryCodes.Length];
			threeLetterLookup = System.Collections.Hashtable.Synchronized(new Hashtable());
			localeLookup = System.Collections.Hashtable.Synchronized(new Hashtable());
			for (int i = 0; i < countryCodes.Length; i++)
			{
				System.String ctryName = countryCodes[i][0];
				System.String ctryCode = countryCodes[i][1];
				System.String locale = countryCodes[i][2];
				LocaleCode thisCode = new LocaleCode(ctryName, ctryCode, System.Int32.Parse(locale));
				languageTable[i] = thisCode;
				threeLetterLookup[ctryCode] = thisCode;
				localeLookup[System.Int32.Parse(locale)] = thisCode;
			}
		}
		
		/// <summary>
		/// Returns the ID so that hashing agrees with Equals.
		/// </summary>
		public  override int GetHashCode()
		{
			return localeID;
		}
	}
}
