/*
 * TableDefinition holds a table name and an array of ColumnDefinition, with a public constructor,
 * a column count, hasColumn, a lookup by name that also takes an int[] named indexOut, and a
 * lookup by index. Every member throws ObsoleteException.
 */
using System;
using com.renvonix.utils;
namespace com.renvonix.database
{
    
    public sealed class TableDefinition
    {
        internal int ColumnCount
        {
            get
            {
                throw new ObsoleteException();
            }
        }

        public TableDefinition(System.String name, ColumnDefinition[] columnDefinitions)
        {
            throw new ObsoleteException();
        }

        internal bool hasColumn(System.String columnName)
        {
            throw new ObsoleteException();
        }

        internal ColumnDefinition getColumnDefinition(String forColumnName, int[] indexOut)
        {
            throw new ObsoleteException();
        }

        internal ColumnDefinition getColumnDefinition(int index)
        {
            throw new ObsoleteException();
        }
        /// <summary>
        /// Both fields are public and not readonly, so callers can replace the name or the whole
        /// column array after construction.
        /// </summary>
        public System.String name;
        public ColumnDefinition[] columnDefinitions;
    }
}
