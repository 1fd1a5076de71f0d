/*
 * Holds the repository settings and fills them from a configuration section.
 * ReadConfigurationAsync binds the section, then requires the repository path, connection string
 * and manifest path to be non-empty. It resolves any relative one against the host's content root
 * and writes the result back into the same object. The method contains no await, so it finishes
 * synchronously.
 */
using ITHit.WebDAV.Server.DeltaV;
using System;
using System.ComponentModel.DataAnnotations;
using System.IO;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Hosting;
using Microsoft.Data.Sqlite;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;

namespace ZensaNor.Configuration
{
    public class DavContextConfig
    {
        public string ConnectionString { get; set; } = string.Empty;

        public string RepositoryPath { get; set; } = string.Empty;

        public string ManifestFilePath { get; set; } = string.Empty;

        /// <summary>
        /// AutoVersionMode is not checked. It keeps whatever Bind sets, or the enum's default when
        /// the key is absent.
        /// </summary>
        public AutoVersion AutoVersionMode { get; set; }
    }

    public static class DavContextConfigValidator
    {
        public static async Task ReadConfigurationAsync(this IConfigurationSection configurationSection, DavContextConfig config, IWebHostEnvironment env)
        {
            if (configurationSection == null)
            {
                throw new ArgumentNullException(nameof(configurationSection));
            }

            // Bind only overwrites keys present in the section. A missing key leaves its
            // empty-string default, which the checks below then reject.
            configurationSection.Bind(config);
            if (string.IsNullOrEmpty(config.RepositoryPath))
            {
                // The argument is a configuration key label, not a parameter name, so the
                // exception message names the key that is missing.
                throw new ArgumentNullException("DavContext.RepositoryPath");
            }
            if (!Path.IsPathRooted(config.RepositoryPath))
            {
                config.RepositoryPath = Path.GetFullPath(Path.Combine(env.ContentRootPath, config.RepositoryPath));
            }
            if (string.IsNullOrEmpty(config.ConnectionString))
            {
                throw new ArgumentNullException("PDMContext.ConnectionString");
            }
            // Only the Data Source part of the connection string is resolved. For example, "Data
            // Source=db/pdm.db" with content root /app becomes Data Source=/app/db/pdm.db.
            SqliteConnectionStringBuilder connectionString = new SqliteConnectionStringBuilder(config.ConnectionString);

            string dataSource = connectionString.DataSource;

            if (!Path.IsPathRooted(dataSource))
            {
                connectionString.DataSource = Path.GetFullPath(Path.Combine(env.ContentRootPath, dataSource));
                // The rebuilt string is written back only when the path changed, so a rooted Data
                // Source leaves the original string exactly as given.
                config.ConnectionString = connectionString.ConnectionString;
            }

            // This check runs after the connection string has been parsed, so an empty manifest
            // path is reported only when the earlier settings are valid.
            if (string.IsNullOrEmpty(config.ManifestFilePath))
            {
                throw new ArgumentNullException("DavContext.ManifestFilePath");
            }
            if (!Path.IsPathRooted(config.ManifestFilePath))
            {
                config.ManifestFilePath = Path.GetFullPath(Path.Combine(env.ContentRootPath, config.ManifestFilePath));
            }
        }
    }
}
