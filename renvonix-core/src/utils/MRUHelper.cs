/*
 * Keeps a per-user list of recently used files, plus other remembered settings, in the Windows
 * registry. The constructor opens a per-user key and copies values from the older list key the
 * first time the newer key is missing. It also opens a second key for the other settings. List
 * entries are values named "file1", "file2" and so on, with "file1" the newest; each holds a
 * display name and an actual name joined by DELIMITOR. Adding moves an entry to the top and
 * deleting shifts later entries up. Both then rebuild the filtered index list that the
 * position-based getters read, and send RECENT_FILES_MODIFIED to observers.
 */
using System;
using Microsoft.Win32;
using com.renvonix.executive.locale;

namespace com.renvonix.utils
{
	/// <summary>
	/// Change notices reach observers through the inherited noteChanges, which addMRUFile and
	/// deleteMruEntry call after each list change.
	/// </summary>
	public class MRUHelper : ExtendedObservable
	{
		/// <summary>
		/// Counts every value under the list key, so it equals the number of entries only while
		/// that key holds nothing but the "fileN" values.
		/// </summary>
		public virtual int ActualMRUCount
		{
			get
			{
				lock (this)
				{
					return mruKey.ValueCount;
				}
			}

		}
		public virtual int DrawingBlankIndex
		{
			get
			{
				lock (this)
				{
                    // Value names are scanned case-insensitively before reading, so a missing
                    // value yields 0 rather than null; a value stored with a non-int type also
                    // yields 0.
                    foreach (string valueName in othersKey.GetValueNames())
                    {
                        if (valueName.ToUpper().Equals(DRAWING_BLANK_INDEX.ToUpper()))
                        {
							object value = othersKey.GetValue(DRAWING_BLANK_INDEX);
							if (value is int)
							{
								return (int)value;
							}
						}
                    }
					return 0;
				}
			}

		}
		public virtual bool DrawingUseBlank
		{
			get
			{
				lock (this)
				{
                    foreach (string valueName in othersKey.GetValueNames())
                    {
                        if (valueName.Equals(DRAWING_USE_BLANK, StringComparison.InvariantCultureIgnoreCase))
                        {
							// SetValue stores a bool as its string form, so the stored text is
							// compared with true.ToString() ignoring case.
							return true.ToString().Equals(othersKey.GetValue(DRAWING_USE_BLANK).ToString(), StringComparison.InvariantCultureIgnoreCase);
						}
					}
					return false;
				}
			}

		}
		public virtual bool BOMUseCustomTemplate
		{
			get
			{
				lock (this)
				{
                    foreach (string valueName in othersKey.GetValueNames())
                    {
                        if (valueName.Equals(BOM_USE_CUSTOM_TEMPLATE, StringComparison.InvariantCultureIgnoreCase))
                        {
							return true.ToString().Equals(othersKey.GetValue(BOM_USE_CUSTOM_TEMPLATE).ToString(), StringComparison.InvariantCultureIgnoreCase);
						}
					}
					return false;
				}
			}

		}
		public virtual string BOMTemplateMRU
		{
			get
			{
				lock (this)
				{
                    foreach (string valueName in othersKey.GetValueNames())
                    {
                        if (valueName.Equals(BOM_TEMPLATE_MRU, StringComparison.InvariantCultureIgnoreCase))
                        {
							object value = othersKey.GetValue(BOM_TEMPLATE_MRU);
							if (value is string)
							{
								return (string)value;
							}
						}
					}
					// Returns an empty string when nothing is stored, whereas
					// getDrawingTemplateMRU returns null in that case.
					return string.Empty;
				}
			}

		}
		public virtual NameValuePair[] MRUList
		{
			get
			{
				lock (this)
				{
                    // Size is the smaller of the stored count and the cap; for example, 12 stored
                    // values with MaxMRUCount 10 give 10 pairs.
                    NameValuePair[] nvPairs = new NameValuePair[System.Math.Min(mruKey.ValueCount, numMRUEntries)];
                    for (int i = 1; i <= nvPairs.Length; i++)
                    {
						string entry = mruKey.GetValue("file" + i.ToString()).ToString();
						// Both names come through the filtered index list, so pair i is the i-th
						// entry that passed the filter. When fewer entries pass than the array
						// holds, the later pairs get null names.
						string displayName = getDisplayName(i);
						string actualName = getActualName(i);

						nvPairs[i-1] = new NameValuePair(displayName, actualName);
					}
                    return nvPairs;
				}
			}
		}

		/// <summary>
		/// Rebuilds the map from a 1-based visible position to the raw "fileN" number. Slot 0 holds
		/// a placeholder so that position 1 lands on element 1. For example, with three entries of
		/// which only file1 and file3 pass, the list becomes [0, 1, 3], and position 2 reads
		/// "file3".
		/// </summary>
		public virtual void updateFilteredMruList()
		{
			if (filteredMRUEntryIndexList == null)
			{
				filteredMRUEntryIndexList = new System.Collections.Generic.List<int>();
			}
			filteredMRUEntryIndexList.Clear();
			filteredMRUEntryIndexList.Add(0);

			for (int index = 1; index <= ActualMRUCount; index++)
			{
				string value = mruKey.GetValue("file" + index.ToString()).ToString();
				string mruReference = string.Empty;
				// Splits at the last delimiter, so the reference part may itself contain the
				// delimiter.
				if (value.LastIndexOf(DELIMITOR) != -1)
				{
					mruReference = value.Substring(0, value.LastIndexOf(DELIMITOR));
				}
				// With no delimiter, LastIndexOf gives -1, so the name starts at 0 and is the
				// whole value while the reference stays empty.
				string mruName = value.Substring(value.LastIndexOf(DELIMITOR) + 1, value.Length - (value.LastIndexOf(DELIMITOR) + 1));

				// A null filter accepts every entry.
				if (filterMRU == null || filterMRU(mruReference, mruName))
				{
					filteredMRUEntryIndexList.Add(index);
				}
			}
		}

		public virtual int MaxMRUCount
		{
			get
			{
				lock (this)
				{
					return numMRUEntries;
				}
			}
            
			set
			{
				lock (this)
				{
					// Caps the value at MAX_MRUITEMS; for example, 50 becomes 30, while smaller
					// values, including zero, pass unchanged.
					numMRUEntries = (int)System.Math.Min(MAX_MRUITEMS, value);
				}
			}
		}
		/// <summary>
		/// Returns the live key, so writes made through it skip the filtered-list rebuild and the
		/// change notice.
		/// </summary>
		public virtual RegistryKey MRUKey
		{
			get
			{
				lock (this)
				{
					return mruKey;
				}
			}

		}
		public const string LAST_SAVE_FILE_FOLDER_REFERENCE = "lastSaveFileFolderReference";
		public const string LAST_OPEN_FILE_FOLDER_REFERENCE = "lastOpenFileFolderReference";
		public const string LAST_SAVE_REPOSITORY_FOLDER_REFERENCE = "lastSaveRepositoryFolderReference";
		public const string LAST_OPEN_REPOSITORY_FOLDER_REFERENCE = "lastOpenRepositoryFolderReference";
		public const string LAST_SAVE_TAB = "lastSaveTab";
		public const string LAST_OPEN_TAB = "lastOpenTab";
		public const string LAST_IMPORT_FOLDER_REFERENCE = "lastImportFolderReference";
		public const string LAST_EXPORT_FOLDER_REFERENCE = "lastExportFolderReference";
		public const string LAST_INSERTSURFACE_FOLDER_REFERENCE = "lastInsertSurfaceFolderReference";
		public const string LAST_INSERT_NODE_FROM_FILE = "lastInsertNodeFromFile";
		public const string LAST_PDF_PUBLISH_FOLDER_REFERENCE = "lastPDFPublishFolderReference";
		public const string LAST_PDF_PUBLISH_FILE_NAME = "lastPDFPublishFileNameReference";
		public const string LAST_PDF_LOGO_IMAGE_FILE_REFERENCE = "lastPDFLogoImageFileReference";
		public const string LAST_PDF_IMAGE_TEMPLATE_FILE_REFERENCE = "lastPDFImageTemplateFileReference";
		public const string LAST_HTML_FILE_REFERENCE = "lastHTMLFileReference";
		public const string LAST_DOWNLOADED_FOLDER_REFERENCE = "lastDownloadedFolderReference";

		/// <summary>
		/// Holds only the "fileN" list values; ActualMRUCount and deleteMruEntry rely on its value
		/// count.
		/// </summary>
		private readonly RegistryKey mruKey;
		/// <summary>
		/// Holds the drawing, BOM and free-form settings read and written by the other accessors.
		/// </summary>
		private readonly RegistryKey othersKey;
		/// <summary>
		/// Upper bound on how many existing entries addMRUFile considers when shifting the list.
		/// </summary>
		private int numMRUEntries;
		private System.Collections.Generic.List<int> filteredMRUEntryIndexList = null;

		public delegate bool FilterMruItem(string mruName, string mruReference);
		private FilterMruItem filterMRU = null;

		/// <summary>
		/// Separates the display name from the actual name. Splitting uses the last occurrence, so
		/// the display name may contain it but the actual name must not.
		/// </summary>
		protected internal static string DELIMITOR = "*";
		public static readonly ObservationAdjective RECENT_FILES_MODIFIED = new ObservationAdjective("Recent Files Modified");

		public MRUHelper(User user)
		{
			RegistryKey user2 = null;
			try
			{
				user2 = ApplicationContext.getRenvonixRegistryKeyFromCurrentUser(false);
			}
			catch (System.Exception re)
			{
				ApplicationContext.logException(re);
			}
			// Settings are kept per user under "User Settings", in a subkey named by the user's
			// ToString.
			RegistryKey renvonixKey = user2.CreateSubKey("User Settings").CreateSubKey(user.ToString());

			//Copy the values of the old MRU key into the new one
			if (renvonixKey.OpenSubKey(MRU_KEY_V2) == null)
			{
				// Because the new key is created here, the copy from the old key runs only once;
				// later starts take the else branch and leave the old values alone.
				this.mruKey = renvonixKey.CreateSubKey(MRU_KEY_V2);
				using (RegistryKey oldMRUKey = renvonixKey.OpenSubKey(MRU_KEY_V1))
				{
					if (oldMRUKey != null)
					{
						foreach (string keyName in oldMRUKey.GetValueNames())
						{
							object value = oldMRUKey.GetValue(keyName);
							mruKey.SetValue(keyName, value);
						}
					}
				}
			}
			else
			{
				this.mruKey = renvonixKey.CreateSubKey(MRU_KEY_V2);
			}

			this.othersKey = renvonixKey.CreateSubKey(OTHER_MRU_VALUES);
			// The cap starts at the stored count, so the list stays near its current size until
			// MaxMRUCount is set. With an empty key and no cap, every add just overwrites file1.
			numMRUEntries = ActualMRUCount;
			// Assigning through the property rather than the field also builds the filtered index
			// list, so the position-based getters work from the start.
			FilterMRU = null;
		}

		/// <summary>
		/// A duplicate is removed by shifting down only the entries above it, which overwrites its
		/// slot. For example, with A, B, C stored, adding B finds it at i=2, sets numFiles to 1,
		/// copies A into file2 and writes B to file1, giving B, A, C.
		/// </summary>
		public virtual void addMRUFile(string displayName, string actualName)
		{
			lock (this)
			{
				string valueToAdd = displayName + DELIMITOR + actualName;
				int numFiles = (int)System.Math.Min(ActualMRUCount, numMRUEntries);
				for (int i = 1; i <= numFiles; i++)
				{
					string thisFile = (string)mruKey.GetValue("file" + i.ToString());
					// The loop bound is rechecked on each pass, so setting numFiles to i-1 ends
					// the scan at the first match. compare is virtual, so a subclass decides what
					// counts as the same entry.
					if (compare(thisFile, valueToAdd))
					{
						numFiles = i - 1;
					}
				}
				// When numFiles is 0 (empty list, zero cap, or the value already in file1),
				// nothing moves and file1 is simply rewritten.
				if (numFiles >= 1 && numFiles <= MAX_MRUITEMS)
				{
					// shift the existing entries down by one, keeping at most MAX_MRUITEMS
					for (int i = System.Math.Min(numFiles, MAX_MRUITEMS - 1); i >= 1; i--)
					{
						// Copies run from the bottom up so each value is read before its slot is
						// overwritten. With 30 entries the loop starts at 29, so file30 takes
						// file29's value and the old file30 is dropped.
						mruKey.SetValue("file" + (i + 1).ToString(), mruKey.GetValue("file" + i.ToString()));
					}
				}
				mruKey.SetValue("file1", valueToAdd);
                // The rebuild comes before the notice so observers reading by position see the new
                // order.
                updateFilteredMruList();
                noteChanges(RECENT_FILES_MODIFIED);
            }
		}

		/// <summary>
		/// index is a raw "fileN" number, not a filtered position. For example, with A, B, C, D
		/// stored, deleting 2 copies C to file2 and D to file3, then removes file4, leaving A, C,
		/// D. With notify false, the filtered list is still rebuilt but no notice is sent.
		/// </summary>
		public virtual void deleteMruEntry(int index, bool notify=true)
		{
			for (int i = index; i <= mruKey.ValueCount; i++)
			{
				if (i + 1 <= mruKey.ValueCount)
				{
					mruKey.SetValue("file" + i.ToString(), mruKey.GetValue("file" + (i + 1).ToString()));
				}
			}
			// The last value's name comes from ValueCount, which assumes the values are numbered
			// contiguously from 1.
			mruKey.DeleteValue("file" + mruKey.ValueCount.ToString());
			updateFilteredMruList();

			if (notify)
			{
				noteChanges(RECENT_FILES_MODIFIED);
			}
		}

		/// <summary>
		/// Turns a visible position into the raw "fileN" number through the filtered list;
		/// positions past the filtered count give null.
		/// </summary>
		private string getMruValue(int index)
		{
			int listIndex = index;
			if (filteredMRUEntryIndexList != null)
			{
				if (index < filteredMRUEntryIndexList.Count)
				{
					listIndex = filteredMRUEntryIndexList[index];
				}
				else
				{
					return null;
				}
			}
			return mruKey.GetValue("file" + listIndex.ToString()).ToString();
		}

		public virtual string getActualName(int index)
		{
			lock (this)
			{
				// The bound check uses the raw count while index is a filtered position, so
				// getMruValue's null result covers positions past the filtered entries.
				if (index <= ActualMRUCount)
				{
					string value = getMruValue(index);
					if (value != null)
					{
						// Returns the text after the last delimiter, or the whole value when there
						// is none.
						return value.Substring(value.LastIndexOf(DELIMITOR) + 1, value.Length - (value.LastIndexOf(DELIMITOR) + 1));
					}
				}
				return null;
			}
		}

		public virtual string getDisplayName(int index)
		{
			lock (this)
			{
				if (index <= ActualMRUCount)
				{
					string value = getMruValue(index);
					// Unlike getActualName, a value without a delimiter gives null rather than the
					// whole text.
					if (value != null && value.LastIndexOf(DELIMITOR) != -1)
					{
						return value.Substring(0, value.LastIndexOf(DELIMITOR));
					}
				}
				return null;
			}
		}

		/// <summary>
		/// setDrawingTemplateMRU stores width and height as strings, and both that ToString and
		/// this parse use the current culture. The result is -1 when the value is missing, not a
		/// string, or unparsable, because the exception is swallowed.
		/// </summary>
		public virtual double getDrawingSheetSizeParameter(bool isWidth)
		{
			lock (this)
			{
                try
                {
                    string key = isWidth ? DRAWING_CUSTOM_BLANK_TEMPLATE_WIDTH : DRAWING_CUSTOM_BLANK_TEMPLATE_HEIGHT;
                    foreach (string valueName in othersKey.GetValueNames())
                    {
                        if (valueName.ToUpper().Equals(key.ToUpper()))
                        {
                            object value = othersKey.GetValue(key);
                            if (value is string)
                            {
                                return Convert.ToDouble((string)value);
                            }
                        }
                    }
                }
                catch (Exception)
                {
                }
				return -1;
			}
		}
        public virtual string getDrawingTemplateMRU()
		{
			lock (this)
			{
                foreach (string valueName in othersKey.GetValueNames())
                {
                    if (valueName.ToUpper().Equals(DRAWING_TEMPLATE_MRU.ToUpper()))
                    {
						object value = othersKey.GetValue(DRAWING_TEMPLATE_MRU);
						if (value is string)
						{
							return (string)value;
						}
					}
				}
				// Returns null when missing, unlike BOMTemplateMRU's empty string.
				return null;
			}
		}

		public virtual string getFullName(int index)
		{
			lock (this)
			{
				if (index <= ActualMRUCount)
				{
					// Returns the stored text unsplit, with display and actual names still joined
					// by DELIMITOR.
					return getMruValue(index);
				}
				return null;
			}
		}

		public virtual void setDrawingTemplateMRU(string archivableString, int blankSheetIndex, bool useBlankSheet, double customBlankTemplateWidth, double customBlankTemplateHeight)
		{
			lock (this)
			{
				// A null template keeps the earlier one, while the blank flag and index are always
				// written. The index is stored as an int, so DrawingBlankIndex's int check
				// succeeds.
				if (archivableString != null)
				{
					othersKey.SetValue(DRAWING_TEMPLATE_MRU, archivableString);
				}
				othersKey.SetValue(DRAWING_USE_BLANK, useBlankSheet);
				othersKey.SetValue(DRAWING_BLANK_INDEX, blankSheetIndex);
				// A size of zero or less leaves the stored size unchanged, so it cannot be cleared
				// here.
				if (customBlankTemplateWidth > 0)
				{
					othersKey.SetValue(DRAWING_CUSTOM_BLANK_TEMPLATE_WIDTH, customBlankTemplateWidth.ToString());
				}
				if (customBlankTemplateHeight > 0)
				{
					othersKey.SetValue(DRAWING_CUSTOM_BLANK_TEMPLATE_HEIGHT, customBlankTemplateHeight.ToString());
				}
			}
		}

		public virtual void setBOMTemplateMRU(string archivableString, bool useCustomTemplate)
		{
			lock (this)
			{
				// A null or empty template keeps the earlier one; the flag is always written.
				if (!string.IsNullOrEmpty(archivableString))
				{
					othersKey.SetValue(BOM_TEMPLATE_MRU, archivableString);
				}
				othersKey.SetValue(BOM_USE_CUSTOM_TEMPLATE, useCustomTemplate);
			}
		}

		public virtual string getValueFromOthersKey(string inputName)
		{
			lock (this)
			{
				if (inputName != null)
				{
					// Any stored type is returned through ToString; a null name or a missing value
					// gives null.
					object value = othersKey.GetValue(inputName);
					if (value != null)
						return value.ToString();
				}
				return null;
			}
		}

		public virtual void setValueInOthersKey(string inputName, string inputValue)
		{
			lock (this)
			{
				// A null name or value is ignored, so this method cannot remove a setting.
				if (inputName != null && inputValue != null)
				{
					othersKey.SetValue(inputName, inputValue);
				}
			}
		}

		protected internal virtual bool compare(string thisName, string thatName)
		{
			// Exact, case-sensitive string equality decides whether addMRUFile treats two entries
			// as the same.
			return thisName.Equals(thatName);
		}

		public FilterMruItem FilterMRU
		{
			set
			{
				// Setting a filter rebuilds the filtered index list at once, so later
				// position-based reads use it.
				this.filterMRU = value;
				updateFilteredMruList();
			}
			get
			{
				return filterMRU;
			}
		}
		private const string DRAWING_TEMPLATE_MRU = "Drawing Template";
		private const string DRAWING_BLANK_INDEX = "Drawing Blank Index";
		private const string DRAWING_USE_BLANK = "Drawing Use Blank";
        private const string DRAWING_CUSTOM_BLANK_TEMPLATE_WIDTH = "Drawing Custome Blank Template Width";
        private const string DRAWING_CUSTOM_BLANK_TEMPLATE_HEIGHT = "Drawing Custome Blank Template Height";
        private const string BOM_USE_CUSTOM_TEMPLATE = "BOM Use Custom Template";
		private const string BOM_TEMPLATE_MRU = "BOM Template";
		private const string MRU_KEY_V1 = "MRUList";
		private const string MRU_KEY_V2 = "MRUListV2";
		/// <summary>
		/// Caps both MaxMRUCount and the highest slot that addMRUFile shifts into.
		/// </summary>
		private const int MAX_MRUITEMS = 30;
		private const string OTHER_MRU_VALUES = "Other Recently Used";
	}
}
