using System;
using com.objectspace.jgl;

namespace com.renvonix.utils
{
	/// <summary> This class encapsulates a single log file.  It has the essential methods print, println, and flush.
	/// </summary>
	public sealed class LogFile:Alerter
	{
		public const int EVENT_OPEN = 0;
		
		/// <summary>How often, in milliseconds, we should check (if the program is running) to see if a new day has arrived. </summary>
		public const long DAY_CHECK_INTERVAL = 900000;
	
		
		/// <summary>This class cause a periodic check for day transitions </summary>
		private class ClockWatcher
		{
			
			/// <summary>The timer upon which to post a time event </summary>
			private readonly System.Timers.Timer timer;
			
			/// <summary>Collection of all open LogFiles </summary>
			private readonly HashSet currentLogFiles = new HashSet();

			internal ClockWatcher()
			{
				timer = new System.Timers.Timer(DAY_CHECK_INTERVAL);
				timer.Elapsed += new System.Timers.ElapsedEventHandler(timeTriggered);
				timer.Start();
			}
			
			public void  timeTriggered(System.Object source, System.Timers.ElapsedEventArgs e)
			{
				// Holds the watcher lock while each file takes its own lock in checkDay.
				lock (this)
				{
					System.Collections.IEnumerator elements = currentLogFiles.elements();
					while (elements.MoveNext())
					{
						LogFile logFile = (LogFile) elements.Current;
						logFile.checkDay();
					}
				}
			}
			
			internal void  addLogFile(LogFile logFile)
			{
				lock (this)
				{
					// Files are only added, never removed, so terminated files stay registered.
					// Their checkDay does nothing while todaysLogFile is null.
					currentLogFiles.put(logFile);
				}
			}
		}
	
		
		/// <summary> Maintains the file name.
		/// </summary>
		private readonly System.String basePath;
		
		/// <summary>The <CODE>StreamWriter</CODE> to the current log file </summary>
		private System.IO.StreamWriter todaysLogFile = null;
		
		/// <summary>The number of log files we keep </summary>
		private readonly int backLog;
		
		/// <summary>What day of the month the <CODE>todaysLogFile</CODE> is.  We check the
		/// actual date when this field is different then the current date. </summary>
		private int todaysDay;
		
		
		/// <summary>The clock watcher that handles our day check timer </summary>
		private static ClockWatcher clockWatcher = null;

		public LogFile(System.String basePath, int backLog)
		{
			this.basePath = basePath;
			this.backLog = backLog;
			try
			{
				openLogFile();
				registerLogFile(this);
			}
			catch (System.Exception e)
			{
				// Every opening failure is rethrown as IOException with only the message kept.
				throw new System.IO.IOException(e.Message);
			}
		}
		
		/// <summary>Indicates whether this LogFile is <CODE>Equal</CODE> to a given
		/// object.  Returns <CODE>true</CODE> if the given object is a
		/// LogFile, and has the same File Name. 
		/// </summary>
		/// <param name="that">The object to compare this instance to.
		/// </param>
		/// <returns> <CODE>true</CODE> if the objects are the same; <CODE>false</CODE> otherwise.
		/// </returns>
		public override bool Equals(System.Object that)
		{
			if (!(that is LogFile))
			{
				return false;
			}
			LogFile thatlogFile = (LogFile) that;
			// Identity is the path, so two instances on the same file compare equal.
			return basePath.Equals(thatlogFile.basePath);
		}
		
		/// <summary>Flush all stored log messages to the log file </summary>
		public void  flush()
		{
            lock (this)
			{
				if (todaysLogFile != null)
				{
					todaysLogFile.Flush();
				}
			}
		}
		
		/// <summary>Returns the hash code value for this name.  A CodeBase LogFile retains
		/// the hashcode of it's String path.
		/// </summary>
		/// <returns> The hash value which is the same as the hash value of the String path.
		/// </returns>
		public override int GetHashCode()
		{
			return basePath.GetHashCode();
		}
		
		/// <summary>Print a String to the log file.  No newline is appended </summary>
		public void  print(System.String str)
		{
            lock (this)
			{
				if (todaysLogFile != null)
				{
					// Rolls over before writing, so the text goes into the current day's file.
					checkDay();
					write(str);
				}
			}
		}
		
		/// <summary>Print a <CODE>newline</CODE>.  The standard end of line characters are used. </summary>
		public void  println()
		{
			println("");
		}
		
		/// <summary>Print a String to the log file.  The standard end of line characters are used. </summary>
		public void  println(System.String message)
		{
            lock (this)
			{
				if (todaysLogFile != null)
				{
					checkDay();
					write(message + "\r\n");
				}
			}
		}
		
		/// <summary>Terminate this LogFile, indicating that no more LogEvents should be
		/// logged.
		/// </summary>
		public void  terminate()
		{
			// Takes no lock, unlike the writers that check todaysLogFile.
			if (todaysLogFile != null)
			{
				todaysLogFile.Close();
				todaysLogFile = null;
			}
		}
		
		/// <summary> Return the path name of this log file</summary>
		public override System.String ToString()
		{
			return basePath;
		}
		
		
		/// <summary>This method check to see if we are in a new day.  If we are it
		/// creates a new LogFile. 
		/// The critical state of this method are:
		///     -todaysLogFile
		///     -todaysDay
		/// We want to ensure that while this method is writing to the log file that no new log messages 
		/// are written. 
		/// </summary>
		internal void  checkDay()
		{
            lock (this)
			{    // Make sure we are only checking once at a given time.
				// This object may not have any current log file. This can happen because a new
				// day arrived and we terminated the old log file, but we are waiting for the next 
				// logevent to occur.
				if (todaysLogFile != null)
				{
					int calculatedDay = getDayInHistory(System.DateTime.Now);
					
					// We also terminate the file when it gets sufficiently large
					long kilobytes = todaysLogFile.BaseStream.Length / 1024;
					if (calculatedDay != todaysDay || kilobytes > 100000)
					{
						// Terminate the current log file.
						todaysLogFile.Close();
						todaysLogFile = null;
						
						//
						// Initialize a new log file.
						//
						openLogFile();
					}
				}
			}
		}
		
		private static void  registerLogFile(LogFile logFile)
		{
			// Creation is not locked; two first calls at once could each make a watcher.
			if (clockWatcher == null)
			{
				clockWatcher = new ClockWatcher();
			}
			
			// Add the log file to the day check timer.
			clockWatcher.addLogFile(logFile);
		}
		
		
		/// <summary>Open up the first log file </summary>
		private void  openLogFile()
		{
			System.DateTime CunDate = System.DateTime.Now;
			
			try
			{
				// Calculate today's date
				todaysDay = getDayInHistory(CunDate);
				
				if (System.IO.File.Exists(basePath))
				{
					// Calculate the date/time that the log file was created
					System.IO.FileStream existing = System.IO.File.OpenRead(basePath);
					System.DateTime created = System.IO.File.GetCreationTime(basePath);
					long fileLength = existing.Length / 1024;
					existing.Close();
					
					int fileDay = getDayInHistory(created);
					// An existing file from an earlier day or over the size limit is shifted to .1
					// before a new base file starts.
					if (todaysDay - fileDay != 0 || fileLength > 100000)
					{
						renameFiles(0);
					}
				}
			}
			catch (System.Exception e)
			{
				// Rotation errors are only printed, and opening goes on with the existing file.
				System.Console.Out.WriteLine(e);
			}
			
			// Only create the file if it doesn't already exist
			if (System.IO.File.Exists(basePath) == false)
			{
				System.IO.File.Open(basePath, System.IO.FileMode.OpenOrCreate, System.IO.FileAccess.Write, System.IO.FileShare.Read).Close();
			}
			
			// Creation time is reset on every open, because the day check at the next start reads
			// it.
			System.IO.File.SetCreationTime(basePath, CunDate);
			
			// Open the log file and put the pointer at the end of the file
			todaysLogFile = new System.IO.StreamWriter(System.IO.File.Open(basePath, System.IO.FileMode.OpenOrCreate, System.IO.FileAccess.Write, System.IO.FileShare.Read));
			long filelen = todaysLogFile.BaseStream.Length;
			// Appends to the end and keeps earlier content from the same day.
			todaysLogFile.BaseStream.Position = filelen;
	
			// We want every logMessage to be written immediately.
			todaysLogFile.AutoFlush = true;
			
			// Notify our change listeners
			noteChanges(0);
		}
		
		/// <summary> Rename the existing log files as necessary to maintain our back-log.</summary>
		private void  renameFiles(int fileIndex)
		{
			if (fileIndex < backLog)
			{
				// Recursion shifts the oldest file first, so each move targets a name already
				// freed. The file at index backLog is deleted.
				renameFiles(fileIndex + 1);
			}
			
			System.String fileName = getPathName(fileIndex);
			if (System.IO.File.Exists(fileName))
			{
				if (fileIndex >= backLog)
				{
					// Yet another waste of a good filesystem
					System.IO.File.Delete(fileName);
				}
				else
				{
					System.DateTime d = System.IO.File.GetCreationTime(fileName);
					
					System.String destName = getPathName(fileIndex + 1);
					System.IO.File.Move(fileName, destName);
					// A move keeps the creation time as it is; it is set again here so each copy
					// keeps its original day.
					System.IO.File.SetCreationTime(destName, d);
				}
			}
		}
		
		/// <summary>This method is used to take a date/time and return an integer that represents the number
		/// of days since January 1, 0001.  This distance is called the day in history.
		/// We use the day in history to indicate the current day of the program.  We use the program
		/// to check when a new day has arrived.  If a new day has arrived, we will create a new LogFile. 
		/// </summary>
		/// <param name="time"> the date/time</param>
		/// <returns>  number of days since January 1, 0001
		/// </returns>
		private int getDayInHistory(System.DateTime time)
		{
			long timeInMillis = time.Ticks;
			long MILLIS_IN_A_DAY = TimeSpan.TicksPerDay;
			// Rounds up, so a time exactly at midnight counts as the day before. The names say
			// millis but the values are ticks.
			return (int) ((timeInMillis + MILLIS_IN_A_DAY - 1) / MILLIS_IN_A_DAY);
		}
		
		private System.String getPathName(int logFileIndex)
		{
			if (logFileIndex == 0)
			{
				return basePath;
			}
			else
			{
				System.String filenameExcludeExtension = basePath.Substring(0, basePath.Length - System.IO.Path.GetExtension(basePath).Length);
				// For example, "app.log" with index 2 gives "app.2.log".
				return filenameExcludeExtension + "." + logFileIndex + System.IO.Path.GetExtension(basePath);
			}
		}
		
		
		/// <summary>Write string to log file </summary>
		private void  write(System.String str)
		{
			todaysLogFile.Write(str);
		}
	}
}
