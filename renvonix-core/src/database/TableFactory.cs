namespace com.renvonix.database
{
	using com.renvonix.utils;
	using com.objectspace.jgl;

	/// <summary>
	/// Retired factory for the tables of one database file. Every member shown raises
	/// ObsoleteException, so it can be referenced by name but neither built nor used.
	/// </summary>
	sealed public class TableFactory: DatabaseClient, IDiagnostics
	{
		/// <summary>The name of the database the TableFactory operates on</summary>
		public string fileName;

		/// <summary>The name of the subfile that tables are stored in</summary>
		private const string DIRECTORY_NAME = "directory";

		/// <summary>The file extension for index files</summary>
		private const string INDEX_EXTENSION = ".index";

		/// <summary>The file extension for record files</summary>
		private const string RECORD_EXTENSION = ".record";

		/// <summary>
		/// The TableManager's have a back-ref to the database.  They need
		/// it to communicate with the other tables (on operations like create)
		/// </summary>
		private Database database;

		/// <summary>
		/// The TableManager Manages the underlying files. They are handled in a compound file.
		/// </summary>
		private CompoundFile compoundFile;

		/// <summary>
		/// This is the file that the table directory is stored in
		/// </summary>
		private Subfile directoryFile;

		/// <summary>The number of tables in the database</summary>
		private int tableCount;

		/// <summary>The next available table identifier (unique)</summary>
		private int nextTableIdentifier;

		/// <summary>A map linking table names to TableManagers</summary>
		private HashMap tableManagerMap = new HashMap();

		/// <summary>
		/// Raises ObsoleteException on every read, like the other members of this class.
		/// </summary>
		internal Sequence TableNames
		{
			get
			{
				throw new ObsoleteException();
			}

		}

		/// <summary>
		/// Raises ObsoleteException on every read.
		/// </summary>
		internal bool ReadOnly
		{
			get
			{
				throw new ObsoleteException();
			}

		}
		///////////////////////////////////////////////////////////////////////////
		// TableFactory Construction

		internal TableFactory(Database database, string fileName, int flags)
		{
			throw new ObsoleteException();
		}


		/// <summary>
		/// The flags follow TransactingFile: 2 is FLAG_ENABLE_RECOVERY and 1 is FLAG_READONLY. For
		/// example, isReadOnly true gives 2 | 1 = 3 and false gives 2.
		/// </summary>
		internal TableFactory(Database database, string fileName, bool isReadOnly): this(database, fileName, 2 | (isReadOnly ? 1 : 0))
		{
			throw new ObsoleteException();
		}

		/// <summary>
		/// 4 matches TransactingFile.FLAG_DONT_FLUSH. This chains to the flags constructor, which
		/// raises first, so this body is never reached.
		/// </summary>
		internal TableFactory(Database database, string fileName, TableFactory oldTableFactory): this(database, fileName, 4)
		{
			throw new ObsoleteException();
		}

		/// <summary>
		/// Raises ObsoleteException before any field is set.
		/// </summary>
		internal TableFactory(string fileName)
		{
			throw new ObsoleteException();
		}

		public void dump()
		{
			throw new ObsoleteException();
		}

		public object getTransactionData(string key)
		{
			throw new ObsoleteException();
		}

		public override bool inTransaction()
		{
			throw new ObsoleteException();
		}

		public void setTransactionData(string key, object data)
		{
			throw new ObsoleteException();
		}

		/// <summary>
		/// Equals and GetHashCode both raise, so a TableFactory cannot be used as a key in a hashed
		/// collection.
		/// </summary>
		public override bool Equals(object that)
		{
			throw new ObsoleteException();
		}

		public override int GetHashCode()
		{
			throw new ObsoleteException();
		}
		///////////////////////////////////////////////////////////////////////////
		// TableManager Management

		internal void addTableManager(TableManager tableManager)
		{
			throw new ObsoleteException();
		}

		internal bool backup(IBackupArchive archive)
		{
			throw new ObsoleteException();
		}

		internal void close()
		{
			throw new ObsoleteException();
		}

		/// <summary>
		/// Declared new, so it hides the base class member. A call through a DatabaseClient
		/// reference does not reach this method.
		/// </summary>
		internal new void commitTransaction(DatabaseConnection connection)
		{
			throw new ObsoleteException();
		}

		internal TableManager createTable(TableDefinition tableDefinition)
		{
			throw new ObsoleteException();
		}

		internal TableManager getTableManager(string forTableName)
		{
			throw new ObsoleteException();
		}

		internal bool isTableRegistered(string forTableName)
		{
			throw new ObsoleteException();
		}

		internal TableManager lookupTableManager(string forName)
		{
			throw new ObsoleteException();
		}

		internal bool needToCollectGarbage()
		{
			throw new ObsoleteException();
		}

		internal void onIdle()
		{
			throw new ObsoleteException();
		}

		/// <summary>
		/// Serialized form of one table directory entry. Both constructors and toByteArray raise
		/// ObsoleteException.
		/// </summary>
		private class TableRecord
		{
			internal TableDefinition tableDefinition;

			internal TableRecord(TableDefinition tableDefinition)
			{
				throw new ObsoleteException();
			}

			internal TableRecord(sbyte[] buffer)
			{
				throw new ObsoleteException();
			}

			internal sbyte[] toByteArray()
			{
				throw new ObsoleteException();
			}
		}
	}
}
