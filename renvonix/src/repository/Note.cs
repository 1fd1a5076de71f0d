using System;
namespace com.renvonix.repository
{
	[Serializable]
	public class Note
	{
		internal const long serialVersionUID = 8853300773694591233L;
		
		private System.String author;
		private DateTime date;
		private System.String subject;
		private System.String note;
		private long id;
		
		public virtual System.String Author
		{
			get
			{
				return author;
			}
			
		}
		public virtual DateTime Date
		{
			get
			{
				return date;
			}
			
		}
		public virtual long ID
		{
			get
			{
				return id;
			}
			
		}
		public virtual System.String Subject
		{
			get
			{
				return subject;
			}
			
		}
		
		/// <summary> Used when a user first creates a note in a repo.</summary>
		public Note(System.String author, System.String subject, System.String note)
		{
			this.author = author;
			this.date = DateTime.Now;
			this.subject = subject;
			this.note = note;
			// Milliseconds since 1970-01-01 UTC, counted from the local-time ticks. For example,
			// 621355968000000000 ticks is the epoch itself, so it gives 0. Two notes created in
			// the same millisecond get the same id.
			id = (DateTime.Now.Ticks - 621355968000000000) / 10000; //based off of now, vs. messed up GUID attempts Java 1.1 doesn't have UUIDs
		}
		
		/// <summary> Used when reconstructing a note that was created previously</summary>
		public Note(System.String author, System.String subject, System.String note, DateTime date, long id)
		{
			this.author = author;
			this.date = date;
			this.subject = subject;
			this.note = note;
			this.id = id;
		}
		public virtual System.String getNote()
		{
			return note;
		}
	}
}
