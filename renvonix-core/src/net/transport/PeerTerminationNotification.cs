using com.renvonix.utils;

namespace com.renvonix.net.transport
{

      //{DOC DU-1921; REFACTORING}
      public sealed class PeerTerminationNotification
      {
          internal PeerEndPoint targetPeerEndPoint;
          /// <summary>
          /// The subscribers are kept in a set, so adding the same subscriber again has no effect.
          /// </summary>
          private com.objectspace.jgl.HashSet subscriberSet;

          //{DOC DU-1921}
          internal PeerEndPoint[] SubscriberPeerEndPoints
          {
              get
              {
                  throw new ObsoleteException();
              }

          }

          internal PeerTerminationNotification(PeerEndPoint targetPeerEndPoint)
          {
              //{BEG CDB3.9; DOC 3.4}
              throw new ObsoleteException();
              //{END CDB3.9; DOC 3.4}
          }

          /// <summary>
          /// Equals and GetHashCode must stay consistent with each other, because instances are
          /// stored in a JGL HashSet.
          /// </summary>
          public  override bool Equals(System.Object that)
          {
              //{BEG CDB3.9; DOC 3.4}
              throw new ObsoleteException();
              //{END CDB3.9; DOC 3.4}
          }

          public override int GetHashCode()
          {
              //{BEG CDB3.9; DOC 3.4}
              throw new ObsoleteException();
              //{END CDB3.9; DOC 3.4}
          }

          public override System.String ToString()
          {
              //{BEG CDB3.9; DOC 3.4}
              throw new ObsoleteException();
              //{END CDB3.9; DOC 3.4}
          }

          internal void  addSubscriberPeerEndPoint(PeerEndPoint subscriberPeerEndPoint)
          {
              //{BEG CDB3.9; DOC 3.4}
              throw new ObsoleteException();
              //{END CDB3.9; DOC 3.4}
          }
      }
}
