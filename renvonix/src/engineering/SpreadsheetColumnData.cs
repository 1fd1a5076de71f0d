/*
 * Holds one spreadsheet column: its zero-based position, header name, the parameter name derived
 * from it, the first data value, the inferred data type, and the filter and input orders that
 * SpreadsheetAnchor reads. preprocessColumn runs first. It checks the name and value, sets
 * parameterName and infers eDataType. validateColumnValue then uses eDataType to decide whether
 * firstValue must be numeric.
 */
using System;
using com.renvonix.utils;

namespace com.renvonix.engineering
{
	public class SpreadsheetColumnData
	{
		public enum DataType
		{
			Unknown = 0,
			Text = 1,
			Distance = 2,
			Angle = 3,
			Count = 4,
			Scale = 5,
			Thread = 6
		};

		/// <summary>
		/// Zero-based: IndexToA1ColumnName adds one, so 0 shows as A.
		/// </summary>
		public int columnIndex;
		public String columnName;
		public String parameterName;
		public String firstValue;
		public DataType eDataType;
		public int filterOrder;
		/// <summary>
		/// 0 marks a column that is not an input, for which SpreadsheetAnchor uses firstValue
		/// instead of inputCurrentValue.
		/// </summary>
		public int inputOrder;
		public Nullable<Boolean> bTextDetected;

		public string inputCurrentValue;

		public SpreadsheetColumnData(int columnIndex)
		{
			this.columnIndex = columnIndex;
		}

		/// <summary>
		/// Copies every field except bTextDetected, which stays null in the copy.
		/// </summary>
		public SpreadsheetColumnData(SpreadsheetColumnData spreadsheetColumnData)
		{
			columnIndex = spreadsheetColumnData.columnIndex;
			columnName = spreadsheetColumnData.columnName;
			eDataType = spreadsheetColumnData.eDataType;
			firstValue = spreadsheetColumnData.firstValue;
			parameterName = spreadsheetColumnData.parameterName;
			filterOrder = spreadsheetColumnData.filterOrder;
			inputOrder = spreadsheetColumnData.inputOrder;

			inputCurrentValue = spreadsheetColumnData.inputCurrentValue;
		}

		/// <summary>
		/// inputCurrentValue and bTextDetected are left null.
		/// </summary>
		public SpreadsheetColumnData(int targetColumnIndex, String targetColumnName, String targetParameterName, String targetFirstValue, DataType eTargetDataType, int targetFilterOrder, int targetInputOrder)
		{
			columnIndex = targetColumnIndex;
			columnName = targetColumnName;
			parameterName = targetParameterName;
			firstValue = targetFirstValue;
			eDataType = eTargetDataType;
			filterOrder = targetFilterOrder;
			inputOrder = targetInputOrder;
		}

		/// <summary>
		/// Checks run in order, and the first failure ORs one flag into errorBits and returns
		/// false. The name is trimmed only after the emptiness test, so a name of only spaces
		/// reaches the name check as an empty string, while a name with an inner space is rejected.
		/// </summary>
		public Boolean preprocessColumn(ref int errorBits)
		{
			if ((columnName == null) || (columnName.Length == 0))
			{
				errorBits |= (int)com.renvonix.parametrics.ParametricsModelAccess.SpreadsheetPreprocessError.UNNAMED_COLUMN;
				return false;
			}

			if ((firstValue == null) || (firstValue.Length == 0))
			{
				errorBits |= (int)com.renvonix.parametrics.ParametricsModelAccess.SpreadsheetPreprocessError.NO_DATA_IN_COLUMN;
				return false;
			}
			columnName = columnName.Trim();

			if (columnName.Contains(" "))
			{
				errorBits |= (int)com.renvonix.parametrics.ParametricsModelAccess.SpreadsheetPreprocessError.INVALID_COLUMN_CELL;
				return false;
			}

			parameterName = columnName;
			if (!com.renvonix.parametrics.ParametricsHelper.isNameValid(parameterName, ref errorBits))
			{
				parameterName = null;
				return false;
			}

			// Determine Data Type
			Boolean bWasParsed = true;
			// Parsing uses the current culture. A value that does not parse makes the column Text,
			// or Thread for a thread column name. A numeric value gives Thread for a thread name,
			// Distance on a length-like keyword, Angle on ANGLE, and otherwise stays Unknown. The
			// keywords are tested before ANGLE, so DEPTH_ANGLE with value 5 becomes Distance.
			eDataType = DataType.Unknown;
			try
			{
				Double.Parse(firstValue);
			}
			catch (Exception)
			{
				bWasParsed = false;
			}

			if (!bWasParsed)
			{
				eDataType = DataType.Text;
				bTextDetected = true;
				if (SpreadsheetAnchor.isThreadColumnName(columnName))
				{
					eDataType = DataType.Thread;
				}
			}
			else
			{
				String parameterNameUpperCase = parameterName.ToUpper();
				if (SpreadsheetAnchor.isThreadColumnName(columnName))
				{
					eDataType = DataType.Thread;
				}
				else if ((parameterNameUpperCase.Contains("LENGTH")) || (parameterNameUpperCase.Contains("DIAMETER")) || (parameterNameUpperCase.Contains("WIDTH"))
					|| (parameterNameUpperCase.Contains("LENGTH")) || (parameterNameUpperCase.Contains("HEIGHT")) || (parameterNameUpperCase.Contains("RADIUS")) || parameterNameUpperCase.Contains("DISTANCE")
					|| (parameterNameUpperCase.Contains("THICKNESS")) || (parameterNameUpperCase.Contains("DEPTH")) || (parameterNameUpperCase.Contains("PITCH")) || (parameterNameUpperCase.Contains("RUNOUT")))
				{
					eDataType = DataType.Distance;
				}
				else if (parameterNameUpperCase.Contains("ANGLE"))
				{
					eDataType = DataType.Angle;
				}
			}
			return true;
		}

		/// <summary>
		/// Text columns and every Thread column except Thread_Size pass without checks. All other
		/// columns need a non-empty firstValue that parses as a double; otherwise the matching flag
		/// is set and false is returned.
		/// </summary>
		public Boolean validateColumnValue(ref int errorBits)
		{
			Boolean bWasParsed = true;
			if (eDataType == DataType.Text)
			{
				bWasParsed = false;
			}
			else if (eDataType == DataType.Thread)
			{
				if (columnName.Equals(SpreadsheetAnchor.THREAD_SIZE_COLUMN_NAME))
				{
					// this is the one that is treated like a number...
				}
				else
				{
					bWasParsed = false;
				}
			}

			if (bWasParsed)
			{
				if (String.IsNullOrEmpty(firstValue))
				{
					errorBits |= (int)com.renvonix.parametrics.ParametricsModelAccess.SpreadsheetPreprocessError.NO_DATA_IN_COLUMN;
					return false;
				}

				bWasParsed = true;
				try
				{
					Double.Parse(firstValue);
				}
				catch (Exception)
				{
					bWasParsed = false;
				}

				if (!bWasParsed)
				{
					errorBits |= (int)com.renvonix.parametrics.ParametricsModelAccess.SpreadsheetPreprocessError.NON_NUMERIC_COLUMN_CELL;
					return false;
				}
			}
			return true;
		}

		public SpreadsheetColumnData Clone()
		{
			return new SpreadsheetColumnData(this);
		}

		public String BracketedColumnName
		{
			get
			{
				// For example, a column at index 2 named Width gives "[ C: Width ]".
				return "[ " + A1_ColumnName + ": " + columnName + " ]";
			}
		}

		public String A1_ColumnName
		{
			get
			{
				return IndexToA1ColumnName(columnIndex);
			}
		}

		/// <summary>
		/// Index 27 becomes 28. Then 27 % 26 = 1 gives B and the index becomes (28-1)/26 = 1. Next,
		/// 0 gives A and the index becomes 0, so the result is AB. A negative index returns an
		/// empty string.
		/// </summary>
		public static String IndexToA1ColumnName(int index)
		{
			// Adjust for 1 based Count
			index = index + 1;

			String ret = "";
			int base26 = 0;
			while (index > 0)
			{
				base26 = (index - 1) % 26;
				ret = "" + Convert.ToChar(65 + base26) + ret;
				index = (index - base26) / 26;
			}
			return ret;
		}
	}
}
