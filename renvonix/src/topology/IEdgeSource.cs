/*
 * Declares one query for any object that can list its edges.
 */
namespace com.renvonix.topology
{
	using com.objectspace.jgl;

	public interface IEdgeSource
	{
		Sequence getEdges();
	}
}
