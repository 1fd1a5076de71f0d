/*
 * Declares a remotely callable archive that also serves as a busy-body context. It offers push and
 * pop directory calls, file and directory creation, existence checks and deletion, and a close
 * that reports whether the work was canceled.
 */
using System.IO;
using com.renvonix.net;

namespace com.renvonix.utils
{
	public interface IBackupArchive : IBusyBodyContextObject, IRemote
	{
		void close       (bool wasCanceled);
		void createDirectory (string dirName);
		/// <summary>
		/// The expected length is passed in when the file stream is created.
		/// </summary>
		FileStream createFileStream (string fileName, long size);
		void deleteFile  (string fileName);
		bool doesDirectoryExist (string dirName);
		bool doesFileExist  (string fileName);
		string[] getFileNames();
		FileStream openFileStream  (string fileName);
		void popDirectory();
		void pushDirectory (string dirName);
	}
}
