using System;
using System.IO;
using com.renvonix.repository;
using com.renvonix.executive.locale;

namespace com.renvonix.repository
{
    /// <summary>
    /// This class takes a repository reference in one of the forms:
    /// repoID:/folder1/folder2/file.foo?versionID
    /// repoName:/folder1/folder2/
    /// and parses it for the pieces.  This is only meant for future use, as the repository
    /// was designed to use special purpose methods to get at the data.  In the future,
    /// the parser can be used to implement a more universal approach to referencing repository
    /// data (e.g include a String of the type:
    /// "repoName:/folder1/folder2/file.foo?3"
    /// </summary>
    public class ReferenceParser
    {
        /// <summary>
        /// These three delimiters split a reference such as "repo:/a/b/file.foo?3"; none of them
        /// may appear inside a folder or item name.
        /// </summary>
        public const string REPOSITORY_DELIMITER = ":";
        public const string PATH_DELIMITER = "/";
        public const string VERSION_DELIMITER = "?";

        /// <summary>
        /// These are the platform's invalid file name characters, so names stay usable as file
        /// names on the local file system.
        /// </summary>
        private static readonly char[] illegalCharacters = Path.GetInvalidFileNameChars();
        private const char REPLACEMENT_CHAR = '_';

        private String identifierString;
        private String folderPath;
        private String itemName;
        private int versionID;

        /// <summary>
        /// Get a filename-safe version of name
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public static String getValidName(String name)
        {
            // Each illegal character becomes '_' (for example "a|b" gives "a_b"), so different
            // names can map to the same result.
            String s = name;
            for (int i = 0; i < illegalCharacters.Length; i++)
                s = s.Replace(illegalCharacters[i], REPLACEMENT_CHAR);
            return s;
        }

        /// <summary>
        /// Throws on a bad name instead of returning a bool. The checks run in order: empty or
        /// null, then illegal characters, then length.
        /// </summary>
        public static void isNameValid(String name)
        {
            if (name == null || name.Length == 0)
                throw new RepositoryUserException("ERR_REPO_INVALID_NAME_LENGTH", true);
            for (int i = 0; i < illegalCharacters.Length; i++)
                if (name.IndexOf(illegalCharacters[i]) > -1)
                {
                    // A tab gets its own message, because it cannot be seen when shown back to the
                    // user.
                    if (illegalCharacters[i] == '\t')
                        throw new RepositoryUserException("ERR_REPO_INVALID_CHAR_TAB", name);
                    throw new RepositoryUserException("ERR_REPO_INVALID_CHAR", new object[] { illegalCharacters[i], name });
                }
            // Only the first 20 characters go into the message, and the name is always longer than
            // 160 here, so Substring cannot fail.
            if (name.Length > 160)
                throw new RepositoryUserException("ERR_REPO_NAME_EXCEEDS_MAX_LENGTH", new object[] { 160, name.Substring(0, 20) });

        }

        

        /// <summary>
        /// Returns if this contains a valid folder reference.
        /// </summary>
        /// <param name="folderPath"></param>
        public static bool isValidFolderReference(String folderPath)
        {
            // Any exception from parsing, including an empty or missing folder, counts as invalid;
            // no exception escapes.
            try
            {
                new ReferenceParser(folderPath);
                return true;
            }
            catch (Exception) { return false; }
        }

        /// <summary>
        /// Add a new folder to a path, allowing a path to be built up one folder at a time.
        /// 
        /// If the new folder contains a leading "/" it will be removed and then added to the
        /// path with a trailing "/" as per the normal rules.
        /// </summary>
        /// <param name="newFolder"></param>
        public virtual void addFolderToPath(String newFolder)
        {
            // A blank folder is ignored. "/x" and "x" both add "x/", so the path always keeps its
            // trailing "/".
            newFolder = newFolder.Trim();
            if (newFolder.Length > 0)
            {
                if (newFolder.StartsWith(PATH_DELIMITER))
                    newFolder = newFolder.Substring(PATH_DELIMITER.Length);

                if (!newFolder.EndsWith(PATH_DELIMITER))
                    newFolder += PATH_DELIMITER;

                folderPath += newFolder;
                // Validation runs after folderPath is already changed, so a failure leaves the bad
                // path in place.
                validateFolderPath(folderPath);
            }
        }

        #region Constructors

        /// <summary>
        /// Creates a new parser that reference item is:
        /// <repoIdentifier>:/
        /// </summary>
        /// <param name="identifierString"></param>
        public static ReferenceParser createParser(String identifierString)
        {
            // For example, "id" produces "id:/", a reference to the root folder with no item.
            return new ReferenceParser(identifierString + REPOSITORY_DELIMITER + PATH_DELIMITER);
        }

        #endregion //Constructors

        /// <summary>
        /// Parses the given reference into its pieces.
        /// </summary>
        /// <param name="reference"></param>
        public ReferenceParser(String reference)
        {
            // The reference has the form identifier ":" folder path ending in "/" item ["?"
            // version]. The parts after the identifier are optional, and unset parts stay null or
            // 0.
            if (reference == null)
                throw new RepositoryException("ERR_REPO_INVALID_NULL_REFERENCE", true);

            reference = reference.Trim();

            //see if there is a repository name
            int repoDelimiter = reference.IndexOf(REPOSITORY_DELIMITER);
            // The first ":" splits off the identifier, so the identifier itself can never contain
            // ":".
            if (repoDelimiter == -1)
                throw new RepositoryException("ERR_REPO_INVALID_REF_MISSING_REPO_NAME", true);

            identifierString = reference.Substring(0, repoDelimiter).Trim();

            //see if there is anything after the repository name
            if (repoDelimiter < reference.Length - 1)
            {
                //something after repo, see if it is a folder
                int lastPathDelimiter = reference.LastIndexOf(PATH_DELIMITER);
                // The last "/" ends the folder path. For "r:/a/b/f.x?3" the folder is "/a/b/" and
                // the rest is "f.x?3".
                if (lastPathDelimiter == -1)
                    throw new RepositoryException("ERR_REPO_INVALID_REF_MISSING_FOLDER_PATH", true);

                // The folder keeps both slashes, so a valid folder path always starts and ends
                // with "/".
                folderPath = reference.Substring(repoDelimiter + 1, lastPathDelimiter + 1 - (repoDelimiter + 1)).Trim();
                validateFolderPath(folderPath);

                //see if there is anything after the lastPathDelimiter
                if (lastPathDelimiter < reference.Length - 1)
                {
                    //see if there is a version number
                    int versionDelimiter = reference.LastIndexOf(VERSION_DELIMITER);
                    // The last "?" is taken as the version delimiter. A "?" before the last "/"
                    // would put "?" into the folder path and fail validation.
                    if (versionDelimiter != -1)
                    {
                        String versionString = reference.Substring(versionDelimiter + 1);
                        validateVersionID(versionString);
                        // This parse cannot fail, because validateVersionID already checked the
                        // text; "?0" leaves the version unset.
                        versionID = Int32.Parse(versionString);

                        //set item name
                        itemName = reference.Substring(lastPathDelimiter + 1, versionDelimiter - (lastPathDelimiter + 1)).Trim();

                    }
                    else
                    {
                        itemName = reference.Substring(lastPathDelimiter + 1).Trim();
                    }
                    // Runs for both branches, so an item name that still contains ":" is rejected.
                    validateItemName(itemName);
                }

            }
        }

        /// <summary>
        /// Return the last component of the folderReference
        /// </summary>
        /// <returns></returns>
        public virtual String FolderName
        {
            get
            {
                // Null means the reference names only a repository.
                if (folderPath == null)
                    return null;

                int length = folderPath.Length;

                //root?
                if (length == 1)
                    return "";

                // The search starts before the trailing "/". For "/a/b/" it finds the "/" at index
                // 2 and returns "b"; the root "/" returns "".
                int lastPathDelimiter = folderPath.LastIndexOf(PATH_DELIMITER, length - 2);
                return folderPath.Substring(lastPathDelimiter + 1, length - 1 - (lastPathDelimiter + 1));
            }
        }

        /// <summary>
        /// Gets/Sets the value of the folderPath String.
        /// 
        /// Note: this method will validate the folderPathg and fix it if the 
        /// string is not formatted properly.  i.e. trailing  / will be added etc.
        /// </summary>
        /// <returns></returns>
        public virtual String FolderPath
        {
            get { return folderPath; }
            // Missing slashes are added, so "a/b" becomes "/a/b/". Setting null also clears the
            // item and version, because they cannot exist without a folder.
            set
            {
                if (value != null)
                {
                    value = value.Trim();

                    if (!value.EndsWith(PATH_DELIMITER)) value += PATH_DELIMITER;

                    if (!value.StartsWith(PATH_DELIMITER)) value = PATH_DELIMITER + value;

                    validateFolderPath(value);
                }
                else
                {
                    itemName = null;
                    versionID = 0;
                }


                folderPath = value;
            }
        }

        /// <summary>
        /// Gets/Sets the item name from within the folder.
        /// </summary>
        /// <returns></returns>
        public virtual String ItemName
        {
            get { return itemName; }
            set
            {
                // Setting null also clears the version, so a version never appears without an
                // item.
                if (value != null) 
                {
                    value = value.Trim();
                    validateItemName(value);
                }
                else
                {
                    versionID = 0;
                }
                itemName = value;
            }
        }


        /// <summary>
        /// Gets the reference that this object represents
        /// </summary>
        /// <returns></returns>
        public virtual String Reference
        {
            get
            {
                // The inverse of the constructor. Parts are added only when the parts before them
                // are set, and a version of 0 is left out.
                String s = identifierString + REPOSITORY_DELIMITER;

                if (folderPath != null)
                {
                    s += folderPath;

                    if (itemName != null)
                    {
                        s += itemName;

                        if (versionID != 0)
                            s += VERSION_DELIMITER + Convert.ToString(versionID);
                    }
                }

                return s;
            }
            
        }
        /// <summary>
        /// Uses the localized repository name. Names starting with "//" are shown with backslashes
        /// and no ":" delimiter.
        /// </summary>
        public virtual String ReferenceForDisplay
        {
            get
            {
                // If the identifier string cannot be parsed as a RepositoryIdentifier, this falls
                // back to the raw reference.
                try
                {
                    String id = this.RepositoryIdentifier.LocalizedName;

                    String s;
                    if (id.StartsWith("//"))
                    {
                        id = id.Replace('/', '\\');
                        s = id;
                    }
                    else
                    {
                        s = id + REPOSITORY_DELIMITER;
                    }

                    if (folderPath != null)
                    {
                        s += folderPath;

                        if (itemName != null)
                        {
                            s += itemName;

                            if (versionID != 0)
                                s += VERSION_DELIMITER + Convert.ToString(versionID);
                        }
                    }

                    return s;
                }
                catch (Exception) { return Reference; }
            }

        }

        /// <summary>
         /// Returns the reference that this object represents, but that has been translated
         /// for the local language
         /// </summary>
         /// <returns></returns>
        public virtual String ReferenceForDisplayLocalized
        {
            // Same as ReferenceForDisplay, but without the "//" special case.
            get
            {
                try
                {
                    String s = this.RepositoryIdentifier.LocalizedName + REPOSITORY_DELIMITER;

                    if (folderPath != null)
                    {
                        s += folderPath;

                        if (itemName != null)
                        {
                            s += itemName;

                            if (versionID != 0)
                                s += VERSION_DELIMITER + Convert.ToString(versionID);
                        }
                    }

                    return s;
                }
                catch (Exception) { return Reference; }
            }
        }

        /// <summary>
        /// Gets the String of the parent folderPath.  Returns null if folderPath is null.
        /// </summary>
        /// <returns></returns>
        public virtual String ParentFolderPath
        {
            get
            {
                if (folderPath == null)
                    return null;

                // "/a/b/" gives "/a/". The root gives "", and ParentFolderReference then ends in
                // ":".
                int length = folderPath.Length;

                //root?
                if (length == 1)
                    return "";

                int lastpPathDelimiter = folderPath.LastIndexOf(PATH_DELIMITER, length - 2);
                return folderPath.Substring(0, lastpPathDelimiter + 1);
            }
        }

        /// <summary>
        /// Never null; when folderPath is null, ParentFolderPath is null and the result ends in
        /// ":".
        /// </summary>
        public virtual String ParentFolderReference
        {
            get { return identifierString + REPOSITORY_DELIMITER + ParentFolderPath; }
        }

        public virtual String FolderReference
        {
            get
            {
                if (folderPath == null)
                    return null;

                return identifierString + REPOSITORY_DELIMITER + folderPath;
            }
        }

        /// <summary>
        /// Get the string representation of FolderReference
        /// </summary>
        public virtual String FolderReferenceForDisplay
        {
            get
            {
                if (folderPath == null)
                    return null;

                try
                {
                    String id = this.RepositoryIdentifier.LocalizedName;
                    if (id.StartsWith("//"))
                        return id.Replace('/', '\\') + folderPath;

                    return id + REPOSITORY_DELIMITER + folderPath;
                }
                catch (Exception) { return FolderReference; }
            }
        }

        /// <summary>
        /// Get the localized string representation of FolderRerenceLocalized
        /// </summary>
        public virtual String FolderReferenceForDisplayLocalized
        {
            get
            {
                if (folderPath == null)
                    return null;

                try
                {
                    return this.RepositoryIdentifier.LocalizedName + REPOSITORY_DELIMITER + folderPath;
                }
                catch (Exception) { return FolderReference; }
            }
        }

        /// <summary>
        /// gets to full reference (not including the version) for an item.
        /// </summary>
        /// <returns></returns>
        public virtual String ItemReference
        {
            get
            {
                if (itemName == null)
                    return null;

                // The version is left out. folderPath is assumed set whenever itemName is set.
                return identifierString + REPOSITORY_DELIMITER + folderPath + itemName;
            }
        }


        /**
        * Gets the version ID
        */
        public virtual int VersionID
        {
            get { return versionID; }
            set { this.versionID = value; }
        }

        /// <summary>
        /// Return the relative item reference that represents everything but the identifier.
        /// i.e. /folder1/file.foo?3
        /// </summary>
        /// <returns></returns>
        public virtual String RelativeItemReference
        {
            // Never null; returns "" when there is no folder. The version is left out, despite the
            // example in the summary.
            get {
                String s = "";

                if (folderPath != null)
                {
                    s += folderPath;

                    if (itemName != null)
                    {
                        s += itemName;
                    }
                }

                return s;
            }
        }

        /// <summary>
        /// Return a new new repository identifier object based on the identifier string.
        /// </summary>
        /// <returns></returns>
        public virtual RepositoryIdentifier RepositoryIdentifier
        {
            // A new instance is built and parsed on every get, so this throws if the identifier
            // string is not in identifier format.
            get { return new RepositoryIdentifier(identifierString); }
        }

        /// <summary>
        /// True only for the exact path "/".
        /// </summary>
        public virtual bool RootFolder
        {
            get
            {
                if(folderPath == null)
                        return false;

                return folderPath.Equals(PATH_DELIMITER);
            }
        }

        /// <summary>
        /// Checks a single folder name, so "/" is rejected as well as ":" and "?".
        /// </summary>
        public static void validateFolderName(String folderPath)
        {
            if(folderPath.IndexOf(REPOSITORY_DELIMITER)!=-1 || folderPath.IndexOf(PATH_DELIMITER) != -1
                || folderPath.IndexOf(VERSION_DELIMITER) != -1)
                throw new RepositoryException("ERR_REPO_INVALID_REF_BAD_FOLDER_PATH", true);
        }        

        /// <summary>
        /// Allows "/" inside the path but requires it at both ends; the root "/" passes.
        /// </summary>
        public static void validateFolderPath(String folderPath)
        {
            if(folderPath.IndexOf(REPOSITORY_DELIMITER)!=-1 || folderPath.IndexOf(VERSION_DELIMITER) != -1
                || !folderPath.StartsWith(PATH_DELIMITER) || !folderPath.EndsWith(PATH_DELIMITER))
                    throw new RepositoryException("ERR_REPO_INVALID_REF_BAD_FOLDER_PATH", true);
        }

        public static void validateItemName(String itemName)
        {
            if(itemName.IndexOf(REPOSITORY_DELIMITER)!=-1 || itemName.IndexOf(PATH_DELIMITER) != -1
                || itemName.IndexOf(VERSION_DELIMITER) != -1)
                    throw new RepositoryException("ERR_REPO_INVALID_REF_BAD_ITEM_NAME", true);
        }

        /// <summary>
        /// A minus sign is rejected on its own. Int32.Parse would accept "-1", and overflow throws
        /// OverflowException, which is not caught here.
        /// </summary>
        public static void validateVersionID(String versionID)
        {
            if (versionID.IndexOf('-') != -1) throw new RepositoryException("ERR_REPO_INVALID_REF_BAD_VERSION_ID", true);

            try
            {
                Int32.Parse(versionID);
            }
            catch (FormatException)
            {
                throw new RepositoryException("ERR_REPO_INVALID_REF_BAD_VERSION_ID", true);
            }
        }
    }
}
