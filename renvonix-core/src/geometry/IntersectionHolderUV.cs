/*
 * Holds a sequence of IntersectionTriplet records and offers column views of it. Each view walks
 * the triplets in stored order with a forward iterator and collects one field into a new array:
 * the intersection point, the first index or the first parameter. Position i in every view
 * therefore refers to the same triplet. Triplets returns the held sequence itself rather than a
 * copy.
 */
namespace com.renvonix.geometry
{
	using System;
	using Array = com.objectspace.jgl.Array;
	using ForwardIterator = com.objectspace.jgl.ForwardIterator;
	using Sequence = com.objectspace.jgl.Sequence;

	[Serializable]
	public class IntersectionHolderUV
	{
		virtual public Sequence Intersections
		{
			get
			{
				Array points = new Array();
				ForwardIterator fIt = intersectionTriplets.start();
				while (!fIt.atEnd())
				{
					IntersectionTriplet triplet = (IntersectionTriplet)fIt.@get();
					// Intersection builds a new PointUV for each triplet, so changing a returned
					// point leaves the stored triplet as it was.
					points.add(triplet.Intersection);
					fIt.advance();
				}
				return (Sequence) points.Clone();
			}
		}

		virtual public Sequence Indexes
		{
			get
			{
				Array indexes = new Array();
				ForwardIterator fIt = intersectionTriplets.start();
				while (!fIt.atEnd())
				{
					IntersectionTriplet triplet = (IntersectionTriplet)fIt.@get();
					indexes.add(triplet.FirstIndex);
					fIt.advance();
				}
				return (Sequence) indexes.Clone();
			}
		}

		virtual public Sequence Parameters
		{
			get
			{
				Array parameters = new Array();
				ForwardIterator fIt = intersectionTriplets.start();
				while (!fIt.atEnd())
				{
					IntersectionTriplet triplet = (IntersectionTriplet)fIt.@get();
					parameters.add(triplet.FirstParameter);
					fIt.advance();
				}
				return (Sequence) parameters.Clone();
			}
		}

		virtual public Sequence Triplets
		{
			get
			{
				return intersectionTriplets;
			}
		}

		private Sequence intersectionTriplets;

		public IntersectionHolderUV()
		{
			intersectionTriplets = new Array();
		}

		/// <summary>
		/// The holder keeps a clone of the supplied sequence rather than the caller's instance. The
		/// argument must implement ICloneable, or the cast throws.
		/// </summary>
		public IntersectionHolderUV(Sequence triplets)
		{
			intersectionTriplets = new Array();
			intersectionTriplets = (Sequence) ((ICloneable) triplets).Clone();
		}
	}
}
