using System;
using com.renvonix.utils;
using com.renvonix.net.core;

namespace com.renvonix.net.transport
{
      //{DOC DU-1921 [Write Actions Rewrite Phase 1]}
      public sealed class Peer : com.renvonix.net.core.NetSubComponent
      {
          //{DOC WA8.2; REFACTORING}
          internal PeerEndPoint peerEndPoint;
          private PeerInfo peerInfo = null;
          private IProcessUrl processUrl = null;
          /// <summary>
          /// The shared secret is kept as a signed byte array.
          /// </summary>
          private sbyte[] secret = null;
          //{DOC WA8.2; REFACTORING}
          private Pipe.IConnector pipeConnector = null;
          /// <summary>
          /// constructorPipe and acceptedPipe are kept apart so that an outgoing pipe and an
          /// incoming pipe can exist for the same peer.
          /// </summary>
          private Pipe constructorPipe = null;
          private Pipe acceptedPipe = null;
          //{DOC WA8.2; STANDARD}
          private EventNotifier notifier = new EventNotifier();
          private com.objectspace.jgl.HashSet transactionSet = new com.objectspace.jgl.HashSet();


          /// <summary>
          /// This line converts DateTime.Now ticks to milliseconds since 1970. 621355968000000000
          /// is the tick count at 1970-01-01, and dividing by 10000 turns 100 ns ticks into
          /// milliseconds. For example, 621355968000000000 + 10000 ticks gives 1. DateTime.Now is
          /// local time, so the result is offset from UTC by the local zone.
          /// </summary>
          private long lastAccessTime = ( System.DateTime.Now.Ticks - 621355968000000000L ) / 10000; //1970 based milliseconds

          //{DOC WA8.2; REFACTORING}
          private bool isReconnector_Renamed_Field = false;
          private bool haveReceivedPeerTermination = false;


          //{DOC WA8.2; REFACTORING}
          public System.String Protocol
          {
              get
              {
                  throw new ObsoleteException();
              }
          }

          //{DOC WA8.2; REFACTORING}
          internal long LastAccessTime
          {
              get
              {
                  throw new ObsoleteException();
              }
          }

          //{DOC WA8.2; REFACTORING}
          internal bool OneWayConnection
          {
              get
              {
                  throw new ObsoleteException();
              }
          }

          //{DOC WA8.2; REFACTORING}
          internal bool Reconnector
          {
              get
              {
                  throw new ObsoleteException();
              }
          }

          //{DOC WA8.2; REFACTORING}
          internal Peer(com.renvonix.net.core.NetContext context, IProcessUrl processUrl, PeerInfo peerInfo, Pipe.IConnector[] pipeConnectors, sbyte[] secret, IExtendedObserver observer):base(context)
          {
              //{BEG CDB3.9; DOC 3.4}
              throw new ObsoleteException();
              //{END CDB3.9; DOC 3.4}
          }

          //{DOC WA8.2; REFACTORING}
          internal Peer(com.renvonix.net.core.NetContext context, Pipe pipe, PeerInfo peerInfo, IExtendedObserver observer):base(context)
          {
              //{BEG CDB3.9; DOC 3.4}
              throw new ObsoleteException();
              //{END CDB3.9; DOC 3.4}
          }

          //{DOC WA8.2; REFACTORING}
          public override void  getProperties(PropertyTree propertyTree)
          {
              //{BEG CDB3.9; DOC 3.4}
              throw new ObsoleteException();
              //{END CDB3.9; DOC 3.4}
          }

          //{DOC WA8.2; REFACTORING}
          public override System.String ToString()
          {
              //{BEG CDB3.9; DOC 3.4}
              throw new ObsoleteException();
              //{END CDB3.9; DOC 3.4}
          }


          //{DOC WA8.2; REFACTORING}
          internal void  acceptPipe(Pipe pipe)
          {
              //{BEG CDB3.9; DOC 3.4}
              throw new ObsoleteException();
              //{END CDB3.9; DOC 3.4}
          }

          //{DOC WA8.2; REFACTORING}
          internal bool  canReverseConnect()
          {
              //{BEG CDB3.9; DOC 3.4}
              throw new ObsoleteException();
              //{END CDB3.9; DOC 3.4}
          }

          //{DOC WA8.2; REFACTORING}
          internal void  send(com.renvonix.net.core.Message message)
          {
              //{BEG CDB3.9; DOC 3.4}
              throw new ObsoleteException();
              //{END CDB3.9; DOC 3.4}
          }

          //{DOC WA8.2; REFACTORING}
          internal com.renvonix.net.core.ResponseMessage transact(com.renvonix.net.core.RequestMessage request)
          {
              //{BEG CDB3.9; DOC 3.4}
              throw new ObsoleteException();
              //{END CDB3.9; DOC 3.4}
          }

          protected internal override void onTerminated(TerminatedEvent event_Renamed)
          {
              //{BEG CDB3.9; DOC 3.4}
              throw new ObsoleteException();
              //{END CDB3.9; DOC 3.4}
          }

          protected internal override void onZeroObservers()
          {
              //{BEG CDB3.9; DOC 3.4}
              throw new ObsoleteException();
              //{END CDB3.9; DOC 3.4}
          }

           /// <summary>
           /// The exception parameter may be null when a pipe ends normally.
           /// </summary>
           private void onPipeTerminatedEvent(Pipe pipe, NetException exception)
          {
              //{BEG CDB3.9; DOC 3.4}
              throw new ObsoleteException();
              //{END CDB3.9; DOC 3.4}
          }

          private void onResponseMessage(Pipe pipe, com.renvonix.net.core.ResponseMessage response)
          {
              //{BEG CDB3.9; DOC 3.4}
              throw new ObsoleteException();
              //{END CDB3.9; DOC 3.4}
          }

          private void registerEventConnectors()
          {
              //{BEG CDB3.9; DOC 3.4}
              throw new ObsoleteException();
              //{END CDB3.9; DOC 3.4}
          }
      }
}
