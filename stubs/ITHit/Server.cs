// Stand-in for the ITHit.Server namespace of the WebDAV engine (context, request, response,
// logger and base item interface), written from the calls the PDM server makes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Http;

namespace ITHit.Server
{
    /// <summary>Engine logger.</summary>
    public interface ILogger
    {
        bool IsDebugEnabled { get; }
        void LogDebug(string message);
        void LogError(string message, Exception ex);
    }

    /// <summary>Item of the hierarchy: name, path (URL-encoded, relative to the site root) and dates.</summary>
    public interface IHierarchyItemBaseAsync
    {
        string Name { get; }
        string Path { get; }
        DateTime Created { get; }
        DateTime Modified { get; }
    }

    /// <summary>Request seen by the engine and the items. Headers can be changed by the server.</summary>
    public class DavRequest
    {
        private readonly HttpRequest request;
        public DavRequest(HttpRequest request)
        {
            this.request = request;
            Headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (var h in request.Headers) Headers[h.Key] = h.Value.ToString();
        }
        public IDictionary<string, string> Headers { get; private set; }
        public string HttpMethod => request.Method;
        public Stream InputStream => request.Body;
        public long ContentLength => request.ContentLength ?? 0;
        public string ContentType => request.ContentType;
        public Encoding ContentEncoding
        {
            get
            {
                try
                {
                    var mt = Microsoft.Net.Http.Headers.MediaTypeHeaderValue.Parse(request.ContentType ?? "text/plain");
                    if (mt.Charset.HasValue) return Encoding.GetEncoding(mt.Charset.Value);
                }
                catch (Exception) { }
                return Encoding.UTF8;
            }
        }
        /// <summary>Path and query as sent (still URL-encoded).</summary>
        public string RawUrl => request.PathBase + request.Path.ToUriComponent() + request.QueryString.ToUriComponent();
        public string UrlPrefix => request.Scheme + "://" + request.Host.ToUriComponent();
    }

    /// <summary>Response; the body is buffered so the context can commit before it is sent.</summary>
    public class DavResponse
    {
        private readonly HttpResponse response;
        public DavResponse(HttpResponse response) { this.response = response; }
        public int StatusCode { get => response.StatusCode; set => response.StatusCode = value; }
        public string StatusDescription { get; set; }
        public string ContentType { get => response.ContentType; set => response.ContentType = value; }
        public long ContentLength { get; set; } = -1;
        public MemoryStream OutputStream { get; } = new MemoryStream();
        public void AddHeader(string name, string value) { response.Headers[name] = value; }
        internal HttpResponse Inner => response;
    }

    /// <summary>Context of one request: resolves items and gets the last word before the reply.</summary>
    public abstract class ContextAsync<T> where T : IHierarchyItemBaseAsync
    {
        protected ContextAsync(HttpContext httpContext)
        {
            HttpContext = httpContext;
            if (httpContext != null)
            {
                Request = new DavRequest(httpContext.Request);
                Response = new DavResponse(httpContext.Response);
            }
        }
        public HttpContext HttpContext { get; private set; }
        public DavRequest Request { get; private set; }
        public DavResponse Response { get; private set; }
        /// <summary>Set when the request failed; the context can roll back in BeforeResponseAsync.</summary>
        public Exception Exception { get; set; }
        public virtual Task<T> GetHierarchyItemAsync(string path) => Task.FromResult(default(T));
        public virtual Task BeforeResponseAsync() => Task.CompletedTask;
    }
}
