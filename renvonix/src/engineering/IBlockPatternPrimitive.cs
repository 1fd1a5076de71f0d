/*
 * A parameter-owning primitive that also exposes a Standard2DShapePattern and a HashMap of
 * parameters.
 */
using System.Drawing.Drawing2D;
using com.renvonix.geometry;
using com.renvonix.parametrics;
using com.renvonix.utils;
using com.objectspace.jgl;


namespace com.renvonix.engineering
{
	public interface IBlockPatternPrimitive : IBlockParameterOwningPrimitive
	{
		Standard2DShapePattern Pattern { get; }
		
		HashMap ParametersMap { get; }
	}
}
