/*
 * A drawing view vertex, given as a 2D point, its node and its view.
 */
using com.renvonix.geometry;
using com.renvonix.net;

namespace com.renvonix.drawing
{
	public interface IViewVertex : IRemote
	{
		PointUV Point
		{
			get;
		}

		NodeUV Node
		{
			get;
		}

		IDrawingView View
		{
			get;
		}
	}
}
