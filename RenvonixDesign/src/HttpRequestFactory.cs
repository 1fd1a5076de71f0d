using System;
using System.Runtime.InteropServices;

namespace com.renvonix.executive
{
	/// <summary>
	/// Part of Renvonix Advisor.
	/// Factory for generating HTTP GET&lt;bits/&gt; and POST&lt;bits/&gt; requests.
	/// </summary>
	public sealed class HttpRequestFactory
	{
        /// <summary>
        /// Agent string passed to InternetOpen, which WinInet sends as the User-Agent header.
        /// </summary>
        private const string BROWSER_AGENT = "Microsoft Internet Explorer";

		/// <summary>
		/// Creates a new request to/from the specified server.
		/// </summary>
		/// <param name="method">The method to use, either GET or POST</param>
		/// <param name="serverName">The name of the server (e.g. fileserver.xxx.com)</param>
		/// <param name="serverPort">The port of the server (80 normally).</param>
		/// <param name="targetUrl">The URL to connect to.e.g. alibrenet /UwaveReposify.exe
		/// for the Posting files to the server.</param>
		/// <param name="noUI">true if user interaction with the server is prohibited,
		/// false otherwise</param>
		/// <param name="secure">true if an HTTPS secure connection is required,
		/// false for non-secure (HTTP) connection</param>
		/// <param name="connectTimeout">The connectTimeout in seconds</param>
		/// <param name="ignoreCertificateErrors">true if SSL certificate errors
		/// should be ignored, false otherwise.</param>
		/// <param name="followRedirects">true if 301 redirects returned by
		/// the server should be followed, false otherwise.</param>
		/// <param name="proxyUserName">proxy user name</param>
        /// <param name="proxyPassword">proxy password</param>
        /// <returns>The new request.</returns>
        public HttpRequest newRequest(string method, string serverName, int serverPort,
			string targetUrl, bool noUI, bool secure, int connectTimeout,
			bool ignoreCertificateErrors, bool followRedirects, string proxyUserName,
			string proxyPassword)
		{
			// Both pointers start as zero outside the try, so the finally block frees only what
			// was actually allocated, including when a later step throws.
			IntPtr lpszProxyUserName = IntPtr.Zero;
			IntPtr lpszProxyPassword = IntPtr.Zero;
			try
			{
				IntPtr connection = Wininet.InternetConnect(handleInternet, serverName, serverPort,
					null, null, Wininet.INTERNET_SERVICE_HTTP,
					0, // dwFlags
					0); // dwContext
				if (connection == IntPtr.Zero)
				{
					// Read immediately after the failed call, before any other call can overwrite
					// the last error.
					int errorCode = Wininet.GetLastError();
					throw new HttpRequestException("InternetConnect failed, error code = " + errorCode.ToString());
				}
				// Proxy credentials are set only for a non-empty user name. In that case
				// proxyPassword must be non-null, because its Length is read.
				if (null != proxyUserName && proxyUserName.Length > 0)
				{
					lpszProxyUserName = Marshal.StringToHGlobalAnsi(proxyUserName);
					Wininet.InternetSetOption(connection, Wininet.INTERNET_OPTION_PROXY_USERNAME,
						lpszProxyUserName, proxyUserName.Length);
					lpszProxyPassword = Marshal.StringToHGlobalAnsi(proxyPassword);
					Wininet.InternetSetOption(connection, Wininet.INTERNET_OPTION_PROXY_PASSWORD,
						lpszProxyPassword, proxyPassword.Length);
				}
				return new HttpRequest(connection, method, targetUrl, noUI, secure, connectTimeout,
					ignoreCertificateErrors, followRedirects);
			}
			finally
			{
				// Runs on both the return path and the exception path, so the unmanaged copies are
				// freed after the options have been set.
				if (IntPtr.Zero != lpszProxyUserName)
					Marshal.FreeHGlobal(lpszProxyUserName);
				if (IntPtr.Zero != lpszProxyPassword)
					Marshal.FreeHGlobal(lpszProxyPassword);
			}
		}

		/// <summary>
		/// Private, so instances come only from Singleton and all requests share one InternetOpen
		/// session handle.
		/// </summary>
		private HttpRequestFactory()
		{
			// INTERNET_OPEN_TYPE_PRECONFIG takes the proxy settings configured on the system.
			handleInternet = Wininet.InternetOpen(BROWSER_AGENT,
				Wininet.INTERNET_OPEN_TYPE_PRECONFIG, null, null, 0);
			// Throwing here leaves singleton null, so the next Singleton access tries InternetOpen
			// again.
			if (handleInternet == IntPtr.Zero)
			{
				int errorCode = Wininet.GetLastError();
				throw new HttpRequestException("HttpPipe.Connector.connect: InternetOpen failed, error code = " +
					errorCode.ToString());
			}
		}

		/// <summary>
		/// Return our "Singleton" object.
		/// @since 1/2009
		/// </summary>
		public static HttpRequestFactory Singleton
		{
			get
			{
				// Serializes first access so that InternetOpen is called by only one thread.
				lock (typeof(HttpRequestFactory))
				{
					if (null == singleton)
						singleton = new HttpRequestFactory();
					return singleton;
				}
			}
		}

		/// <summary>
		/// Our "Singleton" object.
		/// @since 1/2009
		/// </summary>
		private static HttpRequestFactory singleton = null;

		/// <summary>
		/// One connection for WinInet services.
		/// </summary>
		private readonly IntPtr handleInternet;
	}
}
