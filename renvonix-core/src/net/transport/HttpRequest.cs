using System;
using com.renvonix.utils;

namespace com.renvonix.net.transport
{
      /// <summary>
      /// This class is a sealed wrapper for a single HTTP request. Instances come from
      /// HttpRequestFactory through an internal constructor.
      /// </summary>
      public sealed class HttpRequest
      {
          public const string HTTP_VERSION = "HTTP/1.1";
          public const string METHOD_GET = "GET";
          public const string METHOD_POST = "POST";
          /// <summary>
          /// Both header constants end with a colon and a space, so callers append only the value.
          /// </summary>
          public const string HEADER_CONTENT_LENGTH = "Content-Length: ";
          public const string HEADER_REQUEST_ID = "RequestID: ";
          private const int READ_BLOCK_SIZE = 4096;
          /// <summary>
          /// sequence is static, so all requests share it. NextSequence throws before it could
          /// increment the value.
          /// </summary>
          private static int sequence = 0;
          //{BEG CDB3.9; DOC 3.4}
          private String method;
          private bool secure;

          private bool noUI;

          private int handleRequest;

          private bool ignoreCertificateErrors = false;


          /// <summary>
          /// handleConnect is internal, which lets the factory read it.
          /// </summary>
          internal int handleConnect = 0;
          //{END CDB3.9; DOC 3.4}

          //{DOC DU-2595}
          private bool followRedirects = true;

          public ManagedByteArray ResponseContent
          {
              get
              {
                  throw new ObsoleteException();
              }
          }

          public System.String ResponseHeaders
          {
              get
              {
                  throw new ObsoleteException();
              }
          }

          public int ContentLength
          {
              set
              {
                  throw new ObsoleteException();
              }
          }

          public int RequestId
          {
              set
              {
                  throw new ObsoleteException();
              }
          }

          //{DOC DU-2557}
          public int ConnectTimeout
          {
              set
              {
                  throw new ObsoleteException();
              }

          }

          public String Location
          {
              get
              {
                  throw new ObsoleteException();
              }

          }

          public bool FollowRedirects
          {
              set
              {
                  throw new ObsoleteException();
              }

          }

          private static int NextSequence
          {
              get
              {
                  throw new ObsoleteException();

              }
          }


          //{DOC DU-2557}
          internal HttpRequest(int handleConnect, String method, System.String targetUrl, bool noUI, bool secure, int connectTimeout, bool ignoreCertificateErrors)
          {
              //{BEG CDB3.9; DOC 3.4}
              throw new ObsoleteException();
              //{END CDB3.9; DOC 3.4}
          }

          /// <summary>
          /// The finalizer calls close(), and close() always throws. An exception thrown from a
          /// finalizer on .NET Framework 4.8 ends the process, so the finalizer catches the
          /// exception that close() throws.
          /// </summary>
          ~HttpRequest()
          {
              try
              {
                  close();
              }
              catch (ObsoleteException)
              {
              }
          }

          //{DOC DU-2557}
          public void open(System.String method, System.String targetUrl)
          {
              //{BEG CDB3.9; DOC 3.4}
              throw new ObsoleteException();
              //{END CDB3.9; DOC 3.4}
          }

          public void close()
          {
              //{BEG CDB3.9; DOC 3.4}
              throw new ObsoleteException();
              //{END CDB3.9; DOC 3.4}
          }

          public void  send(ManagedByteArray content)
          {
              //{BEG CDB3.9; DOC 3.4}
              throw new ObsoleteException();
              //{END CDB3.9; DOC 3.4}
          }

          public void  addHeader(System.String header)
          {
              //{BEG CDB3.9; DOC 3.4}
              throw new ObsoleteException();
              //{END CDB3.9; DOC 3.4}
          }

          public System.String getHeader(int headerNumber)
          {
              //{BEG CDB3.9; DOC 3.4}
              throw new ObsoleteException();
              //{END CDB3.9; DOC 3.4}
          }

          //{DOC DU-2557}
          private bool authorizeUser()
          {
              //{BEG CDB3.9; DOC 3.4}
              throw new ObsoleteException();
              //{END CDB3.9; DOC 3.4}
          }
      }
}
