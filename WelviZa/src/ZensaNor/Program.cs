/*
 * Starts an ASP.NET Core host that can run as a Windows service. The first argument sets the
 * listening port, and an optional second argument "true" switches the scheme to https.
 */
using System;
using Microsoft.AspNetCore.Hosting;
using Microsoft.Extensions.Hosting;

namespace ZensaNor
{
    public class Program
    {
        /// <summary>
        /// Blocks until the host shuts down.
        /// </summary>
        public static void Main(string[] args)
        {
            CreateHostBuilder(args).Build().Run();
        }

        public static IHostBuilder CreateHostBuilder(string[] args) =>
            Host.CreateDefaultBuilder(args)
                .ConfigureWebHostDefaults(webBuilder => {

                    string[] urls = new string[0];
                    if( args.Length >= 1) {
                        int port = -1;
                        bool bSecure = false;
                        if ( Int32.TryParse(args[0], out port) && port > -1 ){
                            // Case-insensitive match against "true", so "TRUE" also selects https
                            // and any other text selects http.
                            bSecure = args.Length >= 2 && args[1].ToLower().Equals(true.ToString().ToLower());
                            string scheme = (bSecure ? "https://" : "http://");    
                            urls = new string[]{ scheme+"*:"+port.ToString()};
                        }
                    }
                    webBuilder.UseStartup<Startup>().UseUrls(urls)
                        .UseKestrel(serverOptions =>
                        {
                            serverOptions.Limits.MaxRequestBodySize = long.MaxValue; // if don't set default value is: 30 MB
                            // The callback is empty and leaves the HTTPS defaults as they are.
                            serverOptions.ConfigureHttpsDefaults(listenOptions =>
                            {
                                
                            });
                        });
                })
                 .UseWindowsService();
    }
}
