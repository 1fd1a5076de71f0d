/*
 * Keeps undo and redo stacks of ChangeItem objects plus a stack of open transactions, with the
 * newest entry at the front of each list. recordChange applies an item and pushes it onto the undo
 * stack; undo and redo move items between the stacks while unapplying or reapplying them, and any
 * new change empties the redo stack. openTransaction saves the current undo stack inside a
 * ChangeTransaction and starts an empty one. closeTransaction folds whatever was recorded into one
 * CompositeChangeItem on the saved stack, and cancelTransaction undoes it instead. Public mutating
 * methods lock the instance, and most of them end by calling the inherited noteChanges.
 */
using System;
using com.objectspace.jgl;
using com.objectspace.jgl.algorithms;
using com.renvonix.executive.locale;

namespace com.renvonix.utils
{
  public class ChangeContext : Alerter
  {
    /// <summary>
    /// Items that were undone and can be reapplied; the front is the most recently undone.
    /// </summary>
    private DList redoHistory = new DList();
    /// <summary>
    /// The front is the newest applied item. While a transaction is open, this list holds only that
    /// transaction's items, and the outer list is stored inside the ChangeTransaction.
    /// </summary>
    private DList undoHistory = new DList();
    /// <summary>
    /// Open transactions with the innermost at the front, so getTransaction(0) returns the
    /// innermost.
    /// </summary>
    private DList transactions = new DList();
    /// <summary>
    /// Both flags are set together through IsDirty whenever history changes. Dirty can be set alone
    /// from outside, and clearDirtyAfterAutosave clears only the second flag, so autosave tracking
    /// does not disturb the main flag.
    /// </summary>
    private bool isDirtyInternal;
    private bool isDirtyAfterAutosaveInternal;
    private bool bDebug;

    public ChangeContext(bool bDebug = false) {
      this.bDebug = bDebug;
    }

    public virtual ChangeItem CurrentUndo
    {
      // The next item undo would reverse.
      get { return (ChangeItem)undoHistory.front(); }
    }
    public virtual ChangeTransaction CurrentTransaction
    {
      get {
        // Null when no transaction is open.
        if (!(transactions.isEmpty()))
          return ((ChangeTransaction)(transactions.front()));

        return null;
      }
    }
    public virtual ChangeItem CurrentRedo
    {
      // The next item redo would reapply.
      get { return (ChangeItem)redoHistory.front(); }
    }
    public virtual bool Dirty
    {
      get { return isDirtyInternal; }
      set { isDirtyInternal = value; }
    }

    public virtual bool DirtyAfterAutosave
    {
      get { return isDirtyAfterAutosaveInternal; }
    }

    /// <summary>
    /// Private setter that updates both flags at once.
    /// </summary>
    private bool IsDirty
    {
      set 
      { 
        isDirtyInternal = value;
        isDirtyAfterAutosaveInternal = value;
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
    /// <summary>
    /// Undoes every item in the current undo list; while a transaction is open, that is only the
    /// transaction's items. The transaction stack is left unchanged. Any exception from undo ends
    /// the loop and is swallowed.
    /// </summary>
    public virtual void cancelAllTransactions()
    {
      lock (this)
      {
        try
        {
          while(canUndo())
          {
            undo();
          }
        }
        catch (System.Exception )
        { //Continue, nothing we can do about a problem during undo here
        }
      }
    }
    /// <summary>
    /// Goes through reset, which empties both histories and any open transactions, so both dirty
    /// flags become false.
    /// </summary>
    public virtual void clearDirty()
    {
      reset(true);
    }

    public virtual void clearDirtyAfterAutosave()
    {
      isDirtyAfterAutosaveInternal = false;
    }

    public virtual int countTransactions()
    {
      return transactions.size();
    }
    public virtual ChangeTransaction getTransaction(int index)
    {
      return ((ChangeTransaction)(transactions.at(index)));
    }
    public virtual ChangeTransaction openTransaction()
    {
      lock (this)
      {
        if (bDebug)
        {
          Console.WriteLine("ChangeContext.openTransaction () ...  Before changes: undoHistory.size() = "
            + undoHistory.size() + ", redoHistory.size() = " + redoHistory.size() + ", transactions.size() = " + transactions.size());
        }

        // The transaction keeps the current undo list as the outer history, and a fresh list then
        // collects the changes made inside it. Example: with undo [X], after this call undoHistory
        // is empty and the transaction holds [X].
        ChangeTransaction newTransaction =
          new ChangeTransaction(this, undoHistory);
        transactions.pushFront(newTransaction);
        undoHistory = new DList();
        // Opening a transaction counts as a new change, so redo is discarded, with clear called on
        // each item.
        clearHistory(redoHistory);

        noteChanges(null);

        return newTransaction;
      }
    }
    public virtual void closeTransaction()
    {
      lock (this)
      {
        if (bDebug)
        {
          Console.WriteLine("ChangeContext.closeTransaction () ...  Before changes: undoHistory.size() = "
            + undoHistory.size() + ", transactions.size() = " + transactions.size());
        }

        ErrorHandling.assert(countTransactions() > 0);
        // Dirty flags are not updated here; they keep the values set by the recordChange calls
        // made inside the transaction.
        clearHistory(redoHistory);

        // Inside the transaction the list is newest-first, and reversing makes it oldest-first
        // before it goes to the composite. Example: recording A then B gives [B, A], which becomes
        // [A, B].
        Reversing.reverse(undoHistory);
        ChangeTransaction closingTransaction =
          (ChangeTransaction)transactions.popFront(); 
        // An empty transaction produces no composite, so closing it leaves the outer history
        // unchanged.
        CompositeChangeItem item = undoHistory.size() > 0 
          ? new CompositeChangeItem(undoHistory, closingTransaction.UndoText, closingTransaction.RedoText)
          : null;
        // neutralize returns the saved outer list and detaches the transaction, so a later close
        // or cancel on it does nothing. Continuing the example, outer [X] becomes [C, X], where C
        // wraps A and B.
        undoHistory = closingTransaction.neutralize();
        if (item != null)
        {
          undoHistory.pushFront(item);
        }

        if (bDebug)
        {
          Console.WriteLine("ChangeContext.closeTransaction () ...  After changes: undoHistory.size() = "
            + undoHistory.size() + ", redoHistory.size() = " + redoHistory.size() + ", transactions.size() = " + transactions.size());
        }

        // Completely close off transactions
        if (this.countTransactions() == 0)
        {
          this.noteChanges(null);
        }
      }
    }
    /// <summary>
    /// Closes transactions from the innermost outward until target itself is closed, so any nested
    /// transactions above it are folded into it first. Example: with open [T3, T2, T1] and target
    /// T2, T3 is closed into T2's history, then T2 into T1's. A target whose context is already
    /// null was closed or canceled before, and the call does nothing.
    /// </summary>
    public virtual void closeTransaction(ChangeTransaction target)
    {
      lock (this)
      {
        if (target.Context != null)
        {
          if (bDebug)
          {
            Console.WriteLine("ChangeContext.closeTransaction (target) ... calling closeTransaction() with target ChangeTransaction");
          }

          ErrorHandling.assert(this == target.Context);
          ErrorHandling.assert(transactions.indexOf((object)target) >= 0);

          ChangeTransaction item;
          do
          {
            // Read before closing, because closeTransaction pops it off the stack.
            item = this.CurrentTransaction;
            this.closeTransaction();
          } while (item != target);
        }
      }
    }
    public virtual void cancelTransaction()
    {
      lock (this)
      {
        if (bDebug)
        {
          Console.WriteLine("ChangeContext.cancelTransaction () ...  Before changes: undoHistory.size() = "
            + undoHistory.size() + ", transactions.size() = " + transactions.size());
        }

        ErrorHandling.assert(countTransactions() > 0);

        // Each undo moves an item onto redo, which is then emptied, so the canceled changes cannot
        // be redone. If an item cannot unapply, undo empties the transaction's list and the loop
        // ends.
        while (canUndo())
        {
          undo();
        }
        clearHistory(redoHistory);
        // Restores the outer history without adding anything to it, as if the transaction had
        // never been opened.
        undoHistory = ((ChangeTransaction)(transactions.popFront())).neutralize();

        if (bDebug)
        {
          Console.WriteLine("ChangeContext.cancelTransaction () ...  After changes: undoHistory.size() = "
            + undoHistory.size() + ", redoHistory.size () = " + redoHistory.size() + ", transactions.size() = " + transactions.size());
        }

        // Completely cancel off transactions
        if (countTransactions() == 0)
        {
          noteChanges(null);
        }
      }
    }
    /// <summary>
    /// Cancels from the innermost transaction outward, down to and including target, with the same
    /// rules as closeTransaction(target).
    /// </summary>
    public virtual void cancelTransaction(ChangeTransaction target)
    {
      lock (this)
      {
        if (target.Context != null)
        {
          if (bDebug)
          {
            Console.WriteLine("ChangeContext.cancelTransaction (target) ... calling cancelTransaction() with target ChangeTransaction");
          }

          ErrorHandling.assert(this == target.Context);
          ErrorHandling.assert(transactions.indexOf((object)target) >= 0);

          ChangeTransaction item;
          do
          {
            item = this.CurrentTransaction;
            this.cancelTransaction();
          } while (item != target);
        }
      }
    }
    public virtual object recordChange(ChangeItem item)
    {
      lock (this)
      {
        clearHistory(redoHistory);
        // The item is applied before it is pushed, so if apply throws, nothing is recorded; by
        // then redo has already been emptied.
        object returnValue = item.apply();
        undoHistory.pushFront(item);
        // Always true here, since the list has just received an item.
        IsDirty = !undoHistory.isEmpty();
        if (bDebug)
        {
          Console.WriteLine("ChangeContext.recordChange () ...  After changes: undoHistory.size() = "
            + undoHistory.size() + ", redoHistory.size() = " + redoHistory.size() + ", transactions.size() = " + transactions.size());
        }

        noteChanges(null);

        return returnValue;
      }
    }

    /// <summary>
    /// Removes itemToReplace and everything recorded after it, without unapplying them, then
    /// records and applies the replacement. A null itemToReplace just records the replacement.
    /// </summary>
    public virtual object recordChange(ChangeItem replacementItem, ChangeItem itemToReplace)
    {
      if(itemToReplace != null)
        prune(itemToReplace);
      return recordChange(replacementItem);
    }

    /// <summary>
    /// Moves the newest undo item to redo without calling unapply, so its effect is not reversed
    /// here.
    /// </summary>
    public virtual void moveCurrentUndoToRedoStack()
    {
      lock (this)
      {
        if (bDebug)
        {
          Console.WriteLine("ChangeContext.moveCurrentUndoToRedoStack () ...  ");
        }

        ErrorHandling.assert(canUndo());
        ChangeItem item = (ChangeItem)undoHistory.popFront();
        redoHistory.pushFront(item);
        // Always true after the push, so the context stays dirty.
        IsDirty = !redoHistory.isEmpty();

        noteChanges(null);
      }
    }

    public virtual object redo()
    {
      lock (this)
      {
        try
        {
          if (bDebug)
          {
            Console.WriteLine("ChangeContext.redo () ...  ");
          }

          ErrorHandling.assert(canRedo());
          // The item leaves redo before apply runs. If apply throws, the item is on neither stack,
          // and noteChanges still runs in finally.
          ChangeItem redoItem = (ChangeItem)(redoHistory.popFront());
          object returnValue = redoItem.apply();
          undoHistory.pushFront(redoItem);
          IsDirty = !undoHistory.isEmpty();
          return returnValue;
        }
        finally
        {
          noteChanges(null);
        }
      }
    }

    /// <summary>
    /// Discards redo and the transaction list. With no target, bClearUndoHistory decides whether
    /// undo is emptied too. With a target, undo is searched from the newest item for one equal to
    /// or containing it; that item and everything older are kept, and newer items are cleared.
    /// Example: undo [D, C, B, A] with target B leaves [B, A], and a target that is not found
    /// empties undo.
    /// </summary>
    public virtual void reset(bool bClearUndoHistory = true, ChangeItem targetChangeItem = null)
    {
      lock (this)
      {
        if (bDebug)
        {
          Console.WriteLine("ChangeContext.reset () ...  Before changes: undoHistory.size() = "
            + undoHistory.size() + ", transactions.size() = " + transactions.size());
        }

        clearHistory(redoHistory);

        if (targetChangeItem == null)
        {
          if (bClearUndoHistory)
          {
            clearHistory(undoHistory);
          }
        }
        else
        {
          ChangeItem foundItem = null;
          ForwardIterator iter = undoHistory.begin();
          while (!iter.atEnd())
          {
            ChangeItem item = iter.get() as ChangeItem;
            if (item == targetChangeItem || item.contains(targetChangeItem))
            {
              foundItem = item;
              break;
            }
            iter.advance();
          }

          if (foundItem == null)
          {
            clearHistory(undoHistory);
          }
          else
          {
            // Pops from the front, the newest end, until the found item is the newest one left.
            while (!(undoHistory.isEmpty()))
            {
              if (undoHistory.front() == foundItem)
                break;
              ((ChangeItem)(undoHistory.popFront())).clear();
            }
          }
        }

        // After this, countTransactions returns 0 even if transactions were open.
        transactions.clear();
        IsDirty = !undoHistory.isEmpty();

        noteChanges(null);
      }
    }

    // Removes the ChangeItem and all items that have been applied after it.
    // If the targetChangeItem is not found, this is a no-op.
    public void prune(ChangeItem targetChangeItem)
    {
      lock (this)
      {
        if (bDebug)
        {
          Console.WriteLine("ChangeContext.prune () ...  Before changes: undoHistory.size() = "
            + undoHistory.size() + ", transactions.size() = " + transactions.size());
          debugDump("   ");
        }

        ChangeItem foundItem = null;
        // A direct match is tried first; otherwise only CompositeChangeItem entries are searched
        // through contains, newest first.
        if (undoHistory.contains(targetChangeItem))
        {
          foundItem = targetChangeItem;
        }
        else
        {
          DListIterator iter = undoHistory.begin();
          while (iter.hasMoreElements())
          {
            CompositeChangeItem item = iter.get() as CompositeChangeItem;
            if (item != null && item.contains(targetChangeItem))
            {
              foundItem = item;
              break;
            }
            iter.advance();
          }
        }

        // Pops up to and including the found item, unlike reset, which keeps it. Popped items are
        // neither unapplied nor cleared, and redo is untouched. Example: [D, C, B, A] pruned at B
        // leaves [A].
        if (foundItem != null)
        {
          while (undoHistory.popFront() != foundItem);
        }
        // Dirty flags are recomputed even when nothing was found, and no noteChanges call is made
        // here.
        IsDirty = !undoHistory.isEmpty();
        if (bDebug)
        {
          Console.WriteLine("ChangeContext.prune () ...  After changes: undoHistory.size() = " + undoHistory.size());
        }
      }
    }

    public virtual object undo()
    {
      lock (this)
      {
        try
        {
          if (bDebug)
          {
            Console.WriteLine("ChangeContext.undo () ...  Before changes: undoHistory.size() = "
              + undoHistory.size() + ", redoHistory.size() = " + redoHistory.size() + ", transactions.size() = " + transactions.size());
          }

          ErrorHandling.assert(canUndo());
          ChangeItem undoItem = (ChangeItem)(undoHistory.popFront());

          // An item that cannot unapply is dropped together with the rest of the undo history,
          // without clear being called on them, and null is returned; redo stays as it was.
          if (undoItem.canExecuteUnapply())
          {
            object returnValue = undoItem.unapply();
            redoHistory.pushFront(undoItem);
            // Undoing the last item makes both flags false. Example: record one change, undo once,
            // and Dirty reads false.
            IsDirty = !undoHistory.isEmpty();

            if (bDebug)
            {
              Console.WriteLine("ChangeContext.undo () ...  After changes: undoHistory.size() = "
                + undoHistory.size() + ", redoHistory.size() = " + redoHistory.size() + ", transactions.size() = " + transactions.size());
            }

            return returnValue;
          }

          undoHistory.clear();

          if (bDebug)
          {
            Console.WriteLine("ChangeContext.undo () ...  After changes: undoHistory.size() = "
              + undoHistory.size() + ", redoHistory.size() = " + redoHistory.size() + ", transactions.size() = " + transactions.size());
          }

          return null;
        }
        finally
        {
          noteChanges(null);
        }
      }
    }

    // Starting with the ChangeItem or CompositeChangeItem that contains targetChangeItem, this method undos change
    // items without adding them to the Redo stack
    public virtual System.Collections.Generic.List<ChangeItem> undoWithoutRedo(ChangeItem targetChangeItem = null)
    {
      lock (this)
      {
        System.Collections.Generic.List<ChangeItem> changeList = new System.Collections.Generic.List<ChangeItem>();
        try
        {
          if (bDebug)
          {
            Console.WriteLine("ChangeContext.undoWithoutRedo () ...  Before changes: undoHistory.size() = "
              + undoHistory.size() + ", transactions.size() = " + transactions.size());
          }

          ErrorHandling.assert(canUndo());

          ChangeItem foundItem = null;
          // With no target, foundItem stays null and the loop below stops after the first pop, so
          // only the newest item is undone.
          if (targetChangeItem != null)
          {
            ForwardIterator iter = undoHistory.begin();
            while (!iter.atEnd())
            {
              ChangeItem item = iter.get() as ChangeItem;
              if (item == targetChangeItem || item.contains(targetChangeItem))
              {
                foundItem = item;
                break;
              }

              iter.advance();
            }

            if (foundItem == null)
            {
              // A target that is not found undoes nothing and returns an empty list, though
              // noteChanges still runs in finally.
              return changeList;
            }
          }

          bool found = false;
          while (!found)
          {
            // Items come out newest first, so the returned list is in undo order and ends with the
            // found item; canExecuteUnapply is not checked. Example: [D, C, B, A] with target B
            // returns [D, C, B] and leaves [A].
            ChangeItem undoItem = (ChangeItem)(undoHistory.popFront());

            if (foundItem == null || undoItem == foundItem)
            {
              found = true;
            }

            changeList.Add(undoItem);

            undoItem.unapply();
          }

          IsDirty = !undoHistory.isEmpty();

          return changeList;
        }
        finally
        {
          noteChanges(null);
        }
      }
    }
    /// <summary>
    /// Calls clear on each item so it drops its references before the list itself is emptied.
    /// </summary>
    private void clearHistory(DList history)
    {
      while (!(history.isEmpty()))
      {
        ((ChangeItem)(history.popFront())).clear();
      }
      history.clear();
    }

    // Appends that to this
    public void append(ChangeContext thatChangeContext)
    {
      if (bDebug)
      {
        Console.WriteLine(" --- ENTER:  ChangeContext.append() ---");
        Console.WriteLine(" --- this ... ---");
        this.debugDump("this ... ");
        thatChangeContext.debugDump("that ... ");
      }

      // Acts only when both contexts hold exactly one undo item and both items are composites; the
      // other composite is then passed to this composite's append. In every other case nothing
      // changes, and the redo and transaction lists are never touched.
      DList thatUndoHistory = thatChangeContext.undoHistory;
      if (thatUndoHistory.size () == 1 && this.undoHistory.size () == 1
        && thatUndoHistory.front () is CompositeChangeItem && this.undoHistory.front () is CompositeChangeItem)
      {
        CompositeChangeItem thisComposite = this.undoHistory.front () as CompositeChangeItem;
        CompositeChangeItem thatComposite = thatUndoHistory.front () as CompositeChangeItem;
        thisComposite.append (thatComposite);
      }
    }

    /// <summary>
    /// Undo items are listed newest first, so index 0 is what undo would reverse next; only undo
    /// items get their own nested dump.
    /// </summary>
    public override void debugDump(string prefix)
    {
      Console.WriteLine(prefix + ApplicationContext.getShortClassNameAndHash(this));
      Console.WriteLine(prefix + "------------------------");
      Console.WriteLine(prefix + "    undoHistory ... total = (" + undoHistory.size() + ")");
      Console.WriteLine(prefix + "------------------------");
      int i = 0;
      foreach(ChangeItem item in undoHistory)
      {
        Console.WriteLine(prefix + "undoHistory[" + i + "] " + ApplicationContext.getShortClassNameAndHash(item));
        item.debugDump(prefix + ".  ");
        ++i;
      }
      Console.WriteLine(prefix + "------------------------");
      Console.WriteLine(prefix + "    redoHistory ... total = (" + redoHistory.size() + ")");
      Console.WriteLine(prefix + "------------------------");
      i = 0;
      foreach(ChangeItem item in redoHistory)
      {
        Console.WriteLine(prefix + "redoHistory[" + i + "] " + ApplicationContext.getShortClassNameAndHash(item));
        ++i;
      }
      Console.WriteLine(prefix + "------------------------");
      Console.WriteLine(prefix + "    transactions ... total = (" + transactions.size() + ")");
      Console.WriteLine(prefix + "------------------------");
      i = 0;
      foreach(ChangeTransaction item in transactions)
      {
        Console.WriteLine(prefix + "transactions[" + i + "] " + ApplicationContext.getShortClassNameAndHash(item));
        ++i;
      }
    }
  }
}
