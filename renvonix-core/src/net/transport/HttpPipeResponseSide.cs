/*
 * Response end of the HTTP pipe. It keeps HTTP header byte markers, a crypto key, the remote end
 * point, a request-received flag, a notifier and a set of read threads, and it exposes Run, two
 * writeMessage overloads and helpers that read from and write to a socket. Every member throws
 * ObsoleteException, including the private constructor and the static constructor, so the header
 * markers stay null and no instance is ever returned.
 */
using com.renvonix.utils;
using System.Net.Sockets;
using System.Security.Cryptography;

namespace com.renvonix.net.transport {
      public class HttpPipeResponseSide : HttpPipe, IThreadRunnable
      {
          /// <summary>
          /// The header markers have no initializer and the static constructor throws at once, so
          /// each stays null.
          /// </summary>
          private static readonly sbyte[] CONTENT_LENGTH;
          private static readonly sbyte[] RESPONSE_HEADER;
          private static readonly sbyte[] RESPONSE_CLOSE_HEADER;
          private static readonly sbyte[] RESPONSE_NO_CLOSE_HEADER;
          private static readonly sbyte[] CRLF;
          private static readonly sbyte[] CRLFCRLF;
          private static readonly sbyte[] CONTENT_LENGTH_HEADER;

          internal com.renvonix.crypt.CryptoKey cryptoKey = null;

          private PeerEndPoint remotePeerEndPoint = null;


          /// <summary>
          /// The field is volatile, so a write on one thread is seen by reads on other threads
          /// without a lock. It starts false.
          /// </summary>
          private volatile bool haveReceivedRequest = false;
          private bool textEncode;

          public override PeerEndPoint RemotePeerEndPoint
          {
              get
              {
                  throw new com.renvonix.utils.ObsoleteException();
              }
          }

          private EventNotifier notifier = new EventNotifier();
          private com.objectspace.jgl.HashSet readThreadSet = new com.objectspace.jgl.HashSet();

          /// <summary>
          /// This constructor is private and passes false to HttpPipe for the response side. The
          /// EventNotifier and HashSet field initializers run before that base call.
          /// </summary>
          private HttpPipeResponseSide(com.renvonix.net.core.NetContext context, PeerEndPoint remotePeerEndPoint) : base(context, false)
          {
              //{BEG CDB3.9; DOC 3.4}
              throw new com.renvonix.utils.ObsoleteException();
              //{END CDB3.9; DOC 3.4}
          }

          public virtual void Run()
          {
              //{BEG CDB3.9; DOC 3.4}
              throw new com.renvonix.utils.ObsoleteException();
              //{END CDB3.9; DOC 3.4}
          }

          public override void writeMessage(com.renvonix.net.core.Message message)
          {
              //{BEG CDB3.9; DOC 3.4}
              throw new com.renvonix.utils.ObsoleteException();
              //{END CDB3.9; DOC 3.4}
          }

          /// <summary>
          /// This is a non-virtual overload beside the override above, so it is chosen by the
          /// static type at the call site. Both overloads throw before waitUntilSent is read.
          /// </summary>
          public void  writeMessage(com.renvonix.net.core.Message message, bool waitUntilSent)
          {
              //{BEG CDB3.9; DOC 3.4}
              throw new com.renvonix.utils.ObsoleteException();
              //{END CDB3.9; DOC 3.4}
          }

          protected internal override void onTerminated(TerminatedEvent event_Renamed)
          {
              //{BEG CDB3.9; DOC 3.4}
              throw new com.renvonix.utils.ObsoleteException();
              //{END CDB3.9; DOC 3.4}
          }

          /// <summary>
          /// This static helper takes HttpPipe's empty nested PacketPrinter type and throws without
          /// reading from the socket.
          /// </summary>
          private static ManagedByteArray readSocketUntil(NetSocket socket, sbyte[] searchArray, bool wantBuffer, PacketPrinter packetPrinter)
          {
              //{BEG CDB3.9; DOC 3.4}
              throw new com.renvonix.utils.ObsoleteException();
              //{END CDB3.9; DOC 3.4}
          }

          private int readHttp(NetSocket socket, int timeout, com.objectspace.jgl.SList messages)
          {
              //{BEG CDB3.9; DOC 3.4}
              throw new com.renvonix.utils.ObsoleteException();
              //{END CDB3.9; DOC 3.4}
          }

          private void transact(NetSocket socket, Pipe.IdentityMessage identityMessage)
          {
              //{BEG CDB3.9; DOC 3.4}
              throw new com.renvonix.utils.ObsoleteException();
              //{END CDB3.9; DOC 3.4}
          }

          private void writeHttp(NetSocket socket, Pipe.IdentityMessage identityMessage, com.objectspace.jgl.SList messages)
          {
              //{BEG CDB3.9; DOC 3.4}
              throw new com.renvonix.utils.ObsoleteException();
              //{END CDB3.9; DOC 3.4}
          }

          /// <summary>
          /// Its exception, wrapped in TypeInitializationException, is raised on the first use of
          /// HttpPipeResponseSide and again on every later use in the same application domain.
          /// </summary>
          static HttpPipeResponseSide()
          {
              throw new com.renvonix.utils.ObsoleteException();
          }
      }
}
