/*
 * Lets a block primitive return a copy under a TransformUV, with a flag for making new parameters.
 */
using com.renvonix.design;
using com.renvonix.geometry;
using com.objectspace.jgl;


namespace com.renvonix.engineering
{
	public interface IBlockPrimitive : IPrimitive, IPlanarFigureProducer
	{
		IBlockPrimitive getTransformedCopy( TransformUV transform, bool makeNewParameters );
	}
}
