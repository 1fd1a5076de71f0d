/*
 * Keeps the set of connected web socket clients and broadcasts JSON change events to them. Clients
 * are added under a fresh id and removed by that id. Each notify method builds an event and hands
 * it to sendAsync. sendAsync serializes the event once and sends it to every open client in turn
 * while holding the lock. Clients whose send fails are dropped from the set.
 */
using System;
using System.Collections.Concurrent;
using System.Net.WebSockets;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;

namespace ZensaNor
{
    /// <summary>
    /// Connected web socket clients (/dav) and the notifications sent to all of them when an item
    /// changes.
    /// </summary>
    public class WebSocketsService
    {
        /// <summary>
        /// Concurrent because connections are added and removed by other requests while a broadcast
        /// enumerates the set.
        /// </summary>
        private readonly ConcurrentDictionary<Guid, WebSocket> clients = new ConcurrentDictionary<Guid, WebSocket>();
        // A web socket takes one send at a time; requests notify in parallel.
        private readonly SemaphoreSlim sendLock = new SemaphoreSlim(1, 1);

        public Guid AddClient(WebSocket client)
        {
            // A new Guid is made per call, so the same socket added twice gets two entries.
            Guid clientId = Guid.NewGuid();
            clients.TryAdd(clientId, client);
            return clientId;
        }

        public void RemoveClient(Guid clientId)
        {
            // Unknown ids are ignored.
            clients.TryRemove(clientId, out _);
        }

        public Task NotifyCreatedAsync(string itemPath) => sendAsync(new Notification { ItemPath = itemPath, EventType = "created" });

        public Task NotifyUpdatedAsync(string itemPath) => sendAsync(new Notification { ItemPath = itemPath, EventType = "updated" });

        public Task NotifyDeletedAsync(string itemPath) => sendAsync(new Notification { ItemPath = itemPath, EventType = "deleted" });

        public Task NotifyLockedAsync(string itemPath) => sendAsync(new Notification { ItemPath = itemPath, EventType = "locked" });

        public Task NotifyUnLockedAsync(string itemPath) => sendAsync(new Notification { ItemPath = itemPath, EventType = "unlocked" });

        public Task NotifyMovedAsync(string itemPath, string targetPath) => sendAsync(new MovedNotification { ItemPath = itemPath, TargetPath = targetPath, EventType = "moved" });

        private async Task sendAsync(Notification notification)
        {
            if (notification.ItemPath != null)
            {
                // Leading and trailing slashes are stripped, so "/docs/a.txt/" goes out as
                // "docs/a.txt".
                notification.ItemPath = notification.ItemPath.Trim('/');
            }
            // Serializing by runtime type keeps TargetPath for a MovedNotification. The bytes are
            // built before taking the lock, so serialization does not hold up other senders.
            byte[] message = Encoding.UTF8.GetBytes(JsonSerializer.Serialize(notification, notification.GetType()));
            await sendLock.WaitAsync();
            try
            {
            foreach (var client in clients)
            {
                // Closing or closed sockets are skipped but stay in the set.
                if (client.Value.State != WebSocketState.Open)
                {
                    continue;
                }
                try
                {
                    await client.Value.SendAsync(new ArraySegment<byte>(message), WebSocketMessageType.Text, true, CancellationToken.None);
                }
                catch (WebSocketException)
                {
                    // ConcurrentDictionary allows removal during enumeration, so the broadcast
                    // continues with the remaining clients.
                    RemoveClient(client.Key);
                }
                catch (ObjectDisposedException)
                {
                    RemoveClient(client.Key);
                }
            }
            }
            finally
            {
                // Released in finally, so an exception from a send does not leave later
                // notifications waiting on the lock.
                sendLock.Release();
            }
        }
    }
}
