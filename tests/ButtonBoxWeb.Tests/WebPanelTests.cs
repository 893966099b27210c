/*
 * End-to-end tests over real sockets. Each test instance creates a temp game folder, wires
 * ServerRequest, Ets2, Route and WebServer as a chain, and starts listening on the fixed port
 * without awaiting. Dispose cancels the token and stops the listener so the next instance can bind
 * that port again. Commands and telemetry travel through the files SetupEts2Files names under the
 * temp folder.
 */
using System.Net.Http;
using System.Net.Sockets;
using System.Net.WebSockets;
using System.Text;
using ButtonBoxWeb.Games.Ets2;
using ButtonBoxWeb.Managers;
using ButtonBoxWeb.Route;

namespace ButtonBoxWeb.Tests
{
    /// <summary>
    /// The server, route, requests and game files joined as Form1 joins them.
    /// </summary>
    public class WebPanelTests : IDisposable
    {
        private readonly string gamePath = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
        private readonly CancellationTokenSource cancellation = new();
        private readonly ClientManager clientManager = new();
        private readonly SetupEts2Files setup;
        private readonly WebServer webServer;

        public WebPanelTests()
        {
            Directory.CreateDirectory(gamePath);
            setup = new(gamePath, "", "", "", "", true);
            setup.SetupGameFiles();
            ServerRequest serverRequest = new(clientManager, [], setup);
            webServer = new(new Ets2(serverRequest, setup), new Route.Route(serverRequest), cancellation);
            // This is not awaited; listener.Start runs synchronously before the method's first
            // await, so tests can connect immediately.
            _ = webServer.StartWebServer();
        }

        public void Dispose()
        {
            // Cancelling first lets the accept failure caused by StopServer end the loop quietly,
            // and it also stops the telemetry poll.
            cancellation.Cancel();
            webServer.StopServer();
            Directory.Delete(gamePath, true);
        }

        [Fact]
        public async Task PanelIsServedAndOtherPathsAnswer404()
        {
            using HttpClient http = new();
            Assert.Contains("/ws", await http.GetStringAsync($"http://127.0.0.1:{WebServer.Port}/"));
            Assert.StartsWith("HTTP/1.1 404", await RawRequest("/x", ""));
            // /ws without a key is not an upgrade and falls through to 404.
            Assert.StartsWith("HTTP/1.1 404", await RawRequest("/ws", ""));
            // RFC 6455's own example key and answer.
            Assert.Contains("Sec-WebSocket-Accept: s3pPLMBiTxaQ9kYGzzhZRbK+xOo=\r\n", await RawRequest("/ws", "Sec-WebSocket-Key: dGhlIHNhbXBsZSBub25jZQ==\r\n"));
        }

        [Fact]
        public async Task PanelCommandReachesTheLabelAndTheGame()
        {
            TaskCompletionSource<string> received = new();
            // Using SetResult directly as the handler would throw on a second command, so the test
            // sends exactly one.
            Action<string> handler = received.SetResult;
            CommandRequest.OnCommandReceived += handler;
            try
            {
                using ClientWebSocket panel = await Connect();
                await panel.SendAsync(new ArraySegment<byte>(Encoding.UTF8.GetBytes("farol")), WebSocketMessageType.Text, true, CancellationToken.None);
                // This fails after 5 s instead of hanging if the command never arrives.
                Assert.Same(received.Task, await Task.WhenAny(received.Task, Task.Delay(5000)));
            }
            finally
            {
                CommandRequest.OnCommandReceived -= handler;
            }

            Assert.Equal("Comando recebido: farol", await received.Task);
            // input.txt starts absent in the fresh folder, so the append leaves exactly one line.
            Assert.Equal(["farol"], File.ReadAllLines(setup.InputFile));
        }

        [Fact]
        public async Task TelemetryChangeReachesEveryOpenPanelOnce()
        {
            List<string> raised = [];
            Action<string> handler = raised.Add;
            Ets2.OnDataReceived += handler;
            try
            {
                using ClientWebSocket first = await Connect(), second = await Connect();
                // The poll trims the trailing newline, so panels receive the text without it.
                File.WriteAllText(setup.TelemetryFile, "velocidade=50\n");
                Assert.Equal("velocidade=50", await Receive(first));
                Assert.Equal("velocidade=50", await Receive(second));

                await second.CloseAsync(WebSocketCloseStatus.NormalClosure, null, CancellationToken.None);
                // This gives the server time to process the close and run its finally block,
                // removing the second socket.
                await Task.Delay(600);
                Assert.Single(clientManager.GetClients());
                File.WriteAllText(setup.TelemetryFile, "velocidade=60");
                Assert.Equal("velocidade=60", await Receive(first));
                // Further 250 ms polls pass over unchanged text, which must not be raised again.
                await Task.Delay(600);
            }
            finally
            {
                Ets2.OnDataReceived -= handler;
            }

            // Each change is raised exactly once despite repeated polls of the same text.
            Assert.Equal(["velocidade=50", "velocidade=60"], raised);
        }

        private static async Task<ClientWebSocket> Connect()
        {
            ClientWebSocket socket = new();
            await socket.ConnectAsync(new Uri($"ws://127.0.0.1:{WebServer.Port}/ws"), CancellationToken.None);
            return socket;
        }

        private static async Task<string> Receive(ClientWebSocket socket)
        {
            byte[] buffer = new byte[256];
            using CancellationTokenSource timeout = new(5000);
            WebSocketReceiveResult result = await socket.ReceiveAsync(new ArraySegment<byte>(buffer), timeout.Token);
            return Encoding.UTF8.GetString(buffer, 0, result.Count);
        }

        private static async Task<string> RawRequest(string path, string headers)
        {
            using TcpClient client = new("127.0.0.1", WebServer.Port);
            NetworkStream stream = client.GetStream();
            // The headers argument must end with its own \r\n; the final \r\n here closes the
            // head.
            byte[] request = Encoding.ASCII.GetBytes($"GET {path} HTTP/1.1\r\nHost: x\r\n{headers}\r\n");
            await stream.WriteAsync(request, 0, request.Length);
            byte[] buffer = new byte[1024];
            // A single read is taken, which is enough for the status line and headers these tests
            // check.
            return Encoding.ASCII.GetString(buffer, 0, await stream.ReadAsync(buffer, 0, buffer.Length));
        }
    }
}
