// Stand-in for the public types of the WebDAV engine ITHit.WebDAV.Server and its sub-namespaces
// (Class1, Class2, DeltaV, Paging, Logger, MicrosoftExtensions): only what the PDM server calls.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using ITHit.Server;
using ITHit.WebDAV.Server.Paging;
using Microsoft.AspNetCore.Http;

namespace ITHit.WebDAV.Server
{
    /// <summary>Item the engine serves.</summary>
    public interface IHierarchyItemAsync : IHierarchyItemBaseAsync
    {
        Task CopyToAsync(IItemCollectionAsync destFolder, string destName, bool deep, MultistatusException multistatus);
        Task MoveToAsync(IItemCollectionAsync destFolder, string destName, MultistatusException multistatus);
        Task DeleteAsync(MultistatusException multistatus);
        Task<IEnumerable<PropertyValue>> GetPropertiesAsync(IList<PropertyName> names, bool allprop);
        Task<IEnumerable<PropertyName>> GetPropertyNamesAsync();
        Task UpdatePropertiesAsync(IList<PropertyValue> setProps, IList<PropertyName> delProps, MultistatusException multistatus);
    }

    /// <summary>Item with children.</summary>
    public interface IItemCollectionAsync : IHierarchyItemAsync
    {
        Task<PageResults> GetChildrenAsync(IList<PropertyName> propNames, long? offset, long? nResults, IList<OrderProperty> orderProps);
    }

    /// <summary>Context over an ASP.NET Core request.</summary>
    public abstract class ContextCoreAsync<T> : ContextAsync<T> where T : IHierarchyItemBaseAsync
    {
        protected ContextCoreAsync(HttpContext httpContext) : base(httpContext) { }
    }

    /// <summary>Qualified property name.</summary>
    public sealed class PropertyName : IEquatable<PropertyName>
    {
        public PropertyName(string name, string ns) { Name = name; Namespace = ns ?? ""; }
        public string Name { get; }
        public string Namespace { get; }
        public bool Equals(PropertyName other) => other != null && other.Name == Name && other.Namespace == Namespace;
        public override bool Equals(object obj) => Equals(obj as PropertyName);
        public override int GetHashCode() => (Namespace + ":" + Name).GetHashCode();
        public override string ToString() => Namespace + Name;
    }

    /// <summary>Property name with its value.</summary>
    public class PropertyValue
    {
        public PropertyValue(PropertyName qualifiedName, string value) { QualifiedName = qualifiedName; Value = value; }
        public PropertyName QualifiedName { get; }
        public string Value { get; set; }
    }

    /// <summary>HTTP status with its reason phrase.</summary>
    public sealed class DavStatus
    {
        public DavStatus(int code, string description) { Code = code; Description = description; }
        public int Code { get; }
        public string Description { get; }
        public static readonly DavStatus OK = new DavStatus(200, "OK");
        public static readonly DavStatus CREATED = new DavStatus(201, "Created");
        public static readonly DavStatus MULTI_STATUS = new DavStatus(207, "Multi-Status");
        public static readonly DavStatus BAD_REQUEST = new DavStatus(400, "Bad Request");
        public static readonly DavStatus FORBIDDEN = new DavStatus(403, "Forbidden");
        public static readonly DavStatus NOT_FOUND = new DavStatus(404, "Not Found");
        public static readonly DavStatus NOT_ALLOWED = new DavStatus(405, "Method Not Allowed");
        public static readonly DavStatus CONFLICT = new DavStatus(409, "Conflict");
        public static readonly DavStatus PRECONDITION_FAILED = new DavStatus(412, "Precondition Failed");
        public static readonly DavStatus LOCKED = new DavStatus(423, "Locked");
        public static readonly DavStatus INTERNAL_ERROR = new DavStatus(500, "Internal Server Error");
        public static readonly DavStatus NOT_IMPLEMENTED = new DavStatus(501, "Not Implemented");
    }

    /// <summary>Error with the HTTP status the client gets (500 unless given).</summary>
    public class DavException : Exception
    {
        public DavException() : this("Internal error", null, DavStatus.INTERNAL_ERROR) { }
        public DavException(string message) : this(message, null, DavStatus.INTERNAL_ERROR) { }
        public DavException(string message, Exception inner) : this(message, inner, DavStatus.INTERNAL_ERROR) { }
        public DavException(string message, DavStatus status) : this(message, null, status) { }
        public DavException(string message, Exception inner, DavStatus status) : base(message, inner) { Code = status ?? DavStatus.INTERNAL_ERROR; }
        public DavStatus Code { get; }
    }

    /// <summary>Errors of single items in an operation on several items; answered as 207.</summary>
    public class MultistatusException : DavException
    {
        private readonly List<KeyValuePair<string, DavException>> inner = new List<KeyValuePair<string, DavException>>();
        public MultistatusException() : base("Multistatus", DavStatus.MULTI_STATUS) { }
        public void AddInnerException(string itemPath, DavException ex) { inner.Add(new KeyValuePair<string, DavException>(itemPath, ex)); }
        public IList<KeyValuePair<string, DavException>> InnerExceptions => inner;
    }

    /// <summary>Encodes and decodes one URL path segment.</summary>
    public static class EncodeUtil
    {
        public static string EncodeUrlPart(string part) => part == null ? null : Uri.EscapeDataString(part);
        public static string DecodeUrlPart(string part) => part == null ? null : Uri.UnescapeDataString(part);
    }

    public static class DavRequestExtensions
    {
        /// <summary>Lock tokens the client sent in the If and Lock-Token headers.</summary>
        public static IList<string> GetClientLockTokens(this DavRequest request)
        {
            var tokens = new List<string>();
            foreach (string header in new[] { "If", "Lock-Token" })
            {
                if (!request.Headers.TryGetValue(header, out string value) || string.IsNullOrEmpty(value)) continue;
                int i = 0;
                while ((i = value.IndexOf('<', i)) >= 0)
                {
                    int j = value.IndexOf('>', i);
                    if (j < 0) break;
                    string token = value.Substring(i + 1, j - i - 1);
                    // Resource tags (URLs) are not tokens.
                    if (!token.Contains("://") && !token.StartsWith("/")) tokens.Add(DavEngineAsync.StripTokenPrefix(token));
                    i = j + 1;
                }
            }
            return tokens;
        }
    }

    /// <summary>Handler of one HTTP method; the engine's own handlers are of this kind too.</summary>
    public interface IMethodHandlerAsync<T> where T : IHierarchyItemBaseAsync
    {
        Task ProcessRequestAsync(ContextAsync<T> context, T item);
    }
}

namespace ITHit.WebDAV.Server.Class1
{
    public interface IFileAsync : IHierarchyItemAsync
    {
        long ContentLength { get; }
        string ContentType { get; }
        Task ReadAsync(Stream output, long startIndex, long count);
        Task<bool> WriteAsync(Stream content, string contentType, long startIndex, long totalFileSize);
    }

    public interface IFolderAsync : IItemCollectionAsync
    {
        Task<IFileAsync> CreateFileAsync(string name);
        Task CreateFolderAsync(string name);
    }
}

namespace ITHit.WebDAV.Server.Class2
{
    public enum LockLevel { Shared, Exclusive }

    public class LockInfo
    {
        public string Token { get; set; }
        public LockLevel Level { get; set; }
        public bool IsDeep { get; set; }
        public string Owner { get; set; }
        public TimeSpan? TimeOut { get; set; }
        public string LockRoot { get; set; }
    }

    public class LockResult
    {
        public LockResult(string token, TimeSpan timeOut) { Token = token; TimeOut = timeOut; }
        public string Token { get; }
        public TimeSpan TimeOut { get; }
    }

    public class RefreshLockResult
    {
        public RefreshLockResult(LockLevel level, bool isDeep, TimeSpan timeOut, string owner) { Level = level; IsDeep = isDeep; TimeOut = timeOut; Owner = owner; }
        public LockLevel Level { get; }
        public bool IsDeep { get; }
        public TimeSpan TimeOut { get; }
        public string Owner { get; }
    }

    public interface ILockAsync : IHierarchyItemAsync
    {
        Task<LockResult> LockAsync(LockLevel level, bool isDeep, TimeSpan? timeout, string owner);
        Task<RefreshLockResult> RefreshLockAsync(string token, TimeSpan? timeout);
        Task UnlockAsync(string lockToken);
        Task<IEnumerable<LockInfo>> GetActiveLocksAsync();
    }
}

namespace ITHit.WebDAV.Server.DeltaV
{
    /// <summary>How PUT on a versioned item makes versions.</summary>
    public enum AutoVersion { NoAutoVersioning, CheckOutCheckIn, CheckOutUnlockedCheckIn, CheckOut, LockedCheckOut }

    public interface IVersionAsync : IHierarchyItemAsync
    {
        Task SetCommentAsync(string comment);
    }

    public interface IHistoryAsync : IHierarchyItemAsync
    {
        Task<IVersionAsync> GetCurrentVersionAsync();
        Task<IEnumerable<IVersionAsync>> GetVersionSetAsync(IList<PropertyName> propNames);
        Task<IVersionAsync> GetRootVersionAsync();
    }
}

namespace ITHit.WebDAV.Server.Paging
{
    /// <summary>
    /// This stub class has no members, unlike the engine's OrderProperty, which carries the
    /// property to sort by and whether the order is ascending, so a GetChildrenAsync implementation
    /// built against this stub can't read any sort order from the list it receives.
    /// </summary>
    public class OrderProperty
    {
    }

    /// <summary>One page of children and the total count.</summary>
    public class PageResults
    {
        public PageResults(IEnumerable<IHierarchyItemAsync> page, long? totalItems) { Page = page ?? Enumerable.Empty<IHierarchyItemAsync>(); TotalItems = totalItems; }
        public IEnumerable<IHierarchyItemAsync> Page { get; }
        public long? TotalItems { get; }
    }
}

namespace ITHit.WebDAV.Server.MicrosoftExtensions
{
    public interface IMsItemAsync : IHierarchyItemAsync
    {
        Task<FileAttributes> GetFileAttributesAsync();
        Task SetFileAttributesAsync(FileAttributes value);
    }
}

namespace ITHit.WebDAV.Server.Logger
{
    /// <summary>Logger writing to a file.</summary>
    public class DefaultLoggerImpl : ILogger
    {
        private static readonly object sync = new object();
        public string LogFile { get; set; }
        public bool IsDebugEnabled { get; set; }
        public void LogDebug(string message) { if (IsDebugEnabled) Write("DEBUG " + message); }
        public void LogError(string message, Exception ex) { Write("ERROR " + message + (ex != null ? Environment.NewLine + ex : "")); }
        private void Write(string line)
        {
            if (string.IsNullOrEmpty(LogFile)) return;
            try { lock (sync) File.AppendAllText(LogFile, DateTime.UtcNow.ToString("o") + " " + line + Environment.NewLine); }
            catch (IOException) { }
        }
    }
}
