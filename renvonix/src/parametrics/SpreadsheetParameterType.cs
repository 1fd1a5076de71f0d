/*
 * Three spreadsheet roles for a parameter, valued zero, one and two.
 */
namespace com.renvonix.parametrics
{ 
	public enum SpreadsheetParameterType
	{
		NonSpreadsheet,
		ReadOnlySpreadsheet,
		InputSpreadsheet,
	}
} // SpreadsheetParameterType
