/*
 * Wraps one WinInet HTTP request handle opened on a connection handle that HttpRequestFactory
 * passes in. The constructor opens the request through open and may set a process-wide connect
 * timeout. send posts the body and repeats until the server answers 200, handling certificate
 * prompts, authentication dialogs and redirects along the way. ResponseContent, getResponseHeader
 * and ResponseHeaders then read the answer from the same handle. Most instance members lock on the
 * object and share handleRequest, which close resets to zero so that it is not closed twice. The
 * static helpers parse URLs and read or expire cookies through WinInet without needing a request.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace com.renvonix.executive
{
	/// <summary>
	/// Part of Renvonix Advisor.
	/// Helper class for making HTTP requests.
	/// </summary>
	public sealed class HttpRequest
	{
        /// <summary>
        /// Passed as the version string to HttpOpenRequest in open.
        /// </summary>
        public const string HTTP_VERSION = "HTTP/1.1";
        public const string METHOD_GET = "GET";
        public const string METHOD_POST = "POST";
        /// <summary>
        /// Ends in a space because send appends the decimal length and a newline, e.g. a 12-byte
        /// body gives "Content-Length: 12" followed by Environment.NewLine.
        /// </summary>
        public const string HEADER_CONTENT_LENGTH = "Content-Length: ";
        /// <summary>
        /// Size of each InternetReadFile chunk in ResponseContent and of the single header buffer
        /// in ResponseHeaders.
        /// </summary>
        private const int READ_BLOCK_SIZE = 4096;

        /// <summary>
        /// Constructs a HttpRequest.<p/>
        /// </summary>
        /// <param name="handleConnect">A handle to a valid FTP/Gopher/Http session.</param>
        /// <param name="method">The HTTP method to use, GET or POST.</param>
        /// <param name="targetUrl">The URL to request, relative to the serverName
        /// supplied to the HttpRequestFactory (e.g. /Oinker).</param>
        /// <param name="noUI">true if user interaction with the server is prohibited,
        /// false otherwise</param>
        /// <param name="secure">true if an HTTPS secure connection is required,
        /// false for non-secure (HTTP) connection</param>
        /// <param name="connectTimeout">The connectTimeout in seconds</param>
        /// <param name="ignoreCertificateErrors">true if SSL certificate errors
        /// should be ignored, false otherwise.</param>
        /// <param name="followRedirects">true if 301 redirects returned by
        /// the server should be followed, false otherwise.</param>
        internal HttpRequest(IntPtr handleConnect, string method, string targetUrl,
            bool noUI, bool secure, int connectTimeout,
            bool ignoreCertificateErrors, bool followRedirects)
        {
            // The fields must be stored before open runs, because open reads secure and
            // ignoreCertificateErrors to build its request flags.
            this.method = method;
            this.handleConnect = handleConnect;
            this.secure = secure;
            this.noUI = noUI;
            this.ignoreCertificateErrors = ignoreCertificateErrors;
            this.followRedirects = followRedirects;
            // If HttpOpenRequest fails, open throws and no object is returned.
            open(method, targetUrl);
            // A timeout of zero or less leaves WinInet's default connect timeout in place.
            if (connectTimeout > 0)
            {
                IntPtr lpInt = IntPtr.Zero;
                try
                {
                    lpInt = Marshal.AllocHGlobal(4);
                    // Converts seconds to the milliseconds WinInet expects, e.g. 30 becomes 30000.
                    Marshal.WriteInt32(lpInt, 0, connectTimeout * 1000);
                    // A zero handle makes this a global WinInet option, so it applies to the whole
                    // process, not just this request.
                    Wininet.InternetSetOption(IntPtr.Zero, Wininet.INTERNET_OPTION_CONNECT_TIMEOUT, lpInt, 4);
                }
                finally
                {
                    // Frees the 4-byte block whether or not InternetSetOption succeeded.
                    if (IntPtr.Zero != lpInt)
                        Marshal.FreeHGlobal(lpInt);
                }
            }
        }

        /// <summary>
        /// Decomposes a full URL into it's basic constituents.
        /// </summary>
        /// <param name="URL">The URL to decompose</param>
        /// <param name="protocolOut">Returned protocol (one of the URL_SCHEME_* constants
        /// defined in the Wininet class, the value will be -1 if the protocol is unknown).</param>
        /// <param name="hostOut">Returned host name (e.g. xxx.xxx.xxx.net)</param>
        /// <param name="portOut">Returned port number, -1 if port number is not specified.</param>
        /// <param name="pathOut">Returned path</param>
        public static void parseURL(string URL, int[] protocolOut, string[] hostOut,
                                    int[] portOut, string[] pathOut)
        {
            // Each text field gets a preset string of a fixed length, with its length field set to
            // match. Those lengths are the largest sizes offered, e.g. 2048 characters for the
            // path.
            Wininet.URL_COMPONENTS components = new Wininet.URL_COMPONENTS();
            // InternetCrackUrl requires dwStructSize to hold the structure's marshalled size.
            components.dwStructSize = (uint)Marshal.SizeOf(typeof(Wininet.URL_COMPONENTS));
            components.szScheme = new string(' ', 32);
            components.dwSchemeLength = 32;
            components.szHostName = new string(' ', 256);
            components.dwHostNameLength = 256;
            components.szUserName = new string(' ', 128);
            components.dwUserNameLength = 128;
            components.szPassword = new string(' ', 128);
            components.dwPasswordLength = 128;
            components.szUrlPath = new string(' ', 2048);
            components.dwUrlPathLength = 2048;
            components.szExtraInfo = new string(' ', 2083);
            components.dwExtraInfoLength = 2083;
            // ICU_ESCAPE is passed as the crack flag. On failure the WinInet error code goes into
            // the exception.
            if (!Wininet.InternetCrackUrl(URL, URL.Length, Wininet.ICU_ESCAPE, ref components))
                throw new HttpRequestException("InternetCrackUrl failed", Wininet.GetLastError());
            // protocolOut is written without a null check, so it must be a non-null array of at
            // least one element. The other three outputs may be null to skip them.
            protocolOut[0] = components.nScheme;
            if (null != hostOut)
                hostOut[0] = components.szHostName;
            if (null != portOut)
                portOut[0] = components.nPort;
            if (null != pathOut)
                pathOut[0] = components.szUrlPath;

        }


        /// <summary>
        /// Returns the cookies for the specified host.<p/>
        /// </summary>
        /// <param name="cookiePath">Where to look for cookies e.g. http://www.xxx.yyy.com</param>
        /// <returns>The cookies as a semicolon delimited string.</returns>
        public static string getCookies(string cookiePath)
        {
            // Uses two calls: the first, with no buffer, gets the needed size in lpdwDataSize; the
            // second fills a StringBuilder of that capacity.
            StringBuilder builder = null;
            string fullCookie = "";
            int [] lpdwDataSize = new int[1];
            if (!Wininet.InternetGetCookie(cookiePath, fullCookie, builder, lpdwDataSize))
                throw new HttpRequestException("InternetGetCookie failed", Wininet.GetLastError());
            builder = new StringBuilder(lpdwDataSize[0]);
            if (!Wininet.InternetGetCookie(cookiePath, fullCookie, builder, lpdwDataSize))
                throw new HttpRequestException("InternetGetCookie failed", Wininet.GetLastError());
            return builder.ToString();
        }


        /// <summary>
        /// Removes a cookie from the cache associated with the HTTP client window.
        /// A new cookie can be placed in the cache by a following call to put().
        /// </summary>
        /// <param name="cookiePath">URL of server, e.g., "http://www.host.net".</param>
        /// <param name="cookieName">Name of cookie to remove, e.g., "myCookie" which has a
        /// value of "myValue" will be removed by using "myCookie"</param>
        public static void removeCookie(string cookiePath, string cookieName)
        {
            // Rewrites the named cookie with an expiry in the past and path=/, which makes WinInet
            // drop it from its cookie store.
            if (!Wininet.InternetSetCookie(cookiePath, cookieName, ";expires=Tue, 01-Jan-1980 06:00:00 GMT; path=/"))
                throw new HttpRequestException("InternetSetCookie failed", Wininet.GetLastError());
        }


        /// <summary>
        /// Adds a header to the HTTP request.<p/>
        /// If the specified header already exists, the new header value overwrites the one
        /// currently in the request.
        /// </summary>
        /// <param name="header">The header to add</param>
        public void addHeader(string header)
        {
            // Needs an open request handle and takes no lock. ADD together with REPLACE overwrites
            // an existing header of the same name instead of adding a second one.
            if (!Wininet.HttpAddRequestHeaders(handleRequest, header,
                header.Length, Wininet.HTTP_ADDREQ_FLAG_ADD | Wininet.HTTP_ADDREQ_FLAG_REPLACE))
            {
                int errorCode = Wininet.GetLastError();
                throw new HttpRequestException("Unable to add HTTP header " + header, errorCode);
            }
        }


        /// <summary>
        /// Closes this request.
        /// </summary>
        public void close()
        {
            // Resetting the handle to zero makes close repeatable and lets open create a fresh
            // handle later, which send does when it follows a redirect.
            lock (this)
            {
                if (handleRequest != IntPtr.Zero)
                {
                    Wininet.InternetCloseHandle(handleRequest);
                    handleRequest = IntPtr.Zero;
                }
            }
        }

        /// <summary>
        /// Destructor.
        /// </summary>
        ~HttpRequest()
        {
            // Releases the request handle if the caller never called close. The connection handle
            // is never closed here.
            close();
        }


        /// <summary>
        /// The content of the response message as a byte array.
        /// </summary>
        public sbyte[] ResponseContent
        {
            get
            {
                lock (this)
                {
                    // Native 4-byte slot that receives the numeric Content-Length. Its address is
                    // kept as an int because HttpQueryInfo is called with an int buffer address.
                    int lpdwXContentLength = 0;
                    IntPtr lpBuffer = IntPtr.Zero;
                    try
                    {
                        lpdwXContentLength = (int)Marshal.AllocHGlobal(4);
                        if (0 == lpdwXContentLength)
                            throw new HttpRequestException("Error allocating content-length buffer");
                        // contentStream collects the body; transferBuffer is the managed staging
                        // area that each native chunk is copied through.
                        MemoryStream contentStream = new MemoryStream();
                        lpBuffer = Marshal.AllocHGlobal(READ_BLOCK_SIZE);
                        byte[] transferBuffer = new byte[READ_BLOCK_SIZE];
                        if (lpBuffer == IntPtr.Zero)
                            throw new HttpRequestException("Error allocating content buffer");
                        int contentLength = -1;
                        int[] lpdwBufferLength = new int[] { 4 };
                        // HTTP_QUERY_FLAG_NUMBER asks for the header as a 32-bit number. If the
                        // header is missing the query fails, contentLength stays -1, and the
                        // read-until-empty branch runs.
                        if (Wininet.HttpQueryInfo(handleRequest, Wininet.HTTP_QUERY_CONTENT_LENGTH | Wininet.HTTP_QUERY_FLAG_NUMBER,
                            lpdwXContentLength, lpdwBufferLength, null))
                        {
                            contentLength = Marshal.ReadInt32((IntPtr)lpdwXContentLength);
                        }
                        if (-1 != contentLength)
                        {
                            // Content-Length specified - read content this way
                            int [] lpdwNumberOfBytesRead = new int[1];
                            // Reads in chunks until the declared length is used up, e.g. 10000
                            // bytes are read as 4096, 4096 and 1808. A zero-byte read before the
                            // count is reached throws.
                            int bytesToRead = contentLength;
                            while (bytesToRead > 0)
                            {
                                int read = Math.Min(READ_BLOCK_SIZE, bytesToRead);
                                if (!Wininet.InternetReadFile(handleRequest, lpBuffer, read, lpdwNumberOfBytesRead))
                                {
                                    int errorCode = Wininet.GetLastError();
                                    throw new HttpRequestException("InternetReadFile failed, error code = " +
                                        errorCode.ToString(), errorCode);
                                }
                                if (0 != lpdwNumberOfBytesRead[0])
                                {
                                    Marshal.Copy(lpBuffer, transferBuffer, 0, lpdwNumberOfBytesRead[0]);
                                    contentStream.Write(transferBuffer, 0, lpdwNumberOfBytesRead[0]);
                                    // Subtracts the bytes actually read, which can be fewer than
                                    // requested.
                                    bytesToRead -= lpdwNumberOfBytesRead[0];
                                }
                                else
                                {
                                    throw new HttpRequestException("InternetReadFile returned no data before end of content");
                                }
                            }
                            // check for no more bytes
                            if (!Wininet.InternetReadFile(handleRequest, lpBuffer, 1,
                                lpdwNumberOfBytesRead) || 0 != lpdwNumberOfBytesRead[0])
                            {
                                // Reached when the extra 1-byte read fails, or when it returns
                                // data beyond the declared Content-Length.
                                int errorCode = Wininet.GetLastError();
                                throw new HttpRequestException("InternetReadFile failed (2), error code = " +
                                    errorCode.ToString(), errorCode);
                            }
                        }
                        else
                        {
                            // Client does not know content length - just read until we get 0 bytes
                            int [] lpdwNumberOfBytesRead = new int[1];
                            // Without a length, the first zero-byte read marks the end of the
                            // body.
                            while (true)
                            {
                                if (!Wininet.InternetReadFile(handleRequest, lpBuffer, READ_BLOCK_SIZE,
                                    lpdwNumberOfBytesRead))
                                {
                                    int errorCode = Wininet.GetLastError();
                                    throw new HttpRequestException("InternetReadFile failed, error code = " +
                                        errorCode.ToString(), errorCode);
                                }
                                if (0 == lpdwNumberOfBytesRead[0])
                                    break;
                                Marshal.Copy(lpBuffer, transferBuffer, 0, lpdwNumberOfBytesRead[0]);
                                contentStream.Write(transferBuffer, 0, lpdwNumberOfBytesRead[0]);
                            }
                            // check for no more bytes
                            if (!Wininet.InternetReadFile(handleRequest, lpBuffer, 1,
                                lpdwNumberOfBytesRead) || 0 != lpdwNumberOfBytesRead[0])
                            {
                                int errorCode = Wininet.GetLastError();
                                throw new HttpRequestException("InternetReadFile failed (2), error code = " +
                                    errorCode.ToString(), errorCode);
                            }
                        }
                        // The body has been consumed from the handle, so a second call does not
                        // get the same bytes again. The lock is held for the whole read, so two
                        // threads cannot interleave their chunks.
                        return (sbyte[])(Array)contentStream.ToArray();
                    }
                    finally
                    {
                        // Both native buffers are freed on every path, including after any of the
                        // exceptions above.
                        if (0 != lpdwXContentLength)
                            Marshal.FreeHGlobal((IntPtr)lpdwXContentLength);
                        if (IntPtr.Zero != lpBuffer)
                            Marshal.FreeHGlobal(lpBuffer);
                    }
                }
            }
        }

        /// <summary>
        /// Returns the value of the specified response header.
        /// </summary>
        /// <param name="headerID">One of the HTTP_QUERY_* constants defined in the Wininet class.</param>
        /// <returns>The header value as a string.</returns>
        public string getResponseHeader(int headerID)
        {
            lock (this)
            {
                // Stays null unless the insufficient-buffer path runs, so the method returns null
                // if the size probe unexpectedly succeeds.
                string result = null;
                int [] lpdwBufferLength = new int[1];
                int [] lpdwIndex = new int[1];
                // Probes with no buffer and zero length. The expected failure is
                // ERROR_INSUFFICIENT_BUFFER, with the needed byte count placed in
                // lpdwBufferLength. An index of 0 selects the first occurrence of the header.
                if (!Wininet.HttpQueryInfo(handleRequest, headerID, 0, lpdwBufferLength,
                    lpdwIndex))
                {
                    int errorCode = Wininet.GetLastError();
                    switch (errorCode)
                    {
                        case Wininet.ERROR_INSUFFICIENT_BUFFER:
                            {
                                int lpBuffer = 0;
                                try
                                {
                                    // The size is saved first because the second HttpQueryInfo
                                    // call overwrites lpdwBufferLength. All len bytes of the
                                    // allocation are then copied.
                                    int len = lpdwBufferLength[0];
                                    lpBuffer = (int)Marshal.AllocHGlobal(len);
                                    if (0 == lpBuffer)
                                        throw new OutOfMemoryException("Error allocating HTTP header buffer");
                                    if (!Wininet.HttpQueryInfo(handleRequest, headerID,
                                        lpBuffer, lpdwBufferLength, lpdwIndex))
                                    {
                                        throw new Win32Exception(Wininet.GetLastError());
                                    }
                                    sbyte[] bBuffer = new sbyte[len];
                                    Marshal.Copy((IntPtr)lpBuffer, (byte[])(Array)bBuffer, 0, len);
                                    // The raw bytes are turned into characters through
                                    // SupportClass.ToCharArray before the string is built.
                                    result = new string(SupportClass.ToCharArray((byte[])(Array)bBuffer));
                                }
                                finally
                                {
                                    if (0 != lpBuffer)
                                        Marshal.FreeHGlobal((IntPtr)lpBuffer);
                                }
                                break;
                            }
                        // Any header that is absent lands here, whatever headerID was asked for,
                        // so the redirect message appears for every missing header.
                        case Wininet.ERROR_HTTP_HEADER_NOT_FOUND:
                            {
                                // means a redirect has been sent from the server, but the Location header
                                // has not yet been set on the resource requested.  Hence a redirect must
                                // occur, but where?
                                throw new HttpRequestException("Http request failed: the server sent a " +
                                                               "redirect response without specifying the new location.");
                            }
                        // Every other probe failure becomes a Win32Exception that carries the
                        // WinInet error code.
                        default:
                            throw new Win32Exception(errorCode);
                    }
                }
                return result;
            }
        }


        /// <summary>
        /// The entire response message header, with one name:value pair
        /// per line.
        /// </summary>
        public string ResponseHeaders
        {
            get
            {
                lock (this)
                {
                    int lpXContent = 0;
                    try
                    {
                        // Uses one fixed 4096-byte buffer with no retry. A header block larger
                        // than that makes HttpQueryInfo fail, and the getter throws.
                        lpXContent = (int)Marshal.AllocHGlobal(READ_BLOCK_SIZE);
                        if (0 == lpXContent)
                            throw new HttpRequestException("Error allocating content buffer");
                        int [] lpdwBufferLength = new int[] {READ_BLOCK_SIZE};
                        if (!Wininet.HttpQueryInfo(handleRequest, Wininet.HTTP_QUERY_RAW_HEADERS_CRLF,
                            lpXContent, lpdwBufferLength, null))
                        {
                            int errorCode = Wininet.GetLastError();
                            throw new HttpRequestException("HttpQueryInfo failed, error code = " + errorCode.ToString(),
                                errorCode);
                        }
                        // On success HttpQueryInfo replaces the buffer size with the actual header
                        // length, so only those bytes are copied.
                        int headersLength = lpdwBufferLength[0];
                        sbyte[] bHeaders = new sbyte[headersLength];
                        Marshal.Copy((IntPtr)lpXContent, (byte[])(Array)bHeaders, 0, headersLength);
                        // HTTP_QUERY_RAW_HEADERS_CRLF returns the headers separated by CRLF, which
                        // gives one name:value pair per line.
                        return new string(SupportClass.ToCharArray((byte[])(Array)bHeaders));
                    }
                    finally
                    {
                        if (0 != lpXContent)
                            Marshal.FreeHGlobal((IntPtr)lpXContent);
                    }
                }
            }
        }


        /// <summary>
        /// Open an HTTP request handle.
        /// </summary>
        /// <param name="method">The HTTP method to use, typically GET or POST.</param>
        /// <param name="targetUrl">A dir/filename for the object name of the
        /// requested resource.</param>
        public void open(string method, string targetUrl)
        {
            lock (this)
            {
                // Does nothing while a request handle is open. After close it opens a new one,
                // possibly with a different method or target.
                if (IntPtr.Zero == handleRequest)
                {
                    // The certificate-ignore flags are added only in the secure branch below, so
                    // they have no effect on plain HTTP.
                    int certificateFlags = ignoreCertificateErrors ?
                        (Wininet.INTERNET_FLAG_IGNORE_CERT_CN_INVALID |
                         Wininet.INTERNET_FLAG_IGNORE_CERT_DATE_INVALID) : 0;
                    // The two branches share the redirect, keep-connection and no-cache flags.
                    // Only the secure branch adds the certificate flags and INTERNET_FLAG_SECURE.
                    int dwFlags = secure ? (certificateFlags
                           | Wininet.INTERNET_FLAG_IGNORE_REDIRECT_TO_HTTP // allow redirects from HTTPS to HTTP
                           | Wininet.INTERNET_FLAG_IGNORE_REDIRECT_TO_HTTPS // allow redirects from HTTP to HTTPS
                           | Wininet.INTERNET_FLAG_KEEP_CONNECTION // do not terminate the connection
                           | Wininet.INTERNET_FLAG_NO_CACHE_WRITE // do not write to the cache
                           | Wininet.INTERNET_FLAG_PRAGMA_NOCACHE // resolve the request at the origin server
                           | Wininet.INTERNET_FLAG_SECURE) // use SSL/TLS
                                              :
                                                                                (Wininet.INTERNET_FLAG_IGNORE_REDIRECT_TO_HTTP
                            | Wininet.INTERNET_FLAG_IGNORE_REDIRECT_TO_HTTPS
                            | Wininet.INTERNET_FLAG_KEEP_CONNECTION // do not terminate the connection
                                                                                | Wininet.INTERNET_FLAG_NO_CACHE_WRITE // do not write to the cache
                                                                                | Wininet.INTERNET_FLAG_PRAGMA_NOCACHE); // resolve the request at the origin server
                    // The request is opened on the connection handle given to the constructor, so
                    // the server and port are fixed by that connection.
                    handleRequest = Wininet.HttpOpenRequest(handleConnect, method, targetUrl,
                        HttpRequest.HTTP_VERSION, null, 0, dwFlags, 0);
                    // On failure handleRequest stays zero, so a later open call tries again.
                    if (IntPtr.Zero == handleRequest)
                    {
                        int errorCode = Wininet.GetLastError();
                        throw new HttpRequestException("Could not open an Http request.", errorCode);
                    }
                }
            }
        }


        /// <summary>
        /// Sends a request.
        /// </summary>
        /// <param name="content">Content to send.</param>
        public void send(byte[] content)
        {
            // The lock is held for the whole exchange, including any dialogs, so close and the
            // read members wait until send returns.
            lock (this)
            {
                IntPtr lpOptionalContent = IntPtr.Zero;
                try
                {
                    // content must not be null. It is copied into native memory once and reused
                    // for every resend in the loop below.
                    lpOptionalContent = Marshal.AllocHGlobal(content.Length);
                    if (IntPtr.Zero == lpOptionalContent)
                        throw new HttpRequestException("Error allocating content buffer");
                    Marshal.Copy(content, 0, lpOptionalContent, content.Length);
                    // e.g. a 5-byte body adds "Content-Length: 5" to the request before the first
                    // send.
                    String contentLengthHeader = HttpRequest.HEADER_CONTENT_LENGTH +
                        content.Length.ToString() + System.Environment.NewLine;
                    this.addHeader(contentLengthHeader);
                    // send the request
                    int [] httpStatus = new int[1];
                    int [] lpdwBufferLength = new int[] {4};
                    // Limits the automatic unknown-CA retry to one per call.
                    bool removedIgnoreCertificateErrors = false;
                    // httpStatus starts at 0, so the body runs at least once. The loop ends only
                    // when the status becomes 200 or an exception is thrown.
                    while (httpStatus[0] != Wininet.HTTP_STATUS_OK)
                    {
                        // No extra headers are passed here; the headers set through addHeader are
                        // already on the handle.
                        if (!Wininet.HttpSendRequest(handleRequest, null, // lpszHeaders
                            0, // dwHeadersLength
                            lpOptionalContent, // lpdwOptionalContent
                            content.Length)) // dwOptionalLength
                        {
                            int errorCode = Wininet.GetLastError();
                            // The first unknown-CA failure with ignoreCertificateErrors set turns
                            // on SECURITY_FLAG_IGNORE_UNKNOWN_CA for this handle and resends. A
                            // second one falls through to the later checks.
                            if (errorCode == Wininet.ERROR_INTERNET_INVALID_CA &&
                                ignoreCertificateErrors && !removedIgnoreCertificateErrors)
                            {
                                removedIgnoreCertificateErrors = true;
                                IntPtr lpInt = Marshal.AllocHGlobal(4);
                                Marshal.WriteInt32(lpInt, Wininet.SECURITY_FLAG_IGNORE_UNKNOWN_CA);
                                Wininet.InternetSetOption(handleRequest, Wininet.INTERNET_OPTION_SECURITY_FLAGS, lpInt, 4);
                                Marshal.FreeHGlobal(lpInt);
                                continue;
                            }
                            else if (!noUI && secure)
                            {
                                // WinInet's certificate dialog is shown only when UI is allowed,
                                // the connection is secure and the error is one of these
                                // certificate errors. Any other error is thrown below.
                                if (errorCode == Wininet.ERROR_INTERNET_SEC_CERT_DATE_INVALID ||
                                        errorCode == Wininet.ERROR_INTERNET_SEC_CERT_CN_INVALID ||
                                        errorCode == Wininet.ERROR_INTERNET_INVALID_CA ||
                                        errorCode == Wininet.ERROR_INTERNET_SEC_CERT_ERRORS ||
                                        errorCode == Wininet.ERROR_INTERNET_SEC_CERT_NO_REV ||
                                        errorCode == Wininet.ERROR_INTERNET_SEC_CERT_REV_FAILED ||
                                        errorCode == Wininet.ERROR_INTERNET_CLIENT_AUTH_CERT_NEEDED)
                                {
                                    // first create a new window so the InternetErrorDlg is on top
                                    Form errorDlgWindow = new Form();
                                    errorDlgWindow.TopMost = true;
                                    // The flags let the dialog change the request's options and
                                    // build the data needed for the retry.
                                    int retVal = Wininet.InternetErrorDlg((int)errorDlgWindow.Handle, handleRequest,
                                        errorCode, Wininet.FLAGS_ERROR_UI_FILTER_FOR_ERRORS |
                                        Wininet.FLAGS_ERROR_UI_FLAGS_CHANGE_OPTIONS |
                                        Wininet.FLAGS_ERROR_UI_FLAGS_GENERATE_DATA, 0);
                                    // close the new dialog, we don't really need it
                                    errorDlgWindow.Dispose();
                                    // FORCE_RETRY and SUCCESS both resend the request, CANCELLED
                                    // throws a rejection message, and any other result throws with
                                    // the original error code.
                                    switch (retVal)
                                    {
                                        case Wininet.ERROR_INTERNET_FORCE_RETRY:
                                            {
                                                continue;
                                            }
                                        case Wininet.ERROR_SUCCESS:
                                            {
                                                continue;
                                            }
                                        case Wininet.ERROR_CANCELLED:
                                            {
                                                throw new HttpRequestException("User rejected an invalid server certificate.");
                                            }
                                        default:
                                            {
                                                throw new HttpRequestException(errorCode);
                                            }
                                    }
                                }
                            }
                            // Reached for every send failure that was not retried above, e.g. any
                            // certificate error when noUI is true.
                            throw new HttpRequestException(errorCode);
                        }
                        // Reads the numeric status code into httpStatus[0], which also drives the
                        // loop condition.
                        if (!Wininet.HttpQueryInfo(handleRequest, Wininet.HTTP_QUERY_FLAG_NUMBER |
                                                   Wininet.HTTP_QUERY_STATUS_CODE,
                                                   httpStatus, lpdwBufferLength, null))
                        {
                            int errorCode = Wininet.GetLastError();
                            throw new HttpRequestException("HttpQueryInfo failed, error code = " +
                                errorCode.ToString(), errorCode);
                        }
                        switch (httpStatus[0])
                        {
                            case Wininet.HTTP_STATUS_OK:
                                {
                                    break;
                                }
                            case Wininet.HTTP_STATUS_DENIED:
                                {
                                    // With noUI the request fails at once. Otherwise, if the user
                                    // confirms in the password dialog, the status is still not
                                    // 200, so the loop resends.
                                    if (noUI || !authorizeUser())
                                        throw new HttpRequestException("Not authorized.", -1);
                                    break;
                                }
                            // The three redirect statuses share one path.
                            case Wininet.HTTP_STATUS_REDIRECT:
                            case Wininet.HTTP_STATUS_MOVED:
                            case Wininet.HTTP_STATUS_REDIRECT_METHOD:
                                {
                                    // get the location
                                    string location = this.getResponseHeader(Wininet.HTTP_QUERY_LOCATION);
                                    // The Location header is read before followRedirects is
                                    // checked, so a missing Location throws even when redirects
                                    // are not followed.
                                    if (this.followRedirects)
                                    {
                                        string targetUrl;
                                        try
                                        {
                                            int [] protocolHolder = new int[1];
                                            string [] hostHolder = new string[1];
                                            int [] portHolder = new int[1];
                                            string [] pathHolder = new string[1];
                                            // Only the path of the Location URL is kept. The
                                            // reopened request still uses the original connection,
                                            // so its host and port stay the same.
                                            parseURL(location, protocolHolder, hostHolder, portHolder, pathHolder);
                                            targetUrl = pathHolder[0];
                                        }
                                        catch (Exception x)
                                        {
                                            // A parse failure is rethrown with only its message
                                            // kept.
                                            throw new HttpRequestException(x.Message);
                                        }
                                        // close followed by open replaces the handle. Because the
                                        // status is not 200, the loop then resends the body on the
                                        // new handle.
                                        this.close();
                                        this.open(method, targetUrl);
                                    }
                                    else
                                    {
                                        throw new HttpRequestException("The request was redirected");
                                    }
                                    break;
                                }
                            case Wininet.HTTP_STATUS_PROXY_AUTH_REQ:
                                {
                                    // With noUI a 407 response is thrown, with the status as the
                                    // error code.
                                    if (noUI)
                                        throw new HttpRequestException(httpStatus[0]);
                                    // get the error code
                                    int errorCode = Wininet.GetLastError();
                                    Form noUIWindow = new Form();
                                    int retVal = Wininet.InternetErrorDlg((int)noUIWindow.Handle, handleRequest, errorCode,
                                        Wininet.FLAGS_ERROR_UI_FILTER_FOR_ERRORS | Wininet.FLAGS_ERROR_UI_FLAGS_CHANGE_OPTIONS |
                                        Wininet.FLAGS_ERROR_UI_FLAGS_GENERATE_DATA, 0);
                                    noUIWindow.Close();
                                    // FORCE_RETRY leaves the status at 407, so the loop resends.
                                    // SUCCESS sets the status to 200, which ends the loop without
                                    // sending again.
                                    switch (retVal)
                                    {
                                        case Wininet.ERROR_INTERNET_FORCE_RETRY:
                                            {
                                                break;
                                            }
                                        case Wininet.ERROR_SUCCESS:
                                            {
                                                httpStatus[0] = Wininet.HTTP_STATUS_OK;
                                                break;
                                            }
                                        case Wininet.ERROR_CANCELLED:
                                            {
                                                throw new HttpRequestException(
                                                    ExecutiveStrings.getLocalizedString("EXECUTIVE_PROXY_AUTHENTICATION_CANCELED"));
                                            }
                                        default:
                                            {
                                                throw new HttpRequestException(
                                                    ExecutiveStrings.getLocalizedString("EXECUTIVE_PROXY_AUTHENTICATION_CANCELED", errorCode));
                                            }
                                    }
                                    break;
                                }
                            default:
                                {
                                    // Any status not handled above throws, with the HTTP status
                                    // number as the error code.
                                    throw new HttpRequestException(httpStatus[0]);
                                }
                        }
                    }
                }
                finally
                {
                    // The native body buffer is freed however the loop ends.
                    if (IntPtr.Zero != lpOptionalContent)
                        Marshal.FreeHGlobal(lpOptionalContent);
                }
            }
        }

        /// <summary>
        /// The "authorize user" function.
        /// </summary>
        /// <returns>true if the user agrees.</returns>
        private bool authorizeUser()
        {
            // Shows WinInet's password dialog for this request. Only a FORCE_RETRY result returns
            // true; SUCCESS, CANCELLED and any other result return false.
            Form noUIWindow = new Form();
            switch (Wininet.InternetErrorDlg((int)noUIWindow.Handle, handleRequest, Wininet.ERROR_INTERNET_INCORRECT_PASSWORD,
                Wininet.FLAGS_ERROR_UI_FILTER_FOR_ERRORS | Wininet.FLAGS_ERROR_UI_FLAGS_CHANGE_OPTIONS |
                Wininet.FLAGS_ERROR_UI_FLAGS_GENERATE_DATA, 0))
            {
                case Wininet.ERROR_INTERNET_FORCE_RETRY:
                    {
                        noUIWindow.Close();
                        return true;
                    }
                case Wininet.ERROR_SUCCESS:
                    {
                        break;
                    }
                case Wininet.ERROR_CANCELLED:
                    {
                        break;
                    }
            }
            noUIWindow.Close();
            return false;
        }
        /// <summary>
        /// Connection handle from the factory's InternetConnect. Every request opened by this
        /// object uses it, including reopened ones.
        /// </summary>
        internal readonly IntPtr handleConnect;
        private readonly string method;
        private readonly bool secure;
        private readonly bool noUI;
        private readonly bool ignoreCertificateErrors;
        /// <summary>
        /// Zero means no request is open. open sets it and close clears it.
        /// </summary>
        private IntPtr handleRequest = IntPtr.Zero;
        /// <summary>
        /// The constructor always overwrites this initial value with its followRedirects argument.
        /// </summary>
        private bool followRedirects = true;
    }
}
