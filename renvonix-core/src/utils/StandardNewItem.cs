namespace com.renvonix.utils
{
	/// <summary> <code>StandardNewItem</code> standardizes the undo and redo behavior
	/// for a new object.  The previous selection is restored in undo and the
	/// new object is reselected in redo.
	/// 
	/// </summary>
	public abstract class StandardNewItem:ChangeItem
	{
		internal Restorer restorer;
		protected internal abstract void  implementNew();

		public StandardNewItem()
		{
		}
		
		public StandardNewItem(string undoText, string redoText):base(undoText, redoText)
		{
		}
		
		/// <summary>
		/// First apply runs the real creation; after an undo, redo restores the state captured by
		/// implementRemove instead of creating again.
		/// </summary>
		protected internal override object implementApply()
		{
			if (restorer == null)
				implementNew();
			else
				implementRestore(restorer);
			return null;
		}
		protected internal virtual void  implementRestore(Restorer restorer)
		{
			restorer.restore();
		}
		protected internal abstract Restorer implementRemove();

		protected internal override object implementUnapply()
		{
			// Keep the restorer so a later redo can bring back the same object.
			restorer = implementRemove();
			return null;
		}
	}
}
