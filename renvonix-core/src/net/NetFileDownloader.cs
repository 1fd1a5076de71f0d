using System;
using System.IO;
using System.Security.Cryptography;


using com.renvonix.executive.locale;
using com.renvonix.utils;

namespace com.renvonix.net {
	public class NetFileDownloader {
		public class DownloadException : LException {
			/// <summary>
			/// Callers outside this assembly can catch these exceptions but cannot construct them.
			/// </summary>
			internal DownloadException(string messageOrResourceID, bool isResourceID) : base(messageOrResourceID, isResourceID) {
			}

			internal DownloadException(System.Exception exception) : base(exception) {
			}
		}


		public class DownloadNoConnectionException : DownloadException {
			/// <summary>
			/// Uses resource ID CORE_COULD_NOT_ESTABLISH for the message.
			/// </summary>
			internal DownloadNoConnectionException():base("CORE_COULD_NOT_ESTABLISH", true) {
			}
		}

		/// <summary>
		/// This class will call a class that implements INetDownloadProgress, and update the caller of byte write progress.
		/// </summary>
		private class DownloadProgressOutputStream:Stream {
			/// <summary>
			/// Stores the outer downloader so that Enclosing_Instance can return it.
			/// </summary>
			private void InitBlock(NetFileDownloader enclosingInstance) {
				this.enclosingInstance = enclosingInstance;
			}
			public NetFileDownloader Enclosing_Instance {
				get {
					return enclosingInstance;
				}
				
			}
			private NetFileDownloader enclosingInstance;
			private Stream stream;
			private INetDownloadProgress progressCallBack;
			/// <summary>
			/// A long, so the running total stays correct beyond 2 GB.
			/// </summary>
			private long totalWriteCount;
			
			public DownloadProgressOutputStream(NetFileDownloader enclosingInstance, Stream stream, INetDownloadProgress progressCallBack) {
				InitBlock(enclosingInstance);
				this.stream = stream;
				this.progressCallBack = progressCallBack;
			}

			/// <summary>
			/// Closes the wrapped stream, so this wrapper owns it.
			/// </summary>
			public override void Close() {
				stream.Close();
			}
			
			public override void Flush() {
				stream.Flush();
			}

			/// <summary>
			/// Counts exactly one byte per call.
			/// </summary>
			public void WriteByte(int b) {
				stream.WriteByte((byte) b);
				updateProgress(1);
			}

			/// <summary>
			/// Routes through the int overload so the byte is counted exactly once.
			/// </summary>
			public override void WriteByte(byte b) {
				WriteByte((int) b);
			}

			public void write(sbyte[] b) {
				// These stream types get their own write(sbyte[]) by reflection, so a nested
				// progress wrapper also counts the bytes. Other streams receive the data converted
				// to byte[].
				if (stream is NetOutputStreamWrapper || stream is ManagedByteArrayOutputStream || stream is DownloadProgressOutputStream) {
					SupportClass.InvokeMethodAsVirtual(stream, "write", new object[]{b});
				} else {
					sbyte[] a = b;
					stream.Write(SupportClass.ToByteArray(a), 0, a.Length);
				}
				// Counted only after the write returns, so a write that throws adds nothing to the
				// total.
				updateProgress(b.Length);
			}

			public override void Write(byte[] b, int off, int len) {
				stream.Write(b, off, len);
				// Adds len, not the buffer length. Example: Write(buf, 10, 100) adds 100.
				updateProgress(len);
			}

			
			/// <summary>
			/// Adds writeCount to the running total and reports the cumulative sum, not the
			/// increment. The callback is optional.
			/// </summary>
			private void  updateProgress(int writeCount) {
				totalWriteCount += writeCount;
				if (progressCallBack != null) {
					progressCallBack.updateCurrentProgress(totalWriteCount);
				}
			}

			
			/// <summary>
			/// Seek, SetLength, Read, Length and Position are inert: they return 0 or do nothing.
			/// </summary>
			public override long Seek(long offset, SeekOrigin origin) {
				return (long)0;
			}
			
			public override void SetLength(long value) {
			}

			public override int Read(byte[] buffer, int offset, int count) {
				return 0;
			}
			
			public override bool CanRead {
				get {
					return false;
				}
			}
			
			public override bool CanSeek {
				get {
					return false;
				}
			}
			
			/// <summary>
			/// Reports false even though the Write methods pass data through. Code that checks
			/// CanWrite will see a non-writable stream.
			/// </summary>
			public override bool CanWrite {
				get {
					return false;
				}
			}
			
			public override long Length {
				get {
					return (long) 0;
				}
			}
			
			public override long Position {
				set {
				}
				
				get {
					return (long)0;
				}
				
			}
		}

		/// <summary>
		/// Characters that Windows forbids in file names. Each one found is replaced with
		/// REPLACEMENT_CHAR.
		/// </summary>
		private static readonly char[] ILLEGAL_CHARACTERS = {'\\', '/', ':', '*', '?', '"', '<', '>', '|'};
		private const string COMPLETE_EXTENSION = ".dat";
		private const char CODE_CHARACTER = '$';
		private const int READ_BLOCK_SIZE = 1024;
		private const string HTTP_PROTOCOL = "http";

		private const char REPLACEMENT_CHAR = '_';

		private NetFileDownloadRequest request;

		/// <summary>
		/// Retired: always throws.
		/// </summary>
		public NetFileDownloader(NetFileDownloadRequest request) {
			throw new ObsoleteException();
		}

		/// <summary>
		/// Checks to see if there is a cached file, and decides whether to return it if the file is retrieved (even partially)
		/// </summary>
		/// <returns> the FileInfo retrieved.
		/// </returns>
		public virtual FileInfo downloadFile() {
			throw new ObsoleteException();
		}

		private void  closeStream(Stream stream) {
			throw new ObsoleteException();
		}

		/// <summary>
		/// Checks the characters in the fileName against illegal characters and replaces any illegal characters with a proper one.
		/// </summary>
		/// <param name="fileName">the name of the file.
		/// </param>
		/// <returns> the valid file name.
		/// </returns>
		private string getValidName(string fileName) {
			throw new ObsoleteException();
		}
	}
}
