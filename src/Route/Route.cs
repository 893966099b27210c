/*
 * Handles one TCP connection as a minimal HTTP/1.1 server. It reads the request head, takes the
 * path from the request line, then does one of three things: completes the WebSocket handshake and
 * hands the socket to ServerRequest, sends the panel page, or answers 404. The client is disposed
 * when the handler returns, so a panel's WebSocket lasts exactly as long as HandleClientAsync
 * runs.
 */
using System.Net.Sockets;
using System.Net.WebSockets;
using System.Security.Cryptography;
using System.Text;

namespace ButtonBoxWeb.Route
{
    /// <summary>
    /// Answers one HTTP request: /ws opens the panel's WebSocket, / serves the panel, anything else is 404.
    /// </summary>
    public class Route(ServerRequest serverRequest)
    {
        /// <summary>
        /// This is the fixed GUID from RFC 6455 that is appended to the client key before hashing;
        /// browsers reject the handshake with any other value.
        /// </summary>
        private const string WebSocketGuid = "258EAFA5-E914-47DA-95CA-C5AB0DC85B11";

        private static readonly string PanelFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resources", "index.html");

        public async Task HandleRequestAsync(TcpClient client)
        {
            using (client)
            {
                NetworkStream stream = client.GetStream();
                string[] lines = (await ReadHeadAsync(stream)).Split(["\r\n"], StringSplitOptions.None);
                // The path is the second token of the request line, so "GET /ws HTTP/1.1" gives
                // "/ws"; a line with one token yields null, which falls through to 404.
                string path = lines[0].Split(' ').ElementAtOrDefault(1);
                // Substring(18) drops the 18-character header name with its colon; without this
                // header even /ws gets 404.
                string key = lines.FirstOrDefault(l => l.StartsWith("Sec-WebSocket-Key:", StringComparison.OrdinalIgnoreCase))?.Substring(18).Trim();

                if (path == "/ws" && key != null)
                {
                    using SHA1 sha1 = SHA1.Create();
                    // Per RFC 6455, the accept value is the base64 of SHA-1 over the key followed
                    // by the GUID.
                    string accept = Convert.ToBase64String(sha1.ComputeHash(Encoding.ASCII.GetBytes(key + WebSocketGuid)));
                    await WriteAsync(stream, "HTTP/1.1 101 Switching Protocols\r\nUpgrade: websocket\r\nConnection: Upgrade\r\n" +
                        $"Sec-WebSocket-Accept: {accept}\r\n\r\n");
                    using WebSocket webSocket = WebSocketProtocol.CreateFromStream(stream, true, null, TimeSpan.FromSeconds(30));
                    // This is awaited inside the usings so the stream and client stay open until
                    // the panel's session ends.
                    await serverRequest.HandleClientAsync(webSocket);
                }
                else if (path == "/")
                {
                    // The page is read from disk on every request rather than cached.
                    byte[] page = File.ReadAllBytes(PanelFile);
                    await WriteAsync(stream, $"HTTP/1.1 200 OK\r\nContent-Type: text/html; charset=utf-8\r\nContent-Length: {page.Length}\r\nConnection: close\r\n\r\n");
                    await stream.WriteAsync(page, 0, page.Length);
                }
                else
                {
                    await WriteAsync(stream, "HTTP/1.1 404 Not Found\r\nContent-Length: 0\r\nConnection: close\r\n\r\n");
                }
            }
        }

        /// <summary>
        /// The request line and headers, read a byte at a time so that nothing after them is taken.
        /// </summary>
        private static async Task<string> ReadHeadAsync(NetworkStream stream)
        {
            StringBuilder head = new();
            byte[] one = new byte[1];
            // The loop stops at the blank line that ends the head or when the stream ends, and
            // each byte becomes one char.
            while ((head.Length < 4 || head.ToString(head.Length - 4, 4) != "\r\n\r\n") && await stream.ReadAsync(one, 0, 1) == 1)
            {
                head.Append((char)one[0]);
            }

            return head.ToString();
        }

        private static Task WriteAsync(NetworkStream stream, string text)
        {
            byte[] bytes = Encoding.ASCII.GetBytes(text);
            return stream.WriteAsync(bytes, 0, bytes.Length);
        }
    }
}
