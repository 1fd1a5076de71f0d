// Stand-in for the Java container library com.objectspace.jgl, written from this program's call sites.
using System;

namespace com.objectspace.jgl
{
	/// <summary>
	/// An iterator standing at an index of its owner. Two iterators are equal when they belong to the
	/// same owner and stand at the same position (all positions past the end count as one).
	/// </summary>
	[Serializable]
	public abstract class PositionIterator : BidirectionalIterator, Enumeration, ICloneable
	{
		internal object owner;
		internal int pos;

		protected abstract int count();
		protected abstract object item(int i);

		public virtual bool atEnd() { return pos >= count(); }
		public virtual bool atBegin() { return pos <= 0; }
		public virtual bool hasMoreElements() { return !atEnd(); }
		public virtual void advance() { pos++; }
		public virtual void advance(int n) { pos += n; }
		public virtual void retreat() { pos--; }
		public virtual object get() { return item(pos); }
		public virtual void put(object value) { throw new NotSupportedException(GetType().Name + ".put"); }
		public virtual int index() { return pos; }
		/// <summary>How many steps lie from this iterator to other.</summary>
		public virtual int distance(PositionIterator other) { return other.pos - pos; }

		public virtual object nextElement()
		{
			object o = get();
			pos++;
			return o;
		}

		public virtual bool isCompatibleWith(InputIterator other)
		{
			return other is PositionIterator p && ReferenceEquals(p.owner, owner);
		}

		public virtual object Clone() { return MemberwiseClone(); }

		public override bool Equals(object obj)
		{
			return obj is PositionIterator p && ReferenceEquals(p.owner, owner)
				&& (p.pos == pos || (p.atEnd() && atEnd()));
		}

		public override int GetHashCode() { return owner == null ? 0 : owner.GetHashCode(); }

		public static bool operator ==(PositionIterator a, PositionIterator b)
		{
			return ReferenceEquals(a, null) ? ReferenceEquals(b, null) : a.Equals(b);
		}

		public static bool operator !=(PositionIterator a, PositionIterator b) { return !(a == b); }
	}

	/// <summary>Iterator over a Sequence; it reads and writes the live sequence.</summary>
	[Serializable]
	public class SequenceIterator : PositionIterator
	{
		protected Sequence sequence { get { return (Sequence)owner; } }
		protected override int count() { return sequence.size(); }
		protected override object item(int i) { return sequence.at(i); }
		public override void put(object value) { sequence.put(pos, value); }
	}

	[Serializable] public class ArrayIterator : SequenceIterator { }
	[Serializable] public class SListIterator : SequenceIterator { }
	[Serializable] public class DListIterator : SequenceIterator { }
	[Serializable] public class DequeIterator : SequenceIterator { }

	/// <summary>Iterator over the elements a set or map held when the iterator was made.</summary>
	[Serializable]
	public class SnapshotIterator : PositionIterator
	{
		internal object[] items;

		internal static T make<T>(object owner, object[] items, int pos) where T : SnapshotIterator, new()
		{
			return new T { owner = owner, items = items, pos = pos };
		}

		protected override int count() { return items.Length; }
		protected override object item(int i) { return items[i]; }
	}

	[Serializable] public class SetIterator : SnapshotIterator { }

	/// <summary>Iterator over the Pairs of a map.</summary>
	[Serializable]
	public class HashMapIterator : SnapshotIterator, MapIterator
	{
		public virtual object key() { return ((Pair)get()).first; }
		public virtual object value() { return ((Pair)get()).second; }
		public override void put(object value) { ((Pair)get()).second = value; }
	}
}
