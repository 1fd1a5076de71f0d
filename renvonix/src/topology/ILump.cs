/*
 * Declares a lump that exposes its shells, faces and edges as Sequences.
 */
namespace com.renvonix.topology
{
	using com.objectspace.jgl;
	using com.renvonix.design;
	using com.renvonix.geometry;
	using com.renvonix.net;


	public interface ILump : ITopologyObject
	{
		Sequence Shells {get;}
		Sequence Faces {get;}
		Sequence Edges {get;}

	}

}
