using System.Collections.Generic;

namespace com.renvonix.utils
{
	/// <summary>
	/// Summary description for IStandardChangeHandler.
	/// </summary>
	public interface IStandardChangeHandler
	{
		/// <summary>
		/// Callers should check canRedo and canUndo before calling redoChange or undoChange.
		/// </summary>
		bool canRedo();
		bool canUndo();
		void redoChange();
		/// <summary>
		/// Controls the reset of the Changes.  This method should call the reset method on the
		/// redo and undo queues to clear all changes during a{@link #undoToReferenceMark()}
		/// operation.
		/// </summary>
		/// <param name="bClearUndoHistory">When true, this forces the clearing of the {@link ChangeItem}s.</param>
		void resetChanges(bool bClearUndoHistory = true, ChangeItem targetChangeItem = null);
		/// <summary>
		/// Undoes the latest change and makes it redoable.
		/// </summary>
		void undoChange();
		/// <summary>
		/// Undoes down to targetChangeItem, or only the latest change when it is null. The undone
		/// items are returned and are not put on the redo queue.
		/// </summary>
		List<ChangeItem> undoChangeWithoutRedo(ChangeItem targetChangeItem = null);
	}
}
