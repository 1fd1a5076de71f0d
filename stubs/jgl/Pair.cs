// Stand-in for the Java container library com.objectspace.jgl, written from this program's call sites.
using System;
using System.Collections.Generic;

namespace com.objectspace.jgl
{
	/// <summary>Two mutable values; map iterators yield these (first = key, second = value).</summary>
	[Serializable]
	public class Pair : ICloneable
	{
		public object first;
		public object second;

		public Pair() { }
		public Pair(object first, object second) { this.first = first; this.second = second; }
		public Pair(Pair pair) : this(pair.first, pair.second) { }

		public virtual object Clone() { return new Pair(this); }

		public override bool Equals(object obj)
		{
			return obj is Pair p && object.Equals(first, p.first) && object.Equals(second, p.second);
		}

		public override int GetHashCode()
		{
			return (first == null ? 0 : first.GetHashCode()) ^ (second == null ? 0 : second.GetHashCode());
		}

		public override string ToString() { return "Pair( " + first + ", " + second + " )"; }
	}

	/// <summary>Orderings used by the sorted containers and Sorting.</summary>
	[Serializable]
	internal class NaturalLess : BinaryPredicate
	{
		public bool execute(object a, object b) { return compare(a, b) < 0; }

		internal static int compare(object a, object b)
		{
			if (a is string sa && b is string sb) return string.CompareOrdinal(sa, sb);
			if (a is IComparable ca && b != null && a.GetType() == b.GetType()) return ca.CompareTo(b);
			if (a == null || b == null) return a == null ? (b == null ? 0 : -1) : 1;
			return a.GetHashCode().CompareTo(b.GetHashCode());
		}

		/// <summary>Comparison from a "precedes" predicate: equal when neither precedes the other.</summary>
		internal static Comparison<object> of(BinaryPredicate less)
		{
			return (a, b) => less.execute(a, b) ? -1 : less.execute(b, a) ? 1 : 0;
		}
	}

	/// <summary>Key equality: Equals/GetHashCode, or a caller's equality predicate (then hashing is not used).</summary>
	[Serializable]
	internal class KeyComparer : IEqualityComparer<object>
	{
		private readonly BinaryPredicate equal;
		internal KeyComparer(BinaryPredicate equal) { this.equal = equal; }
		public new bool Equals(object a, object b)
		{
			if (equal == null || a is NullKey || b is NullKey) return object.Equals(a, b);
			return equal.execute(a, b);
		}
		public int GetHashCode(object o) { return equal == null ? o.GetHashCode() : 0; }
	}

	/// <summary>Stands for a null key inside a hash table.</summary>
	[Serializable]
	internal sealed class NullKey
	{
		internal static readonly NullKey Value = new NullKey();
		public override bool Equals(object obj) { return obj is NullKey; }
		public override int GetHashCode() { return 0; }
	}
}
