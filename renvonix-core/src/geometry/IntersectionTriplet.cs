/*
 * Record of one intersection in UV space: the point, an index and a parameter for each of two
 * curves, and a case code. There are no setters. The shorter constructors chain to the full one,
 * filling the unused slots with -1 and choosing INTERSECTION_NONE_SPLINE or
 * INTERSECTION_SINGLE_SPLINE.
 */
using System;

namespace com.renvonix.geometry
{

	[Serializable]
	public class IntersectionTriplet
	{
		/// <summary>
		/// Returns a new point each time, so callers cannot alter the stored one.
		/// </summary>
		virtual public PointUV Intersection
		{
			get
			{
				return new PointUV(point.u, point.v);
			}
		}

		virtual public int FirstIndex
		{
			get
			{
				return index1;
			}
		}

		virtual public double FirstParameter
		{
			get
			{
				return parameter1;
			}
		}

		virtual public int SecondIndex
		{
			get
			{
				return index2;
			}
		}

		virtual public double SecondParameter
		{
			get
			{
				return parameter2;
			}
		}

		virtual public int CaseNumber
		{
			get
			{
				return caseNumber;
			}
		}

		public const int INTERSECTION_NONE_SPLINE = 0;
		public const int INTERSECTION_SINGLE_SPLINE = 1;
		public const int INTERSECTION_BOTH_SPLINES = 2;
		/// <summary>
		/// -1 marks an index or parameter slot that does not apply.
		/// </summary>
		public const int DEFAULT_INDEX = -1;
		public const double DEFAULT_PARAMETER = -1;
		private PointUV point;
		private double parameter1;
		private double parameter2;
		private int caseNumber;
		private int index1;
		private int index2;

		/// <summary>
		/// Point only; both slots take the defaults and the case is INTERSECTION_NONE_SPLINE.
		/// </summary>
		public IntersectionTriplet(PointUV point) : this(point, DEFAULT_INDEX, DEFAULT_PARAMETER, DEFAULT_INDEX, DEFAULT_PARAMETER, INTERSECTION_NONE_SPLINE)
		{
		}

		/// <summary>
		/// One index and parameter; the second slot takes the defaults and the case is
		/// INTERSECTION_SINGLE_SPLINE.
		/// </summary>
		public IntersectionTriplet(PointUV point, int index, double parameter) : this(point, index, parameter, DEFAULT_INDEX, DEFAULT_PARAMETER, INTERSECTION_SINGLE_SPLINE)
		{
		}

		/// <summary>
		/// Full form. caseNumber is stored as given and is not checked against which slots are
		/// filled.
		/// </summary>
		public IntersectionTriplet(PointUV point, int index1, double parameter1, int index2, double parameter2, int caseNumber)
		{
			this.index1 = index1;
			this.index2 = index2;
			this.parameter1 = parameter1;
			this.parameter2 = parameter2;
			this.point = point;
			this.caseNumber = caseNumber;
		}
	}
}
