/*
 * Keeps bounded undo and redo histories of change items, with the newest item at the front of each
 * list. recordChange pushes onto undo and clears redo. undo pops an item, unapplies it and moves
 * it to redo; redo does the reverse with apply. Each mutation locks the instance and then calls
 * noteChanges.
 */
using com.objectspace.jgl;

namespace com.renvonix.utils
{
	public class ViewChangeContext : Alerter
	{
		private int maxNumberOfViews;
		private DList redoHistory = new DList();
		private DList undoHistory = new DList();

		public ViewChangeContext(int maxNumberOfViews)
		{
			this.maxNumberOfViews = maxNumberOfViews;
		}

		public virtual ChangeItem CurrentUndo
		{
			get
			{
				return (ChangeItem)undoHistory.front();
			}
		}

		public virtual ChangeItem CurrentRedo
		{
			get
			{
				return (ChangeItem) redoHistory.front();
			}
		}

		public virtual bool canRedo()
		{
			return redoHistory.size() > 0;
		}

		public virtual bool canUndo()
		{
			return undoHistory.size() > 0;
		}

		public virtual object recordChange(ChangeItem item)
		{
			lock (this)
			{
				// A new change starts a fresh branch of history, so older redos no longer follow
				// from the current state.
				redoHistory.clear();
				undoHistory.pushFront(item);
				// Drops the oldest entry once the count exceeds the maximum; with a maximum of 3,
				// the fourth record discards the first.
				if (undoHistory.size() > maxNumberOfViews)
				{
					undoHistory.popBack();
				}
                noteChanges(null);
				return null;
			}
		}

		public virtual object redo()
		{
			lock (this)
			{
				// undo and redo require a non-empty history, checked through this assertion.
				ErrorHandling.assert(canRedo());
				ChangeItem item = (ChangeItem) redoHistory.popFront();
				object returnValue = item.apply();
				undoHistory.pushFront(item);
                noteChanges(null);
				return returnValue;
			}
		}

		public virtual void reset()
		{
			lock (this)
			{
				redoHistory.clear();
				undoHistory.clear();
                noteChanges(null);
			}
		}

		public virtual object undo()
		{
			lock (this)
			{
				ErrorHandling.assert(canUndo());
				ChangeItem item = (ChangeItem) undoHistory.popFront();
				object returnValue = item.unapply();
				redoHistory.pushFront(item);
                noteChanges(null);
				return returnValue;
			}
		}

		public virtual int MaxNumberOfViews
		{
			set
			{
				maxNumberOfViews = value;
			}
		}
	}
}
