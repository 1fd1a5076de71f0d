/*
 * Maps each reference recorded in a profile's constituent entries to the current reference it now
 * stands for. addProfile reads the profile's "constituents" subprofile, where each key is a
 * current reference string and each value a known, older reference string.
 * buildKnownReferenceCurrentReferenceMap parses both with RepositoryVersionReference.fromString
 * and stores the pair as known to current. Repeated addProfile calls add to the same map, which
 * getRelatedRVR then queries. The ignoreVersions flag, fixed at construction, decides whether keys
 * keep their version number.
 */
using com.renvonix.utils;
using com.objectspace.jgl;
using System;

namespace com.renvonix.repository
{
    /// <summary>
    /// RepositoryVersionReferenceTracker - keeps track of when RepositoryVersionReferences are
    /// updated. </summary>
    /// <param name="ignoreVersions">
    ///         if its true, the old reference current reference map will use the repository
    ///         item reference </param>
    public sealed class RepositoryVersionReferenceTracker
    {
        /// <summary>
        /// Keys are known references (RepositoryReference objects when ignoreVersions is true,
        /// otherwise RepositoryVersionReference objects); values are the current
        /// RepositoryVersionReference objects.
        /// </summary>
        private HashMap oldReferenceCurrentReferenceMap;
        private bool ignoreVersions;

        public RepositoryVersionReferenceTracker(bool ignoreVersions)
        {
            oldReferenceCurrentReferenceMap = new HashMap();
            this.ignoreVersions = ignoreVersions;
        }


        public void addProfile(Profile profile)
        {
            // The cast throws if "constituents" holds something other than a Profile; a null
            // result adds nothing.
            buildKnownReferenceCurrentReferenceMap((Profile)profile.getValue("constituents"));
        }


        /// <summary>
        /// Prints debugging information.
        /// </summary>
        /// <param name="prefix">
        ///         The string to print before each item. Usually blank or some number
        ///         of spaces to indent. </param>
        public void debugDump(System.String prefix)
        {
            if (prefix == null)
            {
                prefix = "";
            }
            System.Console.WriteLine(prefix + ApplicationContext.getShortClassNameAndHash(this));
            prefix = prefix + "   ";
            System.Console.WriteLine(prefix + " = oldReferenceCurrentReferenceMap.size () = " + oldReferenceCurrentReferenceMap.size().ToString());
            System.Console.WriteLine(prefix + " ---------------------------------------- ");

            // The sets collect each distinct key and value, so a reference shared by several
            // entries is dumped once.
            HashSet oldReferences = new HashSet();
            HashSet newReferences = new HashSet();
            {
                ForwardIterator hmIter = oldReferenceCurrentReferenceMap.start();
                while (hmIter.hasMoreElements())
                {
                    Pair pair = (Pair)hmIter.get();
                    System.Object newReference = pair.first;
                    System.Object oldReference = pair.second;
                    oldReferences.add(oldReference);
                    newReferences.add(newReference);
                    System.Console.WriteLine(prefix + "new = " + ApplicationContext.getShortClassNameAndHash(newReference) + ", old = " + ApplicationContext.getShortClassNameAndHash(oldReference));
                    hmIter.advance();
                }

                System.Console.WriteLine(prefix + "---------- OLD Repository References --------------");
                System.Collections.IEnumerator repoRefEnum = oldReferences.elements();
                while (repoRefEnum.MoveNext())
                {
                    System.Object o = repoRefEnum.Current;
                    // Any stored object that is not a RepositoryReference prints a marker line
                    // instead of its details.
                    if (o is RepositoryReference)
                    {
                        RepositoryReference repoRef = (RepositoryReference)o;
                        repoRef.debugDump(prefix);
                    }
                    else
                    {
                        System.Console.WriteLine(" !!!!!!!!!!!! ");
                    }
                }

                System.Console.WriteLine(prefix + "---------- NEW Repository References --------------");
                repoRefEnum = newReferences.elements();
                while (repoRefEnum.MoveNext())
                {
                    System.Object o = repoRefEnum.Current;
                    if (o is RepositoryReference)
                    {
                        RepositoryReference repoRef = (RepositoryReference)o;
                        repoRef.debugDump(prefix);
                    }
                    else
                    {
                        System.Console.WriteLine(" !!!!!!!!!!!! ");
                    }
                }
            }

        } // debugDump

        public RepositoryVersionReference getRelatedRVR(RepositoryReference repoReference)
        {
            // With ignoreVersions false the keys are RepositoryVersionReference objects, whose
            // Equals also compares version numbers, so the argument must carry the same version as
            // the stored known reference.
            return (RepositoryVersionReference)oldReferenceCurrentReferenceMap.get(repoReference);
        } // getRelatedRVR


        private void buildKnownReferenceCurrentReferenceMap(Profile constituentProfile)
        {
            if (constituentProfile != null)
            {
                System.Collections.IEnumerator constituentEnum = constituentProfile.getKeys();
                while (constituentEnum.MoveNext())
                {
                    System.String constituentEntry = (System.String)constituentEnum.Current;

                    System.Object val = constituentProfile.getValue(constituentEntry);
                    // Only non-empty string values are mapped; empty or non-string values are
                    // skipped. For example, a value ending in "|3" and a key ending in "|5" map
                    // the version-3 reference to the version-5 one.
                    if (val is System.String && ((System.String)val).Length > 0)
                    {
                        // fromString rethrows a parse failure, so a malformed entry ends the loop
                        // and leaves only the entries already put in the map.
                        RepositoryVersionReference knownReference = (RepositoryVersionReference.fromString((System.String)val));
                        RepositoryVersionReference currentReference = (RepositoryVersionReference.fromString(constituentEntry));

                        if (ignoreVersions)
                        {
                            // The key carries no version number, so callers look it up with the
                            // unversioned item reference.
                            oldReferenceCurrentReferenceMap.put(knownReference.RepositoryItemReference, currentReference);
                        }
                        else
                        {
                            oldReferenceCurrentReferenceMap.put(knownReference, currentReference);
                        }
                    }
                }
            }
        } // buildKnownReferenceCurrentReferenceMap


    } // class RepositoryVersionReferenceTracker
}
