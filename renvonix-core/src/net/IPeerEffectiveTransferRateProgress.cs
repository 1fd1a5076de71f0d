/*
 * Progress callback reporting a state plus current and total counts.
 */
namespace com.renvonix.net
{
	public interface IPeerEffectiveTransferRateProgress
	{
		void onProgress(int state, int current, int total);
	}
}
