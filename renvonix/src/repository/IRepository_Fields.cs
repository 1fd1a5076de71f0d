using System;

namespace com.renvonix.repository
{
	
	/// <summary>An object containing constants for property option masks. </summary>
	public struct IRepository_Fields
	{
		
		/// <summary>This option mask is used when applying an ACL recursively.
		/// 
		/// </summary>
		public const int POLICY_APPLY_RECURSIVELY = 0x01;
		
		/// <summary>This option mask is used when applying ACL to existing entries.
		/// 
		/// </summary>
		public const int POLICY_APPLY_TO_EXISTING = 0x02;
		
		/// <summary>This option mask is used when applying ACL by combining the existing entries. 
		/// 
		/// </summary>
		public const int POLICY_COMBINE_WITH_EXISTING = 0x04;
		
		
		/// <summary>
		/// Property key strings; changing one breaks lookups of properties already stored under the
		/// old name.
		/// </summary>
		public const string PROPERTY_VERSION_TIMESTAMP = "Version_Timestamp";

		public const string PROPERTY_VERSION_AUTHOR = "Version_Author";

		public const string PROPERTY_VERSION_COMMENT = "Version_Comment";

        public const string PROPERTY_VERSION_CONSTITUENTS = "constituents";

        public const string PROPERTY_TOTAL_SIZE = "TotalSize";

        public const string PROPERTY_TRANSFER_SIZE = "TransferSize";

        public const string PROPERTY_RECYCLEBIN_ORIGINAL_LOCATION = "RecycleBin_OriginalLocation";

        public const string PROPERTY_RECYCLEBIN_TIME_OF_DELETION = "RecycleBin_DeleteTime";

        public const string PROPERTY_RECYCLEBIN_SIZE_IN_BYTES = "RecycleBin_SizeInBytes";

        public const string PROPERTY_RECYCLEBIN_COLLECTION_PATH = "RecycleBin_CollectionPath";

		public const string PROPERTY_LABEL_ID = "Label_ID";

		public const string PROPERTY_LABEL_TEXT = "Label_Text";

        public const string PROPERTY_LABEL_VERSION_NUMBER = "Label_VersionNumber";

		public const string PROPERTY_LABEL_TIMESTAMP = "Label_Timestamp";

		public const string PROPERTY_LABEL_AUTHOR = "Label_Author";

		public const string PROPERTY_NOTE_ID = "Note_ID";

		public const string PROPERTY_NOTE_TEXT = "Note_Text";

		public const string PROPERTY_NOTE_SUBJECT = "Note_Subject";

		public const string PROPERTY_NOTE_TIMESTAMP = "Note_Timestamp";

		public const string PROPERTY_NOTE_AUTHOR = "Note_Author";
		
		/// Permission Attribute/property constants, can be used when prop method getAddedProperties 
		public const string PROPERTY_LOCK_USER = "LockUserID";		// ITEM_LAST_LOCKED_BY
		public const string PROPERTY_LOCK_DATE = "LockDate";			// ITEM_LAST_LOCKED_DATE
        
		//The secure_object_type property.
		public const string PROPERTY_SECURE_OBJECT_TYPE = "secureObjectType";
        public const string PROPERTY_CHECKED_OUT_VERSION = "Checked_Out_Version";
        //Dates and Authors

        public const string PROPERTY_CREATION_TIME = "Creation_Time";
        public const string PROPERTY_CREATION_AUTHOR = "Creation_Author";
        public const string PROPERTY_LAST_MODIFICATION_TIME = "Last_Modification_Time";
        public const string PROPERTY_LAST_MODIFICATION_AUTHOR = "Last_Modification_Author";
        public const string PROPERTY_LAST_ACCESSED_TIME = "Last_Accessed_Time";
        public const string PROPERTY_LAST_ACCESSED_AUTHOR = "Last_Accessed_Author";

        public const System.String ISTREAM_TP_CONSTITUENTS_DATA = "TP_CONSTITUENTS_DATA";

		
		/// <summary>Localized folder name of the recycle bin.
		/// </summary>
		public static readonly System.String RECYCLE_BIN_FOLDER = com.renvonix.executive.locale.LString.getLocalizedString("RECYCLE_BIN_ID");
	}

}
