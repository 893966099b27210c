using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using ButtonBoxWeb.Games.Ets2;

namespace ButtonBoxWeb
{
    /// <summary>
    /// The panel's server: a TcpListener, since Mono's HttpListener has no WebSocket support.
    /// </summary>
    public class WebServer(Ets2 ets2, Route.Route route, CancellationTokenSource cancellation)
    {
        public const int Port = 8080;

        private readonly TcpListener listener = new(IPAddress.Any, Port);

        public event Action<string> OnServerStarted;

        /// <summary>
        /// Listens on all addresses, announces the address a phone can open, starts the telemetry and
        /// hands each connection to the route until the token is cancelled.
        /// </summary>
        public async Task StartWebServer()
        {
            CancellationToken token = cancellation.Token;
            listener.Start();
            OnServerStarted?.Invoke($"http://{LocalAddress()}:{Port}/");
            _ = ets2.ReadTelemetryAsync(token);
            while (!token.IsCancellationRequested)
            {
                TcpClient client;
                try
                {
                    client = await listener.AcceptTcpClientAsync().ConfigureAwait(false);
                }
                catch (Exception) when (token.IsCancellationRequested)
                {
                    return;
                }

                _ = route.HandleRequestAsync(client);
            }
        }

        public void StopServer() => listener.Stop();

        private static string LocalAddress() =>
            NetworkInterface.GetAllNetworkInterfaces()
                .Where(n => n.OperationalStatus == OperationalStatus.Up && n.NetworkInterfaceType != NetworkInterfaceType.Loopback)
                .SelectMany(n => n.GetIPProperties().UnicastAddresses)
                .FirstOrDefault(a => a.Address.AddressFamily == AddressFamily.InterNetwork)?.Address.ToString() ?? "localhost";
    }
}
