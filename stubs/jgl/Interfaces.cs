// Stand-in for the Java container library com.objectspace.jgl, written from this program's call sites.
using System.Collections;

namespace com.objectspace.jgl
{
	/// <summary>Every container: enumerable (maps yield their values) and cloneable (shallow copy).</summary>
	public interface Container : IEnumerable, System.ICloneable
	{
		object add(object value);
		int size();
		bool isEmpty();
		void clear();
		ForwardIterator start();
		ForwardIterator finish();
		IEnumerator elements();
	}

	/// <summary>An ordered, indexable container.</summary>
	public interface Sequence : Container
	{
		object at(int index);
		void put(int index, object value);
		object front();
		object back();
		void pushBack(object value);
		void pushFront(object value);
		object popFront();
		object popBack();
		bool contains(object value);
		int remove(object value);
		void insert(int index, object value);
		int indexOf(object value);
		bool Equals(Sequence other);
	}

	/// <summary>Marker of sequences with constant-time indexing.</summary>
	public interface RandomAccess { }

	public interface Enumeration
	{
		bool hasMoreElements();
		object nextElement();
	}

	public interface Iterator
	{
		void advance();
	}

	public interface InputIterator : Iterator, Enumeration
	{
		bool atEnd();
		object get();
		bool isCompatibleWith(InputIterator other);
	}

	public interface OutputIterator : Iterator
	{
		void put(object value);
	}

	public interface ForwardIterator : InputIterator, OutputIterator { }

	public interface BidirectionalIterator : ForwardIterator
	{
		bool atBegin();
		void retreat();
	}

	public interface MapIterator : ForwardIterator
	{
		object key();
		object value();
	}

	public interface UnaryFunction { object execute(object value); }
	public interface BinaryFunction { object execute(object first, object second); }
	public interface UnaryPredicate { bool execute(object value); }
	public interface BinaryPredicate { bool execute(object first, object second); }

	public interface Observer { void update(Observable observable, object argument); }
	public interface Observable
	{
		void addObserver(Observer observer);
		void deleteObserver(Observer observer);
	}
}
