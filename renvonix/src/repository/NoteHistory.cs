/*
 * Keeps notes in an SList in the order they were added. addNote stamps each note with the user
 * from the context. deleteNote removes the first note whose ID matches or throws a
 * RepositoryException, and getNoteHistory enumerates what is left.
 */
using System;
using com.objectspace.jgl;
namespace com.renvonix.repository
{
	[Serializable]
	public class NoteHistory
	{
		private SList noteList = new SList();
		
		public NoteHistory()
		{
			
		}
		public virtual Note addNote(com.renvonix.admin.UserContext userContext, System.String subject, System.String note)
		{
			Note note2 = new Note(userContext.User.ToString(), subject, note);
			noteList.add(note2);
			return note2;
		}
		public virtual void deleteNote(long id)
		{
			// The scan stops at the first match, so if two notes share an ID only the earlier one
			// is removed.
			SListIterator iterator = noteList.begin();
			while (!iterator.atEnd())
			{
				if (((Note) iterator.get()).ID == id)
				{
					noteList.remove(iterator.index());
					return ;
				}
				iterator.advance();
			}
			throw new RepositoryException("ERR_REPO_COULD_NOT_FIND_NOTE", true);
		}
		/// <returns>
		/// enumeration of note objects
		/// </returns>
		public virtual System.Collections.IEnumerator getNoteHistory()
		{
			return noteList.elements();
		}
		
		public virtual int Size
		{
			get
			{
				return noteList.size();
			}
		}
	}
}
