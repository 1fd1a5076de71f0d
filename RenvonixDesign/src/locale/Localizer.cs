/*
 * Resolves localized strings, images, dialogs and number formats from compiled .resources files
 * kept in a per-version Lang folder under the all-users application data directory. The static
 * constructor fixes the default file names and calls initialize. initialize finds that folder,
 * loads the default string and image files, then builds one manager per existing file along the
 * preferred locale's culture chain, most specific first. Lookups ask an optional resource editor
 * first, then a weak-reference cache, then the first manager holding the key, then the default
 * manager. Each manager reads its whole file into memory when built.
 */
using System;
using System.IO;
using System.Collections;
using System.Resources;
using System.Text;
using System.Globalization;
using System.Windows.Forms;
using System.Drawing;

using Microsoft.Win32;

using SysString = System.String;

namespace com.renvonix.executive.locale
{
    /// <summary>
    /// State lives in static fields that initialize replaces wholesale, which drops cache entries
    /// from any earlier initialization.
    /// </summary>
    public sealed class Localizer
    {
        //**************************************************
        // Constants
        //**************************************************

        public const string PREFERRED_LOCALE = "PreferredLocale";
        public const string RESOURCES_EXTENSION = ".resources"; 
        public const string TEXT_EXTENSION = ".txt"; 
        public const string STRING_RESOURCES_BASE_NAME = "RenvonixDesign";
        public const string IMAGE_RESOURCES_BASE_NAME = "RenvonixDesignImages";
        public const string DIALOG_RESOURCES_BASE_NAME = "RenvonixDesignDlg";
        private const string DIR_LANGUAGE = "Lang";

        /// <summary>
        /// Locale ID of the three-letter code "enu", resolved through LocaleCode in the static
        /// constructor.
        /// </summary>
        private static readonly int DEFAULT_LOCALE_ID;

        /// <summary>
        /// File names, not paths, of the default string and image resources, built from the base
        /// names and the "enu" culture; initialize joins them to the resource directory.
        /// </summary>
        private static readonly string DEFAULT_STRING_RESOURCES;
        private static readonly string DEFAULT_IMAGE_RESOURCES;

        private const string PRODUCT_NAME = "Renvonix Design"; 


        private const int CSIDL_COMMON_APPDATA = 0x0023;  // Application Data for All Users (WindowsXP)
        private const string DIR_AD_RESOURCES = "DIR_AD_RESOURCES";

        [System.Runtime.InteropServices.DllImport("ShFolder", CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        private static extern int SHGetFolderPath(
	        int hwndOwner, 
	        int nFolder, 
	        int hToken, 
	        int dwFlags,
            System.Text.StringBuilder pszPath);


        /// <summary>
        /// Maps resource ID to WeakReference, so cached objects can be collected; once collected
        /// they are reloaded from the managers on the next lookup.
        /// </summary>
        private static Hashtable resourceCache = null;
        /// <summary>
        /// Same weak-reference scheme, but holding only strings from the default manager, so
        /// default text never mixes with localized text.
        /// </summary>
        private static Hashtable defaultStringCache = null;
        private static string resourceDirectoryPath = null;

        /// <summary>
        /// Loaded only when both default files exist; the default string manager answers every
        /// string lookup that no locale file holds.
        /// </summary>
        private static ResourceManager defaultImageManager = null;
        private static ResourceManager defaultStringManager = null;

        /// <summary>
        /// Ordered most specific locale first, and the first manager containing a key wins. The
        /// image array is empty after initializeManagers, so images come from the default image
        /// manager.
        /// </summary>
        private static ResourceManager[] stringResourceManagers = null;
        private static ResourceManager[] imageResourceManagers = null;

        //**************************************************
        // Class Methods
        //**************************************************

        public static string formatMessage(string message, object[] positionalArguments)
        {
            // A doubled single quote ('') is written once and a lone one is kept, as String.Format
            // gives quotes no meaning, so "it's {0}" and "it''s {0}" both show one apostrophe.
            StringBuilder protectedMessage = new StringBuilder();
            // Copies into a char array so the loop can peek one character ahead; a null message
            // throws here.
            char[] chars = new char[message.Length];
            SupportClass.GetCharsFromString(message, 0, chars.Length, chars, 0);
            for (int position = 0; position < chars.Length; position++)
            {
                char thisChar = chars[position];
                protectedMessage.Append(thisChar);
                // Trace for "it''s {0}" with argument 5: the first quote is appended and the
                // second skipped, giving "it's {0}", which String.Format turns into "it's 5".
                // Braces are still parsed by String.Format, so a literal brace must be doubled.
                if (thisChar == '\'' && position + 1 < chars.Length && chars[position + 1] == '\'') position++;
            }

            return String.Format(protectedMessage.ToString(), positionalArguments);
        }

        /// <summary>
        /// Optional hook consulted before the caches in getLocalizedObject and getLocalizedDialog,
        /// so edited values override loaded ones.
        /// </summary>
        private static IResourceEditor resourceEditor = null;
        private static bool canEditResources = false;
        /// <summary>
        /// IDs of strings looked up while editing is enabled, most recent first; the list is never
        /// trimmed and survives reinitialization.
        /// </summary>
        private static ArrayList mruStrings;
        private static bool isInitialized = false;

        /// <summary>
        /// Turning this on makes getLocalizedObject record string lookups in the MRU list; turning
        /// it off stops recording but keeps the list.
        /// </summary>
        public static bool CanEditResources
        {
            get
            {
                return canEditResources;
            }
            set
            {
                canEditResources = value;
            }
        }

        /// <summary>
        /// Taken from the current culture, not from the preferred resource locale.
        /// </summary>
        public static string ListSeparator
        {
            get
            {
                return Locale.TextInfo.ListSeparator;
            }
        }

        public static System.Globalization.CultureInfo Locale
        {
            get
            {
                return System.Globalization.CultureInfo.CurrentCulture;
            }
        }

        public static String getLocaleFileNameFromBase(CultureInfo locale, String resourceFileBaseName)
        {
            try
            {
                // The file name is base + "_" + three-letter Windows language name + ".resources",
                // for example RenvonixDesign_ENU.resources when the name is ENU.
                return resourceFileBaseName + "_" + locale.ThreeLetterWindowsLanguageName + RESOURCES_EXTENSION;
            }
            catch (System.Exception /*ex*/)
            {
                // Reached when the culture has no Windows three-letter name; LocaleCode supplies
                // the code instead.
                return resourceFileBaseName + "_" + LocaleCode.lookupLocale(locale).ThreeLetterCode + RESOURCES_EXTENSION;
            }
        }

        public static ArrayList MRUStrings
        {
            get
            {
                // Hands out a shallow copy so callers cannot reorder or change the live list.
                return (ArrayList)mruStrings.Clone();
            }
        }

        /// <summary>
        /// Reads the preferred three-letter locale code from a per-user registry key named after
        /// the installed version, creating the key if needed. When the value is absent it stores
        /// and returns "enu". Failures are swallowed: one before the read gives null, while one
        /// during the store still returns "enu".
        /// </summary>
        public static String getPreferredLocale()
        {
            String result = null;
            try 
            {
                RegistryKey adSettings = Registry.CurrentUser.CreateSubKey(
                    "Software\\Renvonix, Inc.\\Renvonix Design\\" + Executive.getInstalledVersion());
                // A value of another registry type makes this cast throw, which the catch turns
                // into a null result.
                result = (String) adSettings.GetValue(PREFERRED_LOCALE);
                if (result == null) 
                {
                    result = "enu";
                    adSettings.SetValue(PREFERRED_LOCALE, result);
                }
            }
            catch (Exception) 
            { 
                /* ignore */ 
            }
            return result;
        }

        /// <summary>
        /// Writes under the same key getPreferredLocale reads, and errors are ignored, so a failed
        /// write leaves the old preference. The new value only affects lookups after loadResources
        /// rebuilds the managers.
        /// </summary>
        public static void setPreferredLocale(String localeValue)
        {
            try
            {
                RegistryKey adSettings = Registry.CurrentUser.CreateSubKey(
                    "Software\\Renvonix, Inc.\\Renvonix Design\\" +
                    Executive.getInstalledVersion());
                adSettings.SetValue(PREFERRED_LOCALE, localeValue);
            }
            catch (System.Exception)
            {
                /* ignore */
            }
        }

        /// <summary>
        /// Drops one trailing backslash, then creates the directory and any missing parents if it
        /// does not exist; null passes through unchanged.
        /// </summary>
        private static String checkDirectory(String directoryPath)
        {
            if (directoryPath != null) // directory was found
            {
                if (directoryPath.EndsWith("\\"))
                {
                    directoryPath = directoryPath.Substring(0, directoryPath.Length - 1);
                }
                if (!Directory.Exists(directoryPath))
                {
                    Directory.CreateDirectory(directoryPath);
                }
            }
            return directoryPath;
        }

        public static string ResourceDirectoryPath 
        {
            get 
            {
                // Computed once and cached; checkDirectory creates the folder, so the first read
                // has a side effect on disk.
                if (resourceDirectoryPath == null)
                {
                    try
                    {
                        string PathStr = null;

                        // 260 characters is the Windows MAX_PATH size the shell call expects for
                        // its output buffer.
                        System.Text.StringBuilder szPath = new System.Text.StringBuilder(260); 
        
                        // A return of 0 means success; any other result leaves PathStr null and
                        // raises the exception below.
                        if( SHGetFolderPath( 
                            0, 
                            CSIDL_COMMON_APPDATA, 
                            0, 
                            0,
                            szPath) == 0)
                        {
                            PathStr = szPath.ToString();
                        }

                        if (PathStr == null)
                            throw new System.SystemException("Error getting CSIDL_COMMON_APPDATA folder");

                        // Resulting layout: <common app data>\Renvonix Design\<installed
                        // version>\Lang.
                        PathStr = PathStr + System.IO.Path.DirectorySeparatorChar + PRODUCT_NAME + 
                            System.IO.Path.DirectorySeparatorChar + Executive.getInstalledVersion() + 
                            System.IO.Path.DirectorySeparatorChar + DIR_LANGUAGE;

                        resourceDirectoryPath = PathStr;

                        resourceDirectoryPath = checkDirectory(resourceDirectoryPath);

                    }
                    catch (Exception e) 
                    {
                        // Only the message survives; the original exception type and stack are not
                        // kept.
                        throw new System.SystemException(e.Message);
                    }
                }
                return resourceDirectoryPath;
            }
        }

        public static IResourceEditor ResourceEditor
        {
            get
            {
                return resourceEditor;
            }
            set
            {
                resourceEditor = value;
            }
        }

        public static void initialize() 
        {

            // Repeated calls do nothing once setup has finished; loadResources clears the flag to
            // force a rebuild.
            if (!isInitialized)
            {
                // Fresh caches drop every weakly held object from an earlier initialization.
                resourceCache = new Hashtable();
                defaultStringCache = new Hashtable();
                // Reading the property here computes the path and creates the folder on first run.
                resourceDirectoryPath = ResourceDirectoryPath;
                string defaultStringResFilePath = resourceDirectoryPath + 
                    System.IO.Path.DirectorySeparatorChar + Localizer.DEFAULT_STRING_RESOURCES;
                string defaultImageResFilePath = resourceDirectoryPath + 
                    System.IO.Path.DirectorySeparatorChar + Localizer.DEFAULT_IMAGE_RESOURCES;

                // Without both default files the method returns early. The default managers and
                // locale arrays keep their earlier values, null on first run, and isInitialized
                // stays false so a later call retries.
                if (System.IO.File.Exists(defaultStringResFilePath) == false ||
                    System.IO.File.Exists(defaultImageResFilePath) == false )
                {
                    return;
                }

                // Defaults load before the locale managers and the flag is set last, so an
                // exception while building managers leaves the next call free to retry.
                defaultImageManager = createResourceManager(defaultImageResFilePath);
                defaultStringManager = createResourceManager(defaultStringResFilePath);
                initializeManagers();
                isInitialized = true;
            }
    
        }

        public static string getTLAFromResourceFile(String fileName)
        {
            // A name without ".resources" gives null; the first occurrence is used.
            int pos = fileName.IndexOf(RESOURCES_EXTENSION);

            if (pos != -1)
            {
                // The three characters before ".resources" are taken, for example "ENU" from
                // "RenvonixDesign_ENU.resources". A name shorter than three characters before the
                // extension makes Substring throw.
                return fileName.Substring(pos - 3, pos - (pos - 3));
            }

            return null;   //should not be here
        }

        /// <summary>
        /// Internalisation normalises a locale's decimal separator, typically a period or comma,
        /// to a period. Only the first occurrence will be normalised.
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static string internalizeNumber(string value)
        {
            // With a comma separator, "3,5" becomes "3.5" and "12," becomes "12."; with a period
            // separator the text comes back with the same content.
            String decimalSeparator = System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
            int pos = value.IndexOf(decimalSeparator);
            if (pos != -1)
            {
                if (pos == value.Length - 1)
                {
                    return value.Substring(0, pos) + ".";
                }
                else
                {
                    return value.Substring(0, pos) + "." + value.Substring(pos + 1);
                }
            }
            else
            {
                return value;
            }
        }

        public static bool isDisposed(Object obj)
        {
            try
            {
                // Null and non-image values count as not disposed.
                if (obj == null || obj is Image == false)
                {
                    return false;
                }

                // Copying the image reads its size and pixels, which throws once the image has
                // been disposed; any exception here is treated as disposal. The copy is disposed
                // straight away.
                Bitmap bmp = new Bitmap((Image)obj);

                System.Drawing.Imaging.ImageFormat temp = bmp.RawFormat;

                bmp.Dispose();

                return false;
            }
            catch (System.Exception /* e */)
            {
                return true;
            }
        }

        public static void loadLicensedResources(ArrayList list)
        {            
            loadResources();
        }

        public static void loadResources()
        {
            // Clearing the flag makes initialize rebuild caches and managers, picking up a changed
            // preferred locale or new files.
            isInitialized = false;
            initialize();
        }

        public static string localizeNumber(string value)
        {
            String decimalSeparator = System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
            // Converts from the internal period form back to the current culture's separator.
            return localizeNumber(value, decimalSeparator);
        }
        
        /// <summary>
        ///  Localization denormalises the decimal separator for java to the locale's actual decimal
        ///  separator which is typically a period or comma. Only the first occurrence
        ///  will be transformed.
        /// </summary>
        /// <param name="value"></param>
        /// <param name="decimalSeparator"></param>
        /// <returns></returns>
        public static string localizeNumber(string value, string decimalSeparator)
        {
            // With separator ",", "3.5" becomes "3,5" and "1.000.5" becomes "1,000.5", since only
            // the first period changes.
            int pos = value.IndexOf(".");

            if (pos != -1)
            {
                if (pos == value.Length - 1)
                {
                    return value.Substring(0, pos) + decimalSeparator;
                }
                else
                {
                    return value.Substring(0, pos) + decimalSeparator + value.Substring(pos + 1);
                }
            }
            else
            {
                return value;
            }
        }
        
        public static void reloadResourceCache(Hashtable table)
        {
            // Each entry is wrapped in a WeakReference, so resourceCache keeps the objects only
            // while something else still references them.
            System.Collections.IEnumerator e = table.Keys.GetEnumerator();
            while (e.MoveNext())
            {
                Object key = e.Current;
                SupportClass.AddToHashTable(resourceCache, key, new WeakReference(table[key]));
            }
        }

        public static bool useMetric()
        {
            // Uses the region of the current culture, so the answer follows the user's regional
            // settings rather than the preferred resource locale.
            RegionInfo region = new RegionInfo(Locale.Name);
            return region.IsMetric;
        }

        /// <summary>
        /// Given any of the constants defined in LImageSize, this routine will return
        /// the corresponding image dimensions.
        /// </summary>
        public static Size getImageSize(LImageSize size)
        {
            // Small, Medium, Large and ExLarge map to squares of 16, 24, 32 and 48 pixels; any
            // other value throws ArgumentException.
            switch (size)
            {
                case LImageSize.Small:
                    {
                        return new Size(16, 16);
                    }
                case LImageSize.Medium:
                    {
                        return new Size(24, 24);
                    }
                case LImageSize.Large:
                    {
                        return new Size(32, 32);
                    }
                case LImageSize.ExLarge:
                    {
                        return new Size(48, 48);
                    }
                default:
                    {
                        throw new System.ArgumentException();
                    }
            }
        }

        internal static String getDefaultString(LString lString)
        {
            // Reads only the default manager and ignores the resource editor and locale files, so
            // it always gives default-language text.
            string resourceID = lString.resourceID;

            WeakReference wr = (WeakReference)defaultStringCache[resourceID];
            Object value = (wr == null) ? null : wr.Target;
            if (value == null)
            {
                // Reloads when the entry was never cached or its weak target was collected. A
                // missing key or a non-string value yields null and is not cached.
                value = defaultStringManager.GetObject(resourceID);
            }
            if (value != null && value is String)
            {
                SupportClass.AddToHashTable(defaultStringCache, resourceID, new WeakReference(value));
            }
            return (value is String) ? (String)value : null;
        }

        internal static LImage getLImage(string resourceID)
        {
            return new LImage(resourceID);
        }

        internal static LImageList getLImageList(string resourceID)
        {
            return new LImageList(resourceID);
        }

        internal static LInteger getLInteger(string resourceID)
        {
            return new LInteger(resourceID);
        }

        internal static LDialog getLocalizedDialog(string dialogID)
        {
            // Lookup order is resource editor, weak cache, then the string manager holding the ID,
            // since dialogs live in the string resources. A dialog loaded here is not added to the
            // cache.
            Object obj = (resourceEditor == null) ? null : resourceEditor.getResourceObject(dialogID);
            if (!(obj is LDialog))
            {
                WeakReference wr = (WeakReference)resourceCache[dialogID];
                obj = (wr == null) ? null : wr.Target;
                if (!(obj is LDialog))
                {
                    obj = getStringResourceManager(dialogID).GetObject(dialogID);
                }
            }
            return (obj is LDialog) ? (LDialog)obj : null;
        }

        internal static Object getLocalizedObject(Localizable localizable)
        {
            // Lookup order is resource editor, weak cache, then the first locale manager holding
            // the ID or else the default one. An image from the editor or cache that has been
            // disposed is treated as missing and reloaded.
            string resourceID = localizable.resourceID;
            Object value = (resourceEditor == null) ? null : resourceEditor.getResourceObject(resourceID);
            if (value == null)
            {
                WeakReference wr = (WeakReference)resourceCache[resourceID];
                value = (wr == null) ? null : wr.Target;
            }
            if (isDisposed(value) == true)
                value = null;

            if (value == null)
            {
                // LString resources come from the string managers; every other Localizable comes
                // from the image managers.
                value =
                    (localizable is LString) ?
                        getStringResourceManager(resourceID).GetObject(resourceID) :
                        getImageResourceManager(resourceID).GetObject(resourceID);

                // A stored image-list stream is wrapped in a new ImageList, and an ImageData entry
                // becomes a fresh Image, so callers get usable objects rather than raw resource
                // values.
                if (value is ImageListStreamer)
                {
                    ImageList list = new ImageList();
                    list.ImageStream = (ImageListStreamer)value;
                    value = list;
                }
                else if (value is ImageData)
                {
                    value = ((ImageData)value).newInstance();
                }

                // Only values loaded from a manager are cached; an object supplied by the resource
                // editor is returned without caching.
                if (value != null)
                {
                    SupportClass.AddToHashTable(resourceCache, resourceID, new WeakReference(value));
                }
            }
            // While editing is enabled, each string lookup moves its ID to the front of the MRU
            // list, removing any earlier entry so that each ID appears once.
            if (canEditResources == true)
            {
                if (value is String)
                {
                    mruStrings.Remove(resourceID);
                    mruStrings.Insert(0, resourceID);
                }
            }
            return value;
        }

        internal static LString getLString(string resourceID)
        {
            return new LString(resourceID);
        }

        internal static string getImageSizeSuffix(LImageSize size)
        {
            switch (size)
            {
                // Small images use the bare resource ID and larger sizes append a suffix; any
                // value outside the four sizes throws ArgumentException.
                case LImageSize.Small:
                    {
                        return "";
                    }
                case LImageSize.Medium:
                    {
                        return "_MEDIUM";
                    }
                case LImageSize.Large:
                    {
                        return "_LARGE";
                    }
                case LImageSize.ExLarge:
                    {
                        return "_XLARGE";
                    }
                default:
                    {
                        throw new System.ArgumentException();
                    }
            }
        }

        /// <summary>
        /// Adds the locale's own file, then one file per ancestor culture until the invariant
        /// culture, so the list runs from most specific to most general. A null locale adds
        /// nothing.
        /// </summary>
        private static void addLocaleHierarchyToList(CultureInfo locale, String baseResFilename, String langDirectory, ArrayList filenameList)
        {
            if (locale != null)
            {
                string resFileName = getLocaleFileNameFromBase(locale, baseResFilename);
                addResourceFileToList(filenameList, baseResFilename, langDirectory + System.IO.Path.DirectorySeparatorChar + resFileName);

                // go to the parent and check there
                for (
                    CultureInfo loc = locale.Parent;
                    loc != CultureInfo.InvariantCulture;
                    loc = loc.Parent
                    )
                {
                    resFileName = getLocaleFileNameFromBase(loc, baseResFilename);
                    addResourceFileToList(filenameList, baseResFilename, langDirectory + System.IO.Path.DirectorySeparatorChar + resFileName);
                }
            }
        }

        private static void addResourceFileToList(ArrayList list, String baseResFilename, String resFilePath)
        {
            // Skips a path ending in the bare base name plus extension, which is the unsuffixed
            // file. It also skips duplicates, which can arise when two cultures in the chain map
            // to the same file name, and files that do not exist.
            if (resFilePath.EndsWith(baseResFilename + RESOURCES_EXTENSION))
            {
                return;
            }
            for (int counter = 0; counter < list.Count; counter++)
            {
                if (((String)list[counter]).Equals(resFilePath))
                {
                    return;
                }
            }
            if (System.IO.File.Exists(resFilePath))
                list.Add(resFilePath);
        }

        private static void closeStream(System.IO.Stream stream)
        {
            try
            {
                if (stream != null)
                {
                    stream.Close();
                }
            }
            catch (System.Exception /* exc */)
            {
            }
        }

        /// <summary>
        /// The whole file is read into memory inside the manager's constructor, so the stream can
        /// be closed once that returns. The file is opened with ReadWrite sharing, so another
        /// process may hold it open for writing.
        /// </summary>
        private static RenvonixResourceManager createResourceManager(string resourceFilePath)
        {
            System.IO.FileStream resourceStream = null;
            try
            {
                resourceStream = System.IO.File.Open(resourceFilePath, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite);
                return new RenvonixResourceManager(resourceStream);
            }
            finally
            {
                resourceStream.Close();
            }
        }

        /// <summary>
        /// Returns the first image manager containing the key, else the default image manager; with
        /// the empty image array this is always the default.
        /// </summary>
        private static ResourceManager getImageResourceManager(string resourceKey)
        {
            for (int index = 0; index < imageResourceManagers.Length; index++)
            {
                if (((RenvonixResourceManager)imageResourceManagers[index]).containsProperty(resourceKey))
                {
                    return imageResourceManagers[index];
                }
            }
            return defaultImageManager;
        }

        private static ArrayList getLocaleFilenameList(String baseResFilename, String langDirectory)
        {
            ArrayList filenameList = new ArrayList();
            // The preferred code decides which locale files load. "enu" in any letter case returns
            // an empty list, so English is served by the default managers alone; a null preference
            // or a code LocaleCode does not recognise also gives an empty list.
            String localeValue = getPreferredLocale();
            if (localeValue != null)
            {
                if (localeValue.ToUpper().Equals("enu".ToUpper()))
                {
                    return filenameList;  // default is english
                }
                LocaleCode lc = LocaleCode.lookupThreeLetterCode(localeValue);
                if (lc != null)
                {
                    addLocaleHierarchyToList(new CultureInfo(lc.LocaleID), baseResFilename, langDirectory, filenameList);
                }
            }
            return filenameList;
        }

        private static ResourceManager getStringResourceManager(string resourceKey)
        {
            // Linear scan in priority order: when a specific culture and its parent both have
            // files, a key present in both resolves to the specific one. Keys found in no locale
            // file fall back to the default string manager.
            for (int index = 0; index < stringResourceManagers.Length; index++)
            {
                if (((RenvonixResourceManager)stringResourceManagers[index]).containsProperty(resourceKey))
                {
                    return stringResourceManagers[index];
                }
            }
            return defaultStringManager;
        }

        private static ResourceManager[] initializeLocales(String baseResFilename, String langDirectory)
        {
            ResourceManager[] resourceManagers;
            ArrayList fileNames = getLocaleFilenameList(baseResFilename, langDirectory);
            // One manager per existing file, in the order getLocaleFilenameList produced, which
            // sets lookup priority.
            resourceManagers = new RenvonixResourceManager[fileNames.Count];
            for (int count = 0; count < fileNames.Count; count++)
            {
                String resourceFilePath = (String)fileNames[count];
                resourceManagers[count] = createResourceManager(resourceFilePath);
            }
            return resourceManagers;
        }

        private static void initializeManagers()
        {
            // Only strings get locale managers; the image array is left empty.
            stringResourceManagers = initializeLocales(Localizer.STRING_RESOURCES_BASE_NAME, resourceDirectoryPath);
            imageResourceManagers = new ResourceManager[0];
        }

        static Localizer()
        {
            // The default names must be set before initialize, which joins them to the directory
            // path.
            DEFAULT_LOCALE_ID = LocaleCode.lookupThreeLetterCode("enu").LocaleID;
            Localizer.DEFAULT_STRING_RESOURCES = Localizer.getLocaleFileNameFromBase(new System.Globalization.CultureInfo(DEFAULT_LOCALE_ID), Localizer.STRING_RESOURCES_BASE_NAME);
            Localizer.DEFAULT_IMAGE_RESOURCES = Localizer.getLocaleFileNameFromBase(new System.Globalization.CultureInfo(DEFAULT_LOCALE_ID), Localizer.IMAGE_RESOURCES_BASE_NAME);
            mruStrings = new System.Collections.ArrayList();
            isInitialized = false;
            DEFAULT_LOCALE_ID = LocaleCode.lookupThreeLetterCode("enu").LocaleID;
            // Initialization runs on first use of the class, so an exception from the directory
            // lookup escapes the static constructor.
            initialize();
        }

        #region Nested class: RenvonixResourceManager
        /// <summary>
        /// ResourceManager subclass backed by an in-memory table holding every entry of one
        /// .resources file. The locale arguments of its overloads are ignored and lookups return
        /// null for unknown names. Its setters and a few readers only throw
        /// MethodNotSupportedException.
        /// </summary>
        private class RenvonixResourceManager : ResourceManager
        {
            private readonly Hashtable resourceSet;

            public RenvonixResourceManager(System.IO.FileStream resourceStream)
                : base()
            {
                // Reads the stream completely during construction; the caller closes it
                // afterwards.
                resourceSet = depersistProperties(resourceStream);
            }

            /// <summary>
            /// Presence test used by the manager scans in Localizer to pick a manager; it reflects
            /// the file's keys regardless of locale.
            /// </summary>
            public bool containsProperty(String name)
            {
                return containsProperty((CultureInfo)null, name);
            }

            public bool containsProperty(CultureInfo locale, String name)
            {
                return resourceSet.Contains(name);
            }

            public bool getBoolean(String name)
            {
                return getBoolean((CultureInfo)null, name);
            }

            /// <summary>
            /// Unboxes directly, so a missing name or an entry of another type throws, unlike
            /// getInt and getLong.
            /// </summary>
            public bool getBoolean(CultureInfo locale, String name)
            {
                return (bool)GetObject(name);
            }

            public sbyte getByte(String name)
            {
                return getByte((CultureInfo)null, name);
            }

            public sbyte getByte(CultureInfo locale, String name)
            {
                return (sbyte)GetObject(name);
            }

            public char getChar(String name)
            {
                return getChar((CultureInfo)null, name);
            }

            public char getChar(CultureInfo locale, String name)
            {
                return (char)GetObject(name);
            }

            public double getDouble(String name)
            {
                return getDouble((CultureInfo)null, name);
            }

            public double getDouble(CultureInfo locale, String name)
            {
                return (double)GetObject(name);
            }

            public float getFloat(String name)
            {
                return getFloat((CultureInfo)null, name);
            }

            public float getFloat(CultureInfo locale, String name)
            {
                return (float)GetObject(name);
            }

            public int getInt(String name)
            {
                return getInt((CultureInfo)null, name);
            }

            public int getInt(CultureInfo locale, String name)
            {
                // A missing name gives 0, indistinguishable from a stored zero; an entry of
                // another numeric type still throws on unboxing.
                object val = GetObject(name);
                if (val != null)
                {
                    return (int)val;
                }
                return 0;
            }

            public long getLong(String name)
            {
                return getLong((CultureInfo)null, name);
            }

            public long getLong(CultureInfo locale, String name)
            {
                object val = GetObject(name);
                if (val != null)
                {
                    return (long)val;
                }
                return 0;
            }

            public String[] getNames()
            {
                return getNames((CultureInfo)null);
            }

            /// <summary>
            /// Returns a copy of the keys, so changing the array does not affect the table.
            /// </summary>
            public String[] getNames(CultureInfo locale)
            {
                String[] s = new String[resourceSet.Keys.Count];
                resourceSet.Keys.CopyTo(s, 0);
                return s;
            }

            public override Object GetObject(String name)
            {
                return GetObject((CultureInfo)null, name);
            }

            public Object GetObject(CultureInfo locale, String name)
            {
                // The Hashtable indexer returns null for an unknown name instead of throwing.
                return resourceSet[name];
            }

            public Object[] getProperties()
            {
                return getProperties((CultureInfo)null);
            }

            public Object[] getProperties(CultureInfo locale)
            {
                throw new Localizer.MethodNotSupportedException();
            }

            public Hashtable getResourceSet(CultureInfo locale)
            {
                throw new Localizer.MethodNotSupportedException();
            }

            public short getShort(String name)
            {
                return getShort((CultureInfo)null, name);
            }

            public short getShort(CultureInfo locale, String name)
            {
                throw new Localizer.MethodNotSupportedException();
            }

            public override String GetString(String name)
            {
                return GetString((CultureInfo)null, name);
            }

            /// <summary>
            /// Casts the entry, so a non-string entry throws InvalidCastException while a missing
            /// one gives null.
            /// </summary>
            public String GetString(CultureInfo locale, String name)
            {
                return (String)GetObject(name);
            }

            public void saveAllProperties(String directory, String baseName)
            {
                throw new Localizer.MethodNotSupportedException();
            }

            public void setProperty(String name, bool value)
            {
                throw new Localizer.MethodNotSupportedException();
            }

            public void setProperty(CultureInfo locale, String name, bool value)
            {
                throw new Localizer.MethodNotSupportedException();
            }

            public void setProperty(String name, sbyte value)
            {
                throw new Localizer.MethodNotSupportedException();
            }

            public void setProperty(CultureInfo locale, String name, sbyte value)
            {
                throw new Localizer.MethodNotSupportedException();
            }

            public void setProperty(String name, char value)
            {
                throw new Localizer.MethodNotSupportedException();
            }

            public void setProperty(CultureInfo locale, String name, char value)
            {
                throw new Localizer.MethodNotSupportedException();
            }

            public void setProperty(String name, double value)
            {
                throw new Localizer.MethodNotSupportedException();
            }

            public void setProperty(CultureInfo locale, String name, double value)
            {
                throw new Localizer.MethodNotSupportedException();
            }

            public void setProperty(String name, float value)
            {
                throw new Localizer.MethodNotSupportedException();
            }

            public void setProperty(CultureInfo locale, String name, float value)
            {
                throw new Localizer.MethodNotSupportedException();
            }

            public void setProperty(String name, int value)
            {
                throw new Localizer.MethodNotSupportedException();
            }

            public void setProperty(CultureInfo locale, String name, int value)
            {
                throw new Localizer.MethodNotSupportedException();
            }

            public void setProperty(String name, long value)
            {
                throw new Localizer.MethodNotSupportedException();
            }

            public void setProperty(CultureInfo locale, String name, long value)
            {
                throw new Localizer.MethodNotSupportedException();
            }

            public void setProperty(String name, Object value)
            {
                throw new Localizer.MethodNotSupportedException();
            }

            public void setProperty(CultureInfo locale, String name, Object value)
            {
                throw new Localizer.MethodNotSupportedException();
            }

            public void setProperty(String name, short value)
            {
                throw new Localizer.MethodNotSupportedException();
            }

            public void setProperty(CultureInfo locale, String name, short value)
            {
                throw new Localizer.MethodNotSupportedException();
            }

            public void setProperty(String name, String value)
            {
                throw new Localizer.MethodNotSupportedException();
            }

            public void setProperty(CultureInfo locale, String name, String value)
            {
                throw new Localizer.MethodNotSupportedException();
            }

            public void setResourceSet(CultureInfo locale, Hashtable resourceSet)
            {
                throw new Localizer.MethodNotSupportedException();
            }

            /// <summary>
            /// Returns the live table, so changes made by the caller alter what this manager
            /// serves.
            /// </summary>
            public Hashtable getResourceSet()
            {
                return resourceSet;
            }

            /// <summary>
            /// Copies every key and value out of the reader. A failure partway is printed to the
            /// console and the entries read so far are still returned, so a damaged file yields a
            /// partial or empty manager rather than an exception.
            /// </summary>
            private Hashtable depersistProperties(System.IO.FileStream resourceFile)
            {
                System.Resources.IResourceReader reader = null;
                Hashtable props = new Hashtable();
                try
                {
                    reader = new System.Resources.ResourceReader(resourceFile);
                    System.Collections.IDictionaryEnumerator resEnum = reader.GetEnumerator();
                    while (resEnum.MoveNext())
                    {
                        props.Add(resEnum.Key, resEnum.Value);
                    }
                }
                catch (System.Exception e)
                {
                    System.Console.WriteLine("RenvonixResourceManager.depersistProperties" + e.ToString());
                }
                finally
                {
                    // closing in the reader closes out the stream.
                    if (reader != null)
                        reader.Close();
                }
                return props;
            }
        }
        #endregion


        #region Nested class: NullResourceManager
        /// <summary>
        /// Answers null for every name, so lookups through it behave as if no resource exists.
        /// </summary>
        private class NullResourceManager : ResourceManager
        {
            public NullResourceManager() : base()
            {
            }

            public override Object GetObject(String name)
            {
                return null;
            }
        }
        #endregion

        #region Nested class: ImageData
        /// <summary>
        /// Pairs an Image subtype with a stream of its data; getLocalizedObject turns it into a new
        /// image each time it loads one.
        /// </summary>
        private class ImageData
        {
            internal readonly Type imageClass;
            internal readonly System.IO.MemoryStream stream;

            internal ImageData(System.Type imageClass, System.IO.MemoryStream stream)
            {
                this.imageClass = imageClass;
                this.stream = stream;
            }

            /// <summary>
            /// Rewinds the shared stream so each instance reads from the start, then invokes the
            /// image type's constructor that takes a Stream via reflection. A type without that
            /// constructor, or any failure while constructing, gives null.
            /// </summary>
            internal Image newInstance()
            {
                try
                {
                    stream.Position = 0;
                    return (Image)imageClass.GetConstructor(new System.Type[] { typeof(System.IO.Stream) }).Invoke(new Object[] { stream });
                }
                catch (System.Exception /* e */)
                {
                    return null;
                }
            }
        }
        #endregion

        #region Nested class: MethodNotSupportedException
        /// <summary>
        /// Thrown by the resource manager methods this class does not implement; it carries a fixed
        /// English message.
        /// </summary>
        [Serializable]
        private class MethodNotSupportedException : System.SystemException
        {
            internal MethodNotSupportedException()
                : base("Method not supported")
            {
            }
        }
        #endregion

        #region Nested class: CorruptResourceStreamException
        /// <summary>
        /// Carries a fixed English message and takes no arguments.
        /// </summary>
        [Serializable]
        private class CorruptResourceStreamException : System.SystemException
        {
            internal CorruptResourceStreamException()
                : base("Corrupt resource stream")
            {
            }
        }
        #endregion
    }
}
