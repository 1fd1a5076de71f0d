/*
 * Mirrors a source Selection into its own Selection, passing each selected element through
 * rebroadcastObject. The host hears about it through noteChanges only when the mirror gained or
 * lost elements. Subclasses override rebroadcastObject to map or filter elements; the default
 * keeps each one unchanged.
 */
using System;
using System.Windows.Forms;
using com.objectspace.jgl;

namespace com.renvonix.utils
{
	public abstract class BaseSelectionRebroadcaster: SelectionObserver
	{
		private Selection rebroadcastSelection;
		private Notable rebroadcastingHost;

		public BaseSelectionRebroadcaster(Notable rebroadcastingHost, bool bDebug=false)
		{
			this.rebroadcastingHost = rebroadcastingHost;
			rebroadcastSelection = new Selection(bDebug);
		}

		public virtual Selection RebroadcastSelection
		{
			get { return rebroadcastSelection; }
		}

		/// <summary>
		/// Returning null leaves the candidate out of the mirror.
		/// </summary>
		public virtual object rebroadcastObject(
			object candidate)
		{
			return candidate;
		}

		/// <summary>
		/// A reset clears the mirror before refilling it, whereas updates replace its elements
		/// without clearing first.
		/// </summary>
		public override void reset(
			Selection selection)
		{
			if(synchronizeSelections(selection, true))
				rebroadcastingHost.noteChanges(rebroadcastSelection);
		}

		public override void updateSelectionObserver(
			Selection selection,
			object argument)
		{
			if(synchronizeSelections(selection, false))
				rebroadcastingHost.noteChanges(rebroadcastSelection);
		}

		/// <summary>
		/// Runs as one startSelecting/stopSelecting batch. An empty source clears the mirror;
		/// otherwise the mapped non-null elements replace its contents. Returns true when
		/// AddedElements or RemovedElements is non-empty, as read before stopSelecting.
		/// </summary>
		protected virtual bool synchronizeSelections(
			Selection selection,
			bool reset)
		{
			bool hasChanged = false;

			rebroadcastSelection.startSelecting();
			if(selection.Empty)
				rebroadcastSelection.clear();
			else
			{
				if(reset)
					rebroadcastSelection.clear();
				Sequence rbSelections;
				rbSelections = new com.objectspace.jgl.Array();
				ForwardIterator elements = selection.SelectedElements.start();
				while(!elements.atEnd())
				{
					object rbObject = rebroadcastObject(
						elements.nextElement());
					if(rbObject != null)
						rbSelections.add(rbObject);
				}
				rebroadcastSelection.SelectedElements = rbSelections;
			}
			if(rebroadcastSelection.AddedElements.size()
				!= 0 ||
				rebroadcastSelection.RemovedElements.size() != 0)
				hasChanged = true;
			rebroadcastSelection.stopSelecting();

			return hasChanged;
		}

		protected Notable RebroadcastingHost
		{
			get { return rebroadcastingHost; }
		}

		/// <summary>
		/// Clears outside any startSelecting batch and calls no noteChanges.
		/// </summary>
		public void clearRebroadcastSelection()
		{
			rebroadcastSelection.clear();
		}
	}
}
