using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Security.Authentication;
using System.Security.Cryptography.X509Certificates;
using com.renvonix.utils;

namespace com.renvonix.net.transport {
      /// <summary>
      /// This class is a TLS-capable socket. It looks up its certificate by store name and keeps
      /// its own wrapped input and output streams.
      /// </summary>
      public class NetSecureSocket:NetSocket {

          //<summary>
          //Store name (for certificate lookup)
          //</summary>
          private const string STORE_NAME = "Renvonix";


          //<summary>
          //Certificate for the secure connection
          //</summary>
          private static X509Certificate2 certificate;

          //<summary>
          //Server role or client role
          //</summary>
          private bool clientMode;

          //<summary>
          //Stream allowing access to reading the socket
          //</summary>
          private NetInputStreamWrapper inputStream;

          //<summary>
          //Stream allowing access to writing the socket
          //</summary>
          private NetOutputStreamWrapper outputStream;

          //<summary>
          //Standard access to the certificate.
          //</summary>
          private static X509Certificate2 Certificate
          {
              get
              {
                  throw new ObsoleteException();
              }
          }

          public NetSecureSocket(com.renvonix.net.core.NetContext context, IPAddress address, int port) : base(context, address, port)
          {
              //{BEG CDB3.9; DOC 3.4}
              throw new ObsoleteException();
              //{END CDB3.9; DOC 3.4}
          }

          public NetSecureSocket(com.renvonix.net.core.NetContext context) : base(context)
          {
              //{BEG CDB3.9; DOC 3.4}
              throw new ObsoleteException();
              //{END CDB3.9; DOC 3.4}
          }

          /// <summary>
          /// This internal constructor is for sockets created by a NetSecureServerSocket when it
          /// accepts a connection.
          /// </summary>
          internal NetSecureSocket(com.renvonix.net.core.NetContext context, NetSecureServerSocket secureServerSocket) : base(context)
          {
              //{BEG CDB3.9; DOC 3.4}
              throw new ObsoleteException();
              //{END CDB3.9; DOC 3.4}
          }

          //<summary> 
          //Override that closes our streams as well as this socket.
          //</summary>
          public override void Close()
          {
              //{BEG CDB3.9; DOC 3.4}
              throw new ObsoleteException();
              //{END CDB3.9; DOC 3.4}
          }

          //<summary> 
          //Expose a NetworkStream for this socket.
          //</summary>
          public virtual NetworkStream GetStream()
          {
              //{BEG CDB3.9; DOC 3.4}
              throw new ObsoleteException();
              //{END CDB3.9; DOC 3.4}
          }

          /// <summary>
          /// checkStream guards the stream accessors before they are used.
          /// </summary>
          private void checkStream()
          {
              //{BEG CDB3.9; DOC 3.4}
              throw new ObsoleteException();
              //{END CDB3.9; DOC 3.4}
          }
      }
}
