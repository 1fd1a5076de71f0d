/*
 * Result codes for thread reading; parseRow returns Success, SheetAlreadyExist or ThreadNotFound.
 */
using com.renvonix.engineering;
using com.objectspace.jgl;


namespace com.renvonix.engineering
{
	//Enumeration
	public enum ADExcelThreadErros
	{
		SheetAlreadyExist,
		Success,
		LibraryAlreadyLoaded,
		ThreadNotFound,
		InternalParseException,
		FileNotExist
		
	}
}
