/*
 * Read-only holder pairing a Pair with an index and a parameter. The one-argument constructor sets
 * both to −1 from private constants that match TrimConstants' defaults.
 */
namespace com.renvonix.engineering
{
	using System;
	using com.objectspace.jgl;

	public class TrimIteratorTriplet
	{
		public virtual int Index
		{
			get
			{
				return index;
			}
			
		}

		public virtual Pair Pair
		{
			get
			{
				return pair;
			}
			
		}

		public virtual double Parameter
		{
			get
			{
				return parameter;
			}
			
		}
		private const int DEFAULT_INDEX = - 1;
		private const double DEFAULT_PARAMETER = - 1;

		private Pair pair;
		private double parameter;
		private int index;


		public TrimIteratorTriplet(Pair pair):this(pair, DEFAULT_INDEX, DEFAULT_PARAMETER)
		{
		}

		public TrimIteratorTriplet(Pair pair, int index, double parameter)
		{
			this.index = index;
			this.parameter = parameter;
			this.pair = pair;
		}
	}
}
