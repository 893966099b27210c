/*
 * Runs each panel's WebSocket session. On connect, the socket is registered in both socketMap and
 * ClientManager under one lock; the loop then turns text messages into commands, and the finally
 * block unregisters the socket however the loop ends. BroadcastAsync snapshots the clients under
 * the same lock and sends outside it.
 */
using System.Net.WebSockets;
using System.Text;
using ButtonBoxWeb.Games.Ets2;
using ButtonBoxWeb.Managers;

namespace ButtonBoxWeb.Route
{
    /// <summary>
    /// The panels' WebSockets: their commands in, the telemetry out.
    /// </summary>
    public class ServerRequest(ClientManager clientManager, Dictionary<WebSocket, Guid> socketMap, SetupEts2Files setupEts2Files)
    {
        /// <summary>
        /// Keeps the socket registered while it is open and hands each text message to CommandRequest.
        /// </summary>
        public async Task HandleClientAsync(WebSocket webSocket)
        {
            lock (socketMap)
            {
                // The map lets the finally block find the id that ClientManager issued for this
                // socket.
                socketMap[webSocket] = clientManager.AddClient(webSocket);
            }

            // The buffer is reused, so each text message is decoded before the next receive
            // overwrites it.
            byte[] buffer = new byte[1024];
            try
            {
                while (webSocket.State == WebSocketState.Open)
                {
                    WebSocketReceiveResult result = await webSocket.ReceiveAsync(new ArraySegment<byte>(buffer), CancellationToken.None);
                    if (result.MessageType == WebSocketMessageType.Close)
                    {
                        // Answering the client's close moves State away from Open, which ends the
                        // loop.
                        await webSocket.CloseAsync(WebSocketCloseStatus.NormalClosure, null, CancellationToken.None);
                    }
                    else if (result.MessageType == WebSocketMessageType.Text)
                    {
                        CommandRequest.ExecuteCommand(Encoding.UTF8.GetString(buffer, 0, result.Count), setupEts2Files);
                    }
                }
            }
            catch (WebSocketException)
            {
                // The panel went away without closing.
            }
            finally
            {
                lock (socketMap)
                {
                    // This runs after a normal close and after a WebSocketException alike, so no
                    // ended socket stays in the broadcast list.
                    clientManager.RemoveClient(socketMap[webSocket]);
                    socketMap.Remove(webSocket);
                }
            }
        }

        public async Task BroadcastAsync(string message)
        {
            // The message is encoded once and the same bytes go to every socket.
            ArraySegment<byte> bytes = new(Encoding.UTF8.GetBytes(message));
            List<WebSocket> sockets;
            lock (socketMap)
            {
                sockets = clientManager.GetClients();
            }

            // State is checked at send time; a socket that closes after the check is handled by
            // the catch below.
            foreach (WebSocket socket in sockets.Where(s => s.State == WebSocketState.Open))
            {
                try
                {
                    await socket.SendAsync(bytes, WebSocketMessageType.Text, true, CancellationToken.None);
                }
                catch (Exception)
                {
                    // Closing meanwhile: the others still get it.
                }
            }
        }
    }
}
