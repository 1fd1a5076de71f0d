// Stand-in for the Java container library com.objectspace.jgl, written from this program's call sites.
using System;
using System.Collections.Generic;

namespace com.objectspace.jgl.adapters
{
	/// <summary>A Sequence over a raw array; get() hands back the (current) array.</summary>
	[Serializable]
	public abstract class ArrayAdapter<T> : SequenceBase<ArrayIterator>, Sequence, RandomAccess
	{
		protected T[] array;

		protected ArrayAdapter(T[] array) { this.array = array ?? new T[0]; }

		public virtual T[] get() { return array; }
		public override int size() { return array.Length; }
		public override object at(int index) { return array[index]; }
		public override void put(int index, object value) { array[index] = convert(value); }
		public override void clear() { array = new T[0]; }

		public override object Clone()
		{
			var copy = (ArrayAdapter<T>)MemberwiseClone();
			copy.array = (T[])array.Clone();
			return copy;
		}

		protected override void insertAt(int index, object value)
		{
			var list = new List<T>(array);
			list.Insert(index, convert(value));
			array = list.ToArray();
		}

		protected override object removeAt(int index)
		{
			var list = new List<T>(array);
			object o = list[index];
			list.RemoveAt(index);
			array = list.ToArray();
			return o;
		}

		private static T convert(object value)
		{
			return value is T t ? t : (T)Convert.ChangeType(value, typeof(T));
		}
	}

	[Serializable]
	public class FloatArray : ArrayAdapter<float>
	{
		public FloatArray() : base(null) { }
		public FloatArray(float[] array) : base(array) { }
		public virtual float floatAt(int index) { return array[index]; }
	}

	[Serializable]
	public class IntArray : ArrayAdapter<int>
	{
		public IntArray() : base(null) { }
		public IntArray(int[] array) : base(array) { }
		public virtual int intAt(int index) { return array[index]; }
	}

	[Serializable]
	public class DoubleArray : ArrayAdapter<double>
	{
		public DoubleArray() : base(null) { }
		public DoubleArray(double[] array) : base(array) { }
		public virtual double doubleAt(int index) { return array[index]; }
	}

	[Serializable]
	public class ObjectArray : ArrayAdapter<object>
	{
		public ObjectArray() : base(null) { }
		public ObjectArray(object[] array) : base(array) { }
	}

	/// <summary>Named by the program only in a using alias.</summary>
	[Serializable]
	public class JGLFloatArray : FloatArray
	{
		public JGLFloatArray(float[] array) : base(array) { }
	}

	/// <summary>Named by the program only in a using alias.</summary>
	[Serializable]
	public class JGLVectorPhysical : ObjectArray
	{
		public JGLVectorPhysical(object[] array) : base(array) { }
	}
}
