/*
 * A projected vertex pairs a topology vertex with its 2D point and figure. It links back to its
 * projected edge and tells whether it is an end point.
 */
using com.renvonix.geometry;
using com.renvonix.net;
using com.renvonix.topology;

namespace com.renvonix.drawing
{
	public interface IProjectedVertex : IProjectedObject, IRemote
	{
		FigureUV Figure
		{
			get;
		}

		PointUV Point
		{
			get;
		}

		IProjectedEdge ProjectedEdge
		{
			get;
		}

		IVertex Vertex
		{
			get;
		}

		bool EndPoint
		{
			get;
		}
	}
}
