namespace com.renvonix.utils
{
	/// <summary> <code>StandardRemoveItem</code> standardizes the undo and redo behavior
	/// for a removed object.  The previous selection is restored in undo and the
	/// new selection is deselected in redo.
	/// 
	/// </summary>
	public abstract class StandardRemoveItem:ChangeItem
	{
		protected Restorer restorer;
		protected internal abstract Restorer implementRemove();

		public StandardRemoveItem()
		{
		}
		
		public StandardRemoveItem(string undoText, string redoText):base(undoText, redoText)
		{
		}
		
		protected internal override object implementApply()
		{
			// Each apply captures a new restorer, which undo needs; undo before the first apply
			// finds it null.
			restorer = implementRemove();
			return null;
		}
		
		protected internal virtual void  implementRestore(Restorer restorer)
		{
			restorer.restore();
		}
		
		protected internal override object implementUnapply()
		{
			implementRestore(restorer);
			return null;
		}

		protected override bool implementCanExecuteUnapply()
		{
			// Depends on apply having run first, since restorer is null until then.
			return restorer.canExecuteRestore();
		}
	}
}
