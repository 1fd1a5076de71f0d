using System;
using System.IO;
using com.renvonix.utils;
using com.objectspace.jgl;
namespace com.renvonix.database
{
	
	
	/// <summary>Serves as a client of a <seealso cref="com.renvonix.database.impl.Database Database"/> by describing
	/// a connection.  Interfaces for transaction and thread-safety are specified in this class.
	/// This class is intended for multi-client usage, so attempt to keep references to this class
	/// in <see langword="finally"/> blocks to assure they aren't lost & trigger a
	/// <seealso cref="com.renvonix.utils.ExtendedObservable#IDLE_BEGIN"/> event.
	///
	/// </summary>
	/// <version>  4/13/2010
	/// </version>
	public sealed class DatabaseConnection:DatabaseClient
	{
		
		internal com.objectspace.jgl.Sequence TableNames
		{
			get
			{
                throw new com.renvonix.utils.ObsoleteException();
            }
			
		}
		private Database Database
		{
			get
			{
                throw new com.renvonix.utils.ObsoleteException();
            }
			
		}
		/// <summary> This is the database identifier from the {@link Database Database class}
		/// </summary>
		internal System.String databaseKey;
		
		
		/// <summary> A reference to the remote file server we're connecting to through adf.
		/// The database field  has a package visibility in which it is
		/// declared as volatile.  Using this design makes getting and setting of this
		/// field thread-safe (in terms of atomicity, nothing more) without having to
		/// declare the whole get or set method synchronized.  This yields several
		/// benefits such as reduced contention for object-level locks.  This member
		/// must be accessed without synchronization on <see langword="this"/>.  It should
		/// be treated as an external API method and always read into a local before
		/// it is used (at least when security is an issue).
		/// </summary>
		private Database database=null;
		
		/// <summary>This map of transient objects is used by other classes to allow for grouping of
		/// ops within a transaction if the original development had an opportunity to accomplish
		/// rollback in a transaction.  This object could benefit from some type-specifity
		/// but using an Array is faster than the HashMap and given the limited number of
		/// entries most tables it was decided to bruteforce.  This object should be
		/// accessed through a synchronized block or method only.
		/// </summary>
		private com.objectspace.jgl.Array transactionDataArray;
		
		
		
		/// <summary>
		/// The constructor throws, so the database and transactionDataArray fields are never
		/// assigned.
		/// </summary>
		internal DatabaseConnection(Database database, System.String databaseKey)
		{
            throw new com.renvonix.utils.ObsoleteException();
        }
		
		internal System.IO.FileInfo allocateTempFile(System.String prefix)
		{
            throw new com.renvonix.utils.ObsoleteException();
		}
		
		internal void  backup(IBackupArchive archive, FileSet backedUpSet)
		{
            throw new com.renvonix.utils.ObsoleteException();
		}
		
		/// <summary> Begin a transaction, from which all modifications of data in the database
		/// will be postponed until either a <seealso cref="commit"/> or a <seealso cref="rollback"/>
		/// is issued.  All resources will be locked against other transactions
		/// until the end of the transaction.
		/// </summary>
		internal void  beginTransaction()
		{
            throw new com.renvonix.utils.ObsoleteException();
		}
		
		/// <summary> Close the database.  For the moment it loses its own reference to database,
		/// which allows the just-in-case finalizer for this class to attempt
		/// automatic disconnection.  This method will trigger an
		/// <seealso cref="com.renvonix.utils.ExtendedObservable#IDLE_BEGIN"/> notification
		/// to all of this connections registered observers but there is no harm
		/// at this point in incurring the possible timeout imposed by the
		/// connections within this class.
		/// </summary>
		internal void  close()
		{
            throw new com.renvonix.utils.ObsoleteException();
		}
		
		internal void  commitTransaction()
		{
            throw new com.renvonix.utils.ObsoleteException();
		}
		
		internal RowSet execute(System.String commandText)
		{
            throw new com.renvonix.utils.ObsoleteException();
		}
		
		internal TableDefinition getTableDefinition(System.String tableName)
		{
            throw new com.renvonix.utils.ObsoleteException();
		}
		
		/// <summary>
		/// These overrides replace the DatabaseClient versions, and both sides throw
		/// ObsoleteException.
		/// </summary>
		internal override System.Object getTransactionData(int identifier)
		{
            throw new com.renvonix.utils.ObsoleteException();
		}
		
		public override bool inTransaction()
		{
            throw new com.renvonix.utils.ObsoleteException();
		}
		
		internal bool isTableDefined(System.String forTableName)
		{
            throw new com.renvonix.utils.ObsoleteException();
		}
		
		internal void  rollbackTransaction()
		{
            throw new com.renvonix.utils.ObsoleteException();
		}
		
		internal override void  setTransactionData(int identifier, System.Object data)
		{
            throw new com.renvonix.utils.ObsoleteException();
		}
	}
}
