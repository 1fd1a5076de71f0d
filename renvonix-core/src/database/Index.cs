/*
 * Holds a long buffer with capacity and size counters and an Array of post-index row indexes. It
 * declares no constructor, so the implicit one succeeds, but add, addPostIndexRecordIndex and
 * determinePossibleRows each throw.
 */
using System;
using com.renvonix.utils;
using com.objectspace.jgl;
namespace com.renvonix.database
{
	public class Index
	{
		private long[] buffer;
		private int capacity;
		private int size;
		
		private com.objectspace.jgl.Array postIndexRowIndexes;
		
		internal virtual void  add(long recordIndex, long valueHashCode)
		{
            throw new com.renvonix.utils.ObsoleteException();
        }
		
		internal virtual void  addPostIndexRecordIndex(long recordIndex)
		{
            throw new com.renvonix.utils.ObsoleteException();
		}
		
		internal virtual Sequence determinePossibleRows(Sequence valueHashCodes)
		{
            throw new com.renvonix.utils.ObsoleteException();
        }
	}
}
