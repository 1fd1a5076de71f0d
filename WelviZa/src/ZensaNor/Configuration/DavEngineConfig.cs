/*
 * Binds the engine options from a configuration section. Apart from rejecting a null section, no
 * value is validated or normalised.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Hosting;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
namespace ZensaNor.Configuration
{
    public class DavEngineConfig
    {
        /// <summary>
        /// This default of true holds unless the section supplies the key. The other properties
        /// default to false or an empty string.
        /// </summary>
        public bool UseFullUris { get; set; } = true;

        public bool OutputXmlFormatting { get; set; }

        public string CorsAllowedFor { get; set; } = string.Empty;

        public string License { get; set; } = string.Empty;
    }

    public static class DavEngineConfigValidator
    {
        public static async Task ReadConfigurationAsync(this IConfigurationSection configurationSection, DavEngineConfig configuration)
        {
            if (configurationSection == null)
            {
                throw new ArgumentNullException(nameof(configurationSection));
            }
            // Missing keys keep their defaults. The method contains no await and finishes
            // synchronously.
            configurationSection.Bind(configuration);                       
        }
    }
}
