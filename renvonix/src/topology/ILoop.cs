/*
 * Declares a face's loop, with its owning face, edge references, edges and an outer-loop flag.
 */
namespace com.renvonix.topology
{
	using com.objectspace.jgl;
	using com.renvonix.design;
	using com.renvonix.geometry;
	using com.renvonix.net;



	public interface ILoop : ITopologyObject
	{
		IFace Face {get;}
		Sequence EdgeReferences {get;}
		Sequence Edges {get;}
		bool Outer {get;}

	}

}
