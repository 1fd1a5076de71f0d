/*
 * Shares a byte stream between processes through a named, paging-file-backed memory section that
 * is read and written through a sliding view of at most m_uiMaxViewSize bytes. One side calls
 * Create to make a new section with write access and the other calls Open to attach with read
 * access. Both derive the object name from the same base name, process ID and key. Write and Read
 * copy bytes at m_uiOffsetBytes inside the current view, and Review moves the view forward once it
 * is full. Close rewinds to the start of the section and Destroy releases every handle so the
 * object can be reused.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using com.renvonix.utils.windows;

namespace com.renvonix.utils
{
	public class FileMapping
	{
		/// <summary>
		/// Win32 error code that CreateFileMapping leaves in GetLastError when a section of that
		/// name already existed.
		/// </summary>
		public const int ERROR_ALREADY_EXISTS = 183;
		/// <summary>
		/// The view size is rounded up to the allocation granularity because Win32 view offsets
		/// must be multiples of it, and Review advances the offset by whole views. With a
		/// granularity of 65536, 8 MiB is already a multiple and is kept; with a 3 MiB granularity
		/// it would become (2 + 1) * 3 = 9 MiB.
		/// </summary>
		public FileMapping()
		{
			SYSTEM_INFO sysInfo = new SYSTEM_INFO();
			m_uiMaxViewSize = 8 * 1024 * 1024;
			com.renvonix.utils.windows.Kernel32.GetSystemInfo(ref sysInfo);
			if (m_uiMaxViewSize % sysInfo.allocationGranularity != 0)
				m_uiMaxViewSize = (m_uiMaxViewSize / sysInfo.allocationGranularity + 1) * sysInfo.allocationGranularity;
		}

		/// <summary>
		/// Returns true only if a new section of ullMaxSize bytes was created and a view was
		/// mapped; on any failure Destroy has already run. The size is split into high and low
		/// 32-bit halves as the Win32 call expects.
		/// </summary>
		public bool Create(string lpszMappingFileName, uint dwProcessID, ulong ullMaxSize, bool bUseFileMapping = true, uint ulProcessKey = 0)
		{
			var INVALID_HANDLE_VALUE = User32.INVALID_HANDLE_VALUE;
			if(string.IsNullOrEmpty(lpszMappingFileName))
			{
				ErrorHandling.assert(false);
				return false;
			}
			// A second Create on a live object releases the earlier section first, so one
			// FileMapping never holds two.
			if(m_hFileMapping != IntPtr.Zero || m_hNonPagedFile != IntPtr.Zero)
			{
				ErrorHandling.assert(false);
				Destroy();
			}
			bUseFileMapping = true;
			m_bUseFileMapping = bUseFileMapping;
			m_pbViewOfMap = IntPtr.Zero;
			m_ullBufferSize = ullMaxSize;
			m_uiOffsetBytes = 0;
			m_ullOffsetView = 0;
			m_dwDesireAccess = FileMapAccess.FILE_MAP_WRITE;
			if(bUseFileMapping)
			{
				string pszMapObjectName = null;
				uint dwMaximumSizeHigh = (uint)(ullMaxSize >> 32);
				uint dwMaximumSizeLow = (uint)ullMaxSize;
				if(!this.MakeMappingFileName(dwProcessID, ulProcessKey, lpszMappingFileName, out pszMapObjectName))
				{
					this.Destroy();
					return false;
				}
				// With no file handle, INVALID_HANDLE_VALUE makes Windows back the section with
				// the paging file.
				m_hFileMapping = com.renvonix.utils.windows.Kernel32.CreateFileMapping(m_hNonPagedFile == IntPtr.Zero ? INVALID_HANDLE_VALUE : m_hNonPagedFile, IntPtr.Zero, FileMapProtection.PAGE_READWRITE, dwMaximumSizeHigh, dwMaximumSizeLow, pszMapObjectName);
				// A section that already exists is rejected, so Create succeeds only for the first
				// creator of that name, and the handle it received is closed again by Destroy.
				if(m_hFileMapping == IntPtr.Zero || (m_hFileMapping != IntPtr.Zero && com.renvonix.utils.windows.Kernel32.GetLastError() == ERROR_ALREADY_EXISTS))
				{
					this.Destroy();
					return false;
				}
				// A byte count of 0 maps the whole section; it is limited to m_uiMaxViewSize only
				// when a file handle is in use.
				m_pbViewOfMap = com.renvonix.utils.windows.Kernel32.MapViewOfFile(m_hFileMapping, m_dwDesireAccess, 0, 0, (UIntPtr)(m_hNonPagedFile == IntPtr.Zero ? 0 : m_uiMaxViewSize));
			}
			if(m_pbViewOfMap == IntPtr.Zero)
			{
				this.Destroy();
				return false;
			}
			return true;
		}

		/// <summary>
		/// Attaches read-only to a section made by Create with the same name, process ID and key.
		/// m_ullBufferSize stays 0 because the section size is unknown here, which makes Review map
		/// full-size views.
		/// </summary>
		public bool Open(string lpszMappingFileName, uint dwProcessID, bool bUseFileMapping = true, uint ulProcessKey = 0)
		{
			if(string.IsNullOrEmpty(lpszMappingFileName))
			{
				ErrorHandling.assert(false);
				return false;
			}
			if(m_hFileMapping != IntPtr.Zero || m_hNonPagedFile != IntPtr.Zero)
			{
				ErrorHandling.assert(false);
				Destroy();
			}

			bUseFileMapping = true;
			m_bUseFileMapping = bUseFileMapping;
			m_pbViewOfMap = IntPtr.Zero;
			m_ullBufferSize = 0;
			m_uiOffsetBytes = 0;
			m_ullOffsetView = 0;
			m_dwDesireAccess = FileMapAccess.FILE_MAP_READ;
			if (bUseFileMapping)
			{
				string pszMapObjectName = null;
				if(!this.MakeMappingFileName(dwProcessID, ulProcessKey, lpszMappingFileName, out pszMapObjectName))
				{
					this.Destroy();
					return false;
				}
				m_hFileMapping = com.renvonix.utils.windows.Kernel32.OpenFileMapping(m_dwDesireAccess, false, pszMapObjectName);
				if(m_hFileMapping == IntPtr.Zero)
					return false;
				// The whole section is mapped first; if that fails, only the first m_uiMaxViewSize
				// bytes are mapped.
				m_pbViewOfMap = com.renvonix.utils.windows.Kernel32.MapViewOfFile(m_hFileMapping, m_dwDesireAccess, 0, 0, (UIntPtr)0);
				if(m_pbViewOfMap == IntPtr.Zero)
                    m_pbViewOfMap = com.renvonix.utils.windows.Kernel32.MapViewOfFile(m_hFileMapping, m_dwDesireAccess, 0, 0, (UIntPtr)m_uiMaxViewSize);
			}
			if(m_pbViewOfMap == IntPtr.Zero)
			{
				// The handle is closed and cleared, so m_hFileMapping no longer holds its old
				// value afterwards.
				com.renvonix.utils.windows.Kernel32.CloseHandle(m_hFileMapping);
				m_hFileMapping = IntPtr.Zero;
				return false;
			}
			return true;
		}

		/// <summary>
		/// The view is unmapped through Close before the section handle is closed. All fields are
		/// then cleared so Create or Open can run again.
		/// </summary>
		public void Destroy()
		{
			if(m_bUseFileMapping)
			{
				if(m_hFileMapping != IntPtr.Zero)
				{
					Close();
					com.renvonix.utils.windows.Kernel32.CloseHandle(m_hFileMapping);
				}
				if(m_hNonPagedFile != IntPtr.Zero)
					com.renvonix.utils.windows.Kernel32.CloseHandle(m_hNonPagedFile);
			}
			else
			{
				Close();
				if(m_hNonPagedFile != IntPtr.Zero)
					com.renvonix.utils.windows.Kernel32.CloseHandle(m_hNonPagedFile);
			}
			m_pbViewOfMap = IntPtr.Zero;
			m_hFileMapping = IntPtr.Zero;
			m_hNonPagedFile = IntPtr.Zero;
			m_ullBufferSize = 0;
			m_uiOffsetBytes = 0;
			m_ullOffsetView = 0;
			m_dwDesireAccess = 0;
			m_bUseFileMapping = false;
		}

		/// <summary>
		/// Moves the window forward: the consumed bytes m_uiOffsetBytes are added to the view's
		/// section offset, and the next window is mapped there. For a 20 MiB section with 8 MiB
		/// views, windows start at 0, 8 and 16 MiB, and the last maps min(20 - 16, 8) = 4 MiB.
		/// </summary>
		public bool Review(FileMapAccess dwDesiredAccesss)
		{
			ErrorHandling.assert(m_dwDesireAccess == dwDesiredAccesss);
			if(m_bUseFileMapping)
			{
				if(m_hFileMapping == IntPtr.Zero)
					return false;
				if(m_pbViewOfMap != IntPtr.Zero)
				{
					com.renvonix.utils.windows.Kernel32.UnmapViewOfFile(m_pbViewOfMap);
					m_pbViewOfMap = IntPtr.Zero;
					m_ullOffsetView += m_uiOffsetBytes;
				}
				m_uiOffsetBytes = 0;
				uint dwFileOffsetHigh = (uint)(m_ullOffsetView >> 32);
				uint dwFileOffsetLow = (uint)m_ullOffsetView;
				UIntPtr dwNumberOfBytesToMap;
				if(m_ullBufferSize == 0)
				{
					dwNumberOfBytesToMap = (UIntPtr)m_uiMaxViewSize;
				}
				else
					dwNumberOfBytesToMap = (UIntPtr)Math.Min(m_ullBufferSize - m_ullOffsetView, m_uiMaxViewSize);
				m_pbViewOfMap = com.renvonix.utils.windows.Kernel32.MapViewOfFileEx(m_hFileMapping, dwDesiredAccesss, dwFileOffsetHigh, dwFileOffsetLow, dwNumberOfBytesToMap, IntPtr.Zero);
				// If the sized mapping fails, a count of 0 maps from the offset to the end of the
				// section.
				if(m_pbViewOfMap == IntPtr.Zero && dwNumberOfBytesToMap != UIntPtr.Zero)
				{
					m_pbViewOfMap = com.renvonix.utils.windows.Kernel32.MapViewOfFileEx(m_hFileMapping, dwDesiredAccesss, dwFileOffsetHigh, dwFileOffsetLow, (UIntPtr)0, IntPtr.Zero);
				}
			}
			ErrorHandling.assert(m_pbViewOfMap != IntPtr.Zero);
			return m_pbViewOfMap != IntPtr.Zero;
		}

		/// <summary>
		/// Returns false only when unmapping fails. The offsets go back to zero, so a later Review
		/// maps from the start of the section.
		/// </summary>
		public bool Close()
		{
			bool bResult = true;
			if(m_bUseFileMapping && m_hFileMapping != IntPtr.Zero && m_pbViewOfMap != IntPtr.Zero && !com.renvonix.utils.windows.Kernel32.UnmapViewOfFile(m_pbViewOfMap))
			{
				ErrorHandling.assert(false);
				bResult = false;
			}
			m_pbViewOfMap = IntPtr.Zero;
			m_uiOffsetBytes = 0;
			m_ullOffsetView = 0;
			return bResult;
		}

        /// <summary>
        /// The value is marshalled into a temporary unmanaged block to get its raw bytes, so the
        /// layout written is the marshalled one, and Read&lt;T&gt; must use the same T in the same
        /// order.
        /// </summary>
        public void Write<T>(T value)
        {
			Int32 structSize = Marshal.SizeOf(value);

			Byte[] structBytes = new Byte[structSize];

			IntPtr ptr = Marshal.AllocHGlobal(structSize);

			Marshal.StructureToPtr(value, ptr, false);

			Marshal.Copy(ptr, structBytes, 0, structSize);

			Marshal.FreeHGlobal(ptr);
			Write(structBytes);
		}

        public void Read<T>(out T value)
        {
			Int32 structSize = Marshal.SizeOf(typeof(T));
			Byte[] structBytes = new Byte[structSize];

			Read(structBytes);

			IntPtr ptr = Marshal.AllocHGlobal(structSize);
			Marshal.Copy(structBytes, 0, ptr, structSize);

			value =  (T)Marshal.PtrToStructure(ptr, typeof(T));

			Marshal.FreeHGlobal(ptr);
        }

		/// <summary>
		/// An empty array or a missing view writes nothing and reports nothing.
		/// </summary>
		public void Write(Byte[] pSource)
		{
			if(pSource.Length > 0 && m_pbViewOfMap != IntPtr.Zero)
			{
				// Fast path: the bytes fit in what is left of the current view.
				if(m_uiOffsetBytes + pSource.Length <= m_uiMaxViewSize)
				{
					Marshal.Copy(pSource, 0, IntPtr.Add(m_pbViewOfMap, (int)m_uiOffsetBytes), pSource.Length);
					m_uiOffsetBytes += (uint)pSource.Length;
				}
				else
				{
					uint uiSend = (uint)pSource.Length;
					uint uiAreadySend = 0;
					// With an 8 MiB view and the offset 10 bytes short of its end, a 30-byte write
					// copies 10 bytes, Review maps the next window at offset 0, and the last 20
					// bytes are copied after the loop. The >= test means filling a view exactly
					// also moves to a new one.
					while(m_uiOffsetBytes + uiSend >= m_uiMaxViewSize)
					{
						uint uiLeftSize = m_uiMaxViewSize - m_uiOffsetBytes;
						if(uiLeftSize > 0)
						{
							Marshal.Copy(pSource, (int)uiAreadySend, IntPtr.Add(m_pbViewOfMap, (int)m_uiOffsetBytes), (int)uiLeftSize);
							m_uiOffsetBytes += uiLeftSize;
						}
						// If no next window can be mapped, the loop stops and the remaining bytes
						// are not copied.
						if(!Review(FileMapAccess.FILE_MAP_WRITE))
							break;
						uiAreadySend += uiLeftSize;
						uiSend -= uiLeftSize;
					}
					if(uiSend > 0 && m_pbViewOfMap != IntPtr.Zero)
					{
						Marshal.Copy(pSource, (int)uiAreadySend, IntPtr.Add(m_pbViewOfMap, (int)m_uiOffsetBytes), (int)uiSend);
						m_uiOffsetBytes += uiSend;
					}
				}
			}
		}

		/// <summary>
		/// Mirrors Write(Byte[]): the view is walked in the same steps, so reads stay aligned with
		/// data written in the same sizes.
		/// </summary>
		public void Read(Byte[] pDestination)
		{
			if (pDestination.Length > 0 && m_pbViewOfMap != IntPtr.Zero)
			{
				if (m_uiOffsetBytes + pDestination.Length <=  m_uiMaxViewSize)
                {
					Marshal.Copy(IntPtr.Add(m_pbViewOfMap, (int)m_uiOffsetBytes), pDestination, 0, pDestination.Length);
					m_uiOffsetBytes += (uint)pDestination.Length;
				}
				else
				{
					uint uiSend = (uint)pDestination.Length;
					uint uiAreadySend = 0;
					while(m_uiOffsetBytes + uiSend >= m_uiMaxViewSize)
					{
						uint uiLeftSize = m_uiMaxViewSize - m_uiOffsetBytes;
						if(uiLeftSize > 0)
						{
							Marshal.Copy(IntPtr.Add(m_pbViewOfMap, (int)m_uiOffsetBytes), pDestination, (int)uiAreadySend, (int)uiLeftSize);
							m_uiOffsetBytes += uiLeftSize;
						}
						if(!Review(FileMapAccess.FILE_MAP_READ))
							break;
						uiAreadySend += uiLeftSize;
						uiSend -= uiLeftSize;
					}
					if(uiSend > 0 && m_pbViewOfMap != IntPtr.Zero)
					{
						Marshal.Copy(IntPtr.Add(m_pbViewOfMap, (int)m_uiOffsetBytes), pDestination, (int)uiAreadySend, (int)uiSend);
						m_uiOffsetBytes += uiSend;
					}
				}
			}
		}

		/// <summary>
		/// Creator and opener must pass the same ID and key to meet on one section. For base "Buf",
		/// ID 1234 and key 7 the name is "Buf_1234_7"; with ID 0 it is "Buf_7". It returns true in
		/// every case.
		/// </summary>
		private bool MakeMappingFileName(uint dwProcessID, uint ulProcessKey, string pszMappingFileName, out string pszMapObjectName)
		{
			if (dwProcessID != 0)
				pszMapObjectName = pszMappingFileName + "_" + dwProcessID.ToString() + "_" + ulProcessKey.ToString(); //Host (could be multiple instances from different processes)
			else
				pszMapObjectName = pszMappingFileName + "_" + ulProcessKey.ToString(); //Helper processes (managed need unique name as gets forgotten)
			return true;
		}

		private IntPtr m_hFileMapping;

		/// <summary>
		/// Compared against zero in Create and Destroy; while it is zero the section is backed by
		/// the paging file.
		/// </summary>
		private IntPtr m_hNonPagedFile;

		private IntPtr m_pbViewOfMap;
		/// <summary>
		/// FILE_MAP_WRITE after Create and FILE_MAP_READ after Open; Review asserts that its
		/// argument matches this value.
		/// </summary>
		private com.renvonix.utils.windows.FileMapAccess m_dwDesireAccess;
		/// <summary>
		/// Byte position inside the current view, from 0 up to m_uiMaxViewSize.
		/// </summary>
		private uint m_uiOffsetBytes;
		private uint m_uiMaxViewSize;
		/// <summary>
		/// Section size given to Create; 0 after Open or Destroy.
		/// </summary>
		private ulong m_ullBufferSize;
		/// <summary>
		/// Section offset at which the current view starts.
		/// </summary>
		private ulong m_ullOffsetView;
		private bool m_bUseFileMapping = false;
	}
}
