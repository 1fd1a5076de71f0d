/*
 * Stores a table's rows through two subfiles, an index file and a record file, whose on-disk
 * pieces are the fixed-size Record layouts IndexHeader, IndexRecord and RecordPrefix. Pending
 * changes go through TransactionManager: each insert, update or delete becomes a byte buffer that
 * starts with its operation code and is written to an IndexedFileBuffer. Commit reads the buffers
 * back in order, rebuilds each operation against the enclosing TableManager and runs execute,
 * which hands off to insertRowImpl, udpateRowImpl or deleteRowsImpl. NextRow reads the same
 * buffers to expose the rows the transaction inserted or updated. Most TableManager members, the
 * constructor included, throw ObsoleteException.
 */
namespace com.renvonix.database
{
	#region Using statements

	using com.renvonix.utils;
	using com.objectspace.jgl;
	using System;
	using System.Collections;
	using System.IO;

	#endregion

	sealed public class TableManager: DatabaseClient, IDiagnostics
	{
		/// <summary>
		/// Every 200 deleted records, we gc the table
		/// </summary>
		private const int COLLECT_GARBAGE_DELETED_COUNT = 200;

		/// <summary>We reserve 128 bytes for indexes to use when the file is first created</summary>
		private const int RESERVED_INDEX_SPACE = 128;
		/// <summary>
		/// Evaluates to 168: the 40-byte IndexHeader plus the 128 reserved bytes.
		/// </summary>
		private static readonly int FIRST_INDEX_AT = TableManager.IndexHeader.SIZEOF + RESERVED_INDEX_SPACE;

		/// <summary>Identifies the type of transaction operation</summary>
		private const sbyte INSERT_OPERATION = 1;

		/// <summary>Identifies the type of transaction operation</summary>
		private const sbyte DELETE_OPERATION = 2;

		/// <summary>Identifies the type of transaction operation</summary>
		private const sbyte UPDATE_OPERATION = 3;

		/// <summary>Identifies the deleted state of a record</summary>
		private static readonly int DELETED = -1;

		/// <summary>The unique identifier assigned to this table</summary>
		internal int identifier;

		/// <summary>An internal refernece to the Database we are from</summary>
		private Database database;

		/// <summary>The underlying provider of storage for the indexes</summary>
		private Subfile indexFile;

		/// <summary>The underlying provider of storage for the records</summary>
		private Subfile recordFile;

		/// <summary>The next unique identifier to assign to a row</summary>
		private long nextIdentifier;

		private int deletedCount;

		/// <summary>Used to cache an index record so the class doesn't create one all the time</summary>
		private sbyte[] sharedIndexBuffer = new sbyte[TableManager.IndexRecord.SIZEOF];

		/// <summary>Used to cache a record prefix so the class doen't create one all the time</summary>
		private sbyte[] sharedPrefixBuffer = new sbyte[TableManager.RecordPrefix.SIZEOF];

		/// <summary>If set, at least one column (of which we do not know which one)
		/// has a unique index.
		/// </summary>
		private bool doesAtLeastOneColumnHaveUniqueConstraint;

		/// <summary>Stores refereces to keys, one per column</summary>
		private DecayingReference[] indexReferences;

		/// <summary>For each index, stores a full and complete of all
		/// values for unique indices.
		/// </summary>
		private HashSet[] uniqueSets;

		/// <summary>Stores the max value for a long column</summary>
		private long[] maxFieldValues;

		/// <summary>The traditional table definition</summary>
		internal TableDefinition tableDefinition;

		#region Construction
		internal TableManager(Database database, int identifier, TableDefinition tableDefinition, Subfile indexFile, Subfile recordFile)
		{
			throw new ObsoleteException();
		}
		#endregion Construction

		public void dump()
		{
			throw new ObsoleteException();
		}

		internal void commitTransaction(DatabaseClient client)
		{
			throw new ObsoleteException();
		}

		internal void deleteRows(DatabaseClient client, com.objectspace.jgl.Array identifiers)
		{
			throw new ObsoleteException();
		}

		internal Index getIndex(DatabaseClient client, int forColumnIndex)
		{
			throw new ObsoleteException();
		}

		internal long getMaxFieldValue(int columnIndex)
		{
			throw new ObsoleteException();
		}

		internal Row getNextRow(RowIterator rowIterator)
		{
			throw new ObsoleteException();
		}

		internal void insertRow(DatabaseClient client, Row row)
		{
			throw new ObsoleteException();
		}

		internal bool needToCollectGarbage()
		{
			throw new ObsoleteException();
		}

		internal RowIterator newRowIterator(DatabaseClient client, bool includeTransactionData)
		{
			throw new ObsoleteException();
		}

		internal void setMaxFieldValue(int columnIndex, long maxFieldValue)
		{
			throw new ObsoleteException();
		}

		internal void updateRow(DatabaseClient client, Row row)
		{
			throw new ObsoleteException();
		}

		internal void deleteRowsImpl(Sequence identifiers)
		{
			throw new ObsoleteException();
		}

		private void allocateReservedIndexSpace()
		{
			throw new ObsoleteException();
		}

		private void insertRowImpl(Row row)
		{
			throw new ObsoleteException();
		}

		private IndexHeader readIndexHeader()
		{
			throw new ObsoleteException();
		}

		private void udpateRowImpl(Row row)
		{
			throw new ObsoleteException();
		}

		private void writeIndexHeader(long nextIdentifier)
		{
		}

		/// <summary>The header at the start of the index file</summary>
		private class IndexHeader: Record
		{
			internal const int RESERVED = 32;
			/// <summary>
			/// Counting 8 bytes per long, SIZEOF 40 is the one serialized long plus the 32 RESERVED
			/// bytes, so a field added to serialize means revisiting both numbers.
			/// </summary>
			internal static readonly int SIZEOF = 40;

			internal long nextIdentifier;

			internal IndexHeader(long nextIdentifier): base(SIZEOF)
			{
				this.nextIdentifier = nextIdentifier;
			}

			internal IndexHeader(sbyte[] buffer): base(SIZEOF, buffer)
			{
				// Fields are read in the same order serialize writes them, so the two methods must
				// change together.
				nextIdentifier = readLong();
			}

			protected internal override void serialize()
			{
				writeLong(nextIdentifier);
			}
		}

		/// <summary>One entry of the index file</summary>
		private class IndexRecord: Record
		{
			internal const int RESERVED = 7;
			/// <summary>
			/// Counting 8 bytes per long, 2 per short and 1 per byte, serialize writes 27 bytes and
			/// RESERVED supplies the other 7 of SIZEOF 34.
			/// </summary>
			internal static readonly int SIZEOF = 34;
			/// <summary>
			/// status is written with writeByte, so codes such as these two must fit in a single
			/// byte.
			/// </summary>
			internal const int STATUS_DELETED = 1;
			internal const int STATUS_RESERVED = 2;

			internal long identifier;
			internal long offset;
			/// <summary>
			/// Held as an int but written with writeShort and read with readShort, so a record
			/// length must fit in a short.
			/// </summary>
			internal int length;
			internal long reserved;
			internal int status;

			internal IndexRecord(long identifier, long offset, int length, int status): base(SIZEOF)
			{
				this.identifier = identifier;
				this.offset = offset;
				this.length = length;
				this.reserved = 0;
				this.status = status;
			}

			internal IndexRecord(sbyte[] buffer): base(SIZEOF, buffer)
			{
				identifier = readLong();
				offset = readLong();
				// Read order mirrors serialize: identifier, offset, length, reserved, status.
				length = readShort();
				reserved = readLong();
				status = readByte();
			}

			public override string ToString()
			{
				// Diagnostic text such as identifier=5,offset=0,length=40,reserved=0,status=1.
				return "identifier=" + identifier + ",offset=" + offset + ",length=" + length + ",reserved=" + reserved + ",status=" + status;
			}

			protected internal override void serialize()
			{
				writeLong(identifier);
				writeLong(offset);
				writeShort(length);
				writeLong(reserved);
				writeByte(status);
			}
		}

		/// <summary>The prefix stored in front of every record</summary>
		private class RecordPrefix: Record
		{
			internal const int RESERVED = 8;
			/// <summary>
			/// The 8-byte identifier plus the 2-byte length make 10 bytes, and RESERVED pads the
			/// prefix to SIZEOF 18.
			/// </summary>
			internal static readonly int SIZEOF = 18;

			internal long identifier;
			/// <summary>
			/// Like IndexRecord.length, this is written as a short.
			/// </summary>
			internal int length;

			internal RecordPrefix(long identifier, int length): base(SIZEOF)
			{
				this.identifier = identifier;
				this.length = length;
			}

			internal RecordPrefix(sbyte[] buffer): base(SIZEOF, buffer)
			{
				identifier = readLong();
				length = readShort();
			}

			protected internal override void serialize()
			{
				writeLong(identifier);
				writeShort(length);
			}
		}

		/// <summary>Keeps the operations of a pending transaction</summary>
		private class TransactionManager
		{
			/// <summary>
			/// Set by InitBlock from the constructor; every operation rebuilt from a buffer is tied
			/// to this TableManager.
			/// </summary>
			private TableManager enclosingInstance;

			/// <summary>
			/// Serialized operations, read back by index from 0 up to Count.
			/// </summary>
			private IndexedFileBuffer operations;

			/// <summary>
			/// Cursor for NextRow; it advances past every buffer read and is reset only by
			/// moveFirst.
			/// </summary>
			private int currentPosition;

			/// <summary>Maps row identifiers to the position of their last update, or DELETED</summary>
			private HashMap updatedIdentifierMap = new HashMap();

			private void InitBlock(TableManager enclosingInstance)
			{
				this.enclosingInstance = enclosingInstance;
			}

			/// <summary>
			/// Returns the next inserted or updated row still current at the end of the
			/// transaction. Example: queue 0 inserts row 5, 1 updates row 5 and 2 inserts row 7,
			/// leaving the map at {5: 1}. Position 0 is skipped, 1 returns the updated row 5, 2
			/// returns row 7, and the next call returns null.
			/// </summary>
			internal Row NextRow
			{
				get
				{
					while (currentPosition < operations.Count)
					{
						// Captured before the increment so it can be compared with the map entry,
						// and so a returned row leaves the cursor on the following buffer.
						int position = currentPosition++;
						sbyte[] buffer = operations.read(position);
						TransactionOperation operation = null;
						switch (buffer[0])
						{
							case INSERT_OPERATION:
								operation = new InsertOperation(enclosingInstance, buffer);
								break;

							case DELETE_OPERATION:
								operation = new DeleteOperation(enclosingInstance, buffer);
								break;

							case UPDATE_OPERATION:
								operation = new UpdateOperation(enclosingInstance, buffer);
								break;

							// Any first byte other than the three operation codes stops reading
							// with a generic Exception.
							default:
								throw new Exception("Corrupt transaction file");
						}

						// Delete buffers carry no row, so row stays null and the loop moves on.
						Row row = null;
						if (operation is InsertOperation)
						{
							row = ((InsertOperation)operation).row;
						}
						else if (operation is UpdateOperation)
						{
							row = ((UpdateOperation)operation).row;
						}

						if (row != null)
						{
							// skip rows that were changed again later in the transaction
							int? updatedAt = (int?)updatedIdentifierMap.get(row.Identifier);
							// A DELETED entry (-1) never equals a position, which starts at 0, so
							// deleted rows are always skipped, including rows inserted earlier in
							// the same transaction.
							if (updatedAt.HasValue && updatedAt.Value != position)
							{
								continue;
							}
							return row;
						}
					}
					// Keeps returning null on later calls until moveFirst resets the cursor.
					return null;
				}
			}

			public TableManager Enclosing_Instance
			{
				get
				{
					return enclosingInstance;
				}
			}

			internal TransactionManager(TableManager enclosingInstance, FileInfo transactionFile)
			{
				InitBlock(enclosingInstance);
				operations = new IndexedFileBuffer(transactionFile);
			}

			internal void addOperation(TransactionOperation operation)
			{
				// Taken before the write, so it counts the buffers already queued; NextRow later
				// compares it with the index it reads from.
				int position = operations.Count;
				// Inserts add no map entry, so an inserted row with no later update or delete is
				// always visible to NextRow.
				if (operation is DeleteOperation)
				{
					IEnumerator identifiers = ((DeleteOperation)operation).identifiers.elements();
					while (identifiers.MoveNext())
					{
						// Each deleted identifier is marked DELETED, replacing any earlier update
						// position for it.
						updatedIdentifierMap.put(identifiers.Current, DELETED);
					}
				}
				else if (operation is UpdateOperation)
				{
					UpdateOperation updateOperation = (UpdateOperation)operation;
					// A later update of the same row replaces the earlier position, so NextRow
					// returns only the last version.
					updatedIdentifierMap.put(updateOperation.row.Identifier, position);
				}
				sbyte[] buffer = operation.toByteArray();
				operations.write(buffer);
			}

			/// <summary>
			/// Executes every queued operation in the order it was added.
			/// </summary>
			internal void commitTransaction()
			{
				try
				{
					for (int i = 0; i < operations.Count; ++i)
					{
						sbyte[] buffer = operations.read(i);
						TransactionOperation operation = null;
						switch (buffer[0])
						{
							case INSERT_OPERATION:
								operation = new InsertOperation(enclosingInstance, buffer);
								break;

							case DELETE_OPERATION:
								operation = new DeleteOperation(enclosingInstance, buffer);
								break;

							case UPDATE_OPERATION:
								operation = new UpdateOperation(enclosingInstance, buffer);
								break;

							default:
								throw new Exception("Corrupt transaction file");
						}
						// An exception from execute stops the loop; operations already executed
						// are not undone here.
						operation.execute();
					}
				}
				finally
				{
					// Runs even when an operation fails, so any operations not yet executed are
					// dropped.
					operations.clear();
				}
			}

			/// <summary>
			/// True after an update or delete of the identifier in this transaction; a row that was
			/// only inserted gives false.
			/// </summary>
			internal bool hasBeenUpdatedInTransaction(long identifier)
			{
				return updatedIdentifierMap.get(identifier) != null;
			}

			/// <summary>
			/// Must be called before NextRow can walk the operations again.
			/// </summary>
			internal void moveFirst()
			{
				currentPosition = 0;
			}

			internal void terminate()
			{
				operations.close();
			}
		}

		internal abstract class TransactionOperation
		{
			internal abstract void execute();

			/// <summary>
			/// Each subclass's buffer must start with its operation code, because NextRow and
			/// commitTransaction pick the subclass to rebuild from buffer[0].
			/// </summary>
			internal abstract sbyte[] toByteArray();
		}

		private class DeleteOperation: TransactionOperation
		{
			private TableManager enclosingInstance;

			internal Sequence identifiers;

			private void InitBlock(TableManager enclosingInstance)
			{
				this.enclosingInstance = enclosingInstance;
			}

			public TableManager Enclosing_Instance
			{
				get
				{
					return enclosingInstance;
				}
			}

			internal DeleteOperation(TableManager enclosingInstance, Sequence identifiers)
			{
				InitBlock(enclosingInstance);
				this.identifiers = (Sequence)((ICloneable)identifiers).Clone();
			}

			/// <summary>
			/// Parses a buffer from toByteArray: byte 0 is the code and each following 8 bytes form
			/// one identifier. A 1-byte buffer yields an empty list, and a tail shorter than 8
			/// bytes runs past the end and throws IndexOutOfRangeException.
			/// </summary>
			internal DeleteOperation(TableManager enclosingInstance, sbyte[] buffer)
			{
				InitBlock(enclosingInstance);
				int position = 1;
				identifiers = new com.objectspace.jgl.Array();
				while (position < buffer.Length)
				{
					// identifiers are stored big-endian, 8 bytes each
					long identifier = 0;
					for (int shift = 56; shift >= 0; shift -= 8)
					{
						// The mask stops sign extension of the sbyte: a byte of -1 adds 0xFF, not
						// 64 set bits.
						identifier |= (buffer[position++] & 0xFFL) << shift;
					}
					identifiers.add(identifier);
				}
			}

			internal override void execute()
			{
				enclosingInstance.deleteRowsImpl(identifiers);
			}

			internal override sbyte[] toByteArray()
			{
				// One code byte plus 8 per identifier, so three identifiers give 25 bytes.
				sbyte[] buffer = new sbyte[1 + identifiers.size() * 8];
				int position = 0;
				buffer[position++] = DELETE_OPERATION;
				for (int i = 0; i < identifiers.size(); ++i)
				{
					// The unboxing cast needs each element to be a boxed long; a boxed int would
					// throw InvalidCastException.
					long identifier = (long)identifiers.at(i);
					for (int shift = 56; shift >= 0; shift -= 8)
					{
						// Most significant byte first, so 258 becomes 0,0,0,0,0,0,1,2, the order
						// the buffer constructor reassembles.
						buffer[position++] = (sbyte)((identifier >> shift) & 0xFFL);
					}
				}
				return buffer;
			}
		}

		private class UpdateOperation: TransactionOperation
		{
			private TableManager enclosingInstance;

			internal Row row;

			private void InitBlock(TableManager enclosingInstance)
			{
				this.enclosingInstance = enclosingInstance;
			}

			public TableManager Enclosing_Instance
			{
				get
				{
					return enclosingInstance;
				}
			}

			internal UpdateOperation(TableManager enclosingInstance, Row row)
			{
				InitBlock(enclosingInstance);
				this.row = row;
				row.prepareForReading();
			}

			internal UpdateOperation(TableManager enclosingInstance, sbyte[] buffer)
			{
				InitBlock(enclosingInstance);
				// Everything after the code byte is the row's bytes, rebuilt against the enclosing
				// table's definition, so tableDefinition must be set before a transaction file is
				// replayed.
				sbyte[] rowBytes = new sbyte[buffer.Length - 1];
				for (int i = 0; i < rowBytes.Length; ++i)
				{
					rowBytes[i] = buffer[i + 1];
				}
				row = new Row(Enclosing_Instance.tableDefinition, rowBytes);
			}

			internal override void execute()
			{
				Enclosing_Instance.udpateRowImpl(row);
			}

			internal override sbyte[] toByteArray()
			{
				// The layout is the code byte followed by the row bytes, which is the shape the
				// buffer constructor strips back apart.
				sbyte[] rowBytes = row.toByteArray(true);
				sbyte[] buffer = new sbyte[1 + rowBytes.Length];
				buffer[0] = UPDATE_OPERATION;
				for (int i = 0; i < rowBytes.Length; ++i)
				{
					buffer[i + 1] = rowBytes[i];
				}
				return buffer;
			}
		}

		private class InsertOperation: TransactionOperation
		{
			private TableManager enclosingInstance;

			internal Row row;

			private void InitBlock(TableManager enclosingInstance)
			{
				this.enclosingInstance = enclosingInstance;
			}

			public TableManager Enclosing_Instance
			{
				get
				{
					return enclosingInstance;
				}
			}

			internal InsertOperation(TableManager enclosingInstance, Row row)
			{
				InitBlock(enclosingInstance);
				this.row = row;
				row.prepareForReading();
			}

			internal InsertOperation(TableManager enclosingInstance, sbyte[] buffer)
			{
				InitBlock(enclosingInstance);
				sbyte[] rowBytes = new sbyte[buffer.Length - 1];
				for (int i = 0; i < rowBytes.Length; ++i)
				{
					rowBytes[i] = buffer[i + 1];
				}
				row = new Row(Enclosing_Instance.tableDefinition, rowBytes);
			}

			internal override void execute()
			{
				Enclosing_Instance.insertRowImpl(row);
			}

			/// <summary>
			/// Same layout as UpdateOperation, differing only in the INSERT_OPERATION code byte.
			/// </summary>
			internal override sbyte[] toByteArray()
			{
				sbyte[] rowBytes = row.toByteArray(true);
				sbyte[] buffer = new sbyte[1 + rowBytes.Length];
				buffer[0] = INSERT_OPERATION;
				for (int i = 0; i < rowBytes.Length; ++i)
				{
					buffer[i + 1] = rowBytes[i];
				}
				return buffer;
			}
		}
	}
}
