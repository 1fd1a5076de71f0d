/*
 * Binds the logger settings and ensures the log file exists before anything writes to it. An empty
 * LogFile is rejected. A relative path is resolved against the content root, so "logs/app.log"
 * under /app becomes /app/logs/app.log. A missing directory and file are then created.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.IO;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Hosting;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;

namespace ZensaNor.Configuration
{
    public class DavLoggerConfig
    {
        public string LogFile { get; set; } = string.Empty;
        public bool IsDebugEnabled { get; set; }
    }

    public static class DavLoggerConfigValidator
    {
        public static async Task ReadConfigurationAsync(this IConfigurationSection configurationSection, DavLoggerConfig config, IWebHostEnvironment env)
        {
            if (configurationSection == null)
            {
                throw new ArgumentNullException(nameof(configurationSection));
            }
            configurationSection.Bind(config);
            if (string.IsNullOrEmpty(config.LogFile))
            {
                throw new ArgumentNullException("Logger.LogFile");
            }
            if (!Path.IsPathRooted(config.LogFile))
            {
                config.LogFile = Path.GetFullPath(Path.Combine(env.ContentRootPath, config.LogFile));
            }
            FileInfo fileInfo = new FileInfo(config.LogFile);
            if (!fileInfo.Exists)
            {
                if (!fileInfo.Directory.Exists)
                {
                    // Create also creates any missing parent directories along the path.
                    fileInfo.Directory.Create();
                }
                // The empty block creates a zero-length file and closes its handle at once, so the
                // file is not held open. An existing file is left untouched.
                await using (var fs = fileInfo.Create())
                {
                }
            }
        }
    }
}
