/*
 * Reads a version string from a native file stored as an OLE structured-storage compound file.
 * LastSavedInVersion opens the root storage, copies the whole "PROP_DATA" stream into memory and
 * releases both COM objects. It then walks the stream as a sequence of property records, each a
 * name, a column size, a type code, a row count and that many rows. It stops at the first row of
 * the string property "stepFileVersion". Null comes back when opening fails, when the data runs
 * out, or when a record cannot be read.
 */
using System;
using System.Runtime.InteropServices;

namespace com.renvonix.repository
{
	using com.renvonix.utils;
	using Marshal = System.Runtime.InteropServices.Marshal;
	using STGM = com.renvonix.utils.STGM;

	public class NativeFileHelper
	{
		/// <summary>
		/// Type codes read from each record header; they decide how many bytes each row takes so
		/// the reader can step past properties it does not want.
		/// </summary>
		public const int INT_PROPERTY = 10;
		public const int STRING_PROPERTY = 20;
		public const int DOUBLE_PROPERTY = 30;
		public const int BLOB_PROPERTY = 40;

		public static string LastSavedInVersion(string nativeADFilePath)
		{
			IStorage rootPropertyStorage = null;
			System.Runtime.InteropServices.ComTypes.IStream DEFAULT_PROP_DATA_STREAM = null;
			try
			{
				// Opened transacted with deny-none sharing and no write flag. Both the storage and
				// the stream arrive through ref parameters, so the finally block can release
				// whichever one was actually obtained.
				Ole32API.StgOpenStorage(nativeADFilePath, null, STGM.STGM_TRANSACTED | STGM.STGM_SHARE_DENY_NONE, System.IntPtr.Zero, 0, ref rootPropertyStorage);
				rootPropertyStorage.OpenStream("PROP_DATA", System.IntPtr.Zero, Convert.ToUInt32(STGM.STGM_READ | STGM.STGM_SHARE_EXCLUSIVE), 0, ref DEFAULT_PROP_DATA_STREAM);

				RenvonixMemoryStream inStream = new RenvonixMemoryStream();
				// The whole stream is buffered first, so parsing no longer needs the COM objects;
				// the rewind is needed because copying leaves the position at the end.
				FileHelper.copyIStreamToMemoryStream(DEFAULT_PROP_DATA_STREAM, inStream);
				inStream.Position = 0;

				// Released as soon as the data is in memory. Nulling each local stops the finally
				// block from releasing the same object a second time.
				Ole32API.ReleaseComObject(DEFAULT_PROP_DATA_STREAM);
				DEFAULT_PROP_DATA_STREAM = null;
				Ole32API.ReleaseComObject(rootPropertyStorage);
				rootPropertyStorage = null;

				bool done = false;
				long size = inStream.Length;

				// A read that throws inside a record, such as one on truncated data, sets done
				// rather than propagating, so the method falls through to return null.
				while (!done && inStream.Position < size)
				{
					try
					{
						string propertyName = inStream.ReadUTF();
						int columnSize = inStream.ReadInt();
						int propertyType = inStream.ReadInt();
						int numRows = inStream.ReadInt();
						// Rows of properties that are not wanted are still read in full, only to
						// advance the stream position to the next record header.
						for (int row = 0; row < numRows; row++)
						{
							switch (propertyType)
							{
								case STRING_PROPERTY:
									string sValue = inStream.ReadUTF();
									// The return happens on the first row, so later rows of a
									// multi-row "stepFileVersion" property are never looked at.
									if (propertyName.Equals("stepFileVersion"))
									{
										return sValue;
									}
									break;
								case INT_PROPERTY:
									int iValue = inStream.ReadInt();
									break;
								case DOUBLE_PROPERTY:
									double dValue = inStream.ReadDouble();
									break;
								case BLOB_PROPERTY:
									// A blob row is a length prefix followed by that many bytes,
									// which are read and discarded.
									int blobSize = inStream.ReadInt();
									inStream.ReadBytes(blobSize);
									break;
							}
						}
					}
					catch (Exception)
					{
						done = true;
					}
				}
			}
			catch (Exception)
			{
				// Covers failures opening the storage or the stream. The finally block still
				// releases whatever had been acquired before the error.
				return null;
			}
			finally
			{
				if (rootPropertyStorage != null)
				{
					Ole32API.ReleaseComObject(rootPropertyStorage);
				}
				if (DEFAULT_PROP_DATA_STREAM != null)
				{
					Ole32API.ReleaseComObject(DEFAULT_PROP_DATA_STREAM);
				}
			}
			// Reached when the records end or a read fails before "stepFileVersion" is found.
			return null;
		}
	}
}
