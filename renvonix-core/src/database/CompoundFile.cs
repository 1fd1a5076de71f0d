/*
 * Lays out one file as a header, then a reserved area, then a fixed directory of up to 32 named
 * subfile records, then fixed-size blocks; the static fields compute the offsets of these regions.
 * The nested Record types FileHeader, SubfileRecord and BlockHeader give the record shapes, and
 * ReadBuffer pairs a block header with a byte array. Instance operations such as close, read,
 * write and the transaction calls take the instance lock and then throw ObsoleteException. The
 * unlocked methods and the instance constructors throw it as well.
 */
using System;
using System.IO;
using com.renvonix.utils;
using com.objectspace.jgl;
namespace com.renvonix.database
{
	/// <version>  3/24/2010
	/// </version>
	public sealed class CompoundFile:IDiagnostics
	{
		public const int VERSION=2;
		public const int MAX_SUBFILES=32;
		public const int MAX_SUBFILE_NAME_LENGTH=80;
		/// <summary>
		/// Reading FileHeader.SIZEOF runs FileHeader's static constructor, which sets it to 146.
		/// The reserved area therefore starts at offset 146, directly after the header.
		/// </summary>
		private static readonly int RESERVED_SPACE_AT=FileHeader.SIZEOF;
		/// <summary>
		/// RESERVED_SPACE is a const declared below, and consts are fixed at compile time, so this
		/// sum is 146 + 1024 = 1170 whatever the declaration order. A static readonly field
		/// declared later would still read as 0 here.
		/// </summary>
		private static readonly int DIRECTORY_AT=RESERVED_SPACE_AT + RESERVED_SPACE;
		/// <summary>
		/// Room for 32 directory entries follows the directory start. The literal 32 equals
		/// MAX_SUBFILES but is not tied to it, so changing one leaves the other. Reading
		/// SubfileRecord.SIZEOF runs SubfileRecord's static constructor, which throws
		/// ObsoleteException, so this initializer ends in a TypeInitializationException rather than
		/// an offset.
		/// </summary>
		private static readonly int FIRST_BLOCK_AT=DIRECTORY_AT + 32 * SubfileRecord.SIZEOF;
		private const int READ_BLOCK_TIMEOUT=10000;
		private const int BLOCK_SIZE=10000;
		private const int RESERVED_SPACE=1024;
		/// <summary>
		/// Static counters shared by every CompoundFile instance, starting at 0. displayCounters
		/// and resetCounters both throw before touching them.
		/// </summary>
		private static int readBlockCount=0;
		private static int readBlockHeaderCount=0;
		private static int readFileHeaderCount=0;
		private static int writeBlockHeaderCount=0;
		private static int writeFileHeaderCount=0;
		private static int writeSubfileRecordCount=0;
		
		/// <deprecated> only used for conversion
		/// </deprecated>
		internal long originalVersion=0;
		private Subfile[] subfiles=(Subfile[]) com.renvonix.utils.ArrayUtils.CreateInstance(typeof(Subfile), 0);
		
		/// <summary>RandomAccessThreadSafeFile that provides atomic transactions.
		/// </summary>
		private TransactingFile file;
		private SubfileRecord[] subfileRecords;
		private FileHeader fileHeader;
		private void  InitBlock()
		{
            throw new com.renvonix.utils.ObsoleteException();
		}

        /// <summary>
        /// The ReadOnly getter throws, so callers cannot query the mode.
        /// </summary>
        internal bool ReadOnly
		{
			get
			{
                throw new com.renvonix.utils.ObsoleteException();
            }
			
		}

		/// <summary>
		/// The public constructor takes a flags int. It and the internal constructor that takes
		/// only a file name both throw before the object can be used.
		/// </summary>
		public CompoundFile(System.String fileName, int flags)
		{
            throw new com.renvonix.utils.ObsoleteException();
		}

        internal CompoundFile(System.String fileName)
        {
            throw new com.renvonix.utils.ObsoleteException();
        }

        public static void  displayCounters()
		{
            throw new com.renvonix.utils.ObsoleteException();
		}
		
		public  void  close()
		{
			// The lock statement releases the instance monitor when the exception leaves the
			// block, so a throwing call does not leave other threads blocked on this object.
			lock (this)
			{
                throw new com.renvonix.utils.ObsoleteException();
			}
		}
		
		public  Subfile createSubfile(System.String name)
		{
			lock (this)
			{
                throw new com.renvonix.utils.ObsoleteException();
			}
		}
		
		/// <summary>
		/// STAThread matters only when this Main is the process entry point. It throws for any
		/// arguments.
		/// </summary>
		[STAThread]
		public static void  Main(System.String[] arguments)
		{
            throw new com.renvonix.utils.ObsoleteException();
		}
		
		public static void  resetCounters()
		{
            throw new com.renvonix.utils.ObsoleteException();
		}
		
		internal bool backup(IBackupArchive archive)
		{
			lock (this)
			{
                throw new com.renvonix.utils.ObsoleteException();
			}
		}
		
		internal void  beginTransaction()
		{
			lock (this)
			{
                throw new com.renvonix.utils.ObsoleteException();
			}
		}
		
		public  void  dump()
		{
            throw new com.renvonix.utils.ObsoleteException();
		}
		
		internal void  endTransaction()
		{
			lock (this)
			{
                throw new com.renvonix.utils.ObsoleteException();
			}
		}
		
		internal void  flush()
		{
			lock (this)
			{
                throw new com.renvonix.utils.ObsoleteException();
			}
		}
		
		internal long length(Subfile subfile)
		{
			lock (this)
			{
                throw new com.renvonix.utils.ObsoleteException();
			}
		}
		
		/// <summary>
		/// read and write take a subfile, a byte position and an sbyte buffer. They lock the same
		/// instance monitor as the other lock-taking members, so per CompoundFile at most one of
		/// those bodies runs at a time.
		/// </summary>
		internal int read(Subfile subfile, long position, sbyte[] dataBuffer)
		{
			lock (this)
			{
                throw new com.renvonix.utils.ObsoleteException();
			}
		}
		
		internal void  write(Subfile subfile, long position, sbyte[] dataBuffer)
		{
			lock (this)
			{
                throw new com.renvonix.utils.ObsoleteException();
			}
		}
		
		private BlockHeader allocateBlock(long index)
		{
            throw new com.renvonix.utils.ObsoleteException();
		}
		
		private void  allocateReservedSpace()
		{
            throw new com.renvonix.utils.ObsoleteException();
		}
		
		private void  readBlock(ReadBuffer readBuffer)
		{
            throw new com.renvonix.utils.ObsoleteException();
		}
		
		private BlockHeader readBlockHeader(long offset)
		{
            throw new com.renvonix.utils.ObsoleteException();
		}
		
		private void  readFileHeader()
		{
            throw new com.renvonix.utils.ObsoleteException();
		}
		
		private void  writeBlockHeader(BlockHeader header)
		{
            throw new com.renvonix.utils.ObsoleteException();
		}
		
		private void  writeFileHeader(long fileLength, int subfileCount)
		{
            throw new com.renvonix.utils.ObsoleteException();
		}
		
		private SubfileRecord writeSubfileRecord(Subfile subfile, long length, long firstBlockAt, long lastBlockAt)
		{
            throw new com.renvonix.utils.ObsoleteException();
        }

        /// <summary>In-memory representation of a File Header that describes a database segment, a distinct group of files.
        /// </summary>
        private class FileHeader:Record
		{
			/// <summary>
			/// SIZEOF is set to 146 by the static constructor below, not by an initializer. The
			/// Record base receives it in both constructors.
			/// </summary>
			internal static readonly int SIZEOF;
			internal const int RESERVED=108;
			internal long version;
			internal long fileLength;
			internal int subfileCount;
			internal int blockSize;
			internal long reserved1;
			internal long reserved2;



			/// <summary>
			/// Note that the recoveryID is not really reserved but rather is manipulated
			/// directly and it was placed here so that it would not be overlaid by the
			/// size of the other values before a transanction is committed.
			/// </summary>
			internal short recoveryID;
			
			/// <summary>
			/// Passes SIZEOF to the Record base. Reading SIZEOF here runs the static constructor
			/// first, so the value is already 146; the body then throws.
			/// </summary>
			internal FileHeader(long version, long fileLength, int subfileCount, int blockSize, short recoveryID):base(SIZEOF)
			{
                throw new com.renvonix.utils.ObsoleteException();
            }

			internal FileHeader(sbyte[] buffer):base(SIZEOF, buffer)
			{
                throw new com.renvonix.utils.ObsoleteException();
            }

			/// <summary>
			/// Unlike the static constructors of SubfileRecord and BlockHeader, this one does not
			/// throw, so FileHeader.SIZEOF stays readable.
			/// </summary>
			static FileHeader()
			{
				SIZEOF=146;
			}

            protected internal override void serialize()
			{
                throw new com.renvonix.utils.ObsoleteException();
			}
		}



        /// <summary>
        /// A on-disk representation of a <see cref="Subfile"/>.
        /// </summary>
		private class SubfileRecord:Record
		{
			/// <summary>
			/// RESERVED is a const, so reading it does not run the throwing static constructor
			/// below. Reading SIZEOF or creating a SubfileRecord does run it and fails with a
			/// TypeInitializationException.
			/// </summary>
			internal const int RESERVED=88;
			internal static readonly int SIZEOF;
			internal System.String name;
			internal long length;
			internal long firstBlockAt;
			internal long lastBlockAt;
			internal long reserved1;
			internal long reserved2;
			internal long reserved3;
			internal long reserved4;

			/// <summary>
			/// Held per record and reached through getReadBuffer, which takes a block size. Both
			/// getReadBuffer and invalidateReadBuffer throw.
			/// </summary>
			private DecayingReference readBufferReference;

			internal SubfileRecord(System.String name, long length, long firstBlockAt, long lastBlockAt):base(SIZEOF)
			{
                throw new com.renvonix.utils.ObsoleteException();
            }

			internal SubfileRecord(sbyte[] buffer):base(SIZEOF, buffer)
			{
                throw new com.renvonix.utils.ObsoleteException();
            }

			internal CompoundFile.ReadBuffer getReadBuffer(int blockSize)
			{
                throw new com.renvonix.utils.ObsoleteException();
            }

			internal void  invalidateReadBuffer()
			{
                throw new com.renvonix.utils.ObsoleteException();
            }

            protected internal override void serialize()
			{
                throw new com.renvonix.utils.ObsoleteException();
            }

			static SubfileRecord()
			{
                throw new com.renvonix.utils.ObsoleteException();
            }
		}


        /// <summary>
        /// A wrapper for a flat byte array
        /// </summary>
		internal class ReadBuffer
		{
			/// <summary>
			/// The ReadBuffer constructor takes a block size and throws, so no ReadBuffer can be
			/// created. The Valid getter, the Header setter and invalidate throw as well.
			/// </summary>
			internal BlockHeader header;
			internal sbyte[] block;
			internal bool Valid
			{
				get
				{
                    throw new com.renvonix.utils.ObsoleteException();
                }
			}
			internal BlockHeader Header
			{
				set
				{
                    throw new com.renvonix.utils.ObsoleteException();
                }
			}
			private bool isValid_Renamed_Field;
			
			internal ReadBuffer(int blockSize)
			{
                throw new com.renvonix.utils.ObsoleteException();
            }
			
			internal void  invalidate()
			{
                throw new com.renvonix.utils.ObsoleteException();
            }
		}
		
		
		internal class BlockHeader:Record
		{
			internal const int RESERVED=128;
			/// <summary>
			/// As with SubfileRecord, the static constructor throws, so reading SIZEOF or
			/// constructing a BlockHeader raises a TypeInitializationException. The const RESERVED
			/// stays readable.
			/// </summary>
			internal static readonly int SIZEOF;
			internal long index;
			internal long offset;
			internal long nextBlockAt;
			
			internal BlockHeader(long index, long offset, long nextBlockAt):base(SIZEOF)
			{
                throw new com.renvonix.utils.ObsoleteException();
            }

			internal BlockHeader(sbyte[] buffer):base(SIZEOF, buffer)
			{
                throw new com.renvonix.utils.ObsoleteException();
            }

			static BlockHeader()
			{
                throw new com.renvonix.utils.ObsoleteException();
            }

            protected internal override void serialize()
			{
                throw new com.renvonix.utils.ObsoleteException();
            }
		}
	}
}
