using System;
using com.renvonix.engineering;
using com.objectspace.jgl;


namespace com.renvonix.engineering
{
	public interface IExcelDataParser
	{
		/// <summary> Read the key,value pair in each excel row.
		/// 
		/// </summary>
		ExcelThreadProperty getProperty(int rowIndex, int cellIndex, bool internalExist, bool externalExist);
		
		
		/// <summary> Gives Index from where the thread data starts reading
		/// 
		/// </summary>
		int getThreadRecordRowIndex();
	}
}
