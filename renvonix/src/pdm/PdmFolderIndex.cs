/*
 * Captures one folder as a JSON-storable snapshot. A folder thumbnail is flattened into info for
 * the folder itself, infos for its direct child folders and files, and two timestamps.
 * serializedString and deserializeString convert the snapshot to and from JSON text. Items named
 * .pdm are left out of the file list.
 */
using com.renvonix.repository;
using System;
using System.Collections.Generic;
using System.Text.Json;

namespace com.renvonix.pdm
{
    public class PdmFolderIndex
    {
        /// <summary>
        /// JsonSerializer uses this parameterless constructor to create the object before filling
        /// in the public properties.
        /// </summary>
        public PdmFolderIndex() { }

        /// <summary>
        /// When no timestamps are passed, IndexUpdatedOn becomes the current local time and
        /// LastCheckedTime is copied from the thumbnail.
        /// </summary>
        public PdmFolderIndex(FolderThumbnail folderThumbnail, DateTime? modifiedTimestamp = null, DateTime? lastCheckedTime = null)
        {
            initialize(folderThumbnail);
            IndexUpdatedOn = modifiedTimestamp ?? DateTime.Now;
            LastCheckedTime = lastCheckedTime ?? folderThumbnail.LaskCheckedTime;
        }

        public static PdmFolderIndex deserializeString(string folderIndexStr)
        {
            return JsonSerializer.Deserialize<PdmFolderIndex>(folderIndexStr);
        }

        private void initialize(FolderThumbnail folderThumbnail)
        {
            ThisFolder = new PdmIndexFolderInfo(folderThumbnail);

            List<PdmIndexFolderInfo> nestedFldrs = new List<PdmIndexFolderInfo>();
            // Each child is cast to FolderThumbnail, so a child of any other type throws.
            foreach (object fldr in folderThumbnail.Folders)
            {
                PdmIndexFolderInfo childFolder = new PdmIndexFolderInfo((FolderThumbnail) fldr);
                nestedFldrs.Add(childFolder);
            }
            Folders = nestedFldrs.ToArray();

            List<PdmIndexFileInfo> fileInfs = new List<PdmIndexFileInfo>();
            foreach (PdmItemThumbnail childItm in folderThumbnail.Items)
            {
                // Skips children named exactly .pdm, compared case-sensitively.
                if (childItm.Name.Equals(".pdm")) continue;

                PdmIndexFileInfo fileInfo = new PdmIndexFileInfo(childItm);
                fileInfs.Add(fileInfo);
            }
            Files = fileInfs.ToArray();
        }

        public string serializedString()
        {
            return JsonSerializer.Serialize(this);
        }

        public PdmIndexFolderInfo ThisFolder { get; set; }
        public PdmIndexFolderInfo[] Folders { get; set; }
        public PdmIndexFileInfo[] Files { get; set; }
        public DateTime IndexUpdatedOn { get; set; }
        public DateTime LastCheckedTime { get; set; }
    }
}
