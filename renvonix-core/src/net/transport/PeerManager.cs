using System;
using com.renvonix.utils;

namespace com.renvonix.net.transport
{

      /// <summary>
      /// This class tracks known peers. Client peers and domain peers are kept in separate maps,
      /// and a third map records which domain peer to route through.
      /// </summary>
      public sealed class PeerManager : com.renvonix.net.core.NetSubComponent
      {
          /// <summary>
          /// The local domain peer is held apart from the domain map, so AllNonLocalDomainPeers can
          /// leave it out.
          /// </summary>
          internal PeerEndPoint localDomainPeerEndPoint = null;
          internal Peer localDomainPeer = null;
          /// <summary>
          /// isTerminating has no initializer, so it starts false.
          /// </summary>
          private bool isTerminating;
          private com.objectspace.jgl.HashMap clientPeerEntryMap = new com.objectspace.jgl.HashMap();
          private com.objectspace.jgl.HashMap domainPeerEntryMap = new com.objectspace.jgl.HashMap();
          /// <summary>
          /// routeViaDomainMap is derived data, rebuilt by rebuildRouteViaDomainMap.
          /// </summary>
          private com.objectspace.jgl.HashMap routeViaDomainMap = new com.objectspace.jgl.HashMap();
          /// <summary>
          /// Each entry is a PeerTerminationNotification. Its equality is defined by the class,
          /// which controls how duplicate targets collapse in this set.
          /// </summary>
          private com.objectspace.jgl.HashSet peerTerminationNotificationSet = new com.objectspace.jgl.HashSet();

          internal com.objectspace.jgl.Sequence AllDomainPeers
          {
              get
              {
                  throw new ObsoleteException();
              }
          }

          internal com.objectspace.jgl.Sequence AllNonLocalDomainPeers
          {
              get
              {
                  throw new ObsoleteException();
              }
          }

          //{DOC DU-1921; REFACTORING}
          internal PeerManager(com.renvonix.net.core.NetContext context, IExtendedObserver observer) : base(context)
          {
              //{BEG CDB3.9; DOC 3.4}
              throw new ObsoleteException();
              //{END CDB3.9; DOC 3.4}
          }

          //{DOC DU-1921}
          internal PeerManager(com.renvonix.net.core.NetContext context, Peer localDomainPeer, IExtendedObserver observer) : base(context)
          {
              //{BEG CDB3.9; DOC 3.4}
              throw new ObsoleteException();
              //{END CDB3.9; DOC 3.4}
          }

          public override void  getProperties(PropertyTree propertyTree)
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

          internal ForeignDomain[] exportForeignDomains()
          {
              //{BEG CDB3.9; DOC 3.4}
              throw new ObsoleteException();
              //{END CDB3.9; DOC 3.4}
          }

          //{DOC DU-2736; REFACTORING}
          internal Peer getClosestDomainPeer(PeerEndPoint peerEndPoint)
          {
              //{BEG CDB3.9; DOC 3.4}
              throw new ObsoleteException();
              //{END CDB3.9; DOC 3.4}
          }

          //{DOC DU-1921}
          internal Peer getPeer(PeerEndPoint peerEndPoint)
          {
              //{BEG CDB3.9; DOC 3.4}
              throw new ObsoleteException();
              //{END CDB3.9; DOC 3.4}
          }

          //{DOC DU-2736; REFACTORING}
          internal void  importForeignDomains(PeerEndPoint fromDomainPeerEndPoint, ForeignDomain[] peerForeignDomains)
          {
              //{BEG CDB3.9; DOC 3.4}
              throw new ObsoleteException();
              //{END CDB3.9; DOC 3.4}
          }

          //{DOC DU-2736; REFACTORING}
          internal void  reportPeerTermination(PeerEndPoint targetPeerEndPoint)
          {
              //{BEG CDB3.9; DOC 3.4}
              throw new ObsoleteException();
              //{END CDB3.9; DOC 3.4}
          }

          //{DOC DU-1921; REFACTORING}
          internal void  putPeer(Peer peer)
          {
              //{BEG CDB3.9; DOC 3.4}
              throw new ObsoleteException();
              //{END CDB3.9; DOC 3.4}
          }

          /// <summary>
          /// isSubscribing is true to subscribe and false to unsubscribe, so one method covers both
          /// directions.
          /// </summary>
          internal void  subscribeToPeerTermination(PeerEndPoint subscriberPeerEndPoint, PeerEndPoint targetPeerEndPoint, bool isSubscribing)
          {
              //{BEG CDB3.9; DOC 3.4}
              throw new ObsoleteException();
              //{END CDB3.9; DOC 3.4}
          }

          protected internal override void  onTerminated(TerminatedEvent event_Renamed)
          {
              //{BEG CDB3.9; DOC 3.4}
              throw new ObsoleteException();
              //{END CDB3.9; DOC 3.4}
          }

          /// <summary>
          /// This method's parameters come in target-then-subscriber order, the reverse of
          /// subscribeToPeerTermination, so callers must not swap the arguments.
          /// </summary>
          private void addPeerTerminationNotification(PeerEndPoint targetPeerEndPoint, PeerEndPoint subscriberPeerEndPoint)
          {
              //{BEG CDB3.9; DOC 3.4}
              throw new ObsoleteException();
              //{END CDB3.9; DOC 3.4}
          }

          private void flushTerminationNotifications()
          {
              //{BEG CDB3.9; DOC 3.4}
              throw new ObsoleteException();
              //{END CDB3.9; DOC 3.4}
          }

          private void notePeerTermination(PeerEndPoint targetPeerEndPoint)
          {
              //{BEG CDB3.9; DOC 3.4}
              throw new ObsoleteException();
              //{END CDB3.9; DOC 3.4}
          }

          //{DOC DU-2736}
          private void rebuildRouteViaDomainMap()
          {
              //{BEG CDB3.9; DOC 3.4}
              throw new ObsoleteException();
              //{END CDB3.9; DOC 3.4}
          }

          //{DOC DU-1921}
          private void removePeer(PeerEndPoint peerEndPoint)
          {
              //{BEG CDB3.9; DOC 3.4}
              throw new ObsoleteException();
              //{END CDB3.9; DOC 3.4}
          }
      }
}
