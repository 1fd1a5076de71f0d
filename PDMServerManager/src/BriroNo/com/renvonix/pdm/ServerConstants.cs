/*
 * Holds the shared names, extensions, format strings and path templates for the PDM server's data,
 * manifests, configuration and backup archives. It also provides helpers that build time-stamped
 * backup names and prepare fixed temp folders for backup and restore. GetBackupFileName builds on
 * GetBackupFolderName. The prefix, separator and extension defined here are the same pieces
 * Scheduler combines into its search pattern when pruning archives, so changing any of them
 * changes which files retention finds.
 */
using System;
using System.IO;

namespace BriroNo.com.renvonix.pdm
{
    public class ServerConstants
    {
        public const char DOT_CHAR = '.';
        public const char WHITESPACE_CHAR = ' ';

        // Make sure that this is the beginning of
        // backup folder name, otherwise deleting older backups will not work
        // as it relies on this prefix
        public const String BACKUP_FOLDER_SEPARATOR_STR = "_";
        /// <summary>
        /// Archive names are this prefix, the vault name, the separator and a time stamp, in that
        /// order.
        /// </summary>
        public const String BACKUP_FOLDER_NAME_PREFIX_STR = "Backup_";
        /// <summary>
        /// 12-hour clock with an AM/PM designator and hyphens only, so 2:05 PM ends in 02-05-PM and
        /// adds no separator that retention filtering would reject.
        /// </summary>
        public const String BACKUP_FOLDER_DATE_TIME_FORMAT_STR = "yyyy-MM-dd-hh-mm-tt";
        public const String BACKUP_FILE_EXTENSION = ".AD_PDM_BKP";

        public const String DATABASE_FILE_EXTENSION = ".db";
        public const String SQL_FILE_EXTENSION = ".sql";

        public const String PDM_METADATA_FILE_EXTENSION = ".AD_PDM_METADATA";

        /// <summary>
        /// Display form of the same 12-hour stamp, with spaces and a colon instead of hyphens.
        /// </summary>
        public const String DISPLAY_DATE_TIME_FORMAT_STR = "yyyy-MM-dd hh:mm tt";

        public const String SERVER_MANIFEST_FOLDER = "Renvonix PDM Server";

        public const String SAFE_DATA_FOLDER = "WelviZaData";
        public const String SERVER_DATABASE_FOLDER = "Database";

        public const String SERVER_FILE_EXTENSION = ".exe";
        public const String SERVER_APPLICATION_FILE = "WelviZa.exe";
        public const String SERVER_SERVICE_BATCH_FILE_EXTENSION = ".bat";
        public const String SERVER_CREATE_SERVICE_BATCH_FILE = "Pdm_Create_WindowsService.bat";
        public const String SERVER_DELETE_SERVICE_BATCH_FILE = "Pdm_Delete_WindowsService.bat";

        public const String SERVER_MANIFEST_FILE_EXTENSION = ".json";
        public const String SERVER_MANIFEST_FILE = "server_manifest.json";
        public const String SAFE_MANIFEST_FILE = "safe_manifest.json";
        public const String SAFE_BACKUP_MANIFEST_FILE = "backup_manifest.json";

        public const String SERVER_CONFIG_FILE_EXTENSION = ".json";
        public const String SERVER_CONFIG_FILE_PRODUCTION = "appsettings.webdav.production.json";
        public const String SERVER_CONFIG_FILE_DEV = "appsettings.webdav.development.json";

        /// <summary>
        /// Carries a {0} slot for String.Format and the literal &lt;&lt;SAFENAME&gt;&gt; token,
        /// which Format leaves unchanged; the templates below follow the same convention.
        /// </summary>
        public const String CONNECTION_STRING = "Data Source={0}/WelviZaData/<<SAFENAME>>/DB/ZensaNorDB.db";
        public const String REPOSITORY_STRING = "{0}\\WelviZaData\\<<SAFENAME>>\\Root";

        public const String SAFE_MANIFEST_FILE_STRING = "{0}\\WelviZaData\\safe_manifest.json";
        public const String LOG_FILE_STRING = "{0}\\Renvonix PDM Server\\Logs\\WebDAVlog.txt";
        public const String SERVER_MANIFEST_FILE_STRING = "{0}\\Renvonix PDM Server\\server_manifest.json";

        public const String SAFE_PDM_METADATA_FILE = "ZensaNorDB";

        public const String SAFE_DB_FILE = "ZensaNorDB.db";
        public const String SAFE_DB_EXPORT_FILE_TEMP = "ZensaNorDBTemp.db";

        public const String EXPORT_NEW_METADATA_FILE = "ZensaNorDBTemp.AD_PDM_METADATA";

        /// <summary>
        /// Starts with a backslash, so it is appended straight to a vault folder path rather than
        /// joined with Path.Combine.
        /// </summary>
        public const String SAFE_DB_PATH = @"\DB";
        public const String SAFE_SQL_FILE = "ZensaNor.sql";
        public const String SAFE_SAMPLE_SQL_FILE = "ZensaNor_SampleData.sql";
        public const String SAFE_EXPORT_TEMP_FOLDER = "ZensaNorSQLTemp";

        public const String DESERIALIZE_REPOSITORY_STRING = @"WelviZaData\<<SAFENAME>>\";

        public const Int32 DEFAULT_PDM_SERVER_PORT_NUMBER = 5000;

        /// <summary>
        /// Uses local DateTime.Now at minute precision, so two backups of one vault in the same
        /// minute get the same name.
        /// </summary>
        public static String GetBackupFolderName(String safeName)
        {
            return BACKUP_FOLDER_NAME_PREFIX_STR + safeName +
                BACKUP_FOLDER_SEPARATOR_STR + DateTime.Now.ToString(BACKUP_FOLDER_DATE_TIME_FORMAT_STR);
        }

        public static String GetBackupFileName(String safeName)
        {
            return GetBackupFolderName(safeName) + BACKUP_FILE_EXTENSION;
        }

        /// <summary>
        /// Each call returns the same fixed path under the user's temp folder and wipes its
        /// contents, so a later call removes whatever an earlier caller left there. Errors are
        /// swallowed, so the path comes back even if the folder could not be cleared or created.
        /// </summary>
        public static String GetTempFolderPathForRestoreBackup()
        {
            // Backup is restored to Temp folder first

            // Check if it exists; always delete before start
            // delete any traces of existing temp folder
            String tempFolderPath = Path.Combine(Path.GetTempPath(), "AD_PDM_Restore_Backup");
            DirectoryInfo tempFolderInfo = new DirectoryInfo(tempFolderPath);
            try
            {
                if (tempFolderInfo.Exists)
                    tempFolderInfo.Delete(true);
                Directory.CreateDirectory(tempFolderInfo.FullName);
            }
            catch (Exception ex) { }

            return tempFolderPath;
        }

        /// <summary>
        /// Same scheme as the restore folder, with a separate fixed folder name, so backup and
        /// restore do not clear each other's files.
        /// </summary>
        public static String GetTempBackupFolderPathForBackup()
        {
            // Check if it exists; always delete before start
            // delete any traces of existing temp folder
            String tempFolderPath = Path.Combine(Path.GetTempPath(), "AD_PDM_Backup");
            DirectoryInfo tempFolderInfo = new DirectoryInfo(tempFolderPath);
            try
            {
                if (tempFolderInfo.Exists)
                    tempFolderInfo.Delete(true);
                Directory.CreateDirectory(tempFolderInfo.FullName);
            }
            catch (Exception ex) { }

            return tempFolderPath;
        }

        /// <summary>
        /// Both this and PDMServerSystemConfigurationPath resolve to the current user's local
        /// application data folder.
        /// </summary>
        public static String PDMServerDefaultDataPath
        {
            get
            {
                return Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            }
        }

        public static String PDMServerSystemConfigurationPath
        {
            get
            {
                return Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            }
        }
    }
}
