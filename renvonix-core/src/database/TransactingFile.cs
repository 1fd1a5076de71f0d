namespace com.renvonix.database
{
	using com.renvonix.utils;
	using com.renvonix.utils.windows;
	using System;
	using System.IO;

	/// <summary>
	/// Retired transactional wrapper around one data file with a recovery file. Every member shown
	/// raises ObsoleteException. Its flag values are still passed by TableFactory.
	/// </summary>
	sealed public class TransactingFile
	{
		/// <summary>If this flag is set, the TransactingFile is opened read-only.</summary>
		public const int FLAG_READONLY = 1;

		/// <summary>If this flag is set, the recovery file is maintained.</summary>
		public const int FLAG_ENABLE_RECOVERY = 2;

		/// <summary>Setting this flag will prevent the file from being flushed.</summary>
		public const int FLAG_DONT_FLUSH = 4;

		/// <summary>Copy file in 10K blocks</summary>
		private const int COPY_BLOCK_SIZE = 10000;

		/// <summary>Buffer our I/O on writes to the recovery file</summary>
		private const int WRITE_BUFFER_SIZE = 30;

		/// <summary>File extensions for the recovery file</summary>
		private const string RECOVERY_FILE_EXTENSION = ".recovery";

		/// <summary>A reference to the original file on disk</summary>
		private FileInfo dataFile;

		/// <summary>A set of flags describing the transactionality of the file.</summary>
		private int flags;

		/// <summary>File handle to the original file</summary>
		private int hDataFile = (int)(IntPtr)User32.INVALID_HANDLE_VALUE;

		/// <summary>
		/// Not documented; no code shown reads or writes it.
		/// </summary>
		private bool hasChanged;

		/// <summary>Current length of the original data file</summary>
		private long currentDataFileSize;

		/// <summary>Current position in the original data file</summary>
		private long currentDataFilePosition;

		/// <summary>
		/// Raises ObsoleteException even though it is private initialization.
		/// </summary>
		private void InitBlock()
		{
			throw new ObsoleteException();
		}

		public bool ReadOnly
		{
			get
			{
				throw new ObsoleteException();
			}

		}

		/// <summary>
		/// flags combine FLAG_READONLY (1), FLAG_ENABLE_RECOVERY (2) and FLAG_DONT_FLUSH (4)
		/// bitwise. For example, 3 means read-only with recovery.
		/// </summary>
		internal TransactingFile(FileInfo dataFile, int flags)
		{
			throw new ObsoleteException();
		}

		public bool backup(IBackupArchive archive)
		{
			throw new ObsoleteException();
		}

		public void beginTransaction()
		{
			throw new ObsoleteException();
		}

		public void close()
		{
			throw new ObsoleteException();
		}

		public void endTransaction()
		{
			throw new ObsoleteException();
		}

		public bool exists()
		{
			throw new ObsoleteException();
		}

		public void flush()
		{
			throw new ObsoleteException();
		}

		public void open()
		{
			throw new ObsoleteException();
		}

		public void read(sbyte[] buffer)
		{
			throw new ObsoleteException();
		}

		/// <summary>
		/// Takes and returns a short recovery identifier, but raises before using it.
		/// </summary>
		public short recover(short oldRecoveryID)
		{
			throw new ObsoleteException();
		}

		public void seek(long position)
		{
			throw new ObsoleteException();
		}

		public long size()
		{
			throw new ObsoleteException();
		}

		public override string ToString()
		{
			throw new ObsoleteException();
		}

		public void write(sbyte[] buffer)
		{
			throw new ObsoleteException();
		}

		/// <summary>
		/// Raises ObsoleteException like the single-argument write.
		/// </summary>
		public void write(sbyte[] buffer, int startAt, int length)
		{
			throw new ObsoleteException();
		}

		private void assertInTransaction(string message)
		{
			throw new ObsoleteException();
		}

		private void assertNotInTransaction(string message)
		{
			throw new ObsoleteException();
		}

		private void assertNotOpen()
		{
			throw new ObsoleteException();
		}

		private void assertNotReadOnly()
		{
			throw new ObsoleteException();
		}

		private void assertOpen()
		{
			throw new ObsoleteException();
		}

		/// <summary>
		/// Static helper. It raises ObsoleteException instead of a file error.
		/// </summary>
		private static void raiseFileException(FileInfo file, string operation)
		{
			throw new ObsoleteException();
		}
	}
}
