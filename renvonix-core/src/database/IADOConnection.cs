/*
 * Database connection contract: open with or without a connection string, run commands into
 * recordsets, read schema, manage transactions and isolation level, and back up a file set to an
 * archive.
 */
namespace com.renvonix.database
{
	using com.renvonix.utils;

	public interface IADOConnection
	{
		IADOProperties Properties { get; }
		string ConnectionString { set;}
		int IsolationLevel { set;}
		void backup(IBackupArchive archive, com.renvonix.utils.FileSet backedUpSet);
		int beginTrans();
		void close();
		void commitTrans();
		IADORecordset execute(string commandText, int options);
		void open();
		void open(string connectionString);
		IADORecordset openSchema(int schema);
		void rollbackTrans();
	}
}
