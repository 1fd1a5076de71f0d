using System;
using System.IO;
using com.renvonix.utils;
using com.objectspace.jgl;
namespace com.renvonix.database
{
	
	
	public class IndexedFileBuffer
	{
		internal virtual int Count
		{
			get
			{
                throw new com.renvonix.utils.ObsoleteException();
			}
			
		}
		private const int CACHE_BLOCK_SIZE=10000;
		private const int INDEX_BLOCK_SIZE=1000;
		private System.IO.FileInfo file;
		private int hFile;
		private sbyte[] cacheBlock;
		private int cacheBlockSize;
		/// <summary>The start of the cache block maps to a 0-based offset for which there is no negative value.
		/// </summary>
		private long cacheBlockOffset=- 1;
		private int count;
		private long fileLength;
		private int cacheBlockChangeBegin;
		private int cacheBlockChangeEnd;
		/// <summary>Table of file offsets per buffer.  Initial size of array is determined as needed & per tests resulted
		/// in the expansion being trivial given that the size of a file rarely expands.
		/// </summary>
		private long[] indices=new long[0];
		private int pBuffer;
		private int bufferSize;
		
		
		internal IndexedFileBuffer(System.IO.FileInfo file)
		{
            GC.SuppressFinalize(this);
            throw new com.renvonix.utils.ObsoleteException();
        }
		
		/// <summary>
		/// The finalizer calls close, and close throws. Any instance that reached finalization
		/// would therefore throw on the finalizer thread, so the constructor suppresses finalization.
		/// </summary>
		~IndexedFileBuffer()
		{
			close();
		}
		
		internal virtual void  clear()
		{
            throw new com.renvonix.utils.ObsoleteException();
        }
		
		internal virtual void  close()
		{
            throw new com.renvonix.utils.ObsoleteException();
        }
		
		internal virtual sbyte[] read(int index)
		{
            throw new com.renvonix.utils.ObsoleteException();
        }
		
		internal virtual int write(sbyte[] buffer)
		{
            throw new com.renvonix.utils.ObsoleteException();
        }
		
		private void  checkCacheBlock(long offset, int length)
		{
            throw new com.renvonix.utils.ObsoleteException();
        }
		
		private void  checkOpen()
		{
            throw new com.renvonix.utils.ObsoleteException();
        }
		
		private int getBuffer(int size)
		{
            throw new com.renvonix.utils.ObsoleteException();
        }
		
		private void  raiseFileException(System.String operation)
		{
            throw new com.renvonix.utils.ObsoleteException();
        }
		
		private void  read(sbyte[] buffer, int length)
		{
            throw new com.renvonix.utils.ObsoleteException();
        }
		
		private void  seek(long position)
		{
            throw new com.renvonix.utils.ObsoleteException();
        }
		
		private void  write(sbyte[] buffer, int startAt, int length)
		{
            throw new com.renvonix.utils.ObsoleteException();
        }
	}
}
