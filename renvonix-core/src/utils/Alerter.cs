/*
 * Keeps a list of observers held only through weak references and notifies them when the inherited
 * changed flag is set. Every pass over the list goes through forEach, which drops entries whose
 * observer has been collected and stops at the first entry for which the supplied function returns
 * non-null. Adding, removing, counting and notifying all reuse that walk with different functions.
 * After deserialization the observer list starts empty.
 */
using com.objectspace.jgl;
using System;
using static SupportClass;

namespace com.renvonix.utils
{
    /// <summary>
    /// Used for any class that needs to notify observers of changes. Responsible
    /// for collection observers, and notifying them
    /// </summary>
    [Serializable]
    public class Alerter : Notable
    {

        /// <summary>
        /// Stores WeakReference wrappers, so registering here does not keep an observer alive; dead
        /// entries are pruned lazily during forEach.
        /// </summary>
        private DList observers = new DList();

        /// <summary>
        /// Construct a new Alerter.
        /// </summary>
        public Alerter()
        {
        }

        public override void AddObserver(SupportClass.IObserver observer)
        {
            SupportClass.IObserver observerFinal = observer;

            // A null result means no live entry equals this observer, so an observer already
            // registered is not added twice.
            if (forEach(new ObserverEqualsFunction(observerFinal), null) == null)
            {
                observers.add(new WeakReference(observer));
            }
        }


        private class ObserverEqualsFunction : BinaryFunction
        {
            readonly SupportClass.IObserver finalObserver;
            public ObserverEqualsFunction(SupportClass.IObserver finalObserver)
            {
                this.finalObserver = finalObserver;
            }

            public virtual object execute(object observerObject, object argument)
            {
                // Returning the observer itself signals a match and stops the forEach walk.
                if (!observerObject.Equals(finalObserver))
                    return null;
                return observerObject;
            }
        }


        /// <summary>
        /// Return the number of observers found.
        /// </summary>
        /// <returns></returns>
        public override int Count
        {
            get
            {
                // The no-op function returns null for every entry, so the walk visits all of them
                // and prunes collected ones before the size is read.
                forEach(new ObserverNullFunction(), null);
                return observers.size();
            }
        }

        private class ObserverNullFunction : BinaryFunction
        {
            public ObserverNullFunction()
            {
            }

            public virtual object execute(object observerObject, object argument)
            {
                // Always null, so forEach never stops early.
                return null;
            }
        }


        public override void RemoveObserver(SupportClass.IObserver observer)
        {
            SupportClass.IObserver observerFinal = observer;

            // forEach returns the WeakReference wrapper that the list actually holds, which is
            // what remove needs.
            WeakReference it = forEach(new ObserverEqualsFunction(observerFinal), null);
            if (it != null)
                observers.remove(it);
        }


        public override void RemoveObservers()
        {
            observers.clear();
        }


        public override void  NotifyObservers()
        {
            // Observers receive null as the update argument.
            NotifyObservers(null);
        }


        private class NotifyObserversFunction : BinaryFunction
        {
            private Alerter enclosingInstance;
            public Alerter Enclosing_Instance
            {
                get
                {
                    return enclosingInstance;
                }

            }

            public NotifyObserversFunction(Alerter enclosingInstance)
            {
                this.enclosingInstance = enclosingInstance;
            }

            public virtual object execute(object observerObject, object argument)
            {
                ((SupportClass.IObserver)observerObject).Update(Enclosing_Instance, argument);
                // Returning null keeps the walk going, so every live observer is updated rather
                // than just the first.
                return null;
            }
        }


        public override void NotifyObservers(object argument)
        {
            // Nothing is sent unless a change is pending, and the flag is cleared afterwards, so a
            // second call with no new change does nothing.
            if (HasChanged())
            {
                forEach(new NotifyObserversFunction(this), argument);
                ClearChanged();
            }
        }


        protected internal override void onDeserializingChild()
        {
            base.onDeserializingChild();

            // Observers are not carried across serialization; a fresh empty list replaces whatever
            // was there.
            observers = new DList();
        }


        private WeakReference forEach(BinaryFunction function, object argument)
        {
            ForwardIterator iter = observers.start();
            while (!iter.atEnd())
            {
                WeakReference weakRefObserver = (WeakReference)iter.get();
                // The iterator moves past the current entry before it may be removed, so removal
                // does not disturb the walk.
                iter.advance();
                if (!weakRefObserver.IsAlive)
                {
                    observers.remove(weakRefObserver);
                }
                else
                {
                    if (function.execute((SupportClass.IObserver)weakRefObserver.Target, argument) != null)
                    {
                        return weakRefObserver;
                    }
                }

            }
            // Null when nothing matched, including when the list is empty.
            return null;
        }

        public override void debugDump(String prefix)
        {
            if (prefix == null)
            {
                prefix = "";
            }

            System.Console.WriteLine(prefix + ApplicationContext.getShortClassNameAndHash(this));
            // Each nested line is indented three more spaces.
            prefix = prefix + "   ";


            if (observers != null)
            {
                System.Console.WriteLine(prefix + "observers.Count = (" + observers.size() + ")");

                int firstCounter = 0;
                System.Collections.IEnumerator obsIt = observers.GetEnumerator();
                while (obsIt.MoveNext())
                {
                    Object obsPair = obsIt.Current;

                    // Entries are normally WeakReferences, printed by target; anything else is
                    // printed as is.
                    if (obsPair is WeakReference)
                    {
                        System.Console.WriteLine(prefix + "[" + firstCounter + "] " + ApplicationContext.getShortClassNameAndHash(((WeakReference)obsPair).Target));
                    }
                    else
                    {
                        System.Console.WriteLine(prefix + "[" + firstCounter + "] " + ApplicationContext.getShortClassNameAndHash(obsPair));
                    }
                    firstCounter++;
                }
            }
        }
    }
}
