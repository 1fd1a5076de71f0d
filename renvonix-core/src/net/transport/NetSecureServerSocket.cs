using System.Net;
using System.Net.Sockets;

namespace com.renvonix.net.transport
{
      /// <summary>
      /// This class is a listener that adds a server or client role flag to NetServerSocket.
      /// </summary>
      public class NetSecureServerSocket:NetServerSocket
      {
          //<summary> 
          //True if we're the server side, false for client side
          //</summary>
          private bool isServer;
          //<summary> 
          //Ctor for this class.
          //</summary>
      public NetSecureServerSocket(int port, bool isServer) : base (port)
      {
          //{BEG CDB3.9; DOC 3.4}
          throw new com.renvonix.utils.ObsoleteException();
          //{END CDB3.9; DOC 3.4}
      }

      //<summary> 
      //Ctor for this class.
      //</summary>
      public NetSecureServerSocket(int port, int backlog, bool isServer) : base (port, backlog)
      {
          //{BEG CDB3.9; DOC 3.4}
          throw new com.renvonix.utils.ObsoleteException();
          //{END CDB3.9; DOC 3.4}
      }

      //<summary> 
      //Ctor for this class.
      //</summary>
      public NetSecureServerSocket(int port, int backlog, IPAddress bindAddr, bool isServer):base (port, backlog, bindAddr)
      {
          //{BEG CDB3.9; DOC 3.4}
          throw new com.renvonix.utils.ObsoleteException();
          //{END CDB3.9; DOC 3.4}
      }

          //<summary> 
          //Listen for a connection.
          //</summary>
          public override TcpClient AcceptTcpClient()
          {
              //{BEG CDB3.9; DOC 3.4}
              throw new com.renvonix.utils.ObsoleteException();
              //{END CDB3.9; DOC 3.4}
          }


    }
}
