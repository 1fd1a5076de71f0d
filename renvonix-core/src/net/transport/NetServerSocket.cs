using System.Net;
using System.Net.Sockets;
using com.renvonix.utils;

namespace com.renvonix.net.transport
{
      /// <summary> 
      /// This class wraps the TcpListener class to expose Renvonix functionality.
      /// </summary>
      public class NetServerSocket:TcpListener
      {
          //<summary>
          //holds reference to the Renvonix context
          //</summary>
          private com.renvonix.net.core.NetContext context;


          //<summary>
          //NetContextParameter accessor.
          //</summary>
          public virtual com.renvonix.net.core.NetContext Context
          {
              set
              {
                  throw new ObsoleteException();
              }
          }

          //<summary>
          //NetContext  accessor
          //</summary>
          protected internal virtual com.renvonix.net.core.NetContext NetContext
          {
              get
              {
                  throw new ObsoleteException();
              }
          }

          //<summary>
          //Ctor for this class.
          //</summary>
          public NetServerSocket(int port):base(Dns.GetHostByName(Dns.GetHostName()).AddressList[0], port)
          {
              //{BEG CDB3.9; DOC 3.4}
              throw new ObsoleteException();
              //{END CDB3.9; DOC 3.4}
          }

          //<summary>
          //Ctor for this class.
          //</summary>
          public NetServerSocket(int port, int backlog):base(Dns.GetHostByName(Dns.GetHostName()).AddressList[0], port)
          {
              //{BEG CDB3.9; DOC 3.4}
              throw new ObsoleteException();
              //{END CDB3.9; DOC 3.4}
          }

          //<summary>
          //Ctor for this class.
          //</summary>
          public NetServerSocket(int port, int backlog, IPAddress bindAddr):base(new IPEndPoint(bindAddr, port))
          {
              //{BEG CDB3.9; DOC 3.4}
              throw new ObsoleteException();
              //{END CDB3.9; DOC 3.4}
          }

          //<summary> 
          //Listen for a connection.
          //</summary>
          public virtual TcpClient AcceptTcpClient()
          {
              //{BEG CDB3.9; DOC 3.4}
              throw new ObsoleteException();
              //{END CDB3.9; DOC 3.4}
          }
      }
}
