/*
 * Declares the shared base for the request and response ends of a pipe carried over HTTP. It holds
 * byte markers that frame request and response packets, paired lookup tables built from those
 * markers, static slots for an acceptor, a connector and a crypto object, and per-instance packet
 * counters, queues and a transaction set. Every property, constructor and method throws
 * ObsoleteException, and so does the static constructor. Because the static constructor throws,
 * the first use of the type, including constructing either subclass, surfaces as
 * TypeInitializationException wrapping ObsoleteException, and the runtime rethrows it on each
 * later use in that application domain.
 */
namespace com.renvonix.net.transport {

      public abstract class HttpPipe : com.renvonix.net.transport.Pipe {

          /// <summary>
          /// A const is compiled into each place that uses it, so reading this path does not run
          /// the throwing static constructor.
          /// </summary>
          protected internal const System.String PSEUDO_TARGET = "/cgi-bin/renvonix.exe";
          /// <summary>
          /// These markers have no initializer and the static constructor throws at once, so each
          /// keeps its default null.
          /// </summary>
          protected internal static readonly sbyte[] TEXT_INDICATOR;
          protected internal static readonly sbyte[] BINARY_INDICATOR;
          protected internal static readonly sbyte[] REQUEST_PACKET_PREFIX;
          protected internal static readonly sbyte[] REQUEST_IDENTITY_PREFIX;
          protected internal static readonly sbyte[] REQUEST_CONTENT_PREFIX;
          protected internal static readonly sbyte[] REQUEST_DELIMITER;
          protected internal static readonly sbyte[] REQUEST_PACKET_SUFFIX;
          protected internal static readonly sbyte[] RESPONSE_PACKET_PREFIX;
          protected internal static readonly sbyte[] RESPONSE_IDENTITY_PREFIX;
          protected internal static readonly sbyte[] RESPONSE_CONTENT_PREFIX;
          protected internal static readonly sbyte[] RESPONSE_DELIMITER;
          protected internal static readonly sbyte[] RESPONSE_PACKET_SUFFIX;
          /// <summary>
          /// Field initializers run in textual order before the static constructor body, so each
          /// pair copies the values the referenced markers hold at that moment, which is null here.
          /// Element 0 is the request form and element 1 the response form, matching the values of
          /// REQUEST and RESPONSE below.
          /// </summary>
          private static readonly sbyte[][] PACKET_PREFIXES = new sbyte[][]{com.renvonix.net.transport.HttpPipe.REQUEST_PACKET_PREFIX, com.renvonix.net.transport.HttpPipe.RESPONSE_PACKET_PREFIX};
          private static readonly sbyte[][] IDENTITY_PREFIXES = new sbyte[][]{com.renvonix.net.transport.HttpPipe.REQUEST_IDENTITY_PREFIX, com.renvonix.net.transport.HttpPipe.RESPONSE_IDENTITY_PREFIX};
          private static readonly sbyte[][] CONTENT_PREFIXES = new sbyte[][]{com.renvonix.net.transport.HttpPipe.REQUEST_CONTENT_PREFIX, com.renvonix.net.transport.HttpPipe.RESPONSE_CONTENT_PREFIX};
          private static readonly sbyte[][] DELIMITERS = new sbyte[][]{com.renvonix.net.transport.HttpPipe.REQUEST_DELIMITER, com.renvonix.net.transport.HttpPipe.RESPONSE_DELIMITER};
          private static readonly sbyte[][] PACKET_SUFFIXES = new sbyte[][]{com.renvonix.net.transport.HttpPipe.REQUEST_PACKET_SUFFIX, com.renvonix.net.transport.HttpPipe.RESPONSE_PACKET_SUFFIX};
          private const int REQUEST = 0;
          private const int RESPONSE = 1;

          /// <summary>
          /// These static slots start null, and the Acceptor, Connector and Crypto getters below
          /// throw without reading them.
          /// </summary>
          private static Pipe.IAcceptor acceptor = null;
          private static Pipe.IConnector connector = null;
          private static crypt.SymmetricalCrypto crypto = null;

          protected internal class PacketPrinter
          {
          }

          /// <summary>
          /// The counters start at zero, and NextInPacketID and NextOutPacketID throw, so nothing
          /// here advances them.
          /// </summary>
          private long inPacketCounter = 0;
          private long outPacketCounter = 0;
          private System.Object packetCounterSynchronizer = new System.Object();
          protected internal com.renvonix.utils.Counter transactionCounter = new com.renvonix.utils.Counter();
          /// <summary>
          /// Each instance gets its own empty collections, and every method here throws, so none of
          /// them adds to or reads from these collections.
          /// </summary>
          private com.objectspace.jgl.SList incomingMessages = new com.objectspace.jgl.SList();
          private bool isNormalPriorityMessagePending_Renamed_Field = false;
          private com.objectspace.jgl.SList pendingSendRequests = new com.objectspace.jgl.SList();
          private com.objectspace.jgl.HashSet transactionSet = new com.objectspace.jgl.HashSet();

          /// <summary>
          /// This getter is static, so its first call also triggers the type's static constructor,
          /// which throws before the getter body runs; the caller then sees
          /// TypeInitializationException rather than ObsoleteException.
          /// </summary>
          public static Pipe.IAcceptor Acceptor
          {
              get
              {
                  throw new com.renvonix.utils.ObsoleteException();
              }
          }

          public static Pipe.IConnector Connector
          {
              get
              {
                  throw new com.renvonix.utils.ObsoleteException();
              }
          }

          protected internal static crypt.SymmetricalCrypto Crypto
          {
              get
              {
                  throw new com.renvonix.utils.ObsoleteException();
              }
          }

          public virtual long TransactionCount
          {
              get
              {
                  throw new com.renvonix.utils.ObsoleteException();
              }
          }

          /// <summary>
          /// This override of the Pipe property throws, so a caller holding an HttpPipe through a
          /// Pipe reference gets ObsoleteException, not a connector.
          /// </summary>
          public override Pipe.IConnector PipeConnector
          {
              get
              {
                  throw new com.renvonix.utils.ObsoleteException();
              }
          }

          protected internal virtual bool NormalPriorityMessagePending
          {
              get
              {
                  throw new com.renvonix.utils.ObsoleteException();
              }
          }

          private long NextInPacketID
          {
              get
              {
                  throw new com.renvonix.utils.ObsoleteException();
              }
          }

          private long NextOutPacketID
          {
              get
              {
                  throw new com.renvonix.utils.ObsoleteException();
              }
          }

          /// <summary>
          /// The base constructor runs with Protocols.HTTP before this body throws, so whatever it
          /// sets up has already happened when the exception propagates, and the object never
          /// reaches the caller.
          /// </summary>
          protected internal HttpPipe(com.renvonix.net.core.NetContext context, bool isRequestSide) : base(context, Protocols.HTTP)
          {
              //{BEG CDB3.9; DOC 3.4}
              throw new com.renvonix.utils.ObsoleteException();
              //{END CDB3.9; DOC 3.4}
          }

          /// <summary>
          /// Each of these static codec helpers throws before touching its arguments, so the SList
          /// and the bool array a caller passes in come back unchanged.
          /// </summary>
          protected internal static void decodeMessages(com.renvonix.net.core.NetContext context, com.renvonix.utils.ManagedByteArray encodedMessages, com.objectspace.jgl.SList decodedMessages, bool isRequestSide, bool[] isTextEncodedOut, crypt.CryptoKey cryptoKey)
          {
              //{BEG CDB3.9; DOC 3.4}
              throw new com.renvonix.utils.ObsoleteException();
              //{END CDB3.9; DOC 3.4}
          }

          protected internal static com.renvonix.utils.ManagedByteArray encodeMessages(com.renvonix.net.core.NetContext context, com.renvonix.net.core.Message identityMessage, com.objectspace.jgl.SList messages, bool isRequestSide, bool textEncode, crypt.CryptoKey cryptoKey)
          {
              //{BEG CDB3.9; DOC 3.4}
              throw new com.renvonix.utils.ObsoleteException();
              //{END CDB3.9; DOC 3.4}
          }

          protected internal static Pipe.IdentityMessage extractIdentity(com.renvonix.utils.ManagedByteArray messageBuffer, bool isRequestSide)
          {
              //{BEG CDB3.9; DOC 3.4}
              throw new com.renvonix.utils.ObsoleteException();
              //{END CDB3.9; DOC 3.4}
          }

          public override void getProperties(com.renvonix.utils.PropertyTree propertyTree)
          {
              //{BEG CDB3.9; DOC 3.4}
              throw new com.renvonix.utils.ObsoleteException();
              //{END CDB3.9; DOC 3.4}
          }

          public override System.String ToString()
          {
              //{BEG CDB3.9; DOC 3.4}
              throw new com.renvonix.utils.ObsoleteException();
              //{END CDB3.9; DOC 3.4}
          }

          /// <summary>
          /// The transaction and send-queue methods all throw before reading requestId or their
          /// sequences, so the transaction set and the pending list stay as they were.
          /// </summary>
          protected internal virtual void addTransaction(int requestId)
          {
              //{BEG CDB3.9; DOC 3.4}
              throw new com.renvonix.utils.ObsoleteException();
              //{END CDB3.9; DOC 3.4}
          }

          protected internal virtual bool collectSendRequests(com.objectspace.jgl.Sequence messages, com.objectspace.jgl.Sequence sendRequests, bool requireNormals)
          {
              //{BEG CDB3.9; DOC 3.4}
              throw new com.renvonix.utils.ObsoleteException();
              //{END CDB3.9; DOC 3.4}
          }

          protected internal virtual void dumpTransactions(System.String comment)
          {
              //{BEG CDB3.9; DOC 3.4}
              throw new com.renvonix.utils.ObsoleteException();
              //{END CDB3.9; DOC 3.4}
          }

          protected internal override void onOneObserver()
          {
              //{BEG CDB3.9; DOC 3.4}
              throw new com.renvonix.utils.ObsoleteException();
              //{END CDB3.9; DOC 3.4}
          }

          protected internal virtual void onReceivedMessage(com.renvonix.net.core.Message message)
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

          protected internal override void onTerminating(TerminatingEvent event_Renamed)
          {
              //{BEG CDB3.9; DOC 3.4}
              throw new com.renvonix.utils.ObsoleteException();
              //{END CDB3.9; DOC 3.4}
          }

          protected internal virtual void queueSendRequest(SendRequest sendRequest)
          {
              //{BEG CDB3.9; DOC 3.4}
              throw new com.renvonix.utils.ObsoleteException();
              //{END CDB3.9; DOC 3.4}
          }

          protected internal virtual void requeueSendRequests(com.objectspace.jgl.Sequence sendRequests)
          {
              //{BEG CDB3.9; DOC 3.4}
              throw new com.renvonix.utils.ObsoleteException();
              //{END CDB3.9; DOC 3.4}
          }

          protected internal virtual void removeTransaction(int requestId)
          {
              //{BEG CDB3.9; DOC 3.4}
              throw new com.renvonix.utils.ObsoleteException();
              //{END CDB3.9; DOC 3.4}
          }

          private void reportMessages()
          {
              //{BEG CDB3.9; DOC 3.4}
              throw new com.renvonix.utils.ObsoleteException();
              //{END CDB3.9; DOC 3.4}
          }

          /// <summary>
          /// This runs at most once per application domain. The runtime caches its exception, so
          /// retrying any static member of HttpPipe does not rerun it.
          /// </summary>
          static HttpPipe()
          {
              throw new com.renvonix.utils.ObsoleteException();
          }

          /// <summary>
          /// Like PacketPrinter, this nested type is initialized independently of HttpPipe. Its
          /// empty constructor does not throw and does not trigger HttpPipe's static constructor,
          /// so instances can be created, though they carry no data.
          /// </summary>
          protected internal class SendRequest
          {
              public SendRequest()
              {
              }

          }
      }
}
