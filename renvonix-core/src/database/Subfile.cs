/*
 * Subfile names one part of a CompoundFile by a string name and an int identifier, offering
 * position-based reads and writes of byte arrays and shorts, length, flush, a read-only flag and
 * an original file version. Every member throws ObsoleteException.
 */
using System;
using com.renvonix.utils;
namespace com.renvonix.database
{
    public sealed class Subfile
    {
        public long OriginalFileVersion
        {
            get
            {
                throw new ObsoleteException();
            }
        }

        public bool ReadOnly
        {
            get
            {
                throw new ObsoleteException();
            }
        }

        internal Subfile(CompoundFile compoundFile, System.String name, int identifier)
        {
            throw new ObsoleteException();
        }

        public override bool Equals(System.Object that)
        {
            throw new ObsoleteException();
        }

        public void  flush()
        {
            throw new ObsoleteException();
        }

        public override int GetHashCode()
        {
            throw new ObsoleteException();
        }

        public long length()
        {
            throw new ObsoleteException();
        }

        /// <summary>
        /// Positions are long, so offsets past the int range can be addressed, while read returns
        /// an int.
        /// </summary>
        public int read(long position, sbyte[] buffer)
        {
            throw new ObsoleteException();
        }

        public short readShort(long position)
        {
            throw new ObsoleteException();
        }

        public override String ToString()
        {
            throw new ObsoleteException();
        }

        public void  write(long position, sbyte[] buffer)
        {
            throw new ObsoleteException();
        }

        /// <summary>
        /// Takes an int word, whereas readShort returns a short.
        /// </summary>
        public void  writeShort(long position, int word)
        {
            throw new ObsoleteException();
        }
        /// <summary>
        /// name is public and not readonly, so any caller can change it after construction.
        /// </summary>
        public System.String name;
        internal CompoundFile compoundFile;
        internal int identifier;
    }
}
