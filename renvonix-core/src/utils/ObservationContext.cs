/*
 * Gathers observation notes into a summary across nested calls and hands the finished summary to
 * the subclass. startObserving and stopObserving keep a depth counter: the outermost start creates
 * a summary with newSummary. The matching outermost stop passes it to noteSummary if it holds any
 * notes, then drops it. Every note method goes through makeObservation, which brackets the add
 * with its own start and stop. A lone note is therefore delivered at once, while notes made inside
 * an outer bracket are batched into one summary. Starts and stops must pair up, or the depth
 * drifts and summaries go out at the wrong time.
 */
using System;
using Iterator = com.objectspace.jgl.Iterator;
using ForwardIterator = com.objectspace.jgl.ForwardIterator;
using BidirectionalIterator = com.objectspace.jgl.BidirectionalIterator;
using InputIterator = com.objectspace.jgl.InputIterator;
using OutputIterator = com.objectspace.jgl.OutputIterator;
using Enumeration = com.objectspace.jgl.Enumeration;

namespace com.renvonix.utils
{
	
	/// <summary> Provides hooks to send debugging information to observers
	/// </summary>
	abstract public class ObservationContext
	{
		public virtual int Depth
		{
			get
			{
				return depth;
			}
			
		}
		/// <summary>
		/// Exists only between the outermost start and its matching stop.
		/// </summary>
		private ObservationSummary summary;
		private int depth;
		
		/// <summary> newObservationSummary - create a new instance of whatever kind
		/// of observation summary is needed by this observation context
		/// </summary>
		abstract protected internal ObservationSummary newSummary();
		abstract protected internal void  noteSummary(ObservationSummary summary);
		
		/// <summary>
		/// Replays another summary's notes inside one bracket, so they arrive together unless an
		/// outer bracket is open. The finally block restores the depth if a note throws.
		/// </summary>
		public virtual void  appendSummary(ObservationSummary summary)
		{
			startObserving();
			try
			{
            if (summary == null)
            {
                Console.WriteLine("summary is null");
            }
            ForwardIterator it = summary.AllNotes.start();
			while (!it.atEnd())
			{
				makeObservation((ObservationNote) it.nextElement());
			}
			}
			finally
			{
				stopObserving();
			}
		}
		
		public virtual void  newAddNote(System.Object obj, System.Object parent)
		{
			makeObservation(ObservationNote.newAddNote(obj, parent));
		}
		public virtual void  newAddNote(System.Object obj, System.Object parent, ObservationAdjective adjective)
		{
			makeObservation(ObservationNote.newAddNote(obj, parent, adjective));
		}
		
		public virtual void  newModifyNote(System.Object obj, System.Object parent)
		{
			newModifyNote(obj, parent, ObservationNote.NO_ADJECTIVE);
		}
		public virtual void  newModifyNote(System.Object obj, System.Object parent, ObservationAdjective adjective)
		{
			makeObservation(ObservationNote.newModifyNote(obj, parent, adjective));
		}
		
		public virtual void  newRemoveNote(System.Object obj, System.Object parent)
		{
			makeObservation(ObservationNote.newRemoveNote(obj, parent));
		}
		public virtual void  newRemoveNote(System.Object obj, System.Object parent, ObservationAdjective adjective)
		{
			makeObservation(ObservationNote.newRemoveNote(obj, parent, adjective));
		}
		
		public virtual void  newSelectNote(System.Object obj)
		{
			newSelectNote(obj, ObservationNote.NO_ADJECTIVE);
		}
		public virtual void  newSelectNote(System.Object obj, ObservationAdjective adjective)
		{
			makeObservation(ObservationNote.newSelectNote(obj, adjective));
		}
		
        /// <summary>
        /// passes in a completely constructed note, should be used in conjunction with
        /// notes which contain timespan checking
        /// </summary>
		public virtual void  makeObservation(ObservationNote note)
		{
			// A null note, or one made while no summary exists, is dropped, but the bracket still
			// runs.
			startObserving();
			if (summary != null && note != null)
			{
				summary.addNote(note);
			}
			
			stopObserving();
		}
		
		/// <summary>
		/// Start and stop change notes are ordinary notes; they do not alter the depth.
		/// </summary>
		public virtual void  startChangeNote(System.Object obj, System.Object parent)
		{
			makeObservation(ObservationNote.startChangeNote(obj, parent));
		}
		public virtual void  stopChangeNote(System.Object obj, System.Object parent)
		{
			makeObservation(ObservationNote.stopChangeNote(obj, parent));
		}
		
		public virtual void  loadingCompleteNote(System.Object obj)
		{
			makeObservation(ObservationNote.loadingCompleteNote(obj, null, ObservationNote.NO_ADJECTIVE));
		}
		
		public virtual void  loadingCompleteNote(System.Object obj, ObservationAdjective adjective)
		{
			makeObservation(ObservationNote.loadingCompleteNote(obj, null, adjective));
		}
		
		public virtual void  loadingCompleteNote(System.Object obj, System.Object parent, ObservationAdjective adjective)
		{
			makeObservation(ObservationNote.loadingCompleteNote(obj, parent, adjective));
		}
		
		public virtual void  partLoadedNote(System.Object obj, ObservationAdjective adjective)
		{
			makeObservation(ObservationNote.partLoadedNote(obj, null, adjective));
		}
		
		public virtual void  startObserving()
		{
			// Post-increment means only the call that takes depth from 0 to 1 creates a summary;
			// nested starts reuse it.
			if (depth++ == 0)
			{
				summary = newSummary();
			}
		}
		public virtual void  stopObserving()
		{
			stopObserving(true);
		}
		/// <summary>
		/// Passing false discards the collected notes at the outermost stop.
		/// </summary>
		public virtual void  stopObserving(bool sendNoteSummary)
		{
			if (--depth == 0)
			{
                if (summary == null)
                {
                    Console.WriteLine("Summary is null - stop observing ");
                    return;
                }
                // An empty summary is dropped without calling noteSummary.
                if (sendNoteSummary && summary.countNotes() > 0)
                {
                    noteSummary(summary);
                }
                // Cleared so the next outermost start creates a fresh summary.
                summary = null;
			}
		}
	}
}
