using System;
using System.IO;
using com.renvonix.executive.locale;
using com.renvonix.utils;

namespace com.renvonix.utils
{
	/// <summary>
	/// A backup archive that reads and writes files in a directory of the file system.
	///
	/// This code is designed to be used with an IBackupArchiveParsingStrategy.
	/// </summary>
	public class FileSystemBackupArchive : IBackupArchive, IBusyBodyContextObject, com.renvonix.net.IRemote
	{
		public FileSystemBackupArchive(DirectoryInfo baseDir)
		{
			this.baseDir = currentDir = baseDir;
		}

		/// <summary>
		/// Close the archive.  Should be called even if zip was not completely successful.
		/// </summary>
		/// <param name="wasCanceled">Was the zip canceled?</param>
		public virtual void close(bool wasCanceled)
		{
			lock (this)
			{
				currentDir = null;
			}
		}

		/// <summary>
		/// Creates a directory in our archive
		/// </summary>
		/// <param name="dirName">the name of the directory</param>
		/// <exception cref="IOException">If there are problems</exception>
		public virtual void createDirectory(String dirName)
		{
			lock (this)
			{
				assertOpen();

				DirectoryInfo dir = new DirectoryInfo(currentDir.FullName + "\\" + dirName);
				try
				{
					if (!dir.Exists)
						dir.Create();
				}
				catch (Exception)
				{
					throw new IOException(LString.getLocalizedString("CORE_COULD_NOT_CREATE", dir.FullName));
				}
			}
		}

		/// <summary>
		/// Creates a file in our archive
		/// </summary>
		/// <param name="fileName">The name of the file</param>
		/// <param name="size">Its size in bytes</param>
		/// <exception cref="IOException">If the file cannot be created for some reason</exception>
		public virtual FileStream createFileStream(String fileName, long size)
		{
			lock (this)
			{
				assertOpen();

				FileInfo destFile = new FileInfo(currentDir.FullName + "\\" + fileName);
				return destFile.Create();
			}
		}

		/// <summary>
		/// Deletes a file from the archive
		/// </summary>
		/// <param name="fileName">the name of the file</param>
		/// <exception cref="IOException">If there are problems</exception>
		public virtual void deleteFile(String fileName)
		{
			lock (this)
			{
				assertOpen();
				File.Delete(currentDir.FullName + "\\" + fileName);
			}
		}

		/// <summary>
		/// Does a directory exist within the parsing archive?
		/// </summary>
		/// <param name="dirName">The name of the directory</param>
		/// <returns>True if it exists, false otherwise</returns>
		/// <exception cref="IOException">If there are problems</exception>
		public virtual bool doesDirectoryExist(String dirName)
		{
			lock (this)
			{
				assertOpen();
				return Directory.Exists(currentDir.FullName + "\\" + dirName);
			}
		}

		/// <summary>
		/// Does a file exist within the parsing archive?
		/// </summary>
		/// <param name="fileName">The name of the file</param>
		/// <returns>True if it exists, false otherwise</returns>
		/// <exception cref="IOException">If there are problems</exception>
		public virtual bool doesFileExist(String fileName)
		{
			lock (this)
			{
				assertOpen();
				return File.Exists(currentDir.FullName + "\\" + fileName);
			}
		}

		/// <summary>
		/// Gets all file names within the current directory.
		/// Returns an empty string array if there are none.
		/// </summary>
		/// <returns>file name array</returns>
		/// <exception cref="IOException">If there are problems</exception>
		public virtual String[] getFileNames()
		{
			lock (this)
			{
				assertOpen();
				String[] result = Directory.GetFileSystemEntries(currentDir.FullName);
				for (int i = 0; result != null && i < result.Length; i++)
					result[i] = Path.GetFileName(result[i]);
				return result == null ? new String[0] : result;
			}
		}

		/// <summary>
		/// Gets a stream capable of reading the given file within our archive
		/// </summary>
		/// <param name="fileName">The file name</param>
		/// <returns>An input stream that can read the file</returns>
		/// <exception cref="IOException">I/O Errors</exception>
		public virtual FileStream openFileStream(String fileName)
		{
			lock (this)
			{
				assertOpen();
				return File.OpenRead(currentDir.FullName + "\\" + fileName);
			}
		}

		/// <summary>
		/// Pops the current directory off the stack, returning us to the previous
		/// directory.
		/// </summary>
		/// <exception cref="IOException">If there were O/S errors in doing so.</exception>
		public virtual void popDirectory()
		{
			lock (this)
			{
				if (String.Equals(currentDir.FullName.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar),
					baseDir.FullName.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar), StringComparison.OrdinalIgnoreCase))
				{
					throw new IOException("Already at base directory");
				}
				currentDir = currentDir.Parent;
			}
		}

		/// <summary>
		/// Pushes a new directory node on the archive, represented as a stack.
		/// The directory must exist.
		/// </summary>
		/// <param name="dirName">The name of the directory to enter</param>
		/// <exception cref="IOException">If there were O/S errors in doing so.</exception>
		public virtual void pushDirectory(String dirName)
		{
			lock (this)
			{
				DirectoryInfo newDir = new DirectoryInfo(currentDir.FullName + "\\" + dirName);
				if (!newDir.Exists)
				{
					throw new IOException("The directory \"" + newDir + "\" does not exist");
				}
				currentDir = newDir;
			}
		}

		/// <summary>
		/// Throw an exception if the archive is closed
		/// </summary>
		/// <exception cref="IOException">If it is closed</exception>
		private void assertOpen()
		{
			if (currentDir == null)
			{
				throw new IOException("The archive is closed");
			}
		}

		private readonly DirectoryInfo baseDir;
		private DirectoryInfo currentDir;
	}
}
