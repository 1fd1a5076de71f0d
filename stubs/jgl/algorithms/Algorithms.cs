// Stand-in for the Java container library com.objectspace.jgl, written from this program's call sites.
using System;
using System.Collections.Generic;
using System.Linq;

namespace com.objectspace.jgl.algorithms
{
	/// <summary>What the algorithms walk: a container's iterator elements (Pairs for maps).</summary>
	internal static class Walk
	{
		internal static List<object> all(Container c)
		{
			var list = new List<object>();
			for (var it = c.start(); !it.atEnd(); it.advance()) list.Add(it.get());
			return list;
		}
	}

	public static class Copying
	{
		/// <summary>Appends source's elements to destination.</summary>
		public static void copy(Container source, Container destination)
		{
			foreach (object o in Walk.all(source)) destination.add(o);
		}
	}

	public static class Sorting
	{
		/// <summary>Stable in-place sort; comparator is true when its first argument precedes the second.</summary>
		public static void sort(Sequence sequence, BinaryPredicate comparator)
		{
			sortBy(sequence, Comparer<object>.Create(NaturalLessOf(comparator)));
		}

		/// <summary>Natural order (strings ordinal, IComparable otherwise).</summary>
		public static void sort(Sequence sequence) { sort(sequence, null); }

		private static Comparison<object> NaturalLessOf(BinaryPredicate comparator)
		{
			if (comparator == null) comparator = new NaturalLess();
			return NaturalLess.of(comparator);
		}

		private static void sortBy(Sequence sequence, IComparer<object> comparer)
		{
			var sorted = Walk.all(sequence).OrderBy(o => o, comparer).ToList();
			for (int i = 0; i < sorted.Count; i++) sequence.put(i, sorted[i]);
		}
	}

	public static class Reversing
	{
		public static void reverse(Sequence sequence)
		{
			for (int i = 0, j = sequence.size() - 1; i < j; i++, j--)
			{
				object o = sequence.at(i);
				sequence.put(i, sequence.at(j));
				sequence.put(j, o);
			}
		}

		/// <summary>Appends source's elements to destination, last first.</summary>
		public static void reverseCopy(Sequence source, Sequence destination)
		{
			for (int i = source.size() - 1; i >= 0; i--) destination.add(source.at(i));
		}
	}

	public static class Applying
	{
		public static void forEach(Container container, UnaryFunction function)
		{
			foreach (object o in Walk.all(container)) function.execute(o);
		}

		/// <summary>Folds: value = function.execute(value, element), starting with initial.</summary>
		public static object inject(Container container, object initial, BinaryFunction function)
		{
			object value = initial;
			foreach (object o in Walk.all(container)) value = function.execute(value, o);
			return value;
		}
	}

	public static class Finding
	{
		/// <summary>The first element the predicate accepts, or null.</summary>
		public static object detect(Container container, UnaryPredicate predicate)
		{
			foreach (object o in Walk.all(container))
				if (predicate.execute(o)) return o;
			return null;
		}
	}

	public static class Transforming
	{
		/// <summary>A new Array of function's results for each element.</summary>
		public static Sequence collect(Container container, UnaryFunction function)
		{
			var result = new Array();
			foreach (object o in Walk.all(container)) result.add(function.execute(o));
			return result;
		}
	}
}
