/*
 * Adapts an ExcelThreadReader to IPropertiesDataProvider: readPropertiesFile passes only
 * localFileBaseName and the predicate on to the reader, and readCustomPropertiesFile does nothing.
 */
using com.renvonix.engineering;
using com.renvonix.executive;

namespace com.renvonix.engineering
{
    public class ExcelPropertiesDataProvider : IPropertiesDataProvider
    {
        private ExcelThreadReader excelDataReader;

        public ExcelPropertiesDataProvider(ExcelThreadReader excelDataReader) 
        {
            this.excelDataReader = excelDataReader;
        }

        public void readCustomPropertiesFile(string customFileName, com.objectspace.jgl.UnaryFunction predicate, string localFileBaseName = null)
        {
        }

        public void readPropertiesFile(byte[] defaultPropertiesDataAsBytes, string customFileName, com.objectspace.jgl.UnaryFunction predicate, string localFileBaseName = null)
        {
            excelDataReader.readFile(localFileBaseName, predicate);
        }

    }
}
