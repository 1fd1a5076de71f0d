/*
 * Stores a growable multi-dimensional int array in one flat int[]: the first arrayAt slots hold
 * the dimension sizes, slot 0 being the current length of the first dimension, and the elements
 * follow in row-major order. The Length setter reallocates storage in multiples of growBy slices,
 * and remove shifts later slices down. Each public accessor locks the instance and uses getOffset
 * to check bounds and compute the flat index. Main exercises growth, shrinking and removal.
 */
using System;

namespace com.renvonix.utils
{
	
	public class IntMatrix
	{
		virtual public int Length
		{
			set
			{
				lock (this)
				{
					// Rounds the length up to a multiple of growBy, e.g. 11 with growBy 10 gives
					// 20 slices; 0 stays 0.
					int leastSlices = (value + growBy - 1) / growBy * growBy;
					// How many elements per slice
					int elementSize = 1;
					// One slice holds the product of all dimensions after the first, e.g. 3 for
					// dimensions {n, 3}.
					for (int i = 1; i < arrayAt; i++)
						elementSize *= dimensionsAndArray[i];
					// The dimension itself [1]  + 1 per unit allocated in last growth spurt
					int consolidated = arrayAt + (leastSlices * elementSize);
					if (dimensionsAndArray.Length != consolidated)
					{
						// Resize
						int[] lDimensionsAndArray = new int[consolidated];
						// When shrinking, only the leading part is copied and trailing slices are
						// dropped; when growing, the new slots start as zero.
						int len = System.Math.Min(consolidated, dimensionsAndArray.Length);
						System.Array.Copy(dimensionsAndArray, 0, lDimensionsAndArray, 0, len);
						dimensionsAndArray = lDimensionsAndArray;
					}
					// Keep the new logical size
					dimensionsAndArray[0] = value; // Keep the new logical size
				}
			}
			
		}
		
		public const int DEFAULT_GROW_BY = 10;
		
		private int growBy;
		private int arrayAt;
		private int[] dimensionsAndArray;
		
		/// <summary>
		/// growBy must be positive, since the Length setter divides by it; dimensions[0] becomes
		/// the initial length.
		/// </summary>
		public IntMatrix(int[] dimensions, int growBy)
		{
			this.arrayAt = dimensions.Length;
			this.growBy = growBy;
			this.dimensionsAndArray = new int[this.arrayAt];
			for (int it = 0; it < dimensions.Length; it++)
			{
				this.dimensionsAndArray[it] = dimensions[it];
			}
			// The header is copied first because the Length setter reads the dimension sizes to
			// size the element storage.
			this.Length = dimensions[0];
		}
		
		public IntMatrix(int[] dimensions):this(dimensions, DEFAULT_GROW_BY)
		{
		}
		
		[STAThread]
		public static void  Main(System.String[] args)
		{
			try
			{
				int testRange = 1000;
				IntMatrix testMatrix = new IntMatrix(new int[]{0, 3});
				System.Console.WriteLine("setLength (+) test...");
				for (int i = 0; i < testRange; i++)
				{
					System.Console.Write("i = " + i + "\r");
					// 3 dimensions are minimal requirement
					testMatrix.Length = i;
					for (int j = 0; j < testMatrix.length(); j++)
						for (int k = 0; k < 3; k++)
							testMatrix.at(j, k);
				}
				
				System.Console.WriteLine();
				System.Console.WriteLine("setLength (-) test...");
				for (int i = testRange - 1; i >= 0; i--)
				{
					System.Console.Write("i = " + i + " \r");
					testMatrix.Length = i;
					// 3 dimensions are minimal requirement
					for (int j = 0; j < testMatrix.length(); j++)
						for (int k = 0; k < 3; k++)
							testMatrix.at(j, k);
				}
				
				System.Console.WriteLine();
				System.Console.WriteLine("remove test...");
				testMatrix.Length = testRange;
				for (int i = 0; i < testRange; i++)
				{
					System.Console.Write("i = " + i + " \r");
					// 3 dimensions are minimal requirement
					testMatrix.remove(0);
					for (int j = 0; j < testMatrix.length(); j++)
						for (int k = 0; k < 3; k++)
							testMatrix.at(j, k);
				}
				System.Console.WriteLine();
			}
			catch (System.Exception e)
			{
				SupportClass.WriteStackTrace(e, Console.Error);
			}
		}
		
		public virtual int at(int[] indices)
		{
			lock (this)
			{
				int index = getOffset(indices);
				return dimensionsAndArray[index];
			}
		}
		
		public virtual int at(int index0)
		{
			lock (this)
			{
				int index = getOffset(new int[]{index0});
				return dimensionsAndArray[index];
			}
		}
		
		public virtual int at(int index0, int index1)
		{
			lock (this)
			{
				int index = getOffset(new int[]{index0, index1});
				return dimensionsAndArray[index];
			}
		}
		
		public virtual int at(int index0, int index1, int index2)
		{
			lock (this)
			{
				int index = getOffset(new int[]{index0, index1, index2});
				return dimensionsAndArray[index];
			}
		}
		
		public virtual int getDimension(int dimension)
		{
			lock (this)
			{
				if ((dimension < 0) || (dimension >= arrayAt))
				{
					throw new System.IndexOutOfRangeException("Valid range is (0.." + (arrayAt - 1) + ")");
				}
				return dimensionsAndArray[dimension];
			}
		}
		
		public virtual int length()
		{
			lock (this)
			{
				return dimensionsAndArray[0];
			}
		}
		
		public virtual int remove(int index0)
		{
			lock (this)
			{
				if ((index0 < 0) || (index0 >= dimensionsAndArray[0]))
				{
					throw new System.IndexOutOfRangeException("Valid range is (0.." + (dimensionsAndArray[0] - 1) + ")");
				}
				
				int multiplier = 1;
				for (int j = arrayAt - 1; j >= 1; j--)
				{
					multiplier *= dimensionsAndArray[j];
				}
				
				// For dimensions {5, 3}, removing slice 1 gives from = 2 + 3 = 5, to = 8 and len2
				// = (5 - 2) * 3 = 9, moving slices 2 to 4 down by one.
				int from = arrayAt + index0 * multiplier;
				int to = from + multiplier;
				
				int len2 = (dimensionsAndArray[0] - (index0 + 1)) * multiplier;
				
				System.Array.Copy(dimensionsAndArray, to, dimensionsAndArray, from, len2);
				// Capacity is unchanged, so the last slice keeps its old values; the new length is
				// returned.
				return --dimensionsAndArray[0];
			}
		}
		
		public virtual void  set(int[] indices, int value)
		{
			lock (this)
			{
				int index = getOffset(indices);
				dimensionsAndArray[index] = value;
			}
		}
		
		public virtual void  set(int index0, int value)
		{
			lock (this)
			{
				int index = getOffset(new int[]{index0});
				dimensionsAndArray[index] = value;
			}
		}
		
		public virtual void  set(int index0, int index1, int value)
		{
			lock (this)
			{
				int index = getOffset(new int[]{index0, index1});
				dimensionsAndArray[index] = value;
			}
		}
		
		public virtual void  set(int index0, int index1, int index2, int value)
		{
			lock (this)
			{
				int index = getOffset(new int[]{index0, index1, index2});
				dimensionsAndArray[index] = value;
			}
		}
		
		private int getOffset(int[] indices)
		{
			
			bool outOfRange = false;
			// A wrong number of indices is treated like an index outside its dimension.
			if (indices.Length != arrayAt)
				outOfRange = true;
			else
			{
				for (int j = 0; j < arrayAt; j++)
					if ((indices[j] < 0) || (indices[j] >= dimensionsAndArray[j]))
					{
						outOfRange = true;
					}
			}
			if (outOfRange == true)
			{
				System.Text.StringBuilder b = new System.Text.StringBuilder("Valid range is ");
				for (int j = 0; j < arrayAt; j++)
				{
					if (j > 0)
					{
						b.Append(",");
					}
					b.Append("(0..");
					b.Append(dimensionsAndArray[j] - 1);
					b.Append(")");
				}
				throw new System.IndexOutOfRangeException(b.ToString());
			}
			
			// The offset starts after the header; for dimensions {5, 3} and indices (2, 1) it is 2
			// + 1 * 1 + 2 * 3 = 9.
			int index = arrayAt;
			int multiplier = 1;
			for (int j = (arrayAt - 1); j >= 0; j--)
			{
				index += indices[j] * multiplier; // index += indices[j] * multiplier[j]
				multiplier *= dimensionsAndArray[j];
			}
			return index;
		}
	}
}
