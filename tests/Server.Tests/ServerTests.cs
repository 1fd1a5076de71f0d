/*
 * These are integration tests against the shared running server. They work over HTTP, WebDAV and
 * WebSocket, and some tests reach into its service container to call PDMContext, PDMFolder and
 * PDMLevel directly. All tests share one fixture and so one safe, which is why each test works
 * under its own folder name (W, L, V, C, SF, PG and others) to keep its items apart. Status and
 * Command wrap the fixture's SendAsync. CheckInAsync builds and uploads a zip package, and ItemId
 * reads a recycle-bin entry's id out of a PROPFIND listing.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.WebSockets;
using System.Text;
using System.Text.Json;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using ICSharpCode.SharpZipLib.Zip;
using ITHit.WebDAV.Server;
using ITHit.WebDAV.Server.Paging;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.DependencyInjection;
using Xunit;
using ZensaNor;

namespace Server.Tests
{
    [Collection("server")]
    public class ServerTests
    {
        private readonly ServerFixture s;
        public ServerTests(ServerFixture fixture) { s = fixture; }

        /// <summary>
        /// This PROPPATCH body sets the description property in the PartProperties namespace. The
        /// WebDAV test reads it back with a PROPFIND for the same property.
        /// </summary>
        private const string SetDescription = "<?xml version=\"1.0\"?><d:propertyupdate xmlns:d=\"DAV:\" xmlns:p=\"PartProperties\"><d:set><d:prop><p:description>A part</p:description></d:prop></d:set></d:propertyupdate>";
        /// <summary>
        /// This body asks for an exclusive write lock. The owner text is arbitrary, and each
        /// request sets how long the lock lasts through its own Timeout header.
        /// </summary>
        private const string LockBody = "<?xml version=\"1.0\"?><d:lockinfo xmlns:d=\"DAV:\"><d:lockscope><d:exclusive/></d:lockscope><d:locktype><d:write/></d:locktype><d:owner>tester</d:owner></d:lockinfo>";

        private async Task<HttpStatusCode> Status(string method, string path, string body = null, params (string, string)[] headers)
            => (await s.SendAsync(method, path, body, headers)).StatusCode;

        /// <summary>
        /// Posts to the safe's .system/.commands endpoint and asserts status 200 before it returns
        /// the body as text. A non-OK status therefore fails the test here rather than at the
        /// caller.
        /// </summary>
        private async Task<string> Command(string name, string body, params (string, string)[] headers)
        {
            HttpResponseMessage r = await s.SendAsync("POST", s.Url(".system/.commands/" + name), body, headers);
            Assert.Equal(HttpStatusCode.OK, r.StatusCode);
            return await r.Content.ReadAsStringAsync();
        }

        [Fact]
        public void Start_CreatesManifestDefaultSafeAndItsDatabase()
        {
            // The paths are relative to the fixture's content root. They show that at startup the
            // server creates WelviZaData with the manifest, a DB folder and a Root/Current/Recycle
            // Bin tree for the default safe.
            Assert.True(File.Exists(Path.Combine(s.Root, "WelviZaData", "safe_manifest.json")));
            Assert.True(File.Exists(Path.Combine(s.Root, "WelviZaData", s.SafeId, "DB", "ZensaNorDB.db")));
            Assert.True(Directory.Exists(Path.Combine(s.Root, "WelviZaData", s.SafeId, "Root", "Current", "Recycle Bin")));
        }

        [Fact]
        public async Task CreateNewSafe_AddsSafe_AndRefusesDuplicateName()
        {
            // The body is a JSON key/value pair. The second request differs only in letter case
            // and gets 409, so safe names compare without regard to case. Leaving the body out
            // gives 400.
            string body = "{\"Key\":false,\"Value\":\"\"}";
            Assert.Equal(HttpStatusCode.OK, await Status("POST", "CreateNewSafe?safeName=Second", body));
            Assert.Contains("\"Second\"", await s.Client.GetStringAsync("Manifest"));
            Assert.Equal(HttpStatusCode.Conflict, await Status("POST", "CreateNewSafe?safeName=second", body));
            Assert.Equal(HttpStatusCode.BadRequest, await Status("POST", "CreateNewSafe?safeName=Third"));
        }

        [Fact]
        public async Task WebDav_FoldersFilesCopyMoveDeleteAndProperties()
        {
            Assert.Equal(HttpStatusCode.Created, await Status("MKCOL", s.Url("Current/Projects/W/")));
            Assert.Equal(HttpStatusCode.Created, await Status("PUT", s.Url("Current/Projects/W/a.txt"), "hello"));
            Assert.Equal("hello", await s.Client.GetStringAsync(s.Url("Current/Projects/W/a.txt")));
            string listing = await (await s.SendAsync("PROPFIND", s.Url("Current/Projects/W/"), null, ("Depth", "1"))).Content.ReadAsStringAsync();
            Assert.Contains("Current/Projects/W/a.txt</d:href>", listing);

            // Destination must be an absolute URL on the same server, so it is built from the
            // fixture's port plus the safe-prefixed path.
            string dest = "http://127.0.0.1:" + s.Port + "/" + s.Url("Current/Projects/W/");
            Assert.Equal(HttpStatusCode.Created, await Status("COPY", s.Url("Current/Projects/W/a.txt"), null, ("Destination", dest + "b.txt")));
            Assert.Equal(HttpStatusCode.Created, await Status("MOVE", s.Url("Current/Projects/W/b.txt"), null, ("Destination", dest + "c.txt")));
            Assert.Equal("hello", await s.Client.GetStringAsync(s.Url("Current/Projects/W/c.txt")));
            Assert.Equal(HttpStatusCode.NotFound, await Status("GET", s.Url("Current/Projects/W/b.txt")));

            Assert.Equal(HttpStatusCode.NoContent, await Status("DELETE", s.Url("Current/Projects/W/c.txt")));
            // DELETE moves the file into Recycle Bin, inside a folder named "<name> <item id>"
            // that holds the file under its own name. ItemId reads that id from a PROPFIND of the
            // bin.
            Assert.True(File.Exists(Path.Combine(s.Root, "WelviZaData", s.SafeId, "Root", "Current", "Recycle Bin", "c.txt " + await ItemId("c.txt"), "c.txt")));

            // A successful PROPPATCH answers 207 Multi-Status rather than 200.
            Assert.Equal((HttpStatusCode)207, await Status("PROPPATCH", s.Url("Current/Projects/W/a.txt"), SetDescription));
            string props = await (await s.SendAsync("PROPFIND", s.Url("Current/Projects/W/a.txt"), "<d:propfind xmlns:d=\"DAV:\" xmlns:p=\"PartProperties\"><d:prop><p:description/></d:prop></d:propfind>", ("Depth", "0"))).Content.ReadAsStringAsync();
            Assert.Contains(">A part</description>", props);

            // A random upper-case Guid as the first path segment names no safe, and the server
            // answers 400, not 404.
            Assert.Equal(HttpStatusCode.BadRequest, await Status("PROPFIND", Guid.NewGuid().ToString().ToUpper() + "/"));
        }

        /// <summary>
        /// Looks for the first occurrence of "Recycle%20Bin/&lt;name&gt;%20" in the bin listing and
        /// returns the text from there up to the next slash. For example, an href ending
        /// "Recycle%20Bin/c.txt%20123/" gives "123". The name must be given as it appears in the
        /// href, already URL-encoded where needed.
        /// </summary>
        private async Task<string> ItemId(string name)
        {
            string bin = await (await s.SendAsync("PROPFIND", s.Url("Current/Recycle%20Bin/"), null, ("Depth", "1"))).Content.ReadAsStringAsync();
            int i = bin.IndexOf("Recycle%20Bin/" + name + "%20", StringComparison.Ordinal) + ("Recycle%20Bin/" + name + "%20").Length;
            return bin.Substring(i, bin.IndexOf('/', i) - i);
        }

        [Fact]
        public async Task Lock_RefusesWritesWithoutTheToken_UntilUnlocked()
        {
            await s.SendAsync("MKCOL", s.Url("Current/Projects/L/"));
            await s.SendAsync("PUT", s.Url("Current/Projects/L/x.txt"), "1");
            // Timeout Second-600 asks for a 600-second lock. The Lock-Token response header
            // carries the token in angle brackets. Joining its values gives one string that can be
            // used as-is in If and UNLOCK.
            HttpResponseMessage locked = await s.SendAsync("LOCK", s.Url("Current/Projects/L/x.txt"), LockBody, ("Timeout", "Second-600"));
            Assert.Equal(HttpStatusCode.OK, locked.StatusCode);
            string token = string.Join("", locked.Headers.GetValues("Lock-Token"));

            // Without an If header, the locked file refuses the write with 423. The next PUT wraps
            // the bracketed token in parentheses to form an If list and succeeds with 204.
            Assert.Equal(HttpStatusCode.Locked, await Status("PUT", s.Url("Current/Projects/L/x.txt"), "2"));
            Assert.Equal(HttpStatusCode.NoContent, await Status("PUT", s.Url("Current/Projects/L/x.txt"), "3", ("If", "(" + token + ")")));
            Assert.Equal(HttpStatusCode.NoContent, await Status("UNLOCK", s.Url("Current/Projects/L/x.txt"), null, ("Lock-Token", token)));
            // Once unlocked, a PUT with no If header is accepted again.
            Assert.Equal(HttpStatusCode.NoContent, await Status("PUT", s.Url("Current/Projects/L/x.txt"), "4"));
        }

        /// <summary>Uploads a package with the commands and checks it in: new files come locked to the uploader.</summary>
        private async Task<string> CheckInAsync(string relativePath, string content)
        {
            // A new Guid in the package name keeps each call's upload apart on the server.
            string package = "pkg" + Guid.NewGuid().ToString("N") + ".zip";
            var zip = new MemoryStream();
            // ZipStrings.CodePage is a static setting that controls how entry names are encoded.
            // It therefore also applies to any zip built later in the same process.
            ZipStrings.CodePage = 1200;
            // IsStreamOwner = false keeps the MemoryStream open when the zip stream is disposed.
            // Disposing finishes the archive, and the complete bytes are read from the
            // MemoryStream afterwards.
            using (var output = new ZipOutputStream(zip) { IsStreamOwner = false })
            {
                byte[] data = Encoding.UTF8.GetBytes(content);
                // The entry name is the item path relative to the safe root, such as
                // Current/Projects/V/part.txt, so the archive layout decides where the file is
                // checked in.
                output.PutNextEntry(new ZipEntry(relativePath) { Size = data.Length });
                output.Write(data, 0, data.Length);
            }
            // Uploading takes two steps. This request posts the raw zip with FileName and FileSize
            // headers. The bulk-upload command then refers to the package by that file name
            // through the fileAttached header.
            var upload = new HttpRequestMessage(HttpMethod.Post, s.Url(".system/.commands/PdmFileUploadCommand")) { Content = new ByteArrayContent(zip.ToArray()) };
            upload.Headers.Add("FileName", package);
            upload.Headers.Add("FileSize", zip.Length.ToString());
            Assert.Equal(HttpStatusCode.OK, (await s.Client.SendAsync(upload)).StatusCode);
            // The result is JSON with a Success flag and an Updated array, whose entries carry the
            // new file's LockToken.
            return await Command("PdmBulkUploadCommand", null, ("fileAttached", package), ("ClientName", "tests"), ("If", "(<none>)"));
        }

        [Fact]
        public async Task Versions_CheckInMakesVersionsReadableByNumberRvrNumberAndHistory()
        {
            string result = await CheckInAsync("Current/Projects/V/part.txt", "first");
            Assert.Contains("\"Success\":true", result);
            // The checked-in file stays locked to the uploader, so the next PUT must present this
            // token. The JSON form of the token has no angle brackets, so they are added when the
            // If list is built.
            string token = JsonDocument.Parse(result).RootElement.GetProperty("Updated")[0].GetProperty("LockToken").GetString();
            await s.SendAsync("PUT", s.Url("Current/Projects/V/part.txt"), "second", ("If", "(<" + token + ">)"));

            // The version and rvrVersion query parameters both give stored version 1 ("first"),
            // while the plain URL gives the latest content.
            Assert.Equal("first", await s.Client.GetStringAsync(s.Url("Current/Projects/V/part.txt?version=1")));
            Assert.Equal("first", await s.Client.GetStringAsync(s.Url("Current/Projects/V/part.txt?rvrVersion=1")));
            Assert.Equal("second", await s.Client.GetStringAsync(s.Url("Current/Projects/V/part.txt")));
            // The ?history suffix lists versions as children, each href ending in ?version=N.
            string history = await (await s.SendAsync("PROPFIND", s.Url("Current/Projects/V/part.txt?history"), null, ("Depth", "1"))).Content.ReadAsStringAsync();
            Assert.Contains("part.txt?version=1</d:href>", history);

            // Checkout takes a JSON array of safe paths with a leading slash and answers with the
            // bare text Success.
            Assert.Equal("Success", await Command("PdmCheckoutItemsCommand", "[\"/" + s.Url("Current/Projects/V/part.txt") + "\"]"));
        }

        [Fact]
        public async Task MetadataAndDataFolders_ListDefinitionsInstancesAndUpdates()
        {
            // The .system/.metadata and .system/.data paths are virtual collections. Each must
            // answer a Depth 1 PROPFIND with 207, and the item and property definitions appear as
            // child hrefs.
            string itemDefs = await (await s.SendAsync("PROPFIND", s.Url(".system/.metadata/.itemdefs"), null, ("Depth", "1"))).Content.ReadAsStringAsync();
            Assert.Contains(".itemdefs/Part/</d:href>", itemDefs);
            string propDefs = await (await s.SendAsync("PROPFIND", s.Url(".system/.metadata/.propdefs"), null, ("Depth", "1"))).Content.ReadAsStringAsync();
            Assert.Contains(".propdefs/Version_Comment/</d:href>", propDefs);
            foreach (string path in new[] { ".system/.metadata/.templates", ".system/.metadata/.proptypes", ".system/.metadata/.itemcategories", ".system/.data/.iteminstances", ".system/.data/.whereused" })
                Assert.Equal((HttpStatusCode)207, await Status("PROPFIND", s.Url(path), null, ("Depth", "1")));

            await s.SendAsync("PUT", s.Url("Current/Libraries/u.txt"), "u");
            // The since parameter is a URL-encoded timestamp. It is set well before the test, so
            // the PUT just made falls inside the window.
            string updates = await (await s.SendAsync("PROPFIND", s.Url(".system/.data/.updates?since=2000-01-01%2000:00:00"), null, ("Depth", "1"))).Content.ReadAsStringAsync();
            // Updates name the folders whose content changed since then.
            Assert.Contains("/Current/Libraries/</d:href>", updates);
        }

        [Fact]
        public async Task Commands_LockUnlockAndFolderIndex()
        {
            await s.SendAsync("MKCOL", s.Url("Current/Projects/C/"));
            await s.SendAsync("PUT", s.Url("Current/Projects/C/f.txt"), "f");
            string path = "/" + s.Url("Current/Projects/C/f.txt");

            string locked = await Command("PdmLockItemsCommand", "[\"" + path + "\"]", ("ClientName", "tests"));
            // The lock command's result nests tokens under Locks.ItemLocks, one entry per
            // requested path.
            string token = JsonDocument.Parse(locked).RootElement.GetProperty("Locks").GetProperty("ItemLocks")[0].GetProperty("LockToken").GetString();
            // A lock taken by command blocks plain WebDAV writes just as a LOCK request does.
            Assert.Equal(HttpStatusCode.Locked, await Status("PUT", s.Url("Current/Projects/C/f.txt"), "x"));

            string index = await Command("PdmGetFolderIndexCommand", "/" + s.Url("Current/Projects/C/"));
            // The folder index reports the lock holder as the OS user name of the test process,
            // which hosts the server in-process.
            Assert.Contains("\"LockUser\":\"" + Environment.UserName + "\"", index);

            // The unlock body is an array of Item1/Item2 pairs, holding each path and its token.
            Assert.Contains("\"Success\":true", await Command("PdmUnlockItemsCommand", "[{\"Item1\":\"" + path + "\",\"Item2\":\"" + token + "\"}]"));
            Assert.Equal(HttpStatusCode.NoContent, await Status("PUT", s.Url("Current/Projects/C/f.txt"), "y"));
        }

        [Fact]
        public async Task WebSocket_NotifiesCreatedItems()
        {
            using var ws = new ClientWebSocket();
            // The socket connects to the /dav endpoint before the PUT, so the notification for the
            // new file can reach it.
            await ws.ConnectAsync(new Uri("ws://127.0.0.1:" + s.Port + "/dav"), CancellationToken.None);
            await s.SendAsync("PUT", s.Url("Current/Libraries/ws.txt"), "w");
            var buffer = new byte[4096];
            using var timeout = new CancellationTokenSource(TimeSpan.FromSeconds(10));
            string message = "";
            // Changes made by other tests can be broadcast too, so frames are read until one
            // mentions ws.txt. The 10-second token makes ReceiveAsync throw instead of hanging if
            // no such frame arrives. Each frame is decoded on its own from the 4096-byte buffer.
            while (!message.Contains("ws.txt"))
            {
                WebSocketReceiveResult r = await ws.ReceiveAsync(new ArraySegment<byte>(buffer), timeout.Token);
                message = Encoding.UTF8.GetString(buffer, 0, r.Count);
            }
            Assert.Contains("\"EventType\":\"created\"", message);
        }

        [Fact]
        public async Task RootRequest_ResolvesTheDefaultSafeByName()
        {
            // An empty path hits the server root. The response contains the default safe's folder
            // href, showing that the root resolves to that safe.
            string root = await (await s.SendAsync("PROPFIND", "", null, ("Depth", "0"))).Content.ReadAsStringAsync();
            Assert.Contains("/" + s.SafeId + "/</d:href>", root);
        }

        [Fact]
        public async Task RangeReadsPartOfTheStoredFile()
        {
            await s.SendAsync("PUT", s.Url("Current/Libraries/r.txt"), "0123456789");
            // A byte range is inclusive at both ends: bytes=2-4 of "0123456789" returns three
            // bytes, "234", with status 206.
            HttpResponseMessage part = await s.SendAsync("GET", s.Url("Current/Libraries/r.txt"), null, ("Range", "bytes=2-4"));
            Assert.Equal(HttpStatusCode.PartialContent, part.StatusCode);
            Assert.Equal("234", await part.Content.ReadAsStringAsync());
        }

        [Fact]
        public async Task Lock_LapsesWhenItsTimeoutHasPassed()
        {
            await s.SendAsync("MKCOL", s.Url("Current/Projects/T/"));
            await s.SendAsync("PUT", s.Url("Current/Projects/T/t.txt"), "1");
            // Second-1 asks for a one-second lock. Waiting 1.5 seconds lets it lapse, so a PUT
            // without a token then succeeds.
            Assert.Equal(HttpStatusCode.OK, (await s.SendAsync("LOCK", s.Url("Current/Projects/T/t.txt"), LockBody, ("Timeout", "Second-1"))).StatusCode);
            await Task.Delay(1500);
            Assert.Equal(HttpStatusCode.NoContent, await Status("PUT", s.Url("Current/Projects/T/t.txt"), "2"));
        }

        [Fact]
        public async Task Metadata_NewCategoryKeepsANameContainingNull()
        {
            // The category name "Annulled" contains the letters "null", and the listing must still
            // show the full name after the PROPPATCH creates it.
            string category = "<d:propertyupdate xmlns:d=\"DAV:\" xmlns:m=\"Metadata\"><d:set><d:prop><m:ItemCategoryName>Annulled</m:ItemCategoryName></d:prop></d:set></d:propertyupdate>";
            await s.SendAsync("PROPPATCH", s.Url(".system/.metadata/.itemcategories"), category);
            Assert.Contains("Annulled", await (await s.SendAsync("PROPFIND", s.Url(".system/.metadata/.itemcategories"), null, ("Depth", "1"))).Content.ReadAsStringAsync());
        }

        [Fact]
        public async Task Metadata_LevelRefusesOrderedPagedListingWith501()
        {
            // MKCOL under .templates creates template T23. Its numeric TemplateId is read from the
            // PROPFIND with a regex and passed back in the PROPPATCH that creates level L23.
            await s.SendAsync("MKCOL", s.Url(".system/.metadata/.templates/T23/"));
            string template = await (await s.SendAsync("PROPFIND", s.Url(".system/.metadata/.templates/T23"), null, ("Depth", "0"))).Content.ReadAsStringAsync();
            string templateId = Regex.Match(template, @"TemplateId[^>]*>(\d+)<").Groups[1].Value;
            await s.SendAsync("PROPPATCH", s.Url(".system/.metadata/.templates/T23"), "<d:propertyupdate xmlns:d=\"DAV:\" xmlns:m=\"Metadata\"><d:set><d:prop><m:LevelName>L23</m:LevelName><m:TemplateId>" + templateId + "</m:TemplateId><m:ItemDefinitionId>31</m:ItemDefinitionId></d:prop></d:set></d:propertyupdate>");

            using IServiceScope scope = s.Services.CreateScope();
            // The accessor's request path is set to the safe root before PDMContext is resolved
            // from this scope. NewContext repeats the same pattern.
            scope.ServiceProvider.GetRequiredService<IHttpContextAccessor>().HttpContext = new DefaultHttpContext { Request = { Path = "/" + s.Url("") } };
            var context = (PDMContext)scope.ServiceProvider.GetRequiredService<ContextCoreAsync<IHierarchyItemAsync>>();
            var level = (PDMLevel)await context.GetHierarchyItemAsync(s.Url(".system/.metadata/.templates/T23/L23"));
            // With a null order list, paging returns an empty page. Passing any OrderProperty
            // makes GetChildrenAsync throw a DavException whose code is 501.
            Assert.Empty((await level.GetChildrenAsync(new PropertyName[0], 0, 10, null)).Page);
            DavException refused = await Assert.ThrowsAsync<DavException>(() => level.GetChildrenAsync(new PropertyName[0], 0, 10, new[] { new OrderProperty() }));
            Assert.Equal(501, refused.Code.Code);
        }

        /// <summary>
        /// Points the scope's HttpContext at the safe root, then resolves and casts the registered
        /// context. The test methods call it again for each query within one scope.
        /// </summary>
        private PDMContext NewContext(IServiceScope scope)
        {
            scope.ServiceProvider.GetRequiredService<IHttpContextAccessor>().HttpContext = new DefaultHttpContext { Request = { Path = "/" + s.Url("") } };
            return (PDMContext)scope.ServiceProvider.GetRequiredService<ContextCoreAsync<IHierarchyItemAsync>>();
        }

        [Fact]
        public async Task Metadata_ItemDefinitionTakesFewerSortOrdersThanProperties()
        {
            string update = "<d:propertyupdate xmlns:d=\"DAV:\" xmlns:m=\"Metadata\" xmlns:p=\"PartProperties\"><d:set><d:prop><p:number>n</p:number><p:description>d</p:description><m:PropertySortOrder>40</m:PropertySortOrder></d:prop></d:set></d:propertyupdate>";
            // One PropertySortOrder goes along with two properties in a single PROPPATCH. The
            // Multi-Status body must contain a 200 status line.
            Assert.Contains(" 200 ", await (await s.SendAsync("PROPPATCH", s.Url(".system/.metadata/.itemdefs/Custom%20Symbol"), update)).Content.ReadAsStringAsync());

            using IServiceScope scope = s.Services.CreateScope();
            string sortOrder = "SELECT PropertySortOrder FROM ItemDefPropertyDef WHERE ItemDefinitionId = 37 AND PropertyDefinitionId = @PropertyId";
            // The table is queried directly. Property 4 gets the sort order 40, while property 3
            // keeps 3, so the single sort order was applied to only one of the two properties.
            Assert.Equal(40, await NewContext(scope).ExecuteScalarAsync<long>(sortOrder, "@PropertyId", 4));
            Assert.Equal(3, await NewContext(scope).ExecuteScalarAsync<long>(sortOrder, "@PropertyId", 3));
        }

        [Fact]
        public async Task Item_DisplayNameFailureReachesTheCaller()
        {
            using IServiceScope scope = s.Services.CreateScope();
            var folder = (PDMFolder)await NewContext(scope).GetHierarchyItemAsync(s.Url("Current/Projects"));
            // Passing null as the first argument must surface to the caller as a DavException
            // rather than being absorbed inside the method.
            await Assert.ThrowsAsync<DavException>(() => folder.setItemDisplayName(null, "shown", folder.ItemId));
        }

        [Fact]
        public async Task Item_SearchFilterListsEveryItemBelowTheFolderWithItsPath()
        {
            await s.SendAsync("MKCOL", s.Url("Current/Projects/SF/"));
            await s.SendAsync("MKCOL", s.Url("Current/Projects/SF/sub/"));
            await s.SendAsync("PUT", s.Url("Current/Projects/SF/sub/f.txt"), "f");

            using IServiceScope scope = s.Services.CreateScope();
            PDMContext context = NewContext(scope);
            var folder = (PDMFolder)await context.GetHierarchyItemAsync(s.Url("Current/Projects/SF"));
            var paths = new System.Collections.Generic.List<string>();
            // The search-filter query with @Parent returns every item below the folder at any
            // depth, with RelativePath relative to that folder. For SF this gives "sub" and
            // "sub/f.txt". The list is sorted ordinally before comparison, since the query's row
            // order is not being tested.
            using (var reader = await context.ExecuteReaderAsync(System.Data.CommandBehavior.Default, context.DBContext.GetItemBySearchfilter(), "@Parent", folder.ItemId))
                while (reader.Read())
                    paths.Add(reader.GetString(reader.GetOrdinal("RelativePath")));
            paths.Sort(StringComparer.Ordinal);
            Assert.Equal(new[] { "sub", "sub/f.txt" }, paths);
        }

        [Fact]
        public async Task CreateItems_ReportsNoInstanceForAnItemThatWasNotCreated()
        {
            // The iteminstances collection is locked before the create command and unlocked after
            // it.
            HttpResponseMessage locked = await s.SendAsync("LOCK", s.Url(".system/.data/.iteminstances"), LockBody, ("Timeout", "Second-600"));
            string token = string.Join("", locked.Headers.GetValues("Lock-Token"));
            string created = await Command("PdmCreateItemsCommand", "{\"Key\":\"/" + s.Url(".system/.data/.iteminstances") + "\",\"Value\":[\"Bolt_37\"]}");
            await s.SendAsync("UNLOCK", s.Url(".system/.data/.iteminstances"), null, ("Lock-Token", token));
            // The result is a list of Item1/Item2 pairs. Item2 null means no instance was created
            // for the name "Bolt_37".
            Assert.Equal("[{\"Item1\":\"Bolt_37\",\"Item2\":null}]", created);
        }

        // Check-in, purge and move cases of PDMContext and PDMItem.

        [Fact]
        public async Task CheckIn_WithoutIfHeader_LocksAndChecksInTheNewFile()
        {
            // This packs the file the same way as CheckInAsync but sends no If header. It does not
            // set ZipStrings.CodePage, so it uses whatever value is current in the process.
            string package = "pkg" + Guid.NewGuid().ToString("N") + ".zip";
            var zip = new MemoryStream();
            using (var output = new ZipOutputStream(zip) { IsStreamOwner = false })
            {
                byte[] data = Encoding.UTF8.GetBytes("noif");
                output.PutNextEntry(new ZipEntry("Current/Projects/N/n.txt") { Size = data.Length });
                output.Write(data, 0, data.Length);
            }
            var upload = new HttpRequestMessage(HttpMethod.Post, s.Url(".system/.commands/PdmFileUploadCommand")) { Content = new ByteArrayContent(zip.ToArray()) };
            upload.Headers.Add("FileName", package);
            upload.Headers.Add("FileSize", zip.Length.ToString());
            Assert.Equal(HttpStatusCode.OK, (await s.Client.SendAsync(upload)).StatusCode);
            // Even without an If header, the bulk upload succeeds and the new content is readable
            // at its path.
            Assert.Contains("\"Success\":true", await Command("PdmBulkUploadCommand", null, ("fileAttached", package), ("ClientName", "tests")));
            Assert.Equal("noif", await s.Client.GetStringAsync(s.Url("Current/Projects/N/n.txt")));
        }

        [Fact]
        public async Task Instructions_MoveOntoALockedFolder_ReportsTheFailure()
        {
            // Folders are created parent first, because each MKCOL needs its parent to exist.
            foreach (string folder in new[] { "I40/", "I40/src/", "I40/dst/", "I40/dst/src/" })
                await s.SendAsync("MKCOL", s.Url("Current/Projects/" + folder));
            // The lock sits on dst/src, the exact target of the move, so the move has to replace a
            // locked folder.
            Assert.Equal(HttpStatusCode.OK, (await s.SendAsync("LOCK", s.Url("Current/Projects/I40/dst/src/"), LockBody, ("Timeout", "Second-600"))).StatusCode);
            // The instruction list holds one entry with an Instruction code, a source path and a
            // target path, each path given with a leading slash.
            string move = "[{\"Instruction\":2,\"ItemPath\":[\"/" + s.Url("Current/Projects/I40/src/") + "\"],\"TargetItemPath\":[\"/" + s.Url("Current/Projects/I40/dst/src") + "\"]}]";
            string result = await Command("PdmBulkUploadCommand", move, ("ClientName", "tests"));
            // The failure is reported inside the result body with Success false and the error
            // name, while the HTTP status stays 200, which Command checks.
            Assert.Contains("\"Success\":false", result);
            Assert.Contains("ZENSANOR_E_ITEM_LOCKED_EXCEPTION", result);
        }

        [Fact]
        public async Task Purge_OneFileOfADeletedFolder_KeepsItsSibling()
        {
            await s.SendAsync("MKCOL", s.Url("Current/Projects/PG/"));
            await s.SendAsync("PUT", s.Url("Current/Projects/PG/a.txt"), "a");
            await s.SendAsync("PUT", s.Url("Current/Projects/PG/b.txt"), "b");
            // Deleting a folder puts it in the bin as "PG <id>/PG/", with its files inside.
            Assert.Equal(HttpStatusCode.NoContent, await Status("DELETE", s.Url("Current/Projects/PG/")));
            string folder = "Current/Recycle%20Bin/PG%20" + await ItemId("PG") + "/PG/";

            // A purge pair with a null Item2 removes just a.txt from the deleted folder, while
            // b.txt stays readable.
            await Command("PdmPurgeItemsCommand", "[{\"Item1\":\"/" + s.Url(folder + "a.txt") + "\",\"Item2\":null}]");
            Assert.Equal(HttpStatusCode.NotFound, await Status("GET", s.Url(folder + "a.txt")));
            Assert.Equal("b", await s.Client.GetStringAsync(s.Url(folder + "b.txt")));
        }

        [Fact]
        public async Task Move_FolderOntoAnExistingFolder_ReplacesIt()
        {
            await s.SendAsync("MKCOL", s.Url("Current/Projects/M1/"));
            await s.SendAsync("PUT", s.Url("Current/Projects/M1/m.txt"), "m");
            await s.SendAsync("MKCOL", s.Url("Current/Projects/M2/"));
            string dest = "http://127.0.0.1:" + s.Port + "/" + s.Url("Current/Projects/M2/");
            // The destination already exists, so the MOVE replaces it and answers 204 rather than
            // 201. M1's file is then found under M2.
            Assert.Equal(HttpStatusCode.NoContent, await Status("MOVE", s.Url("Current/Projects/M1/"), null, ("Destination", dest)));
            Assert.Equal("m", await s.Client.GetStringAsync(s.Url("Current/Projects/M2/m.txt")));
        }
    }
}
