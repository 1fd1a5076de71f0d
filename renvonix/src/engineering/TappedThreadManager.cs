/*
 * Keeps a catalogue of tapped thread definitions, split into internal and external threads and
 * grouped by series name, and answers lookups, diameter-filtered queries and size or class index
 * queries on it. retrievePropertiesData receives one of two inputs. It may be a block of
 * comma-separated text whose '*' lines each describe one thread, or an Excel row object. In both
 * cases it creates a thread the first time a "name-class" key is seen and updates the existing
 * object on a repeat. The profile-based constructor only resolves the data file and picks the
 * Excel provider, so readData must be called before any query, and it loads at most once per
 * instance. The Excel reader field also holds the series list, per-series size tables and
 * favorites that the size helpers, includeFavorites and the non-local add and remove methods read
 * and change. addNonLocalThread and removeNonLocalThread file a foreign thread and its size and
 * series, and later take them out again.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

using com.renvonix.utils;
using com.renvonix.executive.locale;

using com.objectspace.jgl;
using Array = com.objectspace.jgl.Array;

namespace com.renvonix.engineering
{
    /// <summary>
    /// All thread state lives in the two series maps (series name to a sequence of threads), while
    /// the two name maps exist only to merge repeated Excel rows during one load.
    /// </summary>
    [Serializable]
    public class TappedThreadManager : PropertiesDataManager
    {
        /// <summary>
        /// Passed to readPropertiesFile by the default constructor and named in the format error
        /// raised by retrievePropertiesData.
        /// </summary>
        private const String CUSTOM_THREAD_FILE_NAME = "renvonix_unicode_custom.thd";
        private const String LOCAL_THREAD_FILE_BASE_NAME = "renvonix_unicode.thd";

        /// <summary>
        /// Used to turn inch labels into centimetre values, e.g. 8.25 * 2.54 = 20.955 for the "8
        /// 1/4\"" entry.
        /// </summary>
        private const double inchToCm = 2.54;
        /// <summary>
        /// Used to turn millimetre labels into centimetres, e.g. 13 * 0.1 = 1.3 for "13 mm".
        /// </summary>
        private const double mmToCm = 0.1;
        private const double DELTA = 0.001;
        /// <summary>
        /// Fractional tolerance for isNumberWithinFilterRange: a diameter matches when it lies
        /// strictly within 25% either side of the user's value.
        /// </summary>
        private const double PLAY = .25;

        /// <summary>
        /// Label of the first combo entry in both length tables, whose value -1 sets it apart from
        /// every real length.
        /// </summary>
        public static readonly String HOLE_DEPTH = LString.getLocalizedString("DOM_HOLE_DEPTH_1");
        public static readonly String CUSTOM = LString.getLocalizedString("DOM_CUSTOM");

        /// <summary>
        /// Combo entries pairing an inch label with a length in centimetres, e.g. "7/8\"" holds
        /// 0.875 * 2.54 = 2.2225; the first two entries are the hole-depth (-1) and custom (0.5)
        /// choices. getThreadLengthsBySeries returns this shared static instance itself to every
        /// caller.
        /// </summary>
        private static readonly Sequence
            englishThreadLengths = new Array(new object[] {
                new ComboBoxHelper(HOLE_DEPTH, -1d), new ComboBoxHelper(CUSTOM, .5),
                new ComboBoxHelper("7/8\"", 2.2225), new ComboBoxHelper("1 1/4\"", 3.175),
                new ComboBoxHelper("1 3/8\"", 3.4925), new ComboBoxHelper("1 1/2\"", 3.81),
                new ComboBoxHelper("1 5/8\"", 4.1275), new ComboBoxHelper("1 7/8\"", 4.7625),
                new ComboBoxHelper("2 1/4\"", 5.715), new ComboBoxHelper("3 1/4\"", 8.255),
                new ComboBoxHelper("4 1/4\"", 10.795), new ComboBoxHelper("5 1/4\"", 13.335),
                new ComboBoxHelper("6 1/4\"", 15.875), new ComboBoxHelper("7 1/4\"", 18.415),
                new ComboBoxHelper("8 1/4\"", 8.25 * inchToCm), new ComboBoxHelper("9 1/4\"", 23.495),
                new ComboBoxHelper("10 1/4\"", 26.035), new ComboBoxHelper("12 1/4\"", 12.25 * inchToCm),
                new ComboBoxHelper("14 1/2\"", 36.83), new ComboBoxHelper("16 1/2\"", 16.5 * inchToCm),
                new ComboBoxHelper("18 1/2\"", 46.99), new ComboBoxHelper("20 1/2\"", 52.07)
            });

        /// <summary>
        /// Metric counterpart of the English table, same first two entries, with each length
        /// converted from millimetres, e.g. "2.5 mm" holds 0.25.
        /// </summary>
        private static readonly Sequence metricThreadLengths = new Array(new object[] {
                new ComboBoxHelper(HOLE_DEPTH, -1d), new ComboBoxHelper(CUSTOM, .5),
                new ComboBoxHelper("2.5 mm", 2.5 * mmToCm), new ComboBoxHelper("3 mm", 3 * mmToCm),
                new ComboBoxHelper("4 mm", 4 * mmToCm), new ComboBoxHelper("6 mm", 6 * mmToCm),
                new ComboBoxHelper("8 mm", 8 * mmToCm), new ComboBoxHelper("10 mm", 10 * mmToCm),
                new ComboBoxHelper("13 mm", 13 * mmToCm), new ComboBoxHelper("16 mm", 16 * mmToCm),
                new ComboBoxHelper("20 mm", 20 * mmToCm), new ComboBoxHelper("25 mm", 25 * mmToCm),
                new ComboBoxHelper("30 mm", 30 * mmToCm), new ComboBoxHelper("35 mm", 35 * mmToCm),
                new ComboBoxHelper("40 mm", 40 * mmToCm), new ComboBoxHelper("45 mm", 45 * mmToCm),
                new ComboBoxHelper("50 mm", 50 * mmToCm), new ComboBoxHelper("55 mm", 55 * mmToCm),
                new ComboBoxHelper("60 mm", 60 * mmToCm), new ComboBoxHelper("65 mm", 65 * mmToCm),
                new ComboBoxHelper("70 mm", 70 * mmToCm), new ComboBoxHelper("80 mm", 80 * mmToCm),
                new ComboBoxHelper("90 mm", 90 * mmToCm)
            });

        /// <summary>
        /// Series name to Sequence of internal TappedThread objects; addTappedThread creates a
        /// series entry the first time a ThreadTypeName is seen.
        /// </summary>
        private HashMap internalThreadsBySeries = new HashMap();
        private HashMap externalThreadsBySeries = new HashMap();
        /// <summary>
        /// Keyed by "designation-class"; lets retriveExcelData detect a row already turned into a
        /// thread during the current load.
        /// </summary>
        private HashMap internalThreadNameMap = new HashMap(false);
        private HashMap externalThreadNameMap = new HashMap(false);
        /// <summary>
        /// Despite the name, initDataFolder stores a workbook file path here (or "" when it fails);
        /// exposed through ThreadDataFolderPath.
        /// </summary>
        private String dataFolderPath = "";
        /// <summary>
        /// Given to the ExcelPropertiesDataProvider by the profile constructor, and also the source
        /// of the series, size and favorites tables used throughout.
        /// </summary>
        private ExcelThreadReader excelDataReader = new ExcelThreadReader();

        /// <summary>
        /// Returned by searchSeriesforThread when no series holds a matching name and class.
        /// </summary>
        public const string THREAD_NOT_FOUND = "Not Found";
        public const string THREAD_LIST_SEPERATOR = "---Divider---";

        /// <summary>
        /// Placeholder that includeFavorites inserts between the favorite threads and the rest; its
        /// name equals THREAD_LIST_SEPERATOR.
        /// </summary>
        public TappedThread seperatorTappedThread = new TappedThread("---Divider---", 0, 0, 0, 0, 0, 0, "", true, 0, "--------------------------------", "---Divider---", "", "");
        /// <summary>
        /// Set by readData after a load so later calls return without reloading.
        /// </summary>
        private bool isExcelDataReaded = false;

        /// <summary>
        /// Chooses which diameter the filters compare; getDiameterSourceSelector maps MAJOR and any
        /// unlisted value to the major diameter.
        /// </summary>
        public enum DiameterSource
        {
            MINOR,
            PITCH,
            MAJOR,
            TAPDRILL
        }

        /// <summary>
        /// Loads at once from the embedded text resource through readPropertiesFile, so the text
        /// branch of retrievePropertiesData is the one that fills the maps.
        /// </summary>
        public TappedThreadManager()
        {
            this.DataProvider = new PropertiesDataProvider();
            this.readPropertiesFile(bratenia.Properties.Resources.renvonix_unicode_thd, CUSTOM_THREAD_FILE_NAME, LOCAL_THREAD_FILE_BASE_NAME);
        }

        /// <summary>
        /// Does not load anything: it resolves the data file and installs the Excel provider, and
        /// readData must be called afterwards.
        /// </summary>
        public TappedThreadManager(Profile userProfile)
        {
            this.dataFolderPath = initDataFolder(userProfile);
            this.DataProvider = new ExcelPropertiesDataProvider(excelDataReader);
        }

        /// <summary>
        /// Clears both series maps, resolves the data file again and reads it with no embedded
        /// resource. Once it has run, later calls return at once, even when they pass a different
        /// profile.
        /// </summary>
        public void readData(Profile userProfile)
        {
            if (isExcelDataReaded) return;
            internalThreadsBySeries.clear();
            externalThreadsBySeries.clear();
            this.dataFolderPath = this.initDataFolder(userProfile);
            this.readPropertiesFile(null, "", dataFolderPath);
            // The name maps only merge repeats within this load; clearing them means a row seen
            // again in a later load is treated as new.
            this.clearInternalMaps();
            isExcelDataReaded = true;
        }

        /// <summary>
        /// The embedded default workbook bytes that copyDefaultThreadFile writes to disk.
        /// </summary>
        public static byte[] getDefaultRenvonixThreadFile()
        {
            return bratenia.Properties.Resources.RenvonixThreads;
        }

        /// <summary>
        /// Files a thread under its ThreadTypeName in the internal or external map, creating that
        /// series' sequence on first use. A thread already contained in the sequence is not added
        /// twice, and a null thread or one with a null Name is ignored.
        /// </summary>
        public virtual void addTappedThread(TappedThread tappedThread)
        {
            if (tappedThread != null && tappedThread.Name != null)
            {
                String threadTypeName = tappedThread.ThreadTypeName;
                HashMap threadsBySeries = tappedThread.Internal ? internalThreadsBySeries : externalThreadsBySeries;
                Sequence threads = (Sequence)threadsBySeries.get(threadTypeName);
                if (threads == null)
                {
                    threads = new Array();
                    threadsBySeries.add(threadTypeName, threads);
                }
                if (!threads.contains(tappedThread))
                {
                    threads.add(tappedThread);
                }
            }
        }

        /// <summary>
        /// Walks every external series; a thread counts when edgeDiameter exceeds its minor
        /// diameter and the chosen diameter lies within ±25% of edgeDiameter. E.g. edge 1.0 gives
        /// the range (0.75, 1.25): major 1.1 with minor 0.9 counts, but minor 1.0 does not, since
        /// the test is strict.
        /// </summary>
        public virtual int countExternalThreadsByDiameter(DiameterSource source, double edgeDiameter)
        {
            int result = 0;
            Func<TappedThread, double> diameterSelector = getDiameterSourceSelector(source);
            // Enumerating the map yields its values, each a series' thread sequence.
            foreach (Sequence threads in externalThreadsBySeries)
            {
                foreach (TappedThread thread in threads)
                {
                    if (isValidThreadDef(thread, edgeDiameter) && isNumberWithinFilterRange(diameterSelector(thread), edgeDiameter))
                    {
                        result++;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Flattens every external series into a new sequence holding the same thread objects, in
        /// map order and then in series order.
        /// </summary>
        public virtual Sequence getAllExternalThreads()
        {
            Sequence result = new Array();

            foreach (Sequence threads in externalThreadsBySeries)
            {
                foreach (TappedThread thread in threads)
                {
                    result.add(thread);
                }
            }

            return result;
        }

        public virtual Sequence getAllInternalThreads()
        {
            Sequence result = new Array();

            foreach (Sequence threads in internalThreadsBySeries)
            {
                foreach (TappedThread thread in threads)
                {
                    result.add(thread);
                }
            }

            return result;
        }

        /// <summary>
        /// An unknown series gives an empty array. With sizeFilter 0 the stored sequence itself is
        /// returned, so changes made by the caller reach the catalogue; any other value returns a
        /// new sequence of threads whose compareSize accepts it.
        /// </summary>
        public virtual Sequence getExternalThreadsBySeries(String series, double sizeFilter)
        {
            Sequence threads = (Sequence)externalThreadsBySeries.get(series);
            threads = sizeFilter == 0 ? threads : filterBySize(threads, sizeFilter);
            if (threads != null)
            {
                return threads;
            }
            return new Array();
        }

        /// <summary>
        /// Applies the same diameter tests as countExternalThreadsByDiameter to a single series,
        /// then the optional size filter. Unlike the two-argument overload, an unknown series
        /// returns null rather than an empty array.
        /// </summary>
        public virtual Sequence getExternalThreadsBySeries(String series, DiameterSource filterBy, double edgeDiameter, double sizeFilter)
        {
            Sequence threads = (Sequence)externalThreadsBySeries.get(series);
            if (threads == null)
            {
                return threads;
            }
            Sequence result = new Array();
            Func<TappedThread, double> diameterSelector = getDiameterSourceSelector(filterBy);
            foreach (TappedThread thread in threads)
            {
                double diff = Math.Abs(thread.MajorDiameterInModelUnits - edgeDiameter);
                if (isValidThreadDef(thread, edgeDiameter) && isNumberWithinFilterRange(diameterSelector(thread), edgeDiameter))
                {
                    result.add(thread);
                }
            }
            result = sizeFilter == 0 ? result : filterBySize(result, sizeFilter);
            if (result == null)
            {
                return new Array();
            }
            return result;
        }

        /// <summary>
        /// Compares the upper-cased Name and ThreadClass with the arguments exactly as passed, so
        /// only upper-case arguments can match. Returns the first match in the unfiltered series,
        /// or null.
        /// </summary>
        public virtual TappedThread getInternalThread(String threadType, string threadName, string threadClass)
        {
            IEnumerator threads = getInternalThreadsBySeries(threadType, 0).elements();
            while (threads.MoveNext())
            {
                TappedThread thread = (TappedThread)threads.Current;
                if (thread.Name.ToUpper().Equals(threadName) && thread.ThreadClass.ToUpper().Equals(threadClass))
                {
                    return thread;
                }
            }
            return null;
        }

        public virtual Sequence getInternalThreadsBySeries(String series, double sizeFilter)
        {
            Sequence threads = (Sequence)internalThreadsBySeries.get(series);
            threads = sizeFilter == 0 ? threads : filterBySize(threads, sizeFilter);
            if (threads != null)
            {
                return threads;
            }
            return new Array();
        }

        /// <summary>
        /// Builds "name-class", or just the name when threadClass is "", and compares it with each
        /// thread's ToString(); a null threadClass throws at the Equals call. Returns the first
        /// match among the size-filtered threads, or null.
        /// </summary>
        public TappedThread getInternalThread(string threadSeries, double threadSize, string threadName, string threadClass)
        {
            Sequence threads = getInternalThreadsBySeries(threadSeries, threadSize);
            String threadDesignation;
            if (!threadClass.Equals(""))
            {
                threadDesignation = $"{threadName}-{threadClass}";
            }
            else
            {
                threadDesignation = threadName;
            }
            foreach (TappedThread thread in threads)
            {
                if (thread.ToString().Equals(threadDesignation))
                {
                    return thread;
                }
            }
            return null;
        }

        /// <summary>
        /// External mirror of the method above, with the same designation format and the same null
        /// rule for threadClass.
        /// </summary>
        public TappedThread getExternalThread(string threadSeries, double threadSize, string threadName, string threadClass)
        {
            Sequence threads = getExternalThreadsBySeries(threadSeries, threadSize);
            String threadDesignation;
            if (!threadClass.Equals(""))
            {
                threadDesignation = $"{threadName}-{threadClass}";
            }
            else
            {
                threadDesignation = threadName;
            }
            foreach (TappedThread thread in threads)
            {
                if (thread.ToString().Equals(threadDesignation))
                {
                    return thread;
                }
            }
            return null;
        }

        /// <summary>
        /// A null input yields an empty array, so callers never get null from here; otherwise
        /// threads are kept in order when compareSize accepts selectedSize.
        /// </summary>
        private Sequence filterBySize(Sequence threads, double selectedSize)
        {
            if (threads == null)
            {
                return new Array();
            }

            Sequence result = new Array();
            foreach (TappedThread thread in threads)
            {
                if (thread.compareSize(selectedSize))
                    result.add(thread);
            }
            return result;
        }

        /// <summary>
        /// Returns the first thread whose Name equals threadDesignation exactly (case-sensitive),
        /// or null for a null or empty sequence or no match.
        /// </summary>
        public TappedThread getThread(Sequence threads, string threadDesignation)
        {
            if (threads != null && threads.size() > 0)
            {
                foreach (TappedThread thread in threads)
                {
                    if (thread.Name.Equals(threadDesignation))
                    {
                        return thread;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Picks the inch table when the reader classifies the series as English; any other series,
        /// unknown ones included, gets the metric table.
        /// </summary>
        public virtual Sequence getThreadLengthsBySeries(String series)
        {
            if (excelDataReader.isEnglish(series))
                return englishThreadLengths;
            else
                return metricThreadLengths;
        }

        /// <summary>
        /// Maps the numeric ThreadType to a localized display name, falling back to ThreadTypeName
        /// for other types. getThreadSeriesForThread tries this result as a series key first, so a
        /// direct hit depends on it equalling the name the thread was filed under.
        /// </summary>
        public String getThreadSeriesName(TappedThread thread)
        {
            switch (thread.ThreadType)
            {
                case TappedThread.UNC:
                    return LString.getLocalizedString("RENVONIX_UNC");
                case TappedThread.UNF:
                    return LString.getLocalizedString("RENVONIX_UNF");
                case TappedThread.UNEF:
                    return LString.getLocalizedString("RENVONIX_UNEF");
                case TappedThread.UNS:
                    return LString.getLocalizedString("RENVONIX_UNS");
                case TappedThread.METRIC_COARSE:
                    return LString.getLocalizedString("RENVONIX_METRIC_COURSE");
                case TappedThread.METRIC_FINE:
                    return LString.getLocalizedString("RENVONIX_METRIC_FINE");
                case TappedThread.METRIC_SPECIAL:
                    return LString.getLocalizedString("RENVONIX_METRIC_SPECIAL");
                case TappedThread.NPT:
                    return LString.getLocalizedString("RENVONIX_NPT");
                case TappedThread.GENERIC_ENGLISH:
                    return LString.getLocalizedString("RENVONIX_USER_ENGLISH");
                case TappedThread.GENERIC_METRIC:
                    return LString.getLocalizedString("RENVONIX_USER_METRIC");
                default:
                    return thread.ThreadTypeName;
            }
        }

        private String searchSeriesforThread(TappedThread thread)
        {
            return this.searchSeriesforThread(thread.Name, thread.ThreadClass, thread.Internal);
        }

        /// <summary>
        /// Scans the series keys of the internal or external map in map order and returns the first
        /// series holding a thread with exactly this Name and ThreadClass; otherwise
        /// THREAD_NOT_FOUND.
        /// </summary>
        public string searchSeriesforThread(string threadDesignation, string className, bool isInternal)
        {
            string retValue = THREAD_NOT_FOUND;

            HashMap threadsBySeries = isInternal ? internalThreadsBySeries : externalThreadsBySeries;

            IEnumerator threads = threadsBySeries.keys();
            bool isThreadFound = false;
            while (threads.MoveNext())
            {
                string series = (string)threads.Current;
                object value = threadsBySeries.get(series);
                if (value != null)
                {
                    Sequence threadsForSeries = (Sequence)value;
                    isThreadFound = this.isThreadFound(threadsForSeries, threadDesignation, className);
                    if (isThreadFound)
                        retValue = series;
                }
                if (isThreadFound)
                {
                    break;
                }
            }
            return retValue;
        }

        private bool isThreadFound(Sequence threadsForSeries, string threadDesignation, string className)
        {
            foreach (TappedThread thread in threadsForSeries)
            {
                if (thread.Name.Equals(threadDesignation) && thread.ThreadClass.Equals(className))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Reorders threadsList so favorites come first, then the divider when asked for, then
        /// every other thread in its original order. E.g. list [A, B, C] with favorite C and
        /// includeDivider gives [C, divider, A, B]; if every thread is a favorite, the divider is
        /// taken out again.
        /// </summary>
        public Array includeFavorites(string threadSeries, Array threadsList, bool includeDivider = false)
        {
            Array favoritesList = new Array();

            HashMap favorites = excelDataReader.FavoritesMap;
            if (null != favorites)
            {
                object val = favorites.get(threadSeries);
                if (null != val)
                {
                    HashMap favForSeries = (HashMap)val;
                    IEnumerator favKeys = favForSeries.keys();
                    while (favKeys.MoveNext())
                    {
                        String designation = (string)favKeys.Current;
                        ADExcelThreadData rowData = (ADExcelThreadData)favForSeries.get(designation);
                        // Only the first thread whose Name equals the favorite's designation is
                        // promoted, and the break moves on to the next favorite key.
                        foreach (TappedThread thread in threadsList)
                        {
                            if (rowData.designation.Equals(thread.Name) && !favoritesList.contains(thread))
                            {
                                favoritesList.add(thread);
                                break;
                            }
                        }
                    }
                }

                if (null != threadsList)
                {
                    // The divider is added only when at least one favorite was found, so a list
                    // without favorites starts directly with the regular threads.
                    if (includeDivider && favoritesList.size() > 0)
                        favoritesList.add(seperatorTappedThread);

                    bool hasRegulars = false;
                    foreach (TappedThread thread in threadsList)
                    {
                        if (!favoritesList.contains(thread))
                        {
                            hasRegulars = true;
                            favoritesList.add(thread);
                        }
                    }

                    if (includeDivider && !hasRegulars)
                        favoritesList.remove(seperatorTappedThread);
                }
            }
            return favoritesList;
        }

        /// <summary>
        /// Scans id-to-size pairs and skips key 0 (where addSizeForSeries stores the ShowEverything
        /// label) and empty values. It returns the last id whose size equals the target exactly, or
        /// 0 if none does. E.g. {0: label, 1: 0.25, 2: 0.5} with target 0.5 gives 2.
        /// </summary>
        public int getSizeID(HashMap sizeIDToSizeValueMap, double targetSizeValue)
        {
            int sizeID = 0;
            ForwardIterator sizesItr = sizeIDToSizeValueMap.start();
            while (sizesItr.hasMoreElements())
            {
                Pair sizesPair = (Pair)sizesItr.nextElement();
                object val = sizesPair.second;
                int id = (int)sizesPair.first;
                if (id != 0 && val != null && !val.Equals(""))
                {
                    double size = (double)val;
                    if (size == targetSizeValue)
                    {
                        sizeID = id;
                    }
                }
            }
            return sizeID;
        }

        /// <summary>
        /// Returns the last key whose value's text equals selectedClass, or 0 when none matches.
        /// </summary>
        public int getClassID(HashMap classMap, string selectedClass)
        {
            int classID = 0;

            ForwardIterator selClassItr = classMap.start();
            while (selClassItr.hasMoreElements())
            {
                Pair selClassPair = (Pair)selClassItr.nextElement();
                object obj = selClassPair.second;
                string threadClass = obj.ToString();
                if (threadClass.Equals(selectedClass))
                {
                    classID = (int)selClassPair.first;
                }
            }
            return classID;
        }

        /// <summary>
        /// Groups threads by Name: for each name it builds a map from keys 1..n to its classes in
        /// the order met, and uniqueNamedTappedThreads gets the first thread of each name.
        /// </summary>
        public void getClassMapForThreads(Sequence threadsArray, out HashMap nameToClassesMap, out Array uniqueNamedTappedThreads, String uniqueNamedThreadsClassSpecifier = "")
        {
            nameToClassesMap = new HashMap();
            uniqueNamedTappedThreads = new Array();

            if (threadsArray != null)
            {
                int classKey;
                HashMap classesMap = new HashMap();

                foreach (TappedThread thread in threadsArray)
                {
                    object testClassesMap = nameToClassesMap.get(thread.Name);
                    if (testClassesMap != null)
                    {
                        classesMap = (HashMap)testClassesMap;
                        classKey = classesMap.size() + 1;
                        classesMap.add(classKey, thread.ThreadClass);
                        // With a specifier, a later thread of the same name replaces the stored
                        // one whenever the stored class differs from the specifier. For classes
                        // met as 2B, 1B, 3B with specifier 3B, 1B replaces 2B and then 3B replaces
                        // 1B. If the specifier never appears, the last thread of that name
                        // remains.
                        if (!uniqueNamedThreadsClassSpecifier.Equals(""))
                            updateThreadsArray(uniqueNamedTappedThreads, thread.Name, uniqueNamedThreadsClassSpecifier, thread);
                    }
                    else
                    {
                        classKey = 1;
                        classesMap = new HashMap();
                        classesMap.add(classKey, thread.ThreadClass);
                        nameToClassesMap.add(thread.Name, classesMap);
                        uniqueNamedTappedThreads.add(thread);
                    }
                }
            }
        }

        /// <summary>
        /// Changes the passed array in place and returns it; the replacement goes to the end, so
        /// the replaced name loses its original position. The break stops the loop right after the
        /// removal, so the enumeration never continues over the modified array.
        /// </summary>
        private Array updateThreadsArray(Array threadArry, String threadName, String className, TappedThread replacementThread)
        {
            Array unTemp = new Array();
            foreach (TappedThread thread in threadArry)
            {
                if (thread.Name.Equals(threadName) && !thread.ThreadClass.Equals(className))
                {
                    TappedThread rmThread = thread;
                    threadArry.remove(rmThread);
                    threadArry.add(replacementThread);
                    break;
                }
            }
            return threadArry;
        }

        /// <summary>
        /// Resolves the thread's series first, then checks that series, size-filtered by the
        /// thread's Size. A series of None or THREAD_NOT_FOUND finds no sequence, so the result is
        /// false.
        /// </summary>
        public virtual bool isInternalThreadAvailble(TappedThread targetThread)
        {

            String normalizedThreadType = getThreadSeriesForThread(targetThread);

            Sequence threads = getInternalThreadsBySeries(normalizedThreadType, targetThread.Size);

            if (threads != null && threads.contains(targetThread))
            {
                return true;
            }
            return false;
        }

        public String None
        {
            get { return LString.getLocalizedString("RENVONIX_NONE"); }
        }

        /// <summary>
        /// Label stored under key 0 of every size map that addSizeForSeries creates.
        /// </summary>
        public String ShowEverything
        {
            get { return LString.getLocalizedString("DLG_Thread_Size_Show_Everything"); }
        }

        /// <summary>
        /// Gives None for a null thread or one named None. Otherwise it tries the display series
        /// name from getThreadSeriesName. If that series is empty or lacks this name and class, it
        /// falls back to searching every series, which may yield THREAD_NOT_FOUND.
        /// </summary>
        public String getThreadSeriesForThread(TappedThread targetThread)
        {
            String normalizedThreadType = None;
            if (targetThread != null)
            {
                if (targetThread.Name.Equals(None))
                    return normalizedThreadType;

                normalizedThreadType = getThreadSeriesName(targetThread);

                Sequence threads = targetThread.Internal ? getInternalThreadsBySeries(normalizedThreadType, 0) : getExternalThreadsBySeries(normalizedThreadType, 0);

                if (threads == null || threads.size() == 0)
                {
                    normalizedThreadType = searchSeriesforThread(targetThread);
                }
                else if (!isThreadFound(threads, targetThread.Name, targetThread.ThreadClass))
                {
                    normalizedThreadType = searchSeriesforThread(targetThread);
                }
            }

            return normalizedThreadType;
        }

        /// <summary>
        /// Looks the series up from the thread's current properties rather than ThreadTypeName, and
        /// removes the thread only when that series contains it.
        /// </summary>
        public virtual void removeTappedThread(TappedThread tappedThread)
        {
            if (tappedThread != null && tappedThread.Name != null)
            {
                String seriesName = getThreadSeriesForThread(tappedThread);

                HashMap threadsBySeries = tappedThread.Internal ? internalThreadsBySeries : externalThreadsBySeries;
                Sequence threads = (Sequence)threadsBySeries.get(seriesName);

                if (threads != null && threads.contains(tappedThread))
                {
                    threads.remove(tappedThread);
                }
            }
        }

        /// <summary>
        /// A string input is parsed line by line; any other object goes to the Excel branch.
        /// </summary>
        protected override void retrievePropertiesData(object fileString)
        {
            if (fileString is String)
            {
                HashMap externalThreads = new HashMap(false);
                HashMap internalThreads = new HashMap(false);

                StringReader file = new StringReader((String)fileString);
                String lineRead;
                try
                {
                    // Only lines whose first comma token starts with '*' describe a thread. Their
                    // twelve fields are: name, pitch, tap drill, internal class, minor, major,
                    // pitch diameter, external class, external max, external min, external pitch
                    // diameter, then type.
                    lineRead = file.ReadLine();
                    while (lineRead != null)
                    {
                        SupportClass.Tokenizer tokenizer = new SupportClass.Tokenizer(lineRead, ",", false);
                        try
                        {
                            String token = tokenizer.NextToken();
                            if (token[0] == '*')
                            {
                                String name = token.Substring(1);
                                double pitch = Double.Parse(tokenizer.NextToken(), StringUtil.invariantCultureInfo);
                                double tapDrill = Double.Parse(tokenizer.NextToken(), StringUtil.invariantCultureInfo);
                                String internalClass = tokenizer.NextToken();
                                double minDia = Double.Parse(tokenizer.NextToken(), StringUtil.invariantCultureInfo);
                                double majDia = Double.Parse(tokenizer.NextToken(), StringUtil.invariantCultureInfo);
                                double pitchDia = Double.Parse(tokenizer.NextToken(), StringUtil.invariantCultureInfo);
                                String externalClass = tokenizer.NextToken();
                                double emaxDia = Double.Parse(tokenizer.NextToken(), StringUtil.invariantCultureInfo);
                                double eminDia = Double.Parse(tokenizer.NextToken(), StringUtil.invariantCultureInfo);
                                double epitchDia = Double.Parse(tokenizer.NextToken(), StringUtil.invariantCultureInfo);
                                int type = Int32.Parse(tokenizer.NextToken(), StringUtil.invariantCultureInfo);
                                // A line with zero pitch, tap drill or type adds nothing; within
                                // it, each side is built only when all three of that side's
                                // diameters are non-zero.
                                if (name != null && pitch != 0 && tapDrill != 0 && type != 0)
                                {
                                    //internal thread
                                    // Not all threads have internal thread
                                    if (minDia != 0 && majDia != 0 && pitchDia != 0)
                                    {
                                        // The local maps key by "name-class" and cover this one
                                        // string, so a repeated line updates the thread it first
                                        // created instead of adding a second one.
                                        string internalThreadName = $"{name}-{internalClass}";
                                        TappedThread thread = (TappedThread)internalThreads.get(internalThreadName);
                                        if (thread == null)
                                        {
                                            TappedThread tappedThread = new TappedThread(name, pitch, tapDrill, majDia, minDia, pitchDia, type, internalClass, true);
                                            this.addTappedThread(tappedThread);
                                            internalThreads.add(internalThreadName, tappedThread);
                                        }
                                        else
                                        {
                                            this.updateThreadProperties(thread, pitch, tapDrill, majDia, minDia, pitchDia, type, internalClass);
                                        }
                                    }

                                    //external thread
                                    // Not all threads have an external thread
                                    if (emaxDia != 0 && eminDia != 0 && epitchDia != 0)
                                    {
                                        string externalThreadName = $"{name}-{externalClass}";
                                        TappedThread thread = (TappedThread)externalThreads.get(externalThreadName);
                                        if (thread == null)
                                        {
                                            // The external max, min and pitch values go into the
                                            // same major, minor and pitch slots that the internal
                                            // side fills from major, minor and pitch diameter.
                                            TappedThread tappedThread = new TappedThread(name, pitch, tapDrill, emaxDia, eminDia, epitchDia, type, externalClass, false);
                                            this.addTappedThread(tappedThread);
                                            externalThreads.add(externalThreadName, tappedThread);
                                        }
                                        else
                                        {
                                            this.updateThreadProperties(thread, pitch, tapDrill, emaxDia, eminDia, epitchDia, type, externalClass);
                                        }
                                    }
                                }
                            }
                        }
                        catch (ArgumentOutOfRangeException) { }
                        catch (FormatException) { }
                        lineRead = file.ReadLine();
                    }
                }
                catch (Exception)
                {
                    // Any other failure stops the read and is rethrown as a SystemException whose
                    // message names the custom thread file.
                    throw new SystemException(LString.getLocalizedString("DOM_INVALILD_FORMAT_ON_INPUT", CUSTOM_THREAD_FILE_NAME));
                }

            }
            else
            {
                retriveExcelData(fileString);
            }
         }

        private void clearInternalMaps()
        {
            internalThreadNameMap.clear();
            externalThreadNameMap.clear();
        }

        /// <summary>
        /// Each valid side of a row becomes one thread keyed "designation-class". A new key creates
        /// and files a thread, and a repeated key updates the existing object through
        /// updateThreadProperties. Internal threads take the Min diameter limits and external
        /// threads take the Max limits.
        /// </summary>
        private void retriveExcelData(object rowObject)
        {
            String internalThreadDesignation = "";
            if (rowObject is ADExcelThreadData)
            {
                ADExcelThreadData rowData = (ADExcelThreadData)rowObject;
                if (rowData.internalThread != null && rowData.internalThread.Valid)
                {
                    internalThreadDesignation = $"{rowData.designation}-{rowData.internalThread.ClassName}";
                    // The lookup here uses the same "designation-class" key that the insertion
                    // below stores.
                    TappedThread thread = (TappedThread)internalThreadNameMap.get(internalThreadDesignation);
                    if (thread == null)
                    {
                        TappedThread tappedThread = createTappedThread(rowData, true);
                        addTappedThread(tappedThread);
                        internalThreadNameMap.add(internalThreadDesignation, tappedThread);
                    }
                    else
                    {
                        this.updateThreadProperties(thread,rowData.threadsPerInch, rowData.internalThread.TapDrill, rowData.internalThread.MajorDiaMin, rowData.internalThread.MinDiaMin, rowData.internalThread.PitchDiaMin, rowData.sheetId, rowData.internalThread.ClassName, rowData.customName, rowData.size, rowData.threadDefinitionType);
                    }
                }
                if(rowData.externalThread != null && rowData.externalThread.Valid)
                {
                    // The same local variable is reused for the external "designation-class" key.
                    internalThreadDesignation = $"{rowData.designation}-{rowData.externalThread.ClassName}";
                    TappedThread thread = (TappedThread)externalThreadNameMap.get(internalThreadDesignation);
                    // The external thread takes the internal side's tap drill whenever the row has
                    // an internal side, even one that is not Valid.
                    double tapDrill = (rowData.internalThread == null) ? rowData.externalThread.TapDrill : rowData.internalThread.TapDrill;
                    if (thread == null)
                    {
                        // Writes the chosen tap drill back into the row object, because
                        // createTappedThread reads it from there.
                        rowData.externalThread.TapDrill = tapDrill;
                        TappedThread tappedThread = createTappedThread(rowData, false);
                        addTappedThread(tappedThread);
                        externalThreadNameMap.add(internalThreadDesignation, tappedThread);
                    }
                    else
                    {
                        this.updateThreadProperties(thread, rowData.threadsPerInch, tapDrill, rowData.externalThread.MajorDiaMax, rowData.externalThread.MinDiaMax, rowData.externalThread.PitchDiaMax, rowData.sheetId, rowData.externalThread.ClassName, rowData.customName, rowData.size, rowData.threadDefinitionType);
                    }
                }
            }
        }

        /// <summary>
        /// Builds the thread from one side of the row, with threadsPerInch in the pitch slot;
        /// internal uses MajorDiaMin, MinDiaMin and PitchDiaMin, and external uses the
        /// corresponding Max values.
        /// </summary>
        private TappedThread createTappedThread(ADExcelThreadData threadData,bool isInternal)
        {
            TappedThread tappedThread = null;

            if (isInternal)
                tappedThread = new TappedThread(threadData.designation, threadData.threadsPerInch, threadData.internalThread.TapDrill,
                    threadData.internalThread.MajorDiaMin, threadData.internalThread.MinDiaMin, threadData.internalThread.PitchDiaMin,
                    threadData.sheetId, threadData.internalThread.ClassName, true, threadData.size, threadData.customName, threadData.sheetName, threadData.threadSeriesUnit, threadData.threadDefinitionType);
            else
                tappedThread = new TappedThread(threadData.designation, threadData.threadsPerInch,
                    threadData.externalThread.TapDrill, threadData.externalThread.MajorDiaMax, threadData.externalThread.MinDiaMax,
                    threadData.externalThread.PitchDiaMax, threadData.sheetId, threadData.externalThread.ClassName, false, threadData.size, threadData.customName, threadData.sheetName, threadData.threadSeriesUnit, threadData.threadDefinitionType);

            return tappedThread;
        }
            
        public List<KeyValuePair<String,String>> getThreadSeries()
        {
            return excelDataReader.sortThreadSeries();
        }

        /// <summary>
        /// Returns the size table the reader holds for the series, or a new empty map when the
        /// reader has no tables or none for this series.
        /// </summary>
        public HashMap getSizesForSeries(string series)
        {
            HashMap sizesMap = new HashMap();

            HashMap sizes = excelDataReader.SizeMap;
            if (null != sizes)
            {
                object val = sizes.get(series);
                if (null != val)
                {
                    sizesMap = (HashMap)val;
                }
            } 
            return sizesMap;
        }

        /// <summary>
        /// Finds the last key whose value is a double equal to size; non-double values count as 0.
        /// Returns 0 when nothing matches, the series is absent, or any exception occurs.
        /// </summary>
        public int getSizesIdForSize(string series, double size)
        {
            int id = 0; 
            try
            {
                HashMap sizesMap = new HashMap();

                HashMap sizes = excelDataReader.SizeMap;
                if (null != sizes)
                {
                    object val = sizes.get(series);
                    if (null != val)
                    {
                        sizesMap = (HashMap)val;
                    } 

                    IEnumerator enumerator = sizesMap.keys();
                    while (enumerator.MoveNext())
                    {
                        int sizesId = (int)enumerator.Current;
                        object s = sizesMap.get(sizesId);
                        if (null != s)
                        {
                            var dbl = s is double ? (double)s : 0;
                            if (dbl == size)
                            {
                                id = sizesId;
                            }
                        }
                    }
                } 
            } catch(Exception)
            {

            }
            return id;
        }

        /// <summary>
        /// Returns 0 for a missing key or a non-double value such as the ShowEverything label at
        /// key 0.
        /// </summary>
        public double getSizeForID(string threadSeries, int sizeID)  
        {
            double size = 0;
            var val = getSizesForSeries(threadSeries).get(sizeID);
            if (null != val)
                size = val is double ? (double)val : 0;
            return size;
        }

        /// <summary>
        /// For an existing table the size goes under key count + 1, e.g. with keys 0, 1 and 2
        /// present it goes under key 4, and the table is registered with the reader again.
        /// Otherwise a new table is created with the ShowEverything label at 0 and the size at 1.
        /// </summary>
        public void addSizeForSeries(TappedThread thread)  
        {
            HashMap sizesMap = this.getSizesForSeries(thread.ThreadTypeName);
            if (sizesMap != null && sizesMap.size()>0)
            {
                sizesMap.put(sizesMap.size() + 1, thread.Size);
                excelDataReader.SizeMap.remove(thread.ThreadTypeName);
                excelDataReader.addSize(thread.ThreadTypeName, sizesMap);
            }
            else
            {
                HashMap newSizesMap = new HashMap();
                newSizesMap.add(0, ShowEverything);
                newSizesMap.add(1, thread.Size);
                excelDataReader.addSize(thread.ThreadTypeName, newSizesMap);

            }
        }

        public void addSeries(String seriesName)  
        {
            // removeNonLocalThread removes a series by the same "Unknown" literal passed here.
            excelDataReader.addThreadSeries("1", seriesName, "Unknown");  
        }

        /// <summary>
        /// Removes the first non-zero key whose size equals the thread's MajorDiameter, which
        /// matches the Size that addNonLocalThread gives its copy. The returned map is always a new
        /// empty one, not the table that was changed.
        /// </summary>
        public HashMap removeSizeForSeries(TappedThread thread)  
        {
            HashMap sizesMap = new HashMap();

            HashMap sizes = excelDataReader.SizeMap;
            if (null != sizes)
            {
                object val = sizes.get(thread.ThreadTypeName);
                if (null != val)
                {
                    HashMap seriesSizes = (HashMap)val;
                    if(seriesSizes.size()>0)
                    {
                        IEnumerator enumerator = seriesSizes.keys();
                        while (enumerator.MoveNext())
                        {
                            int index = (int)enumerator.Current;
                            object size = seriesSizes.get(index);
                            if (0 != index && null != size && (double)size == thread.MajorDiameter)
                            {
                                seriesSizes.remove(index);
                                // Stops at once after the removal, so the enumeration does not
                                // continue over the changed map.
                                break;
                            }
                        }
                    }
                }
            }
            return sizesMap;
        }

        /// <summary>
        /// Removes the first reader series whose key equals series. The break is needed because a
        /// List&lt;T&gt; throws on the next step of a foreach after it has been changed. The
        /// returned map is always empty.
        /// </summary>
        public HashMap removeSeries(string series)  
        {
            HashMap rollback = new HashMap();
            List<KeyValuePair<String, ADThreadSeries>> threadSeriesMap = excelDataReader.ThreadSeries;
            foreach (KeyValuePair<String, ADThreadSeries> kvp in threadSeriesMap)
            {
                if (kvp.Key.Equals(series))
                {
                    threadSeriesMap.Remove(kvp);
                    break;
                }
            }
            return rollback;
        }


        /// <summary>
        /// Works on the object from copy(): it renames its type to the display series name, sets
        /// Size to MajorDiameter, files it, then registers its size and series with the reader. It
        /// returns the series name.
        /// </summary>
        public string addNonLocalThread(TappedThread thread)
        {
            String normalizedThreadType = this.getThreadSeriesName(thread);
            TappedThread copy = (TappedThread) thread.copy();
            copy.ThreadTypeName = normalizedThreadType;
            copy.Size = copy.MajorDiameter;
            addTappedThread(copy);
            addSizeForSeries(copy);
            addSeries(normalizedThreadType);
            return normalizedThreadType;
        }

        /// <summary>
        /// Reverses addNonLocalThread using the thread passed in: it removes the "Unknown" series,
        /// then the thread found through its resolved series, then its size entry under its own
        /// ThreadTypeName.
        /// </summary>
        public void removeNonLocalThread(TappedThread thread)
        {
            removeSeries("Unknown");
            removeTappedThread(thread);
            removeSizeForSeries(thread);
        }
        
        private double getModelUnitsConversionFactor(int series)
        {
            switch(series)
            {
                case TappedThread.UNC:
                case TappedThread.UNEF:
                case TappedThread.UNF:
                case TappedThread.UNS:
                case TappedThread.NPT:
                case TappedThread.GENERIC_ENGLISH:
                    return 0.393700787401575;
                default:
                    return 1;
            }
        }

        /// <summary>
        /// Removes the thread before changing it, because removeTappedThread finds its series from
        /// the current properties; re-adding afterwards files it under its possibly new
        /// ThreadTypeName.
        /// </summary>
        private void updateThreadProperties(TappedThread tappedThread, double pitch, double tapDrillDiameter, double majorDiameter, double minorDiameter, double pitchDiameter, int threadType, string threadClass)
        {
            this.removeTappedThread(tappedThread);
            tappedThread.updateProperties(pitch, tapDrillDiameter, majorDiameter, minorDiameter, pitchDiameter, threadType, threadClass);
            this.addTappedThread(tappedThread);
        }

        private void updateThreadProperties(TappedThread tappedThread, double pitch, double tapDrillDiameter, double majorDiameter, double minorDiameter, double pitchDiameter, int threadType, string threadClass, string threadDisplayName, double size, string threadDefinitionType)
        {
            this.removeTappedThread(tappedThread);
            tappedThread.updateProperties(pitch, tapDrillDiameter, majorDiameter, minorDiameter, pitchDiameter, threadType, threadClass, threadDisplayName, size, threadDefinitionType);
            this.addTappedThread(tappedThread);
        }

        /// <summary>
        /// Reads the nested profile values "Data Folders" then "Thread Data Folder", returning null
        /// if either is absent.
        /// </summary>
        private string getThreadDataFile(Profile profile)
        {
            object folders = profile.getValue("Data Folders");
            if (folders != null)
            {
                object pathObject = ((Profile)folders).getValue("Thread Data Folder");
                if (pathObject != null)
                {
                    return (string)pathObject;
                }
            }
            return null;
        }

        /// <summary>
        /// Always creates the Threads folder first. With a profile, a missing setting yields the
        /// default workbook path, with the embedded copy written first if the file is absent. An
        /// existing configured file is returned as is. A missing one is replaced by the default
        /// only when the reader's cache file is also missing. A null profile, or any exception
        /// (which is reported), yields "".
        /// </summary>
        public string initDataFolder(Profile userProfile)
        {
            try
            {
                CreateDirectory(ThreadFolderPath);
                if (null != userProfile)
                {
                    object dataPath = getThreadDataFile(userProfile);
                    if (null == dataPath)
                    {
                        if (!isFileExist(ThreadFilePath))
                        {
                            copyDefaultThreadFile(ThreadFilePath);
                        }
                        return ThreadFilePath;
                    }
                    else
                    {
                        string threadDataFile = (string)dataPath;
                        if (isFileExist(threadDataFile))
                        {
                            return threadDataFile;
                        }
                        else
                        {
                            if (!isFileExist(getCachedThreadFile()))
                            {
                                copyDefaultThreadFile(ThreadFilePath);
                                return ThreadFilePath;
                            }
                            return threadDataFile;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ApplicationContext.report(ex);
            }
            return "";
        }

        public string getCachedThreadFile()
        {
            return excelDataReader.GetCacheFilePath();
        }

        /// <summary>
        /// Threads folder under the application's system files directory; initDataFolder creates it
        /// when absent.
        /// </summary>
        public string ThreadFolderPath
        {
            get
            {
                return ApplicationContext.SystemFilesDirectoryPath + Path.DirectorySeparatorChar + "Threads";
            }
        }

        /// <summary>
        /// Default workbook location inside ThreadFolderPath, written from the embedded bytes when
        /// needed.
        /// </summary>
        public string ThreadFilePath
        {
            get
            {
                return ThreadFolderPath + Path.DirectorySeparatorChar + "RenvonixThreads.xlsx";
            }
        }

        /// <summary>
        /// Writes the embedded workbook bytes to filePath through File.OpenWrite, creating the file
        /// when absent.
        /// </summary>
        public void copyDefaultThreadFile(string filePath)
        {
            byte[] defaultThreadFile = getDefaultRenvonixThreadFile();
            using (Stream streamWriter = File.OpenWrite(filePath))
            {
                streamWriter.Write(defaultThreadFile, 0, defaultThreadFile.Length);
            }
        }

        public void CreateDirectory(string path)
        {
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }
        }

        private string getDirectoryName(string fullPath)
        {
            string retVal = "";
            FileInfo file = new FileInfo(fullPath);
            if (file != null)
            {
                retVal = file.DirectoryName;
            }
            return retVal;
        }

        /// <summary>
        /// A null or empty path makes the FileInfo constructor throw, which initDataFolder's catch
        /// turns into an empty result.
        /// </summary>
        private bool isFileExist(string path)
        {
            FileInfo dataFile = new FileInfo(path);
            if (dataFile != null && dataFile.Exists)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Holds the file path set by initDataFolder, not a folder, and "" before any resolution or
        /// after a failure.
        /// </summary>
        public string ThreadDataFolderPath
        {
            get
            {
                return dataFolderPath;
            }
        }

        /// <summary>
        /// Returns a reader for one model-unit diameter, so the filters can test any diameter kind
        /// with the same code.
        /// </summary>
        public static Func<TappedThread, double> getDiameterSourceSelector(DiameterSource source)
        {
            switch (source)
            {
                case DiameterSource.MINOR:
                    return (thread) => thread.MinorDiameterInModelUnits;
                case DiameterSource.PITCH:
                    return (thread) => thread.PitchDiameterInModelUnits;
                case DiameterSource.TAPDRILL:
                    return (thread) => thread.TapDrillDiameterInModelUnits;
                default:
                    return (thread) => thread.MajorDiameterInModelUnits;
            }
        }

        /// <summary>
        /// Open interval of ±25% around userDiameter, e.g. 0.5 gives (0.375, 0.625). A zero or
        /// negative userDiameter leaves no value inside, so nothing matches.
        /// </summary>
        private static bool isNumberWithinFilterRange(double threadDiameter, double userDiameter)
        {
            double low = userDiameter - userDiameter * PLAY;
            double high = userDiameter + userDiameter * PLAY;
            return low < threadDiameter && threadDiameter < high;
        }

        /// <summary>
        /// A minor diameter exactly equal to edgeDiameter fails, e.g. edge 0.25 rejects a thread
        /// with minor diameter 0.25.
        /// </summary>
        private static bool isValidThreadDef(TappedThread thread, double edgeDiameter)
        {
            // Filter threads whose diameters are smaller than user specified diameter
            return edgeDiameter > thread.MinorDiameterInModelUnits;
        }
    }
}
