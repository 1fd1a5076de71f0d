using System;
using System.IO;
using com.renvonix.utils;
using com.objectspace.jgl;
namespace com.renvonix.database
{
	
	
	/// <summary>Represents a thread-safe database discoverable by name.  Subclasses for specific file formats
	/// are responsible for creating or opening a database file as appropriate.  Also allows for the
	/// retrieval and enumeration of individually accessible tables contained in the database.  Table
	/// add and delete should be placed in a separate class when transactions are needed.  This class
	/// manages a process-wide hashtable that allows instances of this class to be located by their
	/// database1 name.  This class is thread-safe in so much as its public and protected members,
	/// however code outside the DB package should assume the all classes in this package are not
	/// thread-safe, meaning that most usage will occur in synchronized blocks on the Database class.
	/// Outside code should generally assume the connection to be thread-specific and non-sharable.
	/// </summary>
	/// <version>  4/13/2010
	/// </version>
	public sealed class Database:IDiagnostics, IExtendedObserver
	{	
		
		/// <summary>
		/// Members in this class throw ObsoleteException whether or not they take the instance
		/// lock.
		/// </summary>
		internal com.objectspace.jgl.Sequence TableNames
		{
			get
			{
                throw new com.renvonix.utils.ObsoleteException();
            }
			
		}
		private bool Idle
		{
			get
			{
				lock (this)
				{
                    throw new com.renvonix.utils.ObsoleteException();
                }
			}
			
		}
		/// <summary>The default extension for Database backup1 files.
		/// </summary>
		public const System.String BACKUP_EXTENSION=".bak";
		/// <summary> Indicate whether the database manager is allowed to make use of indexing,
		/// default is false.
		/// </summary>
		internal static bool useIndexing=false;
		
		/// <summary>The amount of time a connection must be idle before assuming it and its affiliated database are also idle.
		/// </summary>
		private const long ASSUME_IDLE_AFTER=15000L;
		/// <summary>The amount of time after being notified of idleness when a database manager
		/// will release resources back to the system.
		/// </summary>
		private const long GARBAGE_COLLECT_AFTER=300000L;
		/// <summary>The amount to add to the last accessed time when operation is in progress,
		/// this value must not be a possible result of <seealso cref="System.currentTimeMillis"/>
		/// </summary>
		private const long OPERATION_IN_PROGRESS= - 1L;
		/// <summary>The default extension for temp files.
		/// </summary>
		private const System.String TEMP_EXTENSION=".adb_temp";
		
		/// <summary>This map of <seealso cref="Database Databases"/>, using database key as a key and
		/// Database as the value.
		/// </summary>
		private static HashMap databaseMap=new HashMap();
		
		private string databaseKey;
		/// <summary>Database file used for the group of internal files
		/// that persist the database.
		/// </summary>
		private System.IO.FileInfo file;
		/// <summary>The synchronizer for all activity in this class.  Make sure the synchronizer
		/// is released before and during processing that waits for network communication.
		/// </summary>
		private Synchronizer synchronizer=new Synchronizer();
		
		/// <summary>
		/// essentially a unique identifier for subfiles in this file
		/// </summary>
		private object identifierSynchronizer=new Object();
		/// <summary>
		/// obsolete
		/// </summary>
		private TableFactory tableFactory;
		/// <summary>
		/// This subtracts the 0001-to-1970 tick offset and divides by 10000, which gives Unix
		/// milliseconds. The mask 32767 keeps the low 15 bits, so the value always fits in a
		/// non-negative short. For example, 1000001 ms gives 1000001 &amp; 32767 = 16961.
		/// </summary>
		private short instance=(short) ((System.DateTime.Now.Ticks - 621355968000000000L) / 10000L & 32767L);
		/// <summary>
		/// strictly monotonic increasing counter used to derive identifiers
		/// </summary>
		private long sequence;
		/// <summary>
		/// the system time of the last database access, used to determine if the
		/// database is being touched
		/// </summary>
		private long lastAccessedAt=(System.DateTime.Now.Ticks - 621355968000000000L) / 10000L;
		/// <summary>
		/// the time of the last unused garbage collection , used to preserve
		/// physical resources on the local machine.
		/// </summary>
		private long lastGarbageCollectionAt;
		
		
		/// <summary> Log a message.
		///
		/// </summary>
		/// <param name="message">the text of the message to log
		/// </param>
		/// <deprecated> database objects should not have a thread-safe logging facilities be cause jgl refs
		/// are not thread safe, they are static objects, and they are referenced in a non-synchronized
		/// way.
		/// </deprecated>
		public static void  log(System.String message)
		{
            throw new com.renvonix.utils.ObsoleteException();
		}
		
		[STAThread]
		public static void  Main(System.String[] arguments)
		{
            throw new com.renvonix.utils.ObsoleteException();
		}
		
		/// <summary> Create a new database connection associated to this database.
		///
		/// </summary>
		/// <param name="isReadOnly">true if the connection is only to be used for reading, false if
		/// a connection capable for writing is desired
		/// </param>
		/// <throws>  IllegalArgumentException if the database file cannot be created or opened </throws>
		public static DatabaseConnection newConnection(System.String directoryName, bool isReadOnly)
		{
            throw new com.renvonix.utils.ObsoleteException();
		}
		
		/// <summary> Called from the {@link Database Database class} to signal that a connection
		/// has been closed.
		///
		/// </summary>
		/// <param name="connection">the closing connection's object
		/// </param>
		internal static void  closeConnection(DatabaseConnection connection)
		{
            throw new com.renvonix.utils.ObsoleteException();
		}
		
		/// <summary>Determine if the database has been idle for enough time to where
		/// the garbage collection feature should release any resources it
		/// can.
		/// </summary>
		private static bool canCollectGarbage(System.String databaseKey)
		{
            throw new com.renvonix.utils.ObsoleteException();
		}
		
		/// <summary>
		/// The constructor throws, so no entry is ever added to the static databaseMap.
		/// </summary>
		private Database(System.String databaseKey, System.String fileName, bool isReadOnly)
		{
            throw new com.renvonix.utils.ObsoleteException();
		}

        internal Database(System.String fileName)
        {
            throw new com.renvonix.utils.ObsoleteException();
        }

        /// <summary> Dump the contents of the database to the console.
		/// </summary>
		public  void  dump()
		{
            throw new com.renvonix.utils.ObsoleteException();
		}
		
		/// <deprecated> database instances watch their connections to determine if they are being used
		/// o.k. why is everything deprecated.
		/// </deprecated>
		/// <summary>A <seealso cref="ExtendedObserver using an ExtendedObservable"/> telling this database
		/// of an event.  Possible events for which arguments can be passed to this method
		/// are:
		/// <list>
		/// <item> IDLE_BEGIN An ExtendedObservable that calls this time indicates it
		/// has no create or prepared operations on-going, if an ExtendedObservable
		/// believes that it will be going into a long idle state, then it may
		/// be waiting for a remote connection traditionally.  Implementations of ExtendedObservables
		/// should not attempt max disconnection at this time for th
		/// </item>
		/// <item> IDLE_CONFIRMED An ExtendedObservable calls this method after <seealso cref="#IDLE_BEGIN"/>
		/// to confirm that it is actually in the same state that it was before the <seealso cref="#IDLE_BEGIN"/>
		/// call was made.  A Subject-like instance that has had activity since the call to <seealso cref="#IDLE_BEGIN"/>
		/// might call this method be designed to call it when it decides to allow itself to become idle,
		/// such as when a connection to an observer will not come down after being released from a long hold.
		/// </item>
		/// </list>
		/// </summary>
		/// <param name="observable">an object that should implement ExtendedObservable
		/// and wants to log its state
		/// </param>
		/// <param name="argument">
		/// </param>
		public  void  update(ExtendedObservable observable, System.Object argument)
		{
            throw new com.renvonix.utils.ObsoleteException();
		}
		
		public  bool wantUpdate(ExtendedObservable observable, System.Object argument)
		{
            throw new com.renvonix.utils.ObsoleteException();
		}
		
		
		/// <summary> Create a temporary file in this database's directory.
		///
		/// </summary>
		/// <param name="prefix">a prefix to be assigned to the temp file's name, helps ID it in a crash
		/// </param>
		/// <returns> File new file in database's directory
		/// </returns>
		internal System.IO.FileInfo allocateTempFile(System.String prefix)
		{
            throw new com.renvonix.utils.ObsoleteException();
		}

        internal void  backup(IBackupArchive archive, FileSet backedUpSet)
		{
            throw new com.renvonix.utils.ObsoleteException();
		}
		
		/// <summary> Commit a connection's pending transaction (if any) against this database.
		///
		/// </summary>
		/// <param name="connection">the database connection performing the operation
		/// </param>
		internal void  commitTransaction(DatabaseConnection connection)
		{
            throw new com.renvonix.utils.ObsoleteException();
		}
		
		/// <summary> Execute a command against a connection.
		///
		/// </summary>
		/// <param name="commandText">command text
		/// </param>
		/// <param name="connection">the database connection performing the operation
		/// </param>
		/// <returns> the result of executing the command
		///
		/// </returns>
		internal RowSet execute(System.String commandText, DatabaseConnection connection)
		{
            throw new com.renvonix.utils.ObsoleteException();
		}
		
		internal TableDefinition getTableDefinition(System.String tableName)
		{
            throw new com.renvonix.utils.ObsoleteException();
		}
		
		/// <summary> Close each table and the database file.
		/// </summary>
		private void  close()
		{
            throw new com.renvonix.utils.ObsoleteException();
		}
		
		/// <summary> Determine if this database has a table defined with a given name.
		///
		/// </summary>
		/// <param name="forTableName">a table name
		/// </param>
		/// <returns>
		/// true if well, if a table by that name is defined in thie database1
		/// </returns>
		internal bool isTableDefined(System.String forTableName)
		{
            throw new com.renvonix.utils.ObsoleteException();
		}
		
		/// <summary> Called periodically when the database is determined to be idle, this
		/// method calls certain idle housekeeping.
		///
		/// </summary>
		/// <throws>  IOException if there was an IO error </throws>
		private void  onIdle()
		{
            throw new com.renvonix.utils.ObsoleteException();
		}
		
		private void  noteAccessBegin()
		{
            throw new com.renvonix.utils.ObsoleteException();
		}
		
		private void  noteAccessEnd()
		{
            throw new com.renvonix.utils.ObsoleteException();
		}
        /// <summary>
        /// An entry pairs a database with the set of its open connections.
        /// </summary>
        private class DatabaseEntry
		{
			internal Database database=null;
			internal HashSet connectionSet=new HashSet();
			
			internal DatabaseEntry(Database database)
			{
                throw new com.renvonix.utils.ObsoleteException();
			}
		}
	}
}
