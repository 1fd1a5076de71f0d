/*
 * An entity that annotations attach to by sub-figure ID. It returns a figure or a point for a
 * sub-figure and parameter, a default sub-figure, its extent, and its visibility under a clipper
 * set at a paper scale.
 */
using com.renvonix.geometry;
using com.objectspace.jgl;

namespace com.renvonix.engineering
{
	public interface IAssociativeEntity
	{
		FigureUV getAssociativeFigure(AssociativeSubFigureID targetFigureID);
		/// <summary>
		/// The sub-figure and parameter come back through ref, and they fit the other overload's
		/// arguments.
		/// </summary>
		PointUV getAssociativePoint(PointUV leaderTargetLocIndicatorUV, ref AssociativeSubFigureID targetFigureID, ref double targetParameter);
		PointUV getAssociativePoint(AssociativeSubFigureID targetFigureID, double targetParameter);
		AssociativeSubFigureID getDefaultAssociativeSubFigureID();
		ExtentUV getExtents();
		bool isVisible(Sequence clipperset, double paperSpaceScale);
	}
}
