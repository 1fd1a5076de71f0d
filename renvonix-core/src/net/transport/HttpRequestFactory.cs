using com.renvonix.utils;
using System;

namespace com.renvonix.net.transport
{
      /// <summary>
      /// This class is a process-wide singleton that hands out HttpRequest objects and takes them
      /// back through freeRequest.
      /// </summary>
      public sealed class HttpRequestFactory : IAutoSingleton
      {
          internal int maxConnections;

          /// <summary>
          /// The browser agent string is passed as the client name when the underlying internet
          /// handle is opened.
          /// </summary>
          private const string BROWSER_AGENT = "Microsoft Internet Explorer";
          //{BEG CDB3.9; REFACTORING}
          private const int DEFAULT_MAX_CONNECTIONS = 2;
          private static HttpRequestFactory singleton;


          private int handleInternet = 0;
          //{END CDB3.9; REFACTORING}

          public static HttpRequestFactory Singleton
          {
              get
              {
                  throw new ObsoleteException();
              }
          }

          public static bool Initialized
          {
              get
              {
                  throw new ObsoleteException();
              }
          }

          /// <summary>
          /// The constructor is internal, so outside code goes through initializeClass and
          /// Singleton.
          /// </summary>
          internal HttpRequestFactory(int maxConnectionsDesired)
          {
              //{BEG CDB3.9; DOC 3.4}
              throw new ObsoleteException();
              //{END CDB3.9; DOC 3.4}
          }

          //{DOC DU-2557; REFACTORING}
          public static void initializeClass(int maxConnections)
          {
              //{BEG CDB3.9; DOC 3.4}
              throw new ObsoleteException();
              //{END CDB3.9; DOC 3.4}
          }

          /// <summary>
          /// selfDestruct is the public path to teardown. destruct is its private counterpart.
          /// </summary>
          public void selfDestruct()
          {
              //{BEG CDB3.9; DOC 3.4}
              throw new ObsoleteException();
              //{END CDB3.9; DOC 3.4}
          }

          //{DOC DU-2557; REFACTORING}
          public HttpRequest allocateRequest(System.String method, IProcessUrl processUrl, System.String targetUrl, bool noUI, bool secure, int connectTimeout, bool ignoreCertificateErrors, System.String proxyUserName, System.String proxyPassword)
          {
              throw new ObsoleteException();
          }

          public void  freeRequest(HttpRequest request)
          {
              //{BEG CDB3.9; DOC 3.4}
              throw new ObsoleteException();
              //{END CDB3.9; DOC 3.4}
          }

          private void  destruct()
          {
              //{BEG CDB3.9; DOC 3.4}
              throw new ObsoleteException();
              //{END CDB3.9; DOC 3.4}
          }
      }
}
