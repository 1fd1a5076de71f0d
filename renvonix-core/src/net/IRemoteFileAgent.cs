/*
 * Remote file source: beginTransfer returns an int, and segments are fetched by caller ID and
 * sequence number with a completion flag returned.
 */
namespace com.renvonix.net
{
	public interface IRemoteFileAgent : IRemote
	{
		int beginTransfer();
		sbyte[] getSegment(int callerID, int sequenceNumber, Out isCompleteOut);
	}
}
