/*
 * Remote listener told of a file transfer's start and size, each segment with running totals, and
 * its end; the segment callback returns a bool.
 */
namespace com.renvonix.net
{
	public interface IRemoteFileCallback : IRemote
	{
		void onBeginTransfer(long fileSize);
		void onEndTransfer();
		bool onSegmentTransfered(long bytesJustTransfered, long totalBytesTransferedSoFar, long fileSize);
	}
}
