using System;
using System.IO;
using System.Runtime.InteropServices;
using IStream = System.Runtime.InteropServices.ComTypes.IStream;
using STATSTG = System.Runtime.InteropServices.ComTypes.STATSTG;

namespace com.renvonix.utils
{
	/// <summary>
	/// Access, sharing and creation flags of OLE structured storage (StgOpenStorage and
	/// IStorage.OpenStream), with the values of the Windows SDK.
	/// </summary>
	[Flags]
	public enum STGM : uint
	{
		STGM_DIRECT = 0x00000000,
		STGM_TRANSACTED = 0x00010000,
		STGM_SIMPLE = 0x08000000,
		STGM_READ = 0x00000000,
		STGM_WRITE = 0x00000001,
		STGM_READWRITE = 0x00000002,
		STGM_SHARE_DENY_NONE = 0x00000040,
		STGM_SHARE_DENY_READ = 0x00000030,
		STGM_SHARE_DENY_WRITE = 0x00000020,
		STGM_SHARE_EXCLUSIVE = 0x00000010,
		STGM_PRIORITY = 0x00040000,
		STGM_DELETEONRELEASE = 0x04000000,
		STGM_CREATE = 0x00001000,
		STGM_CONVERT = 0x00020000,
		STGM_FAILIFTHERE = 0x00000000,
		STGM_NOSCRATCH = 0x00100000,
		STGM_NOSNAPSHOT = 0x00200000,
		STGM_DIRECT_SWMR = 0x00400000
	}

	/// <summary>
	/// The part of an OLE storage object that the program uses: opening a child stream. A failed
	/// open throws a COMException carrying the HRESULT.
	/// </summary>
	public interface IStorage
	{
		void OpenStream(string pwcsName, IntPtr reserved1, uint grfMode, uint reserved2, ref IStream ppstm);
	}

	/// <summary>
	/// OLE structured storage functions of ole32, served by a managed compound-file reader so that
	/// they work wherever the program runs. A storage keeps its file open, with the sharing its
	/// STGM flags ask for, until it is released.
	/// </summary>
	public class Ole32API
	{
		public const int S_OK = 0;
		public const int STG_E_FILENOTFOUND = unchecked((int)0x80030002);
		public const int STG_E_ACCESSDENIED = unchecked((int)0x80030005);
		public const int STG_E_SHAREVIOLATION = unchecked((int)0x80030020);
		public const int STG_E_FILEALREADYEXISTS = unchecked((int)0x80030050);

		/// <summary>
		/// Opens the compound file at pwcsName. Returns an HRESULT; on failure ppstgOpen is null.
		/// </summary>
		public static int StgOpenStorage(string pwcsName, IStorage pstgPriority, STGM grfMode, IntPtr snbExclude, uint reserved, ref IStorage ppstgOpen)
		{
			ppstgOpen = null;
			string path = pwcsName;
			if (Path.DirectorySeparatorChar != '\\')
				path = path.Replace('\\', Path.DirectorySeparatorChar);

			FileAccess access = FileAccess.Read;
			if ((grfMode & (STGM.STGM_WRITE | STGM.STGM_READWRITE)) != 0)
				access = FileAccess.ReadWrite;
			FileShare share;
			switch (grfMode & (STGM)0x70)
			{
				case STGM.STGM_SHARE_DENY_NONE: share = FileShare.ReadWrite; break;
				case STGM.STGM_SHARE_DENY_READ: share = FileShare.Write; break;
				case STGM.STGM_SHARE_EXCLUSIVE: share = FileShare.None; break;
				default: share = FileShare.Read; break;
			}

			FileStream file = null;
			try
			{
				file = new FileStream(path, FileMode.Open, access, share);
				ppstgOpen = new Storage(OpenMcdf.RootStorage.Open(file, OpenMcdf.StorageModeFlags.None));
				return S_OK;
			}
			catch (Exception e)
			{
				if (file != null)
					file.Dispose();
				if (e is FileNotFoundException || e is DirectoryNotFoundException)
					return STG_E_FILENOTFOUND;
				if (e is UnauthorizedAccessException)
					return STG_E_ACCESSDENIED;
				if (file == null && e is IOException)
					return STG_E_SHAREVIOLATION;
				// The file is there but holds no compound file.
				return STG_E_FILEALREADYEXISTS;
			}
		}

		/// <summary>
		/// Releases a storage or stream from this class (closing its file) or a COM object.
		/// </summary>
		public static int ReleaseComObject(object o)
		{
			if (o != null && Marshal.IsComObject(o))
				return Marshal.ReleaseComObject(o);
			IDisposable disposable = o as IDisposable;
			if (disposable != null)
				disposable.Dispose();
			return 0;
		}

		private class Storage : IStorage, IDisposable
		{
			private OpenMcdf.RootStorage root;

			public Storage(OpenMcdf.RootStorage root)
			{
				this.root = root;
			}

			public void OpenStream(string pwcsName, IntPtr reserved1, uint grfMode, uint reserved2, ref IStream ppstm)
			{
				OpenMcdf.CfbStream stream;
				if (root == null)
					throw new COMException("The storage has been released.", STG_E_ACCESSDENIED);
				if (!root.TryOpenStream(pwcsName, out stream))
					throw new COMException("No stream named " + pwcsName, STG_E_FILENOTFOUND);
				ppstm = new StreamAdapter(stream, pwcsName);
			}

			public void Dispose()
			{
				if (root != null)
					root.Dispose();
				root = null;
			}
		}

		private class StreamAdapter : IStream, IDisposable
		{
			private readonly Stream stream;
			private readonly string name;

			public StreamAdapter(Stream stream, string name)
			{
				this.stream = stream;
				this.name = name;
			}

			public void Read(byte[] pv, int cb, IntPtr pcbRead)
			{
				int total = 0, read;
				while (total < cb && (read = stream.Read(pv, total, cb - total)) > 0)
					total += read;
				if (pcbRead != IntPtr.Zero)
					Marshal.WriteInt32(pcbRead, total);
			}

			public void Write(byte[] pv, int cb, IntPtr pcbWritten)
			{
				stream.Write(pv, 0, cb);
				if (pcbWritten != IntPtr.Zero)
					Marshal.WriteInt32(pcbWritten, cb);
			}

			public void Seek(long dlibMove, int dwOrigin, IntPtr plibNewPosition)
			{
				long position = stream.Seek(dlibMove, (SeekOrigin)dwOrigin);
				if (plibNewPosition != IntPtr.Zero)
					Marshal.WriteInt64(plibNewPosition, position);
			}

			public void SetSize(long libNewSize)
			{
				stream.SetLength(libNewSize);
			}

			public void Stat(out STATSTG pstatstg, int grfStatFlag)
			{
				pstatstg = new STATSTG();
				pstatstg.type = 2; // STGTY_STREAM
				pstatstg.cbSize = stream.Length;
				if ((grfStatFlag & 1) == 0) // STATFLAG_NONAME not set
					pstatstg.pwcsName = name;
			}

			public void CopyTo(IStream pstm, long cb, IntPtr pcbRead, IntPtr pcbWritten)
			{
				byte[] buffer = new byte[(int)Math.Min(cb, stream.Length - stream.Position)];
				int read = stream.Read(buffer, 0, buffer.Length);
				pstm.Write(buffer, read, IntPtr.Zero);
				if (pcbRead != IntPtr.Zero)
					Marshal.WriteInt64(pcbRead, read);
				if (pcbWritten != IntPtr.Zero)
					Marshal.WriteInt64(pcbWritten, read);
			}

			public void Commit(int grfCommitFlags)
			{
				stream.Flush();
			}

			public void Revert()
			{
			}

			public void LockRegion(long libOffset, long cb, int dwLockType)
			{
			}

			public void UnlockRegion(long libOffset, long cb, int dwLockType)
			{
			}

			public void Clone(out IStream ppstm)
			{
				throw new COMException("Clone is not supported.", unchecked((int)0x80004001));
			}

			public void Dispose()
			{
				stream.Dispose();
			}
		}
	}
}
