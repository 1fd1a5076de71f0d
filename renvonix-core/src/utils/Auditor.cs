/*
 * Keeps a binary audit log of fixed 445-byte records in a file opened through Win32 calls, and can
 * send records to a dated text log through a formatter. Items polled from registered IAuditable
 * sources get one slot per name, and later polls overwrite that slot; discrete items are appended
 * after the slots. newItemsAt separates records found in the file by start from records written
 * since then. After start opens the file, clock notifications (throttled by wantUpdate to one a
 * minute) drive update, and logToFile moves old records to the text log. Any file error closes the
 * handle, and file work is then skipped until start opens it again.
 */
using System;
using System.IO;
using System.Text;
using System.Runtime.InteropServices;
using com.objectspace.jgl;
using com.objectspace.jgl.adapters;
using com.objectspace.jgl.predicates;
using IExtendedObserver = com.renvonix.utils.IExtendedObserver;
using ExtendedObservable = com.renvonix.utils.ExtendedObservable;
using Clock = com.renvonix.utils.Clock;

namespace com.renvonix.utils{
	
	// -------------------------------------
	// ----  Discrete Audit Log Methods ----
	// -------------------------------------
	// 
	// void     addDiscreteItem(string strName, bool bSuccess);
	// void     addDiscreteItem(string strName, bool bSuccess, string strMessage);
	// void     addDiscreteItem(string strName, User user, bool bSuccess);
	// void     addDiscreteItem(string strName, User user, bool bSuccess, string strMessage);
	// void     addDiscreteItem(string strName, User user, long lAmount, bool bSuccess);
	// void     addDiscreteItem(string strName, User user, long lAmount, bool bSuccess, string strMessage); 
	// void     addDiscreteItems(Sequence itemSequence)

	/*
	 * An instance of this class is a proxy to an audit file
	 *  made of fixed length records.
	 */
	public sealed class Auditor : IExtendedObserver
	{
		/// <summary>
		/// Calls update() first, so current IAuditable values are written before reading. Then
		/// every record from newItemsAt to end is read through the unmanaged buffer and decoded by
		/// deserializeItem. On a failure the handle is closed and the items read so far are
		/// returned. With no open handle the result is empty.
		/// </summary>
		public  Sequence NewItems
		{
			get {
				lock (this)
				{
					com.objectspace.jgl.Array discreteItems = new com.objectspace.jgl.Array();
					if (hFile != (int) com.renvonix.utils.windows.User32.INVALID_HANDLE_VALUE)
						try
					{
						update();
						for (int pos = newItemsAt; pos < end; pos += SIZEOF)
						{
							if (Auditor.SetFilePointer(hFile, pos, null, 0) != pos)
								throw new System.Exception("Auditor.getNewItems: SetFilePointer failed");
							int[] bytesRead = new int[1];
							pBuffer = getBuffer(buffer.Length);
							if (!Auditor.ReadFile(hFile, pBuffer, buffer.Length, bytesRead, System.IntPtr.Zero) ||
								bytesRead[0] != buffer.Length)
								throw new System.Exception("Auditor.getNewItems: ReadFile failed");
							System.Runtime.InteropServices.Marshal.Copy((System.IntPtr) pBuffer, SupportClass.ToByteArray(buffer), 0, buffer.Length);
							AuditItem item = deserializeItem();
							discreteItems.add(item);
						}
					}
					catch (System.Exception exception)
					{
						Auditor.CloseHandle(hFile);
						hFile = (int) com.renvonix.utils.windows.User32.INVALID_HANDLE_VALUE;
						ApplicationContext.advise(exception.Message);
						ApplicationContext.advise(CLOSIING_MESSAGE);
					}
					return discreteItems;
				}
			}
			
		}
		/// <summary>
		/// Uses the same read loop as NewItems, over offsets 0 up to newItemsAt, but does not poll
		/// first. After clearOldItems sets newItemsAt to 0, this range is empty.
		/// </summary>
		public  Sequence OldItems
		{
			get {
				lock (this)
				{
					com.objectspace.jgl.Array discreteItems = new com.objectspace.jgl.Array();
					if (hFile != (int) com.renvonix.utils.windows.User32.INVALID_HANDLE_VALUE)
						try
					{
						for (int pos = 0; pos < newItemsAt; pos += SIZEOF)
						{
							if (Auditor.SetFilePointer(hFile, pos, null, 0) != pos)
								throw new System.Exception("Auditor.getOldItems: SetFilePointer failed");
							int[] bytesRead = new int[1];
							pBuffer = getBuffer(buffer.Length);
							if (!Auditor.ReadFile(hFile, pBuffer, buffer.Length, bytesRead, System.IntPtr.Zero) ||
								bytesRead[0] != buffer.Length)
								throw new System.Exception("Auditor.getOldItems: ReadFile failed");
							System.Runtime.InteropServices.Marshal.Copy((System.IntPtr) pBuffer, SupportClass.ToByteArray(buffer), 0, buffer.Length);
							AuditItem item = deserializeItem();
							discreteItems.add(item);
						}
					}
					catch (System.Exception exception)
					{
						Auditor.CloseHandle(hFile);
						hFile = (int) com.renvonix.utils.windows.User32.INVALID_HANDLE_VALUE;
						ApplicationContext.advise(exception.Message);
						ApplicationContext.advise(CLOSIING_MESSAGE);
					}
					return discreteItems;
				}
			}
			
		}
		/// <summary>
		/// Stamped on items created with a null user; see the private newAuditItem.
		/// </summary>
		public  User DefaultUser
		{
			set {
				lock (this)
				{
					this.defaultUser = value;
				}
			}
			
		}
		/// <summary>
		/// Runs for each discrete item before it is written. Its exceptions are swallowed, so a
		/// failing handler does not stop the item from being logged.
		/// </summary>
		public  UnaryFunction OnItemHandler
		{
			set {
				lock (this)
				{
					onItemHandler = value;
				}
			}
			
		}
		
		/// <summary>
		/// Passed to ApplicationContext.advise after the exception message whenever a file error
		/// closes the handle.
		/// </summary>
		private const System.String CLOSIING_MESSAGE = "Closing audit file";
		private const System.String LOG_FILE_PREFIX = "RenvonixAudit";
		private const System.String LOG_FILE_EXTENSION = ".log";
		private const int CALENDAR_DAY_FIELD = 6;
		/// <summary>
		/// Signalled once, by terminate.
		/// </summary>
		private readonly EventNotifier notifier = new EventNotifier();
		// bytes, including length fields
		private static readonly int SIZEOF = (40 + 200) + (8 + 8 + 40 + 8 + 1 + 40) + 100;
		/// <summary>
		/// These limits are UTF-8 byte counts enforced by truncate. With 2-byte length prefixes, a
		/// record filled to every limit takes 42+8+42+8+1+42+202 = 345 bytes. SIZEOF is 240+105+100
		/// = 445, so each slot is 445 bytes and a valid file size is a multiple of 445.
		/// </summary>
		private const int MAX_NAME_LENGTH = 40;
		private const int MAX_GROUP_LENGTH = 40;
		private const int MAX_USER_LENGTH = 40;
		private const int MAX_MESSAGE_LENGTH = 200;
		private const int RESERVED = 100;

		/// <summary>
		/// wantUpdate compares this with the gap in milliseconds between its calls.
		/// </summary>
		private const long UPDATE_INTERVAL = 60000L; // 1 minute in milliseconds

		// keep disc file sync'ed; timeout on lock
		private long lastTime = (System.DateTime.Now.Ticks - 621355968000000000) / 10000;

		/// <summary>
		/// Offset just past the last record. It only ever moves in steps of SIZEOF, so it stays on
		/// a record boundary.
		/// </summary>
		private int end;
		/// <summary>
		/// Cursor into buffer, reset to 0 at the start of each serializeItem and deserializeItem.
		/// </summary>
		private int next;
		/// <summary>
		/// Every source in this set is polled on each update().
		/// </summary>
		private readonly HashSet auditableSet = new HashSet();
		/// <summary>
		/// Maps an item name to the file offset of its slot, so a repeated name rewrites the same
		/// record instead of adding one. It is cleared whenever the new-record range is truncated
		/// or rewritten.
		/// </summary>
		private readonly HashMap nameToPositionMap = new HashMap();
		/// <summary>
		/// One record's bytes, shared by serialization and all reads; every use happens inside a
		/// method that holds the lock.
		/// </summary>
		private readonly sbyte[] buffer = new sbyte[SIZEOF];
		private User defaultUser;
		/// <summary>
		/// Kernel32 handle kept as an int. INVALID_HANDLE_VALUE means not open, and every file
		/// method checks for it first.
		/// </summary>
		private int hFile = (int) com.renvonix.utils.windows.User32.INVALID_HANDLE_VALUE;
		/// <summary>
		/// Offsets 0..newItemsAt hold old records; newItemsAt..end hold new ones.
		/// </summary>
		private int newItemsAt;
		/// <summary>
		/// Set by terminate; after that wantUpdate and update(observable, argument) do nothing.
		/// </summary>
		private bool isTerminated = false;
		private UnaryFunction onItemHandler;
		/// <summary>
		/// Wrapped by singleItemSequence in the constructor, so a single item can go through
		/// addDiscreteItems without building a new sequence.
		/// </summary>
		private AuditItem[] singleItem = new AuditItem[1];
		private ObjectArray singleItemSequence;
		
		// logging 
		
		StreamWriter printWriter = null;
		/// <summary>
		/// When non-null, turns an AuditItem into one text-log line, and discrete items go to the
		/// text log instead of the binary file. It is set to null after a formatting, write or
		/// reopen failure.
		/// </summary>
		UnaryFunction formatter = null;
		// The day of the open text log; update rotates the log when the clock's day differs.
		System.Globalization.GregorianCalendar currentCalendar = new System.Globalization.GregorianCalendar();
		/// <summary>
		/// Unmanaged block handed to ReadFile and WriteFile. getBuffer allocates it lazily, and the
		/// finalizer frees it.
		/// </summary>
		System.IntPtr pBuffer;
		/// <summary>
		/// Bytes allocated at pBuffer; 0 means nothing has been allocated yet.
		/// </summary>
		int bufferSize = 0;
		
		/// <summary>
		/// Each SetFilePointer call passes a null high word and move method 0 (from the file
		/// start), so offsets are absolute 32-bit positions, checked against the returned value.
		/// </summary>
		[DllImport("KERNEL32", SetLastError = true, CharSet = CharSet.Auto)]
		public static extern bool CloseHandle(int hObject);
		
		[DllImport("KERNEL32", SetLastError = true, CharSet = CharSet.Auto)]
		public static extern int CreateFile(System.String lpFileName, uint dwDesiredAccess, int dwShareMode, com.renvonix.utils.windows.SECURITY_ATTRIBUTES lpSecurityAttributes, uint dwCreationDisposition, uint dwFlagsAndAttributes, int hTemplateFile);
		
		[DllImport("KERNEL32", SetLastError = true, CharSet = CharSet.Auto)]
		public static extern bool FlushFileBuffers(int hFile);
		
		/// <summary>
		/// With a null high-word array, only the low 32 bits of the size are returned.
		/// </summary>
		[DllImport("KERNEL32", SetLastError = true, CharSet = CharSet.Auto)]
		public static extern int GetFileSize(int hFile, int[] lpFileSizeHigh);
		
		[DllImport("KERNEL32", SetLastError = true, CharSet = CharSet.Auto)]
		public static extern bool ReadFile(int hFile, System.IntPtr pBuffer, int nNumberOfBytesToRead, int[] lpNumberOfBytesRead, System.IntPtr lpOverlapped);
		
		[DllImport("KERNEL32", SetLastError = true, CharSet = CharSet.Auto)]
		public static extern bool SetEndOfFile(int hFile);
		
		[DllImport("KERNEL32", SetLastError = true, CharSet = CharSet.Auto)]
		public static extern int SetFilePointer(int hFile, int lDistanceToMove, int[] lpDistanceToMoveHigh, int dwMoveMethod);
		
		[DllImport("KERNEL32", SetLastError = true, CharSet = CharSet.Auto)]
		public static extern bool WriteFile(int hFile, System.IntPtr pBuffer, int nNumberOfBytesToWrite, int[] lpNumberOfBytesWritten, System.IntPtr lpOverlapped);
		
		/// <summary>
		/// Builds the reusable one-item sequence over singleItem.
		/// </summary>
		public  Auditor()
		{
			object[] args = singleItem;
			singleItemSequence = new ObjectArray(args);
		}
		
		/// <summary>
		/// The daily log path: home directory, prefix, local date and extension, e.g.
		/// RenvonixAudit20240131.log. It is evaluated again on each reopen, so a new day gets a new
		/// file.
		/// </summary>
		private System.String LogFileName
		{
			get {
				StringBuilder sb = new StringBuilder();
				sb.Append(ApplicationContext.HomeDirectoryPath);
				sb.Append(Path.DirectorySeparatorChar);
				sb.Append(LOG_FILE_PREFIX);
				
				sb.Append(DateTime.Now.ToString("yyyyMMdd"));
				sb.Append(LOG_FILE_EXTENSION);
				return sb.ToString();
			}
			
		}
		// ----------------------
		// ---- Update Logic ----
		// ----------------------
		public  void  update(ExtendedObservable observable, System.Object argument)
		{
			// When a formatter is set and CALENDAR_DAY_FIELD of a fresh calendar differs from
			// currentCalendar, pending new records go to the text log and are truncated from the
			// file. The writer is then reopened under LogFileName, which carries the new date.
			// update() always runs last, and errors are reported here, not passed back to the
			// observable.
			if (!isTerminated)
			{
				try
				{
					if (formatter != null)
					{
						System.Globalization.GregorianCalendar calendar = new System.Globalization.GregorianCalendar();
						if (SupportClass.CalendarManager.manager.Get(calendar, CALENDAR_DAY_FIELD) != SupportClass.CalendarManager.manager.Get(currentCalendar, CALENDAR_DAY_FIELD))
						{
							//  old date has passed, also log discrete items
							addDiscreteItems(NewItems);
							clearNewItems();
							try
							{
								// If closing or reopening fails, formatter is cleared, and later
								// discrete items go to the binary file instead.
								printWriter.Close();
								printWriter = new System.IO.StreamWriter(LogFileName, true, Encoding.Default);
							}
							catch (System.Exception exception)
							{
								ApplicationContext.report(exception, false, false);
								formatter = null;
							}
							// Records today as the log's day so the day check fires once per
							// change. DateTime.Month runs 1 to 12, so Month - 1 passes January as
							// 0.
							SupportClass.CalendarManager.manager.Set(currentCalendar, DateTime.Now.Year, DateTime.Now.Month - 1, DateTime.Now.Day, 0, 0, 0);
						}
					}
					update();
				}
				catch (System.Exception exception)
				{
					ApplicationContext.report(exception, false, false);
				}
			}
		}
		
		/// <summary>
		/// Accepts only Clock notifications, at most one per UPDATE_INTERVAL. Both times are
		/// milliseconds since 1970, taken from local time. With lastTime 1,000,000, a call at
		/// 1,059,999 returns false, and one at 1,060,000 returns true and moves lastTime to
		/// 1,060,000. lastTime starts at construction, so the first minute yields false.
		/// </summary>
		public bool wantUpdate(ExtendedObservable observable, System.Object argument)
		{
			if (!(observable is Clock))
				return false;
			long currentTime = (System.DateTime.Now.Ticks - 621355968000000000) / 10000;
			if (isTerminated || (currentTime - lastTime) < UPDATE_INTERVAL)
				return false;
			lastTime = currentTime;
			
			return true;
		}
		
		// -------------------------------------
		// ----  Discrete Audit Log Methods ----
		// -------------------------------------
		 
		// discrete logging utilities
		
		public void  addDiscreteItem(System.String name, bool success, System.String message)
		{
			// Each overload stamps a new item through newAuditItem and sends it down the
			// single-item path.
			addDiscreteItem(newAuditItem(name, success, message));
		}
		public void  addDiscreteItem(System.String name, bool success)
		{
			addDiscreteItem(newAuditItem(name, success));
		}
		public void  addDiscreteItem(System.String name, User user, bool success)
		{
			addDiscreteItem(newAuditItem(name, user, success));
		}
		public void  addDiscreteItem(System.String name, User user, bool success, System.String message)
		{
			addDiscreteItem(newAuditItem(name, user, success, message));
		}
		public void  addDiscreteItem(System.String name, User user, long amount, bool success)
		{
			addDiscreteItem(newAuditItem(name, user, amount, success));
		}
		public void  addDiscreteItem(System.String name, User user, long amount, bool success, System.String message)
		{
			addDiscreteItem(newAuditItem(name, user, amount, success, message));
		}
		public void  addDiscreteItems(Sequence items)
		{
			// Nothing happens for a null sequence or a closed handle, even when a formatter is
			// set. Appended records get no nameToPositionMap entry, so update() never overwrites
			// them.
			lock (this)
			{
				if (hFile != (int) com.renvonix.utils.windows.User32.INVALID_HANDLE_VALUE && items != null)
					try
				{
					// notify listeners
					System.Collections.IEnumerator i = items.elements();
					while (i.MoveNext())
					{
						AuditItem item = (AuditItem) i.Current;
						try
						{
							if (onItemHandler != null)
								onItemHandler.execute(item);
						}
						catch (System.Exception exception)
						{
						}
						// either write to real log file
						if (formatter != null)
						{
							try
							{
								System.String logString = (System.String) formatter.execute(item);
								printWriter.WriteLine(logString);
							}
							catch (System.Exception ex)
							{
								// Clearing formatter sends the remaining items of this batch, and
								// of later calls, down the file branch below.
								formatter = null;
								ApplicationContext.report(ex, false, false);
							}
						}
						else
						{
							// or write to buffer
							serializeItem(item);
							// Records are appended at end. A WriteFile that writes fewer than 445
							// bytes is treated as a failure, and the outer catch closes the
							// handle.
							if (Auditor.SetFilePointer(hFile, end, null, 0) != end)
								throw new System.Exception("Auditor.addDiscreteItems: SetFilePointer failed");
							int[] bytesRead = new int[1];
							pBuffer = getBuffer(buffer.Length);
							System.Runtime.InteropServices.Marshal.Copy(SupportClass.ToByteArray(buffer), 0, (System.IntPtr) pBuffer, buffer.Length);
							if (!Auditor.WriteFile(hFile, pBuffer, buffer.Length, bytesRead, System.IntPtr.Zero) ||
								bytesRead[0] != buffer.Length)
								throw new System.Exception("Auditor.addDiscreteItems: WriteFile failed");
							// end advances only after a full write, so a failed append leaves it
							// at the previous record boundary.
							end += SIZEOF;
						}
					}
					// The writer is flushed once per batch, not once per line.
					if (formatter != null)
					{
						try 
						{
							printWriter.Flush();
						}
						catch (System.Exception e)
						{
						}
					}
				}
				catch (System.Exception exception)
				{
					Auditor.CloseHandle(hFile);
					hFile = (int) com.renvonix.utils.windows.User32.INVALID_HANDLE_VALUE;
					ApplicationContext.advise(exception.Message);
					ApplicationContext.advise(CLOSIING_MESSAGE);
				}
			}
		}
		public void  clearNewItems()
		{
			lock (this)
			{
				// Truncates the file back to newItemsAt, dropping every record written since
				// start, both polled and discrete. It forgets all slots, so the next update()
				// gives each auditable item a fresh slot at end. Does nothing when there are no
				// new records.
				if (hFile != (int) com.renvonix.utils.windows.User32.INVALID_HANDLE_VALUE && end != newItemsAt)
					try
				{
					nameToPositionMap.clear();
					end = newItemsAt;
					if (Auditor.SetFilePointer(hFile, end, null, 0) != end)
						throw new System.Exception("Auditor.clearNewItems: SetFilePointer failed");
					if (!Auditor.SetEndOfFile(hFile))
						throw new System.Exception("Auditor.clearNewItems: SetEndOfFile failed");
				}
				catch (System.Exception exception)
				{
					Auditor.CloseHandle(hFile);
					hFile = (int) com.renvonix.utils.windows.User32.INVALID_HANDLE_VALUE;
					ApplicationContext.advise(exception.Message);
					ApplicationContext.advise(CLOSIING_MESSAGE);
				}
			}
		}
		public void  clearOldItems()
		{
			lock (this)
			{
				// Reads the new records (NewItems polls first), truncates the file to zero and
				// writes them back from offset 0, mapping each name to its new slot. Example: with
				// newItemsAt 890 and end 1335, the one new record moves from 890 to 0, newItemsAt
				// becomes 0 and end becomes 445.
				if (hFile != (int) com.renvonix.utils.windows.User32.INVALID_HANDLE_VALUE && newItemsAt != 0)
					try
				{
					Sequence retain = NewItems;
					if (Auditor.SetFilePointer(hFile, 0, null, 0) != 0)
						throw new System.Exception("Auditor.clearOldItems: SetFilePointer failed");
					if (!Auditor.SetEndOfFile(hFile))
						throw new System.Exception("Auditor.clearOldItems: SetEndOfFile failed");
					end = newItemsAt = 0;
					nameToPositionMap.clear();
					for (int i = 0; i < retain.size(); i++)
					{
						AuditItem item = (AuditItem) retain.at(i);
						serializeItem(item);
						nameToPositionMap.put(item.name, end);
						if (Auditor.SetFilePointer(hFile, end, null, 0) != end)
							throw new System.Exception("Auditor.clearOldItems: SetFilePointer failed");
						int[] bytesRead = new int[1];
						pBuffer = getBuffer(buffer.Length);
						System.Runtime.InteropServices.Marshal.Copy(SupportClass.ToByteArray(buffer), 0, (System.IntPtr) pBuffer, buffer.Length);
						if (!Auditor.WriteFile(hFile, pBuffer, buffer.Length, bytesRead, System.IntPtr.Zero) ||
							bytesRead[0] != buffer.Length)
							throw new System.Exception("Auditor.clearOldItems: WriteFile failed");
						end += SIZEOF;
					}
				}
				catch (System.Exception exception)
				{
					Auditor.CloseHandle(hFile);
					hFile = (int) com.renvonix.utils.windows.User32.INVALID_HANDLE_VALUE;
					ApplicationContext.advise(exception.Message);
					ApplicationContext.advise(CLOSIING_MESSAGE);
				}
			}
		}
		
		~Auditor()
		{
			// Frees only the unmanaged record buffer; the file handle is closed by terminate.
			if (pBuffer != System.IntPtr.Zero)
				Marshal.FreeHGlobal((System.IntPtr) pBuffer);
		}
		
		/// <summary>
		/// Opens today's text log for appending and records today's date, then sends every old
		/// record through addDiscreteItems and removes the old range with clearOldItems. Old
		/// records reach the text log only if a formatter is in place. A null formatter or an open
		/// failure leaves formatter as it was.
		/// </summary>
		public void  logToFile(UnaryFunction formatter)
		{
			lock (this)
			{
				try
				{
					if (formatter != null)
					{
						printWriter = new System.IO.StreamWriter(LogFileName, true, Encoding.Default);
						SupportClass.CalendarManager.manager.Set(currentCalendar, DateTime.Now.Year, DateTime.Now.Month - 1, DateTime.Now.Day, 0, 0, 0);
						this.formatter = formatter;
					}
				}
				catch (System.Exception exception)
				{
					ApplicationContext.report(exception, false, false);
				}
				addDiscreteItems(OldItems);
				clearOldItems();
			}
		}
		// ------------------
		// ---- Creators ----
		// ------------------
		 
		public AuditItem  newAuditItem(System.String name, long amount)
		{
			// These forms fill in missing arguments: a null user (so defaultUser applies), amount
			// 0, success true for the amount-only form, and a null message, which becomes "".
			return newAuditItem(name, (User) null, amount, true, null);
		}
		
		public AuditItem  newAuditItem(System.String name, bool success)
		{
			return newAuditItem(name, (User) null, 0, success, null);
		}
		public AuditItem  newAuditItem(System.String name, bool success, System.String message)
		{
			return newAuditItem(name, (User) null, 0, success, message);
		}
		public AuditItem  newAuditItem(System.String name, User user, bool success)
		{
			return newAuditItem(name, user, 0, success, null);
		}
		public AuditItem  newAuditItem(System.String name, User user, bool success, System.String message)
		{
			return newAuditItem(name, user, 0, success, message);
		}
		public AuditItem  newAuditItem(System.String name, User user, long amount, bool success)
		{
			return newAuditItem(name, user, amount, success, null);
		}
		
		public  void  registerAuditable(IAuditable auditable)
		{
			lock (this)
			{
				// Registered sources are polled on every update(); this class never removes them.
				auditableSet.put(auditable);
			}
		}
		
		/// <summary>
		/// OPEN_ALWAYS opens or creates the file, share mode 0 keeps it exclusive, and writes use
		/// write-through. The file size becomes both newItemsAt and end, so existing records count
		/// as old. A size that does not split into records, e.g. 900 (900 % 445 = 10), truncates
		/// the whole file to empty. The instance subscribes to ApplicationContext.Singleton.Clock15
		/// only when the file is open.
		/// </summary>
		public  void  start(System.String fileName)
		{
			lock (this)
			{
				hFile = Auditor.CreateFile(fileName, (uint) com.renvonix.utils.windows.Kernel32.GENERIC_READ | (uint) com.renvonix.utils.windows.Kernel32.GENERIC_WRITE, 0, new com.renvonix.utils.windows.SECURITY_ATTRIBUTES(), (uint) com.renvonix.utils.windows.Kernel32.OPEN_ALWAYS, (uint) com.renvonix.utils.windows.Kernel32.FILE_ATTRIBUTE_NORMAL | (uint) com.renvonix.utils.windows.Kernel32.FILE_FLAG_SEQUENTIAL_SCAN | (uint) com.renvonix.utils.windows.Kernel32.FILE_FLAG_WRITE_THROUGH, 0);
				if (hFile == (int) com.renvonix.utils.windows.User32.INVALID_HANDLE_VALUE)
					ApplicationContext.advise("Auditor.start: open failed, error = " + Marshal.GetLastWin32Error().ToString());
				else
				{
					Auditor enclosingInstance = this;
					int newEnd;
					newEnd = newItemsAt = newEnd = Auditor.GetFileSize(hFile, null);
					enclosingInstance.end = newEnd;
					if (end % SIZEOF != 0)
						try
					{
						// bad size, truncate
						if (Auditor.SetFilePointer(hFile, 0, null, 0) != 0)
							throw new System.Exception("Auditor.start: SetFilePointer failed");
						if (!Auditor.SetEndOfFile(hFile))
							throw new System.Exception("Auditor.start: SetEndOfFile failed");
						Auditor enclosingInstance1 = this;
						int newEnd1;
						newEnd1 = newItemsAt = newEnd1 = 0;
						enclosingInstance1.end = newEnd1;
					}
					catch (System.Exception exception)
					{
						Auditor.CloseHandle(hFile);
						hFile = (int) com.renvonix.utils.windows.User32.INVALID_HANDLE_VALUE;
						ApplicationContext.advise(exception.Message);
						ApplicationContext.advise(CLOSIING_MESSAGE);
					}
				}
				if (hFile != (int) com.renvonix.utils.windows.User32.INVALID_HANDLE_VALUE)
					ApplicationContext.Singleton.Clock15.addObserver(this);
			}
		}
		
		public  void  terminate()
		{
			lock (this)
			{
				// Runs its body once. With a formatter set, pending new records move to the text
				// log and are truncated before the handle closes. Without one they stay in the
				// file, where a later start counts them as old.
				if (!isTerminated)
				{
					isTerminated = true;
					notifier.signalEvent();
					if (formatter != null)
					{
						addDiscreteItems(NewItems);
						clearNewItems();
					}
					if (hFile != (int) com.renvonix.utils.windows.User32.INVALID_HANDLE_VALUE)
					{
						Auditor.CloseHandle(hFile);
						hFile = (int) com.renvonix.utils.windows.User32.INVALID_HANDLE_VALUE;
					}
				}
			}
		}
		
		/// <summary>
		/// Polls each auditable and writes each valid item into its slot. A name seen for the first
		/// time gets a slot at end; later polls rewrite that slot in place. Example: with end 445,
		/// a new name x goes to 445 and end becomes 890; the next poll of x rewrites offset 445 and
		/// end stays 890. Null sequences and invalid items are skipped.
		/// </summary>
		public void update()
		{
			lock (this)
			{
				if (hFile != (int) com.renvonix.utils.windows.User32.INVALID_HANDLE_VALUE)
				{
					try
					{
						System.Collections.IEnumerator auditables = auditableSet.elements();
						while (auditables.MoveNext())
						{
							Sequence monitoredItems = ((IAuditable) auditables.Current).getAuditItems(this);
							if (monitoredItems != null)
							{
								System.Collections.IEnumerator items = monitoredItems.elements();
								while (items.MoveNext())
								{
									AuditItem item = (AuditItem) items.Current;
									if (item.Valid)
									{
										System.Nullable<int> position = (System.Nullable<int>) nameToPositionMap.get(item.name);
										if (!position.HasValue)
										{
											position = end;
											end += SIZEOF;
											nameToPositionMap.put(item.name, position);
										}
										serializeItem(item);
										int pos = ((System.Int32) position);
										if (Auditor.SetFilePointer(hFile, pos, null, 0) != pos)
											throw new System.Exception("Auditor.update: SetFilePointer failed");
										int[] bytesRead = new int[1];
										pBuffer = getBuffer(buffer.Length);
										Marshal.Copy(SupportClass.ToByteArray(buffer), 0, (System.IntPtr) pBuffer, buffer.Length);
										if (!Auditor.WriteFile(hFile, pBuffer, buffer.Length, bytesRead, System.IntPtr.Zero) ||
											bytesRead[0] != buffer.Length)
											throw new System.Exception("Auditor.update: WriteFile failed");
									}
								}
							}
						}
					}
					catch (System.Exception exception)
					{
						Auditor.CloseHandle(hFile);
						hFile = (int) com.renvonix.utils.windows.User32.INVALID_HANDLE_VALUE;
						ApplicationContext.advise(exception.Message);
						ApplicationContext.advise(CLOSIING_MESSAGE);
					}
				}
			}
		}
		
		// serialization utilities
		
		private void  addDiscreteItem(AuditItem item)
		{
			// Puts the item in the shared one-slot array and logs it through the batch path.
			singleItem[0] = item;
			addDiscreteItems(singleItemSequence);
		}
		
		/// <summary>
		/// Decodes buffer in the order serializeItem writes it: name, date ticks, instance id,
		/// amount, success byte, user name, message. An empty id or user becomes null, and 0 ticks
		/// comes back as a DateTime of 0 ticks. Bytes after the message are ignored.
		/// </summary>
		private AuditItem  deserializeItem()
		{
			next = 0;
			System.String name = readString();
			System.DateTime date = new System.DateTime(readLong());
			System.String idString = readString();
			Guid instanceId = idString.Length == 0?null: new Guid(idString);
			long amount = readLong();
			bool success = readByte() == 1;
			System.String userString = readString();
			User user = userString.Length == 0?null: new User(userString);
			System.String message = readString();
			return new AuditItem(name, date, instanceId, user, amount, success, message);
		}
		
		/// <summary>
		/// Replaces the block only when a larger size is asked for, freeing the old one first.
		/// Every caller asks for buffer.Length (445), so one allocation is reused.
		/// </summary>
		private System.IntPtr getBuffer(int size)
		{
			if (bufferSize < size) {
				if (bufferSize != 0)
					Marshal.FreeHGlobal((System.IntPtr) pBuffer);
				pBuffer = Marshal.AllocHGlobal(size);
				bufferSize = size;
			}
			return pBuffer;
		}
		/// <summary>
		/// Stamps the current local time and the executive's instance id, falling back to
		/// Guid.NULL_GUID if building it throws. Uses defaultUser for a null user and "" for a null
		/// message.
		/// </summary>
		private AuditItem  newAuditItem(System.String name, User user, long amount, bool success, System.String message)
		{
			lock (this)
			{
				Guid instanceId = null;
				try
				{
					instanceId = new Guid(com.renvonix.executive.Executive.InstanceID);
				}
				catch (System.Exception exception)
				{
					instanceId = Guid.NULL_GUID;
				}
				return new AuditItem(name, new System.Nullable<DateTime>(System.DateTime.Now), instanceId, (user == null)?defaultUser: user, amount, success, (message == null)?"": message);
			}
		}
		
		/// <summary>
		/// Returns the signed byte, so only a stored 1 reads as success.
		/// </summary>
		private int readByte()
		{
			return buffer[next++];
		}
		
		/// <summary>
		/// Rebuilds 8 big-endian bytes. Masking with 0xFF stops negative sbytes from
		/// sign-extending; e.g. bytes 00 00 00 00 00 00 01 2C give 300.
		/// </summary>
		private long readLong()
		{
			long longValue = 0;
			for (int shift = 56; shift >= 0; shift -= 8)
			{
				longValue |= (long) ((long) (buffer[next++] & 0xFF) << shift);
			}
			return longValue;
		}
		
		/// <summary>
		/// Reads a 2-byte big-endian length; e.g. 0x00 0xCA gives 202, the largest message prefix.
		/// </summary>
		private short readShort()
		{
			int intValue = 0;
			for (int shift = 8; shift >= 0; shift -= 8)
			{
				intValue |= (buffer[next++] & 0xFF) << shift;
			}
			return (short) intValue;
		}
		
		/// <summary>
		/// Reads a length-prefixed UTF-8 string and moves next past it.
		/// </summary>
		private System.String readString()
		{
			sbyte[] bytes = new sbyte[readShort()];
			System.Array.Copy(buffer, next, bytes, 0, bytes.Length);
			next += bytes.Length;
			return System.Text.Encoding.UTF8.GetString(SupportClass.ToByteArray(bytes));
		}
		
		/// <summary>
		/// Writes into buffer from offset 0 in the order deserializeItem reads. A missing date
		/// becomes 0 ticks; a missing id, user or message becomes ""; success becomes the byte 1 or
		/// 0.
		/// </summary>
		private void  serializeItem(AuditItem item)
		{
			next = 0;
			// Each field is cut to its limit in UTF-8 bytes, so the record fits SIZEOF.
			writeString(truncate(item.name, MAX_NAME_LENGTH));
			writeLong(((!(item.dateTime.HasValue))?0: item.dateTime.Value.Ticks));
			writeString(truncate((item.instanceID == null) ? "" : item.instanceID.ToString(), MAX_GROUP_LENGTH));
			writeLong(item.amount);
			writeByte(item.success?1: 0);
			writeString(truncate((item.user == null) ? "" : item.user.UserName, MAX_USER_LENGTH));
			writeString(truncate((item.message == null) ? "" : item.message, MAX_MESSAGE_LENGTH));
		}
		
		/// <summary>
		/// Takes the longest start of whole characters whose UTF-8 form fits in maxLength bytes;
		/// strings at or under the limit are returned unchanged.
		/// </summary>
		private System.String truncate(System.String str, int maxLength)
		{
			// Example with a limit of 40: a string of 30 'é' characters (2 bytes each) starts at
			// length 30 (60 bytes) and shrinks to 20 characters, exactly 40 bytes. The surrogate
			// test keeps a high surrogate from being cut off from its pair.
			int length = System.Math.Min(str.Length, maxLength);
			while (System.Text.Encoding.UTF8.GetByteCount(str.Substring(0, length)) > maxLength || (length > 0 && length < str.Length && System.Char.IsHighSurrogate(str[length - 1])))
				length--;
			return str.Substring(0, length);
		}
		
		/// <summary>
		/// Stores the low 8 bits.
		/// </summary>
		private void  writeByte(int byteValue)
		{
			buffer[next++] = (sbyte) byteValue;
		}
		
		/// <summary>
		/// Writes the most significant byte first, matching readLong.
		/// </summary>
		private void  writeLong(long longValue)
		{
			for (int shift = 56; shift >= 0; shift -= 8)
			{
				buffer[next++] = (sbyte) (longValue >> shift & 0xFF);
			}
		}
		
		/// <summary>
		/// Writes the low 16 bits big-endian, e.g. 300 as 0x01 0x2C.
		/// </summary>
		private void  writeShort(int intValue)
		{
			for (int shift = 8; shift >= 0; shift -= 8)
			{
				buffer[next++] = (sbyte) (intValue >> shift & 0xFF);
			}
		}
		
		/// <summary>
		/// Writes the length prefix, then the UTF-8 bytes, leaving next just past the string.
		/// </summary>
		private void  writeString(System.String str)
		{
			sbyte[] bytes = SupportClass.ToSByteArray(System.Text.Encoding.UTF8.GetBytes(str));
			writeShort(bytes.Length);
			System.Buffer.BlockCopy(bytes, 0, buffer, next, bytes.Length);
			next += bytes.Length;
		}
	}
}
