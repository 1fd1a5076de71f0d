/*
 * Row pairs a TableDefinition with an object array of field values, an sbyte record buffer, a long
 * identifier and a flag for whether that identifier lies in the buffer. Its four constructors take
 * a buffer with an identifier, a buffer alone, another row with a column index array, or only the
 * definition. Fields are read and written by column name or index, raw field bytes go into a
 * caller's ValueBytes, and toByteArray serializes the row. Every member throws ObsoleteException.
 */
using System;
using com.renvonix.utils;
namespace com.renvonix.database
{
    public sealed class Row
    {
        public string TableName
        {
            get
            {
                throw new ObsoleteException();
            }
        }

        internal long Identifier
        {
            get
            {
                throw new ObsoleteException();
            }

            set
            {
                throw new ObsoleteException();
            }
        }

        /// <summary>
        /// The four constructors all take a TableDefinition first and differ in how the values are
        /// supplied.
        /// </summary>
        internal Row(TableDefinition tableDefinition, sbyte[] recordBuffer, long identifier)
        {
            throw new ObsoleteException();
        }

        internal Row(TableDefinition tableDefinition, sbyte[] recordBuffer)
        {
            throw new ObsoleteException();
        }

        internal Row(TableDefinition tableDefinition, Row fromRow, int[] fromRowColumns)
        {
            throw new ObsoleteException();
        }

        internal Row(TableDefinition tableDefinition)
        {
            throw new ObsoleteException();
        }

        public override bool Equals(System.Object that)
        {
            throw new ObsoleteException();
        }

        public ColumnDefinition getColumnDefinition(string columnName)
        {
            throw new ObsoleteException();
        }

        public object getField(string columnName)
        {
            throw new ObsoleteException();
        }

        public object getField(int column)
        {
            throw new ObsoleteException();
        }

        public void getFieldBytes(int column, ValueBytes valueBytes)
        {
            throw new ObsoleteException();
        }

        public override int GetHashCode()
        {
            throw new ObsoleteException();
        }

        /// <summary>
        /// setField and getField each have one overload by column name and one by index, and each
        /// overload has its own body.
        /// </summary>
        public void setField(string columnName, object value_Renamed)
        {
            throw new ObsoleteException();
        }

        public void setField(int column, object value_Renamed)
        {
            throw new ObsoleteException();
        }

        public override string ToString()
        {
            throw new ObsoleteException();
        }

        internal void prepareForReading()
        {
            throw new ObsoleteException();
        }

        /// <summary>
        /// The includeIdentifier argument is separate from the identifierInBuffer field, which the
        /// row keeps as its own state.
        /// </summary>
        internal sbyte[] toByteArray(bool includeIdentifier)
        {
            throw new ObsoleteException();
        }

        private void checkFieldValue(int column, object value_Renamed)
        {
            throw new ObsoleteException();
        }

        /// <summary>
        /// This overload takes an sbyte, the same type as the STRING, LONG and DOUBLE tag constants
        /// below.
        /// </summary>
        private void checkFieldValue(int column, sbyte type)
        {
            throw new ObsoleteException();
        }
        /// <summary>
        /// Each null tag is its value tag with the sign bit set: 1 - 128 = -127 for STRING, 2 - 128
        /// = -126 for LONG and 4 - 128 = -124 for DOUBLE, which are 0x81, 0x82 and 0x84 as unsigned
        /// bytes. The value tags 1, 2 and 4 are distinct single bits.
        /// </summary>
        private const sbyte STRING = 1;
        private const sbyte STRING_NULL = - 127;
        private const sbyte LONG = 2;
        private const sbyte LONG_NULL = - 126;
        private const sbyte DOUBLE = 4;
        private const sbyte DOUBLE_NULL = - 124;
        /// <summary>
        /// UNASSIGNED is a long, the same type as identifier, so the two compare without
        /// conversion.
        /// </summary>
        private const long UNASSIGNED = -1;
        private TableDefinition tableDefinition;
        private object[] fields;
        private sbyte[] recordBuffer;
        private long identifier;
        private bool identifierInBuffer;
    }
}
