using com.objectspace.jgl;
using com.objectspace.jgl.algorithms;
using com.renvonix.executive.locale;
using System.Collections;
using System;
using System.Collections.Generic;
using Array = com.objectspace.jgl.Array;
 
namespace com.renvonix.utils
{
    /// <summary>
    /// Mapping from context class plus source object to a concrete adapter
    /// </summary>
    public class AdapterSelector : SponsoredFactory
    {
	    /// <summary>
	    /// When null, per-class maps use default key equality; otherwise every per-class map
	    /// compares source keys with this predicate.
	    /// </summary>
	    private BinaryPredicate comparator;

	    /// <summary>
	    /// Keyed by the concrete runtime type of a source; each value is a HashMap from source
	    /// object to its adapter.
	    /// </summary>
	    private HashMap adapterMaps = new HashMap();

	    /// <summary>
	    /// Keyed by sponsor; each value lists the concrete types first registered while that
	    /// sponsor was LastSponsor, so a sponsor's adapters can be dropped a whole type at a time.
	    /// </summary>
	    private HashMap sponsoredClasses = new HashMap();

        /// <summary>
        /// Construct new AdapterSelector
        /// </summary>
        public AdapterSelector()
            : base()
        {
        }




        /// <summary>
        /// Construct new AdapterSelector
        /// </summary>
        /// <param name="comparator"></param>
        public AdapterSelector(BinaryPredicate comparator) : base()
        {
            this.comparator = comparator;
        }

        /// <summary>
        /// Collects each adapter's Source in iteration order; each element must implement IAdapter
        /// or the cast throws.
        /// </summary>
        public static Container getAllSources(Container adapters)
        {
            Sequence results = Transforming.collect(adapters, new GetAllSourcesFunction());

            return results;
        }

        private class GetAllSourcesFunction : UnaryFunction
        {
            public virtual object execute(object adapter)
            {
                object source = ((IAdapter)adapter).Source;

                return source;
            }
        }


        /// <summary>
        /// Clear all adapters for this selector
        /// </summary>
        public virtual void clearAdapters()
        {
            // Drops every per-class map but leaves sponsoredClasses in place, so later sponsor
            // cleanup just removes keys that are no longer there.
            lock (this)
            {
                ((Map)adapterMaps).clear();
            }
        }

        /// <summary>
        /// Clear Adapters sponsored by given sponsor
        /// </summary>
        /// <param name="sponsor"></param>
        public virtual void clearAdaptersBySponsor(FactorySponsor sponsor)
        {
            lock (this)
            {
                // The type list stays registered under the sponsor, so calling this again or
                // removing the sponsor later is harmless.
                Sequence sponsoredClazzes = (Sequence)sponsoredClasses.get(sponsor);
                if (sponsoredClazzes != null)
                {
                    ForwardIterator iter = sponsoredClazzes.start();
                    // nextElement advances the iterator, so no separate advance call is needed
                    // here.
                    while (!iter.atEnd())
                    {
                        adapterMaps.remove(iter.nextElement());
                    }

                }
            }
        }

        /// <summary>
        /// Like the other mutators, this runs while holding the lock on this selector.
        /// </summary>
        public System.Collections.ArrayList removeAdaptersBySourceType(List<System.Type> targetedSourceTypes)
        {
            lock (this)
            {
            System.Collections.ArrayList adapters = new System.Collections.ArrayList();

            foreach (System.Type addInType in targetedSourceTypes)
            {
                // The sponsor is looked up by the targeted type itself, so only concrete types
                // recorded under that same sponsor are checked, and subtypes match through
                // IsAssignableFrom.
                FactorySponsor sponsor = getSponsor(addInType);
                Sequence sponsoredClazzes = (Sequence)sponsoredClasses.get(sponsor);
                if (sponsoredClazzes != null)
                {
                    // Matches are gathered first and removed after the scan, because removing from
                    // sponsoredClazzes while iterating it would disturb the iterator.
                    Array remove = new Array();


                    ForwardIterator iter = sponsoredClazzes.start();
                    while (iter.hasMoreElements())
                    {
                        System.Type clazz = (System.Type)iter.get();
                        if (addInType.IsAssignableFrom(clazz))
                        {
                            remove.add(clazz);

                            HashMapIterator foundAdapterMap = adapterMaps.find(clazz);
                            if (foundAdapterMap != adapterMaps.end())
                            {
                                // Adapters are collected before the class entry is removed, so the
                                // caller gets every adapter that was dropped.
                                ForwardIterator adapterIter = ((foundAdapterMap.value()) as HashMap).start();
                                while (adapterIter.hasMoreElements())
                                {
                                    Pair pair = (Pair)adapterIter.get();
                                    adapters.Add((IAdapter)pair.second);
                                    adapterIter.advance();
                                }
                                adapterMaps.remove(clazz);
                            }
                        }
                        // Advance happens on every path, including when the type did not match.
                        iter.advance();
                    }

                    ForwardIterator removeIter = remove.start();
                    while (removeIter.hasMoreElements())
                    {
                        sponsoredClazzes.remove(removeIter.get());
                        removeIter.advance();
                    }
                }
            }
            return adapters;
            }
        } // end removeAdaptersBySourceType

        /// <summary>
        /// Debug only method to dump table of adapters and keys.
        /// </summary>
        /// <param name="target"></param>
        public virtual void debugDump(object target)
        {
            // Writes to the console only; it does not change any state.
            System.Console.WriteLine("AdapterSelection.debugDump ... for :" + ApplicationContext.getShortClassName(target));

            Type clazz = target.GetType();
            HashMap hashMap = (HashMap)adapterMaps.get(clazz);
            if (hashMap == null)
            {
                System.Console.WriteLine("   No adapters for provided class");
                return;
            }

            int targetHash = target.GetHashCode();
            System.Console.WriteLine("   target.hashCode () = " + targetHash);

            int counter = 0;
            HashMapIterator iter = hashMap.begin();
            while (iter.hasMoreElements())
            {
                Pair pair = (Pair)iter.get();
                object key = pair.first;
                object value = pair.second;


                System.Console.WriteLine("     key[" + counter + "] = " + ApplicationContext.getShortClassNameAndHash(key));
                int keyHash = key.GetHashCode();
                System.Console.WriteLine("        key.hashCode () = " + keyHash);
                // Banner lines mark the entry whose key hash equals the target's hash; equal
                // hashes do not prove the key is the target.
                if (targetHash == keyHash)
                {
                    System.Console.WriteLine("   =======================================");
                }

                System.Console.WriteLine("   value[" + counter + "]  = " + ApplicationContext.getShortClassNameAndHash(value));
                if (targetHash == keyHash)
                {
                    System.Console.WriteLine("   =======================================");
                }

                counter++;
                iter.advance();
            }
        }

        /// <summary>
        /// Find the Adapter associated with the specified object in the current context.
        /// NOTE: you must synchronize to to the AdapterChangeNotifier before you call 
        /// this method if you don't want to deal with an Adapter disposed by the time 
        /// this method returns. Returns null if not found.
        /// </summary>
        /// <param name="source"></param>
        /// <returns></returns>
        public virtual IAdapter findAdapter(object source)
        {
            lock (this)
            {
                // A null source gives null instead of throwing, since no type can be taken from
                // it.
                Type clazz = source == null ? null : source.GetType();
                // Lookup is by exact runtime type, so an adapter stored under a subclass is not
                // found for a base-class instance.
                HashMap adapterMap = clazz == null ? null : (HashMap)adapterMaps.get(clazz) as HashMap;
                return adapterMap == null ? null : (IAdapter)adapterMap.get(source);
            }
        }

        /// <summary>
        /// Find the Adapter associated with the specified object in the current context.
        /// If found return it, otherwise construct a new one, (without installing it) and return
        /// a reference to it. Throws AdapterNotFoundException if not found.
        /// </summary>
        /// <param name="source"></param>
        /// <returns></returns>
        public virtual IAdapter forceAdapter(object source)
        {
            IAdapter adapter = findAdapter(source);
            if (adapter == null)
            {
                // newAdapter installs the adapter through newInstance, even though the summary
                // says otherwise; a null result means no sponsor could build one.
                if ((adapter = newAdapter(source)) == null)
                {
                    throw new AdapterNotFoundException(source);
                }
            }
            return adapter;
        }

        /// <summary>
        /// Find the Adapter associated with the specified object in the current context.
        /// NOTE: any current client of this method needs to be changed to use the method
        /// forceAdapter()
        /// </summary>
        /// <param name="source"></param>
        /// <returns></returns>
        public virtual IAdapter getAdapter(object source)
        {
            IAdapter adapter = findAdapter(source);
            if (adapter == null)
            {
                throw new AdapterNotFoundException(source);
            }
            return adapter;
        }

        /// <summary>
        /// Only the exact class is searched; sources of subclasses are stored under their own keys.
        /// </summary>
        public virtual Container getSourcesForClass(Type concreteClass)
        {
            Sequence results = new Array();

            HashMap adaptersForClass = (HashMap)adapterMaps.get(concreteClass);
            if (adaptersForClass != null)
            {
                IEnumerator enumerator = adaptersForClass.keys();
                while (enumerator.MoveNext())
                {
                    object key = enumerator.Current;
                    results.add(key);
                }
            }

            return results;
        }

        /// <summary>
        /// Return container of all IAdapters in this AdapterSelector
        /// </summary>
        /// <returns></returns>
        public virtual Sequence getAllAdapters()
        {
            // Flattens the two-level map: class to (source to adapter), keeping only the adapters.
            Sequence results = new SList();

            ForwardIterator firstLevel = adapterMaps.start();
            while (firstLevel.hasMoreElements())
            {
                Pair pair = (Pair)firstLevel.nextElement();
                ForwardIterator other = ((HashMap)pair.second).start();
                while (other.hasMoreElements())
                {
                    Pair otherPair = (Pair)other.nextElement();
                    results.add(otherPair.second);
                }
            }

            return results;
        }

        /// <summary>
        /// Given a container of sources, return a container of adapters. Assumes that all adapters exist.
        /// </summary>
        /// <param name="sources"></param>
        /// <returns></returns>
        public virtual Container getAllAdapters(Container sources)
        {
            // Uses getAdapter, so any source without an adapter throws AdapterNotFoundException
            // partway through the collection.
            return Transforming.collect(sources, new GetAllAdaptersFunction(this));
        }

        private class GetAllAdaptersFunction : UnaryFunction
        {
            private AdapterSelector enclosingInstance;
            public AdapterSelector Enclosing_Instance
            {
                get
                {
                    return enclosingInstance;
                }
                
            }

            public GetAllAdaptersFunction(AdapterSelector enclosingInstance)
            {
                this.enclosingInstance = enclosingInstance;
            }
            public virtual object execute(object source)
            {
                return Enclosing_Instance.getAdapter(source);
            }
        }

        public virtual IAdapter newAdapter(object source)
        {
            return (IAdapter)newInstance(source);
        }

        /// <summary>
        /// Check, creation and registration all happen under one lock, so two threads cannot
        /// install two adapters for the same source.
        /// </summary>
        public override object newInstance(object argument)
        {
            lock (this)
            {
                object adapter = findAdapter(argument);
                if (adapter != null)
                {
                    // A second adapter for a source is refused rather than replacing the first.
                    throw new DuplicateAdapterException(argument);
                }

                adapter = base.newInstance(argument);
                // addAdapter reads LastSponsor, so it must run right after base.newInstance, which
                // chose that sponsor.
                addAdapter(argument, (IAdapter)adapter);
                return adapter;
            }
        }

        /// <summary>
        /// Remove the specified adapter from this AdapterSelector
        /// </summary>
        /// <param name="adapter"></param>
        public virtual void removeAdapter(IAdapter adapter)
        {
            lock (this)
            {
                object source = adapter.Source;
                Type clazz = source == null ? null : source.GetType();
                HashMap adapterMap = clazz == null ? null : (HashMap)adapterMaps.get(clazz);

                // Removes the entry only if it still maps to this exact adapter, so a newer
                // adapter for the same source is left alone.
                if ((adapterMap != null) && (((IAdapter)adapterMap.get(source)) == adapter))
                {
                    adapterMap.remove(source);
                }
            }
        }

        /// <summary>
        /// Remove the specified adapter associated with the specified target from this AdapterSelector
        /// </summary>
        /// <param name="adapter"></param>
        public virtual void removeAdapter(IAdapter adapter, object targetSource)
        {
            lock (this)
            {
                // A null target has no type to look up, so nothing is removed.
                if (targetSource == null)
                {
                    return;
                }
                Type clazz = targetSource.GetType();
                HashMap adapterMap = (HashMap)adapterMaps.get(clazz);

                if ((adapterMap != null) && (((IAdapter)adapterMap.get(targetSource)) == adapter))
                {
                    adapterMap.remove(targetSource);
                }
            }
        }

        /// <summary>
        /// Remove the specified list of adapter sources from this AdapterSelector
        /// </summary>
        /// <param name="adapterSources"></param>
        public virtual void removeAdapterForSources(System.Collections.ArrayList adapterSources)
        {
            lock (this)
            {
                System.Collections.IEnumerator enumerator = adapterSources.GetEnumerator();
                while (enumerator.MoveNext())
                {
                    object curSource = enumerator.Current;

                    Type sourceClass = curSource == null ? null : curSource.GetType();

                    if (sourceClass != null)
                    {
                        HashMap adapterMap = (HashMap)adapterMaps.get(sourceClass);
                        // Sources with no stored adapter are skipped; null entries in the list are
                        // ignored.
                        if ((adapterMap != null) && ((IAdapter)adapterMap.get(curSource) != null))
                        {
                            adapterMap.remove(curSource);
                        }
                    }
                }
            }
        }

        public override void removeSponsor(FactorySponsor sponsor)
        {
            lock (this)
            {
                // The sponsor is removed from the base factory first; its classes' adapters are
                // then dropped and the sponsor's entry is forgotten.
                base.removeSponsor(sponsor);

                /* Now handle class level cleanup */

                Sequence sponsoredClazzes = (Sequence)sponsoredClasses.get(sponsor);
                if (sponsoredClazzes != null)
                {
                    sponsoredClasses.remove(sponsor);

                    ForwardIterator iter = sponsoredClazzes.start();
                    while (!iter.atEnd())
                    {
                        adapterMaps.remove(iter.nextElement());
                    }

                }
            }
        }

        private void  addAdapter(object source, IAdapter adapter)
        {
            // source must not be null; in practice callers pass it only after findAdapter has
            // already handled it.
            Type clazz = source.GetType();

            HashMap map = (HashMap)adapterMaps.get(clazz);
            // Only the first adapter of each concrete type records the type under the current
            // sponsor; later adapters of that type count under that same sponsor.
            if (map == null)
            {   /* This is a new source type, so take the opportunity
                   to set up our sponsor Cleanup stuff */
                adapterMaps.add(clazz, map = comparator == null ? new HashMap() : new HashMap(comparator));

                FactorySponsor sponsor = LastSponsor;
                Sequence sponsoredClazzes = (Sequence)sponsoredClasses.get(sponsor);
                if (sponsoredClazzes == null)
                    sponsoredClasses.add(sponsor, sponsoredClazzes = new Array());
                sponsoredClazzes.add(clazz);
            }
            map.add(source, adapter);
        }

        public class AdapterNotFoundException : LRuntimeException
        {
            /// <summary>
            /// The message is the source's text, or "null" when there is no source.
            /// </summary>
            public AdapterNotFoundException(object source) : base((source == null) ? "null" : source.ToString(), false)
            {
            }
        }

        public class DuplicateAdapterException : LRuntimeException
        {
            public DuplicateAdapterException(object source) : base((source == null) ? "null" : source.ToString(), false)
            {
            }
        }
    }
}
