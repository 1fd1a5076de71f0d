/*
 * Tracks which repository version references still need their constituents loaded and accumulates
 * their sizes in bytes. Each entry in the constituent map holds either an int status or a Sequence
 * of child references. A status of 0 marks a reference that is not yet loaded. addConstituents and
 * combine replace statuses with loaded lists and queue any newly seen children at 0. Complete,
 * UnloadedRepositoryIdentifiers and getUnloadedReferencesForRepo read those pending entries, and
 * setStatus records why a reference could not be loaded.
 */
using System;
using com.objectspace.jgl;

namespace com.renvonix.repository
{
	
    [Serializable]
    public class ConstituentsTree
    {
        /// <summary>
        /// Each key maps to either a boxed int status or a Sequence of its constituents; a Sequence
        /// value means the reference has been loaded.
        /// </summary>
        private HashMap constituentMap;

        /// <summary>
        /// Maps each loaded reference to itself, so getConstituents can swap equal child references
        /// for the instance stored here.
        /// </summary>
        private HashMap updatedRVRMap;

        /// <summary>
        /// Values are longs from addSizeInBytes, or the int 0 written by setStatus.
        /// </summary>
        private HashMap sizeMap;

        private const int STATUS_ITEM_NOT_YET_LOADED = 0;

        public const int STATUS_ITEM_DOES_NOT_EXIST = 1;

        public const int STATUS_REPO_NOT_AVAILABLE = 2;

        public const int STATUS_VERSION_DOES_NOT_EXIST = 3;

        public const int STATUS_NO_READ_ACCESS = 4;

		/// <summary>
		/// Only long values are summed, so the int 0 entries written by setStatus add nothing.
		/// </summary>
		public virtual long TotalSizeInBytes
		{
			get
			{
				long num = 0L;
				ForwardIterator forwardIterator = sizeMap.start();
				while (!forwardIterator.atEnd())
				{
					Pair pair = (Pair) forwardIterator.nextElement();
					if (pair.second is long)
					{
						num += (long) pair.second;
					}
				}
				return num;
			}
		}

		public virtual Sequence UnloadedRepositoryIdentifiers
		{
			get
			{
				SList sList = new SList();
				SList sList2 = new SList();
				ForwardIterator forwardIterator = constituentMap.start();
				while (!forwardIterator.atEnd())
				{
					Pair pair = (Pair) forwardIterator.nextElement();
					RepositoryVersionReference repositoryVersionReference = (RepositoryVersionReference) pair.first;
					// Status 0 means not yet loaded; children added by addConstituents or combine
					// start here.
					if (pair.second is int && ((int) pair.second).Equals(0))
					{
						try
						{
							RepositoryIdentifier repositoryIdentifier = repositoryVersionReference.RepositoryIdentifier;
							if (!sList2.contains(repositoryIdentifier))
							{
								sList2.add(repositoryIdentifier);
							}
						}
						catch (RepositoryException)
						{
							// Failing references are collected here and marked 2 after the loop,
							// so the map is not changed while it is being iterated.
							sList.add(repositoryVersionReference);
						}
					}
				}
				ForwardIterator forwardIterator2 = sList.start();
				while (!forwardIterator2.atEnd())
				{
					RepositoryVersionReference reference = (RepositoryVersionReference) forwardIterator2.nextElement();
					setStatus(reference, 2);
				}
				// Each identifier appears once. For example, three pending references in one
				// repository yield a single entry.
				return sList2;
			}
		}

		public virtual bool Complete
		{
			get
			{
				// Returns true when no entry is pending, including when the tree is empty.
				ForwardIterator forwardIterator = constituentMap.start();
				while (!forwardIterator.atEnd())
				{
					Pair pair = (Pair) forwardIterator.nextElement();
					if (pair.second is int && ((int) pair.second).Equals(0))
					{
						return false;
					}
				}
				return true;
			}
		}

		public ConstituentsTree(RepositoryVersionReference rootReference)
		{
			constituentMap = new HashMap();
			sizeMap = new HashMap();
			updatedRVRMap = new HashMap();
			constituentMap.put(rootReference, 0);
		}

		public ConstituentsTree(Sequence repoVersionRefs)
		{
			constituentMap = new HashMap();
			sizeMap = new HashMap();
			updatedRVRMap = new HashMap();
			ForwardIterator forwardIterator = repoVersionRefs.start();
			while (!forwardIterator.atEnd())
			{
				RepositoryVersionReference repositoryVersionReference = (RepositoryVersionReference) forwardIterator.nextElement();
				constituentMap.put(repositoryVersionReference, 0);
			}
		}

		public virtual void addConstituents(RepositoryVersionReference reference, Sequence constituents)
		{
			object obj = constituentMap.get(reference);
			// Any int status, not only 0, can be replaced by a loaded list. A reference that
			// already holds a Sequence keeps it, and the call is ignored.
			if (obj == null || obj is int)
			{
				updatedRVRMap.put(reference, reference);
				constituentMap.put(reference, constituents);
				ForwardIterator forwardIterator = constituents.start();
				while (!forwardIterator.atEnd())
				{
					RepositoryVersionReference repositoryVersionReference = (RepositoryVersionReference) forwardIterator.nextElement();
					// Existing entries are not reset. For example, loading A with [B, C] when C is
					// already loaded leaves C's list and adds only B at 0.
					if (constituentMap.get(repositoryVersionReference) == null)
					{
						constituentMap.put(repositoryVersionReference, 0);
					}
				}
			}
		}

		public virtual void addSizeInBytes(RepositoryVersionReference reference, long sizeInBytes)
		{
			sizeMap.put(reference, sizeInBytes);
		}

		/// <summary>
		/// Merges another tree into this one without removing anything. A local 0 takes whatever
		/// the other tree holds. A local nonzero status yields only to a Sequence. A local Sequence
		/// is kept.
		/// </summary>
		public virtual void combine(ConstituentsTree tree)
		{
			ForwardIterator forwardIterator = tree.constituentMap.start();
			while (!forwardIterator.atEnd())
			{
				Pair pair = (Pair) forwardIterator.nextElement();
				RepositoryVersionReference repositoryVersionReference = (RepositoryVersionReference) pair.first;
				object obj = constituentMap.get(repositoryVersionReference);
				if (obj == null)
				{
					constituentMap.put(repositoryVersionReference, pair.second);
					if (pair.second is Sequence)
					{
						updatedRVRMap.put(repositoryVersionReference, repositoryVersionReference);
					}
				}
				else if (obj is int)
				{
					if (((int) obj).Equals(0))
					{
						constituentMap.put(repositoryVersionReference, pair.second);
						if (pair.second is Sequence)
						{
							updatedRVRMap.put(repositoryVersionReference, repositoryVersionReference);
						}
					}
					else if (pair.second is Sequence)
					{
						constituentMap.put(repositoryVersionReference, pair.second);
						updatedRVRMap.put(repositoryVersionReference, repositoryVersionReference);
					}
				}
			}
			ForwardIterator forwardIterator2 = tree.sizeMap.start();
			while (!forwardIterator2.atEnd())
			{
				Pair pair2 = (Pair) forwardIterator2.nextElement();
				RepositoryVersionReference repositoryVersionReference2 = (RepositoryVersionReference) pair2.first;
				// Sizes already recorded here win over the other tree's values.
				if (sizeMap.get(repositoryVersionReference2) == null)
				{
					sizeMap.put(repositoryVersionReference2, pair2.second);
				}
			}
		}

		/// <summary>
		/// Returns a new list for a loaded reference, the int status otherwise, or null for an
		/// unknown reference.
		/// </summary>
		public virtual object getConstituents(RepositoryVersionReference reference)
		{
			object obj = constituentMap.get(reference);
			if (obj is Sequence)
			{
				Sequence sequence = (Sequence) obj;
				SList sList = new SList();
				ForwardIterator forwardIterator = sequence.start();
				while (!forwardIterator.atEnd())
				{
					RepositoryVersionReference reference2 = (RepositoryVersionReference) forwardIterator.nextElement();
					RepositoryVersionReference repositoryVersionReference = (RepositoryVersionReference) updatedRVRMap.get(reference2);
					sList.add(repositoryVersionReference != null ? repositoryVersionReference : reference2);
				}
				return sList;
			}
			return obj;
		}

		public virtual long getSizeInBytes(RepositoryVersionReference reference)
		{
			object obj = sizeMap.get(reference);
			// The int 0 that setStatus stores is not a long, so this returns 0 for it as well.
			if (obj != null && obj is long)
			{
				return (long) obj;
			}
			return 0L;
		}

		public virtual Sequence getUnloadedReferencesForRepo(RepositoryIdentifier repoID)
		{
			SList sList = new SList();
			ForwardIterator forwardIterator = constituentMap.start();
			while (!forwardIterator.atEnd())
			{
				Pair pair = (Pair) forwardIterator.nextElement();
				RepositoryVersionReference repositoryVersionReference = (RepositoryVersionReference) pair.first;
				// Unlike UnloadedRepositoryIdentifiers, a RepositoryException thrown by the
				// identifier getter is not caught here.
				if (pair.second is int && ((int) pair.second).Equals(0) && repositoryVersionReference.RepositoryIdentifier.Equals(repoID))
				{
					sList.add(repositoryVersionReference);
				}
			}
			return sList;
		}

		/// <summary>
		/// Overwrites any existing value, including a loaded Sequence, and sets the size to 0.
		/// </summary>
		public virtual void setStatus(RepositoryVersionReference rvr, int status)
		{
			constituentMap.put(rvr, status);
			sizeMap.put(rvr, 0);
		}
	}
}
