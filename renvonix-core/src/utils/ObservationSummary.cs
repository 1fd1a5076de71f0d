/*
 * Collects ObservationNote objects in arrival order in a JGL Array, so that a model can hand a
 * view one batch of changes. Notes exposes the live list and AllNotes a cloned one. debugDump
 * prints each note with its position, using either the note's own debugDumpString or a formatter
 * supplied by the caller.
 */
namespace com.renvonix.utils
{

	using System;

	[Serializable]
	public class ObservationSummary
	{
        /// <summary>
        /// Lets debugDump callers format each note their own way.
        /// </summary>
        public delegate string GetObservationNoteStringMethod(ObservationNote observerationNote);


		private com.objectspace.jgl.Sequence notes = new com.objectspace.jgl.Array();

		public virtual void addNote(ObservationNote note)
		{
			notes.add(note);
		}

		/// <summary>
		/// Returns the same list that addNote appends to, so changes made through it affect this
		/// summary.
		/// </summary>
		public com.objectspace.jgl.Sequence Notes
		{
			get // not cloned version
			{
				return notes;
			}
		}

		public virtual com.objectspace.jgl.Sequence AllNotes
		{
			get // returns cloned version
			{
				// Callers get their own sequence object, separate from the one addNote appends to.
				return (com.objectspace.jgl.Sequence)notes.Clone();
			}
		}

		public virtual int countNotes()
		{
			return notes.size();
		}
		public virtual ObservationNote getNote(int index)
		{
			return (ObservationNote)notes.at(index);
		}


	    /// <summary>
	    /// With no formatter, each row uses ObservationNote.debugDumpString. Rows are numbered from
	    /// 0.
	    /// </summary>
	    public void debugDump(string prefix, GetObservationNoteStringMethod noteStringMethod = null)
	    {
		    Console.WriteLine(prefix + "ObservationSummary.debugDump() ...");
		
		    int i = 0;
		    Console.WriteLine("   Number of ObservationNotes = " + notes.size());
		    com.objectspace.jgl.ForwardIterator iterOn = notes.start();
		    while (iterOn.hasMoreElements())
		    {
			    ObservationNote observationNote = ((ObservationNote) iterOn.get());
                string str = "";
                if(noteStringMethod == null)
                {
                    str = observationNote.debugDumpString();
                }
                else
                {
                   str= noteStringMethod(observationNote);
                }
			    Console.WriteLine(prefix + "   [" + i + "] " + str);
			    i++;
			    iterOn.advance();
		    }
	    }


	
	}

}
