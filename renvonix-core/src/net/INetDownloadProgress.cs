/*
 * Progress callback that receives the running total write count.
 */
namespace com.renvonix.net
{
	public interface INetDownloadProgress
	{
		void updateCurrentProgress(long totalWriteCount);
	}
}
