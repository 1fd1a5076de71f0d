/*
 * Result codes for an Excel sheet operation; Success is ordinal 1, not 0.
 */
namespace com.renvonix.engineering
{
	public enum ADExcelThreadErros
	{
		SheetAlreadyExist,

		Success,

		ThreadNotFound,

		InternalParseException,

		FileNotExist
	}
}
