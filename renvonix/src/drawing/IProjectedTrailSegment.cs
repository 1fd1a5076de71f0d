/*
 * Projected drawing object whose only addition to the base contract is its 2D figure.
 */
using com.renvonix.geometry;
using com.renvonix.net;
using com.renvonix.topology;

namespace com.renvonix.drawing
{
	public interface IProjectedTrailSegment : IProjectedObject, IRemote
	{
		FigureUV Figure
		{
			get;
		}
	}
}
