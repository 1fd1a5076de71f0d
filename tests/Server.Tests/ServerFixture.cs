/*
 * Runs one instance of the server for the whole "server" test collection. The constructor copies
 * the SQL scripts and appsettings files from the test output folder into a fresh temporary content
 * root and picks a free loopback port. It then builds and starts the host with that port as its
 * only argument. After that it reads the manifest over HTTP to find the default safe's id, which
 * tests put in front of their paths through Url. SendAsync lets tests send any WebDAV method with
 * raw headers, and Dispose stops the host before it removes the folder.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Hosting;
using Microsoft.Extensions.Hosting;
using Xunit;

namespace Server.Tests
{
    /// <summary>
    /// Starts the server (ZensaNor.Program) once on a free loopback port with its own data folder.
    /// </summary>
    public sealed class ServerFixture : IDisposable
    {
        private readonly IHost host;

        public string Root { get; }
        public int Port { get; }
        public HttpClient Client { get; }
        public string SafeId { get; }
        public IServiceProvider Services => host.Services;

        public ServerFixture()
        {
            // Each fixture gets a folder named by a new Guid, so separate runs keep their server
            // data apart.
            Root = Path.Combine(Path.GetTempPath(), "welviza-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(Root, "Database"));
            foreach (string sql in Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "Database"), "*.sql"))
                File.Copy(sql, Path.Combine(Root, "Database", Path.GetFileName(sql)));
            foreach (string json in Directory.GetFiles(AppContext.BaseDirectory, "appsettings*.json"))
                File.Copy(json, Path.Combine(Root, Path.GetFileName(json)));

            // Binding to port 0 lets the operating system choose a free port. The listener is
            // stopped at once so the server can bind the same number.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            Port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();

            host = ZensaNor.Program.CreateHostBuilder(new[] { Port.ToString() }).UseContentRoot(Root).UseEnvironment("Production").Build();
            host.Start();
            Client = new HttpClient { BaseAddress = new Uri("http://127.0.0.1:" + Port + "/") };
            // A constructor cannot await, so the lookup blocks here. If no safe of the default
            // name is listed, it throws InvalidOperationException and the fixture fails to start.
            SafeId = DefaultSafeId().GetAwaiter().GetResult();
        }

        private async Task<string> DefaultSafeId()
        {
            using JsonDocument manifest = JsonDocument.Parse(await Client.GetStringAsync("Manifest"));
            foreach (JsonElement safe in manifest.RootElement.GetProperty("Safes").EnumerateArray())
                if (safe.GetProperty("Name").GetString() == "Renvonix Safe") return safe.GetProperty("Guid").GetString();
            throw new InvalidOperationException("no default safe");
        }

        public string Url(string path) => SafeId + "/" + path;

        public async Task<HttpResponseMessage> SendAsync(string method, string path, string body = null, params (string, string)[] headers)
        {
            var request = new HttpRequestMessage(new HttpMethod(method), path);
            if (body != null) request.Content = new StringContent(body, Encoding.UTF8, "text/xml");
            // TryAddWithoutValidation lets WebDAV headers such as Depth, Destination, If and
            // Lock-Token through, even where HttpClient's header parser would reject their syntax.
            foreach (var (name, value) in headers) request.Headers.TryAddWithoutValidation(name, value);
            return await Client.SendAsync(request);
        }

        public void Dispose()
        {
            Client.Dispose();
            host.StopAsync().GetAwaiter().GetResult();
            host.Dispose();
            // Removing the folder can fail with IOException while files are still held open. The
            // exception is ignored so that teardown still completes.
            try { Directory.Delete(Root, true); } catch (IOException) { }
        }
    }

    [CollectionDefinition("server")]
    public class ServerCollection : ICollectionFixture<ServerFixture> { }
}
