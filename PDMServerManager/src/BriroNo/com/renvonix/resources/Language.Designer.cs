namespace BriroNo.com.renvonix.resources {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    // Этот класс создан автоматически класом StronglyTypedResourceBuilder
    // с помощью такого средства как ResGen или Visual Studio.
    // Для добавления или удаления члена измените файл .ResX, а затем перезапустите ResGen
    // с параметром /str или перестройте свой проект VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Language {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Language() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("BriroNo.com.renvonix.resources.Language", typeof(Language).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Перезаписывает свойство CurrentUICulture текущего потока для всех
        ///   обращений к ресурсу с помощью этого класса ресурса со строгой типизацией.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string ABOUT_DIALOG_TITLE {
            get {
                return ResourceManager.GetString("ABOUT_DIALOG_TITLE", resourceCulture);
            }
        }
        
        internal static string ABOUT_MENU_ITEM {
            get {
                return ResourceManager.GetString("ABOUT_MENU_ITEM", resourceCulture);
            }
        }
        
        internal static string RENVONIX_HELP_NOT_AVAILABLE {
            get {
                return ResourceManager.GetString("RENVONIX_HELP_NOT_AVAILABLE", resourceCulture);
            }
        }
        
        internal static string ANOTHER_INSTANCE_ERROR {
            get {
                return ResourceManager.GetString("ANOTHER_INSTANCE_ERROR", resourceCulture);
            }
        }
        
        internal static string APP_TITLE {
            get {
                return ResourceManager.GetString("APP_TITLE", resourceCulture);
            }
        }
        
        internal static string BACKUP_DAILY {
            get {
                return ResourceManager.GetString("BACKUP_DAILY", resourceCulture);
            }
        }
        
        internal static string BACKUP_LOCATION_NOT_SET {
            get {
                return ResourceManager.GetString("BACKUP_LOCATION_NOT_SET", resourceCulture);
            }
        }

        internal static string BACKUP_LOCATION_PAGE_LABEL_TEXT {
            get {
                return ResourceManager.GetString("BACKUP_LOCATION_PAGE_LABEL_TEXT", resourceCulture);
            }
        }
        
        internal static string BACKUP_LOCATION_PAGE_LOCATION_DESCRIPTION {
            get {
                return ResourceManager.GetString("BACKUP_LOCATION_PAGE_LOCATION_DESCRIPTION", resourceCulture);
            }
        }
        
        internal static string BACKUP_LOCATION_PAGE_TITLE {
            get {
                return ResourceManager.GetString("BACKUP_LOCATION_PAGE_TITLE", resourceCulture);
            }
        }
        
        internal static string BACKUP_LOCATION_PAGE_VALID_LOCATION {
            get {
                return ResourceManager.GetString("BACKUP_LOCATION_PAGE_VALID_LOCATION", resourceCulture);
            }
        }
        
        internal static string BACKUP_SAFE_PAGE_TITLE {
            get {
                return ResourceManager.GetString("BACKUP_SAFE_PAGE_TITLE", resourceCulture);
            }
        }
        
        internal static string BACKUP_SAFE_SUCCESS {
            get {
                return ResourceManager.GetString("BACKUP_SAFE_SUCCESS", resourceCulture);
            }
        }
        
        internal static string BACKUPS_LOCATION {
            get {
                return ResourceManager.GetString("BACKUPS_LOCATION", resourceCulture);
            }
        }
        
        internal static string BROWSE_BUTTON_TEXT {
            get {
                return ResourceManager.GetString("BROWSE_BUTTON_TEXT", resourceCulture);
            }
        }

        internal static string CANCEL_BUTTON_TEXT {
            get {
                return ResourceManager.GetString("CANCEL_BUTTON_TEXT", resourceCulture);
            }
        }
        
        internal static string CHANGE_BUTTON_TEXT {
            get {
                return ResourceManager.GetString("CHANGE_BUTTON_TEXT", resourceCulture);
            }
        }
        
        internal static string CHANGE_LANGUAGE_PAGE_LABEL {
            get {
                return ResourceManager.GetString("CHANGE_LANGUAGE_PAGE_LABEL", resourceCulture);
            }
        }
        
        internal static string CHANGE_LANGUAGE_PAGE_TITLE {
            get {
                return ResourceManager.GetString("CHANGE_LANGUAGE_PAGE_TITLE", resourceCulture);
            }
        }
        
        internal static string CMD_BACKUP_LOCATION {
            get {
                return ResourceManager.GetString("CMD_BACKUP_LOCATION", resourceCulture);
            }
        }
        
        internal static string CMD_BACKUP_NOW {
            get {
                return ResourceManager.GetString("CMD_BACKUP_NOW", resourceCulture);
            }
        }
        
        internal static string CMD_CHANGE_DATA_LOCATION {
            get {
                return ResourceManager.GetString("CMD_CHANGE_DATA_LOCATION", resourceCulture);
            }
        }
        
        internal static string CMD_CHANGE_LANGUAGE {
            get {
                return ResourceManager.GetString("CMD_CHANGE_LANGUAGE", resourceCulture);
            }
        }
        
        internal static string CMD_CREATE_NEW_SAFE {
            get {
                return ResourceManager.GetString("CMD_CREATE_NEW_SAFE", resourceCulture);
            }
        }
        
        internal static string CMD_CREATE_SERVICE_TITLE {
            get {
                return ResourceManager.GetString("CMD_CREATE_SERVICE_TITLE", resourceCulture);
            }
        }
        
        internal static string CMD_DEACTIVATE_SAFE {
            get {
                return ResourceManager.GetString("CMD_DEACTIVATE_SAFE", resourceCulture);
            }
        }
        
        internal static string CMD_DELETE_SAFE {
            get {
                return ResourceManager.GetString("CMD_DELETE_SAFE", resourceCulture);
            }
        }
        
        internal static string CMD_DELETE_SERVICE_TITLE {
            get {
                return ResourceManager.GetString("CMD_DELETE_SERVICE_TITLE", resourceCulture);
            }
        }
        
        internal static string CMD_EXPORT_METADATA {
            get {
                return ResourceManager.GetString("CMD_EXPORT_METADATA", resourceCulture);
            }
        }
        
        internal static string CMD_REACTIVATE_SAFE {
            get {
                return ResourceManager.GetString("CMD_REACTIVATE_SAFE", resourceCulture);
            }
        }
        
        internal static string CMD_RESTART_SERVER {
            get {
                return ResourceManager.GetString("CMD_RESTART_SERVER", resourceCulture);
            }
        }
        
        internal static string CMD_RESTORE_SAFE {
            get {
                return ResourceManager.GetString("CMD_RESTORE_SAFE", resourceCulture);
            }
        }
        
        internal static string CMD_START_SERVER {
            get {
                return ResourceManager.GetString("CMD_START_SERVER", resourceCulture);
            }
        }
        
        internal static string CMD_STOP_SERVER {
            get {
                return ResourceManager.GetString("CMD_STOP_SERVER", resourceCulture);
            }
        }
        
        internal static string CMD_UPDATE_CONFIGURATION {
            get {
                return ResourceManager.GetString("CMD_UPDATE_CONFIGURATION", resourceCulture);
            }
        }
        
        internal static string CMD_VALIDATE_DATA_FOLDER {
            get {
                return ResourceManager.GetString("CMD_VALIDATE_DATA_FOLDER", resourceCulture);
            }
        }
        
        internal static string CMD_VALIDATE_PORT_NUMBER {
            get {
                return ResourceManager.GetString("CMD_VALIDATE_PORT_NUMBER", resourceCulture);
            }
        }
        
        internal static string CREATE_NEW_SAFE_DUPLICATE_NAME_MSG {
            get {
                return ResourceManager.GetString("CREATE_NEW_SAFE_DUPLICATE_NAME_MSG", resourceCulture);
            }
        }
        
        internal static string CREATE_NEW_SAFE_FAILURE_MSG {
            get {
                return ResourceManager.GetString("CREATE_NEW_SAFE_FAILURE_MSG", resourceCulture);
            }
        }
        
        internal static string CREATE_NEW_SAFE_INVALID_METADATA_FILE {
            get {
                return ResourceManager.GetString("CREATE_NEW_SAFE_INVALID_METADATA_FILE", resourceCulture);
            }
        }

        internal static string CREATE_NEW_SAFE_LABEL {
            get {
                return ResourceManager.GetString("CREATE_NEW_SAFE_LABEL", resourceCulture);
            }
        }
        
        internal static string CREATE_NEW_SAFE_NAME_INVALID_MSG {
            get {
                return ResourceManager.GetString("CREATE_NEW_SAFE_NAME_INVALID_MSG", resourceCulture);
            }
        }
        
        internal static string CREATE_NEW_SAFE_PAGE_LOCATION_DESCRIPTION {
            get {
                return ResourceManager.GetString("CREATE_NEW_SAFE_PAGE_LOCATION_DESCRIPTION", resourceCulture);
            }
        }
        
        internal static string CREATE_NEW_SAFE_PAGE_TITLE {
            get {
                return ResourceManager.GetString("CREATE_NEW_SAFE_PAGE_TITLE", resourceCulture);
            }
        }
        
        internal static string CREATE_NEW_SAFE_SUCCESS_IMPORT_METADATA_FAILED {
            get {
                return ResourceManager.GetString("CREATE_NEW_SAFE_SUCCESS_IMPORT_METADATA_FAILED", resourceCulture);
            }
        }
        
        internal static string CREATE_NEW_SAFE_SUCCESS_MSG {
            get {
                return ResourceManager.GetString("CREATE_NEW_SAFE_SUCCESS_MSG", resourceCulture);
            }
        }
        
        internal static string CREATE_NEW_SAFE_TEMP_METADATA_FILE_FAILED {
            get {
                return ResourceManager.GetString("CREATE_NEW_SAFE_TEMP_METADATA_FILE_FAILED", resourceCulture);
            }
        }
        
        internal static string CREATE_NEW_SAFE_WARNING_MSG {
            get {
                return ResourceManager.GetString("CREATE_NEW_SAFE_WARNING_MSG", resourceCulture);
            }
        }
        
        internal static string DAILY {
            get {
                return ResourceManager.GetString("DAILY", resourceCulture);
            }
        }
        
        internal static string DATA_LOCATION_LABEL {
            get {
                return ResourceManager.GetString("DATA_LOCATION_LABEL", resourceCulture);
            }
        }
        
        internal static string DAYS {
            get {
                return ResourceManager.GetString("DAYS", resourceCulture);
            }
        }
        
        internal static string DEACTIVATE_SAFE_CONFIRM_MSG {
            get {
                return ResourceManager.GetString("DEACTIVATE_SAFE_CONFIRM_MSG", resourceCulture);
            }
        }
        
        internal static string DEACTIVATE_SAFE_ERROR_MSG {
            get {
                return ResourceManager.GetString("DEACTIVATE_SAFE_ERROR_MSG", resourceCulture);
            }
        }
        
        internal static string DEACTIVATE_SAFE_PAGE_TITLE {
            get {
                return ResourceManager.GetString("DEACTIVATE_SAFE_PAGE_TITLE", resourceCulture);
            }
        }
        
        internal static string DEACTIVATE_SAFE_SUCCESS_MSG {
            get {
                return ResourceManager.GetString("DEACTIVATE_SAFE_SUCCESS_MSG", resourceCulture);
            }
        }
        
        internal static string DEACTIVATE_SAFE_SUCCESS_RESTART_MSG {
            get {
                return ResourceManager.GetString("DEACTIVATE_SAFE_SUCCESS_RESTART_MSG", resourceCulture);
            }
        }
        
        internal static string DELETE_SAFE_CONFIRM_MSG {
            get {
                return ResourceManager.GetString("DELETE_SAFE_CONFIRM_MSG", resourceCulture);
            }
        }
        
        internal static string DELETE_SAFE_ERROR_MSG {
            get {
                return ResourceManager.GetString("DELETE_SAFE_ERROR_MSG", resourceCulture);
            }
        }
        
        internal static string DELETE_SAFE_PAGE_TITLE {
            get {
                return ResourceManager.GetString("DELETE_SAFE_PAGE_TITLE", resourceCulture);
            }
        }
        
        internal static string DELETE_SAFE_SUCCESS_MSG {
            get {
                return ResourceManager.GetString("DELETE_SAFE_SUCCESS_MSG", resourceCulture);
            }
        }
        
        internal static string ELLIPSE {
            get {
                return ResourceManager.GetString("ELLIPSE", resourceCulture);
            }
        }
        
        internal static string ERROR {
            get {
                return ResourceManager.GetString("ERROR", resourceCulture);
            }
        }
        
        internal static string ERROR_TITLE {
            get {
                return ResourceManager.GetString("ERROR_TITLE", resourceCulture);
            }
        }
        
        internal static string EXPORT_METADATA_PAGE_TITLE {
            get {
                return ResourceManager.GetString("EXPORT_METADATA_PAGE_TITLE", resourceCulture);
            }
        }
        
        internal static string EXPORTMETADATA_FILE_ALREADY_EXISTS_REPLACE_MSG {
            get {
                return ResourceManager.GetString("EXPORTMETADATA_FILE_ALREADY_EXISTS_REPLACE_MSG", resourceCulture);
            }
        }
        
        internal static string EXPORTMETADATA_FILE_EXPORTED {
            get {
                return ResourceManager.GetString("EXPORTMETADATA_FILE_EXPORTED", resourceCulture);
            }
        }
        
        internal static string EXPORTMETADATA_INVALID_FILENAME {
            get {
                return ResourceManager.GetString("EXPORTMETADATA_INVALID_FILENAME", resourceCulture);
            }
        }
        
        internal static string EXPORTMETADATA_INVALID_SAFE_CONTENT_PATH {
            get {
                return ResourceManager.GetString("EXPORTMETADATA_INVALID_SAFE_CONTENT_PATH", resourceCulture);
            }
        }
        
        internal static string FRIDAY {
            get {
                return ResourceManager.GetString("FRIDAY", resourceCulture);
            }
        }
        
        internal static string HELP_ID_SCHEDULE_BACKUP {
            get {
                return ResourceManager.GetString("HELP_ID_SCHEDULE_BACKUP", resourceCulture);
            }
        }
        
        internal static string HELP_MENU_ITEM {
            get {
                return ResourceManager.GetString("HELP_MENU_ITEM", resourceCulture);
            }
        }
        
        internal static string HIDE_CONSOLE {
            get {
                return ResourceManager.GetString("HIDE_CONSOLE", resourceCulture);
            }
        }
        
        internal static string LAST {
            get {
                return ResourceManager.GetString("LAST", resourceCulture);
            }
        }
        
        internal static string LAST_MONTH_DAY {
            get {
                return ResourceManager.GetString("LAST_MONTH_DAY", resourceCulture);
            }
        }
        
        internal static string MONDAY {
            get {
                return ResourceManager.GetString("MONDAY", resourceCulture);
            }
        }
        
        internal static string MONTHDAYS {
            get {
                return ResourceManager.GetString("MONTHDAYS", resourceCulture);
            }
        }
        
        internal static string MONTHLY {
            get {
                return ResourceManager.GetString("MONTHLY", resourceCulture);
            }
        }
        
        internal static string MONTHS {
            get {
                return ResourceManager.GetString("MONTHS", resourceCulture);
            }
        }
        
        internal static string OK_BUTTON_TEXT {
            get {
                return ResourceManager.GetString("OK_BUTTON_TEXT", resourceCulture);
            }
        }
        
        internal static string PDM_SERVER {
            get {
                return ResourceManager.GetString("PDM_SERVER", resourceCulture);
            }
        }
        
        internal static string PDM_SERVER_CONFIG_CONTENT_PATH_DESCRIPTION {
            get {
                return ResourceManager.GetString("PDM_SERVER_CONFIG_CONTENT_PATH_DESCRIPTION", resourceCulture);
            }
        }
        
        internal static string PDM_SERVER_CONFIG_TITLE {
            get {
                return ResourceManager.GetString("PDM_SERVER_CONFIG_TITLE", resourceCulture);
            }
        }
        
        internal static string PDM_SERVER_DATA_LOCATION_CONFIGURED_SUCCESS {
            get {
                return ResourceManager.GetString("PDM_SERVER_DATA_LOCATION_CONFIGURED_SUCCESS", resourceCulture);
            }
        }
        
        internal static string PDM_SERVER_DATA_LOCATION_CONFIGURED_SUCCESS_START_SERVER {
            get {
                return ResourceManager.GetString("PDM_SERVER_DATA_LOCATION_CONFIGURED_SUCCESS_START_SERVER", resourceCulture);
            }
        }
        
        internal static string PDM_SERVER_MANAGER {
            get {
                return ResourceManager.GetString("PDM_SERVER_MANAGER", resourceCulture);
            }
        }
        
        internal static string PDM_SERVER_RESTART_TITLE {
            get {
                return ResourceManager.GetString("PDM_SERVER_RESTART_TITLE", resourceCulture);
            }
        }
        
        internal static string PDM_SERVER_SHUT_DOWN_WARNING {
            get {
                return ResourceManager.GetString("PDM_SERVER_SHUT_DOWN_WARNING", resourceCulture);
            }
        }
        
        internal static string PDM_SERVER_START_TITLE {
            get {
                return ResourceManager.GetString("PDM_SERVER_START_TITLE", resourceCulture);
            }
        }
        
        internal static string PDM_SERVER_STOP_TITLE {
            get {
                return ResourceManager.GetString("PDM_SERVER_STOP_TITLE", resourceCulture);
            }
        }
        
        internal static string PROGRAM_BUILD {
            get {
                return ResourceManager.GetString("PROGRAM_BUILD", resourceCulture);
            }
        }

        internal static string PROGRAM_VERSION {
            get {
                return ResourceManager.GetString("PROGRAM_VERSION", resourceCulture);
            }
        }
        
        internal static string QUIT {
            get {
                return ResourceManager.GetString("QUIT", resourceCulture);
            }
        }
        
        internal static string QUIT_MSG {
            get {
                return ResourceManager.GetString("QUIT_MSG", resourceCulture);
            }
        }
        
        internal static string REACTIVATE_SAFE_CONFIRM_MSG {
            get {
                return ResourceManager.GetString("REACTIVATE_SAFE_CONFIRM_MSG", resourceCulture);
            }
        }
        
        internal static string REACTIVATE_SAFE_ERROR_MSG {
            get {
                return ResourceManager.GetString("REACTIVATE_SAFE_ERROR_MSG", resourceCulture);
            }
        }
        
        internal static string REACTIVATE_SAFE_PAGE_TITLE {
            get {
                return ResourceManager.GetString("REACTIVATE_SAFE_PAGE_TITLE", resourceCulture);
            }
        }
        
        internal static string REACTIVATE_SAFE_SUCCESS_MSG {
            get {
                return ResourceManager.GetString("REACTIVATE_SAFE_SUCCESS_MSG", resourceCulture);
            }
        }
        
        internal static string REACTIVATE_SAFE_SUCCESS_RESTART_MSG {
            get {
                return ResourceManager.GetString("REACTIVATE_SAFE_SUCCESS_RESTART_MSG", resourceCulture);
            }
        }
        
        internal static string RESTORE_SAFE_ACTIVE_TARGET_SAFE_FOUND_WARNING {
            get {
                return ResourceManager.GetString("RESTORE_SAFE_ACTIVE_TARGET_SAFE_FOUND_WARNING", resourceCulture);
            }
        }
        
        internal static string RESTORE_SAFE_BACKUP_FILE_VERSION_HIGHER_ERROR_MSG {
            get {
                return ResourceManager.GetString("RESTORE_SAFE_BACKUP_FILE_VERSION_HIGHER_ERROR_MSG", resourceCulture);
            }
        }
        
        internal static string RESTORE_SAFE_CHOOSE_BACKUP_MSG {
            get {
                return ResourceManager.GetString("RESTORE_SAFE_CHOOSE_BACKUP_MSG", resourceCulture);
            }
        }
        
        internal static string RESTORE_SAFE_CONFIRM_MSG {
            get {
                return ResourceManager.GetString("RESTORE_SAFE_CONFIRM_MSG", resourceCulture);
            }
        }
        
        internal static string RESTORE_SAFE_FAILED_RESTORE_FROM_TEMP_BACKUP {
            get {
                return ResourceManager.GetString("RESTORE_SAFE_FAILED_RESTORE_FROM_TEMP_BACKUP", resourceCulture);
            }
        }
        
        internal static string RESTORE_SAFE_FAILED_RESTORE_FROM_TEMP_BACKUP_FAILED {
            get {
                return ResourceManager.GetString("RESTORE_SAFE_FAILED_RESTORE_FROM_TEMP_BACKUP_FAILED", resourceCulture);
            }
        }
        
        internal static string RESTORE_SAFE_INVALID_BACKUP_FILE {
            get {
                return ResourceManager.GetString("RESTORE_SAFE_INVALID_BACKUP_FILE", resourceCulture);
            }
        }
        
        internal static string RESTORE_SAFE_OK_BUTTON {
            get {
                return ResourceManager.GetString("RESTORE_SAFE_OK_BUTTON", resourceCulture);
            }
        }
        
        internal static string RESTORE_SAFE_PAGE_COLUMN_BACKUP_DATE_TIME {
            get {
                return ResourceManager.GetString("RESTORE_SAFE_PAGE_COLUMN_BACKUP_DATE_TIME", resourceCulture);
            }
        }
        
        internal static string RESTORE_SAFE_PAGE_COLUMN_BACKUP_NAME {
            get {
                return ResourceManager.GetString("RESTORE_SAFE_PAGE_COLUMN_BACKUP_NAME", resourceCulture);
            }
        }
        
        internal static string RESTORE_SAFE_PAGE_TITLE {
            get {
                return ResourceManager.GetString("RESTORE_SAFE_PAGE_TITLE", resourceCulture);
            }
        }
        
        internal static string RESTORE_SAFE_SERVER_START_PROMPT_MSG {
            get {
                return ResourceManager.GetString("RESTORE_SAFE_SERVER_START_PROMPT_MSG", resourceCulture);
            }
        }
        
        internal static string RESTORE_SAFE_SUCCESS {
            get {
                return ResourceManager.GetString("RESTORE_SAFE_SUCCESS", resourceCulture);
            }
        }
        
        internal static string RESTORE_SAFE_TARGET_SAFE_FOUND_WARNING {
            get {
                return ResourceManager.GetString("RESTORE_SAFE_TARGET_SAFE_FOUND_WARNING", resourceCulture);
            }
        }
        
        internal static string RESTORE_SAFE_TEMP_BACKUP_FAILURE_WARNING {
            get {
                return ResourceManager.GetString("RESTORE_SAFE_TEMP_BACKUP_FAILURE_WARNING", resourceCulture);
            }
        }
        
        internal static string RETAIN_DAILY {
            get {
                return ResourceManager.GetString("RETAIN_DAILY", resourceCulture);
            }
        }
        
        internal static string RETAIN_MONTHS {
            get {
                return ResourceManager.GetString("RETAIN_MONTHS", resourceCulture);
            }
        }
        
        internal static string RETAIN_WEEKLY {
            get {
                return ResourceManager.GetString("RETAIN_WEEKLY", resourceCulture);
            }
        }
        
        internal static string RETNETION_POLICY {
            get {
                return ResourceManager.GetString("RETNETION_POLICY", resourceCulture);
            }
        }
        
        internal static string SAFE_LABEL {
            get {
                return ResourceManager.GetString("SAFE_LABEL", resourceCulture);
            }
        }
        
        internal static string SAFE_LIST_VIEW_COLUMN_SAFE_NAME {
            get {
                return ResourceManager.GetString("SAFE_LIST_VIEW_COLUMN_SAFE_NAME", resourceCulture);
            }
        }
        
        internal static string SAFE_LIST_VIEW_COLUMN_SAFE_STATE {
            get {
                return ResourceManager.GetString("SAFE_LIST_VIEW_COLUMN_SAFE_STATE", resourceCulture);
            }
        }
        
        internal static string SAFE_NAME {
            get {
                return ResourceManager.GetString("SAFE_NAME", resourceCulture);
            }
        }
        
        internal static string SATURDAY {
            get {
                return ResourceManager.GetString("SATURDAY", resourceCulture);
            }
        }
        
        internal static string SCHEDULE_BACKUPS {
            get {
                return ResourceManager.GetString("SCHEDULE_BACKUPS", resourceCulture);
            }
        }
        
        internal static string SCHEDULE_BACKUPS_MENU_ITEM {
            get {
                return ResourceManager.GetString("SCHEDULE_BACKUPS_MENU_ITEM", resourceCulture);
            }
        }
        
        internal static string SERVER_NO_SERVICE {
            get {
                return ResourceManager.GetString("SERVER_NO_SERVICE", resourceCulture);
            }
        }

        internal static string SERVER_NOT_FOUND {
            get {
                return ResourceManager.GetString("SERVER_NOT_FOUND", resourceCulture);
            }
        }
        
        internal static string SERVER_OFFLINE {
            get {
                return ResourceManager.GetString("SERVER_OFFLINE", resourceCulture);
            }
        }
        
        internal static string SERVER_RUNNING {
            get {
                return ResourceManager.GetString("SERVER_RUNNING", resourceCulture);
            }
        }
        
        internal static string SERVER_STATUS_LABEL {
            get {
                return ResourceManager.GetString("SERVER_STATUS_LABEL", resourceCulture);
            }
        }
        
        internal static string SHOW_CONSOLE {
            get {
                return ResourceManager.GetString("SHOW_CONSOLE", resourceCulture);
            }
        }
        
        internal static string START {
            get {
                return ResourceManager.GetString("START", resourceCulture);
            }
        }
        
        internal static string SUNDAY {
            get {
                return ResourceManager.GetString("SUNDAY", resourceCulture);
            }
        }
        
        internal static string THURSDAY {
            get {
                return ResourceManager.GetString("THURSDAY", resourceCulture);
            }
        }
        
        internal static string TOOLS_MENU_TITLE {
            get {
                return ResourceManager.GetString("TOOLS_MENU_TITLE", resourceCulture);
            }
        }
        
        internal static string TUESDAY {
            get {
                return ResourceManager.GetString("TUESDAY", resourceCulture);
            }
        }
        
        internal static string WEDNESDAY {
            get {
                return ResourceManager.GetString("WEDNESDAY", resourceCulture);
            }
        }
        
        internal static string WEEKDAYS {
            get {
                return ResourceManager.GetString("WEEKDAYS", resourceCulture);
            }
        }
        
        internal static string WEEKLY {
            get {
                return ResourceManager.GetString("WEEKLY", resourceCulture);
            }
        }
        
        internal static string WEEKS {
            get {
                return ResourceManager.GetString("WEEKS", resourceCulture);
            }
        }
    }
}
