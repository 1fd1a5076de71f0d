using System;
namespace com.renvonix.constraint{
	/// <summary>
	/// Both interfaces are listed, though the B-spline one already extends IReferenceFigureXYZ.
	/// </summary>
	public interface IReferenceInterpolatedBSplineCurveXYZ:
		IReferenceBSplineCurveXYZ,
		IReferenceFigureXYZ
	{
		// Nullable doubles are Magnitudes
		/// <summary>
		///		Array of doubles which parametrically represents the 
		/// interpolated points in an ordered array of doubles.
		///	The coordinates are ordered such that for each sequential
		///	set of 3 coordinates, you have the x, y, z coordinates of every 
		///	interpolation point. The magnitude of this array is equal to
		///	3 * (number of interpolation points).
		///	</summary>
		double[] InterpolatedCoords{get;}
		/// <summary>
		/// These are the point figures behind InterpolatedCoords, in the same order.
		/// </summary>
		objectspace.jgl.Sequence InterpolatedReferencePoints{get;}
		/// <summary>
		/// A null magnitude means no end magnitude is given.
		/// </summary>
		double? MagnitudeAtStart{get;}
		double? MagnitudeAtEnd{get;}
		}
	
} // namespace com.renvonix.constraint
