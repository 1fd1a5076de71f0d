// Stand-in for the Java container library com.objectspace.jgl, written from this program's call sites.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

namespace com.objectspace.jgl
{
	/// <summary>
	/// Everything a sequence does, built on six storage operations. TIter is the iterator type that
	/// begin()/end()/find() hand out.
	/// </summary>
	[Serializable]
	public abstract class SequenceBase<TIter> : Container where TIter : SequenceIterator, new()
	{
		public abstract int size();
		public abstract object at(int index);
		public abstract void put(int index, object value);
		public abstract void clear();
		public abstract object Clone();
		protected abstract void insertAt(int index, object value);
		protected abstract object removeAt(int index);

		public virtual object add(object value) { insertAt(size(), value); return null; }
		public virtual bool isEmpty() { return size() == 0; }
		public virtual object front() { return at(0); }
		public virtual object back() { return at(size() - 1); }
		public virtual void pushBack(object value) { insertAt(size(), value); }
		public virtual void pushFront(object value) { insertAt(0, value); }
		public virtual object popFront() { return removeAt(0); }
		public virtual object popBack() { return removeAt(size() - 1); }
		public virtual void insert(int index, object value) { insertAt(index, value); }
		public virtual bool contains(object value) { return indexOf(value) >= 0; }

		public virtual int indexOf(object value)
		{
			int n = size();
			for (int i = 0; i < n; i++)
				if (object.Equals(at(i), value)) return i;
			return -1;
		}

		/// <summary>Removes every element equal to value; returns how many went.</summary>
		public virtual int remove(object value)
		{
			int removed = 0;
			for (int i = size() - 1; i >= 0; i--)
				if (object.Equals(at(i), value)) { removeAt(i); removed++; }
			return removed;
		}

		/// <summary>Removes the element at index and returns it.</summary>
		public virtual object remove(int index) { return removeAt(index); }

		public virtual object remove(SequenceIterator position) { return removeAt(position.pos); }

		public virtual void insert(SequenceIterator position, object value) { insertAt(position.pos, value); }

		/// <summary>Inserts the elements from first up to (not including) last before position.</summary>
		public virtual void insert(SequenceIterator position, SequenceIterator first, SequenceIterator last)
		{
			var values = new List<object>();
			for (var it = (SequenceIterator)first.Clone(); !it.Equals(last) && !it.atEnd(); it.advance())
				values.Add(it.get());
			int at = position.pos;
			foreach (object v in values) insertAt(at++, v);
		}

		public virtual TIter begin() { return iteratorAt(0); }
		public virtual TIter end() { return iteratorAt(size()); }
		public virtual TIter find(object value) { int i = indexOf(value); return iteratorAt(i < 0 ? size() : i); }
		public virtual ForwardIterator start() { return begin(); }
		public virtual ForwardIterator finish() { return end(); }
		protected TIter iteratorAt(int i) { return new TIter { owner = this, pos = i }; }

		/// <summary>Live enumeration by index: safe while the sequence changes.</summary>
		public virtual IEnumerator elements()
		{
			for (int i = 0; i < size(); i++) yield return at(i);
		}

		public IEnumerator GetEnumerator() { return elements(); }

		/// <summary>Copies the elements into a pre-sized (typed) array.</summary>
		public virtual void copyTo(System.Array destination)
		{
			int n = Math.Min(size(), destination.Length);
			for (int i = 0; i < n; i++) destination.SetValue(at(i), i);
		}

		public virtual bool Equals(Sequence other)
		{
			if (other == null || other.size() != size()) return false;
			for (int i = 0; i < size(); i++)
				if (!object.Equals(at(i), other.at(i))) return false;
			return true;
		}

		/// <summary>Element-wise comparison with another sequence.</summary>
		public virtual bool equals(object other) { return other is Sequence s && Equals(s); }

		public override string ToString()
		{
			var sb = new StringBuilder(GetType().Name).Append("( ");
			for (int i = 0; i < size(); i++) sb.Append(i == 0 ? "" : ", ").Append(at(i));
			return sb.Append(" )").ToString();
		}
	}

	/// <summary>A sequence stored in a growable list.</summary>
	[Serializable]
	public abstract class ListSequence<TIter> : SequenceBase<TIter> where TIter : SequenceIterator, new()
	{
		protected List<object> items = new List<object>();

		public override int size() { return items.Count; }
		public override object at(int index) { return items[index]; }
		public override void put(int index, object value) { items[index] = value; }
		public override void clear() { items.Clear(); }
		protected override void insertAt(int index, object value) { items.Insert(index, value); }

		protected override object removeAt(int index)
		{
			object o = items[index];
			items.RemoveAt(index);
			return o;
		}

		/// <summary>Shallow copy: a new container holding the same elements.</summary>
		public override object Clone()
		{
			var copy = (ListSequence<TIter>)MemberwiseClone();
			copy.items = new List<object>(items);
			return copy;
		}
	}

	/// <summary>Growable vector.</summary>
	[Serializable]
	public class Array : ListSequence<ArrayIterator>, Sequence, RandomAccess
	{
		public Array() { }

		/// <summary>n empty (null) slots, to be filled with put.</summary>
		public Array(int size) : this(size, null) { }

		public Array(int size, object value)
		{
			for (int i = 0; i < size; i++) items.Add(value);
		}

		public Array(Array array) { items.AddRange(array.items); }

		public Array(params object[] values)
		{
			if (values != null) items.AddRange(values);
		}

		public virtual void trimToSize() { items.TrimExcess(); }
	}

	/// <summary>Singly linked list (kept as a list; iterators are positions).</summary>
	[Serializable]
	public class SList : ListSequence<SListIterator>, Sequence
	{
		public SList() { }
	}

	/// <summary>Doubly linked list (kept as a list; iterators are positions).</summary>
	[Serializable]
	public class DList : ListSequence<DListIterator>, Sequence
	{
		public DList() { }
	}

	[Serializable]
	public class Deque : ListSequence<DequeIterator>, Sequence, RandomAccess
	{
		public Deque() { }
	}

	/// <summary>Last in, first out.</summary>
	[Serializable]
	public class Stack : ListSequence<SequenceIterator>
	{
		public virtual void push(object value) { pushBack(value); }
		public virtual object pop() { return popBack(); }
		public virtual object top() { return back(); }
	}

	/// <summary>First in, first out.</summary>
	[Serializable]
	public class Queue : ListSequence<SequenceIterator>
	{
		public virtual void push(object value) { pushBack(value); }
		public virtual object pop() { return popFront(); }
	}
}
