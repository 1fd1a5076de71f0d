/*
 * Event contract whose only member is a read-only ObservationSummary of observations.
 */
using com.renvonix.engineering;
using com.renvonix.utils;
using com.objectspace.jgl;

namespace com.renvonix.globalParam
{ 
	public interface IGlobalParamEvent
	{
		ObservationSummary Observations { get; }
	} // IGlobalParamEvent
} // com.renvonix.globalParam
