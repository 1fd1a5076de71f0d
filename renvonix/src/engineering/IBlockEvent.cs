/*
 * Gives a block event read access to its observation summary.
 */
using com.renvonix.utils;

namespace com.renvonix.engineering
{
	public interface IBlockEvent
	{
		ObservationSummary Observations { get; }
	}
}
