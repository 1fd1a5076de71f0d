using ITHit.Server;
using ITHit.WebDAV.Server;
using ITHit.WebDAV.Server.Paging;
using Microsoft.Extensions.Options;
using ZensaNor.Configuration;
using ZensaNor.Data;

namespace ZensaNor
{
    /// <summary>
    /// Core class that is designed to run WebDAV and some custom requests handling (see DavEngineMiddleware).
    /// </summary>
    public class DavEngineCore : DavEngineAsync
    {
        public DavEngineCore(IOptions<DavEngineConfig> config, ILogger logger, Microsoft.AspNetCore.Hosting.IWebHostEnvironment env)
        {
            DavEngineConfig configuration = config.Value;

            // Set engine configuration.
            this.OutputXmlFormatting = configuration.OutputXmlFormatting;
            this.UseFullUris = configuration.UseFullUris;
            this.CorsAllowedFor = configuration.CorsAllowedFor;
            this.License = configuration.License;

            // Set logger
            Logger = logger;

            // Register custom handlers for GET, HEAD, POST and PUT requests.
            // All other requests are handled by the base engine.
            MyCustomGetHandler get = new MyCustomGetHandler(env.ContentRootPath);
            // HEAD gets its own handler instance rather than sharing the GET one.
            MyCustomGetHandler head = new MyCustomGetHandler(env.ContentRootPath);

            // RegisterMethodHandler returns the handler previously registered for the method. Each
            // custom handler keeps it so requests it does not serve can go to the default
            // handling.
            get.OriginalHandler = this.RegisterMethodHandler("GET", get);
            head.OriginalHandler = this.RegisterMethodHandler("HEAD", head);

            CommandRequestHandler post = new CommandRequestHandler(env.ContentRootPath);
            post.OriginalHandler = this.RegisterMethodHandler("POST", post);

           CommandRequestHandler put = new CommandRequestHandler(env.ContentRootPath);
            put.OriginalHandler = this.RegisterMethodHandler("PUT", put);

        }
    }
}
