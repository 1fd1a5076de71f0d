using System.IO;
using System.Net;
using System.Net.Sockets;
using com.renvonix.utils;

namespace com.renvonix.net.transport
{
      /// <summary>
      /// This class derives from TcpClient and adds the net context along with buffered stream
      /// accessors.
      /// </summary>
      public class NetSocket : TcpClient 
      {
          //<summary>
          //Holds reference to the renvonix context
          //</summary>
          private com.renvonix.net.core.NetContext context;

          public virtual Stream BufferedInputStream
          {
              get
              {
                  throw new ObsoleteException();
              }
          }

          public virtual Stream BufferedOutputStream
          {
              get
              {
                  throw new ObsoleteException();
              }
          }

          public virtual Stream BufferedStream
          {
              get
              {
                  throw new ObsoleteException();
              }
          }

          //<summary> 
          //Ctor for this client-side socket class.
          //</summary>
          public NetSocket(com.renvonix.net.core.NetContext context)
          {
              //{BEG CDB3.9; DOC 3.4}
              throw new ObsoleteException();
              //{END CDB3.9; DOC 3.4}
          }

          //<summary> 
          //Ctor for this client-side socket class.
          //</summary>
          public NetSocket(com.renvonix.net.core.NetContext context, IPAddress address, int port):base(address.ToString(), port)
          {
              //{BEG CDB3.9; DOC 3.4}
              throw new ObsoleteException();
              //{END CDB3.9; DOC 3.4}
          }

          /// <summary>
          /// This Close hides TcpClient.Close rather than overriding it, so calls made through a
          /// TcpClient reference skip it.
          /// </summary>
          public virtual void  Close()
          {
              //{BEG CDB3.9; DOC 3.4}
              throw new ObsoleteException();
              //{END CDB3.9; DOC 3.4}
          }
    }
}
