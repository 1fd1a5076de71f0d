using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using com.renvonix.admin;
using com.renvonix.executive.locale;
using com.renvonix.repository;
using com.renvonix.utils;
using com.objectspace.jgl;
using Guid = com.renvonix.utils.Guid;
using Array = System.Array;

namespace com.renvonix.pdm
{
    /// <summary>
    /// Implements IAutoSingleton. Every constructed instance registers itself with
    /// ApplicationContext, while the static singleton field holds only the instance that
    /// initializeClass built.
    /// </summary>
    public class PDMHelper : IAutoSingleton
    {
        #region Member Variables

        /// <summary>
        /// Separator between segments of server references. Every reference parser below splits on
        /// it with empty entries removed, so leading, trailing or doubled slashes never add
        /// segments.
        /// </summary>
        public const char PDM_SERVER_PATH_DELIMITER = '/';
        public const char PDM_LOCAL_PATH_DELIMITER = '\\';
        /// <summary>
        /// Shown between segments in display locations, padded with one space on each side by
        /// GetDisplayLocationFromReference.
        /// </summary>
        public const char PDM_DISPLAY_NAME_DELIMITER = '>';
        /// <summary>
        /// Safe name used when getPdmSafeRepository receives a null guid, and paired with
        /// Guid.NULL_GUID in getTempSafeIdentifier.
        /// </summary>
        public const string TEMP_SAFE_NAME = "TemporarySafe";
        /// <summary>
        /// Content folder segment. The reference tests look for it directly before Projects,
        /// Libraries or the recycle bin segment.
        /// </summary>
        public const string PDM_CONTENT_FOLDER_NAME = "Current";
        public const string PDM_PROJECTS_FOLDER_NAME = "Projects"; 
        public const string PDM_LIBRARIES_FOLDER_NAME = "Libraries";
        public const string PDM_PROJECT_FOLDER_DEFINITION_NAME = "ProjectFolder";
        public const string PDM_LIBRARY_FOLDER_DEFINITION_NAME = "LibraryFolder";
        /// <summary>
        /// Matched as a whole, case-sensitive segment by the bin helpers. The space is part of the
        /// segment name, not a separator.
        /// </summary>
        public const string PDM_BIN_FOLDER_DEFINITION_NAME = "Recycle Bin";
        public const string DEFAULT_PDM_SERVER_URL = "http://localhost:5000/";
        public const string DEFAULT_PDM_SERVER_DOMAIN = "";
        public const string DEFAULT_PDM_SERVER_USERNAME = "";
        public const string DEFAULT_PDM_SERVER_PASS = "";
        public const string SECURED_CONNECTION_URL_PREFIX = "https://";
        public const string UNSECURED_CONNECTION_URL_PREFIX = "http://";

        public const string GRID_EMPTY_HEADRER_TEXT = " ";
        public const string NULL_DISPLAY_TEXT = " ";
        public const char SPACE_CHARACTER = ' ';
        public const char DOT_CHARACTER = '.';

        public const int WINDOWS_FOLDER_MAX_CHAR = 248;

        /// <summary>
        /// Created lazily by initializeClass and set to null by selfDestruct. The static Singleton
        /// getter and initializeClass read and write it under lock(typeof(PDMHelper)).
        /// </summary>
        private static PDMHelper singleton = null;

        /// <summary>
        /// Value handed to initializeClass. When the Singleton getter creates the instance itself,
        /// it passes 0.
        /// </summary>
        private int parentHWnd;

        /// <summary>
        /// Safe currently shown in the browser. initializeClass sets it to a (null, null) pair
        /// through resetBrowserSafe right after construction, so it stays a non-null pair until
        /// selfDestruct clears it or a caller passes null to setBrowserSafe.
        /// </summary>
        private Pair browserSafe;

        #endregion

        #region Constructor

        /// <summary>
        /// Registers the new instance with ApplicationContext as an auto singleton. It does not set
        /// the static singleton field, so an instance built directly is not the one that Singleton
        /// returns.
        /// </summary>
        public PDMHelper(int parentHWnd)
        {
            this.parentHWnd = parentHWnd;
            ApplicationContext.Singleton.registerAutoSingleton(this);
        }

        /// <summary>
        /// Clears the static instance and the browser safe pair without taking the type lock. The
        /// next Singleton read therefore builds a new helper with parentHWnd 0.
        /// </summary>
        public void selfDestruct()
        {
            singleton = null;
            browserSafe = null;
        }

        #endregion

        #region Properties

        public Pair BrowserSafe
        {
            get
            {
                return browserSafe;
            }
        }

        #endregion

        #region Public methods

        public void setBrowserSafe(Pair safeInfo)
        {
            browserSafe = safeInfo;
        }

        /// <summary>
        /// Uses a pair of two nulls rather than null itself, so callers reading BrowserSafe get an
        /// object whose two parts are null.
        /// </summary>
        public void resetBrowserSafe()
        {
            setBrowserSafe(new Pair(null, null));
        }

        /// <summary>
        /// A null safeGuid switches to the temporary safe (NULL_GUID with TemporarySafe) and
        /// ignores the name passed in. The identifier is built with the same empty string and 2
        /// that getTempSafeIdentifier uses. Any exception from building the identifier or fetching
        /// the repository is logged by its message and turns into a null result, so callers must
        /// check for null.
        /// </summary>
        public virtual IRepository getPdmSafeRepository(UserContext userContext, string safeName, Guid safeGuid)
        {
            try
            {
                if (safeGuid == null)
                {
                    safeGuid = Guid.NULL_GUID;
                    safeName = TEMP_SAFE_NAME;
                }

                RepositoryIdentifier repositoryIdentifier = new RepositoryIdentifier(safeGuid, safeName, "", 2);

                return RepositoryProviderManager.Singleton.getRepository(userContext, repositoryIdentifier);
            }
            catch (Exception e)
            {
                ApplicationContext.log(e.Message);
                return null;
            }
        }

        /// <summary>
        /// Same identifier that getPdmSafeRepository builds when it receives a null guid.
        /// </summary>
        public virtual RepositoryIdentifier getTempSafeIdentifier()
        {
            return new RepositoryIdentifier(Guid.NULL_GUID, TEMP_SAFE_NAME, "", 2);
        }

        /// <summary>
        /// Returns the identifier's name, or null when reading it throws, for example when repoRef
        /// is null. The exception message is logged.
        /// </summary>
        public string getSafeNameFromReference(RepositoryReference repoRef)
        {
            string safeName = null;
            try
            {
                safeName = repoRef.RepositoryIdentifier.name;
            }
            catch (Exception e)
            {
                ApplicationContext.log(e.Message);
            }
            return safeName;
        }
           
        public virtual bool isPdmRepo(IRepository repository)
        {
            return repository is IPdmRepository;
        }

        #endregion

        #region Static Members

        /// <summary>
        /// Creates the helper on first access with parentHWnd 0 if initializeClass has not run yet.
        /// The lock is reentrant for the same thread, so calling initializeClass while already
        /// holding it does not deadlock.
        /// </summary>
        public static PDMHelper Singleton
        {
            get
            {
                lock (typeof(PDMHelper))
                {
                    if (singleton == null)
                    {
                        initializeClass(0);
                    }
                    return singleton;
                }
            }
        }

        /// <summary>
        /// Does nothing when an instance already exists, so only the first call's parentHWnd takes
        /// effect until selfDestruct runs. The new helper gets its browser safe reset to a (null,
        /// null) pair before the lock is released.
        /// </summary>
        public static void initializeClass(int parentHWnd)
        {
            lock (typeof(PDMHelper))
            {
                if (singleton != null)
                {
                    return;
                }
                singleton = new PDMHelper(parentHWnd);
                singleton.resetBrowserSafe();
            }
        }

        public static string ExtractUserName(string nameAndDomain)
        {
            string name = string.Empty;
            if (!string.IsNullOrWhiteSpace(nameAndDomain))
            {
                if (nameAndDomain.Contains(PDM_LOCAL_PATH_DELIMITER))
                {
                    name = nameAndDomain.Split(PDM_LOCAL_PATH_DELIMITER)[1];
                }
                else
                {
                    name = nameAndDomain;
                }
            }
            return name;
        }

        public static string ExtractDomainName(string nameAndDomain)
        {
            string domain = string.Empty;
            if (!string.IsNullOrWhiteSpace(nameAndDomain) && nameAndDomain.Contains(PDM_LOCAL_PATH_DELIMITER))
            {
                domain = nameAndDomain.Split(PDM_LOCAL_PATH_DELIMITER)[0];
            }
            return domain;                
        }

        /// <summary>
        /// Returns an empty array for a null user and a single element for a name with no
        /// backslash. Otherwise it returns all backslash-separated parts, so index 0 is the domain
        /// only when Length is greater than 1. A non-null user whose UserName is null throws on
        /// Contains.
        /// </summary>
        public static string[] ExtractUserNameAndDomainName(BoundUser boundUser)
        {
            string[] nameAndDomainParts = new string[0];

            if (boundUser != null)
            {
                if (boundUser.UserName.Contains(PDM_LOCAL_PATH_DELIMITER))
                {
                    nameAndDomainParts = boundUser.UserName.Split(PDM_LOCAL_PATH_DELIMITER);
                }
                else
                {
                    nameAndDomainParts = new string[] { boundUser.UserName };
                }
            }

            return nameAndDomainParts;
        }

        /// <summary>
        /// Builds the path below the content folder. It drops everything up to and including the
        /// first "Current" plus one more character, trims slashes, then appends the item type's
        /// extension for PdmItemThumbnail non-folders. Example: x/Current/Projects/P1/part with a
        /// part type becomes Projects/P1/part plus that extension. The search for Current is a
        /// plain substring match.
        /// </summary>
        public static string getRelativeFolderPath(Thumbnail thumbnail)
        {
            ReferenceParser parser = new ReferenceParser(thumbnail.Reference);
            const int increment = 1;
            string relativePath = parser.RelativeItemReference;
            int index = relativePath.IndexOf(PDM_CONTENT_FOLDER_NAME);
            if (index > -1)
            {
                // The extra 1 also removes the '/' that follows Current.
                relativePath = relativePath.Remove(0, index + PDM_CONTENT_FOLDER_NAME.Length + increment);
            }
            relativePath = relativePath.Trim(PDM_SERVER_PATH_DELIMITER);

            PdmItemThumbnail itemThumbnail = thumbnail as PdmItemThumbnail;
            if (itemThumbnail != null)
            {
                // Folders get no extension. For every other type, RepositoryReference supplies the
                // extension for the item type.
                string fileExtention = itemThumbnail.ItemType == com.renvonix.repository.Type.Folder ? string.Empty : RepositoryReference.getFileExtensionFromItemType(itemThumbnail.ItemType);
                relativePath += fileExtention;
            }

            return relativePath;
        }

        /// <summary>
        /// True when the reference contains Current/Libraries and its last non-empty segment equals
        /// Libraries ignoring case, so the reference names the Libraries folder itself. Example:
        /// g/Current/Libraries/ is true, while g/Current/Libraries/L1 is false. The substring
        /// search is case-sensitive.
        /// </summary>
        public static bool IsLibrariesReference(string reference)
        {
            string contentAndLate = PDM_CONTENT_FOLDER_NAME + PDM_SERVER_PATH_DELIMITER + PDM_LIBRARIES_FOLDER_NAME;

            if (reference.IndexOf(contentAndLate) > -1)
            {
                string[] refParts = reference.Split(new char[] { PDM_SERVER_PATH_DELIMITER }, StringSplitOptions.RemoveEmptyEntries);

                if (refParts.Length > 0 && refParts[refParts.Length-1].Equals(PDM_LIBRARIES_FOLDER_NAME, StringComparison.InvariantCultureIgnoreCase))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Projects counterpart of IsLibrariesReference. It is true only when Projects is the last
        /// segment, as in g/Current/Projects/.
        /// </summary>
        public static bool IsProjectsReference(string reference)
        {
            string contentAndLate = PDM_CONTENT_FOLDER_NAME + PDM_SERVER_PATH_DELIMITER + PDM_PROJECTS_FOLDER_NAME;

            if (reference.IndexOf(contentAndLate) > -1)
            {
                string[] refParts = reference.Split(new char[] { PDM_SERVER_PATH_DELIMITER }, StringSplitOptions.RemoveEmptyEntries);

                if (refParts.Length > 0 && refParts[refParts.Length - 1].Equals(PDM_PROJECTS_FOLDER_NAME, StringComparison.InvariantCultureIgnoreCase))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// True when the second-to-last segment is Libraries, so the reference names a direct child
        /// of Libraries. Example: g/Current/Libraries/L1/ is true, while g/Current/Libraries/L1/f
        /// and g/Current/Libraries are false.
        /// </summary>
        public static bool IsLibraryReference(string reference)
        {
            string contentAndLate = PDM_CONTENT_FOLDER_NAME + PDM_SERVER_PATH_DELIMITER + PDM_LIBRARIES_FOLDER_NAME;

            if (reference.IndexOf(contentAndLate) > -1)
            {
                string[] refParts = reference.Split(new char[] { PDM_SERVER_PATH_DELIMITER }, StringSplitOptions.RemoveEmptyEntries);

                if (refParts.Length > 1 && refParts[refParts.Length - 2].Equals(PDM_LIBRARIES_FOLDER_NAME, StringComparison.InvariantCultureIgnoreCase))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Projects counterpart of IsLibraryReference. g/Current/Projects/P1 is true, while
        /// anything deeper or shallower is false.
        /// </summary>
        public static bool IsProjectReference(string reference)
        {
            string contentAndLate = PDM_CONTENT_FOLDER_NAME + PDM_SERVER_PATH_DELIMITER + PDM_PROJECTS_FOLDER_NAME;

            if (reference.IndexOf(contentAndLate) > -1)
            {
                string[] refParts = reference.Split(new char[] { PDM_SERVER_PATH_DELIMITER }, StringSplitOptions.RemoveEmptyEntries);

                if (refParts.Length > 1 && refParts[refParts.Length - 2].Equals(PDM_PROJECTS_FOLDER_NAME, StringComparison.InvariantCultureIgnoreCase))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Finds the first segment exactly equal to Libraries (case-sensitive) and requires at
        /// least two segments after it, so the reference lies inside a library rather than being
        /// the library folder. Example: g, Current, Libraries, L1, f puts Libraries at index 2, and
        /// 5 &gt; 4 gives true. g/Current/Libraries/L1 has 4 segments and gives false.
        /// </summary>
        public static bool IsReferenceUnderLibrary(string reference)
        {
            string contentAndLate = PDM_CONTENT_FOLDER_NAME + PDM_SERVER_PATH_DELIMITER + PDM_LIBRARIES_FOLDER_NAME;

            if (reference.IndexOf(contentAndLate) > -1)
            {
                string[] refParts = reference.Split(new char[] { PDM_SERVER_PATH_DELIMITER }, StringSplitOptions.RemoveEmptyEntries);
                if (refParts.Length > 1)
                {
                    //checking if the given reference has more after the library part
                    int index_content = Array.IndexOf(refParts, PDM_LIBRARIES_FOLDER_NAME);
                    if (index_content > -1 && refParts.Length > (index_content + 2))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Projects counterpart of IsReferenceUnderLibrary. At least two segments must follow
        /// Projects, as in g/Current/Projects/P1/f.
        /// </summary>
        public static bool IsReferenceUnderProject(string reference)
        {
            string contentAndLate = PDM_CONTENT_FOLDER_NAME + PDM_SERVER_PATH_DELIMITER + PDM_PROJECTS_FOLDER_NAME;

            if (reference.IndexOf(contentAndLate) > -1)
            {
                string[] refParts = reference.Split(new char[] { PDM_SERVER_PATH_DELIMITER }, StringSplitOptions.RemoveEmptyEntries);
                if (refParts.Length > 1)
                {
                    //checking if the given reference has more after the project part
                    int index_content = Array.IndexOf(refParts, PDM_PROJECTS_FOLDER_NAME);
                    if (index_content > -1 && refParts.Length > (index_content + 2))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Needs only one segment after Libraries, so a library folder itself counts.
        /// g/Current/Libraries/L1 gives 4 &gt; 3, which is true, while g/Current/Libraries alone is
        /// false.
        /// </summary>
        public static bool IsReferenceUnderLibraries(string reference)
        {
            string contentAndLate = PDM_CONTENT_FOLDER_NAME + PDM_SERVER_PATH_DELIMITER + PDM_LIBRARIES_FOLDER_NAME;

            if (reference.IndexOf(contentAndLate) > -1)
            {
                string[] refParts = reference.Split(new char[] { PDM_SERVER_PATH_DELIMITER }, StringSplitOptions.RemoveEmptyEntries);
                if (refParts.Length > 1)
                {
                    //checking if the given reference has more after the Libraries part
                    int index_content = Array.IndexOf(refParts, PDM_LIBRARIES_FOLDER_NAME);
                    if (index_content > -1 && refParts.Length > (index_content + 1))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Projects counterpart of IsReferenceUnderLibraries. g/Current/Projects/P1 is true.
        /// </summary>
        public static bool IsReferenceUnderProjects(string reference)
        {
            string contentAndLate = PDM_CONTENT_FOLDER_NAME + PDM_SERVER_PATH_DELIMITER + PDM_PROJECTS_FOLDER_NAME;

            if (reference.IndexOf(contentAndLate) > -1)
            {
                string[] refParts = reference.Split(new char[] { PDM_SERVER_PATH_DELIMITER }, StringSplitOptions.RemoveEmptyEntries);
                if (refParts.Length > 1)
                {
                    //checking if the given reference has more after the Projects part
                    int index_content = Array.IndexOf(refParts, PDM_PROJECTS_FOLDER_NAME);
                    if (index_content > -1 && refParts.Length > (index_content + 1))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Tries the project root first and falls back to the library root. It returns null when
        /// neither applies.
        /// </summary>
        public static string GetRootFolderReference(string reference)
        {
            string pathPath = GetProjectReference(reference);
            if (pathPath == null)
            {
                pathPath = GetLibraryReference(reference);
            }
            return pathPath;
        }

        /// <summary>
        /// Returns the prefix up to and including the segment after the first Projects segment,
        /// rejoined with '/' and ending in '/'. Example: /g/Current/Projects/P1/sub/f splits into
        /// g, Current, Projects, P1, sub, f. Projects is at index 2, so 4 segments are taken,
        /// giving g/Current/Projects/P1/ without the leading slash. It returns null when nothing
        /// follows Projects.
        /// </summary>
        public static string GetProjectReference(string reference)
        {
            string contentAndLate = PDM_CONTENT_FOLDER_NAME + PDM_SERVER_PATH_DELIMITER + PDM_PROJECTS_FOLDER_NAME;

            if (reference.IndexOf(contentAndLate) > -1)
            {
                string[] refParts = reference.Split(new char[] { PDM_SERVER_PATH_DELIMITER }, StringSplitOptions.RemoveEmptyEntries);
                if (refParts.Length > 0)
                {
                    int index_content = Array.FindIndex(refParts, x => x == PDM_PROJECTS_FOLDER_NAME);
                    if (index_content > -1)
                    {
                        const int increment = 1;
                        // For Projects at index 2 this gives 4. The second 1 includes the project
                        // folder that follows Projects.
                        int segmentCount = index_content + increment + increment; //first "increment" is for the positional index to length, second "increment" 
                        if (refParts.Length >= segmentCount)
                        {
                            string[] taken = refParts.Take(segmentCount).ToArray();
                            string delimiter = PDM_SERVER_PATH_DELIMITER.ToString();
                            string projRefPath = String.Join(delimiter, taken);

                            //making sure that the string ends with '/'                            
                            if (!projRefPath.EndsWith(delimiter)) 
                            {
                                projRefPath += PDM_SERVER_PATH_DELIMITER;
                            }
                            return projRefPath;
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Libraries counterpart of GetProjectReference. g/Current/Libraries/L1/f gives
        /// g/Current/Libraries/L1/, and the result is null when nothing follows Libraries.
        /// </summary>
        public static string GetLibraryReference(string reference)
        {
            string contentAndLate = PDM_CONTENT_FOLDER_NAME + PDM_SERVER_PATH_DELIMITER + PDM_LIBRARIES_FOLDER_NAME;

            if (reference.IndexOf(contentAndLate) > -1)
            {
                string[] refParts = reference.Split(new char[] { PDM_SERVER_PATH_DELIMITER }, StringSplitOptions.RemoveEmptyEntries);
                if (refParts.Length > 0)
                {
                    int index_content = Array.FindIndex(refParts, x => x == PDM_LIBRARIES_FOLDER_NAME);
                    if (index_content > -1)
                    {
                        const int increment = 1;
                        int segmentCount = index_content + increment + increment; //first "increment" is for the positional index to length, second "increment" 
                        if (refParts.Length >= segmentCount)
                        {
                            string[] taken = refParts.Take(segmentCount).ToArray();
                            string delimiter = PDM_SERVER_PATH_DELIMITER.ToString();
                            string projRefPath = String.Join(delimiter, taken);

                            //making sure that the string ends with '/'                            
                            if (!projRefPath.EndsWith(delimiter))
                            {
                                projRefPath += PDM_SERVER_PATH_DELIMITER;
                            }
                            return projRefPath;
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Takes segments up to and including the first Projects segment, so g/Current/Projects/P1
        /// gives g/Current/Projects/. Once Projects is found, its index is below the length, so the
        /// length check always passes.
        /// </summary>
        public static string GetProjectsReference(string reference)
        {
            string contentAndLate = PDM_CONTENT_FOLDER_NAME + PDM_SERVER_PATH_DELIMITER + PDM_PROJECTS_FOLDER_NAME;

            if (reference.IndexOf(contentAndLate) > -1)
            {
                string[] refParts = reference.Split(new char[] { PDM_SERVER_PATH_DELIMITER }, StringSplitOptions.RemoveEmptyEntries);
                if (refParts.Length > 0)
                {
                    int index_content = Array.FindIndex(refParts, x => x == PDM_PROJECTS_FOLDER_NAME);
                    if (index_content > -1)
                    {
                        const int increment = 1;
                        int segmentCount = index_content + increment; //positional index to length conversion
                        if (refParts.Length >= segmentCount)
                        {
                            string[] taken = refParts.Take(segmentCount).ToArray();
                            string delimiter = PDM_SERVER_PATH_DELIMITER.ToString();
                            string projRefPath = String.Join(delimiter, taken);

                            //making sure that the string ends with '/'                            
                            if (!projRefPath.EndsWith(delimiter))
                            {
                                projRefPath += PDM_SERVER_PATH_DELIMITER;
                            }
                            return projRefPath;
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Libraries counterpart of GetProjectsReference. g/Current/Libraries/L1 gives
        /// g/Current/Libraries/.
        /// </summary>
        public static string GetLibrariesReference(string reference)
        {
            string contentAndLate = PDM_CONTENT_FOLDER_NAME + PDM_SERVER_PATH_DELIMITER + PDM_LIBRARIES_FOLDER_NAME;

            if (reference.IndexOf(contentAndLate) > -1)
            {
                string[] refParts = reference.Split(new char[] { PDM_SERVER_PATH_DELIMITER }, StringSplitOptions.RemoveEmptyEntries);
                if (refParts.Length > 0)
                {
                    int index_content = Array.FindIndex(refParts, x => x ==  PDM_LIBRARIES_FOLDER_NAME);
                    if (index_content > -1)
                    {
                        const int increment = 1;
                        int segmentCount = index_content + increment; //positional index to length conversion
                        if (refParts.Length >= segmentCount)
                        {
                            string[] taken = refParts.Take(segmentCount).ToArray();
                            string delimiter = PDM_SERVER_PATH_DELIMITER.ToString();
                            string projRefPath = String.Join(delimiter, taken);

                            //making sure that the string ends with '/'                            
                            if (!projRefPath.EndsWith(delimiter))
                            {
                                projRefPath += PDM_SERVER_PATH_DELIMITER;
                            }
                            return projRefPath;
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// True when the first segment equal to "Recycle Bin" is second-to-last, so exactly one
        /// segment follows it: g/Current/Recycle Bin/item is true. This test does not check that
        /// Current comes before the bin segment.
        /// </summary>
        public static bool isReferenceDirectlyUnderBin(string reference)
        {
            string[] refParts = reference.Split(new char[] { PDM_SERVER_PATH_DELIMITER }, StringSplitOptions.RemoveEmptyEntries);
            if (refParts.Length > 0)
            {
                int indexAfBin = Array.FindIndex(refParts, x => x == PDM_BIN_FOLDER_DEFINITION_NAME);
                if (indexAfBin > -1 && refParts.Length - 2 == indexAfBin)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// True only when the bin segment is last and the first Current segment sits directly
        /// before it. Example: g/Current/Recycle Bin/ is true, while g/Current/Recycle Bin/x is
        /// false. Both searches find the first occurrence, so an earlier segment named Current
        /// makes the test fail.
        /// </summary>
        public static bool isBinFolder(string reference)
        {
            string[] refParts = reference.Split(new char[] { PDM_SERVER_PATH_DELIMITER }, StringSplitOptions.RemoveEmptyEntries);
            if (refParts.Length > 0)
            {
                int indexAfBin = Array.FindIndex(refParts, x => x == PDM_BIN_FOLDER_DEFINITION_NAME);
                int indexAfContent = Array.FindIndex(refParts, x => x == PDM_CONTENT_FOLDER_NAME);
                if (indexAfBin > -1 && indexAfContent == indexAfBin - 1) //should have exact index difference of 1
                {
                    if ((refParts.Length - 1) == indexAfBin)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Needs at least one segment after the bin and Current directly before the bin.
        /// g/Current/Recycle Bin/x/y is true, while the bin folder itself is false.
        /// </summary>
        public static bool isReferenceUnderBin(string reference)
        {
            string[] refParts = reference.Split(new char[] { PDM_SERVER_PATH_DELIMITER }, StringSplitOptions.RemoveEmptyEntries);
            if (refParts.Length > 0)
            {
                int indexAfBin = Array.FindIndex(refParts, x => x == PDM_BIN_FOLDER_DEFINITION_NAME);
                if (indexAfBin > -1 && indexAfBin < refParts.Length - 1)
                {
                    int indexAfContent = Array.FindIndex(refParts, x => x == PDM_CONTENT_FOLDER_NAME);
                    if (indexAfContent == (indexAfBin - 1)) //should have exact index difference of 1
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Returns the segment right after the bin, which is the top-level deleted entry: x for
        /// g/Current/Recycle Bin/x/y. It returns null when the structure does not match or nothing
        /// follows the bin.
        /// </summary>
        public static string getItemDirectlyUnderBin(string reference)
        {
            string[] refParts = reference.Split(new char[] { PDM_SERVER_PATH_DELIMITER }, StringSplitOptions.RemoveEmptyEntries);
            if (refParts.Length > 0)
            {
                int indexAfBin = Array.FindIndex(refParts, x => x == PDM_BIN_FOLDER_DEFINITION_NAME);
                if (indexAfBin > -1)
                {
                    int indexAfContent = Array.FindIndex(refParts, x => x == PDM_CONTENT_FOLDER_NAME);
                    if (indexAfContent == (indexAfBin - 1) && refParts.Length > indexAfBin + 1) //should have exact index difference of 1
                    {
                        return refParts[indexAfBin + 1];
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Plain case-sensitive substring test with no check on where the match falls, so deeper
        /// references also return true.
        /// </summary>
        public static bool HasProjectsReference(string reference)
        {
            string contentAndLate = PDM_CONTENT_FOLDER_NAME + PDM_SERVER_PATH_DELIMITER + PDM_PROJECTS_FOLDER_NAME;
            if (reference.IndexOf(contentAndLate) > -1)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Libraries counterpart of HasProjectsReference.
        /// </summary>
        public static bool HasLibrariesReference(string reference)
        {
            string contentAndLate = PDM_CONTENT_FOLDER_NAME + PDM_SERVER_PATH_DELIMITER + PDM_LIBRARIES_FOLDER_NAME;
            if (reference.IndexOf(contentAndLate) > -1)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Compares after trimming slashes from both ends and ignores case, so /g/Current/A/ and
        /// g/current/a match. Inner doubled slashes still make the paths differ.
        /// </summary>
        public static bool HasSameReferencePath(string firstReference, string secondReference)
        {
            return firstReference.Trim(PDM_SERVER_PATH_DELIMITER).Equals(secondReference.Trim(PDM_SERVER_PATH_DELIMITER), StringComparison.InvariantCultureIgnoreCase);
        }

        /// <summary>
        /// Pulls the safe name, the guid string and the relative reference out of the
        /// RepositoryReference and delegates to the string overload.
        /// </summary>
        public static string GetDisplayLocationFromReference(RepositoryReference repoReference)
        {
            string safeName = repoReference.RepositoryIdentifier.name;
            string safeGuid = repoReference.RepositoryIdentifier.guid.ToString();
            string reference = repoReference.RelativeItemReference;
            return GetDisplayLocationFromReference(safeName, safeGuid, reference);
        }

        /// <summary>
        /// Rewrites only references that contain the guid followed by /Current. For those, the guid
        /// becomes the safe name, bin items lose their top-level bin entry, and the first Current/
        /// is dropped. Every reference is then trimmed of slashes and each '/' becomes ' &gt; '.
        /// Example: G/Current/Projects/P1 with safe name S gives S &gt; Projects &gt; P1.
        /// </summary>
        public static string GetDisplayLocationFromReference(string safeName, string safeGuid, string reference)
        {
            string displayLocation = reference;

            if (displayLocation.IndexOf(safeGuid + PDM_SERVER_PATH_DELIMITER + PDM_CONTENT_FOLDER_NAME) > -1)
            {
                displayLocation = displayLocation.Replace(safeGuid, safeName);

                if (isReferenceUnderBin(reference))
                {
                    string itemDirectlyUnderBin = getItemDirectlyUnderBin(reference);
                    if (itemDirectlyUnderBin != null)
                    {
                        // Removes the entry name and the '/' after it, so S/Current/Recycle
                        // Bin/x/y becomes S/Current/Recycle Bin/y and finally S > Recycle Bin > y.
                        int index = displayLocation.IndexOf(itemDirectlyUnderBin);
                        const int increment = 1;
                        displayLocation = displayLocation.Remove(index, itemDirectlyUnderBin.Length + increment);
                    }
                }

                int contentIndex = displayLocation.IndexOf(PDM_CONTENT_FOLDER_NAME + PDM_SERVER_PATH_DELIMITER);
                if (contentIndex > -1)
                {
                    // The 1 removes the '/' after Current.
                    displayLocation = displayLocation.Remove(contentIndex, PDM_CONTENT_FOLDER_NAME.Length + 1);
                }
            }

            displayLocation = displayLocation.Trim(PDM_SERVER_PATH_DELIMITER).Replace(PDM_SERVER_PATH_DELIMITER.ToString(), (" " + PDM_DISPLAY_NAME_DELIMITER + " "));

            return displayLocation;
        }

        /// <summary>
        /// Depth-first search through nested profiles for the first non-profile value whose key
        /// equals propertyName. When propertyNamespace is set, only nested profiles stored under
        /// that key are entered, at every level, while plain values at any visited level still
        /// match by key. The result goes into the ref argument, which stays unchanged when nothing
        /// matches. If the argument is already non-null on entry, the loop stops after the first
        /// key.
        /// </summary>
        public static void GetPropertyValueFromProfileRecursively(Profile profile, string propertyName, string propertyNamespace, ref object propertyValue)
        {
            if (profile == null || string.IsNullOrEmpty(propertyName)) return;
            
            System.Collections.IEnumerator enumerator = profile.getKeys();
            while (enumerator.MoveNext())
            {
                // Keys are cast to string, so a non-string key throws.
                string key = (string)enumerator.Current;
                object proValue = profile.getValue(key);

                if (proValue is Profile)
                {
                    if(!string.IsNullOrEmpty(propertyNamespace) && !propertyNamespace.Equals(key)) continue;

                    GetPropertyValueFromProfileRecursively((Profile) proValue, propertyName, propertyNamespace, ref propertyValue);
                }
                else
                {
                    if (key.Equals(propertyName))
                    {
                        propertyValue = proValue;
                        return;
                    }
                }

                // Stops scanning the remaining keys once a nested call has filled in a value.
                if (propertyValue != null) break;
            }
        }

        /// <summary>
        /// Maps a fixed set of property names to AD type codes that override the normal type
        /// mapping. Names are compared exactly and case-sensitively, and every other name returns
        /// -1.
        /// </summary>
        public static int GetOverriddenADValueTypeForStandardPropertiesInPDM(string propertyName)
        {
            switch (propertyName)
            {
                case "ID_B10871FD_4858_4E25_9615_6A368AE53A8F":
                    return PropertyDefinition.ITEM_MULTI_SELECT_LIST_TYPE;
                case "ID_A048931E_476A_4AFB_B148_563BD18CDB64":
                    return PropertyDefinition.ITEM_MULTI_SELECT_LIST_TYPE;
                case "ID_3C5166E4_AD01_4766_A78E_6C797A0FC039":
                    return PropertyDefinition.ITEM_MULTI_SELECT_LIST_TYPE;
                case "ID_C7A7C85C_2799_4d21_B30F_9112639A48F9":
                    return PropertyDefinition.ITEM_MULTI_SELECT_LIST_TYPE;
                case "ID_D6332117_4AD2_49c5_AB02_46CD4300145E":
                    return PropertyDefinition.ITEM_MULTI_SELECT_LIST_TYPE;
                case "ID_75B0C521_4D1B_417c_89E6_4728FD9E4947":
                    return PropertyDefinition.ITEM_MULTI_SELECT_LIST_TYPE;
                case "ID_75C0FA48_F849_468c_821F_7DCA927CD4D7":
                    return PropertyDefinition.ITEM_MULTI_SELECT_LIST_TYPE;
                case "ID_4B076A93_C9BF_4269_96AF_C29594B76B4C":
                    return PropertyDefinition.ITEM_MULTI_SELECT_LIST_TYPE;

                case "Version_Comment":
                    return PropertyDefinition.ITEM_MULTLINE_TEXT_TYPE;
                case "description":
                    return PropertyDefinition.ITEM_MULTLINE_TEXT_TYPE;

                default:
                    return -1;
            }
        }

        /// <summary>
        /// Maps a PDM value type name to an AD property type code, and unknown names fall back to
        /// TEXT_TYPE. For these seven types GetPDMPropertyTypeFromADType reverses the mapping, so a
        /// round trip returns the original name.
        /// </summary>
        public static int GetADPropertyTypeFromPDMType(string pdmValueType)
        {
            switch (pdmValueType)
            {
                case MFPropertyDefValueType.Text:
                    return PropertyDefinition.TEXT_TYPE;
                case MFPropertyDefValueType.Integer:
                    return PropertyDefinition.INTEGER_TYPE;
                case MFPropertyDefValueType.Real:
                    return PropertyDefinition.REAL_TYPE;
                case MFPropertyDefValueType.DateTime:
                    return PropertyDefinition.DATE_TIME_TYPE;
                case MFPropertyDefValueType.ItemSingleSelect:
                    return PropertyDefinition.ITEM_MULTI_SELECT_LIST_TYPE;
                case MFPropertyDefValueType.ItemMultiSelect:
                    return  PropertyDefinition.ITEM_MULTILINE_SELECT_LIST_TYPE;
                case MFPropertyDefValueType.MultilineText:
                    return PropertyDefinition.ITEM_MULTLINE_TEXT_TYPE;
                default:
                    return PropertyDefinition.TEXT_TYPE;
            }
        }

        /// <summary>
        /// Codes not listed, including the -1 returned by the override lookup, map to Text.
        /// </summary>
        public static string GetPDMPropertyTypeFromADType(int adValueTypeInt)
        {
            switch (adValueTypeInt)
            {
                case PropertyDefinition.TEXT_TYPE:
                    return MFPropertyDefValueType.Text;
                case PropertyDefinition.INTEGER_TYPE:
                    return MFPropertyDefValueType.Integer;
                case PropertyDefinition.REAL_TYPE:
                    return MFPropertyDefValueType.Real;
                case PropertyDefinition.DATE_TIME_TYPE:
                    return MFPropertyDefValueType.DateTime;
                case PropertyDefinition.ITEM_MULTI_SELECT_LIST_TYPE:
                    return MFPropertyDefValueType.ItemSingleSelect;
                case PropertyDefinition.ITEM_MULTILINE_SELECT_LIST_TYPE:
                    return MFPropertyDefValueType.ItemMultiSelect;
                case PropertyDefinition.ITEM_MULTLINE_TEXT_TYPE:
                    return MFPropertyDefValueType.MultilineText;  
                default:
                    return MFPropertyDefValueType.Text;
            }
        }

        /// <summary>
        /// Ranks each supported value type from 1 (Text) to 7 (ItemMultiSelect) for ordering. Any
        /// other name throws PdmException instead of falling back.
        /// </summary>
        public static int GetPDMValueTypeSortOrder(string pdmValueType)
        {
            switch (pdmValueType)
            {
                case MFPropertyDefValueType.Text:
                    return 1;
                case MFPropertyDefValueType.MultilineText:
                    return 2;
                case MFPropertyDefValueType.DateTime:
                    return 3;
                case MFPropertyDefValueType.Integer:
                    return 4;
                case MFPropertyDefValueType.Real:
                    return 5;
                case MFPropertyDefValueType.ItemSingleSelect:
                    return 6;
                case MFPropertyDefValueType.ItemMultiSelect:
                    return 7;
                default:
                    throw new PdmException("Unsupported value type for property definition in PDM.", false);
            }
        }

        /// <summary>
        /// Fixed lookup from item type codes to item definition codes, for example 7 gives 32. Any
        /// code not listed returns -1.
        /// </summary>
        public static int GetItemDefinitionForADDocuments(int itemType)
        {
            switch (itemType)
            {
                case 1:
                    return 31;
                case 2:
                    return 33;
                case 7:
                    return 32;
                case 3:
                    return 34;
                case 6:
                    return 35;
                case 8:
                    return 38;
                case 9:
                    return 39;
                case 4:
                    return 37;
                case 11:
                    return 36;
                default:
                    return -1;
            }
        }

        /// <summary>
        /// Linear scan that compares each ItemDefinitionId's string form with the given id using
        /// exact, case-sensitive equality. It returns the first match or null, and an element that
        /// is not an ItemDefinitionThumbnail throws on the cast.
        /// </summary>
        public static ItemDefinitionThumbnail FindDefinitionForPDMClass(Sequence classDefThumbnails, string itemDefinitionId)
        {
            int size = classDefThumbnails.size();
            for (int i = 0; i < size; i++)
            {
                ItemDefinitionThumbnail itemDefinitionThumbnail = (ItemDefinitionThumbnail)classDefThumbnails.at(i);
                if (itemDefinitionThumbnail.ItemDefinitionId.ToString().Equals(itemDefinitionId))
                {
                    return itemDefinitionThumbnail;
                }
            }
            return null;
        }

        public static bool IsCustomDefinition(int itemDefinitionCategoryId)
        {
            // Returns false for 51, 52 and the range 2 to 50 inclusive. Every other value counts
            // as custom, including 0, 1, negatives and 53 and above.
            return itemDefinitionCategoryId != 51 && itemDefinitionCategoryId != 52 && (itemDefinitionCategoryId < 2 || itemDefinitionCategoryId > 50);
        }

        /// <summary>
        /// Names the next instance CD_&lt;itemDefId&gt;_Instance_&lt;highestIndex + 1&gt;, so
        /// highestIndex 3 with itemDefId 42 gives CD_42_Instance_4.
        /// </summary>
        public static string GetNewInstanceNameFormatted(long highestIndex, long itemDefId)
        {
            const int increment = 1;
            long newInstanceIndex = highestIndex + increment;
            string ItemDefId = itemDefId.ToString();
            return "CD_" + ItemDefId + "_Instance_" + newInstanceIndex;
        }

        /// <summary>
        /// Expects only the numeric index, not a full name. A full name such as CD_42_Instance_3
        /// fails to parse, counts as 0 and yields CD_42_Instance_1.
        /// </summary>
        public static string GetNewInstanceNameFormatted(string instanceNameWithHighestIndex, long itemDefId)
        {
            long highestIndex = 0;
            if (!long.TryParse(instanceNameWithHighestIndex, out highestIndex))
            {
                highestIndex = 0; //The name doesn't conform to the pattern. Treat it as the file has no instance and can take the first name.
            }
            return GetNewInstanceNameFormatted(highestIndex, itemDefId);
        }

        /// <summary>
        /// Treats the text after the last '_' of each original instance name as its index and keeps
        /// the largest, counting non-numeric tails as 0. Example: names ending _2 and _5 give
        /// CD_&lt;id&gt;_Instance_6, and null or empty input gives _Instance_1.
        /// </summary>
        public static string GetNewInstanceNameFormatted(ItemInstanceThumbnail[] existingInstances, long itemDefId)
        {
            long highestIndex = 0;
            if (existingInstances != null && existingInstances.Length > 0)
            {
                foreach (ItemInstanceThumbnail instanceThumbnail in existingInstances)
                {
                    string macroName = instanceThumbnail.OriginalItemInstanceName.Split('_').Last();
                    long numOfInstances = 0;
                    if (!long.TryParse(macroName, out numOfInstances))
                    {
                        numOfInstances = 0; //The name doesn't conform to the pattern. Treat it as the file has no instance and can take the first name.
                    }
                    if (numOfInstances > highestIndex)
                    {
                        highestIndex = numOfInstances;
                    }
                }
            }
            return GetNewInstanceNameFormatted(highestIndex, itemDefId);
        }

        /// <summary>
        /// Upper-cases only the first character using the current culture. Null, empty or
        /// whitespace input is returned unchanged.
        /// </summary>
        public static string FirstCharToUpper(string input)
        {
            if (string.IsNullOrWhiteSpace(input)) return input;

            string first = input[0].ToString().ToUpper();
            string others = input.Length > 1 ? input.Substring(1) : string.Empty;

            return first + others;
        }

        /// <summary>
        /// Returns the part after the first backslash, or the whole input when there is no
        /// backslash. dom\ gives string.Empty, and null input throws on Contains.
        /// </summary>
        public static string GetLockUserName(string domainAndUserName)
        {
            string userName = string.Empty;
            if (domainAndUserName.Contains(PDM_LOCAL_PATH_DELIMITER))
            {
                string[] userNameParts = domainAndUserName.Split(PDM_LOCAL_PATH_DELIMITER);
                if (userNameParts.Length > 1)
                {
                    userName = userNameParts[1];
                }
                else
                {
                    userName = userNameParts[0];
                }
            }
            else
            {
                userName = domainAndUserName;
            }
            return userName;
        }

        /// <summary>
        /// True when a lock user is set and LockedFrom differs from this machine's name by exact,
        /// case-sensitive comparison.
        /// </summary>
        public static bool isLockedFromAnotherMachine(PdmItemThumbnail itemThumbnail)
        {
            if (itemThumbnail.LockUser != null && (!itemThumbnail.LockedFrom.Equals(Environment.MachineName)))
            {
                return true;
            }
            return false;
        }

        #endregion

        /// <summary>
        /// Derives a repeatable Guid from the path by hashing its UTF-8 bytes with SHA-1 and
        /// wrapping the result in the project's Guid type. The same path always gives the same
        /// Guid, while paths that differ only in case or slashes give different ones.
        /// </summary>
        public Guid guidFromRelativePath(string relativePath)
        {
            byte[] relativePathHashBytes = Encoding.UTF8.GetBytes(relativePath);
            byte[] hash = new SHA1CryptoServiceProvider().ComputeHash(relativePathHashBytes);
            // System.Guid needs exactly 16 bytes, so the 20-byte SHA-1 hash is cut down to its
            // first 16.
            Array.Resize(ref hash, 16);
            return new Guid(new System.Guid(hash));
        }

        /// <summary>
        /// Builds a folder reference with an empty item name under the given safe. Its Guid is
        /// hashed from pathFromRoot through PDMHelper.Singleton, so the same path always maps to
        /// the same id.
        /// </summary>
        public virtual RepositoryReference createReferenceForFolderFromPath(RepositoryIdentifier identifier, string pathFromRoot)
        {
            ReferenceParser rp = ReferenceParser.createParser(identifier.ToString());
            rp.FolderPath = pathFromRoot;
            rp.ItemName = "";
            Guid guid = PDMHelper.Singleton.guidFromRelativePath(pathFromRoot);
            return new RepositoryReference(rp.ItemReference, guid, int.MinValue, com.renvonix.repository.Type.Folder);
        }

        /// <summary>
        /// Takes the item's parent path with Path.GetDirectoryName, which can return backslash
        /// separators, and converts them back to '/' before building the folder reference.
        /// </summary>
        public RepositoryReference createFolderReferenceFromItem(RepositoryReference itemReference)
        {
            string directoryName = System.IO.Path.GetDirectoryName(itemReference.RelativeItemReference);
            directoryName = directoryName.Replace(PDM_LOCAL_PATH_DELIMITER, PDM_SERVER_PATH_DELIMITER);
            return PDMHelper.Singleton.createReferenceForFolderFromPath(itemReference.RepositoryIdentifier, directoryName);
        }

        /// <summary>
        /// Case-insensitive match on the name Unknown, done by lower-casing both strings with
        /// current culture rules.
        /// </summary>
        public static bool IsInternalClassDefinition(string itemDefinitionName)
        {
            return itemDefinitionName.ToLower().Equals("Unknown".ToLower());
        }

        /// <summary>
        /// Looks up the localized label for a value type. Text and any name not listed both get the
        /// text label.
        /// </summary>
        public static string GetPDMPropertyValueTypeDisplayName(string pdmValueTypeName)
        {
            switch (pdmValueTypeName)
            {
                case MFPropertyDefValueType.MultilineText:
                    return LString.getLocalizedString("DLG_PDM_NEW_PROPERTY_PAGE_DATA_VALUETYPE_MULTILINE");
                case MFPropertyDefValueType.Integer:
                    return LString.getLocalizedString("DLG_PDM_NEW_PROPERTY_PAGE_DATA_VALUETYPE_INTEGER");
                case MFPropertyDefValueType.Real:
                    return LString.getLocalizedString("DLG_PDM_NEW_PROPERTY_PAGE_DATA_VALUETYPE_REAL");
                case MFPropertyDefValueType.DateTime:
                    return LString.getLocalizedString("DLG_PDM_NEW_PROPERTY_PAGE_DATA_VALUETYPE_DATE");
                case MFPropertyDefValueType.ItemSingleSelect:
                    return LString.getLocalizedString("DLG_PDM_NEW_PROPERTY_PAGE_DATA_VALUETYPE_SINGLESELECT");
                case MFPropertyDefValueType.ItemMultiSelect:
                    return LString.getLocalizedString("DLG_PDM_NEW_PROPERTY_PAGE_DATA_VALUETYPE_MULTISELECT");
                default:
                    return LString.getLocalizedString("DLG_PDM_NEW_PROPERTY_PAGE_DATA_VALUETYPE_TEXT");
            }
        }
    }
}
