// Stand-in for the Java container library com.objectspace.jgl, written from this program's call sites.
using System;
using System.Collections;

namespace com.objectspace.jgl
{
	/// <summary>
	/// A set, kept as a map from each element to itself. add() returns null when the element went
	/// in, else the element already held.
	/// </summary>
	[Serializable]
	public abstract class Set : Container
	{
		protected Map map;

		public virtual object add(object value) { return map.add(value, value); }
		/// <summary>The held element equal to value, or null.</summary>
		public virtual object get(object value) { return map.get(value); }
		/// <summary>Replaces an equal element (or adds); returns the one replaced or null.</summary>
		public virtual object put(object value)
		{
			object old = map.remove(value);
			map.add(value, value);
			return old;
		}
		/// <summary>Removes every element equal to value; returns how many went.</summary>
		public virtual int remove(object value) { return map.removeKey(value).Count; }
		public virtual bool contains(object value) { return map.count(value) > 0; }
		public virtual int count(object value) { return map.count(value); }
		public virtual int size() { return map.size(); }
		public virtual bool isEmpty() { return map.isEmpty(); }
		public virtual void clear() { map.clear(); }
		public virtual IEnumerator elements() { return map.elements(); }
		public IEnumerator GetEnumerator() { return elements(); }

		public virtual SetIterator begin() { return SnapshotIterator.make<SetIterator>(this, map.pairs().ConvertAll(p => p.second).ToArray(), 0); }
		/// <summary>Past the last element; holds no snapshot.</summary>
		public virtual SetIterator end() { return SnapshotIterator.make<SetIterator>(this, new object[0], size()); }
		public virtual ForwardIterator start() { return begin(); }

		/// <summary>Iterator at the first element equal to value, or end().</summary>
		public virtual SetIterator find(object value)
		{
			var all = map.pairs();
			var found = map.lookup(value);
			int at = found.Count == 0 ? all.Count : all.IndexOf(found[0]);
			return SnapshotIterator.make<SetIterator>(this, all.ConvertAll(p => p.second).ToArray(), at < 0 ? all.Count : at);
		}
		public virtual ForwardIterator finish() { return end(); }

		public virtual object Clone()
		{
			var copy = (Set)MemberwiseClone();
			copy.map = (Map)map.Clone();
			return copy;
		}

		public override string ToString()
		{
			var values = map.pairs().ConvertAll(p => p.second == null ? "" : p.second.ToString());
			return GetType().Name + "( " + string.Join(", ", values) + " )";
		}
	}

	[Serializable]
	public class HashSet : Set
	{
		public HashSet() : this(false) { }
		public HashSet(bool allowDuplicates) { map = new HashMap(allowDuplicates); }
		public HashSet(BinaryPredicate equals, bool allowDuplicates) { map = new HashMap(equals, allowDuplicates); }
	}

	/// <summary>Set kept sorted with a "precedes" predicate.</summary>
	[Serializable]
	public class OrderedSet : Set
	{
		public OrderedSet() : this(new NaturalLess(), false) { }
		public OrderedSet(bool allowDuplicates) : this(new NaturalLess(), allowDuplicates) { }
		public OrderedSet(BinaryPredicate comparator) : this(comparator, false) { }
		public OrderedSet(BinaryPredicate comparator, bool allowDuplicates) { map = new OrderedMap(comparator, allowDuplicates); }
	}
}
