/*
 * Pairs a file with the name shown for it. The one-argument constructor uses the file's own name,
 * and neither value can be changed after construction.
 */
using System;

namespace com.renvonix.email
{
	public class Attachment
	{
		private System.IO.FileInfo file;
        private System.String name;
		
		public virtual System.IO.FileInfo File
		{
			get
			{
				return file;
			}
		}
		public virtual System.String Name
		{
			get
			{
				return name;
			}
		}
		
		/// <summary>
		/// The chained call reads file.Name before any constructor body runs, so a null file throws
		/// NullReferenceException.
		/// </summary>
		public Attachment(System.IO.FileInfo file):this(file, file.Name)
		{
		}
		
		public Attachment(System.IO.FileInfo file, System.String name)
		{
			this.file = file;
			this.name = name;
		}
	}
}
