/*
 * Declares one use of an edge within a loop, with its partner use and a reversal flag.
 */
namespace com.renvonix.topology
{
	using com.renvonix.geometry;
	using com.renvonix.net;



	public interface IEdgeReference : ITopologyObject
	{
		IEdge Edge {get;}
		ILoop Loop {get;}
		IEdgeReference Partner {get;}
		IParametricCurve ParametricCurve {get;}
		bool Reversed {get;}

	}

}
