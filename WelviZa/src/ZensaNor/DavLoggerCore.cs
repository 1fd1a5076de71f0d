using ITHit.WebDAV.Server.Logger;
using Microsoft.Extensions.Options;
using ZensaNor.Configuration;

namespace ZensaNor
{
    /// <summary>
    /// Class that is designed to log WebDAV requests.
    /// </summary>
    public class DavLoggerCore : DefaultLoggerImpl
    {
        public DavLoggerCore(IOptions<DavLoggerConfig> config)
        {
            DavLoggerConfig configuration = config.Value;

            //For security reasons it is recommended to remove sensitive information from the log file in a production environment.
            //Authorization header - Contains basic authentication base 64 encoded user name and password.
            //Locktoken header - Identifies currently locked by user resource.
            //If: header - May contain lock token with sensitive information.
            this.LogFile = configuration.LogFile;
            // Both settings come straight from DavLoggerConfig. With debug enabled, the headers
            // named above can reach the log file.
            this.IsDebugEnabled = configuration.IsDebugEnabled;
        }
    }
}
