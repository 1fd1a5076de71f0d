/*
 * Keeps an observable, ordered list of selected objects and records which objects were added and
 * which were removed in the current batch. Each change is wrapped in nested
 * startSelecting/stopSelecting calls counted by selectingLevel. The outermost start clears the
 * added and removed records, and the outermost stop calls NotifyObservers. Observers therefore get
 * one notification per batch and can read AddedElements and RemovedElements for it. An optional
 * ISelectionContext holds the current selection, and activate deactivates the previous one. Every
 * start must be matched by a stop.
 */
namespace com.renvonix.utils
{

    public class Selection : Notable
    {
        /// <summary>
        /// Without a context, activate and deactivate only flip the active flag.
        /// </summary>
        public Selection(bool bDebug = false) : this((ISelectionContext)null, bDebug)
        {
        }
        public virtual void activate()
        {
            if (!active)
            {
                startSelecting();
                // Deactivating the previous selection clears it and sets the context's current
                // selection to null before this selection takes its place.
                Selection previous = context == null ? null : context.CurrentSelection;
                if (previous != null)
                {
                    previous.deactivate();
                }
                active = true;
                if (context != null)
                {
                    context.CurrentSelection = this;
                }
                SetChanged();
                stopSelecting();
            }
        }

        public virtual void add(object obj)
        {
            add(obj, false);
        }

        public virtual void add(object obj, bool clearFirst)
        {
            if (obj == null)
            {
                // A null object is never added, but clearFirst still clears the selection.
                if (clearFirst)
                {
                    clear();
                }
            }
            else
            {
                // Adds the object if it is not yet selected, or if clearFirst is set and the
                // selection is not exactly one element. add(x, true) when x is already the only
                // element is therefore a no-op with no notification. If x is selected along with
                // others, the selection is cleared and x is added back, leaving only x.
                if (!isSelected(obj) || clearFirst && elements.size() != 1)
                {
                    startSelecting();
                    if (clearFirst)
                    {
                        clear();
                    }
                    implementAdd(obj);
                    stopSelecting();
                }
            }
        }

        /// <summary>
        /// The whole collection produces one notification. An object that appears more than once is
        /// added only the first time.
        /// </summary>
        public virtual void addAll(com.objectspace.jgl.Container collection)
        {
            startSelecting();
            com.objectspace.jgl.ForwardIterator i = collection.start();
            while (!i.atEnd())
            {
                if (!isSelected(i.get()))
                {
                    implementAdd(i.get());
                }
                i.advance();
            }
            stopSelecting();
        }

        public virtual void clear()
        {
            clear(true);
        }

        public virtual void clear(bool clearLater)
        {
            // Clearing an empty selection sends no notification.
            if (!elements.isEmpty())
            {
                startSelecting();
                // The cleared elements are copied into the removed set so observers can read them.
                // clearLater reaches observers through ClearLater during this notification only.
                com.objectspace.jgl.algorithms.Copying.copy(elements, removedElements);
                elements.clear();
                if (bDebug)
                    debugDump("");
                SetChanged();
                stopSelecting(clearLater);
            }
        }

        public virtual int countAddedElements()
        {
            return addedElementsSet.size();
        }

        public virtual int countRemovedElements()
        {
            return removedElements.size();
        }

        public virtual int countSelectedElements()
        {
            return elements.size();
        }

        public virtual void deactivate()
        {
            if (active)
            {
                startSelecting();
                clear();
                active = false;
                if (context != null)
                {
                    context.CurrentSelection = null;
                }
                SetChanged();
                stopSelecting();
            }
        }

        public virtual bool isInAddedElements(object obj)
        {
            return addedElementsList.contains(obj);
        }

        public virtual bool isSelected(object obj)
        {
            return elements.contains(obj);
        }

        /// <summary>
        /// The object is recorded as removed, and observers are notified, even if it was not
        /// selected.
        /// </summary>
        public virtual void remove(object obj)
        {
            startSelecting();
            elements.remove(obj);
            if (bDebug)
                debugDump("");
            removedElements.add(obj);
            SetChanged();
            stopSelecting();
        }

        public virtual void startSelecting()
        {
            // Uses a post-increment: at level 0 the test 0 <= 0 holds and the records are cleared.
            // A nested start at level 1 leaves them alone.
            if (selectingLevel++ <= 0)
            {
                addedElementsSet.clear();
                addedElementsList.clear();
                removedElements.clear();
            }
        }

        public virtual void stopSelecting()
        {
            stopSelecting(true);
        }

        public virtual void stopSelecting(bool clearLater)
        {
            this.clearLater = clearLater;
            ErrorHandling.assert((selectingLevel > 0));
            // The level is decremented before NotifyObservers, so Selecting reads false while
            // observers run. clearLater is set back to true afterwards.
            if (--selectingLevel <= 0)
            {
                NotifyObservers();
            }
            this.clearLater = true;
        }

        public virtual void toggle(object obj)
        {
            if (elements.contains(obj))
            {
                remove(obj);
            }
            else
            {
                // A null that is not selected is ignored. Otherwise implementAdd runs its own
                // batch and notification.
                if (obj != null)
                {
                    implementAdd(obj);
                }
            }
        }

        public virtual void toggle(object obj, bool clearFirst)
        {
            if (clearFirst)
            {
                add(obj, clearFirst);
            }
            else
            {
                toggle(obj);
            }
        }

        private com.objectspace.jgl.DList elements = new com.objectspace.jgl.DList();

        /// <summary>
        /// This set only detects duplicates. addedElementsList keeps the order in which additions
        /// happened.
        /// </summary>
        private com.objectspace.jgl.HashSet addedElementsSet = new com.objectspace.jgl.HashSet();

        private com.objectspace.jgl.SList addedElementsList = new com.objectspace.jgl.SList();

        /// <summary>
        /// Ordered set of the objects removed in the current batch. It is cleared by the outermost
        /// startSelecting.
        /// </summary>
        private com.objectspace.jgl.OrderedSet removedElements = new com.objectspace.jgl.OrderedSet();

        private bool active;

        private bool clearLater = true;

        private int selectingLevel;

        private ISelectionContext context;
        private bool bDebug;

        public Selection(ISelectionContext context, bool bDebug = false)
        {
            this.context = context;
            this.bDebug = bDebug;
        }

        private void implementAdd(object obj)
        {
            startSelecting();
            // Appends without checking for duplicates. Callers test isSelected or contains first.
            elements.add(obj);
            if (bDebug)
                debugDump("");
            // The object goes into the ordered list only when the set's add returns null, which
            // this code treats as a new entry.
            if (addedElementsSet.add(obj) == null)
            {
                addedElementsList.add(obj);
            }
            SetChanged();
            stopSelecting();
        }

        public virtual void debugDump(string prefix)
        {
            System.Console.WriteLine(prefix + " : size = " + elements.size());
            System.Collections.IEnumerator e = elements.elements();
            while (e.MoveNext())
            {
                System.Console.WriteLine("   " + ApplicationContext.getShortClassNameAndHash(e.Current));
            }
        }

        public virtual com.objectspace.jgl.Container AddedElements
        {
            get
            {
                // Returns a copy, so callers cannot change the batch records.
                return (com.objectspace.jgl.Container)addedElementsList.Clone();
            }
        }

        public virtual ISelectionContext Context
        {
            get
            {
                return context;
            }
        }

        public virtual object FirstSelectedElement
        {
            get
            {
                if (!elements.isEmpty())
                {
                    return elements.front();
                }
                return null;
            }
        }

        public virtual com.objectspace.jgl.Set RemovedElements
        {
            get
            {
                return (com.objectspace.jgl.Set)removedElements.Clone();
            }
        }

        /// <summary>
        /// Setting the selection compares the old list with the new one. Objects only in the old
        /// list are recorded as removed, and objects only in the new list are recorded as added.
        /// Example: old [a,b] and new [b,c] give removed {a}, added [c] and elements [b,c].
        /// </summary>
        public virtual com.objectspace.jgl.Sequence SelectedElements
        {
            set
            {
                startSelecting();
                com.objectspace.jgl.ForwardIterator thisIter = elements.start();
                while (!thisIter.atEnd())
                {
                    // The iterator moves forward through nextElement on its Enumeration cast.
                    // atEnd alone does not advance it.
                    object thisObject = ((com.objectspace.jgl.Enumeration)thisIter).nextElement();
                    if (!value.contains(thisObject))
                    {
                        removedElements.add(thisObject);
                    }
                }

                com.objectspace.jgl.ForwardIterator commandIter = value.start();
                while (!commandIter.atEnd())
                {
                    object commandObject = ((com.objectspace.jgl.Enumeration)commandIter).nextElement();
                    if (!elements.contains(commandObject) && addedElementsSet.add(commandObject) == null)
                    {
                        addedElementsList.add(commandObject);
                    }
                }

                elements.clear();
                if (bDebug)
                    debugDump("");

                com.objectspace.jgl.algorithms.Copying.copy(value, elements);
                SetChanged();
                stopSelecting();
            }
            get
            {
                return (com.objectspace.jgl.Sequence)elements.Clone();
            }
        }

        public virtual bool Active
        {
            get
            {
                return active;
            }
        }

        public virtual bool ClearLater
        {
            get
            {
                return clearLater;
            }
        }

        public virtual bool Empty
        {
            get
            {
                return elements.isEmpty();
            }
        }

        public virtual bool Selecting
        {
            get
            {
                return selectingLevel > 0;
            }
        }
    }
}
