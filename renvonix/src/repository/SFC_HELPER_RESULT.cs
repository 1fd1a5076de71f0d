namespace com.renvonix.repository
{
	using com.renvonix.net;
	/// <summary>
	/// Result codes from the archive helper; SFC_OK is zero and every other value is a failure, so
	/// callers can test for non-zero.
	/// </summary>
	public enum SFC_HELPER_RESULT
	{
		SFC_OK = 0,
		SFC_UNKNOWN_ERROR = 1,
		// compression errors
		SFC_COMPRESSING_ERROR = 2,
		SFC_DELETE_SOURCE_FILES_ERROR = 3,
		// manifest
		SFC_WRITE_MANIFEST_ERROR = 4,
		SFC_CREATE_MANIFEST_ERROR = 5,
		SFC_READ_MANIFEST_ERROR = 6,
		SFC_MISSING_MANIFEST_ERROR = 7,
		// file and archive issues
		SFC_MISSING_FILE_ERROR = 8,
		SFC_MISSING_ITEM_ERROR = 9,
		SFC_RESTORE_ITEM_ERROR = 10,
		// file or folder overwrite while restoring an archive
		SFC_RESTORE_OVERWRITE_ERROR = 11,
		SFC_CORRUPT_ARCHIVE_ERROR = 12,
		SFC_ARCHIVE_OPEN_ERROR = 13,
		SFC_FILE_DATE_TIME_MATCH_ERROR = 14,
		SFC_MANIFEST_DELETE_ERROR = 15,
		// restore file or folder is locked by some other process
		SFC_RESTORE_LOCKED_ERROR = 16,
		/// <summary>
		/// Highest defined code; new codes go after it so existing numeric values stay stable.
		/// </summary>
		SFC_RESTORE_MAX_PATH_EXCEEDED = 17
	}
}
