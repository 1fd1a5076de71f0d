/*
 * Describes one spreadsheet source: its file name, unit settings, the list of column descriptions,
 * and the internal and external tapped threads derived from five specially named thread columns.
 * constructTappedThreads finds those columns, parses the size value and asks one shared
 * TappedThreadManager for matching threads. The thread fields are handed out and stored as copy()
 * results. The column list and its entries are exposed directly and edited in place by
 * updateFiltersAndInputs and updateValues. The name-keyed maps are rebuilt on every access.
 */
using System;
using System.Collections.Generic;
using com.renvonix.utils;

namespace com.renvonix.engineering
{
	public class SpreadsheetAnchor
	{
		public const String TOOLBOX_FOLDER = "Toolbox Folder";

		public String sourceFileFullName;
		public int sourceUnits;
		public int displayUnits;
		/// <summary>
		/// Null means no thread of that kind could be built from the columns, and the Available
		/// properties test exactly this.
		/// </summary>
		private TappedThread internalTappedThread;
		private TappedThread externalTappedThread;

		public const String THREAD_SERIES_COLUMN_NAME = "Thread_Series";
		public const String THREAD_SIZE_COLUMN_NAME = "Thread_Size";
		public const String THREAD_DESIGNATION_COLUMN_NAME = "Thread_Designation";
		public const String THREAD_INTERNAL_CLASS_COLUMN_NAME = "Thread_Internal_Class";
		public const String THREAD_EXTERNAL_CLASS_COLUMN_NAME = "Thread_External_Class";

		private List<SpreadsheetColumnData> columnDatas = new List<SpreadsheetColumnData>();
		/// <summary>
		/// The caller's column objects are added to a new list, so later edits to those objects are
		/// seen from both sides. The threads are then built from these columns.
		/// </summary>
		public SpreadsheetAnchor(String sourceFileFullName, int sourceUnits, int displayUnits, List<SpreadsheetColumnData> candidateColumnDatas, Profile userProfile)
		{
			this.sourceFileFullName = sourceFileFullName;
			this.sourceUnits = sourceUnits;
			this.displayUnits = displayUnits;
			foreach (SpreadsheetColumnData columnData in candidateColumnDatas)
			{
				columnDatas.Add(columnData);
			}
			constructTappedThreads(userProfile);
		}

		/// <summary>
		/// Threads are stored as given, without copy(), and displayUnits stays 0. Because the
		/// thread fields are assigned inside the loop, an empty sequence leaves both null.
		/// </summary>
		public SpreadsheetAnchor(String targetSourceFileFullName, int targetSourceUnits, com.objectspace.jgl.Sequence targetColumnDatas, TappedThread internalThread, TappedThread externalThread)
		{
			sourceFileFullName = targetSourceFileFullName;
			sourceUnits = targetSourceUnits;

			for (com.objectspace.jgl.ForwardIterator iter = targetColumnDatas.start(); iter.atEnd() != true; iter.advance())
			{
				SpreadsheetColumnData columnData = iter.get() as SpreadsheetColumnData;
				columnDatas.Add(columnData);
				internalTappedThread = internalThread;
				externalTappedThread = externalThread;
			}
		}

		/// <summary>
		/// Columns are rebuilt through the SpreadsheetColumnData copy constructor and threads
		/// through copy(), instead of sharing references with that.
		/// </summary>
		public SpreadsheetAnchor(SpreadsheetAnchor that)
		{
			sourceFileFullName = that.sourceFileFullName;
			sourceUnits = that.sourceUnits;
			displayUnits = that.displayUnits;
			internalTappedThread = (that.internalTappedThread == null) ? null : that.internalTappedThread.copy();
			externalTappedThread = (that.externalTappedThread == null) ? null : that.externalTappedThread.copy();
			foreach (SpreadsheetColumnData columnData in that.columnDatas)
			{
				columnDatas.Add(new SpreadsheetColumnData(columnData));
			}
		}

		/// <summary>
		/// Drops both the directory and the extension, so a source of parts/bolt.xlsx gives bolt.
		/// </summary>
		public String getPartName()
		{
			return System.IO.Path.GetFileNameWithoutExtension(sourceFileFullName);
		}

		public List<SpreadsheetColumnData> ColumnDatas
		{
			get
			{
				return columnDatas;
			}
		}

		public void updateFiltersAndInputs(List<SpreadsheetColumnData> updatedColumnDatas)
		{
			// Matching is by exact columnName. An updated column whose name is not in this anchor
			// leaves sourceColumnData null, and the next assignment throws. Duplicate column names
			// make the map itself throw.
			Dictionary<String, SpreadsheetColumnData> map = ColumnNameToColumnDataMap;
			
			foreach (SpreadsheetColumnData updatedColumnData in updatedColumnDatas)
			{
				SpreadsheetColumnData sourceColumnData;
				map.TryGetValue(updatedColumnData.columnName, out sourceColumnData);
				sourceColumnData.filterOrder = updatedColumnData.filterOrder;
				sourceColumnData.inputOrder = updatedColumnData.inputOrder;
			}
		}

		/// <summary>
		/// Text and Thread columns are left out, so only numeric columns are keyed. A duplicate or
		/// null parameterName among the remaining columns makes Dictionary.Add throw.
		/// </summary>
		public Dictionary<String, SpreadsheetColumnData> ParameterNameToColumnDataMap
		{
			get
			{
				Dictionary<String, SpreadsheetColumnData> map = new Dictionary<String, SpreadsheetColumnData>();

				foreach (SpreadsheetColumnData columnData in columnDatas)
				{
					if ((columnData.eDataType == SpreadsheetColumnData.DataType.Text) || (columnData.eDataType == SpreadsheetColumnData.DataType.Thread))
						continue;
					map.Add(columnData.parameterName, columnData);
				}
				return map;
			}
		}

		public Dictionary<String, SpreadsheetColumnData> ColumnNameToColumnDataMap
		{
			
			get
			{
				Dictionary<String, SpreadsheetColumnData> map = new Dictionary<String, SpreadsheetColumnData>();

				foreach (SpreadsheetColumnData columnData in columnDatas)
				{
					map.Add(columnData.columnName, columnData);
				}
				return map;
			}
		}

		public void constructTappedThreads(Profile userProfile)
		{
			internalTappedThread = null;
			externalTappedThread = null;

			SpreadsheetColumnData seriesColumnData = null;
			SpreadsheetColumnData internalClassColumnData = null;
			SpreadsheetColumnData externalClassColumnData = null;
			SpreadsheetColumnData sizeColumnData = null;
			SpreadsheetColumnData designationColumnData = null;

			// Names are matched exactly and case-sensitively. If a name repeats before all five
			// are found, the later column replaces the earlier one; once all five are found, the
			// scan stops and any later repeats are ignored.
			foreach (SpreadsheetColumnData columnData in columnDatas)
			{
				if (columnData.columnName.Equals(THREAD_SERIES_COLUMN_NAME))
				{
					seriesColumnData = columnData;
				}
				else if (columnData.columnName.Equals(THREAD_INTERNAL_CLASS_COLUMN_NAME))
				{
					internalClassColumnData = columnData;
				}
				else if (columnData.columnName.Equals(THREAD_EXTERNAL_CLASS_COLUMN_NAME))
				{
					externalClassColumnData = columnData;
				}
				else if (columnData.columnName.Equals(THREAD_SIZE_COLUMN_NAME))
				{
					sizeColumnData = columnData;
				}
				else if (columnData.columnName.Equals(THREAD_DESIGNATION_COLUMN_NAME))
				{
					designationColumnData = columnData;
				}					

				if ((seriesColumnData != null) && (internalClassColumnData != null) && (externalClassColumnData != null) && (sizeColumnData != null) && (designationColumnData != null))
					break;
			}

			// Series, size and designation are all required, plus at least one class column.
			// Otherwise both threads stay null from the reset above.
			if ((seriesColumnData == null) || (sizeColumnData == null) || (designationColumnData == null))
			{
				return;
			}
			else if ((internalClassColumnData == null) && (externalClassColumnData == null))
			{
				return;
			}

			// Called for its side effect of creating and loading the shared manager before it is
			// used below.
			getTappedThreadManager(userProfile);

			double firstSizeValue;
			// Size is parsed with the current culture, and a value that is not a number leaves
			// both threads null. Each thread is built only when its class column exists, so a
			// sheet with only Thread_Internal_Class gets only an internal thread.
			if (double.TryParse(sizeColumnData.firstValue, out firstSizeValue))
			{
				if (internalClassColumnData != null)
				{
					internalTappedThread = tappedThreadManager.getInternalThread(seriesColumnData.firstValue, firstSizeValue, designationColumnData.firstValue, internalClassColumnData.firstValue);
				}
				if (externalClassColumnData != null)
				{
					externalTappedThread = tappedThreadManager.getExternalThread(seriesColumnData.firstValue, firstSizeValue, designationColumnData.firstValue, externalClassColumnData.firstValue);
				}
			}
		}


		/// <summary>
		/// Shared by every anchor. It is created and loaded from the first profile passed and
		/// reused for all later calls, whatever profile they supply.
		/// </summary>
		private static TappedThreadManager tappedThreadManager;

		public static TappedThreadManager getTappedThreadManager(Profile userProfile)
		{
			if (tappedThreadManager == null)
			{
				tappedThreadManager = new TappedThreadManager(userProfile);
				tappedThreadManager.readData(userProfile);
			}
			return tappedThreadManager;
		}

        /// <summary>
        /// Both accessors deal in copy() results: the getter never returns the stored instance, and
        /// the setter stores a copy of the value.
        /// </summary>
        public TappedThread InternalTappedThread
        {
            get
            {
                if (internalTappedThread != null)
                {
                    return internalTappedThread.copy();
                }
                return null;
            }
            set
            {
                internalTappedThread = (value == null) ? null : value.copy();
            }
        }

        public TappedThread ExternalTappedThread
        {
            get
            {
                if (externalTappedThread != null)
                {
                    return externalTappedThread.copy();
                }
                return null;
            }
			set
			{
				externalTappedThread = (value == null) ? null : value.copy();
			}
		}

		public bool InternalTappedThreadAvailable
		{
			get
			{
				return (internalTappedThread != null);
			}
		}

		public bool ExternalTappedThreadAvailable
		{
			get
			{
				return (externalTappedThread != null);
			}
		}

		/// <summary>
		/// Exact, case-sensitive comparison against the five thread column names. A null name
		/// throws.
		/// </summary>
		public static Boolean isThreadColumnName(String candidateName)
		{
			if (candidateName.Equals(THREAD_SERIES_COLUMN_NAME) || candidateName.Equals(THREAD_INTERNAL_CLASS_COLUMN_NAME) || candidateName.Equals(THREAD_EXTERNAL_CLASS_COLUMN_NAME)
					|| candidateName.Equals(THREAD_SIZE_COLUMN_NAME) || candidateName.Equals(THREAD_DESIGNATION_COLUMN_NAME))
			{
				return true;
			}
			else
			{
				return false;
			}
		}

		public Dictionary<String, String> getColumnNameToValueMap()
		{
			Dictionary<String, String> map = new Dictionary<String, String>();

			foreach (SpreadsheetColumnData columnData in columnDatas)
			{
				// A column with inputOrder 0 reports firstValue, and any other inputOrder reports
				// inputCurrentValue. Duplicate column names make Add throw.
				if (columnData.inputOrder == 0)
				{
					map.Add(columnData.columnName, columnData.firstValue);
				}
				else
				{
					map.Add(columnData.columnName, columnData.inputCurrentValue);
				}
			}

			return map;
		}

		public void updateValues(Dictionary<String, String> columnNameToUpdatedValuesMap)
		{
			foreach (SpreadsheetColumnData columnData in columnDatas)
			{
				String updatedValue;
				// Columns missing from the map keep their values. For input columns (inputOrder
				// above 0), inputCurrentValue is set as well, so getColumnNameToValueMap returns
				// the new value.
				if (columnNameToUpdatedValuesMap.TryGetValue(columnData.columnName, out updatedValue))
				{
					columnData.firstValue = updatedValue;
					if(columnData.inputOrder > 0)
						columnData.inputCurrentValue = updatedValue;
				}
			}
		}
	}
}
