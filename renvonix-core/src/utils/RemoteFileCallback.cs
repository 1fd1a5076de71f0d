/*
 * Reports file transfer progress to a busy indicator looked up by a context key, with cancel
 * enabled. A transfer calls onBeginTransfer with the size, then onSegmentTransfered per segment,
 * which updates progress and the estimated time left, and finally onEndTransfer. If the user
 * cancels during a segment, the indicator is stopped and cleared and the exception is passed to
 * the caller.
 */
using System;
using com.renvonix.executive.locale;
using com.renvonix.net;

namespace com.renvonix.utils
{
	
	public class RemoteFileCallback:IRemoteFileCallback, IRemote
	{
		private const System.Int64 serialVersionUID = 1L;
		private IBusyBodyContextObject busyBodyKey;
		private BusyBodyItem busyBodyItem;
        private long startTime;
        public RemoteFileCallback(IBusyBodyContextObject busyBodyKey)
		{
			
            this.busyBodyKey = busyBodyKey;
            this.busyBodyItem = BusyBodyManager.get(busyBodyKey);
		}
		public virtual void onBeginTransfer(System.Int64 fileSize)
		{
			// Gets the Current Time
			lock (this)
			{
                // Ticks are 100 ns, so dividing by 10000 gives milliseconds; the subtracted
                // constant cancels when showTimeRemaining takes the difference.
                startTime = (DateTime.Now.Ticks - 621355968000000000L) / 10000L;
                busyBodyItem.start(fileSize);
                busyBodyItem.setAllowCancel(true);

            }
		}
		
		public virtual void onEndTransfer()
		{
            lock (this)
            {
                busyBodyItem.stop();
                busyBodyItem.SecondaryText = "";
            }
        }
		public virtual System.Boolean onSegmentTransfered(System.Int64 bytesJustTransfered, System.Int64 totalBytesTransferedSoFar, System.Int64 fileSize)
		{
			lock (this)
			{
				try
				{

                    busyBodyItem.consume(bytesJustTransfered);
                    showTimeRemaining(totalBytesTransferedSoFar, fileSize, startTime);

                }
				catch (UserCanceledOperationException e)
				{
					busyBodyItem.stop();
                    busyBodyItem.SecondaryText = "";
                    throw e;
				}
				return true;
			}
		}

        private void showTimeRemaining(Int64 totalSoFar, Int64 total, Int64 startTime)
        {
            long endTime = (DateTime.Now.Ticks - 621355968000000000L) / 10000L;
            // Sizes are shown in whole kilobytes by integer division, e.g. 1536 bytes shows as 1.
            string transfer_message = LString.getLocalizedString("CORE_TRANSFER_MESSAGE", (totalSoFar/1024), (total/1024));
            busyBodyItem.calculateTimeLeft(totalSoFar, total, (long)(endTime - startTime), transfer_message);        
        }
    }
}
