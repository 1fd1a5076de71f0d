/*
 * Record is an abstract base for records with a length, an sbyte buffer and a next index, offering
 * byte, short, long and string readers and writers and a toByteArray conversion. Subclasses supply
 * serialize. Every constructor and method body here throws ObsoleteException, the chained
 * constructor included.
 */
using System;
using com.renvonix.utils;
namespace com.renvonix.database
{
    
    /// <summary>
    /// With no access modifier, this top-level class is internal to its assembly.
    /// </summary>
    abstract class Record
    {
        /// <summary>
        /// serialize is the only abstract member, so each concrete subclass must implement it.
        /// </summary>
        protected internal abstract void  serialize();

        protected internal Record(int length, sbyte[] buffer)
        {
            throw new ObsoleteException();
        }

        /// <summary>
        /// Chains to the two-argument constructor with a null buffer, so it behaves exactly as that
        /// constructor does when given null, including throwing ObsoleteException.
        /// </summary>
        protected internal Record(int length) : this(length, null)
        {
        }

        internal sbyte[] toByteArray()
        {
            throw new ObsoleteException();
        }

        protected internal virtual int readByte()
        {
            throw new ObsoleteException();
        }

        protected internal virtual long readLong()
        {
            throw new ObsoleteException();
        }

        protected internal virtual short readShort()
        {
            throw new ObsoleteException();
        }

        protected internal virtual System.String readString()
        {
            throw new ObsoleteException();
        }

        protected internal virtual void  writeByte(int byteValue)
        {
            throw new ObsoleteException();
        }

        protected internal virtual void  writeLong(long longValue)
        {
            throw new ObsoleteException();
        }

        /// <summary>
        /// Takes an int rather than a short, so callers can pass int expressions without a cast,
        /// while readShort returns a short.
        /// </summary>
        protected internal virtual void  writeShort(int intValue)
        {
            throw new ObsoleteException();
        }

        protected internal virtual void  writeString(System.String string_Renamed)
        {
            throw new ObsoleteException();
        }
        private int length;
        private sbyte[] buffer;
        private int next;
    }
}
