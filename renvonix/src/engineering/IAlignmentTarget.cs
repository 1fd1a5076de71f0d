/*
 * Supplies alignment data for an object. It gives vertical and horizontal boundary and center
 * values as sequences, boundary and center points, its extent and a start-to-end axis.
 */
using com.renvonix.drawing;
using com.renvonix.geometry;
using com.renvonix.utils;
using com.objectspace.jgl;

namespace com.renvonix.engineering
{
	public interface IAlignmentTarget
	{
		Sequence VerticalBoundaryValues { get; }

		Sequence HorizontalBoundaryValues { get; }

		Sequence VerticalCenterValues { get; }

		Sequence HorizontalCenterValues { get; }

		Array BoundaryPoints { get; }

		Array CenterPoints { get; }

		ExtentUV AlignExtentUV { get; }

		AxisUV StartEndAxis { get; }
	}
}
