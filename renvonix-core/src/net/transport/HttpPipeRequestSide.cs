/*
 * Request end of the HTTP pipe. It holds two process-URL handles, the remote end point, a crypto
 * key, a first-contact flag and a text-encoding flag, and it implements IThreadRunnable through
 * Run. Each member throws ObsoleteException, and the only constructor is private and chains to
 * HttpPipe, whose static constructor also throws.
 */
using com.renvonix.utils;

namespace com.renvonix.net.transport {


      public class HttpPipeRequestSide : HttpPipe, IThreadRunnable
      {
          private IProcessUrl processUrl = null;
          private IProcessUrl encryptedProcessUrl = null;
          private PeerEndPoint remotePeerEndPoint = null;
          private crypt.CryptoKey cryptoKey = null;

          private bool isFirstContact = false;
          private bool textEncode;

          public override PeerEndPoint RemotePeerEndPoint
          {
              get
              {
                  throw new com.renvonix.utils.ObsoleteException();
              }
          }

          private com.renvonix.utils.EventNotifier notifier = new com.renvonix.utils.EventNotifier(true);

          /// <summary>
          /// This constructor is private, so only code inside this class can create an instance. It
          /// passes true to HttpPipe for the request side, and the instance field initializers,
          /// including notifier, run before that base call.
          /// </summary>
          private HttpPipeRequestSide(com.renvonix.net.core.NetContext context, IProcessUrl processUrl) : base(context, true)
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
          /// readHttp hands back an int and fills the one-element identity array a caller passes.
          /// It throws first, so both the list and the array are left as passed.
          /// </summary>
          private int readHttp(HttpRequest request, com.objectspace.jgl.SList receivedMessages, Pipe.IdentityMessage[] identityMessageOut)
          {
              //{BEG CDB3.9; DOC 3.4}
              throw new com.renvonix.utils.ObsoleteException();
              //{END CDB3.9; DOC 3.4}
          }

          private Pipe.IdentityMessage transact(com.renvonix.net.core.NetContext context, Pipe.IdentityMessage identityMessageIn, com.renvonix.net.core.Message message, System.String transactionType)
          {
              //{BEG CDB3.9; DOC 3.4}
              throw new com.renvonix.utils.ObsoleteException();
              //{END CDB3.9; DOC 3.4}
          }
      }
}
