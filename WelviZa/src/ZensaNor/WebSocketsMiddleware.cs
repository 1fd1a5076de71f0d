using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using System;
using System.Net.WebSockets;
using System.Threading;
using System.Threading.Tasks;

namespace ZensaNor
{
    /// <summary>
    /// Manage WebSockets connections
    /// </summary>
    public class WebSocketsMiddleware
    {
        private readonly RequestDelegate next;
        private readonly WebSocketsService socketService;

        ///<summary>
        /// Middleware for managing WebSockets connections
        ///</summary>
        public WebSocketsMiddleware(RequestDelegate next, WebSocketsService socketService)
        {
            this.next = next;
            this.socketService = socketService;
        }

        ///<summary>
        ///Method invoked upon request
        ///</summary>
        public async Task Invoke(HttpContext context)
        {
            // Only WebSocket upgrades under /dav are handled here. An accepted socket never
            // reaches the rest of the pipeline, so the WebDAV handler only sees ordinary HTTP
            // requests.
            if (context.WebSockets.IsWebSocketRequest && context.Request.Path.StartsWithSegments(new PathString("/dav")))
            {
                // Accept WebSockets connection from the client
                WebSocket ws = await context.WebSockets.AcceptWebSocketAsync();
                // Add the incoming client to the collection of connected clients
                Guid clientId = socketService.AddClient(ws);
                // Incoming payloads are only read to spot the close frame, so one 4096-byte buffer
                // is reused and its contents are ignored. A longer message just takes several
                // receives.
                byte[] buffer = new byte[4 * 1024];
                // Wait for incoming messages
                while (ws.State == WebSocketState.Open)
                {
                    try
                    {
                        // No cancellation token is passed. The loop ends only on a close frame, a
                        // socket error, or the state leaving Open.
                        WebSocketReceiveResult result = await ws.ReceiveAsync(new ArraySegment<byte>(buffer), CancellationToken.None);
                        // After CloseAsync the state is no longer Open, so the loop stops on its
                        // next check. A missing close status is answered with ProtocolError.
                        if (result.MessageType == WebSocketMessageType.Close)
                        {
                            // If client is trying to close the connection, respond with the same message to complete closing handshake.
                            await ws.CloseAsync(result.CloseStatus ?? WebSocketCloseStatus.ProtocolError, result.CloseStatusDescription, CancellationToken.None);
                        }
                    }
                    // Catch exceptions that can be thrown if the client disconnects without closing the connection.
                    catch (WebSocketException)
                    {
                        // Break rather than rethrow, so RemoveClient below still runs for a client
                        // that dropped.
                        break;
                    }
                }
                // Remove disconnected client.
                socketService.RemoveClient(clientId);
            }
            else
            {
                // Call next middleware
                await next(context);
            }
        }
    }

    /// <summary>
    /// Helper methods for Websockets Middleware class
    /// </summary>
    public static class WebSocketsMiddlewareExtensions
    {
        /// <summary>
        /// Use WebSockets Middleware
        /// </summary>
        public static IApplicationBuilder UseWebSocketsMiddleware(this IApplicationBuilder builder)
        {
            // The constructor's WebSocketsService is resolved from the service container, so it
            // must be registered as a service.
            return builder.UseMiddleware<WebSocketsMiddleware>();
        }
    }
    /// <summary>
    /// Server notification message
    /// </summary>
    public class Notification
    {
        /// <summary>
        /// Relative path of the changed item
        /// </summary>
        public string ItemPath { get; set; }  = String.Empty;

        /// <summary>
        /// Type of event
        /// </summary>
        public string EventType { get; set; }  = String.Empty;
    }

    /// <summary>
    /// Item moved notification message
    /// </summary>
    public class MovedNotification : Notification
    {
        /// <summary>
        /// Relative path of the moved item
        /// </summary>
        public string TargetPath { get; set; }  = String.Empty;
    }
}
