using System;
using System.IO;
using System.Text;

namespace com.renvonix.utils
{
    /// <summary>
    /// A memory stream offering the .NET counterparts of the Java DataInputStream and
    /// DataOutputStream methods.
    /// </summary>
    public class RenvonixMemoryStream : MemoryStream
    {
        /// <summary>
        /// Thrown when a string method does not match the encoding chosen at construction.
        /// </summary>
        public class IncompatibleIOException : Exception
        {
            public IncompatibleIOException() : base( "This operation is not compatible with the Encoding format used.")
            {
            
        }
        }
        
        private BinaryReader myBinaryReader;
        private BinaryWriter myBinaryWriter;
        /// <summary>
        /// Selects which string methods work: UTF-8 allows ReadUTF/WriteUTF, and Encoding.Unicode
        /// allows ReadString/WriteString.
        /// </summary>
        private Encoding encoding = Encoding.UTF8;
        /// <summary>
        /// Constructor
        /// </summary>
        public RenvonixMemoryStream() : base()
        {
           // The reader and writer share this stream's single Position. After writing, set
           // Position back before reading the same data.
           if ( CanRead )
            {
                myBinaryReader = new BinaryReader ( this );
            }
            if ( CanWrite )
            {
                myBinaryWriter = new BinaryWriter ( this);
            }
        }
        /// <summary>
        /// The encoding is later compared by reference. Only the Encoding.Unicode or Encoding.UTF8
        /// instances themselves enable the string methods.
        /// </summary>
        public RenvonixMemoryStream( Encoding encoding) : base()
        {
            if ( CanRead )
            {
                myBinaryReader = new BinaryReader ( this, encoding );
            }
            if ( CanWrite )
            {
                myBinaryWriter = new BinaryWriter ( this, encoding );
            }
            this.encoding = encoding;
        }
        public RenvonixMemoryStream( int arg) : base( arg)
        {
            if ( CanRead )
            {
                myBinaryReader = new BinaryReader ( this );
            }
            if ( CanWrite )
            {
                myBinaryWriter = new BinaryWriter ( this);
            }

        }
        /// <summary>
        /// A stream over a given array is fixed in size. Writing past its end throws
        /// NotSupportedException.
        /// </summary>
        public RenvonixMemoryStream( byte [] arr) : base ( arr)
        {
             if ( CanRead )
            {
                myBinaryReader = new BinaryReader ( this );
            }
            if ( CanWrite )
            {
                myBinaryWriter = new BinaryWriter ( this);
            }
        }
        
        public RenvonixMemoryStream(byte [] arr, int off, int count ) : base ( arr, off, count )
        {
            if ( CanRead )
            {
                myBinaryReader = new BinaryReader ( this );
            }
            if ( CanWrite )
            {
                myBinaryWriter = new BinaryWriter ( this);
            }
        }
        /// <summary>
        /// Returns this stream itself, for callers that expect a BaseStream property.
        /// </summary>
        public Stream BaseStream
        {
            get
            {
                return this;
            }
        }
        #region Reading Methods
        /// <summary>
        /// Reads a byte as an int 
        /// </summary>
        public int Read()
        {
            // Returns -1 at end of stream, and 0 when the stream is not readable.
            if ( CanRead) return ReadByte();
            else return 0;
        }
        /// <summary>
        /// Reads a character from the stream.
        /// </summary>
        /// <returns></returns>
        public char ReadChar()
        {
            // One byte per char. At end of stream ReadByte returns -1 and Convert.ToChar throws
            // OverflowException.
            if ( CanRead ) return Convert.ToChar( ReadByte());
            else return '\0';
        }
        /// <summary>
        /// Reads an integer from the stream.
        /// </summary>
        /// <returns></returns>
        public int ReadInt()
        {
            int retval = 0;
            if ( CanRead )
            {
                    // Little-endian, as BinaryReader always reads. Values written by WriteInt read
                    // back unchanged.
                    retval = myBinaryReader.ReadInt32();
            }
            return retval;
        }
        /// <summary>
        /// Reads a short int from the stream
        /// </summary>
        /// <returns></returns>
        public short ReadShort()
        {
            short retval = 0;
            if ( CanRead)
            {
                    retval = myBinaryReader.ReadInt16(); 
            }
            return retval;
        }

        /// <summary>
        /// Reads a bool from the stream
        /// </summary>
        /// <returns></returns>
        public bool ReadBoolean()
        {
            bool retval = false;
            if ( CanRead )
            {
                    retval = myBinaryReader.ReadBoolean();
            }
            return retval;
        }
        /// <summary>
        /// Reads a double from the stream
        /// </summary>
        /// <returns></returns>
        public double ReadDouble()
        {
            double retval = 0.0;
            if ( CanRead )
            {
                    retval = myBinaryReader.ReadDouble(); 
            }
            return retval;
        }
        /// <summary>
        /// Reads a string from the stream
        /// </summary>
        /// <returns></returns>
        public string ReadString()
        {
            // Reference comparison: only the Encoding.Unicode instance passes, not another
            // UnicodeEncoding object.
            if ( (object)this.encoding != (object)System.Text.Encoding.Unicode )
            {
                throw new IncompatibleIOException ( );
            }
            string retval = null;
            if ( CanRead )
            {
                    int length = 0;
                    // A 4-byte char count, then that many chars decoded with the reader's
                    // encoding. This matches WriteString's uint count.
                    length = myBinaryReader.ReadInt32();
                    retval = new string ( myBinaryReader.ReadChars( length));
            }
            return retval;
        }
        
        /// <summary>
        /// Reads a string from the stream
        /// </summary>
        /// <returns></returns>
        public string ReadUTF()
        {
            if ( (object)this.encoding != (object)Encoding.UTF8 )
            {
                throw new IncompatibleIOException ( );
            }
            string retval = null;
            if ( CanRead ) 
            {
                int length = 0;
                
                // A 2-byte big-endian length, high byte first, so at most 65535 UTF-8 bytes.
                // Example: bytes 0x01, 0x02 give 258.
                length = ((length << 8 ) + myBinaryReader.ReadByte());
                length = ((length << 8) + myBinaryReader.ReadByte());
                // ReadBytes returns fewer bytes if the stream ends early.
                byte [] utfBytes = myBinaryReader.ReadBytes( length);
                retval = new string ( Encoding.UTF8.GetChars( utfBytes));
            }
            return retval;


        }
        /// <summary>
        /// Reads an array of bytes from the stream of length count
        /// </summary>
        /// <returns></returns>
        public byte [] ReadBytes( int count )
        {
            byte [] retval = null;
            if ( CanRead )
            {
                // May return fewer than count bytes near the end of the stream.
                retval =  myBinaryReader.ReadBytes( count );
            }
            return retval;
        }
        #endregion

        #region Writing Methods

        /// <summary>
        /// Writes an int as a single byte
        /// </summary>
        /// <param name="val"></param>
        public void Write( int val )
        {
            // Only the low 8 bits are written. For example, 300 is written as 44.
            if ( CanWrite ) 
                WriteByte( (byte)val);
        }
        /// <summary>
        /// Writes a char
        /// </summary>
        /// <param name="val"></param>
        public void WriteChar( char val )
        {
            // Convert.ToByte throws OverflowException for chars above 255.
            if (CanWrite)
                WriteByte( Convert.ToByte(val));   
        }
       /// <summary>
       /// Writes an integer
       /// </summary>
        /// <param name="val"></param>
        public void WriteInt( int val )
        {
            if ( CanWrite )
            {
                myBinaryWriter.Write( val);
            }   
        }

        /// <summary>
        /// Write a short int
        /// </summary>
        /// <param name="val"></param>
        public void WriteShort( short val )
        {
            if (CanWrite )
            {
                myBinaryWriter.Write( val );
            }
        }
        /// <summary>
        /// Writes a bool
        /// </summary>
        /// <param name="val"></param>
        public virtual void WriteBoolean( bool val )
        {
            if ( CanWrite )
            {
                myBinaryWriter.Write( val );
            }
        }
        /// <summary>
        /// Writes a double
        /// </summary>
        /// <param name="val"></param>
        public virtual void WriteDouble( double val)
        {
            if ( CanWrite )
            {
                myBinaryWriter.Write( val );
            }
        }
        /// <summary>
        /// Writes a string
        /// </summary>
        /// <param name="val"></param>
        public virtual void WriteString( String val )
        {
            if ( (object)encoding != (object)System.Text.Encoding.Unicode )
            {
                throw new IncompatibleIOException( );
            }
            if ( CanWrite )
            {
                // The count is in chars, not bytes. Its 4 bytes are read back by ReadString as an
                // Int32.
                myBinaryWriter.Write( (uint)val.Length);
                myBinaryWriter.Write( val.ToCharArray());
            }
        }
        public virtual void WriteUTF( string val)
        {
            if ( (object)encoding != (object)Encoding.UTF8 )
            {
                throw new IncompatibleIOException( );
            }
            if ( CanWrite )
            {
                // The string must encode to at most 65535 UTF-8 bytes to fit the 2-byte length.
                ushort vallen = (ushort)Encoding.UTF8.GetByteCount( val );
                byte lsb = (byte)((vallen & 0x00FF));
                byte msb = (byte)((vallen & 0xFF00) >> 8);
                // High byte first, the order ReadUTF expects.
                myBinaryWriter.Write(msb);
                myBinaryWriter.Write(lsb);
                // In every constructor where the check above passes, the writer encodes as UTF-8,
                // so the byte count above matches what is written.
                myBinaryWriter.Write(val.ToCharArray());
            }

        }
        /// <summary>
        /// Writes an array of bytes
        /// </summary>
        /// <param name="array"></param>
        public void WriteBytes( byte [] array )
        {
            if ( CanWrite )
            {
                // No length prefix is written. The reader must know the count when calling
                // ReadBytes.
                myBinaryWriter.Write( array );

            }
        }

        #endregion
        
        #region Overridden Methods from Java IO
        /// <summary>
        /// Converts this <see cref="RenvonixMemoryStream">RenvonixMemoryStream</see> to a 
        /// byte array.
        /// </summary>
        /// <returns></returns>
        public override byte [] ToArray()
        {
            return base.ToArray();
        }
        #endregion
    }
}
