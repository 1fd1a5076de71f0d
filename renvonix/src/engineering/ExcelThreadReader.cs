/*
 * Loads thread definitions from an Excel workbook into lookup collections keyed by each series'
 * display name. readFile copies the source to a fixed cache path, opens the copy and walks every
 * sheet except DoNotModify and Template row by row. Rows before the parser's thread-record index
 * fill a per-sheet options map; later rows become ADExcelThreadData records that go to the
 * caller's predicate and into per-sheet property, favorite and size collections. Option rows must
 * precede thread rows, because thread parsing reads Geometry Targets, Display Thread Series and
 * the display name from the options gathered so far. After each accepted sheet, its collections
 * are stored in sizeMap, favoritesMap and workbookMap, and the per-sheet fields are replaced with
 * fresh ones.
 */
using System;
using System.IO;
using System.Collections.Generic;
using com.renvonix.engineering;
using com.objectspace.jgl;
using com.renvonix.utils;
using bratenia.com.renvonix.engineering;
using Array = com.objectspace.jgl.Array;


namespace com.renvonix.engineering
{
	public class ExcelThreadReader
	{
		private static ExcelThreadReader singleton;
		public const System.String THREADS_DATA_FOLDER = "Thread Data Folder";
		public const System.String DATA_FOLDERS = "Data Folders";
		/// <summary>
		/// Used as the sheet id for every series and every thread row.
		/// </summary>
		public const int UNDEFINED_THREAD_TYPE = - 1;
		/// <summary>
		/// Per-sheet options; the first value seen for a key wins, and clearTempMaps replaces the
		/// map after each sheet.
		/// </summary>
		private HashMap optionsMap = new HashMap();
		/// <summary>
		/// Per-sheet thread records keyed by designation, or designation_class when an internal
		/// class is set.
		/// </summary>
		private HashMap threadProperties = new HashMap();
		/// <summary>
		/// Display name to a map holding that sheet's OptionsMap and PropertiesMap.
		/// </summary>
		private HashMap workbookMap = new HashMap();
		/// <summary>
		/// Pairs of (Excel tab name, series) in the order sheets were accepted; a display name
		/// appears at most once.
		/// </summary>
		private List<KeyValuePair<string, ADThreadSeries>> threadSeries = new List<KeyValuePair<string, ADThreadSeries>>();
		private HashMap favoriteThreads = new HashMap();
		private System.String cachedThreadFileCopy = "";
		/// <summary>
		/// Distinct sizes of the current sheet, unsorted until Sizes is read.
		/// </summary>
		private Array sizeArray = new Array();
		/// <summary>
		/// Display name to a map of ascending sizes numbered from 1.
		/// </summary>
		private HashMap sizeMap = new HashMap();
		private HashMap favoritesMap = new HashMap();
		public ExcelThreadReader()
		{
		}


		/// <summary>
		/// If filePath does not exist, nothing is copied and the workbook opens whatever cache copy
		/// an earlier read left behind. Any exception is reported, and the collections keep
		/// whatever was stored before it.
		/// </summary>
		public void readFile(String filePath, UnaryFunction predicate)
		{
			try
			{
				cachedThreadFileCopy = GetCacheFilePath();
				if (isFileExist(filePath))
					FileHelper.copyFile(filePath, cachedThreadFileCopy);
				
				ADExcelWorkbook workbook = new ADExcelWorkbook(cachedThreadFileCopy);
				// Runs only after the workbook opened, so a failure to open keeps the previous
				// results.
				clearWorkbook();
				for (int i = 0; i < workbook.NumberOfSheets; i++)
				{
					ADEXCellSheet sheet = workbook.GetSheetAt(i);
					System.String sheetName = sheet.SheetName;
					if (sheetName.Equals("DoNotModify") || sheetName.Equals("Template"))
					{
						clearTempMaps();
						continue;
					}
					Sequence rows = sheet.getRows();
					bool canAdd = true;
					foreach (ADExcelRow row in (System.Collections.IEnumerable) rows)
					{
						// A display name already stored by an earlier sheet stops this sheet's
						// rows, but canAdd is unchanged, so the storing steps below still run and
						// addThreadSeries skips the repeated name. ThreadNotFound does not stop
						// the loop; hidden or blank rows are simply skipped.
						if (parseRow(row, predicate) == ADExcelThreadErros.SheetAlreadyExist)
							break;
                        
						// Checked after each row because Display Thread Series may come from a
						// later option row; a value other than "yes" discards the whole sheet.
						canAdd = canReadSheet();
						if (!canAdd)
							break;
					}
					if (!canAdd)
					{
						clearTempMaps();
						continue;
					}
					// A sheet without this option is stored under "".
					System.String displayName = getOptionString("Thread Series Display Name");
					addThreadSeries(getOptionString("Display Order"), displayName, sheetName);
					// Sizes sorts the sheet's sizes and numbers them from 1.
					addSize(displayName, Sizes);
					addFavorite(displayName, favoriteThreads);
					addWorkbook(displayName);
					clearTempMaps();
				}
				workbook.clear();
			}
			catch (System.Exception e)
			{
				ApplicationContext.report(e);
			}
		}
		/// <summary>
		/// Example: a file in C:\data with extension ".xlsx" gives C:\data\&lt;new id&gt;.xlsx; the
		/// extension is appended as given, so it must include the dot.
		/// </summary>
		public System.String GetTempFilePathWithExtension(System.String filePath, System.String extension)
		{
			System.String folder = new System.IO.FileInfo(filePath).DirectoryName;
			System.String fileName = com.renvonix.utils.Guid.NewGuid().ToString() + extension;
			return Path.Combine(folder, fileName);
		}
		public System.String GetCacheFilePath()
		{
			// Plain concatenation, so the file lands inside the temporary folder only if that path
			// ends with a separator; every read reuses this one path.
			return TemporaryFile.TemporaryDirectoryPath + "RenvonixThreadsCache.xlsx";
		}
		private void  showErrorMessage(ADExcelThreadErros errorType)
		{
			if (errorType == ADExcelThreadErros.SheetAlreadyExist)
				System.Windows.Forms.MessageBox.Show("Sheet Id is alread Exist", "Exist !", System.Windows.Forms.MessageBoxButtons.OK);
		}
		/// <summary>
		/// The sheetName argument receives the display name, and the list key is the Excel tab
		/// name; a display name already listed is not added again.
		/// </summary>
		public void addThreadSeries(System.String displayOrder, System.String sheetName, System.String excelTabName)
		{
			ADThreadSeries threadSeries = new ADThreadSeries(UNDEFINED_THREAD_TYPE, displayOrder, sheetName);
			if (!sheetExist(sheetName))
				this.threadSeries.Add(new KeyValuePair<string, ADThreadSeries>(excelTabName, threadSeries));
		}
		private bool sheetExist(System.String sheetName)
		{
			foreach (KeyValuePair<string, ADThreadSeries> item in threadSeries)
			{
				if (item.Value.SeriesName.Equals(sheetName))
					return true;
			}
			return false;
		}
		/// <summary>
		/// Stores the map object itself; clearTempMaps later replaces the field instead of clearing
		/// it, so the stored map survives.
		/// </summary>
		public void addSize(System.String sheetName, HashMap sizesMap)
		{
			sizeMap.add(sheetName, sizesMap);
		}
		private void  addFavorite(System.String sheetName, HashMap favorites)
		{
			favoritesMap.add(sheetName, favorites);
		}
		private void  addWorkbook(System.String sheetName)
		{
			// The current options and properties objects are stored by reference, which is why
			// clearTempMaps must replace rather than clear them.
			HashMap sheetMap = new HashMap();
			sheetMap.add("OptionsMap", optionsMap);
			sheetMap.add("PropertiesMap", threadProperties);
			workbookMap.add(sheetName, sheetMap);
		}
		private ADThreadSeries getSeries(System.String SeriesName)
		{
			ADThreadSeries threadSeries = null;
			// The scan does not stop at a match, so the last entry with that name wins; null means
			// no match.
			foreach (KeyValuePair<string, ADThreadSeries> item in ThreadSeries)
			{
				if (item.Value.SeriesName.Equals(SeriesName))
					threadSeries = item.Value;
			}
			return threadSeries;
		}
		public List<KeyValuePair<string,string>> sortThreadSeries()
		{
			// Sorts a copy, so the stored list keeps its acceptance order. List.Sort is not
			// stable, so series with equal DisplayOrder, including all blank ones at 0, may come
			// out in any order.
			List<KeyValuePair<string,ADThreadSeries>> sortingSeries = new List<KeyValuePair<string, ADThreadSeries>>(ThreadSeries);
			sortingSeries.Sort(delegate( KeyValuePair<string, ADThreadSeries> firstPair, KeyValuePair<string, ADThreadSeries> nextPair)
			{
				return firstPair.Value.DisplayOrder.CompareTo(nextPair.Value.DisplayOrder);
			});
			// The result pairs are (Excel tab name, display name).
			return getSeriesForDisplay(sortingSeries);
		}
		private List<KeyValuePair<string, string>> getSeriesForDisplay(List<KeyValuePair<string, ADThreadSeries>> series)
		{
			List<KeyValuePair<string,string>> seriesList = new List<KeyValuePair<string, string>>();
			foreach (KeyValuePair<string, ADThreadSeries> item in series)
			{
				seriesList.Add(new KeyValuePair<string, string>(item.Key,item.Value.SeriesName));
			}
			return seriesList;
		}
		public bool isEnglish(System.String threadSeriesName)
		{
			// An unknown series or a missing option gives "", which falls to the default branch.
			System.String threadSeriesUnit = getSeriesOption(threadSeriesName, "Thread Series Units");
			System.String unit = possibleString(threadSeriesUnit);
			// Only exact lowercase matches count: "MM" becomes "mm" and returns false, but " mm"
			// with a space returns true.
			switch (unit)
			{
				
				case "in": 
					return true;
				
				case "inches": 
					return true;
				
				case "mm": 
					return false;
				
				case "millimeters": 
					return false;
				
				default: 
					// we assume something that is not metric must be inch
					return true;
				
			}
		}
		private System.String possibleString(System.String input)
		{
			return input.ToLower();
		}
		
		//return "" when not found
		private System.String getOption(HashMap optionsMap, System.String optionKey)
		{
			if (optionsMap != null)
			{
				System.Object obj = optionsMap.get(optionKey);
				if (obj != null)
					return (System.String) obj;
			}
			return "";
		}
		private System.String getOptionString(System.String optionKey)
		{
			if (optionsMap != null)
			{
				// Reads the current sheet's options only, not the stored per-series maps.
				System.Object obj = optionsMap.get(optionKey);
				if (obj != null)
					return (System.String) obj;
			}
			return "";
		}
		private int getOptionInt(System.String optionKey)
		{
			try
			{
				if (optionsMap != null)
				{
					System.Object obj = optionsMap.get(optionKey);
					if (obj != null)
						return System.Int32.Parse((System.String) obj);
				}
			}
			catch (System.Exception)
			{
			}
			return - 1;
		}
		
		//return "" if not found
		public System.String getSeriesOption(System.String seriesName, System.String optionKey)
		{
			// Looks up the series by display name, then its stored OptionsMap; any miss along the
			// way leaves "".
			System.String val = "";
			ADThreadSeries series = getSeries(seriesName);
			if (series != null)
			{
				System.Object obj = workbookMap.get(series.SeriesName);
				if (obj != null)
				{
					System.Object objOptions = ((HashMap) obj).get("OptionsMap");
					if (objOptions != null)
					{
						HashMap optionsMap = (HashMap) objOptions;
						val = getOption(optionsMap, optionKey);
					}
				}
			}
			return val;
		}
		private IExcelDataParser getParser()
		{
			// A new parser is created on every call, including once per cell.
			return new ExcelThreadDataParser();
		}
		//reads value row from excel file
		private void  parseColumn(ADExcelRow row, UnaryFunction predicate, out ADExcelThreadData threadData)
		{
			// The out value is replaced by null at the end when the row is not a visible thread.
			threadData = new ADExcelThreadData();
			bool internalExist, ExternalExist;
			// Geometry Targets decides which internal or external columns the parser maps for this
			// row.
			getGeometryTargets(out internalExist, out ExternalExist);
			for (int i = 0; i < row.LastCellNum; i++)
			{
				ADExcelCell cell = row.GetCell(i);
				if (cell != null)
				{
					if (!cell.IsEmpty())
					{
						int columnIndex = cell.ColumnIndex;
						int rowIndex = cell.RowIndex;
						ExcelThreadProperty threadProperty = getParser().getProperty(rowIndex, columnIndex, internalExist, ExternalExist);    
						if (threadProperty != null)
						{
							// Size uses the converted cell value; every other column uses the
							// plain cell value.
							if (threadProperty.propertyName.Equals("Size"))
								threadProperty.propertyValue = cell.getConvertedValue();
							else
								threadProperty.propertyValue = cell.getCellValue();
							// A Display In UI cell other than "yes" stops the row, so displayInUI
							// stays "" and the row is dropped below.
							if (!canReadRow(threadProperty))
								break;
							threadData.add(threadProperty.propertyName, threadProperty.propertyValue);
						}
					}
				}
			}
			// Example: a row with Display In UI "Yes" but an empty Designation becomes null, and
			// parseRow returns ThreadNotFound.
			if (threadData.displayInUI.Equals("") || threadData.designation.Equals(""))
				threadData = null;
		}
		/// <summary>
		/// Only Display In UI can block a row; its check is case-insensitive, and a null value
		/// blocks.
		/// </summary>
		private bool canReadRow(ExcelThreadProperty property)
		{
			bool canRead = false;
			if (property.propertyName.Equals("Display In UI"))
			{
				if (property.propertyValue != null && property.propertyValue.ToLower().Equals("yes"))
					canRead = true;
			}
			else
				canRead = true;
			return canRead;
		}
		/// <summary>
		/// A sheet without a Display Thread Series option is readable; one with the option is
		/// readable only when it is "yes" in any case.
		/// </summary>
		private bool canReadSheet()
		{
			bool canRead = false;
			if (optionsMap != null)
			{
				System.Object obj = optionsMap.get("Display Thread Series");
				if (obj != null)
				{
					if (((System.String) obj).ToLower().Equals("yes"))
						canRead = true;
				}
				else
					canRead = true;
			}
			return canRead;
		}
		//read sheet options
		private void  parseColumn(ADExcelRow row, UnaryFunction predicate, out HashMap map)
		{
			// Unlike thread rows, every mapped cell is kept; an empty cell is stored as "".
			map = new HashMap();
			for (int i = 0; i < row.LastCellNum; i++)
			{
				ADExcelCell cell = row.GetCell(i);
				if (cell != null)
				{
					int columnIndex = cell.ColumnIndex;
					int rowIndex = cell.RowIndex;
					// Option rows are mapped without geometry flags.
					ExcelThreadProperty threadProperty = getParser().getProperty(rowIndex, columnIndex, false, false);   
					if (threadProperty != null)
					{
						if (!cell.IsEmpty())
						{
							threadProperty.propertyValue = cell.getCellValue();
						}
						else
							threadProperty.propertyValue = "";
						map.add(threadProperty.propertyName, threadProperty.propertyValue);
					}
				}
			}
		}
		/// <summary>
		/// The trimmed value must match exactly and case-sensitively; any other value leaves both
		/// flags false.
		/// </summary>
		private void  getGeometryTargets(out bool internalExist, out bool externalExist)
		{
			internalExist = false;
			externalExist = false;
			if (optionsMap != null)
			{
				System.Object obj = optionsMap.get("Geometry Targets");
				if (obj != null)
				{
					System.String value = obj.ToString().Trim();
					if (value.Equals("External Only"))
						externalExist = true;
					if (value.Equals("Internal Only"))
						internalExist = true;
					if (value.Equals("External + Internal"))
					{
						internalExist = true;
						externalExist = true;
					}
				}
			}
		}
		//Reads Excel wrksheet rows 
		public ADExcelThreadErros parseRow(System.Object rowObject, UnaryFunction predicate)
		{
			// Any object that is not a row returns Success without effect.
			if (rowObject is ADExcelRow)
			{
				ADExcelRow row = (ADExcelRow) rowObject;
				int rowIndexToStartReadingThreads = getParser().getThreadRecordRowIndex(); // from this row (index) start reading thread info
				if (row.RowNum >= rowIndexToStartReadingThreads)
				{
					System.String sheetDisplayName = getOptionString("Thread Series Display Name");
					// Compared against series stored from earlier sheets; the current sheet is not
					// listed until all its rows are read.
					if (sheetExist(sheetDisplayName))
						return ADExcelThreadErros.SheetAlreadyExist;
					ADExcelThreadData threadData = new ADExcelThreadData();
					// The object created above is replaced by parseColumn's result.
					parseColumn(row, predicate, out threadData);
					if (threadData == null)
						return ADExcelThreadErros.ThreadNotFound;
					threadData.sheetId = UNDEFINED_THREAD_TYPE;
					threadData.sheetName = sheetDisplayName;
					threadData.threadSeriesUnit = getOptionString("Thread Series Units");
					threadData.threadDefinitionType = getOptionString("Thread Definition Type");
					// Records are stored before the predicate runs, so a failing predicate does
					// not undo them.
					addToThreadProperties(threadData);
					addTofavorites(threadData);
					addToSizes(threadData);
					predicate.execute(threadData);
				}
				else// read options
				{
					HashMap values = new HashMap();
					parseColumn(row, predicate, out values);
					addToOptions(values);
				}
			}
			return ADExcelThreadErros.Success;
		}
		/// <summary>
		/// Merges an option row into optionsMap without overwriting keys already present.
		/// </summary>
		private void  addToOptions(HashMap map)
		{
			if (map != null)
			{
				System.Collections.IEnumerator iter = map.keys();	
				while (iter.MoveNext())
				{ 
					System.String key = (System.String) iter.Current;
					System.Object value = map.get(key);
					if (optionsMap != null && optionsMap.get(key) == null)
						// if the display thread series has already found dont write  
						optionsMap.add(key, value);
				}
			}
		}
		private void  addToThreadProperties(ADExcelThreadData threadData)
		{
			addProperties(threadProperties, threadData);
		}
		private void  addTofavorites(ADExcelThreadData threadData)
		{
			// Favorite is matched case-insensitively against "yes".
			if (threadData != null && threadData.favorite.ToLower().Equals("yes"))
				addProperties(favoriteThreads, threadData);
		}
		private void  addToSizes(ADExcelThreadData threadData)
		{
			// A size is added once; a blank Size cell contributes 0.
			if (threadData != null && !sizeArray.contains(threadData.size))
				sizeArray.add(threadData.size);
		}
		private void  addProperties(HashMap threadMap, ADExcelThreadData threadData)
		{
			if (threadData != null)
			{
				// The internal class is used unless internalThread is null, and in shown code it
				// never is, so an external-only row with class "2A" is keyed by designation alone.
				System.String externalClass = threadData.externalThread == null ? "" : threadData.externalThread.ClassName;
				System.String internalClass = threadData.internalThread == null ? externalClass : threadData.internalThread.ClassName;
				System.Object key;
				
				// Example: designation "1/4-20" with internal class "2B" gives key "1/4-20_2B";
				// the first row with a key wins and later duplicates are ignored.
				if (internalClass.Equals(""))
					key = threadData.designation;
				else
					key = threadData.designation + "_" + internalClass;
				if (key != null && threadMap != null && threadMap.get(key) == null)
				{
					threadMap.add(key, threadData);
				}
			}
		}
		
		//return sorted sizes
		private HashMap Sizes
		{
			get
			{
				// Example: sizes {0.5, 0.25} give {1: 0.25, 2: 0.5}; reading this also replaces
				// sizeArray with the sorted copy.
				HashMap sizes = new HashMap();
				int number = 1;
				sizeArray = sortSize(sizeArray);
				foreach (double size in sizeArray)
				{
					sizes.add(number, size);
					number++;
				}
				return sizes;
			}	
		}
		private Array sortSize(Array array)
		{
			Array size = new Array();
			// If any element is not a double, the cast throws before anything is added and an
			// empty array is returned.
			if (array == null || array.size() == 0)
				return new Array();
			try
			{
				double[] arr = new double[array.size()];
				for (int i = 0; i < array.size(); i++)
					arr[i] = (double) array.at(i);
				System.Array.Sort(arr);
				foreach (double val in arr)
					size.add(val);
			}
			catch (System.Exception)
			{
			}
			return size;
		}
		public List<KeyValuePair<string, ADThreadSeries>> ThreadSeries
		{
			get
			{
				// Returns the reader's own list, so a caller's changes affect later lookups.
				return threadSeries;
			}
		}
		public HashMap SizeMap
		{
			get
			{
				return sizeMap;
			}
			
		}
		public HashMap FavoritesMap
		{
			get
			{
				return favoritesMap;
			}
			
		}
		public HashMap WorkbookMap
		{
			get
			{
				return workbookMap;
			}
			
		}
		public bool isFileExist(System.String path)
		{
			// Null or empty paths count as missing.
			if (path == null || path.Equals(""))
				return false;
			System.IO.FileInfo file = new System.IO.FileInfo(path);
			if (file != null && file.Exists)
				return true;
			return false;
		}
		private void  clearFavorites()
		{
			if (favoriteThreads != null)
			{
				// Clears the current object and then replaces it with a new one.
				favoriteThreads.clear();
				favoriteThreads = new HashMap();
			}
		}
		//clears the data read in one library (can be one of the three singleton threads library files of one or more libraries found in a folder)
		private void  clearTempMaps()
		{
			// Replaced rather than cleared because the previous objects are still held in
			// favoritesMap and workbookMap; clearing them would empty the stored results.
			optionsMap = new HashMap();
			threadProperties = new HashMap();
			sizeArray = new Array();
			favoriteThreads = new HashMap();
		}
		private void  clearWorkbook()
		{
			// Clears stored results for a new read; the per-sheet maps held inside are not cleared
			// individually.
			workbookMap.clear();
			sizeMap.clear();
			threadSeries.Clear();
			favoritesMap.clear();
			clearFavorites();
		}
		private ADExcelThreadErros clearCachedfile()
		{
			try
			{
				if (cachedThreadFileCopy == null || cachedThreadFileCopy.Equals(""))
					return ADExcelThreadErros.Success;
				if (isFileExist(cachedThreadFileCopy))
					System.IO.File.Delete(cachedThreadFileCopy);
			}
			catch (System.Exception e)
			{
				ApplicationContext.report(e);
			}
			return ADExcelThreadErros.Success;
		}
		~ExcelThreadReader()
		{
		}
	}
}
