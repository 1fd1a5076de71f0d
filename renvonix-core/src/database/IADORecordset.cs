/*
 * Row cursor over query results: open from a source, walk rows with moveNext until EOF, read
 * fields by index or name, and add or update rows singly or in batch.
 */
namespace com.renvonix.database
{
	using com.renvonix.utils;

	public interface IADORecordset
	{
        bool EOF { get;}
		IADOProperties Properties { get;}
		int RecordCount { get;}
		int CacheSize { set;}
		int CursorType { set;}
		int LockType { set;}
		void addNew();
		void close();
		IADOField getField(int index);
		IADOField getField(string columnName);
		void moveNext();
		void open(object source);
		void requery();
		void update();
		void updateBatch();
	}
}
