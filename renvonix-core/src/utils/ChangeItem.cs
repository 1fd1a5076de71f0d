/*
 * Defines the base for one undoable change and the handle for an open transaction, both driven by
 * ChangeContext. A ChangeItem exposes apply, unapply and canExecuteUnapply only inside the
 * assembly, and each forwards to a protected hook that a subclass implements. A ChangeTransaction
 * holds its context and the undo list that was current when it opened, and gives that list back
 * when neutralized. Both fall back to localized default texts when no undo or redo text was given.
 */
using System;
using com.objectspace.jgl;
using com.renvonix.executive.locale;

namespace com.renvonix.utils
{
  public abstract class ChangeItem {
    private string undoText = null;
    private string redoText = null;
    public ChangeItem() {}
    public ChangeItem(string undoText, string redoText) {
      this.undoText = undoText;
      this.redoText = redoText;
    }
    public virtual string RedoText
    {
      get {
        if (redoText != null)
        {
          return redoText;
        }
        return LString.getLocalizedString("CORE_REDO");
      }
    }
    public virtual string UndoText
    {
      get
      {
        if (undoText != null)
        {
          return undoText;
        }
        return LString.getLocalizedString("CORE_UNDO");
      }
    }
    //used to remove references to Applications objects.
    //we watched memory leaks occur because of failure to clear these references.
    //some items remark this to remove the last instances of referenced application items.
    protected internal virtual void clear() {}
    /// <summary>
    /// Hooks a subclass implements. ChangeContext reaches them only through apply and unapply, and
    /// passes whatever they return back to its own caller.
    /// </summary>
    protected internal abstract object implementApply();
    protected internal abstract object implementUnapply();
    internal object apply()
    {
      return implementApply();
    }
    internal object unapply()
    {
      return implementUnapply();
    }
    internal bool canExecuteUnapply()
    {
      return implementCanExecuteUnapply();
    }
    /// <summary>
    /// When this returns false, ChangeContext.undo drops the item together with the rest of the
    /// undo history instead of unapplying it.
    /// </summary>
    protected virtual bool implementCanExecuteUnapply()
    {
      return true; //By default, allowed to execute Unapply
    }

    public virtual void debugDump(string prefix)
    {
      Console.WriteLine(prefix + ApplicationContext.getShortClassNameAndHash(this));
    }

    // Mostly used by Composite change items to search constituents
    public virtual bool contains(ChangeItem targetChangeItem)
    {
      // Base items contain nothing. reset, prune and undoWithoutRedo use this to find the history
      // entry that holds a target.
      return false;
    }
  }

  public class ChangeTransaction
  {
    /// <summary>
    /// The constructors are internal, so code outside the assembly cannot create a transaction.
    /// </summary>
    internal ChangeTransaction(ChangeContext context, DList undoHistory)
    {
      this.context = context;
      this.undoHistory = undoHistory;
    }
    internal ChangeTransaction(ChangeContext context, DList undoHistory, string undoText, string redoText)
    {
      this.context = context;
      this.undoHistory = undoHistory;
      this.undoText = undoText;
      this.redoText = redoText;
    }
    public virtual string RedoText
    {
      get
      {
        if (redoText != null)
        {
          return redoText;
        }
        return LString.getLocalizedString("CORE_REDO");
      }
      set
      {
        redoText = value;
      }
    }
    public virtual string UndoText
    {
      get
      {
        if (undoText != null)
        {
          return undoText;
        }
        return LString.getLocalizedString("CORE_UNDO");
      }
      set
      {
        undoText = value;
      }
    }
    /// <summary>
    /// Both cancel and close do nothing once neutralize has cleared the context, so a second call
    /// has no effect.
    /// </summary>
    public virtual void cancel()
    {
      if (context != null)
        context.cancelTransaction(this);
    }
    public virtual void close()
    {
      if (context != null)
        context.closeTransaction(this);
    }
    internal virtual ChangeContext Context
    {
      get { return context; }
    }
    /// <summary>
    /// Detaches the transaction from its context and returns the saved outer undo list, which
    /// ChangeContext reinstalls on close or cancel.
    /// </summary>
    internal virtual DList neutralize()
    {
      context = null;
      return undoHistory;
    }

    private ChangeContext context;
    private DList undoHistory;
    private string undoText;
    private string redoText;
  }
}
