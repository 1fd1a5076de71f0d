/*
 * Implements IADORecordset on top of an ADO RecordsetClass. Every property accessor, constructor
 * and method throws ObsoleteException, so no call reaches ADO. Both constructors are internal and
 * both end in the throwing one, so no instance can be created.
 */
using System;
using com.renvonix.utils;
using ADODB;
namespace com.renvonix.database
{
	/// <summary> Wraps an ADO Recordset.
	///
	/// </summary>
	/// <version>  3/24/2010
	/// </version>
	public sealed class ADORecordsetWrapper:IADORecordset
	{
		/// <summary>
		/// The ADO recordset this class wraps. The only constructor that takes one throws before
		/// assigning it.
		/// </summary>
		private RecordsetClass recordset;
		
		public  bool EOF
		{
			get
			{
                throw new com.renvonix.utils.ObsoleteException();
			}
			
		}
		public  IADOProperties Properties
		{
			get
			{
                throw new com.renvonix.utils.ObsoleteException();
			}
			
		}
		public  int RecordCount
		{
			get
			{
                throw new com.renvonix.utils.ObsoleteException();
			}
			
		}
		/// <summary>
		/// CacheSize, CursorType and LockType have setters only, so reading them does not compile.
		/// Assigning any of them throws.
		/// </summary>
		public  int CacheSize
		{
			set
			{
                throw new com.renvonix.utils.ObsoleteException();
			}
			
		}
		public  int CursorType
		{
			set
			{
                throw new com.renvonix.utils.ObsoleteException();
			}
			
		}
		public  int LockType
		{
			set
			{
                throw new com.renvonix.utils.ObsoleteException();
			}
			
		}
		
        internal ADORecordsetWrapper(RecordsetClass recordset)
		{
            throw new com.renvonix.utils.ObsoleteException();
		}
		
		/// <summary>
		/// The new RecordsetClass is created as the argument before the chained constructor runs
		/// and throws.
		/// </summary>
		internal ADORecordsetWrapper():this(new RecordsetClass())
		{
		}
		
		public  void  addNew()
		{
            throw new com.renvonix.utils.ObsoleteException();
		}
		
		public  void  close()
		{
            throw new com.renvonix.utils.ObsoleteException();
		}
		
		/// <summary>
		/// There are two getField overloads, one taking an int index and one taking a column name.
		/// Both throw, whichever one the caller picks.
		/// </summary>
		public  IADOField getField(int index)
		{
            throw new com.renvonix.utils.ObsoleteException();
		}
		
		public  IADOField getField(System.String columnName)
		{
            throw new com.renvonix.utils.ObsoleteException();
		}
		
		public  void  moveNext()
		{
            throw new com.renvonix.utils.ObsoleteException();
		}
		
		public  void  open(System.Object source)
		{
            throw new com.renvonix.utils.ObsoleteException();
		}
		
		public  void  requery()
		{
            throw new com.renvonix.utils.ObsoleteException();
		}
		
		public  void  update()
		{
            throw new com.renvonix.utils.ObsoleteException();
		}
		
		public  void  updateBatch()
		{
            throw new com.renvonix.utils.ObsoleteException();
		}
	}
}
