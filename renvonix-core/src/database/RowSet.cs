/*
 * RowSet ties a TableDefinition to an IndexedFileBuffer for a given FileInfo and keeps an int row
 * count, exposing add, clear, close, indexed getRow and RowCount. All of these are virtual, and
 * all of them throw ObsoleteException.
 */
using com.renvonix.utils;
namespace com.renvonix.database
{
    public class RowSet
    {
        public virtual int RowCount
        {
            get
            {
                throw new ObsoleteException();
            }
        }

        internal RowSet(TableDefinition tableDefinition, System.IO.FileInfo file)
        {
            throw new ObsoleteException();
        }

        public virtual void  add(Row row)
        {
            throw new ObsoleteException();
        }

        public virtual void  clear()
        {
            throw new ObsoleteException();
        }

        public virtual void  close()
        {
            throw new ObsoleteException();
        }

        /// <summary>
        /// Takes an int index, the same type as rowCount.
        /// </summary>
        public virtual Row getRow(int index)
        {
            throw new ObsoleteException();
        }
        private TableDefinition tableDefinition;
        private IndexedFileBuffer fileBuffer;
        private int rowCount;
    }
}
