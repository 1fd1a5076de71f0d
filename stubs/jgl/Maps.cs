// Stand-in for the Java container library com.objectspace.jgl, written from this program's call sites.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

namespace com.objectspace.jgl
{
	/// <summary>
	/// Key/value container holding Pairs. add() keeps an existing key (unless duplicates are
	/// allowed) and returns its value; put() replaces. Enumerating a map yields its values;
	/// its iterators yield Pairs.
	/// </summary>
	[Serializable]
	public abstract class Map : Container
	{
		protected bool allowDuplicates;

		/// <summary>The stored pairs whose key equals key (the stored Pair objects, in order).</summary>
		internal abstract List<Pair> lookup(object key);
		internal abstract void insert(Pair pair);
		internal abstract List<Pair> removeKey(object key);
		/// <summary>All pairs, in iteration order.</summary>
		internal abstract List<Pair> pairs();
		public abstract int size();
		public abstract void clear();
		public abstract object Clone();

		public virtual bool isEmpty() { return size() == 0; }

		public virtual object get(object key)
		{
			var found = lookup(key);
			return found.Count == 0 ? null : found[0].second;
		}

		/// <summary>Replaces the value of key (or adds it); returns the old value or null.</summary>
		public virtual object put(object key, object value)
		{
			var found = lookup(key);
			if (found.Count == 0) { insert(new Pair(key, value)); return null; }
			object old = found[0].second;
			found[0].second = value;
			return old;
		}

		/// <summary>Adds key/value unless the key is present (and duplicates are not allowed): then returns its value.</summary>
		public virtual object add(object key, object value)
		{
			if (!allowDuplicates)
			{
				var found = lookup(key);
				if (found.Count > 0) return found[0].second;
			}
			insert(new Pair(key, value));
			return null;
		}

		/// <summary>Adds a Pair.</summary>
		public virtual object add(object pair)
		{
			var p = (Pair)pair;
			return add(p.first, p.second);
		}

		/// <summary>Removes every pair with key; returns the first removed value or null.</summary>
		public virtual object remove(object key)
		{
			var removed = removeKey(key);
			return removed.Count == 0 ? null : removed[0].second;
		}

		public virtual int count(object key) { return lookup(key).Count; }

		public virtual IEnumerator keys()
		{
			var list = pairs();
			var keys = new object[list.Count];
			for (int i = 0; i < keys.Length; i++) keys[i] = list[i].first;
			return keys.GetEnumerator();
		}

		/// <summary>The values, as they stand now.</summary>
		public virtual IEnumerator elements() { return values().GetEnumerator(); }

		/// <summary>The values stored under key.</summary>
		public virtual IEnumerator values(object key)
		{
			return lookup(key).ConvertAll(p => p.second).GetEnumerator();
		}

		private object[] values() { return pairs().ConvertAll(p => p.second).ToArray(); }

		public IEnumerator GetEnumerator() { return elements(); }

		public virtual HashMapIterator begin() { return SnapshotIterator.make<HashMapIterator>(this, pairs().ToArray(), 0); }
		/// <summary>Past the last pair; holds no snapshot, so loops that ask for end() each turn stay cheap.</summary>
		public virtual HashMapIterator end() { return SnapshotIterator.make<HashMapIterator>(this, new object[0], size()); }
		public virtual ForwardIterator start() { return begin(); }
		public virtual ForwardIterator finish() { return end(); }

		/// <summary>Iterator at the first pair with key, or end().</summary>
		public virtual HashMapIterator find(object key)
		{
			var all = pairs();
			var found = lookup(key);
			int at = found.Count == 0 ? all.Count : all.IndexOf(found[0]);
			return SnapshotIterator.make<HashMapIterator>(this, all.ToArray(), at < 0 ? all.Count : at);
		}

		public override string ToString()
		{
			var sb = new StringBuilder(GetType().Name).Append("( ");
			var all = pairs();
			for (int i = 0; i < all.Count; i++) sb.Append(i == 0 ? "" : ", ").Append(all[i]);
			return sb.Append(" )").ToString();
		}
	}

	/// <summary>Hash table keyed by Equals/GetHashCode (or by an equality predicate).</summary>
	[Serializable]
	public class HashMap : Map
	{
		private Dictionary<object, List<Pair>> table;
		private int entries;

		public HashMap() : this(null, false) { }
		public HashMap(bool allowDuplicates) : this(null, allowDuplicates) { }
		public HashMap(BinaryPredicate keyEquals) : this(keyEquals, false) { }

		public HashMap(BinaryPredicate keyEquals, bool allowDuplicates)
		{
			this.allowDuplicates = allowDuplicates;
			table = new Dictionary<object, List<Pair>>(new KeyComparer(keyEquals));
		}

		private static object slot(object key) { return key ?? NullKey.Value; }

		internal override List<Pair> lookup(object key)
		{
			List<Pair> found;
			return table.TryGetValue(slot(key), out found) ? found : new List<Pair>();
		}

		internal override void insert(Pair pair)
		{
			List<Pair> found;
			if (!table.TryGetValue(slot(pair.first), out found)) table[slot(pair.first)] = found = new List<Pair>(1);
			found.Add(pair);
			entries++;
		}

		internal override List<Pair> removeKey(object key)
		{
			List<Pair> found;
			if (!table.TryGetValue(slot(key), out found)) return new List<Pair>();
			table.Remove(slot(key));
			entries -= found.Count;
			return found;
		}

		internal override List<Pair> pairs()
		{
			var all = new List<Pair>(entries);
			foreach (var list in table.Values) all.AddRange(list);
			return all;
		}

		public override int size() { return entries; }
		public override void clear() { table.Clear(); entries = 0; }

		/// <summary>Shallow copy: new pairs holding the same keys and values.</summary>
		public override object Clone()
		{
			var copy = (HashMap)MemberwiseClone();
			copy.table = new Dictionary<object, List<Pair>>(table.Comparer);
			foreach (var e in table) copy.table[e.Key] = e.Value.ConvertAll(p => new Pair(p));
			return copy;
		}
	}

	/// <summary>Map kept sorted by key with a "precedes" predicate.</summary>
	[Serializable]
	public class OrderedMap : Map
	{
		private List<Pair> list = new List<Pair>();
		private BinaryPredicate less;

		public OrderedMap() : this(new NaturalLess(), false) { }
		public OrderedMap(bool allowDuplicates) : this(new NaturalLess(), allowDuplicates) { }
		public OrderedMap(BinaryPredicate comparator) : this(comparator, false) { }

		public OrderedMap(BinaryPredicate comparator, bool allowDuplicates)
		{
			less = comparator;
			this.allowDuplicates = allowDuplicates;
		}

		/// <summary>First index whose key does not precede key (upper: whose key key precedes).</summary>
		private int bound(object key, bool upper)
		{
			int lo = 0, hi = list.Count;
			while (lo < hi)
			{
				int mid = (lo + hi) / 2;
				bool right = upper ? !less.execute(key, list[mid].first) : less.execute(list[mid].first, key);
				if (right) lo = mid + 1; else hi = mid;
			}
			return lo;
		}

		internal override List<Pair> lookup(object key)
		{
			int lo = bound(key, false);
			return list.GetRange(lo, bound(key, true) - lo);
		}

		internal override void insert(Pair pair) { list.Insert(bound(pair.first, true), pair); }

		internal override List<Pair> removeKey(object key)
		{
			int lo = bound(key, false);
			var found = list.GetRange(lo, bound(key, true) - lo);
			list.RemoveRange(lo, found.Count);
			return found;
		}

		internal override List<Pair> pairs() { return new List<Pair>(list); }
		public override int size() { return list.Count; }
		public override void clear() { list.Clear(); }

		public override object Clone()
		{
			var copy = (OrderedMap)MemberwiseClone();
			copy.list = list.ConvertAll(p => new Pair(p));
			return copy;
		}
	}
}
