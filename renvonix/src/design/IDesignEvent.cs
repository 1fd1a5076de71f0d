/*
 * Design event contract exposing a summary of its observations.
 */
namespace com.renvonix.design
{
	public interface IDesignEvent
	{
		com.renvonix.utils.ObservationSummary Observations
		{
			get;
			
		}
	}
}
