/*
 * Immutable, serializable record of one drive's root directory with its total and free byte
 * counts; ToString joins all three into one line.
 */
using System;

namespace com.renvonix.utils
{
	[Serializable]
	public class DiskDriveInfo
	{
		private const long		serialVersionUID	=  5;
		public readonly string rootDirectory;
		public readonly ulong totalNumberOfBytes;
		public readonly ulong totalNumberOfFreeBytes;
	
		public DiskDriveInfo(string rootDirectory, ulong totalNumberOfBytes, ulong totalNumberOfFreeBytes)
		{
			this.rootDirectory	           = rootDirectory;
			this.totalNumberOfBytes         = totalNumberOfBytes;
			this.totalNumberOfFreeBytes     = totalNumberOfFreeBytes;
		}
	
		/// <summary>
		/// Byte counts are printed as plain unsigned integers, with no unit scaling.
		/// </summary>
		public override string ToString()
		{
			return "root rirectory = " + rootDirectory + 
				", total number of bytes = " + totalNumberOfBytes.ToString() +
				", total number of free bytes = " + totalNumberOfFreeBytes.ToString();
		}
	}}
