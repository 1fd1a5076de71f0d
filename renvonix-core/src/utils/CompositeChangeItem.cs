/*
 * Treats a DList of ChangeItems as one change. apply runs them in list order and unapply runs them
 * in reverse, and undo is allowed only if every member allows it. contains searches nested
 * composites recursively, and clear and debugDump are passed on to each member. append adds
 * another composite's members to the end of this list.
 */
using System;

namespace com.renvonix.utils
{
    /// <summary>
    /// A composite change item is a collection of change items that can be treated or applied
    /// as one single unit.  A composite change item operates upon a container and should
    /// be used for container edits only.
    /// </summary>
    public class CompositeChangeItem : ChangeItem
    {
        /// <summary>
        /// Holds the caller's list itself, not a copy, so later edits to that list alter this item.
        /// </summary>
        private com.objectspace.jgl.DList changes;

        public CompositeChangeItem(com.objectspace.jgl.DList changes)
        {
            this.changes = changes;
        }

        public CompositeChangeItem(com.objectspace.jgl.DList changes, string undoText, string redoText)
            : base(undoText, redoText)
        {
            this.changes = changes;
        }

        public void append(CompositeChangeItem that)
        {
            // Adds the same item references; the other composite keeps its own list unchanged.
            for (com.objectspace.jgl.ForwardIterator it = that.changes.start(); !it.atEnd(); it.advance())
                changes.add(it.get());
        }

        protected internal override object implementApply()
        {
            for (com.objectspace.jgl.ForwardIterator it = changes.start(); !it.atEnd(); it.advance())
                ((ChangeItem)it.get()).apply();
            return null;
        }

        protected internal override object implementUnapply()
        {
            com.objectspace.jgl.DList tempList = new com.objectspace.jgl.DList();
            // The reversed copy leaves changes in apply order. With A, B, C applied, undo runs C,
            // B, A, so each change is undone only after those applied after it.
            com.objectspace.jgl.algorithms.Reversing.reverseCopy(changes, tempList);

            for (com.objectspace.jgl.ForwardIterator it = tempList.start(); !it.atEnd(); it.advance())
                ((ChangeItem)it.get()).unapply();
            return null;
        }

        /// <summary>
        /// Stops at the first member that refuses; an empty list returns true.
        /// </summary>
        protected override bool implementCanExecuteUnapply()
        {
            for (com.objectspace.jgl.ForwardIterator it = changes.start(); !it.atEnd(); it.advance())
            {
                if (!((ChangeItem)it.get()).canExecuteUnapply())
                    return false;
            }
            return true;
        }
        public override bool contains(ChangeItem targetChangeItem)
        {
            // Checks direct members first, then searches each nested composite depth-first.
            if (changes.contains(targetChangeItem))
                return true;

            for (com.objectspace.jgl.ForwardIterator it = changes.start(); !it.atEnd(); it.advance())
            {
                CompositeChangeItem cci = it.get() as CompositeChangeItem;
                if (cci != null)
                {
                    if (cci.contains(targetChangeItem))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        protected internal override void clear()
        {
            // Passes clear on to each member; the list itself keeps its items.
            for (com.objectspace.jgl.ForwardIterator it = changes.start(); !it.atEnd(); it.advance())
                ((ChangeItem)it.get()).clear();
        }

        public override void debugDump(string prefix)
        {
            System.Console.WriteLine(prefix + ApplicationContext.getShortClassNameAndHash(this));
            // Members print under a prefix three spaces deeper, and their own dumps add ".  "
            // more, so each nesting level indents further.
            prefix += "   ";
            System.Console.WriteLine(prefix + "------------------------");
            System.Console.WriteLine(prefix + "    changes ... total = (" + changes.size() + ")");
            System.Console.WriteLine(prefix + "------------------------");
            int loc = 0;
            foreach (object o in changes)
            {
                System.Console.WriteLine(prefix + "changes[" + loc++ + "] " + ApplicationContext.getShortClassNameAndHash(o));
                ChangeItem item = (ChangeItem)o;
                item.debugDump(prefix + ".  ");
            }
        }
    }
}
