/*
 * Describes a surface modification whose sequence of position transforms can be both read and
 * replaced.
 */
using com.renvonix.geometry;

namespace com.renvonix.design
{
	public interface IPositionSurfaceOperation: IModifySurfaceOperation
	{
		com.objectspace.jgl.Sequence PositionTransforms { get; set; }
	}
}
