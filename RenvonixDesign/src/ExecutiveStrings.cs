/*
 * Turns a resource ID and up to three positional arguments into display text. It tries an external
 * localization lookup first, then a built-in table of English defaults, and finally returns the ID
 * itself. The four public overloads differ only in how many arguments they accept; each packs them
 * into an object array and forwards it to one private method that does all resolution and
 * formatting. String.Format runs only when text was found and at least one argument was supplied,
 * so zero-argument calls return placeholders such as {0} literally. The default table is static
 * and only read here, so no setup or call order is needed before a lookup.
 */
using System;

namespace com.renvonix.executive {
    /// <summary>
    /// Holds the resource IDs and built-in English defaults for the launcher's messages. Callers
    /// pass one of these constants to getLocalizedString. The lookup key is the constant's value,
    /// not its name, so translation files must use the value. For example, EXECUTIVE_STANDARD is
    /// looked up as "DLG_LICENSE_KEY_STANDARD" and EXECUTIVE_CURRENT_LICENSE_EXPIRED as
    /// "RENVONIX_THE_CURRENT_LICENSE".
    /// </summary>
    public class ExecutiveStrings {
        /// <summary>
        /// These are const fields, so their values are copied into each compiled caller. Changing a
        /// value means rebuilding the callers and changing the matching key in any translation
        /// source. The ampersands in the button defaults are returned unchanged by this class.
        /// </summary>
        public const string EXECUTIVE_BUTTON_TEXT_OK = "EXECUTIVE_BUTTON_TEXT_OK";
        public const string EXECUTIVE_BUTTON_TEXT_CANCEL = "EXECUTIVE_BUTTON_TEXT_CANCEL";
        public const string EXECUTIVE_BUTTON_TEXT_YES = "EXECUTIVE_BUTTON_TEXT_YES";
        public const string EXECUTIVE_BUTTON_TEXT_NO = "EXECUTIVE_BUTTON_TEXT_NO";
        public const string EXECUTIVE_BUTTON_TEXT_RETRY = "EXECUTIVE_BUTTON_TEXT_RETRY";
        public const string EXECUTIVE_BUTTON_TEXT_OFFLINE = "EXECUTIVE_BUTTON_TEXT_OFFLINE";
        public const string EXECUTIVE_BUTTON_TEXT_CONNECT = "EXECUTIVE_BUTTON_TEXT_CONNECT";
        public const string EXECUTIVE_BUTTON_TEXT_CONTINUE = "EXECUTIVE_BUTTON_TEXT_CONTINUE";
        public const string EXECUTIVE_BUTTON_TEXT_ONLINE = "EXECUTIVE_BUTTON_TEXT_ONLINE";
        public const string EXECUTIVE_BUTTON_TEXT_EXIT = "EXECUTIVE_BUTTON_TEXT_EXIT";
        public const string EXECUTIVE_BUTTON_TEXT_RESTART = "EXECUTIVE_BUTTON_TEXT_RESTART";

        public const string EXECUTIVE_APP_NAME = "EXECUTIVE_APP_NAME";
        /// <summary>
        /// A default without placeholders ignores any arguments. String.Format still runs when
        /// arguments are given, but it has nothing to substitute.
        /// </summary>
        public const string EXECUTIVE_REGISTRY_ENTRIES_NOT_FOUND = "EXECUTIVE_REGISTRY_ENTRIES_NOT_FOUND";

        /// <summary>
        /// The canceled message takes no arguments, while EXECUTIVE_PROXY_AUTHENTICATION_FAILED
        /// below expects one value for {0}.
        /// </summary>
        public const string EXECUTIVE_PROXY_AUTHENTICATION_CANCELED = "EXECUTIVE_PROXY_AUTHENTICATION_CANCELED";
        /// <summary>
        /// Worked example: with no external translation,
        /// getLocalizedString(EXECUTIVE_PROXY_AUTHENTICATION_FAILED, 407) gives "Proxy
        /// authentication failed, error code = 407". Called with no arguments, it returns the text
        /// with "{0}" still in it.
        /// </summary>
        public const string EXECUTIVE_PROXY_AUTHENTICATION_FAILED = "EXECUTIVE_PROXY_AUTHENTICATION_FAILED";

        /// <summary>
        /// Progress and result messages. Their defaults have no placeholders, so the zero-argument
        /// overload returns them exactly as written.
        /// </summary>
        public const string EXECUTIVE_CHECKING_FOR_UPDATES = "EXECUTIVE_CHECKING_FOR_UPDATES";
        public const string EXECUTIVE_STARTING = "EXECUTIVE_STARTING";
        public const string EXECUTIVE_UPDATE_SUCCESSFUL = "EXECUTIVE_UPDATE_SUCCESSFUL";
        public const string EXECUTIVE_CANCELED = "EXECUTIVE_CANCELED";
        public const string EXECUTIVE_UNINSTALLING = "EXECUTIVE_UNINSTALLING";
        public const string EXECUTIVE_UNINSTALLED = "EXECUTIVE_UNINSTALLED";
        public const string EXECUTIVE_LISTING = "EXECUTIVE_LISTING";
        public const string EXECUTIVE_LIST_HEADER = "EXECUTIVE_LIST_HEADER";
        public const string EXECUTIVE_VERIFYING = "EXECUTIVE_VERIFYING";
        public const string EXECUTIVE_VERIFY_GOOD = "EXECUTIVE_VERIFY_GOOD";
        public const string EXECUTIVE_VERIFY_HEADER = "EXECUTIVE_VERIFY_HEADER";

        /// <summary>
        /// The defaults for the three *_IS_ADMIN errors span several lines and carry one {0}, which
        /// is placed after "Reason: " on its own line. They therefore need the one-argument
        /// overload.
        /// </summary>
        public const string EXECUTIVE_SETUP_UPDATE_ERROR = "EXECUTIVE_SETUP_UPDATE_ERROR";
        public const string EXECUTIVE_PROMPT_TO_CONNECT = "EXECUTIVE_PROMPT_TO_CONNECT";
        public const string EXECUTIVE_ERROR_CONNECTING = "EXECUTIVE_ERROR_CONNECTING";
        public const string EXECUTIVE_ERROR_SYSTEM_IS_ADMIN = "EXECUTIVE_ERROR_SYSTEM_IS_ADMIN";
        public const string EXECUTIVE_ERROR_DOWNLOAD_IS_ADMIN = "EXECUTIVE_ERROR_DOWNLOAD_IS_ADMIN";
        public const string EXECUTIVE_ERROR_EXTRACT_IS_ADMIN = "EXECUTIVE_ERROR_EXTRACT_IS_ADMIN";
        /// <summary>
        /// EXTRACTION_CANCELED takes no argument, while EXTRACTION_ERROR and EXTRACTING each expect
        /// one value for {0}.
        /// </summary>
        public const string EXECUTIVE_EXTRACTION_CANCELED = "EXECUTIVE_EXTRACTION_CANCELED";
        public const string EXECUTIVE_EXTRACTION_ERROR = "EXECUTIVE_EXTRACTION_ERROR";
        public const string EXECUTIVE_EXTRACTING = "EXECUTIVE_EXTRACTING";
        /// <summary>
        /// INVALID_DISCOVERY_RESPONSE has no placeholder, so an argument passed with it is ignored.
        /// </summary>
        public const string EXECUTIVE_INVALID_DISCOVERY_RESPONSE = "EXECUTIVE_INVALID_DISCOVERY_RESPONSE";
        public const string EXECUTIVE_DOWNLOADING = "EXECUTIVE_DOWNLOADING";
        /// <summary>
        /// DOWNLOADING and CHECKSUM_MISMATCH each take one argument. For example, DOWNLOADING with
        /// "a.cab" yields "Downloading file a.cab".
        /// </summary>
        public const string EXECUTIVE_CHECKSUM_MISMATCH = "EXECUTIVE_CHECKSUM_MISMATCH";

        /// <summary>
        /// EXCEPTION's default ends with a colon and has no placeholder. Anything meant to follow
        /// it is not produced by this lookup.
        /// </summary>
        public const string EXECUTIVE_EXCEPTION = "EXECUTIVE_EXCEPTION";
        public const string EXECUTIVE_DETAILS = "EXECUTIVE_DETAILS";
        public const string EXECUTIVE_NO_DETAILS = "EXECUTIVE_NO_DETAILS";
        public const string EXECUTIVE_EMAIL_FAILED = "EXECUTIVE_EMAIL_FAILED";
        public const string EXECUTIVE_EMAIL_FAILED_CONTACT = "EXECUTIVE_EMAIL_FAILED_CONTACT";
        public const string EXECUTIVE_ERROR = "EXECUTIVE_ERROR";
        public const string EXECUTIVE_WARNING = "EXECUTIVE_WARNING";
        /// <summary>
        /// EXECUTIVE_SEND_PROBLEM_EMAIL's default has one {0} inside parentheses, so it needs the
        /// one-argument overload to fill it.
        /// </summary>
        public const string EXECUTIVE_SEND_PROBLEM_EMAIL = "EXECUTIVE_SEND_PROBLEM_EMAIL";

        /// <summary>
        /// The license messages mix fixed text with placeholder forms. GRANT_LIMIT_V3 and
        /// REQUEST_ADDITIONAL_LICENSE take no arguments, while PRE_V3_KEY_REMINDER_REVISED expects
        /// one value for {0}.
        /// </summary>
        public const string EXECUTIVE_LICENSE_GRANT_LIMIT_PRE_V3_REVISED = "EXECUTIVE_LICENSE_GRANT_LIMIT_PRE_V3_REVISED";
        public const string EXECUTIVE_LICENSE_GRANT_LIMIT_V3 = "EXECUTIVE_LICENSE_GRANT_LIMIT_V3";
        public const string EXECUTIVE_REQUEST_ADDITIONAL_LICENSE = "EXECUTIVE_REQUEST_ADDITIONAL_LICENSE";
        public const string EXECUTIVE_MORE_LICENSE_INFORMATION = "EXECUTIVE_MORE_LICENSE_INFORMATION";
        public const string EXECUTIVE_LICENSE_PRE_V3_KEY_REVISED = "EXECUTIVE_LICENSE_PRE_V3_KEY_REVISED";
        public const string EXECUTIVE_LICENSE_PRE_V3_KEY_REMINDER_REVISED = "EXECUTIVE_LICENSE_PRE_V3_KEY_REMINDER_REVISED";
        /// <summary>
        /// EXECUTIVE_INVALID_LICENSE_KEY and EXECUTIVE_ENTERED_LICENSE_KEY_INVALID are separate IDs
        /// with different defaults. Translating or changing one does not affect the other.
        /// </summary>
        public const string EXECUTIVE_INVALID_LICENSE_KEY = "EXECUTIVE_INVALID_LICENSE_KEY";
        /// <summary>
        /// EXECUTIVE_EXPERT and EXECUTIVE_ENTERPRISE are declared here, but their rows sit among
        /// the product names in the table. Position in either list has no effect on lookup.
        /// </summary>
        public const string EXECUTIVE_EXPERT = "EXECUTIVE_EXPERT";
        public const string EXECUTIVE_ENTERPRISE = "EXECUTIVE_ENTERPRISE";
        /// <summary>
        /// Needs the two-argument overload. With ("5.0", "5.1"), the default reads "... version 5.0
        /// is installed on your system. Version 5.1 has just become available ...".
        /// </summary>
        public const string EXECUTIVE_UPDATE_NOT_ADMIN = "EXECUTIVE_UPDATE_NOT_ADMIN";

        public const string EXECUTIVE_OPTION_OFFLINE = "EXECUTIVE_OPTION_OFFLINE";
        public const string EXECUTIVE_OPTION_OFFLINE_MESSAGE = "EXECUTIVE_OPTION_OFFLINE_MESSAGE";
        public const string EXECUTIVE_CURRENT_LICENSE = "EXECUTIVE_CURRENT_LICENSE";
        public const string EXECUTIVE_MACHINE_SITEKEY = "EXECUTIVE_MACHINE_SITEKEY";
        /// <summary>
        /// Most network license messages take arguments. NO_NETWORK_LICENSE_RESPONSE and
        /// NOT_AUTHORIZED take one, ERROR_NETWORK_LICENSE_SERVER takes two, and REFRESH_FAILURE and
        /// NETWORK_LICENSE_TYPE take three. SERVER_LICENSE_EXPIRED and UPDATE_SUCCESS take none.
        /// </summary>
        public const string EXECUTIVE_NO_NETWORK_LICENSE_RESPONSE = "EXECUTIVE_NO_NETWORK_LICENSE_RESPONSE";
        /// <summary>
        /// NETWORK_LICENSE_LIMIT places its single argument at the very end, after two line breaks.
        /// A multi-line argument is inserted as is, since String.Format does not alter argument
        /// text.
        /// </summary>
        public const string EXECUTIVE_NETWORK_LICENSE_LIMIT = "EXECUTIVE_NETWORK_LICENSE_LIMIT";
        public const string EXECUTIVE_ERROR_NETWORK_LICENSE_SERVER = "EXECUTIVE_ERROR_NETWORK_LICENSE_SERVER";
        /// <summary>
        /// Argument order differs from reading order: {1} appears first, then {0}, then {2}. With
        /// ("srv01", 3, "17:00"), the default reads "The past 3 attempts ... at srv01 have failed.
        /// Your current license will expire at 17:00."
        /// </summary>
        public const string EXECUTIVE_NETWORK_LICENSE_REFRESH_FAILURE = "EXECUTIVE_NETWORK_LICENSE_REFRESH_FAILURE";
        public const string EXECUTIVE_NETWORK_LICENSE_REFRESH_SUCCESS = "EXECUTIVE_NETWORK_LICENSE_REFRESH_SUCCESS";
        /// <summary>
        /// A placeholder may repeat. EXPIRING uses {0} twice, so a single argument such as 5 fills
        /// both "5 minutes" and "5 minute interval".
        /// </summary>
        public const string EXECUTIVE_NETWORK_LICENSE_EXPIRING = "EXECUTIVE_NETWORK_LICENSE_EXPIRING";
        /// <summary>
        /// EXPIRED uses {0} once and {1} twice. Passing only one argument makes the formatting step
        /// throw FormatException, because index 1 has no value.
        /// </summary>
        public const string EXECUTIVE_NETWORK_LICENSE_EXPIRED = "EXECUTIVE_NETWORK_LICENSE_EXPIRED";
        public const string EXECUTIVE_NETWORK_LICENSE_SELECT_PRODUCT = "EXECUTIVE_NETWORK_LICENSE_SELECT_PRODUCT";
        public const string EXECUTIVE_NETWORK_LICENSE_PRODUCT_TYPE = "EXECUTIVE_NETWORK_LICENSE_PRODUCT_TYPE";
        public const string EXECUTIVE_NETWORK_LICENSE_NOT_AUTHORIZED = "EXECUTIVE_NETWORK_LICENSE_NOT_AUTHORIZED";
        public const string EXECUTIVE_NETWORK_SERVER_LICENSE_EXPIRED = "EXECUTIVE_NETWORK_SERVER_LICENSE_EXPIRED";
        public const string EXECUTIVE_ERROR_NETWORK_LICENSE_UPDATE = "EXECUTIVE_ERROR_NETWORK_LICENSE_UPDATE";
        public const string EXECUTIVE_NETWORK_LICENSE_UPDATE_SUCCESS = "EXECUTIVE_NETWORK_LICENSE_UPDATE_SUCCESS";
        /// <summary>
        /// With ("Full", 2, 5), the default becomes "Full [2 of 5 available]". Three is the largest
        /// argument count the public overloads allow.
        /// </summary>
        public const string EXECUTIVE_NETWORK_LICENSE_TYPE = "EXECUTIVE_NETWORK_LICENSE_TYPE";
        public const string EXECUTIVE_NETWORK_LICENSE_SELECT_AGAIN = "EXECUTIVE_NETWORK_LICENSE_SELECT_AGAIN";
        /// <summary>
        /// DESCRIPTION and SELECT_AGAIN each take one argument for {0}.
        /// </summary>
        public const string EXECUTIVE_NETWORK_LICENSE_DESCRIPTION = "EXECUTIVE_NETWORK_LICENSE_DESCRIPTION";

        /// <summary>
        /// EXECUTIVE_XPRESS_TRIAL's default is a suffix that begins with a dash and a space. The
        /// four _EDU IDs below share the same default text, but as separate IDs they can be
        /// translated differently.
        /// </summary>
        public const string EXECUTIVE_XPRESS = "EXECUTIVE_XPRESS";
        public const string EXECUTIVE_XPRESS_TRIAL = "EXECUTIVE_XPRESS_TRIAL";
        public const string EXECUTIVE_EDU = "EXECUTIVE_EDU";
        public const string EXECUTIVE_EXPERT_EDU = "EXECUTIVE_EXPERT_EDU";
        public const string EXECUTIVE_PROFESSIONAL_EDU = "EXECUTIVE_PROFESSIONAL_EDU";
        public const string EXECUTIVE_STANDARD_EDU = "EXECUTIVE_STANDARD_EDU";

        /// <summary>
        /// Registration messages. Several defaults embed \n line breaks in mid-sentence, and those
        /// breaks are returned as part of the text.
        /// </summary>
        public const string EXECUTIVE_REGISTER_NOT_YET_REGISTERED = "EXECUTIVE_REGISTER_NOT_YET_REGISTERED";
        public const string EXECUTIVE_REGISTER_NO_USERNAME = "EXECUTIVE_REGISTER_NO_USERNAME";
        public const string EXECUTIVE_REGISTER_NOT_YET_ACTIVATED = "EXECUTIVE_REGISTER_NOT_YET_ACTIVATED";
        public const string EXECUTIVE_REGISTER_ENTER_USERNAME = "EXECUTIVE_REGISTER_ENTER_USERNAME";
        public const string EXECUTIVE_REGISTER_IF_REGISTERED = "EXECUTIVE_REGISTER_IF_REGISTERED";
        public const string EXECUTIVE_REGISTER_USERNAME = "EXECUTIVE_REGISTER_USERNAME";
        public const string EXECUTIVE_REGISTER_PASSWORD = "EXECUTIVE_REGISTER_PASSWORD";
        public const string EXECUTIVE_REGISTER_RENVONIX_PRODUCTS = "EXECUTIVE_REGISTER_RENVONIX_PRODUCTS";
        public const string EXECUTIVE_REGISTER_XPRESS_INFO = "EXECUTIVE_REGISTER_XPRESS_INFO";
        public const string EXECUTIVE_REGISTER_BASIC_INFO = "EXECUTIVE_REGISTER_BASIC_INFO";
        public const string EXECUTIVE_REGISTER_UPGRADE_INFO = "EXECUTIVE_REGISTER_UPGRADE_INFO";
        public const string EXECUTIVE_REGISTER_UPGRADE_LABEL = "EXECUTIVE_REGISTER_UPGRADE_LABEL";
        public const string EXECUTIVE_REGISTER_WHAT_IS_XPRESS = "EXECUTIVE_REGISTER_WHAT_IS_XPRESS";
        public const string EXECUTIVE_SUBMIT = "EXECUTIVE_SUBMIT";
        public const string EXECUTIVE_REGISTER_XPRESS_COPY = "EXECUTIVE_REGISTER_XPRESS_COPY";
        public const string EXECUTIVE_REGISTER_BASIC_COPY = "EXECUTIVE_REGISTER_BASIC_COPY";
        public const string EXECUTIVE_REGISTER_SKIP_RUN_XPRESS = "EXECUTIVE_REGISTER_SKIP_RUN_XPRESS";
        public const string EXECUTIVE_REGISTER_GET_TRIAL = "EXECUTIVE_REGISTER_GET_TRIAL";
        public const string EXECUTIVE_REGISTER_BUY_PRODUCTS = "EXECUTIVE_REGISTER_BUY_PRODUCTS";
        public const string EXECUTIVE_REGISTER_GET_YOUR_KEY = "EXECUTIVE_REGISTER_GET_YOUR_KEY";
        /// <summary>
        /// Takes two arguments, in the order the default prints them. ("M1", "S1") gives "Your
        /// machine ID: M1\nYour site key: S1".
        /// </summary>
        public const string EXECUTIVE_REGISTER_KEY_DATA = "EXECUTIVE_REGISTER_KEY_DATA";
        public const string EXECUTIVE_REGISTER_RETRIEVING_KEY = "EXECUTIVE_REGISTER_RETRIEVING_KEY";
        public const string EXECUTIVE_REGISTER_IF_NO_INTERNET_CONN = "EXECUTIVE_REGISTER_IF_NO_INTERNET_CONN";
        public const string EXECUTIVE_REGISTER_UNREGISTERED_KEY = "EXECUTIVE_REGISTER_UNREGISTERED_KEY";
        public const string EXECUTIVE_REGISTER_CHECKING_FOR_INTERNET = "EXECUTIVE_REGISTER_CHECKING_FOR_INTERNET";
        /// <summary>
        /// The default ends in a line break and has no placeholder, so an argument passed with this
        /// ID is ignored.
        /// </summary>
        public const string EXECUTIVE_REGISTER_COULD_NOT_GET_KEY = "EXECUTIVE_REGISTER_COULD_NOT_GET_KEY";
        public const string EXECUTIVE_REGISTER_INVALID_CREDENTIALS = "EXECUTIVE_REGISTER_INVALID_CREDENTIALS";
        public const string EXECUTIVE_REGISTER_NO_VALID_KEY = "EXECUTIVE_REGISTER_NO_VALID_KEY";
        public const string EXECUTIVE_REGISTER_NO_INTERNET_DETECTED = "EXECUTIVE_REGISTER_NO_INTERNET_DETECTED";
        public const string EXECUTIVE_REGISTER_REQUEST_KEY = "EXECUTIVE_REGISTER_REQUEST_KEY";
        public const string EXECUTIVE_REGISTER_SUPPORT_INFO = "EXECUTIVE_REGISTER_SUPPORT_INFO";
        public const string EXECUTIVE_REGISTER_ENTER_KEY = "EXECUTIVE_REGISTER_ENTER_KEY";
        public const string EXECUTIVE_REGISTER_SKIP_TO_XPRESS = "EXECUTIVE_REGISTER_SKIP_TO_XPRESS";
        public const string EXECUTIVE_BACK = "EXECUTIVE_BACK";
        public const string EXECUTIVE_CLOSE = "EXECUTIVE_CLOSE";
        public const string EXECUTIVE_REGISTER_GRANT_LIMIT = "EXECUTIVE_REGISTER_GRANT_LIMIT";
        public const string EXECUTIVE_VERIFY_ERROR = "EXECUTIVE_VERIFY_ERROR";

        /// <summary>
        /// Short labels with no placeholders.
        /// </summary>
        public const string EXECUTIVE_VIEWER = "EXECUTIVE_VIEWER";
        public const string EXECUTIVE_EXCHANGE = "EXECUTIVE_EXCHANGE";

        /// <summary>
        /// These three values drop the EXECUTIVE_ prefix that the constant names carry. A
        /// translation keyed by the constant name would not be found for them.
        /// </summary>
        public const string EXECUTIVE_LICENSE_UPDATE_DLG_PURCHASED_LINK_TEXT = "LICENSE_UPDATE_DLG_PURCHASED_LINK_TEXT";
        public const string EXECUTIVE_LICENSE_UPDATE_DLG_TRIAL_LINK_TEXT = "LICENSE_UPDATE_DLG_TRIAL_LINK_TEXT";
        public const string EXECUTIVE_LICENSE_UPDATE_DLG_ENTER_NEW_KEY = "LICENSE_UPDATE_DLG_ENTER_NEW_KEY";

        /// <summary>
        /// The expiry messages come in plain and trial pairs whose values differ by _TRIAL_ and by
        /// a numeric suffix. Lookup needs the exact string. For example,
        /// EXECUTIVE_LICENSE_KEY_EXPIRES_TODAY has no suffix, while EXPIRES_TOMORROW ends in _1 and
        /// EXPIRES_N_DAYS ends in _2.
        /// </summary>
        public const string EXECUTIVE_CURRENT_LICENSE_EXPIRED = "RENVONIX_THE_CURRENT_LICENSE";
        public const string EXECUTIVE_CURRENT_TRIAL_LICENSE_EXPIRED = "RENVONIX_THE_CURRENT_TRIAL_LICENSE";
        public const string EXECUTIVE_ENTERED_LICENSE_KEY_INVALID = "RENVONIX_THE_LICENSE_KEY";
        public const string EXECUTIVE_ENTER_VALID_KEY = "RENVONIX_YOU_MUST_ENTER";
        public const string EXECUTIVE_LICENSE_KEY_EXPIRES_TOMORROW = "RENVONIX_YOUR_LICENSE_KEY_1";
        public const string EXECUTIVE_LICENSE_KEY_TRIAL_EXPIRES_TOMORROW = "RENVONIX_YOUR_TRIAL_LICENSE_KEY_1";
        public const string EXECUTIVE_LICENSE_KEY_EXPIRES_TODAY = "RENVONIX_YOUR_LICENSE_KEY";
        public const string EXECUTIVE_LICENSE_KEY_TRIAL_EXPIRES_TODAY = "RENVONIX_YOUR_TRIAL_LICENSE_KEY";
        /// <summary>
        /// The N-days forms take one argument for {0}. Passing 3 gives "Your license key expires in
        /// 3 days. ...", while the today and tomorrow forms take no arguments.
        /// </summary>
        public const string EXECUTIVE_LICENSE_KEY_EXPIRES_N_DAYS = "RENVONIX_YOUR_LICENSE_KEY_2";
        public const string EXECUTIVE_LICENSE_KEY_TRIAL_EXPIRES_N_DAYS = "RENVONIX_YOUR_TRIAL_LICENSE_KEY_2";
        public const string EXECUTIVE_LICENSE_KEY_UPDATED = "RENVONIX_YOUR_LICENSE_KEY_3";
        /// <summary>
        /// CURRENT_LICENSE_RESTRICTION takes one argument, which is inserted after "version ".
        /// </summary>
        public const string EXECUTIVE_CURRENT_LICENSE_RESTRICTION = "RENVONIX_THE_CURRENT_LICENSE_1";

        /// <summary>
        /// Labels and product-name pieces. EXECUTIVE_STANDARD's default matches
        /// EXECUTIVE_APP_NAME's, but they are separate IDs, so a translation of one does not change
        /// the other.
        /// </summary>
        public const string EXECUTIVE_PRODUCT = "RENVONIX_PRODUCT";
        public const string EXECUTIVE_BASIC = "RENVONIX_BASIC";
        public const string EXECUTIVE_CLASSIC = "RENVONIX_CLASSIC";
        public const string EXECUTIVE_STANDARD = "DLG_LICENSE_KEY_STANDARD";
        public const string EXECUTIVE_PROFESSIONAL = "RENVONIX_PROFESSIONAL";
        public const string EXECUTIVE_XPRESSPLUS = "RENVONIX_XPRESSPLUS";
        public const string EXECUTIVE_LICENSE_TYPE = "RENVONIX_TYPE_1";
        public const string EXECUTIVE_VERSION_RESTRICTION = "RENVONIX_VERSION_RESTRICTIO";
        public const string EXECUTIVE_LICENSE_KEY_DONT_REMIND = "DLG_LICENSE_KEY_DONT_REMIND";
        public const string EXECUTIVE_CLEAR = "RENVONIX_CLEAR";
        public const string EXECUTIVE_PASTE = "RENVONIX_PASTE";
        public const string EXECUTIVE_USE_PREVIOUS_KEY = "RENVONIX_I_WANT_TO";
        public const string EXECUTIVE_FULL = "RENVONIX_FULL";
        public const string EXECUTIVE_NONE = "RENVONIX_NONE";
        public const string EXECUTIVE_TRIAL = "RENVONIX_TRIAL";
        public const string EXECUTIVE_EXPIRES = "RENVONIX_EXPIRES";
        /// <summary>
        /// EXECUTIVE_RESOURCE_PATH, EXECUTIVE_DIR_LANGUAGE and EXECUTIVE_ATOM have no row in the
        /// default table. When the external lookup has nothing for them, getLocalizedString returns
        /// the value itself; EXECUTIVE_DIR_LANGUAGE, for example, would come back as "Lang".
        /// </summary>
        public const string EXECUTIVE_RESOURCE_PATH = "DIR_AD_RESOURCES";
        public const string EXECUTIVE_DIR_LANGUAGE = "Lang";
        public const string EXECUTIVE_ATOM = "RENVONIX_ATOM";

        /// <summary>
        /// SETUP_ERROR_CONNECTING and SETUP_REMOVING have their own rows, whose defaults repeat the
        /// text of EXECUTIVE_ERROR_CONNECTING and EXECUTIVE_UNINSTALLING. Editing one default
        /// leaves its twin unchanged.
        /// </summary>
        public const string SETUP_ERROR_CONNECTING = "SETUP_ERROR_CONNECTING";
        public const string SETUP_REMOVING = "SETUP_REMOVING";

        /// <summary>
        /// Registration dialog labels. None of their defaults has a placeholder, so the
        /// zero-argument overload returns them verbatim.
        /// </summary>
        public const string EXECUTIVE_REGISTRATION_EXPIRED_TRIAL = "DLG_REGISTRATION_EXPIRED_TRIAL";
        public const string EXECUTIVE_REGISTRATION_BEGIN_TRIAL = "DLG_REGISTRATION_BEGIN_TRIAL";
        public const string EXECUTIVE_REGISTRATION_BUY = "DLG_REGISTRATION_BUY";
        public const string EXECUTIVE_REGISTRATION_ENTER_LICENSE_BUTTON = "DLG_REGISTRATION_ENTER_LICENSE_BUTTON";
        public const string EXECUTIVE_REGISTRATION_CLOSE = "DLG_StandardDialog_1445";
        public const string EXECUTIVE_REGISTRATION_ENTER_LICENSE_LABEL = "DLG_REGISTRATION_ENTER_LICENSE_LABEL";
        public const string EXECUTIVE_REGISTRATION_USE_RENVONIX = "DLG_REGISTRATION_USE_RENVONIX";
        /// <summary>
        /// EXECUTIVE_REGISTRATION_BACK and EXECUTIVE_BACK are distinct IDs with different defaults,
        /// "&lt;&lt; Back" and "&amp;Back".
        /// </summary>
        public const string EXECUTIVE_REGISTRATION_BACK = "RENVONIX__BACK";
        public const string EXECUTIVE_REGISTRATION_FINISH = "RENVONIX_FINISH";
        public const string EXECUTIVE_REGISTRATION_USE_RENVONIX_TITLE = "DLG_REGISTRATION_USE_RENVONIX_TITLE";

        /// <summary>
        /// Each row is a two-element array. Element 0 is the resource ID compared against the
        /// caller's ID, and element 1 is the English text used when the external lookup gives
        /// nothing. Row order matters only through the first-match rule in the lookup loop, so rows
        /// need not follow the order of the constants above. Defaults use String.Format composite
        /// syntax: {0} to {2} mark arguments, and a literal brace would have to be doubled.
        /// </summary>
        private static string[][] STRING_IDS_AND_DEFAULTS = new string[][] {
            new string[] { EXECUTIVE_BUTTON_TEXT_OK, "OK" },
            new string[] { EXECUTIVE_BUTTON_TEXT_CANCEL, "Cancel" },
            new string[] { EXECUTIVE_BUTTON_TEXT_YES, "&Yes" },
            new string[] { EXECUTIVE_BUTTON_TEXT_NO, "&No" },
            new string[] { EXECUTIVE_BUTTON_TEXT_RETRY, "&Retry" },
            new string[] { EXECUTIVE_BUTTON_TEXT_OFFLINE, "Work &Offline" },
            new string[] { EXECUTIVE_BUTTON_TEXT_CONNECT, "&Connect" },
            new string[] { EXECUTIVE_BUTTON_TEXT_CONTINUE, "Co&ntinue" },
            new string[] { EXECUTIVE_BUTTON_TEXT_ONLINE, "&Work Online" },
            new string[] { EXECUTIVE_BUTTON_TEXT_EXIT, "E&xit" },
            new string[] { EXECUTIVE_BUTTON_TEXT_RESTART, "Re&start" },

            new string[] { EXECUTIVE_APP_NAME, "Renvonix Design" },
            new string[] { EXECUTIVE_REGISTRY_ENTRIES_NOT_FOUND, "Required Renvonix Design registry entries were not found." },

            new string[] { EXECUTIVE_PROXY_AUTHENTICATION_CANCELED, "Proxy authentication canceled by user" },
            new string[] { EXECUTIVE_PROXY_AUTHENTICATION_FAILED, "Proxy authentication failed, error code = {0}" },

            new string[] { EXECUTIVE_CHECKING_FOR_UPDATES, "Initializing Renvonix Design..." },
            new string[] { EXECUTIVE_STARTING, "Starting Renvonix Design..." },
            new string[] { EXECUTIVE_UPDATE_SUCCESSFUL, "Renvonix Design has been successfully updated on your system." },
            new string[] { EXECUTIVE_CANCELED, "Renvonix Design setup canceled." },
            new string[] { EXECUTIVE_UNINSTALLING, "Removing Renvonix Design from your system..." },
            new string[] { EXECUTIVE_UNINSTALLED, "Renvonix Design has been removed from your system." },
            new string[] { EXECUTIVE_LISTING, "List Renvonix Desgin installation components on your system..." },
            new string[] { EXECUTIVE_LIST_HEADER, "The following components should have been installed during the Renvonix Design installation:" },
            new string[] { EXECUTIVE_VERIFYING, "Verifying Renvonix Desgin installation on your system..." },
            new string[] { EXECUTIVE_VERIFY_GOOD, "Your Renvonix Design installation appears to be complete." },
            new string[] { EXECUTIVE_VERIFY_HEADER, "The following problems were found while verifying your Renvonix Design installation:" },

            new string[] { EXECUTIVE_SETUP_UPDATE_ERROR, "Error occured while updating setup components. Please close all Renvonix Design sessions (including Renvonix Client Service) and retry. " },
            new string[] { EXECUTIVE_PROMPT_TO_CONNECT, "You do not appear to be connected to the Internet at this time. You can attempt to connect now or work offline."},
            new string[] { EXECUTIVE_ERROR_CONNECTING, "An error occurred while connecting to the Renvonix Design license server.\n" + 
                "\n" +
                "Click the ‘Retry’ button to try to connect to the server again and check for license updates.\n" +
                "Click the ‘Continue’ button to skip this step and run Renvonix Design.\n" + 
                "Click the ‘Exit’ button to stop executing Renvonix Design and exit the program." },
            new string[] { EXECUTIVE_ERROR_SYSTEM_IS_ADMIN, "An error occurred while updating your system.\n" + 
                "\n" +
                "Reason: {0}\n" +
                "\n" +
                "Please run Renvonix Design again. If the problem persists contact Renvonix Customer Support.\n" + 
                "\n" +
                "You may Continue with your current version of Renvonix Design (skip update)." },
            new string[] { EXECUTIVE_ERROR_DOWNLOAD_IS_ADMIN, "An error occurred while downloading update configuration information.\n" + 
                "\n" +
                "Reason: {0}\n" +
                "\n" +
                "If the problem persists contact Renvonix Customer Support.\n" + 
                "\n" +
                "You may Retry the download now or Continue with your current version of Renvonix Design (skip update)." },
            new string[] { EXECUTIVE_ERROR_EXTRACT_IS_ADMIN, "An error occurred while updating local configuration information.\n" + 
                "\n" +
                "Reason: {0}\n" +
                "\n" +
                "If the problem persists contact Renvonix Customer Support.\n" + 
                "\n" +
                "You may Continue with your current version of Renvonix Design (skip update)." },
            new string[] { EXECUTIVE_EXTRACTION_CANCELED, "CAB extraction was canceled" },
            new string[] { EXECUTIVE_EXTRACTION_ERROR, "An error occurred while extracting {0}" },
            new string[] { EXECUTIVE_EXTRACTING, "Extracting {0}..." },
            new string[] { EXECUTIVE_INVALID_DISCOVERY_RESPONSE, "Invalid discovery response" },
            new string[] { EXECUTIVE_DOWNLOADING, "Downloading file {0}" },
            new string[] { EXECUTIVE_CHECKSUM_MISMATCH, "Checksum mismatch on file {0}" },

            new string[] { EXECUTIVE_EXCEPTION, "An unexpected error has occurred. Please try again. If the problem persists contact Renvonix Customer Support and provide the following information:" },
            new string[] { EXECUTIVE_DETAILS, "Details >>" },
            new string[] { EXECUTIVE_NO_DETAILS, "No Details <<" },
            new string[] { EXECUTIVE_EMAIL_FAILED, "Email Failed" },
            new string[] { EXECUTIVE_EMAIL_FAILED_CONTACT, "The email failed to send. Please contact Renvonix by phone or via www.renvonix.example." },
            new string[] { EXECUTIVE_ERROR, "Error" },
            new string[] { EXECUTIVE_WARNING, "Warning" },
            new string[] { EXECUTIVE_SEND_PROBLEM_EMAIL, "Send Renvonix ({0}) an e-mail with the details of this problem" },

            new string[] { EXECUTIVE_LICENSE_GRANT_LIMIT_PRE_V3_REVISED, "The number of license keys available for this account has been exceeded. You must contact Renvonix Customer Support to request an additional license key by October 31, 2004; Renvonix Design will continue to work on this computer until that date." },
            new string[] { EXECUTIVE_LICENSE_GRANT_LIMIT_V3, "This machine is not licensed to run Renvonix Design. You must contact Renvonix Customer Support to request an additional license for authorized use." },
            new string[] { EXECUTIVE_LICENSE_PRE_V3_KEY_REVISED, "We are unable to update your license key. If you continue to receive this message, please contact Renvonix Customer Support to request a new license key by October 31, 2004; Renvonix Design will continue to work on this computer until that date." },
            new string[] { EXECUTIVE_LICENSE_PRE_V3_KEY_REMINDER_REVISED, " Please request a new license key from Renvonix Customer Support as soon as possible. The new key will be valid until {0}; at that time, if you are a customer, you will automatically receive a new key. All others will receive additional instructions." },
            new string[] { EXECUTIVE_REQUEST_ADDITIONAL_LICENSE, "Submit additional license request." },
            new string[] { EXECUTIVE_MORE_LICENSE_INFORMATION, "For more information, click on the link below." },
            new string[] { EXECUTIVE_INVALID_LICENSE_KEY, "Invalid license key" },
            new string[] { EXECUTIVE_CURRENT_LICENSE_EXPIRED, "Your license key is expired. Please visit the Renvonix website for more information." },
            new string[] { EXECUTIVE_CURRENT_TRIAL_LICENSE_EXPIRED, "Your trial license is expired. Please visit the Renvonix website for information on how to purchase." },
            new string[] { EXECUTIVE_ENTERED_LICENSE_KEY_INVALID, "The license key you entered is invalid." },
            new string[] { EXECUTIVE_ENTER_VALID_KEY, "You must enter a valid license key to use Renvonix Design." },
            new string[] { EXECUTIVE_LICENSE_KEY_EXPIRES_TOMORROW, "Your license key expires tomorrow. Please visit the Renvonix website for more information." },
            new string[] { EXECUTIVE_LICENSE_KEY_TRIAL_EXPIRES_TOMORROW, "Your trial license expires tomorrow. Please visit the Renvonix website for information on how to purchase." },
            new string[] { EXECUTIVE_LICENSE_KEY_EXPIRES_TODAY, "Your license key expires today. Please visit the Renvonix website for more information." },
            new string[] { EXECUTIVE_LICENSE_KEY_TRIAL_EXPIRES_TODAY, "Your trial license expires today. Please visit the Renvonix website for information on how to purchase." },
            new string[] { EXECUTIVE_LICENSE_KEY_EXPIRES_N_DAYS, "Your license key expires in {0} days. Please visit the Renvonix website for more information." },
            new string[] { EXECUTIVE_LICENSE_KEY_TRIAL_EXPIRES_N_DAYS, "Your trial license expires in {0} days. Please visit the Renvonix website for information on how to purchase." },
            new string[] { EXECUTIVE_LICENSE_KEY_UPDATED, "Your license key has been updated." },
            new string[] { EXECUTIVE_CURRENT_LICENSE_RESTRICTION, "The current license key allows you to run version {0} and before of Renvonix Design." },
            new string[] { EXECUTIVE_PRODUCT, "Product:" },
            new string[] { EXECUTIVE_BASIC, "Basic" },
            new string[] { EXECUTIVE_CLASSIC, "Classic" },
            new string[] { EXECUTIVE_STANDARD, "Renvonix Design" },
            new string[] { EXECUTIVE_PROFESSIONAL, "Renvonix Design Professional" },
            new string[] { EXECUTIVE_EXPERT, "Renvonix Design Expert" },
            new string[] { EXECUTIVE_ENTERPRISE, "Enterprise" },
            new string[] { EXECUTIVE_XPRESSPLUS, "Xpress Plus" },
            new string[] { EXECUTIVE_XPRESS_TRIAL, "- Trial" },
            new string[] { EXECUTIVE_EDU, "Educational" },
            new string[] { EXECUTIVE_EXPERT_EDU, "Educational" },
            new string[] { EXECUTIVE_PROFESSIONAL_EDU, "Educational" },
            new string[] { EXECUTIVE_STANDARD_EDU, "Educational" },
            new string[] { EXECUTIVE_VIEWER, "Viewer" },
            new string[] { EXECUTIVE_EXCHANGE, "Exchange" },
            new string[] { EXECUTIVE_UPDATE_NOT_ADMIN, "Renvonix Design version {0} is installed on your system. Version {1} has just become available but you may not upgrade due to absence of administrative privileges. Please run Renvonix Design with administrative privileges to obtain the upgrade." },
            new string[] { EXECUTIVE_LICENSE_TYPE, "Type:" },
            new string[] { EXECUTIVE_VERSION_RESTRICTION, "Version Restriction:" },
            new string[] { EXECUTIVE_LICENSE_KEY_DONT_REMIND, "Do not remind me again" },
            new string[] { EXECUTIVE_CLEAR, "&Clear" },
            new string[] { EXECUTIVE_PASTE, "&Paste" },
            new string[] { EXECUTIVE_USE_PREVIOUS_KEY, "I want to use my current valid key shown below." },
            new string[] { EXECUTIVE_FULL, "Full" },
            new string[] { EXECUTIVE_NONE, "None" },
            new string[] { EXECUTIVE_TRIAL, "Trial" },
            new string[] { EXECUTIVE_EXPIRES, "Expiration:" },
            new string[] { EXECUTIVE_OPTION_OFFLINE, "Work Offline on Startup" },
            new string[] { EXECUTIVE_OPTION_OFFLINE_MESSAGE, "This option prevents Renvonix Design from attempting Internet connections. Renvonix Design normally connects to the Internet to obtain updates to the program and to connect to the Renvonix server. You may re-enable this option from the Renvonix Design Home Window under Tools->Options->General." },
            new string[] { EXECUTIVE_CURRENT_LICENSE, "Current License:" },
            new string[] { EXECUTIVE_MACHINE_SITEKEY, "Site Key:" },

            new string[] { EXECUTIVE_NO_NETWORK_LICENSE_RESPONSE, "The network license server at {0} is not available.\n\nRenvonix Design cannot be run without a license. Please check the license server configuration and run Renvonix Design again.\n\nIf you continue to receive this message, contact your network license server administrator." },
            new string[] { EXECUTIVE_NETWORK_LICENSE_LIMIT, "All network licenses are currently in use. Renvonix Design cannot be run unless one becomes available.\n\nThe licenses are currently being used on these machines:\n\n{0}" },
            new string[] { EXECUTIVE_ERROR_NETWORK_LICENSE_SERVER, "An error occurred while connecting to the network license server at {0}.\n\nReason: {1}\n\nIf you continue to receive this message, contact your network license server administrator." },
            new string[] { EXECUTIVE_NETWORK_LICENSE_REFRESH_FAILURE, "The past {1} attempts to retrieve a network license key from the license server at {0} have failed. Your current license will expire at {2}.\n\nIf a license is successfully retrieved before this time, you will be informed." },
            new string[] { EXECUTIVE_NETWORK_LICENSE_REFRESH_SUCCESS, "A network license key has been successfully retrieved from the license server at {0}. You may continue to run Renvonix Design at this time." },
            new string[] { EXECUTIVE_NETWORK_LICENSE_EXPIRING, "Your Renvonix Design network license is about to expire.\n\nYou are strongly recommended to save your work. Renvonix Design will shut down in {0} minutes after you acknowledge this message.\n\nIf an updated license key is retrieved in this {0} minute interval, you will be informed and Renvonix Design will not shut down." },
            new string[] { EXECUTIVE_NETWORK_LICENSE_EXPIRED, "Your Renvonix Design network license expired at\n{0}.\n\nYou are strongly recommended to save your work. Renvonix Design will shut down in {1} minutes after you acknowledge this message.\n\nIf an updated license key is retrieved in this {1} minute interval, you will be informed and Renvonix Design will not shut down." },
            new string[] { EXECUTIVE_NETWORK_LICENSE_SELECT_PRODUCT, "Please select one of the following product configurations:" },
            new string[] { EXECUTIVE_NETWORK_LICENSE_PRODUCT_TYPE, "Type: {0}" },
            new string[] { EXECUTIVE_NETWORK_LICENSE_NOT_AUTHORIZED, "This machine is not authorized to connect to the license server at {0}. Please contact your network license server administrator to authorize use." },
            new string[] { EXECUTIVE_NETWORK_SERVER_LICENSE_EXPIRED, "The network license server is running on an expired license. Please contact your network license server administrator." },
            new string[] { EXECUTIVE_ERROR_NETWORK_LICENSE_UPDATE, "An error occured while receiving the network license from the server at {0}.\n\nClick Retry to request another license key.\n\nIf you continue to receive this message, contact your network license server administrator." },
            new string[] { EXECUTIVE_NETWORK_LICENSE_UPDATE_SUCCESS, "The Renvonix Design network license on this machine has been successfully updated. You may continue to run Renvonix Design at this time." },
            new string[] { EXECUTIVE_NETWORK_LICENSE_TYPE, "{0} [{1} of {2} available]" },
            new string[] { EXECUTIVE_NETWORK_LICENSE_SELECT_AGAIN, "Network licenses of the ''{0}'' product configuration type are no longer available. Please select one of the following product configurations:" },
            new string[] { EXECUTIVE_NETWORK_LICENSE_DESCRIPTION, "Description: {0}" },

            new string[] { EXECUTIVE_XPRESS, "Xpress (Free, Feature-Limited Mode)" },

            new string[] { EXECUTIVE_REGISTER_ENTER_USERNAME, "Please enter your username and password to activate Renvonix Design..." },
            new string[] { EXECUTIVE_REGISTER_NOT_YET_REGISTERED, "This copy of Renvonix Design software is not yet registered." },
            new string[] { EXECUTIVE_REGISTER_NOT_YET_ACTIVATED, "This copy of Renvonix Design software is not yet activated. Please enter your username and \npassword while connected to the internet to automatically retrieve a license key." },
            new string[] { EXECUTIVE_REGISTER_IF_REGISTERED, "If you have already registered, please enter your Renvonix user name and password so that your license key may be automatically retrieved." },
            new string[] { EXECUTIVE_REGISTER_USERNAME, "&User name:" },
            new string[] { EXECUTIVE_REGISTER_PASSWORD, "&Password:" },
            new string[] { EXECUTIVE_REGISTER_RENVONIX_PRODUCTS, "Renvonix has many products to fit your needs." },
            new string[] { EXECUTIVE_REGISTER_NO_USERNAME, "If you do not have a username and password..." },
            new string[] { EXECUTIVE_REGISTER_XPRESS_INFO, "You must register to receive a username and password. Registration is easy and takes less than \n" +
                "a minute. Click the Register button below to register for a free Renvonix Design Xpress evaluation \n" +
                "account, or click the buy button to purchase Renvonix Design software. " },
            new string[] { EXECUTIVE_REGISTER_BASIC_INFO, "You must register your copy of ibre Design Basic to acquire a license key. Registration \n" +
                "is easy and only takes a minute. Please use the button below to go to the registration form. \n" +
                "If you would like more functionality, you can also buy other Aaibre Design products \n" +
                "using the Buy button below." },
            new string[] { EXECUTIVE_REGISTER_WHAT_IS_XPRESS, "We are here to help you! If you have any problems, please do not hesitate to contact us."},
            new string[] { EXECUTIVE_REGISTER_UPGRADE_LABEL, "What is ibre Design Xpress?"},
            new string[] { EXECUTIVE_REGISTER_UPGRADE_INFO, "Please contact your Sales Consultant for purchase information." },
            new string[] { EXECUTIVE_SUBMIT, "&Submit" },
            new string[] { EXECUTIVE_REGISTER_XPRESS_COPY, "&Register Renvonix Design Xpress" },
            new string[] { EXECUTIVE_REGISTER_BASIC_COPY, "&Register Renvonix Design Basic" },
            new string[] { EXECUTIVE_REGISTER_SKIP_RUN_XPRESS, "S&kip and run Renvonix Design Xpress" },
            new string[] { EXECUTIVE_REGISTER_GET_TRIAL, "Get a &Trial Version of Renvonix Design" },
            new string[] { EXECUTIVE_REGISTER_BUY_PRODUCTS, "&Buy Renvonix Design Products" },
            new string[] { EXECUTIVE_REGISTER_GET_YOUR_KEY, "Your license could not automatically be updated.\n\nTo generate a license key on the Renvonix web site, click the \"Request License Key\" button or go to http://www.renvonix.example/register/AddLicenseRequest.aspx. You will need to sign in and enter the following site key and machine ID." },
            new string[] { EXECUTIVE_REGISTER_KEY_DATA, "Your machine ID: {0}\nYour site key: {1}" },
            new string[] { EXECUTIVE_REGISTER_RETRIEVING_KEY, "Retrieving your license key..." },
            new string[] { EXECUTIVE_REGISTER_IF_NO_INTERNET_CONN, "If you are not connected to the Internet, press Cancel to stop this process." },
            new string[] { EXECUTIVE_REGISTER_UNREGISTERED_KEY, "You have entered an unregistered license key." },
            new string[] { EXECUTIVE_REGISTER_CHECKING_FOR_INTERNET, "Checking for Internet connection..." },
            new string[] { EXECUTIVE_REGISTER_COULD_NOT_GET_KEY, "The license key for this account could not be accessed.\nReason for failure:\n" },
            new string[] { EXECUTIVE_REGISTER_INVALID_CREDENTIALS, "Invalid user name/password combination.\nPlease review and try again." },
            new string[] { EXECUTIVE_REGISTER_NO_VALID_KEY, "No valid license exists for this user account." },
            new string[] { EXECUTIVE_REGISTER_NO_INTERNET_DETECTED, "An Internet connection was not detected." },
            new string[] { EXECUTIVE_REGISTER_REQUEST_KEY, "&Request License Key" },
            new string[] { EXECUTIVE_REGISTER_SUPPORT_INFO, "You may also request your license key by phone, Monday - Friday 8 AM - 5:30 PM Central Time, at 1-555-010-0199, or by sending your user name, machine ID and site key to support@renvonix.example." },
            new string[] { EXECUTIVE_REGISTER_ENTER_KEY, "Enter your 25-character license key:" },
            new string[] { EXECUTIVE_REGISTER_SKIP_TO_XPRESS, "S&kip for now and run Renvonix Design Xpress" },
            new string[] { EXECUTIVE_BACK, "&Back" },
            new string[] { EXECUTIVE_CLOSE, "&Close" },
            new string[] { EXECUTIVE_REGISTER_GRANT_LIMIT, "The license grant for this account has been reached." },
            new string[] { SETUP_ERROR_CONNECTING, "An error occurred while connecting to the Renvonix Design license server.\n" + 
                "\n" +
                "Click the ‘Retry’ button to try to connect to the server again and check for license updates.\n" +
                "Click the ‘Continue’ button to skip this step and run Renvonix Design.\n" + 
                "Click the ‘Exit’ button to stop executing Renvonix Design and exit the program." },
            new string[] { SETUP_REMOVING, "Removing Renvonix Design from your system..." },
            new string[] { EXECUTIVE_VERIFY_ERROR, "Invalid Configuration Error 0x80AC8124: Please contact Customer Support." },

            new string[] { EXECUTIVE_LICENSE_UPDATE_DLG_PURCHASED_LINK_TEXT, "Renvonix Subscription Service" },
            new string[] { EXECUTIVE_LICENSE_UPDATE_DLG_TRIAL_LINK_TEXT, "Contact Purchasing Representative" },
            new string[] { EXECUTIVE_LICENSE_UPDATE_DLG_ENTER_NEW_KEY, "Enter New License Key:"},

            new string[] { EXECUTIVE_REGISTRATION_EXPIRED_TRIAL, "Your Trial has expired. Please enter a license key."},
            new string[] { EXECUTIVE_REGISTRATION_BEGIN_TRIAL, "Activate Trial" },
            new string[] { EXECUTIVE_REGISTRATION_BUY, "Buy" },
            new string[] { EXECUTIVE_REGISTRATION_ENTER_LICENSE_BUTTON, "Enter License Key" },
            new string[] { EXECUTIVE_REGISTRATION_CLOSE, "Close" },
            new string[] { EXECUTIVE_REGISTRATION_ENTER_LICENSE_LABEL, "Enter your Renvonix Design license code:" },
            new string[] { EXECUTIVE_REGISTRATION_USE_RENVONIX, "Use my Renvonix.example login to license Renvonix Design" },
            new string[] { EXECUTIVE_REGISTRATION_BACK, "<< Back" },
            new string[] { EXECUTIVE_REGISTRATION_FINISH, "Finish" },
            new string[] { EXECUTIVE_REGISTRATION_USE_RENVONIX_TITLE, "Renvonix Design – License with Renvonix.example Login" },
        };

        #region locale utilities

        /// <summary>
        /// Zero-argument form. It passes an empty array, so String.Format never runs and
        /// placeholders come back literally; EXECUTIVE_DOWNLOADING yields "Downloading file {0}"
        /// from the default table.
        /// </summary>
        public static string getLocalizedString(string resourceID) {
            return getLocalizedString(resourceID, new object[] { });
        }

        /// <summary>
        /// A null argument still makes a one-element array, so formatting runs and String.Format
        /// renders the null as an empty string. An object[] passed from outside this class binds
        /// here rather than to the private array form, so it fills {0} as a single value.
        /// </summary>
        public static string getLocalizedString(string resourceID, object positionalArgument0) {
            return getLocalizedString(resourceID, new object[] { positionalArgument0 });
        }

        /// <summary>
        /// Two-argument form. Arguments beyond those the text references are ignored, while a
        /// placeholder index of 2 or more makes String.Format throw.
        /// </summary>
        public static string getLocalizedString(string resourceID, object positionalArgument0, object positionalArgument1) {
            return getLocalizedString(resourceID, new object[] { positionalArgument0, positionalArgument1 });
        }

        /// <summary>
        /// Three-argument form, the largest offered. Text referencing {3} or higher cannot be
        /// filled through these overloads and throws whenever arguments are passed.
        /// </summary>
        public static string getLocalizedString(string resourceID, object positionalArgument0, object positionalArgument1, object positionalArgument2) {
            return getLocalizedString(resourceID, new object[] { positionalArgument0, positionalArgument1, positionalArgument2 });
        }

        /// <summary>
        /// Resolves text in a fixed order: external lookup, then the default table, then the ID
        /// itself. The first source that yields non-null text wins, and later sources are not
        /// consulted. The overloads never pass a null array, which lets the Length check below run
        /// without a null test.
        /// </summary>
        private static string getLocalizedString(string resourceID, object[] positionalArguments) {
            // Null here means "not found yet". Both null checks below depend on this starting
            // value, and the external call replaces it only when it returns normally.
            string localizedString = null;

            try
            {
                // The external lookup receives the raw arguments, but its result is formatted
                // again below whenever arguments exist. Text it returns must therefore still be a
                // valid format string. Any exception is discarded and leaves localizedString null,
                // so a failing localization layer degrades to the English defaults instead of
                // reaching the caller.
                localizedString = locale.LString.getLocalizedString(resourceID, positionalArguments);
            }
            catch (Exception) {
            }

            // Reached with null both when the external lookup found nothing and when it threw.
            if (localizedString == null)
            {
                // Linear scan in table order. Its cost grows with the table, but it runs only when
                // the external lookup gave no text.
                for (int i=0; i<STRING_IDS_AND_DEFAULTS.Length; i++)
                {
                    // string.Equals is ordinal and case-sensitive, so "dlg_license_key_standard"
                    // would not match the EXECUTIVE_STANDARD row. A null resourceID matches no
                    // row, because Equals(null) on a non-null string returns false.
                    if (STRING_IDS_AND_DEFAULTS[i][0].Equals(resourceID))
                    {
                        localizedString = STRING_IDS_AND_DEFAULTS[i][1];
                        // Stopping at the first match means that if two rows ever share an ID, the
                        // earlier row's default is used.
                        break;
                    }
                }
            }

            // Last resort: the caller gets the ID string back. For example, EXECUTIVE_ATOM has no
            // default row, so without an external translation the result is its own value.
            if (localizedString == null)
            {
                // The returned ID is not formatted even when arguments were passed, so those
                // arguments are dropped. A caller can tell this case from found text only by
                // comparing the result with the ID.
                localizedString = resourceID;
            }
            else if (positionalArguments.Length > 0)
            {
                // Applies to text from either source. Placeholders pick arguments by index, so a
                // translation may reorder them. An index at or beyond the argument count throws
                // FormatException, which is outside the try and reaches the caller. Numbers and
                // dates are formatted with the current culture.
                localizedString = String.Format(localizedString, positionalArguments);
            }

            // The result is formatted text, unformatted text when no arguments were given, or the
            // ID. It is null only when resourceID is null and neither earlier source produced
            // text.
            return localizedString;
        }

        #endregion
    }
}
