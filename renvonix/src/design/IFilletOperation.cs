/*
 * Describes an edge fillet with one radius parameter, sequences of start and end radii, and a flag
 * for tangent propagation.
 */
using com.renvonix.parametrics;
using com.objectspace.jgl;

namespace com.renvonix.design
{
	public interface IFilletOperation:IMultipleEdgeOperation
	{
		IDoubleParameter Radius
		{
			get;
		}

		Sequence StartRadiuses
		{
			get;
		}

		Sequence EndRadiuses
		{
			get;
		}

		bool TangentPropagate
		{
			get;
		}
	}
}
