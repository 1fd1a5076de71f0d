/*
 * Defines names for configuration keys and values, together with a process-wide property store.
 * ConfigurationProperties holds string constants and a case-insensitive check of a name against
 * propertyKeyNames. Configurator is created lazily once and keeps runtime and default properties
 * in two collections under lowercased names. Lookups try runtime first and fall back to defaults,
 * and multi-valued properties are stored as one comma-joined string. Each add also records
 * resource ids for the name and the value in localizedTable, which getAllPropertiesFormatted uses
 * to render runtime properties as localized lines.
 */
using System;
using com.renvonix.executive.locale;
using System.Collections.Specialized;
using System.Collections;

namespace com.renvonix.utils
{
    public sealed class ConfigurationProperties
    {
        public const string HOME_DIRECTORY_VALUE = "HomeDirectory";
        public const string RENVONIX_DEV_CURRENT_ENV_VARIABLE = "RENVONIX_DEV_CURRENT";
        public const string HTML_DIRECTORY_VALUE = "HtmlDirectory";
        public const string HELP_DIRECTORY_VALUE = "RenvonixHelpDirectory";
        public const string USER_DIRECTORY_VALUE = "UserDirectory";
        public const string HELP_URL_VALUE = "HelpURL";

        public const string CONFIGURATIONS_KEY = "Configurations";

        public const string RUNNING_ADMIN_URL_VALUE = "RunningAdminUrl";
        public const string RUNNING_ADMIN_SECURE_VALUE = "RunningAdminSecure";
        public const string CLIENT_MINIMUM_VERSION_VALUE = "ClientMinimumVersion";

        public const string CONNECTION_KEY = "Connection";

        public const string LAUNCH_SHORTCUT_VALUE = "LaunchShortCut";

        public const string AUTHENTICATION_URL_VALUE = "AuthenticationURL";

        public const string USER_SETTINGS_KEY = "User Settings";
        public const string USER_SETTINGS_COMMON_KEY = "User Settings Common";

        public const string REPOSITORIES_KEY = "Repositories";
        public const string DEFAULT_REPOSITORIES_DIR_KEY = "DefaultRepositoryDirectory";

        public const string LICENSE_AUTHORITY_VALUE = "LicenseAuthority";
        public const string COMMON_RENVONIX_ASSISTANT_EMAIL_VALUE = "CommonRenvonixAssistantEmail";

        public const string LICENSE_ID_VALUE = "LicenseID";
        public const string VERIFIED_IDENTITY_VALUE = "VerifiedIdentity";
        public const string RESTART_IDENTITY_VALUE = "RestartIdentity";

        /// <summary>
        /// 443 and 80 are the standard HTTPS and HTTP ports.
        /// </summary>
        public const int DEFAULT_PORT_SECURE = 443;
        public const int DEFAULT_PORT_INSECURE = 80;

        public const string DEFAULT_AUTHENTICATION_URL = "/RenvonixDesign/Client/XPAuthentication.asp";

        /// <summary>
        /// The names that isConfigurationProperty recognises. ALLOW_SECURE_HTTP and
        /// STARTUP_WEB_PROPERTY are not in this array, so isConfigurationProperty returns false for
        /// them.
        /// </summary>
        public static readonly string[] propertyKeyNames = { "Mode",
                                                               "AdminHost",
                                                               "ServerBindUrl",
                                                               "ServerContactUrl",
                                                               "Services",
                                                               "Log",
                                                               "LogWindow",
                                                               "Secure",
                                                               "RequireCertificates",
                                                               "RuntimeEnvironment",
                                                               "ServerAlias",
                                                               "ServerSecret",
                                                               "EmailOnConnectionLoss",
                                                               "ProxyUserName",
                                                               "ProxyPassword",
                                                               "IgnoreCertificateErrors",
                                                               "UserNameMangling",
                                                               "UserNameManglingPrefix",
                                                               "ForceRoutedConnections",
                                                               "ClientUsername",
                                                               "ClientPassword",
                                                               "RunAsService",
                                                               "SecondaryServerUserName",
                                                               "SecondaryServerPassword",
                                                               "PassportSignIn",
                                                               "HelpURL",
                                                               "InvitationWizard",
                                                               "EmailServerHost",
                                                               "EmailServerLogin",
                                                               "EmailServerUserName",
                                                               "EmailServerPassword",
                                                               "SSLCertificate",
                                                               "StartupFile",
                                                               "AllowClientToConnect",
                                                               "BackupBase",
                                                               "BackupInterval",
                                                               "BackupNow",
                                                               "CertificateInfo" };
        /// <summary>
        /// Named forms of strings in propertyKeyNames. The array repeats them as literals, so
        /// renaming a key means changing both places; HELP_URL_PROPERTY and HELP_URL_VALUE are the
        /// same string.
        /// </summary>
        public const string MODE_PROPERTY = "Mode";
        public const string ADMIN_HOST_PROPERTY = "AdminHost";
        public const string SERVER_BIND_URL_PROPERTY = "ServerBindUrl";
        public const string SERVER_CONTACT_URL_PROPERTY = "ServerContactUrl";
        public const string SERVICES_PROPERTY = "Services";
        public const string LOG_PROPERTY = "Log";
        public const string LOG_WINDOW_PROPERTY = "LogWindow";
        public const string SECURE_PROPERTY = "Secure";
        public const string REQUIRE_CERTIFICATES_PROPERTY = "RequireCertificates";
        public const string RUNTIME_ENVIRONMENT_PROPERTY = "RuntimeEnvironment";
        public const string SERVER_ALIAS_PROPERTY = "ServerAlias";
        public const string SERVER_SECRET_PROPERTY = "ServerSecret";
        public const string EMAIL_ON_CONNECTION_LOSS_PROPERTY = "EmailOnConnectionLoss";
        public const string PROXY_USERNAME_PROPERTY = "ProxyUserName";
        public const string PROXY_PASSWORD_PROPERTY = "ProxyPassword";
        public const string IGNORE_CERTIFICATE_ERRORS_PROPERTY = "IgnoreCertificateErrors";
        public const string USERNAME_MANGLING_PROPERTY = "UserNameMangling";
        public const string USERNAME_MANGLING_PREFIX_PROPERTY = "UserNameManglingPrefix";
        public const string FORCE_ROUTED_CONNECTIONS_PROPERTY = "ForceRoutedConnections";
        public const string CLIENT_USERNAME_PROPERTY = "ClientUsername";
        public const string CLIENT_PASSWORD_PROPERTY = "ClientPassword";
        public const string RUN_AS_SERVICE_PROPERTY = "RunAsService";
        public const string SECONDARY_SERVER_USERNAME_PROPERTY = "SecondaryServerUserName";
        public const string SECONDARY_SERVER_PASSWORD_PROPERTY = "SecondaryServerPassword";
        public const string PASSPORT_SIGN_IN_PROPERTY = "PassportSignIn";
        public const string INVITATION_WIZARD_PROPERTY = "InvitationWizard";
        public const string HELP_URL_PROPERTY = "HelpURL";
        public const string EMAIL_SERVER_HOST = "EmailServerHost";
        public const string EMAIL_SERVER_LOGIN = "EmailServerLogin";
        public const string EMAIL_SERVER_USERNAME = "EmailServerUserName";
        public const string EMAIL_SERVER_PASSWORD = "EmailServerPassword";
        public const string ALLOW_SECURE_HTTP = "AllowSecureHttp";
        public const string SSL_CERTIFICATE = "SSLCertificate";
        public const string STARTUP_FILE_PROPERTY = "StartupFile";
        public const string STARTUP_WEB_PROPERTY = "StartupWeb";
        public const string ALLOW_CLIENT_TO_CONNECT_PROPERTY = "AllowClientToConnect";
        public const string BACKUP_BASE_PROPERTY = "BackupBase";
        public const string BACKUP_INTERVAL_PROPERTY = "BackupInterval";
        public const string BACKUP_NOW_PROPERTY = "BackupNow";
        public const string CERTIFICATE_INFO_PROPERTY = "CertificateInfo";
        public const string HOOPS_EXCHANGE_SDK_PATH_KEY = "EXCHANGE_SDK";

        public const string ENABLED = "enabled";
        public const string DISABLED = "disabled";

        public const string CLIENT_PLUS_MODE = "ClientPlus";
        public const string STANDALONE_MODE = "Standalone";

        public const string LOG_ADVISORY = "Advisory";
        public const string LOG_TRACE = "Trace";
        public const string LOG_DEBUG = "Debug";
        public const string LOG_VERBOSE = "Verbose";

        public const string SYSTEM_REPOSITORY_NAME = "System";

        public const string USER_PROFILE_FILE_NAME_PREFIX = "User.NET.profile";

        public const string HOLE_PRESETS_FILE_NAME = "renvonix_unicode.hps";

        public const string USERS_DIRECTORY_NAME = "Users";
        public const string DOMAINS_DIRECTORY_NAME = "Domains";
        public const string TEAMS_DIRECTORY_NAME = "Teams";
        public const string REPOSITORIES_DIRECTORY_NAME = "Repositories";
        public const string REPOSITORY_CACHE_DIRECTORY_NAME = "Cache";

        public const string WINDOWS_PROFILES_DIRECTORY_NAME = "Profiles";
        public const string WINDOWS_APPLICATION_DATA_NAME = "Application Data";

        public const string LOCAL_REPOSITORY_HOST_NAME = "Local";

        public const string PRODUCT_NAME = "Renvonix Design";

        public const string DEFAULT_KEYSTORE_FILE_NAME = "CertificateKeystore";
        public const string KEYSTORE_INTEGRITY_PASSWORD = "<KEYSTORE_INTEGRITY_PASSWORD>";
        public const string KEYSTORE_CERTIFICATE_PASSWORD = "<KEYSTORE_CERTIFICATE_PASSWORD>";

        public const string RUNTIME_ENVIRONMENT_CLIENTSHELL = "client_shell";
        public const string RUNTIME_ENVIRONMENT_AUTOMATION = "automation";

        public const string SERVICE_SERVER_URL_VALUE = "ServiceServerUrl";
        public const string SERVICE_SECURE_VALUE = "ServiceSecure";
        public const string SERVICE_PROXY_USERNAME_VALUE = "ServiceProxyUserName";
        public const string SERVICE_PROXY_PASSWORD_VALUE = "ServiceProxyPassword";
        public const string SERVICE_IGNORE_CERT_ERRORS_VALUE = "ServiceIgnoreCertErrors";
        public const string SERVICE_USERNAME_VALUE = "ServiceUserName";
        public const string SERVICE_SERVER_ALIAS_VALUE = "ServiceServerAlias";
        public const string SERVICE_PASSWORD_VALUE = "ServicePassword";

        public const string BACKUP_DISABLED = "BackupDisabled";
        public const string BACKUP_EVERY_HOUR = "BackupEveryHour";
        public const string BACKUP_EVERY_2_HOURS = "BackupEvery2Hours";
        public const string BACKUP_EVERY_4_HOURS = "BackupEvery4Hours";
        public const string BACKUP_EVERY_6_HOURS = "BackupEvery6Hours";
        public const string BACKUP_EVERY_8_HOURS = "BackupEvery8Hours";
        public const string BACKUP_EVERY_12_HOURS = "BackupEvery12Hours";
        public const string BACKUP_EVERY_24_HOURS = "BackupEvery24Hours";

        public const string DEFAULT_COMMON_RENVONIX_ASSISTANT_EMAIL_ADDRESS =
                                    "support@vendor.example";

        /// <summary>
        /// The exclude list used by the no-argument getAllPropertiesFormatted, so these five keys
        /// never appear in its output.
        /// </summary>
        public static readonly string[] encodedProperties = { "ServerSecret",
                                                               "ProxyPassword",
                                                               "ClientPassword",
                                                               "SecondaryServerPassword",
                                                               "EmailServerPassword" };

        /// <summary>
        /// Compares upper-cased forms, so "mode" and "MODE" both match "Mode". A null name throws
        /// NullReferenceException at ToUpper.
        /// </summary>
        public static bool isConfigurationProperty(String propertyKeyName)
        {
            for (int i = 0; i < propertyKeyNames.Length; i++)
            {
                if (propertyKeyNames[i].ToUpper().Equals(propertyKeyName.ToUpper()))
                {
                    return true;
                }
            }

            return false;
        }

        public ConfigurationProperties()
        {
        }
    }

    /// <summary>
    /// One shared instance, reached through Singleton; the constructor is private.
    /// </summary>
    public class Configurator
    {
        public const char OPEN_INDEX = '(';
        public const char CLOSE_INDEX = ')';

        private static Configurator singleton;

        /// <summary>
        /// Every read goes through initializeClass and so takes the type lock, even after the
        /// instance exists.
        /// </summary>
        public static Configurator Singleton
        {
            get
            {
                initializeClass();
                return singleton;
            }

        }

        /// <summary>
        /// Values set at run time. getProperty and getMultiValueProperty check these before
        /// defaultProperties.
        /// </summary>
        internal NameValueCollection runtimeProperties;
        /// <summary>
        /// Fallback values, consulted only when no runtime value exists under the same name.
        /// </summary>
        internal NameValueCollection defaultProperties = new NameValueCollection();
        /// <summary>
        /// Maps each stored lowercased name and each raw value string to a resource id made of the
        /// localizer prefix plus that string. For example, addRuntimeProperty("Mode", "Standalone")
        /// adds "mode" mapped to "Configurator_mode" and "Standalone" mapped to
        /// "Configurator_Standalone".
        /// </summary>
        internal Hashtable localizedTable = Hashtable.Synchronized(new Hashtable());
        /// <summary>
        /// Prefix of every resource id placed in localizedTable.
        /// </summary>
        internal String localizer = "Configurator_";

        private Configurator()
        {
            runtimeProperties = new NameValueCollection();
        }
        public static void initializeClass()
        {
            // Locking on the type means concurrent first reads create only one instance.
            lock (typeof(Configurator))
            {
                if (singleton == null)
                {
                    singleton = new Configurator();
                }
            }
        }

        // do this so we can show the proper strings in advanced settings
        public virtual void addDefaultProperty(String name, String value)
        {
            lock (this)
            {
                // Names are lowercased so that keys read back later match the lowercased name
                // entries in localizedTable, which compares case-sensitively.
                defaultProperties[name.ToLower()] = value;
                localizedTable[name.ToLower()] = localizer + name.ToLower();
                // The value keeps its case as a key here. A null value makes this line throw
                // ArgumentNullException after the property itself is already stored.
                localizedTable[value] = localizer + value;
            }
        }

        public virtual void addDefaultProperty(String name, String[] values)
        {
            // Multi-valued defaults use the same comma-joined form as runtime ones, so
            // getMultiValueProperty splits both the same way.
            lock (this)
            {
                // Joins with commas, so {"a", "b"} becomes "a,b". A value that itself contains a
                // comma comes back as extra items from getMultiValueProperty.
                String valueString = buildMultiValueString(values);
                defaultProperties[name.ToLower()] = valueString;
                localizedTable[name.ToLower()] = localizer + name.ToLower();
                localizedTable[valueString] = localizer + valueString;
            }
        }

        public virtual void addRuntimeProperty(String nameValue)
        {
            lock (this)
            {
                // "Mode=Standalone" splits into "Mode" and "Standalone". The nested call takes
                // this instance's lock again, which Monitor allows on the same thread.
                String[] nameAndValue = parseNameValue(nameValue);
                this.addRuntimeProperty(nameAndValue[0].ToLower(), nameAndValue[1]);
            }
        }

        public virtual void addRuntimeProperty(String name, String value)
        {
            lock (this)
            {
                // Setting a name that already exists replaces its value.
                runtimeProperties[name.ToLower()] = value;
                localizedTable[name.ToLower()] = localizer + name.ToLower();
                localizedTable[value] = localizer + value;
            }
        }

        public virtual void addRuntimeProperty(String name, String[] values)
        {
            lock (this)
            {
                String valueString = buildMultiValueString(values);
                runtimeProperties[name.ToLower()] = valueString;
                localizedTable[name.ToLower()] = localizer + name.ToLower();
                localizedTable[valueString] = localizer + valueString;
            }
        }

        /// <summary> Returns null if name is not defined</summary>
        public virtual String getProperty(String name)
        {
            lock (this)
            {
                // If runtime "Log" is unset and default "Log" is set, the default is returned; if
                // neither is set, the result is null. A runtime value hides the default entirely.
                // A null name throws at ToLower.
                String value = runtimeProperties.Get(name.ToLower());
                if (value == null)
                    value = defaultProperties.Get(name.ToLower());
                return value;
            }
        }

        public virtual String getAllPropertiesFormatted()
        {
            return this.getAllPropertiesFormatted(ConfigurationProperties.encodedProperties);
        }

        /// <summary>
        /// Lists only runtime properties, one localized line each, ending in a newline; defaults
        /// never appear. Names in exclude are skipped, compared case-insensitively.
        /// </summary>
        public virtual String getAllPropertiesFormatted(String[] exclude)
        {
            lock (this)
            {
                String allPropertiesFormatted = (new System.Text.StringBuilder("")).ToString();


                try
                {
                    // Keys come back in the lowercase form the add methods stored.
                    foreach (String name in runtimeProperties.Keys)
                    {
                        // copy it so we don't mess with the hashmap's copies
                        String aName = (new System.Text.StringBuilder(name)).ToString();
                        String aValue = null;

                        // Setting aName to null marks the property as excluded and ends the search
                        // early.
                        for (int i = 0; aName != null && i < exclude.Length; i++)
                        {
                            if (exclude[i].ToUpper().Equals(aName.ToUpper()))
                            {
                                aName = null;
                            }
                        }

                        if ((aName != null) && (aName.Length > 0))
                        {
                            // A null stored value becomes an empty string here, because
                            // StringBuilder starts empty when given null.
                            aValue = (new System.Text.StringBuilder(runtimeProperties.Get(aName))).ToString();

                            String tempKeyValue = (String)localizedTable[aName];

                            // adminhost is listed only when its value is non-empty, while
                            // clientusername and helpurl pass their raw value into the format even
                            // when it is empty. All three need a resource id for their name.
                            if (aName.Equals("adminhost") && tempKeyValue != null && aValue != null && aValue.Length > 0)
                            {
                                allPropertiesFormatted += LString.getLocalizedString(tempKeyValue, aValue) + "\n";
                            }
                            else if (aName.Equals("clientusername") && tempKeyValue != null)
                            {
                                allPropertiesFormatted += LString.getLocalizedString(tempKeyValue, aValue) + "\n";
                            }
                            else if (aName.Equals("helpurl") && tempKeyValue != null)
                            {
                                allPropertiesFormatted += LString.getLocalizedString(tempKeyValue, aValue) + "\n";
                            }
                            else if (tempKeyValue != null && tempKeyValue.Length > 0)
                            {
                                // Any other property is listed only when localizedTable also has
                                // an entry for its value. That entry is localized first, and the
                                // result fills the name's format. For example, "Standalone"
                                // resolves through "Configurator_Standalone" and is then formatted
                                // into "Configurator_mode".
                                String localizedValue = (String)localizedTable[aValue];
                                if (localizedValue != null && localizedValue.Length > 0)
                                {
                                    localizedValue = LString.getLocalizedString(localizedValue);
                                    allPropertiesFormatted += LString.getLocalizedString(tempKeyValue, localizedValue) + "\n";
                                }
                            }
                        }
                    }
                }
                catch (System.NullReferenceException e)
                {
                    ApplicationContext.logException(e);
                }

                return allPropertiesFormatted;
            }
        }

        /// <summary> Returns null if name is not defined</summary>
        public virtual String[] getMultiValueProperty(String name)
        {
            lock (this)
            {
                String value = runtimeProperties.Get(name.ToLower());
                if (value == null)
                    value = defaultProperties.Get(name.ToLower());
                if (value == null)
                {
                    return null;
                }
                // Uses the same lookup order as getProperty, then splits the found value at
                // commas, so "a,b" returns {"a", "b"}.
                return parseMultiValueString(value);
            }
        }

        private String buildMultiValueString(String[] values)
        {
            System.Text.StringBuilder buffer = new System.Text.StringBuilder();
            // Puts a comma only between items, so a single item is stored unchanged.
            for (int i = 0; i < values.Length; i++)
            {
                if (i != 0)
                    buffer.Append(',');
                buffer.Append(values[i]);
            }
            return buffer.ToString();
        }

        private String[] parseMultiValueString(String value)
        {
            // The array length comes from the tokenizer's Count, read before any token is taken.
            SupportClass.Tokenizer tokenizer = new SupportClass.Tokenizer(value, ",");
            int count = tokenizer.Count;
            String[] values = new String[count];
            for (int i = 0; i < count; i++)
            {
                values[i] = tokenizer.NextToken();
            }
            return values;
        }

        /// <summary>
        /// Splits "name=value" at its only '='. "Mode=Standalone" gives "Mode" and "Standalone",
        /// and "Mode=" gives an empty value. "a=b=c", or any text with a space, throws
        /// ConfiguratorException.
        /// </summary>
        private String[] parseNameValue(String nameValueString)
        {
            // assert no spaces
            if (nameValueString.IndexOf(' ') != -1)
            {
                throw new Configurator.ConfiguratorException("Invalid name-value format", false);
            }

            // assert only one '='
            int index = nameValueString.IndexOf('=');
            // With no '=' at all, index is -1, so the second search starts at 0 and finds nothing;
            // Substring(0, -1) then throws ArgumentOutOfRangeException.
            if (nameValueString.IndexOf('=', index + 1) != -1)
            {
                throw new Configurator.ConfiguratorException("Invalid name-value format", false);
            }
            String[] nameAndValue = new String[2];
            nameAndValue[0] = nameValueString.Substring(0, (index) - (0));
            nameAndValue[1] = nameValueString.Substring(index + 1);
            return nameAndValue;
        }

        /// <summary>
        /// Thrown by parseNameValue for malformed name-value text, and so passes out of
        /// addRuntimeProperty(String).
        /// </summary>
        public class ConfiguratorException:com.renvonix.executive.locale.LException
        {
            internal ConfiguratorException(String messageOrResourceID, bool isResourceID)
                : base(messageOrResourceID, isResourceID)
            {
            }
            internal ConfiguratorException(Exception exception)
                : base(exception)
            {
            }
        }
    }
}
