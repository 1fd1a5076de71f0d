/*
 * Static helpers that locate the local PDM server, read and write its two JSON configuration
 * files, and query its Windows service, version numbers and safes manifest. The static constructor
 * resolves the server executable folder first, setting PDM_EXECUTABLE_PATH and IS_DEV, and most
 * other members depend on those two: IS_DEV chooses between production constants and paths derived
 * from the development environment config. The system config, read with Newtonsoft, holds manager
 * settings such as port, SSL, data and backup locations; each property re-reads the file on get
 * and does a read-modify-write on set. The environment config supplies the repository and manifest
 * paths, from which safe folders and safe metadata are found.
 */
using BriroNo.com.renvonix.resources;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Security;
using System.Reflection;
using System.ServiceProcess;
using System.Text.Json;
using System.Windows.Forms;

namespace BriroNo.com.renvonix.pdm
{
    public class ServerUtility
    {
        internal const string PDM_SERVICE_NAME = "WelviZa";

        /// <summary>
        /// Holds the folder that contains the server executable, not the file path. It is filled by
        /// the static constructor and is empty when no folder was found; in that case
        /// GetServerVersionNumbers and GetServerEnvironmentConfigFile return null.
        /// </summary>
        internal static string PDM_EXECUTABLE_PATH = string.Empty;

        /// <summary>
        /// True only when the executable was found through the folder dialog rather than beside the
        /// manager. It switches the config and data paths to those derived from the development
        /// appsettings file.
        /// </summary>
        internal static bool IS_DEV = false;

        /// <summary>
        /// Runs before the first use of any member. Touching this class can therefore show the
        /// folder dialog in GetPDMServiceExecutablePath when the executable is not in the expected
        /// place.
        /// </summary>
        static ServerUtility()
        {
            GetPDMServiceExecutablePath();
        }

        static bool userAcceptedCertificate;

        static HttpClient httpClient;

        /// <summary>
        /// Created on first access and reused after that. The handler sends the current Windows
        /// credentials and routes certificate checks through ValidateCertificate.
        /// </summary>
        internal static HttpClient HttpClient
        {
            get
            {
                if (httpClient == null)
                {
                    httpClient = new HttpClient(new HttpClientHandler()
                    {
                        UseDefaultCredentials = true,
                        ServerCertificateCustomValidationCallback = ValidateCertificate
                    });
                }
                return httpClient;
            }
        }

        static bool ValidateCertificate(object sender, System.Security.Cryptography.X509Certificates.X509Certificate certificate, 
            System.Security.Cryptography.X509Certificates.X509Chain chain, SslPolicyErrors sslPolicyErrors)
        {             
            if (sslPolicyErrors != SslPolicyErrors.None)
            {
                if (!userAcceptedCertificate)
                {
                    userAcceptedCertificate = true;
                }

                // only the local server may present an untrusted certificate
                var request = sender as HttpRequestMessage;
                return request != null && request.RequestUri != null && request.RequestUri.IsLoopback;
            }
            return true;
        }

        internal static string GetServerHost()
        {
            var fileInfo = ServerUtility.GetSystemConfigFile();
            if (!fileInfo.Exists)
                return null;

            var port = PDMServerPortNumber;

            return (PDMServerUseSSL ? "https://" : "http://") + "localhost:" + port + "/";
        }

        internal static string GetServerHostForSafe(PdmSafeInfo pdmSafeInfo)
        {
            var fileInfo = ServerUtility.GetSystemConfigFile();
            if (!fileInfo.Exists)
                return null;

            if (pdmSafeInfo == null)
                return null;

            return GetServerHost() + pdmSafeInfo.Guid + "/";
        }

        /// <summary>
        /// Enumerates every installed service and returns the first whose name matches exactly, or
        /// null.
        /// </summary>
        internal static ServiceController GetPDMService(string serviceName)
        {
            return ServiceController.GetServices().Where(x => x.ServiceName == serviceName).FirstOrDefault();
        }

        /// <summary>
        /// Only Running maps to the running text; every other status, including paused and pending
        /// states, reads as offline. A missing service or any exception from the service controller
        /// yields the no-service text.
        /// </summary>
        internal static string GetPDMServiceStatusAsString(string serviceName)
        {
            try
            {
                ServiceController service = GetPDMService(serviceName);
                if (service != null)
                {
                    switch (service.Status)
                    {
                        case ServiceControllerStatus.Running:
                            return Language.SERVER_RUNNING;
                        case ServiceControllerStatus.Stopped:
                            return Language.SERVER_OFFLINE;
                        case ServiceControllerStatus.Paused:
                            return Language.SERVER_OFFLINE;
                        case ServiceControllerStatus.StopPending:
                            return Language.SERVER_OFFLINE;
                        case ServiceControllerStatus.StartPending:
                            return Language.SERVER_OFFLINE;
                        default:
                            return Language.SERVER_OFFLINE;
                    }
                }
            }
            catch (Exception) { }
            return Language.SERVER_NO_SERVICE;
        }

        /// <summary>
        /// Returns the cached folder when one is already set. Otherwise it looks for the server
        /// executable in the parent of the folder holding this assembly (an assembly in X\Manager
        /// means a search in X) and marks production mode. Failing that, it asks the user for a
        /// folder and marks dev mode if the executable is there. An empty result is not cached, so
        /// a later call searches again and may prompt again.
        /// </summary>
        internal static string GetPDMServiceExecutablePath()
        {
            if (!string.IsNullOrEmpty(PDM_EXECUTABLE_PATH))
                return PDM_EXECUTABLE_PATH;

            var fileInfo = new FileInfo(Assembly.GetExecutingAssembly().Location);

            if (fileInfo.Exists)
            {
                var parentDirectory = fileInfo.Directory.Parent;

                string pattern = @"*.exe";

                // Lists every .exe in the folder, then keeps the one whose name matches exactly,
                // letter case included.
                var exeFile = parentDirectory.GetFiles(pattern).Where(x => x.Name.Equals("WelviZa.exe")).FirstOrDefault();

                if (exeFile != null && exeFile.Exists)
                {
                    PDM_EXECUTABLE_PATH = parentDirectory.FullName;
                    IS_DEV = false;
                    return PDM_EXECUTABLE_PATH;
                } 
                else
                {

                    // The dialog is modal, so it needs a UI thread and blocks until the user
                    // closes it.
                    var folderDialog = new FolderBrowserDialog();
                    folderDialog.Description = "Select the PDM server executable path.";
                    folderDialog.ShowNewFolderButton = false;
                    folderDialog.SelectedPath = @"C:\dev\projects\current\WelviZa\bin\Debug\net5.0\win-x64\";
                    if (folderDialog.ShowDialog() == DialogResult.OK)
                    {
                        var directory = new DirectoryInfo(folderDialog.SelectedPath);
                        if (directory.Exists)
                        {                            
                            exeFile = directory.GetFiles(pattern).Where(x => x.Name.Equals("WelviZa.exe")).FirstOrDefault();

                            if (exeFile != null && exeFile.Exists)
                            {
                                PDM_EXECUTABLE_PATH = directory.FullName;
                                IS_DEV = true;
                                return PDM_EXECUTABLE_PATH;
                            }
                        }
                    } 
                }
            }

            // Reached when no folder held the executable or the dialog was cancelled. Both statics
            // are reset, so callers see production mode with no path.
            PDM_EXECUTABLE_PATH = string.Empty;
            IS_DEV = false;
            return PDM_EXECUTABLE_PATH;
        }

        #region Server Configuration/Settings  

        /// <summary>
        /// The getter returns null when the system config file is absent. The setter ignores blank
        /// values and does a read-modify-write, so other stored settings survive. It writes the
        /// file directly rather than through WriteNewSystemServerConfig, so the manifest folder
        /// must already exist.
        /// </summary>
        public static string BackupLocation
        {
            get
            {
                var fileInfo = ServerUtility.GetSystemConfigFile();

                if (fileInfo != null && fileInfo.Exists)
                {
                    var systemServerConfiguration = ReadSystemConfig(fileInfo);
                    return systemServerConfiguration.BackupLocation;
                }

                return null;
            }
            set
            {
                if (string.IsNullOrWhiteSpace(value))
                    return;

                SystemServerConfiguration systemServerConfiguration = null;
                var configFile = ServerUtility.GetSystemConfigFile();
                if (configFile != null && configFile.Exists)
                {
                    systemServerConfiguration = ReadSystemConfig(configFile);
                }

                // A missing file starts from a fresh object, whose defaults include port 5000 and
                // a data path read from the environment config.
                if (systemServerConfiguration == null)
                    systemServerConfiguration = new SystemServerConfiguration();

                // update the value
                systemServerConfiguration.BackupLocation = value;

                // convert back to json and save.
                string configJsonString = JsonConvert.SerializeObject(systemServerConfiguration, Newtonsoft.Json.Formatting.Indented);
                File.WriteAllText(configFile.FullName, configJsonString);
            }
        }

        /// <summary>
        /// Stored as one comma-separated string inside the system config; an absent file or an
        /// empty string gives an empty list. The setter rewrites the whole list, so callers must
        /// pass every safe's policy. The list must not be null, because its Count is taken.
        /// </summary>
        public static List<KeyValuePair<Guid, BackupPolicy>> BackupPolicies
        {
            get
            {
                string backupPoliciesString = "";

                var fileInfo = ServerUtility.GetSystemConfigFile();

                if (fileInfo != null && fileInfo.Exists)
                {
                    var systemServerConfiguration = ReadSystemConfig(fileInfo);
                    backupPoliciesString = systemServerConfiguration.BackupPolicies;
                }

                return StringToBackupPolicies(backupPoliciesString);
            }
            set
            {
                string backupPoliciesString = BackupPoliciesToString(value);

                SystemServerConfiguration systemServerConfiguration = null;
                var configFile = ServerUtility.GetSystemConfigFile();
                if (configFile != null && configFile.Exists)
                {
                    systemServerConfiguration = ReadSystemConfig(configFile);
                }

                if (systemServerConfiguration == null)
                    systemServerConfiguration = new SystemServerConfiguration();

                // update the value
                systemServerConfiguration.BackupPolicies = backupPoliciesString;

                // convert back to json and save.
                string configJsonString = JsonConvert.SerializeObject(systemServerConfiguration, Newtonsoft.Json.Formatting.Indented);
                File.WriteAllText(configFile.FullName, configJsonString);
            }
        }

        /// <summary>
        /// Parses the format written by BackupPoliciesToString: a version, a pair count, then for
        /// each pair a Guid followed by the policy's own tokens. BackupPolicy.fromStringTokens
        /// reports where those tokens end through nextIndex. Any version other than 1 gives an
        /// empty list. Any parse failure, short token array or bad Guid clears the partial results,
        /// so the caller never sees half a list.
        /// </summary>
        private static List<KeyValuePair<Guid, BackupPolicy>> StringToBackupPolicies(string backupPoliciesString)
        {
            List<KeyValuePair<Guid, BackupPolicy>> result = new List<KeyValuePair<Guid, BackupPolicy>>();

            if (backupPoliciesString == null || backupPoliciesString.Length == 0)
            {
                return result;
            }

            try
            {
                // split out strings des-ignated by ',' 
                string listSeparator = ",";
                // StringSplitOptions.None keeps empty tokens, so positions stay aligned with what
                // the writer emitted.
                string[] backupPolicyElements = backupPoliciesString.Split(new string[] { listSeparator }, StringSplitOptions.None);

                int index = 0;
                int version = Int32.Parse(backupPolicyElements[index]);

                if (version == 1)
                {
                    index++;
                    int numPolicyPairs = Int32.Parse(backupPolicyElements[index]);
                    index++;

                    for (int pair = 0; pair < numPolicyPairs; pair++)
                    {
                        string guidStr = backupPolicyElements[index];
                        index++;

                        Guid pairKeyGuid = new Guid(guidStr);

                        int nextIndex = 0;
                        BackupPolicy pairValueBackup = BackupPolicy.fromStringTokens(version, backupPolicyElements, index, out nextIndex);
                        index = nextIndex;

                        result.Add(new KeyValuePair<Guid, BackupPolicy>(pairKeyGuid, pairValueBackup));
                    }
                }
            }
            catch
            {
                // something went wrong parsing the tokens reset to empty
                result.Clear();
            }

            return result;
        }

        /// <summary>
        /// Writes version 1 and the pair count, then ",guid," and the policy's tokens for each
        /// pair. Two pairs give 1,2,&lt;guid1&gt;,&lt;tokens1&gt;,&lt;guid2&gt;,&lt;tokens2&gt;; an
        /// empty list gives 1,0. The policy's own text must be comma-delimited so
        /// StringToBackupPolicies can walk it token by token.
        /// </summary>
        private static String BackupPoliciesToString(List<KeyValuePair<Guid, BackupPolicy>> backupPolicyPairs)
        {
            string result = "";

            // version
            int version = 1;

            result = result + version.ToString() + ",";

            // number of policy pairs
            result = result + backupPolicyPairs.Count().ToString();

            foreach (KeyValuePair<Guid, BackupPolicy> backupPolicyPair in backupPolicyPairs)
            {
                // safe guid
                result = result + ",";
                result = result + backupPolicyPair.Key.ToString() + ",";

                // safe's policy
                result = result + backupPolicyPair.Value.toCommaDelimitedString(version);
            }

            return result;
        }

        public static int[] GetServerManagerVersionNumbers()
        {
            int[] ret = null;

            System.Reflection.Assembly app_assembly = null;

            try
            {
                // C#
                app_assembly =System.Reflection.Assembly.GetEntryAssembly();
            }
            finally
            {
                if (app_assembly == null)
                {
                    // C# from executing library, not the client
                    app_assembly = System.Reflection.Assembly.GetExecutingAssembly();
                }
            }

            if (app_assembly != null)
            {
                try
                {
                    // if exception thrown will be caught below and 'ret' will stay set to null
                    string ver = FileVersionInfo.GetVersionInfo(app_assembly.Location).FileVersion;

                    if (ver != null)
                    {
                        string[] version_numbers = ver.Split('.');

                        ret = new int[version_numbers.Length];
                        for (int cc = 0; cc < version_numbers.Length; cc++)
                        {
                            ret[cc] = int.Parse(version_numbers[cc]);
                        }
                    }
                }
                catch (Exception)
                {
                    // something went wrong in parsing the version
                    ret = null;
                }
            }


            return ret;
        }

        public static string GetServerManagerVersion()
        {
            int[] version_numbers = ServerUtility.GetServerManagerVersionNumbers();
            string result = "0.0.0.0";

            if (version_numbers != null)
            {
                result = version_numbers[0].ToString() + "." + version_numbers[1].ToString() + "." + version_numbers[2].ToString() + "." + version_numbers[3].ToString();
            }

            return result;
        }

        /// <summary>
        /// Uses the same parsing as GetServerManagerVersionNumbers, but reads the server executable
        /// inside PDM_EXECUTABLE_PATH. Returns null when that path is empty or the file or its
        /// version cannot be read.
        /// </summary>
        public static int[] GetServerVersionNumbers()
        {
            int[] ret = null;

            if (PDM_EXECUTABLE_PATH != null && PDM_EXECUTABLE_PATH.Length > 0)
            {

                try
                {
                    // if exception thrown will be caught below and 'ret' will stay set to null
                    string ver = FileVersionInfo.GetVersionInfo(Path.Combine(PDM_EXECUTABLE_PATH, "WelviZa.exe")).FileVersion;

                    if (ver != null)
                    {
                        string[] version_numbers = ver.Split('.');

                        ret = new int[version_numbers.Length];
                        for (int cc = 0; cc < version_numbers.Length; cc++)
                        {
                            ret[cc] = int.Parse(version_numbers[cc]);
                        }
                    }
                }
                catch (Exception)
                {
                    // something went wrong in parsing the version
                    ret = null;
                }
            }

            return ret;
        }

        /// <summary>
        /// Locale name stored in the system config; the getter returns null when the file is
        /// absent. Blank values are ignored on set, and the write goes through
        /// WriteNewSystemServerConfig, which creates the folder if needed.
        /// </summary>
        public static string AppLanguage
        {
            get
            {
                var fileInfo = ServerUtility.GetSystemConfigFile();
                if (fileInfo.Exists)
                {
                    var systemServerConfiguration = ReadSystemConfig(fileInfo);
                    return systemServerConfiguration.AppLanguageLocale;
                }
                return null;
            }
            set
            {
                if (string.IsNullOrWhiteSpace(value))
                    return;

                SystemServerConfiguration systemServerConfiguration = null;
                var configFile = ServerUtility.GetSystemConfigFile();
                if (configFile.Exists)
                {
                    systemServerConfiguration = ReadSystemConfig(configFile);
                }

                if (systemServerConfiguration == null)
                    systemServerConfiguration = new SystemServerConfiguration();

                // update the value
                systemServerConfiguration.AppLanguageLocale = value;

                WriteNewSystemServerConfig(configFile, systemServerConfiguration);
            }
        }

        /// <summary>
        /// Data root recorded in the system config; UpdateConfigurationPaths sets it after
        /// rewriting the environment config. The getter returns null when the file is absent, and
        /// blank values are ignored on set.
        /// </summary>
        public static string PDMServerDataLocation
        {
            get
            {
                var fileInfo = ServerUtility.GetSystemConfigFile();

                if (fileInfo.Exists)
                {
                    var systemServerConfiguration = ReadSystemConfig(fileInfo);
                    return systemServerConfiguration.DataPath;
                }

                return null;
            }
            set
            {
                if (string.IsNullOrWhiteSpace(value))
                    return;

                SystemServerConfiguration systemServerConfiguration = null;
                var configFile = ServerUtility.GetSystemConfigFile();
                if (configFile.Exists)
                {
                    systemServerConfiguration = ReadSystemConfig(configFile);
                }

                if (systemServerConfiguration == null)
                    systemServerConfiguration = new SystemServerConfiguration();

                // update the value
                systemServerConfiguration.DataPath = value;

                WriteNewSystemServerConfig(configFile, systemServerConfiguration);
            }
        }

        /// <summary>
        /// Read by GetServerHost to choose http or https; false when the file is absent. Setting it
        /// creates the file if needed.
        /// </summary>
        public static bool PDMServerUseSSL
        {
            get
            {
                var fileInfo = ServerUtility.GetSystemConfigFile();

                if (fileInfo.Exists)
                {
                    var systemServerConfiguration = ReadSystemConfig(fileInfo);
                    return systemServerConfiguration.UseSSL;
                }
                return false;
            }
            set
            {
                SystemServerConfiguration systemServerConfiguration = null;
                var configFile = ServerUtility.GetSystemConfigFile();
                if (configFile.Exists)
                {
                    systemServerConfiguration = ReadSystemConfig(configFile);
                }

                if (systemServerConfiguration == null)
                    systemServerConfiguration = new SystemServerConfiguration();

                // update the value
                systemServerConfiguration.UseSSL = value;

                WriteNewSystemServerConfig(configFile, systemServerConfiguration);
            }
        }

        /// <summary>
        /// Returns -1 when the file is absent; GetServerHost checks that the file exists first, so
        /// it never uses that value. Negative values are ignored on set, while zero is stored.
        /// </summary>
        public static int PDMServerPortNumber
        {
            get
            {
                var fileInfo = ServerUtility.GetSystemConfigFile();

                if (fileInfo.Exists)
                {
                    var systemServerConfiguration = ReadSystemConfig(fileInfo);
                    return systemServerConfiguration.PortNumber;
                }

                return -1;
            }
            set
            {
                if (value < 0)
                    return;

                SystemServerConfiguration systemServerConfiguration = null;
                var configFile = ServerUtility.GetSystemConfigFile();
                if (configFile.Exists)
                {
                    systemServerConfiguration = ReadSystemConfig(configFile);
                }

                if (systemServerConfiguration == null)
                    systemServerConfiguration = new SystemServerConfiguration();

                // update the value
                systemServerConfiguration.PortNumber = value;

                WriteNewSystemServerConfig(configFile, systemServerConfiguration);
            }
        }

        /// <summary>
        /// A fixed constant in production. In dev mode the path is derived from the repository path
        /// in the development environment config.
        /// </summary>
        public static string GetDefaultDataPath()
        {
            if (!IS_DEV)
                return ServerConstants.PDMServerDefaultDataPath;

            return GetEnvironmentConfigDataPath();
        }

        /// <summary>
        /// Makes the same choice as GetDefaultDataPath, so in dev mode the system config lives
        /// under the environment config's data root.
        /// </summary>
        public static string GetDefaultSystemConfigPath()
        {
            if (!IS_DEV)
                return ServerConstants.PDMServerSystemConfigurationPath;

            return GetEnvironmentConfigDataPath();
        }

        /// <summary>
        /// Builds the system config path; the file may not exist, so callers check Exists. In dev
        /// mode every call reads the environment config.
        /// </summary>
        public static FileInfo GetSystemConfigFile()
        {
            return new FileInfo(Path.Combine(GetDefaultSystemConfigPath(), ServerConstants.SERVER_MANIFEST_FOLDER, ServerConstants.SERVER_MANIFEST_FILE));
        }

        /// <summary>
        /// Returns null when the file is missing; malformed JSON throws from JsonConvert.
        /// Deserializing runs SystemServerConfiguration's initializers, so keys absent from the
        /// JSON keep their default values.
        /// </summary>
        public static SystemServerConfiguration ReadSystemConfig(FileInfo configFileInfo)
        {
            if (configFileInfo != null && configFileInfo.Exists)
            {
                string json = File.ReadAllText(configFileInfo.FullName);
                return JsonConvert.DeserializeObject<SystemServerConfiguration>(json);
            }
            return null;
        }

        /// <summary>
        /// Creates the parent folder first so that the first write on a new machine succeeds, then
        /// replaces the whole file.
        /// </summary>
        public static void WriteNewSystemServerConfig(FileInfo configFileInfo, SystemServerConfiguration systemServerConfiguration)
        {
            if (!configFileInfo.Directory.Exists)
                configFileInfo.Directory.Create();

            // convert back to json and save.
            string configJsonString = JsonConvert.SerializeObject(systemServerConfiguration, Newtonsoft.Json.Formatting.Indented);
            File.WriteAllText(configFileInfo.FullName, configJsonString);
        }

        /// <summary>
        /// Uses System.Text.Json, the same serializer GetSafesManifest reads with. A null manifest
        /// writes nothing.
        /// </summary>
        public static void WriteManifest(string manifestFilePath, PdmServerManifest manifest)
        {
            if (manifest == null)
                return;

            string jsonString = System.Text.Json.JsonSerializer.Serialize(manifest);
            File.WriteAllText(manifestFilePath, jsonString);
        }

        /// <summary>
        /// Looks in the executable folder for the development or production appsettings file,
        /// according to IS_DEV. Returns null when the folder is unknown or no file with that exact
        /// name is there.
        /// </summary>
        public static FileInfo GetServerEnvironmentConfigFile()
        {
            var execLocation = PDM_EXECUTABLE_PATH;
            if (!String.IsNullOrWhiteSpace(execLocation))
            {
                var directory = new DirectoryInfo(execLocation);

                string pattern = @"*.json";
                FileInfo configFileInfo;

                if (IS_DEV)
                {
                    configFileInfo = directory.GetFiles(pattern).Where(x => x.Name.Equals("appsettings.webdav.development.json")).FirstOrDefault();
                }
                else
                {
                    configFileInfo = directory.GetFiles(pattern).Where(x => x.Name.Equals("appsettings.webdav.production.json")).FirstOrDefault();
                }

                return configFileInfo;
            }
            return null;
        }

        /// <summary>
        /// Reads the environment config with Newtonsoft and returns null for a null or missing
        /// file. Property names in the nested classes below must match the JSON keys.
        /// </summary>
        public static Configuration ReadServerConfig(FileInfo configFileInfo)
        {
            if (configFileInfo != null && configFileInfo.Exists)
            {
                string json = File.ReadAllText(configFileInfo.FullName);
                return JsonConvert.DeserializeObject<Configuration>(json);
            }
            return null;
        }

        /// <summary>
        /// Takes everything before the repository marker, e.g.
        /// "D:\Data\WelviZaData\&lt;&lt;SAFENAME&gt;&gt;\Root" gives "D:\Data". If the
        /// marker is absent, IndexOf returns -1 and Substring throws.
        /// </summary>
        public static string GetEnvironmentConfigDataPath()
        {
            var serverConfig = ReadServerConfig(GetServerEnvironmentConfigFile());
            // Returns null when no environment config can be read or its repository path is empty;
            // GetDefaultDataPath and GetDefaultSystemConfigPath pass that null on in dev mode.
            if (serverConfig != null)
            {
                var repositoryPath = serverConfig.Context.RepositoryPath;

                if (!string.IsNullOrEmpty(repositoryPath))
                    return repositoryPath.Substring(0, repositoryPath.IndexOf(Path.Combine("WelviZaData", "<<SAFENAME>>") + Path.DirectorySeparatorChar)).TrimEnd(Path.DirectorySeparatorChar);
            }
            return null;
        }

        /// <summary>
        /// Returns the manifest path stored in the environment config, which
        /// UpdateConfigurationPaths sets to &lt;data&gt;\WelviZaData\safe_manifest.json. Null when
        /// no config can be read.
        /// </summary>
        public static string GetSafeManifestPath()
        {
            var serverConfig = ReadServerConfig(GetServerEnvironmentConfigFile());
            if (serverConfig != null)
            {
                return serverConfig.Context.ManifestFilePath;
            }

            return null;
        }

        /// <summary>
        /// Returns null when the path is unset or the file is missing; otherwise deserializes the
        /// whole file with System.Text.Json.
        /// </summary>
        public static PdmServerManifest GetSafesManifest()
        {
            var manifestFilePath = GetSafeManifestPath();

            if (!string.IsNullOrEmpty(manifestFilePath))
            {
                FileInfo fileInfo = new FileInfo(manifestFilePath);
                if (fileInfo.Exists)
                {
                    return System.Text.Json.JsonSerializer.Deserialize<PdmServerManifest>(File.ReadAllText(fileInfo.FullName));
                }
            }

            return null;
        }

        /// <summary>
        /// Searches the manifest linearly. Both sides are compared as Guid values, so letter case
        /// or braces in the stored string do not matter, but a stored string that is not a Guid
        /// throws FormatException.
        /// </summary>
        public static PdmSafeInfo GetSafeInfo(Guid safeGuid)
        {
            var serverManifest = ServerUtility.GetSafesManifest();

            if (serverManifest != null)
            {
                foreach (var safe in serverManifest.Safes)
                {
                    Guid currentSafeGuid = new Guid(safe.Guid);
                    if (currentSafeGuid.Equals(safeGuid))
                    {
                        return safe;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// ToString returns Text, so combo boxes show the caption while Value carries the payload.
        /// </summary>
        public class ComboboxItem
        {
            public ComboboxItem(string text, object value)
            {
                this.Text = text;
                this.Value = value;
            }

            public string Text { get; private set; }
            public object Value { get; private set; }

            public override string ToString()
            {
                return Text;
            }
        }

        /// <summary>
        /// Mirrors the environment appsettings JSON. UpdateConfigurationPaths edits it and writes
        /// it back whole, so any keys not modelled by these classes are dropped on save.
        /// </summary>
        public class Configuration
        {
            public WebDAVEngineConfig WebDAVEngine { get; set; }
            public ContextConfig Context { get; set; }
            public LoggerConfig Logger { get; set; }
        }

        public class WebDAVEngineConfig
        {
            public string License { get; set; }
            public string CorsAllowedFor { get; set; }
            public bool UseFullUris { get; set; }
        }

        public class ContextConfig
        {
            public string ConnectionString { get; set; }
            public string RepositoryPath { get; set; }
            public string ManifestFilePath { get; set; }
        }

        public class LoggerConfig
        {
            public string LogFile { get; set; }
            public bool IsDebugEnabled { get; set; }
        }

        /// <summary>
        /// System config stored at GetSystemConfigFile. The initial values apply to new files and
        /// to keys missing from an existing file. The DataPath initializer reads the environment
        /// config every time an instance is made, deserialization included.
        /// </summary>
        public class SystemServerConfiguration
        {
            public bool UseSSL { get; set; }
            public int PortNumber { get; set; } = 5000;
            public string DataPath { get; set; } = GetEnvironmentConfigDataPath();
            public string BackupLocation { get; set; } = string.Empty;
            public string AppLanguageLocale { get; set; } = string.Empty;
            public string BackupPolicies { get; set; } = string.Empty;
            public string ExportMetadataLocation { get; set; } = string.Empty;
        }

        /// <summary>
        /// Points the environment config at a new data root, then records that root in the system
        /// config; a blank newDataPath falls back to GetDefaultDataPath. With D:\Data, the
        /// connection string becomes Data
        /// Source=D:/Data/WelviZaData/&lt;&lt;SAFENAME&gt;&gt;/DB/ZensaNorDB.db, the repository
        /// path D:\Data\WelviZaData\&lt;&lt;SAFENAME&gt;&gt;\Root and the manifest
        /// D:\Data\WelviZaData\safe_manifest.json. GetEnvironmentConfigDataPath and
        /// GetSafeRootDirectory later cut at that placeholder. config.Context and config.Logger
        /// must not be null.
        /// </summary>
        public static void UpdateConfigurationPaths(Configuration config, FileInfo configFileInfo, string newDataPath)
        {
            // must preserve unmodified values in the config file
            // we are modifying the data path only
            string metaDataPath = GetDefaultDataPath();
            string dataPath = newDataPath;

            // none set on startup use default
            if (string.IsNullOrWhiteSpace(dataPath))
                dataPath = metaDataPath;

            // update the config
            var connectionString = string.Format(@"Data Source={0}/WelviZaData/<<SAFENAME>>/DB/ZensaNorDB.db", dataPath.Replace(@"\", "/"));
            var repositoryPath = Path.Combine(dataPath, "WelviZaData", "<<SAFENAME>>", "Root");
            config.Context.ConnectionString = connectionString;
            config.Context.RepositoryPath = repositoryPath;

            var manifestFilePath = Path.Combine(dataPath, "WelviZaData", "safe_manifest.json");
            config.Context.ManifestFilePath = manifestFilePath;

            // An existing log path is kept. Only an empty one gets the default, which sits under
            // the default data path rather than the new one.
            if (string.IsNullOrWhiteSpace(config.Logger.LogFile))
            {
                var logPath = Path.Combine(metaDataPath, ServerConstants.SERVER_MANIFEST_FOLDER, "Logs", "WebDAVlog.txt");
                config.Logger.LogFile = logPath;
            }

            // convert back to json and save.
            string configJsonString = JsonConvert.SerializeObject(config, Newtonsoft.Json.Formatting.Indented);
            // Written before PDMServerDataLocation below. In dev mode, GetDefaultDataPath above
            // was derived from the file as it stood before this write.
            File.WriteAllText(configFileInfo.FullName, configJsonString);

            // Goes through the property setter, which ignores a blank value and creates the system
            // config if it is missing.
            PDMServerDataLocation = dataPath;
        }

        /// <summary>
        /// Matches a direct child folder of the safe root by exact, case-sensitive name, so the
        /// Guid string must be in the form the folders use. Returns null if the root or the folder
        /// is missing.
        /// </summary>
        public static DirectoryInfo GetSafeDirectory(string safeGuid)
        {
            var safeRootDirectory = GetSafeRootDirectory();
            if (safeRootDirectory != null && safeRootDirectory.Exists)
            {
                var safeDirectory = safeRootDirectory.GetDirectories().Where(x => x.Name.Equals(safeGuid)).FirstOrDefault();
                if (safeDirectory != null)
                {
                    return safeDirectory;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns null when the environment config cannot be read.
        /// </summary>
        public static DirectoryInfo GetSafeRootDirectory()
        {
            var serverConfig = ReadServerConfig(GetServerEnvironmentConfigFile());
            if (serverConfig != null)
            {
                var repositoryPath = serverConfig.Context.RepositoryPath;
                // Keeps the path up to and including the marker folder, e.g.
                // "D:\Data\WelviZaData\<<SAFENAME>>\Root" gives
                // "D:\Data\WelviZaData".
                var safeRootDirectory = new DirectoryInfo(repositoryPath.Substring(0, repositoryPath.IndexOf(@"WelviZaData") + "WelviZaData".Length));

                return safeRootDirectory;
            }

            return null;
        }

        /// <summary>
        /// Creates every subfolder first so each file copy has a target, then copies files without
        /// overwriting; an existing file in the target throws IOException. Each target path comes
        /// from replacing sourcePath inside the found path.
        /// </summary>
        public static void CopyDirectoryContentsRecursively(string sourcePath, string targetPath)
        {
            
            foreach (string dirPath in Directory.GetDirectories(sourcePath, "*", SearchOption.AllDirectories))
                Directory.CreateDirectory(dirPath.Replace(sourcePath, targetPath));

            foreach (string newPath in Directory.GetFiles(sourcePath, "*.*", SearchOption.AllDirectories))
                File.Copy(newPath, newPath.Replace(sourcePath, targetPath), false);

        }

        /// <summary>
        /// Follows the same read-modify-write as BackupLocation: the getter returns null without a
        /// file, blank values are ignored, and the direct write needs the folder to exist.
        /// </summary>
        public static string ExportMetadataLocation
        {
            get
            {
                var fileInfo = ServerUtility.GetSystemConfigFile();

                if (fileInfo != null && fileInfo.Exists)
                {
                    var systemServerConfiguration = ReadSystemConfig(fileInfo);
                    return systemServerConfiguration.ExportMetadataLocation;
                }

                return null;
            }
            set
            {
                if (string.IsNullOrWhiteSpace(value))
                    return;

                SystemServerConfiguration systemServerConfiguration = null;
                var configFile = ServerUtility.GetSystemConfigFile();
                if (configFile != null && configFile.Exists)
                {
                    systemServerConfiguration = ReadSystemConfig(configFile);
                }

                if (systemServerConfiguration == null)
                    systemServerConfiguration = new SystemServerConfiguration();

                // update the value
                systemServerConfiguration.ExportMetadataLocation = value;

                // convert back to json and save.
                string configJsonString = JsonConvert.SerializeObject(systemServerConfiguration, Newtonsoft.Json.Formatting.Indented);
                File.WriteAllText(configFile.FullName, configJsonString);
            }
        }

        /// <summary>
        /// Pass-throughs to the Language resource strings that GetPDMServiceStatusAsString also
        /// returns, so callers can compare against its result.
        /// </summary>
        public static string ServerRunningString
        {
            get
            {
                return Language.SERVER_RUNNING;
            }
        }

        public static string ServerOfflineString
        {
            get
            {
                return Language.SERVER_OFFLINE;
            }
        }

        public static string ServerNotFoundString
        {
            get
            {
                return Language.SERVER_NOT_FOUND;
            }
        }

        public static string ServerNoServiceString
        {
            get
            {
                return Language.SERVER_NO_SERVICE;
            }
        }

        #endregion
    }
}
