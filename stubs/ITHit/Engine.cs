// Stand-in for the WebDAV engine class DavEngineAsync of ITHit.WebDAV.Server: method dispatch with
// replaceable handlers and the WebDAV methods (OPTIONS, PROPFIND, PROPPATCH, GET/HEAD with ranges,
// PUT, DELETE, MKCOL, COPY, MOVE, LOCK/UNLOCK) spoken over the items the server's context gives it.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Xml;
using System.Xml.Linq;
using ITHit.Server;
using ITHit.WebDAV.Server.Class1;
using ITHit.WebDAV.Server.Class2;
using ITHit.WebDAV.Server.DeltaV;
using ITHit.WebDAV.Server.Paging;

namespace ITHit.WebDAV.Server
{
    public class DavEngineAsync
    {
        private const string DAV = "DAV:";
        private const string TokenPrefix = "opaquelocktoken:";
        private static readonly string[] LiveProps = { "displayname", "resourcetype", "getcontentlength", "getcontenttype", "creationdate", "getlastmodified", "supportedlock", "lockdiscovery" };
        private readonly Dictionary<string, IMethodHandlerAsync<IHierarchyItemAsync>> handlers = new Dictionary<string, IMethodHandlerAsync<IHierarchyItemAsync>>(StringComparer.OrdinalIgnoreCase);

        public bool OutputXmlFormatting { get; set; }
        public bool UseFullUris { get; set; } = true;
        public string CorsAllowedFor { get; set; }
        /// <summary>
        /// This stub stores the key but never reads it, while the ITHit engine checks the license
        /// before serving requests.
        /// </summary>
        public string License { get; set; }
        public ILogger Logger { get; set; }

        public DavEngineAsync()
        {
            Add("OPTIONS", Options); Add("PROPFIND", PropFind); Add("PROPPATCH", PropPatch);
            Add("GET", Get); Add("HEAD", Get); Add("PUT", Put); Add("DELETE", Delete); Add("MKCOL", MkCol);
            Add("COPY", (c, i) => CopyMove(c, i, false)); Add("MOVE", (c, i) => CopyMove(c, i, true));
            Add("LOCK", Lock); Add("UNLOCK", Unlock);
        }

        private void Add(string method, Func<ContextAsync<IHierarchyItemAsync>, IHierarchyItemAsync, Task> f) => handlers[method] = new BuiltIn(f);

        private sealed class BuiltIn : IMethodHandlerAsync<IHierarchyItemAsync>
        {
            private readonly Func<ContextAsync<IHierarchyItemAsync>, IHierarchyItemAsync, Task> f;
            public BuiltIn(Func<ContextAsync<IHierarchyItemAsync>, IHierarchyItemAsync, Task> f) { this.f = f; }
            public Task ProcessRequestAsync(ContextAsync<IHierarchyItemAsync> context, IHierarchyItemAsync item) => f(context, item);
        }

        /// <summary>Sets the handler of a method and returns the one it replaces (null if none).</summary>
        public IMethodHandlerAsync<IHierarchyItemAsync> RegisterMethodHandler(string method, IMethodHandlerAsync<IHierarchyItemAsync> handler)
        {
            handlers.TryGetValue(method, out var old);
            handlers[method] = handler;
            return old;
        }

        /// <summary>Serves one request: finds the item, runs the method's handler, lets the context commit or roll back, then sends the reply.</summary>
        public async Task RunAsync(ContextAsync<IHierarchyItemAsync> context)
        {
            var req = context.Request; var resp = context.Response;
            string method = req.HttpMethod.ToUpperInvariant();
            AddCors(context);
            try
            {
                if (!handlers.TryGetValue(method, out var handler) || handler == null)
                    throw new DavException("Method " + method + " is not supported.", DavStatus.NOT_IMPLEMENTED);
                IHierarchyItemAsync item = method == "OPTIONS" ? null : await context.GetHierarchyItemAsync(req.RawUrl);
                await handler.ProcessRequestAsync(context, item);
            }
            catch (System.Exception ex)
            {
                context.Exception = ex;
                resp.OutputStream.SetLength(0);
                resp.ContentLength = -1;
                if (ex is MultistatusException ms) WriteErrors(context, ms);
                else
                {
                    DavStatus st = (ex as DavException)?.Code ?? DavStatus.INTERNAL_ERROR;
                    resp.StatusCode = st.Code;
                    resp.StatusDescription = st.Description;
                    resp.ContentType = "text/plain; charset=utf-8";
                    byte[] b = Encoding.UTF8.GetBytes(ex.Message ?? st.Description);
                    resp.OutputStream.Write(b, 0, b.Length);
                }
                if (st500(resp)) Logger?.LogError(method + " " + req.RawUrl, ex);
            }
            try { await context.BeforeResponseAsync(); }
            catch (System.Exception ex)
            {
                Logger?.LogError("BeforeResponse " + req.RawUrl, ex);
                resp.OutputStream.SetLength(0); resp.ContentLength = -1; resp.StatusCode = 500;
            }
            Logger?.LogDebug(method + " " + req.RawUrl + " -> " + resp.StatusCode);
            var http = resp.Inner;
            if (resp.ContentLength >= 0 && resp.OutputStream.Length == 0) http.ContentLength = resp.ContentLength;
            else if (resp.OutputStream.Length > 0 || resp.StatusCode != 204)
            {
                http.ContentLength = resp.OutputStream.Length;
                resp.OutputStream.Position = 0;
                if (method != "HEAD") await resp.OutputStream.CopyToAsync(http.Body);
            }
        }

        private static bool st500(DavResponse r) => r.StatusCode >= 500;

        private void AddCors(ContextAsync<IHierarchyItemAsync> context)
        {
            if (string.IsNullOrEmpty(CorsAllowedFor)) return;
            context.Request.Headers.TryGetValue("Origin", out string origin);
            context.Response.AddHeader("Access-Control-Allow-Origin", CorsAllowedFor == "*" && !string.IsNullOrEmpty(origin) ? origin : CorsAllowedFor);
            context.Response.AddHeader("Access-Control-Allow-Credentials", "true");
            context.Response.AddHeader("Access-Control-Allow-Methods", string.Join(", ", handlers.Keys));
            context.Response.AddHeader("Access-Control-Allow-Headers", "*");
            context.Response.AddHeader("Access-Control-Expose-Headers", "DAV, Lock-Token, Content-Range, Location");
        }

        #region helpers

        internal static string StripTokenPrefix(string token)
        {
            token = token.Trim().Trim('<', '>');
            return token.StartsWith(TokenPrefix, StringComparison.OrdinalIgnoreCase) ? token.Substring(TokenPrefix.Length) : token;
        }

        private string Href(ContextAsync<IHierarchyItemAsync> context, string path)
        {
            if (!path.StartsWith("/")) path = "/" + path;
            return UseFullUris ? context.Request.UrlPrefix + path : path;
        }

        private static string UrlPath(string url)
        {
            int q = url.IndexOf('?');
            return q >= 0 ? url.Substring(0, q) : url;
        }

        /// <summary>Splits an encoded path into its parent path and the decoded last name.</summary>
        private static (string parent, string name) SplitPath(string url)
        {
            string path = UrlPath(url).TrimEnd('/');
            int i = path.LastIndexOf('/');
            return (path.Substring(0, i + 1), EncodeUtil.DecodeUrlPart(path.Substring(i + 1)));
        }

        private static string Header(ContextAsync<IHierarchyItemAsync> c, string name) => c.Request.Headers.TryGetValue(name, out string v) ? v : null;

        private static async Task<XDocument> ReadXmlAsync(ContextAsync<IHierarchyItemAsync> context)
        {
            string text;
            using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8, true, 4096, true))
                text = await reader.ReadToEndAsync();
            if (string.IsNullOrWhiteSpace(text)) return null;
            try { return XDocument.Parse(text); }
            catch (XmlException ex) { throw new DavException("Malformed XML body: " + ex.Message, DavStatus.BAD_REQUEST); }
        }

        private static TimeSpan? ParseTimeout(string value)
        {
            if (string.IsNullOrEmpty(value)) return null;
            foreach (string part in value.Split(','))
            {
                string p = part.Trim();
                if (p.Equals("Infinite", StringComparison.OrdinalIgnoreCase)) return TimeSpan.MaxValue;
                if (p.StartsWith("Second-", StringComparison.OrdinalIgnoreCase) && long.TryParse(p.Substring(7), out long s)) return TimeSpan.FromSeconds(s);
            }
            return null;
        }

        private XmlWriter NewWriter(ContextAsync<IHierarchyItemAsync> context)
        {
            var resp = context.Response;
            resp.StatusCode = 207;
            resp.ContentType = "application/xml; charset=utf-8";
            var w = XmlWriter.Create(resp.OutputStream, new XmlWriterSettings { Indent = OutputXmlFormatting, Encoding = new UTF8Encoding(false), CloseOutput = false });
            w.WriteStartDocument();
            w.WriteStartElement("d", "multistatus", DAV);
            return w;
        }

        private static void WriteStatus(XmlWriter w, DavStatus st) => w.WriteElementString("status", DAV, "HTTP/1.1 " + st.Code + " " + st.Description);

        private void WriteErrors(ContextAsync<IHierarchyItemAsync> context, MultistatusException ms)
        {
            using (var w = NewWriter(context))
            {
                foreach (var e in ms.InnerExceptions)
                {
                    w.WriteStartElement("response", DAV);
                    w.WriteElementString("href", DAV, Href(context, e.Key));
                    WriteStatus(w, e.Value.Code);
                    if (!string.IsNullOrEmpty(e.Value.Message)) w.WriteElementString("responsedescription", DAV, e.Value.Message);
                    w.WriteEndElement();
                }
                w.WriteEndElement();
            }
        }

        private static string LocalName(string name) => XmlConvert.EncodeLocalName(name);

        #endregion

        #region methods

        private Task Options(ContextAsync<IHierarchyItemAsync> context, IHierarchyItemAsync item)
        {
            var resp = context.Response;
            resp.StatusCode = 200;
            resp.AddHeader("DAV", "1, 2, 3");
            resp.AddHeader("MS-Author-Via", "DAV");
            resp.AddHeader("Allow", string.Join(", ", handlers.Keys));
            resp.AddHeader("Accept-Ranges", "bytes");
            resp.ContentLength = 0;
            return Task.CompletedTask;
        }

        private async Task PropFind(ContextAsync<IHierarchyItemAsync> context, IHierarchyItemAsync item)
        {
            if (item == null) throw new DavException("Not found", DavStatus.NOT_FOUND);
            XDocument doc = await ReadXmlAsync(context);
            bool allprop = true, propname = false;
            var names = new List<PropertyName>();
            long? offset = null, nresults = null;
            if (doc?.Root != null)
            {
                foreach (var e in doc.Root.Elements())
                {
                    switch (e.Name.LocalName)
                    {
                        case "prop":
                            allprop = false;
                            names.AddRange(e.Elements().Select(p => new PropertyName(XmlConvert.DecodeName(p.Name.LocalName), p.Name.NamespaceName)));
                            break;
                        case "propname": propname = true; allprop = false; break;
                        case "offset": offset = long.Parse(e.Value.Trim(), CultureInfo.InvariantCulture); break;
                        case "nresults": nresults = long.Parse(e.Value.Trim(), CultureInfo.InvariantCulture); break;
                        case "limit":
                            var nr = e.Elements().FirstOrDefault(x => x.Name.LocalName == "nresults");
                            if (nr != null) nresults = long.Parse(nr.Value.Trim(), CultureInfo.InvariantCulture);
                            break;
                    }
                }
            }
            string depth = Header(context, "Depth");
            var items = new List<IHierarchyItemAsync> { item };
            long? total = null;
            if (depth != "0")
            {
                if (item is IItemCollectionAsync coll)
                {
                    var deadNames = names.Where(n => n.Namespace != DAV).ToList();
                    PageResults page = await coll.GetChildrenAsync(deadNames, offset, nresults, null);
                    items.AddRange(page.Page.Where(i => i != null));
                    total = page.TotalItems;
                }
                else if (item is IHistoryAsync history)
                    items.AddRange(await history.GetVersionSetAsync(names));
            }
            if (total.HasValue) context.Response.AddHeader("Total-Items", total.Value.ToString(CultureInfo.InvariantCulture));
            using (var w = NewWriter(context))
            {
                foreach (var it in items)
                    await WriteItemProps(context, w, it, names, allprop, propname);
                w.WriteEndElement();
            }
        }

        private async Task WriteItemProps(ContextAsync<IHierarchyItemAsync> context, XmlWriter w, IHierarchyItemAsync item, List<PropertyName> names, bool allprop, bool propname)
        {
            // status -> list of (name, value writer)
            var found = new List<(PropertyName name, Action<XmlWriter> write)>();
            var failed = new Dictionary<DavStatus, List<PropertyName>>();
            void Fail(PropertyName n, DavStatus s) { if (!failed.TryGetValue(s, out var l)) failed[s] = l = new List<PropertyName>(); l.Add(n); }

            var live = allprop || propname ? LiveProps.Select(n => new PropertyName(n, DAV)).ToList() : names.Where(n => n.Namespace == DAV).ToList();
            foreach (var n in live)
            {
                try
                {
                    Action<XmlWriter> wr = await LiveProp(item, n.Name);
                    if (wr == null) { if (!allprop && !propname) Fail(n, DavStatus.NOT_FOUND); }
                    else found.Add((n, propname ? (Action<XmlWriter>)null : wr));
                }
                catch (DavException ex) { if (!allprop && !propname) Fail(n, ex.Code); }
            }
            var dead = names.Where(n => n.Namespace != DAV).ToList();
            if (allprop || propname || dead.Count > 0)
            {
                try
                {
                    if (propname)
                    {
                        foreach (var n in await item.GetPropertyNamesAsync() ?? Enumerable.Empty<PropertyName>()) found.Add((n, null));
                    }
                    else
                    {
                        var values = (await item.GetPropertiesAsync(dead, allprop) ?? Enumerable.Empty<PropertyValue>()).ToList();
                        foreach (var v in values)
                            if (allprop || dead.Contains(v.QualifiedName)) found.Add((v.QualifiedName, x => x.WriteString(v.Value ?? "")));
                        foreach (var n in dead.Where(n => !values.Any(v => v.QualifiedName.Equals(n)))) Fail(n, DavStatus.NOT_FOUND);
                    }
                }
                catch (DavException ex) { foreach (var n in dead) Fail(n, ex.Code); }
            }
            w.WriteStartElement("response", DAV);
            w.WriteElementString("href", DAV, Href(context, item.Path ?? ""));
            if (found.Count > 0 || failed.Count == 0)
            {
                w.WriteStartElement("propstat", DAV);
                w.WriteStartElement("prop", DAV);
                foreach (var (n, write) in found)
                {
                    w.WriteStartElement(LocalName(n.Name), n.Namespace);
                    write?.Invoke(w);
                    w.WriteEndElement();
                }
                w.WriteEndElement();
                WriteStatus(w, DavStatus.OK);
                w.WriteEndElement();
            }
            foreach (var f in failed)
            {
                w.WriteStartElement("propstat", DAV);
                w.WriteStartElement("prop", DAV);
                foreach (var n in f.Value) { w.WriteStartElement(LocalName(n.Name), n.Namespace); w.WriteEndElement(); }
                w.WriteEndElement();
                WriteStatus(w, f.Key);
                w.WriteEndElement();
            }
            w.WriteEndElement();
        }

        private async Task<Action<XmlWriter>> LiveProp(IHierarchyItemAsync item, string name)
        {
            switch (name)
            {
                case "displayname": { string v = item.Name; return x => x.WriteString(v ?? ""); }
                case "resourcetype": return item is IItemCollectionAsync ? x => x.WriteElementString("collection", DAV, "") : x => { };
                case "getcontentlength": if (item is IFileAsync f1) { long v = f1.ContentLength; return x => x.WriteString(v.ToString(CultureInfo.InvariantCulture)); } return null;
                case "getcontenttype": if (item is IFileAsync f2) { string v = f2.ContentType; return x => x.WriteString(v ?? "application/octet-stream"); } return null;
                case "creationdate": { var v = item.Created; return x => x.WriteString(v.ToUniversalTime().ToString("yyyy-MM-ddTHH:mm:ssZ", CultureInfo.InvariantCulture)); }
                case "getlastmodified": { var v = item.Modified; return x => x.WriteString(v.ToUniversalTime().ToString("R", CultureInfo.InvariantCulture)); }
                case "supportedlock":
                    if (!(item is ILockAsync)) return null;
                    return x =>
                    {
                        foreach (string scope in new[] { "exclusive", "shared" })
                        {
                            x.WriteStartElement("lockentry", DAV);
                            x.WriteStartElement("lockscope", DAV); x.WriteElementString(scope, DAV, ""); x.WriteEndElement();
                            x.WriteStartElement("locktype", DAV); x.WriteElementString("write", DAV, ""); x.WriteEndElement();
                            x.WriteEndElement();
                        }
                    };
                case "lockdiscovery":
                    if (!(item is ILockAsync l)) return null;
                    var locks = (await l.GetActiveLocksAsync()).ToList();
                    return x => { foreach (var li in locks) WriteActiveLock(x, li, item.Path); };
            }
            return null;
        }

        private void WriteActiveLock(XmlWriter x, LockInfo li, string root)
        {
            x.WriteStartElement("activelock", DAV);
            x.WriteStartElement("locktype", DAV); x.WriteElementString("write", DAV, ""); x.WriteEndElement();
            x.WriteStartElement("lockscope", DAV); x.WriteElementString(li.Level == LockLevel.Shared ? "shared" : "exclusive", DAV, ""); x.WriteEndElement();
            x.WriteElementString("depth", DAV, li.IsDeep ? "infinity" : "0");
            if (li.Owner != null) x.WriteElementString("owner", DAV, li.Owner);
            x.WriteElementString("timeout", DAV, li.TimeOut.HasValue && li.TimeOut.Value != TimeSpan.MaxValue ? "Second-" + (long)li.TimeOut.Value.TotalSeconds : "Infinite");
            x.WriteStartElement("locktoken", DAV); x.WriteElementString("href", DAV, TokenPrefix + li.Token); x.WriteEndElement();
            x.WriteStartElement("lockroot", DAV); x.WriteElementString("href", DAV, "/" + (li.LockRoot ?? root ?? "").TrimStart('/')); x.WriteEndElement();
            x.WriteEndElement();
        }

        private async Task PropPatch(ContextAsync<IHierarchyItemAsync> context, IHierarchyItemAsync item)
        {
            if (item == null) throw new DavException("Not found", DavStatus.NOT_FOUND);
            XDocument doc = await ReadXmlAsync(context);
            if (doc?.Root == null || doc.Root.Name.LocalName != "propertyupdate") throw new DavException("propertyupdate expected", DavStatus.BAD_REQUEST);
            var set = new List<PropertyValue>(); var del = new List<PropertyName>();
            foreach (var op in doc.Root.Elements())
                foreach (var p in op.Elements().Where(e => e.Name.LocalName == "prop").SelectMany(e => e.Elements()))
                {
                    var n = new PropertyName(XmlConvert.DecodeName(p.Name.LocalName), p.Name.NamespaceName);
                    if (op.Name.LocalName == "set") set.Add(new PropertyValue(n, p.HasElements ? string.Concat(p.Nodes()) : p.Value));
                    else if (op.Name.LocalName == "remove") del.Add(n);
                }
            var ms = new MultistatusException();
            DavStatus status = DavStatus.OK;
            try { await item.UpdatePropertiesAsync(set, del, ms); }
            catch (DavException ex) { status = ex.Code; context.Exception = ex; }
            using (var w = NewWriter(context))
            {
                w.WriteStartElement("response", DAV);
                w.WriteElementString("href", DAV, Href(context, item.Path));
                w.WriteStartElement("propstat", DAV);
                w.WriteStartElement("prop", DAV);
                foreach (var n in set.Select(s => s.QualifiedName).Concat(del)) { w.WriteStartElement(LocalName(n.Name), n.Namespace); w.WriteEndElement(); }
                w.WriteEndElement();
                WriteStatus(w, status);
                w.WriteEndElement();
                w.WriteEndElement();
                w.WriteEndElement();
            }
        }

        private async Task Get(ContextAsync<IHierarchyItemAsync> context, IHierarchyItemAsync item)
        {
            var resp = context.Response;
            bool head = context.Request.HttpMethod.Equals("HEAD", StringComparison.OrdinalIgnoreCase);
            if (item == null) throw new DavException("Not found", DavStatus.NOT_FOUND);
            try { resp.AddHeader("Last-Modified", item.Modified.ToUniversalTime().ToString("R", CultureInfo.InvariantCulture)); } catch (DavException) { }
            if (item is IFileAsync file)
            {
                long length = file.ContentLength, start = 0, count = length;
                resp.ContentType = file.ContentType ?? "application/octet-stream";
                resp.AddHeader("Accept-Ranges", "bytes");
                resp.StatusCode = 200;
                string range = Header(context, "Range");
                if (!string.IsNullOrEmpty(range) && range.StartsWith("bytes=") && !range.Contains(','))
                {
                    string[] r = range.Substring(6).Split('-');
                    long end = length - 1;
                    if (r[0] == "") { start = Math.Max(0, length - long.Parse(r[1])); }
                    else { start = long.Parse(r[0]); if (r[1] != "") end = Math.Min(end, long.Parse(r[1])); }
                    if (start >= length || end < start)
                    {
                        resp.AddHeader("Content-Range", "bytes */" + length);
                        throw new DavException("Range not satisfiable", new DavStatus(416, "Range Not Satisfiable"));
                    }
                    count = end - start + 1;
                    resp.StatusCode = 206;
                    resp.AddHeader("Content-Range", "bytes " + start + "-" + end + "/" + length);
                }
                if (head) resp.ContentLength = count;
                else if (count > 0) await file.ReadAsync(resp.OutputStream, start, count);
            }
            else if (item is IItemCollectionAsync coll)
            {
                resp.StatusCode = 200;
                resp.ContentType = "text/plain; charset=utf-8";
                if (head) { resp.ContentLength = 0; return; }
                var page = await coll.GetChildrenAsync(new List<PropertyName>(), null, null, null);
                byte[] b = Encoding.UTF8.GetBytes(string.Join("\n", page.Page.Where(i => i != null).Select(i => i.Name)));
                resp.OutputStream.Write(b, 0, b.Length);
            }
            else throw new DavException("Item has no content", DavStatus.NOT_ALLOWED);
        }

        private async Task Put(ContextAsync<IHierarchyItemAsync> context, IHierarchyItemAsync item)
        {
            var req = context.Request;
            IFileAsync file = item as IFileAsync;
            if (item != null && file == null) throw new DavException("Cannot PUT to a collection", DavStatus.NOT_ALLOWED);
            bool created = false;
            if (file == null)
            {
                var (parentPath, name) = SplitPath(req.RawUrl);
                var parent = await context.GetHierarchyItemAsync(parentPath) as IFolderAsync;
                if (parent == null) throw new DavException("Parent folder does not exist", DavStatus.CONFLICT);
                file = await parent.CreateFileAsync(name);
                created = true;
            }
            long start = 0, total = req.ContentLength;
            string cr = Header(context, "Content-Range");
            if (!string.IsNullOrEmpty(cr) && cr.StartsWith("bytes "))
            {
                string[] parts = cr.Substring(6).Split('/');
                start = long.Parse(parts[0].Split('-')[0]);
                if (parts.Length > 1 && parts[1] != "*") total = long.Parse(parts[1]);
            }
            await file.WriteAsync(req.InputStream, req.ContentType, start, total);
            context.Response.StatusCode = created ? 201 : 204;
        }

        private async Task Delete(ContextAsync<IHierarchyItemAsync> context, IHierarchyItemAsync item)
        {
            if (item == null) throw new DavException("Not found", DavStatus.NOT_FOUND);
            var ms = new MultistatusException();
            await item.DeleteAsync(ms);
            if (ms.InnerExceptions.Count > 0) throw ms;
            context.Response.StatusCode = 204;
        }

        private async Task MkCol(ContextAsync<IHierarchyItemAsync> context, IHierarchyItemAsync item)
        {
            if (item != null) throw new DavException("Item already exists", DavStatus.NOT_ALLOWED);
            var (parentPath, name) = SplitPath(context.Request.RawUrl);
            var parent = await context.GetHierarchyItemAsync(parentPath) as IFolderAsync;
            if (parent == null) throw new DavException("Parent folder does not exist", DavStatus.CONFLICT);
            await parent.CreateFolderAsync(name);
            context.Response.StatusCode = 201;
        }

        private async Task CopyMove(ContextAsync<IHierarchyItemAsync> context, IHierarchyItemAsync item, bool move)
        {
            if (item == null) throw new DavException("Not found", DavStatus.NOT_FOUND);
            string dest = Header(context, "Destination");
            if (string.IsNullOrEmpty(dest)) throw new DavException("Destination header missing", DavStatus.BAD_REQUEST);
            if (Uri.TryCreate(dest, UriKind.Absolute, out Uri uri) && (uri.Scheme == "http" || uri.Scheme == "https")) dest = uri.AbsolutePath;
            if (UrlPath(context.Request.RawUrl).TrimEnd('/') == dest.TrimEnd('/')) throw new DavException("Source and destination are the same", DavStatus.FORBIDDEN);
            var (parentPath, name) = SplitPath(dest);
            var destFolder = await context.GetHierarchyItemAsync(parentPath) as IItemCollectionAsync;
            if (destFolder == null) throw new DavException("Destination folder does not exist", DavStatus.CONFLICT);
            var existing = await context.GetHierarchyItemAsync(dest);
            if (existing != null && string.Equals(Header(context, "Overwrite"), "F", StringComparison.OrdinalIgnoreCase))
                throw new DavException("Destination exists", DavStatus.PRECONDITION_FAILED);
            var ms = new MultistatusException();
            if (move) await item.MoveToAsync(destFolder, name, ms);
            else await item.CopyToAsync(destFolder, name, Header(context, "Depth") != "0", ms);
            if (ms.InnerExceptions.Count > 0) throw ms;
            context.Response.StatusCode = existing == null ? 201 : 204;
        }

        private async Task Lock(ContextAsync<IHierarchyItemAsync> context, IHierarchyItemAsync item)
        {
            var resp = context.Response;
            XDocument doc = await ReadXmlAsync(context);
            TimeSpan? timeout = ParseTimeout(Header(context, "Timeout"));
            LockInfo info;
            if (doc?.Root == null)
            {
                // Refresh of a lock named in the If header.
                if (!(item is ILockAsync lockable)) throw new DavException("Not found", DavStatus.PRECONDITION_FAILED);
                string token = context.Request.GetClientLockTokens().FirstOrDefault();
                if (token == null) throw new DavException("Lock token expected in If header", DavStatus.PRECONDITION_FAILED);
                var r = await lockable.RefreshLockAsync(token, timeout);
                info = new LockInfo { Token = token, Level = r.Level, IsDeep = r.IsDeep, TimeOut = r.TimeOut, Owner = r.Owner };
                resp.StatusCode = 200;
            }
            else
            {
                bool created = false;
                if (item == null)
                {
                    var (parentPath, name) = SplitPath(context.Request.RawUrl);
                    var parent = await context.GetHierarchyItemAsync(parentPath) as IFolderAsync;
                    if (parent == null) throw new DavException("Parent folder does not exist", DavStatus.CONFLICT);
                    item = await parent.CreateFileAsync(name);
                    created = true;
                }
                if (!(item is ILockAsync lockable)) throw new DavException("Item cannot be locked", DavStatus.NOT_ALLOWED);
                XNamespace d = DAV;
                var root = doc.Root;
                LockLevel level = root.Element(d + "lockscope")?.Element(d + "shared") != null ? LockLevel.Shared : LockLevel.Exclusive;
                var ownerEl = root.Element(d + "owner");
                string owner = ownerEl == null ? null : (ownerEl.HasElements ? ownerEl.Elements().First().Value : ownerEl.Value).Trim();
                bool deep = Header(context, "Depth") != "0";
                LockResult r = await lockable.LockAsync(level, deep, timeout, owner);
                info = new LockInfo { Token = r.Token, Level = level, IsDeep = deep, TimeOut = r.TimeOut, Owner = owner };
                resp.AddHeader("Lock-Token", "<" + TokenPrefix + r.Token + ">");
                resp.StatusCode = created ? 201 : 200;
            }
            resp.ContentType = "application/xml; charset=utf-8";
            using (var w = XmlWriter.Create(resp.OutputStream, new XmlWriterSettings { Indent = OutputXmlFormatting, Encoding = new UTF8Encoding(false), CloseOutput = false }))
            {
                w.WriteStartDocument();
                w.WriteStartElement("d", "prop", DAV);
                w.WriteStartElement("lockdiscovery", DAV);
                WriteActiveLock(w, info, item.Path);
                w.WriteEndElement();
                w.WriteEndElement();
            }
        }

        private async Task Unlock(ContextAsync<IHierarchyItemAsync> context, IHierarchyItemAsync item)
        {
            string token = Header(context, "Lock-Token");
            if (string.IsNullOrEmpty(token)) throw new DavException("Lock-Token header missing", DavStatus.BAD_REQUEST);
            if (!(item is ILockAsync lockable)) throw new DavException("Not found", DavStatus.NOT_FOUND);
            await lockable.UnlockAsync(StripTokenPrefix(token));
            context.Response.StatusCode = 204;
        }

        #endregion
    }
}
