namespace com.renvonix.utils
{

	/// <summary>
	/// Caches the handler's undo and redo availability and calls noteChanges only when either flag
	/// changes or a caller forces it. undo, redo and reset clear the selection and then call the
	/// handler. Only check and setup refresh the flags, so they stay stale after those calls until
	/// check runs.
	/// </summary>
	public sealed class StandardChangeAlerter : Alerter
	{
		private Selection selection;
		private IStandardChangeHandler handler;
		private bool canUndoInternal = false;
		private bool canRedoInternal = false;

		public void check()
		{
			check(false);
		}

		public void check(bool forceNoteChanges)
		{
			bool changed = false;

			// Without a handler, both flags are false.
			bool undoable = handler != null && handler.canUndo();
			bool redoable = handler != null && handler.canRedo();

			if (canUndoInternal != undoable || canRedoInternal != redoable)
			{
				canUndoInternal = undoable;
				canRedoInternal = redoable;
				changed = true;
			}

			if (changed || forceNoteChanges)
			{
				noteChanges();
			}
		}

		public bool canRedo()
		{
			return canRedoInternal;
		}

		public bool canUndo()
		{
			return canUndoInternal;
		}

		public void redo()
		{
			clearSelections();
			if (handler != null)
			{
				handler.redoChange();
			}
		}

		public void reset() 
		{
			clearSelections();
			if(handler != null)
			{
				handler.resetChanges(true, null);
			}
		}

		public void setup(Selection selection, IStandardChangeHandler handler)
		{
			this.selection = selection;
			this.handler = handler;
			check();
		}

		public void undo()
		{
			clearSelections();
			if(handler != null)
			{
				handler.undoChange();
			}
		}

		private void clearSelections()
		{
			if(selection != null)
			{
				selection.clear();
			}
		}
	}

}
