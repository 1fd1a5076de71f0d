/*
 * Event payload for table changes, carrying only a summary of observations.
 */
namespace com.renvonix.BOM{
	public interface IBOMTableEvent{
		utils.ObservationSummary Observations{get;}
	}
}
