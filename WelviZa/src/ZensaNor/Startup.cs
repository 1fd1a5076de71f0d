/*
 * Builds the WebDAV host in three steps. The constructor layers an environment-specific JSON file
 * over the host configuration. ConfigureServices binds three option sections and registers the
 * engine, logger, notification service and per-request context. Configure fixes the order of the
 * middleware. The options delegates run when each options type is first resolved, so the
 * configuration must be complete by then.
 */
using System.IO;
using ITHit.WebDAV.Server;
using Microsoft.AspNetCore.Authentication;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using ZensaNor.Configuration;

namespace ZensaNor
{
    /// <summary>
    /// Reads the WebDAVEngine, Context and Logger sections of appsettings.webdav.&lt;environment&gt;.json,
    /// registers the engine and the per-request context, and builds the request pipeline: web sockets
    /// (/dav), sign-in, then the WebDAV middleware.
    /// </summary>
    public class Startup
    {
        public Startup(IConfiguration configuration, IWebHostEnvironment env)
        {
            Environment = env;
            // The host configuration is added first, so keys in the JSON file override it. For
            // environment "Staging" the file read is appsettings.webdav.staging.json, and a
            // missing file is not an error.
            Configuration = new ConfigurationBuilder()
                .AddConfiguration(configuration)
                .SetBasePath(env.ContentRootPath)
                .AddJsonFile("appsettings.webdav." + env.EnvironmentName.ToLowerInvariant() + ".json", optional: true, reloadOnChange: false)
                .Build();
        }

        public IConfiguration Configuration { get; }

        public IWebHostEnvironment Environment { get; }

        public void ConfigureServices(IServiceCollection services)
        {
            services.AddSingleton<WebSocketsService>();
            services.AddHttpContextAccessor();

            // Options delegates are synchronous, so the async readers are blocked on here. A
            // failure in them surfaces when the options are first resolved, not at startup.
            services.Configure<DavEngineConfig>(config => Configuration.GetSection("WebDAVEngine").ReadConfigurationAsync(config).GetAwaiter().GetResult());
            services.Configure<DavContextConfig>(config => Configuration.GetSection("Context").ReadConfigurationAsync(config, Environment).GetAwaiter().GetResult());
            services.Configure<DavLoggerConfig>(config => Configuration.GetSection("Logger").ReadConfigurationAsync(config, Environment).GetAwaiter().GetResult());

            services.AddSingleton<ITHit.Server.ILogger, DavLoggerCore>();
            services.AddSingleton<DavEngineCore>();
            // This is scoped, so each request gets its own context, while the engine, logger and
            // web socket service are shared singletons.
            services.AddScoped<ContextCoreAsync<IHierarchyItemAsync>, PDMContext>();

            services.AddAuthentication(WindowsSignIn.SchemeName)
                .AddScheme<AuthenticationSchemeOptions, WindowsSignIn>(WindowsSignIn.SchemeName, null);
        }

        public void Configure(IApplicationBuilder app)
        {
            // Order matters here. Web socket support must be on before the web socket middleware,
            // and authentication must run before the WebDAV middleware so the user is established
            // when requests reach it.
            app.UseWebSockets();
            app.UseAuthentication();
            app.UseWebSocketsMiddleware();
            app.UseMiddleware<DavEngineMiddleware>();
        }
    }
}
