/*
 * Contract for looking up an ExcelThreadProperty by row and column, flagged internal or external.
 */
namespace com.renvonix.design
{
    public interface IExcelDataParser
    {
        void registerProperty();
        ExcelThreadProperty getProperty(int rowIndex, int columnIndex, bool isInternal, bool isExternal);
        int getThreadRecordRowIndex();
    }
}
