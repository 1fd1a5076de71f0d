/*
 * An IThreadRunnable that holds a peer end point to close, a blocking flag and a termination
 * reason. Both its constructor and Run throw ObsoleteException.
 */
using com.renvonix.net;
using com.renvonix.utils;
using ObsoleteException = com.renvonix.utils.ObsoleteException;

namespace com.renvonix.net
{
    public class ClosePeerEndPointThread : IThreadRunnable
    {
        private PeerEndPoint peerEndPointToClose;
        private bool block;
        private int terminationReason;

        public ClosePeerEndPointThread(PeerEndPoint peerEndPointToClose, bool block, int terminationReason)
        {
            throw new ObsoleteException();
        }

        public virtual void Run()
        {
            throw new ObsoleteException();
        }
    }
}
