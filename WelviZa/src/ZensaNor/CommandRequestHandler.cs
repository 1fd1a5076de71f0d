/*
 * Sits in the WebDAV engine's POST and PUT pipeline: an item that is a PDMCommand is executed and
 * its result written as the response body, while any other item is passed to OriginalHandler,
 * which must be assigned before such requests arrive. The body's content type and encoding follow
 * the command's ReturnType. File results are read from disk, sent as an attachment and deleted.
 * The status is set to 200 before the switch, and only the default case changes it.
 */
using ITHit.Server;
using ITHit.WebDAV.Server;
using System.IO;
using System.Text;
using System.Threading.Tasks;

namespace ZensaNor
{
    /// <summary>
    /// POST and PUT handler: a request on a command item (.system/.commands/&lt;Name&gt;) runs the
    /// command and answers its result; any other request goes to the engine's own handler.
    /// </summary>
    public class CommandRequestHandler : IMethodHandlerAsync<IHierarchyItemAsync>
    {
        public CommandRequestHandler(string contentRootPath)
        {
        }

        public IMethodHandlerAsync<IHierarchyItemAsync> OriginalHandler { get; set; }

        public async Task ProcessRequestAsync(ContextAsync<IHierarchyItemAsync> context, IHierarchyItemAsync item)
        {
            PDMCommand command = item as PDMCommand;
            if (command == null)
            {
                if (OriginalHandler == null)
                {
                    throw new DavException("Method not supported here.", DavStatus.NOT_ALLOWED);
                }
                await OriginalHandler.ProcessRequestAsync(context, item);
                return;
            }

            // The command runs before anything is written, so an exception from ExecuteAsync
            // leaves the response untouched for the engine to report.
            object result = await command.ExecuteAsync();
            DavResponse response = context.Response;
            response.StatusCode = 200;
            switch (command.ReturnType)
            {
                case PDMCommand.PDMCommandReturnType.Json:
                    // The command is expected to return JSON already serialized as a string; any
                    // other result type yields an empty body.
                    write(response, "application/json; charset=utf-8", Encoding.UTF8.GetBytes(result as string ?? string.Empty));
                    break;
                case PDMCommand.PDMCommandReturnType.String:
                    write(response, "text/plain; charset=utf-8", Encoding.UTF8.GetBytes(result?.ToString() ?? string.Empty));
                    break;
                case PDMCommand.PDMCommandReturnType.ByteArray:
                    // A result that is not a byte array, null included, is sent as an empty body.
                    write(response, "application/octet-stream", result as byte[] ?? new byte[0]);
                    break;
                case PDMCommand.PDMCommandReturnType.File:
                    // The command names the file by its path in the safe ("<safe>/Tmp/ad_<id>.AD_PKG").
                    string filePath = result as string;
                    if (!string.IsNullOrEmpty(filePath) && !Path.IsPathRooted(filePath))
                    {
                        // Relative paths are resolved through PDMContext.MapPath; the cast
                        // requires the context to be a PDMContext and throws otherwise.
                        filePath = ((PDMContext)context).MapPath(filePath);
                    }
                    if (string.IsNullOrEmpty(filePath) || !File.Exists(filePath))
                    {
                        throw new DavException("The command gave no file.", DavStatus.NOT_FOUND);
                    }
                    response.AddHeader("Content-Disposition", "attachment; filename=\"" + Path.GetFileName(filePath) + "\"");
                    // The whole package is read into memory first, so the file can be deleted
                    // before the body is sent.
                    byte[] package = await File.ReadAllBytesAsync(filePath);
                    // Each download writes its own package, so it is removed once read.
                    File.Delete(filePath);
                    write(response, "application/octet-stream", package);
                    break;
                default:
                    // Return types not listed above get 204 with no body, replacing the 200 set
                    // earlier.
                    response.StatusCode = 204;
                    break;
            }
        }

        /// <summary>
        /// Sets the content type before writing the whole body to the output stream; no length is
        /// set here.
        /// </summary>
        private static void write(DavResponse response, string contentType, byte[] body)
        {
            response.ContentType = contentType;
            response.OutputStream.Write(body, 0, body.Length);
        }
    }
}
