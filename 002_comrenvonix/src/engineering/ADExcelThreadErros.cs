using com.renvonix.engineering;
using com.objectspace.jgl;
using IADConfigSubTask = com.renvonix.dom.IADConfigSubTask;


namespace com.renvonix.engineering
{
	//Enumeration
	public enum ADExcelThreadErros
	{
		/// <summary>
		/// Returned when a sheet's display name is already registered, which stops the reading of
		/// that sheet.
		/// </summary>
		SheetAlreadyExist,
		Success,
		LibraryAlreadyLoaded,
		ThreadNotFound
		
	}
}
