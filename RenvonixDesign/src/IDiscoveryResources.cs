/*
 * Declares the fixed string keys for DiscoveryResources properties as static readonly fields of a
 * struct that has no instance members. Nothing here reads the properties; the code only defines
 * the key text.
 */
namespace com.renvonix.executive
{
    /// <summary>
    /// Renvonix Advisor
    /// Abstracts the DiscoveryResources API.
    /// </summary>
    public struct IDiscoveryResources
    {
        #region DiscoveryResources property names
        /// <summary>
        /// The string value, not the field name, is the key text, so renaming a field keeps the key
        /// and editing a value changes it.
        /// </summary>
        public static readonly string PROPERTY_STARTUP_AD_URL = "StartupAdURL";
        /// <summary>
        /// One banner key for each workspace kind. Each value follows the pattern
        /// "WorkspaceBannerURL" plus the kind name.
        /// </summary>
        public static readonly string PROPERTY_WORKSPACE_BANNER_URL_PART = "WorkspaceBannerURLPart";
        public static readonly string PROPERTY_WORKSPACE_BANNER_URL_ASSEMBLY = "WorkspaceBannerURLAssembly";
        public static readonly string PROPERTY_WORKSPACE_BANNER_URL_BOOLEAN = "WorkspaceBannerURLBoolean";
        public static readonly string PROPERTY_WORKSPACE_BANNER_URL_SHEETMETAL = "WorkspaceBannerURLSheetMetal";
        public static readonly string PROPERTY_WORKSPACE_BANNER_URL_DRAWING = "WorkspaceBannerURLDrawing";
        public static readonly string PROPERTY_WORKSPACE_BANNER_URL_BOM = "WorkspaceBannerURLBOM";
        public static readonly string PROPERTY_WORKSPACE_BANNER_URL_GLOBALPARAM = "WorkspaceBannerURLGlobalParam";
        public static readonly string PROPERTY_WORKSPACE_BANNER_URL_REPOSITORY = "WorkspaceBannerURLRepository";
        public static readonly string PROPERTY_WORKSPACE_BANNER_URL_TEAMS = "WorkspaceBannerURLTeams";
        public static readonly string PROPERTY_WORKSPACE_BANNER_URL_MESSAGES = "WorkspaceBannerURLMessages";
        /// <summary>
        /// Keys for the online-ad interval and shutdown settings, kept as three separate property
        /// names.
        /// </summary>
        public static readonly string PROPERTY_ONLINE_AD_CHECK_INTERVAL = "OnlineAdCheckInterval";
        public static readonly string PROPERTY_ONLINE_AD_TIME_TO_SHUTDOWN = "OnlineAdTimeToShutDown";
        public static readonly string PROPERTY_ONLINE_AD_SHUTTINGDOWN = "OnlineAdShuttingDown";
        /// <summary>
        /// Registration keys; note the license-key value is "NewLicenseKey" without the Register
        /// prefix.
        /// </summary>
        public static readonly string PROPERTY_REGISTER_NEW_LICENSE_KEY = "NewLicenseKey";
        public static readonly string PROPERTY_REGISTER_XPRESS_URL = "RegisterXpressUrl";
        public static readonly string PROPERTY_REGISTER_BASIC_URL = "RegisterBasicUrl";
        public static readonly string PROPERTY_REGISTER_TRIAL_URL = "RegisterTrialUrl";
        public static readonly string PROPERTY_REGISTER_PURCHASE_URL = "RegisterPurchaseUrl";
        #endregion DiscoveryResources property names
    }
}
