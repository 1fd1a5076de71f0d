using com.renvonix.admin;
using com.renvonix.repository;
using com.objectspace.jgl;
using System;
using System.Collections.Generic;
using System.Linq;

namespace com.renvonix.repository
{
    /// <summary>
    /// Tracks which versions an item contains. Each constituentMap value is either a Sequence of
    /// child references once loaded, or an Int32 status, where 0 means not yet loaded and the
    /// public STATUS_ constants give the reasons it could not be loaded.
    /// </summary>
    [Serializable]
    public class ConstituentMap
    {
        public const int STATUS_ITEM_DOES_NOT_EXIST = 1;
        public const int STATUS_REPO_NOT_AVAILABLE = 2;
        public const int STATUS_VERSION_DOES_NOT_EXIST = 3;
        public const int STATUS_NO_READ_ACCESS = 4;
        private const int STATUS_ITEM_NOT_YET_LOADED = 0;

        private HashMap timeStampMap;

        // this maps RepositoryVersionReferences to the current version (HashMap or constituentMap.)
        private HashMap currentMinorVersionMap;
        // this maps RepositoryVersionReferences to the version references of its constituents.
        private HashMap referencedMinorVersionMap;

        // constituents will be mapped to their size
        private HashMap sizeMap;

        /**
         * This map maps a RepositoryVersionReference to it's status.  Integer in class ConstituentMap gives us the status.
         * "status" offers a granular look at why we don't have an repository versionref that exists.
         * I.e, repo mounted, versionref doesn't exist.  Repo unmounted.  Repo mounted, versionref exists (status is null,
         * a non complete status may have been set)
         **/
        private HashMap constituentMap;

        // this hashmap maps repository version references -> their current repository version reference
        private HashMap currentVersionMap;

        // this is the root object that the constituent map is held with respect to.
        private RepositoryVersionReference rootReference;

        public virtual RepositoryVersionReference RootReference
        {
            get
            {
                return rootReference;
            }
        }

        // this method identifies and returns a list of RepositoryIdentifiers that have unloaded
        // constituents.
        public virtual Sequence UnloadedRepositoryIdentifiers
        {
            get
            {
                // Identify all unknown references with unloaded constituents
                SList nonNullRefs = new SList();

                // Identify all the repository identifiers with unloaded constituents
                SList repositoryIdentifiers = new SList();


                // Only entries whose status is exactly not-yet-loaded are examined. Loaded
                // sequences and failure statuses are skipped.
                for (ForwardIterator it = constituentMap.start(); !it.atEnd();)
                {
                    com.objectspace.jgl.Pair pair = (com.objectspace.jgl.Pair)it.nextElement();
                    RepositoryVersionReference key = (RepositoryVersionReference)pair.first;
                    if (pair.second is System.Int32)
                    {
                        if (((System.Int32)pair.second).Equals(STATUS_ITEM_NOT_YET_LOADED))
                        {
                            try
                            {
                                RepositoryIdentifier repoID = key.RepositoryIdentifier;

                                // Each repository is listed once, however many unloaded references
                                // it owns.
                                if (!repositoryIdentifiers.contains(repoID))
                                {
                                    repositoryIdentifiers.add(repoID);
                                }
                            }
                            catch (RepositoryException)
                            {
                                // References whose repository identifier cannot be resolved are
                                // gathered here and marked afterwards. Calling setStatus during
                                // the iteration would modify the map being walked.
                                nonNullRefs.add(key);
                            }
                        }
                    }
                }

                // we don't know if repositoryIdentifiers have been mounted successfully.  add them to our list of items
                // with present constituency status to not loadable.
                for (ForwardIterator it = nonNullRefs.start(); !it.atEnd();)
                {
                    RepositoryVersionReference reference = (RepositoryVersionReference)it.nextElement();
                    // This getter has a side effect: it rewrites these entries to
                    // STATUS_REPO_NOT_AVAILABLE, so the next call no longer reports them and
                    // Complete can become true.
                    setStatus(reference, ConstituentMap.STATUS_REPO_NOT_AVAILABLE);
                }

                return repositoryIdentifiers;
            }
        }

        // we are "complete" when we have retrieved all versions from the "root node"
        public virtual Boolean Complete
        {
            get
            {
                // Failure statuses do not block completion. Only not-yet-loaded entries do.
                for (ForwardIterator it = constituentMap.start(); !it.atEnd();)
                {
                    com.objectspace.jgl.Pair pair = (com.objectspace.jgl.Pair)it.nextElement();
                    if (pair.second is System.Int32)
                    {
                        if (((System.Int32)pair.second).Equals(STATUS_ITEM_NOT_YET_LOADED))
                        {
                            return false;
                        }
                    }
                }
                return true;
            }
        }

        public ConstituentMap(RepositoryVersionReference rootReference)
        {
            this.rootReference = rootReference;
            constituentMap = new HashMap();
            currentVersionMap = new HashMap();
            referencedMinorVersionMap = new HashMap();
            currentMinorVersionMap = new HashMap();
            // The root starts as not-yet-loaded, so a new map always reports Complete as false.
            constituentMap.put(rootReference, STATUS_ITEM_NOT_YET_LOADED);
        }
        /// <summary>
        /// This constructor leaves rootReference null, so getTotalSizeInBytes returns 0 for such a
        /// map.
        /// </summary>
        public ConstituentMap(Sequence repoVersionRefs)
        {
            constituentMap = new HashMap();
            currentVersionMap = new HashMap();
            referencedMinorVersionMap = new HashMap();
            currentMinorVersionMap = new HashMap();
            for (ForwardIterator it = repoVersionRefs.start(); !it.atEnd();)
            {
                RepositoryVersionReference repoVersionRef = (RepositoryVersionReference)it.nextElement();
                constituentMap.put(repoVersionRef, STATUS_ITEM_NOT_YET_LOADED);
            }
        }

        public virtual void addConstituents(RepositoryVersionReference reference, Sequence constituents)
        {
            object status = constituentMap.get(reference);
            // A reference already holding a Sequence is never overwritten, so the first loaded
            // constituent list wins.
            if (status == null || status is System.Int32)
            {
                constituentMap.put(reference, constituents);

                //set constituents to STATUS_ITEM_NOT_YET_LOADED
                ForwardIterator iterator2 = constituents.start();
                while (!iterator2.atEnd())
                {
                    RepositoryVersionReference refLmt = (RepositoryVersionReference)iterator2.nextElement();
                    Object retValue = constituentMap.get(refLmt);
                    // A child that is already loaded keeps its Sequence. A child that is missing
                    // or has any status is reset to not-yet-loaded so it is fetched again.
                    if (retValue == null)
                    {
                        constituentMap.put(refLmt, STATUS_ITEM_NOT_YET_LOADED);
                    }
                    else if (retValue is System.Int32)
                    {
                        constituentMap.remove(refLmt);
                        constituentMap.put(refLmt, STATUS_ITEM_NOT_YET_LOADED);
                    }
                }
            }
        }
        public virtual void addCurrentVersion(RepositoryVersionReference version, RepositoryVersionReference currentVersion)
        {
            Object currentVersionObj = currentVersionMap.get(version);
            // The first real reference is kept. An Int32 status written by setStatus may be
            // replaced.
            if (!(currentVersionObj is RepositoryVersionReference))
            {
                currentVersionMap.put(version, currentVersion);
            }
        }
        public virtual void addCurrentMinorVersion(RepositoryVersionReference version, System.Int32 currentMinorVersion)
        {
            Object currentMinorVersionObj = currentMinorVersionMap.get(version);
            if (currentMinorVersionObj == null)
            {
                currentMinorVersionMap.put(version, currentMinorVersion);
            }
        }
        public virtual void addReferencedConstituentMinorVersions(RepositoryVersionReference version, HashMap constituentMinorVersionMap)
        {
            Object constituentMinorVersionMapObj = referencedMinorVersionMap.get(version);
            if (constituentMinorVersionMapObj == null || constituentMinorVersionMapObj is System.Int32)
            {
                referencedMinorVersionMap.put(version, constituentMinorVersionMap);
            }
        }
        public virtual void removeConstituent(RepositoryVersionReference reference)
        {
            constituentMap.remove(reference);
        }
        /// <summary>
        /// Merges another map into this one. Loaded data here is never replaced. A not-yet-loaded
        /// entry takes whatever the other map has, while a failure status is replaced only by a
        /// loaded value.
        /// </summary>
        public virtual void combine(ConstituentMap that)
        {
            // start by putting all that's constituents into our constituents.
            for (ForwardIterator it1 = that.constituentMap.start(); !it1.atEnd();)
            {
                com.objectspace.jgl.Pair v1Pair = (com.objectspace.jgl.Pair)it1.nextElement();
                RepositoryVersionReference v1 = (RepositoryVersionReference)v1Pair.first;
                Object current1 = constituentMap.get(v1);

                // if this repository doesn't exist, add it to our current constituentMap.
                // "status" is returned only when an item hasn't been loaded or there's some
                // problem loading it.
                if (current1 == null)
                {
                    constituentMap.put(v1, v1Pair.second);
                }

                // if it doesn't have more details, put the items we've pulled in over on top of it.
                else if (current1 is System.Int32)
                {
                    // setting the status to new values, there's a change they're just
                    // null again, but it is what it is.
                    System.Int32 current1Int = (System.Int32)current1;
                    if (current1Int.Equals(STATUS_ITEM_NOT_YET_LOADED))
                    {
                        constituentMap.put(v1, v1Pair.second);
                    }
                    else if (v1Pair.second is Sequence)
                    {
                        constituentMap.put(v1, v1Pair.second);
                    }
                }
            }

            // next, handle our datastructure providing access to the latest version.
            for (ForwardIterator it2 = that.currentVersionMap.start(); !it2.atEnd();)
            {
                com.objectspace.jgl.Pair v1Pair = (com.objectspace.jgl.Pair)it2.nextElement();
                RepositoryVersionReference v1 = (RepositoryVersionReference)v1Pair.first;
                Object current1 = currentVersionMap.get(v1);
                if (current1 == null)
                {
                    currentVersionMap.put(v1, v1Pair.second);
                }
                else if (current1 is System.Int32)
                {
                    if (((System.Int32)current1).Equals(STATUS_ITEM_NOT_YET_LOADED))
                    {
                        currentVersionMap.put(v1, v1Pair.second);
                    }
                    else if (v1Pair.second is RepositoryVersionReference)
                    {
                        currentVersionMap.put(v1, v1Pair.second);
                    }
                }
            }

            // next, handle our datastructure providing access to the constituent minor version map.
            for (ForwardIterator it2 = that.referencedMinorVersionMap.start(); !it2.atEnd();)
            {
                com.objectspace.jgl.Pair v1Pair = (com.objectspace.jgl.Pair)it2.nextElement();
                RepositoryVersionReference v1 = (RepositoryVersionReference)v1Pair.first;
                Object current1 = referencedMinorVersionMap.get(v1);
                if (current1 == null)
                {
                    // For the minor-version maps only missing keys are copied, and existing
                    // entries always win.
                    referencedMinorVersionMap.put(v1, v1Pair.second);
                }
            }

            // next, handle our datastructure providing access to the current minor version.
            for (ForwardIterator it2 = that.currentMinorVersionMap.start(); !it2.atEnd();)
            {
                com.objectspace.jgl.Pair v1Pair = (com.objectspace.jgl.Pair)it2.nextElement();
                RepositoryVersionReference v1 = (RepositoryVersionReference)v1Pair.first;
                Object current1 = currentMinorVersionMap.get(v1);
                if (current1 == null)
                {
                    currentMinorVersionMap.put(v1, v1Pair.second);
                }
            }
        }
        /// <summary>
        /// Returns the reference itself, if it is known and loaded, plus every reachable loaded
        /// descendant, without duplicates. There is no visited set, so a reference cycle in the
        /// constituents would recurse without end.
        /// </summary>
        public virtual com.objectspace.jgl.Sequence getAllAvailableConstituents(RepositoryVersionReference versionRef)
        {
            // the repo object should be in the constituency set.
            SList available = new SList();

            Object constituents = getConstituents(versionRef);
            // only include the versionRef if it's actually known, available, etc
            if (!(constituents is System.Int32) && !(available.contains(versionRef)))
            {
                available.add(versionRef);
            }

            // if we've got no constituents other than us, return now.
            if (constituents is com.objectspace.jgl.Sequence)
            {
                // add the constituent objects..
                for (ForwardIterator it = ((com.objectspace.jgl.Sequence)constituents).start(); !it.atEnd();)
                {
                    RepositoryVersionReference reference = (RepositoryVersionReference)it.nextElement();

                    // recursively grab all of the constituent refs and add them to the list of available objects.
                    for (ForwardIterator it2 = getAllAvailableConstituents(reference).start(); !it2.atEnd();)
                    {
                        Object otherRef = it2.nextElement();
                        if (!available.contains(otherRef))
                        {
                            available.add(otherRef);
                        }
                    }
                }
            }
            return available;
        }

        /// <summary>
        /// The result is null, an Int32 status, or a Sequence of children.
        /// </summary>
        public virtual Object getConstituents(RepositoryVersionReference reference)
        {
            return constituentMap.get(reference);
        }

        // returns a HashMap mapping RepositoryVersionReferences -> Integer minor versions.
        public virtual HashMap getConstituentsMinorVersionMap(RepositoryVersionReference reference)
        {
            return (HashMap)referencedMinorVersionMap.get(reference);
        }

        // returns the current minor version stored for the given RepositoryVersionReference.
        public virtual System.Nullable<System.Int32> getCurrentMinorVersion(RepositoryVersionReference reference)
        {
            // Returns null when no entry exists.
            return (System.Nullable<System.Int32>)currentMinorVersionMap.get(reference);
        }

        public virtual RepositoryVersionReference getCurrentVersion(RepositoryVersionReference reference)
        {
            Object currentVersion = currentVersionMap.get(reference);
            if ((currentVersion != null) && currentVersion is RepositoryVersionReference)
            {
                return (RepositoryVersionReference)currentVersion;
            }
            return null;
        }

        public virtual System.Nullable<System.DateTime> getTimeStamp(RepositoryVersionReference inputReference)
        {
            if (timeStampMap != null)
            { 
                return (System.Nullable<System.DateTime>)timeStampMap.get(inputReference);
            }
            return null;
        }

        // get the size for a given repo version ref
        public virtual System.Int64 getSizeInBytes(UserContext userContext, RepositoryVersionReference rvr)
        {
            // Every failure path yields 0, so a size of 0 cannot be told apart from a size that
            // could not be found.
            if (rvr == null)
            {
                return 0;
            }
            try
            {
                RepositoryIdentifier repoId = rvr.RepositoryIdentifier;
                IRepository repository = RepositoryProviderManager.Singleton.getRepository(userContext, repoId);
                if (repository == null)
                {
                    return 0;
                }
                return repository.getItem(userContext, rvr).TotalSizeInBytes;
            }
            catch (System.Exception)
            {
                // repository provider go boom.
                return 0;
            }
        }

        // get the total size in bytes actually in the constituent map -- note that this will only
        // consider constituents in the map.
        public virtual System.Int64 getTotalSizeInBytes(UserContext userContext)
        {
            // if the size map is null, we can't just return the stored total size of the root ref
            if (sizeMap == null)
            {
                sizeMap = new HashMap();
                long size = 0;

                // if we don't have a root reference, we can't determine the size
                if (rootReference == null)
                {
                    return 0;
                }

                // add the size of our root object (this is a biggie)
                Queue queue = new Queue();
                queue.push(rootReference);
                long rootRefSize = getSizeInBytes(userContext, rootReference);
                // The root's own size goes in first so that a constituent referring back to the
                // root is not counted twice.
                sizeMap.add(rootReference, rootRefSize);
                size += rootRefSize;

                // pull out and expand our constituent objects.
                while (!queue.isEmpty())
                {
                    RepositoryVersionReference currentRef = (RepositoryVersionReference)queue.pop();
                    Object constituentsObj = constituentMap.get(currentRef);
                    if (constituentsObj is com.objectspace.jgl.Sequence)
                    {
                        for (ForwardIterator constituentIt = ((com.objectspace.jgl.Sequence)constituentsObj).start(); !constituentIt.atEnd();)
                        {
                            RepositoryVersionReference constituent = (RepositoryVersionReference)constituentIt.nextElement();

                            long constituentSize = getSizeInBytes(userContext, constituent);

                            // if the size map doesn't contain our constituent ref, its size hasn't been counted
                            // against the total item size.
                            if (sizeMap.get(constituent) == null)
                            {
                                // Each distinct reference is counted once. Example: root 100 with
                                // children A 20 and B 30, both referring to C 5, gives a total of
                                // 155.
                                size += constituentSize;
                                sizeMap.add(constituent, constituentSize);
                                // queue into the next set of constituents
                                queue.add(constituent);
                            }
                        }
                    }
                }
                // set the size of the root in the size map for next time and return the size.
                sizeMap.put(rootReference, size);
                return size;
            }

            // else we don't actually have to compute our size map, we can just return the size of the root reference.
            if (rootReference == null)
            {
                return 0;
            }
            return (long)sizeMap.get(rootReference);
        }

        public virtual Sequence getUnloadedReferencesForRepo(RepositoryIdentifier repoID)
        {
            SList unloadedReferences = new SList();
            for (ForwardIterator it = constituentMap.start(); !it.atEnd();)
            {
                com.objectspace.jgl.Pair pair = (com.objectspace.jgl.Pair)it.nextElement();
                RepositoryVersionReference reference = (RepositoryVersionReference)pair.first;
                if (pair.second is System.Int32)
                {
                    if (((System.Int32)pair.second).Equals(STATUS_ITEM_NOT_YET_LOADED))
                    {
                        // This can throw RepositoryException. UnloadedRepositoryIdentifiers
                        // catches that case, but this method does not.
                        if (reference.RepositoryIdentifier.Equals(repoID))
                        {
                            unloadedReferences.add(reference);
                        }
                    }
                }
            }
            return unloadedReferences;
        }
        public virtual void putCurrentVersion(RepositoryVersionReference version, RepositoryVersionReference currentVersion)
        {
            currentVersionMap.put(version, currentVersion);
        }
        /// <summary>
        /// The status is written into both maps, so getCurrentVersion returns null for this
        /// reference afterwards.
        /// </summary>
        public virtual void setStatus(RepositoryVersionReference rvr, System.Int32 status)
        {
            constituentMap.put(rvr, status);
            currentVersionMap.put(rvr, status);
        }
        public virtual void setTimeStamp(RepositoryVersionReference inputReference, System.String timeStampString)
        {
            // A null string or null reference is ignored. A string that cannot be parsed throws
            // FormatException from DateTime.Parse.
            if (timeStampString == null || inputReference == null) return;

            // at present this code insists on having a time stamp string.
            System.DateTime timeStamp = System.DateTime.Parse(timeStampString);

            // set the time stamp referenced inside of this call.
            setTimeStamp(inputReference, timeStamp);
        }

        private void setTimeStamp(RepositoryVersionReference inputReference, System.DateTime timeStamp)
        {
            // The map is created only on the first timestamp, and getTimeStamp handles the null
            // map.
            if (timeStampMap == null) timeStampMap = new HashMap();

            timeStampMap.put(inputReference, timeStamp);
        }
    }
}
