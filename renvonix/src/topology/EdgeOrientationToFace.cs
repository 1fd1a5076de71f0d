/*
 * Classifies how an edge's direction relates to a face, with two fallback states.
 */
namespace com.renvonix.topology
{
	public enum EdgeOrientationToFace
	{
		Ignore,
		Unknown,
		Aligned,
		Opposite
	}
}
