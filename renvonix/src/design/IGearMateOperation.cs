/*
 * Describes a mate that carries one ratio parameter per gear.
 */
using com.renvonix.parametrics;

namespace com.renvonix.design
{
	public interface IGearMateOperation:IMateOperation
	{
		IDoubleParameter Gear1Ratio 
		{
			get;
		}

		IDoubleParameter Gear2Ratio
		{
			get;
		}
	}
}
