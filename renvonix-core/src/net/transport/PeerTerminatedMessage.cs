/*
 * Message type with public fields for a terminated peer's end point and a Guid breadcrumb. Both
 * constructors and toStream throw ObsoleteException, and Clone returns null.
 */
using com.renvonix.utils;

namespace com.renvonix.net.transport
{

      public sealed class PeerTerminatedMessage : com.renvonix.net.core.Message, ITransportMessage
      {
          public PeerEndPoint terminatedPeerEndPoint;
          public com.renvonix.utils.Guid breadcrumb = null;

          public PeerTerminatedMessage(PeerEndPoint sourcePeerEndPoint, PeerEndPoint destinationPeerEndPoint, PeerEndPoint terminatedPeerEndPoint, com.renvonix.utils.Guid breadcrumb) : base(sourcePeerEndPoint, destinationPeerEndPoint)
          {
              //{BEG CDB3.9; DOC 3.4}
              throw new ObsoleteException();
              //{END CDB3.9; DOC 3.4}
          }

          public PeerTerminatedMessage(com.renvonix.net.core.NetDataInputStream stream) : base(stream)
          {
              //{BEG CDB3.9; DOC 3.4}
              throw new ObsoleteException();
              //{END CDB3.9; DOC 3.4}
          }

          public override void  toStream(com.renvonix.net.core.NetDataOutputStream stream)
          {
              //{BEG CDB3.9; DOC 3.4}
              throw new ObsoleteException();
              //{END CDB3.9; DOC 3.4}
          }

          /// <summary>
          /// This method returns null rather than a copy, so a caller that clones this message gets
          /// no object back. It is the only method here that does not throw.
          /// </summary>
          override public System.Object Clone()
          {
              return null;
          }
      }
}
