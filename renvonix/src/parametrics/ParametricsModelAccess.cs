namespace com.renvonix.parametrics
{
	/// <summary>
	/// Access to the parametric model from outside it. SpreadsheetPreprocessError holds the error
	/// bits a spreadsheet column sets while it is checked before import; they sit above the name
	/// error bits of ParametricsHelper, which are set into the same int.
	/// </summary>
	public class ParametricsModelAccess
	{
		[System.Flags]
		public enum SpreadsheetPreprocessError
		{
			UNNAMED_COLUMN = 0x00000100,
			NO_DATA_IN_COLUMN = 0x00000200,
			INVALID_COLUMN_CELL = 0x00000400,
			NON_NUMERIC_COLUMN_CELL = 0x00000800
		}
	}
}
