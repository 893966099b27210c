/*
 * Main window that sets up the ETS2 pipeline, runs a web server and shows its address as text and
 * as a QR code. The constructor routes static status events to lblMessages, then builds
 * SetupEts2Files, ServerRequest, Route, Ets2 and WebServer in that order. The Load handler checks
 * for updates before starting the server. Closing the form cancels the shared token, stops the
 * server and calls Ets2.UnloadDll. Settings are edited in ConfigForm, which restarts the app.
 */
using System.Diagnostics;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Net.WebSockets;
using System.Runtime.InteropServices;
using ButtonBoxWeb.Commons;
using ButtonBoxWeb.Games.Ets2;
using ButtonBoxWeb.Managers;
using ButtonBoxWeb.Route;
using NAudio.CoreAudioApi;
using QRCoder;
using static System.Windows.Forms.VisualStyles.VisualStyleElement;

namespace ButtonBoxWeb
{
    public partial class Form1 : Form
    {
        private const string APP_VERSION = "1.0.0.0";
        private static readonly string BasePath = AppDomain.CurrentDomain.BaseDirectory; // Pega o diretório do executável
        private string commandFile = string.Empty;
        /// <summary>
        /// Read once when the form is created, so a changed path only takes effect after the
        /// restart ConfigForm triggers.
        /// </summary>
        private string gamePath = IniFile.Read("Paths", "GamePath");
        private string telemetryFile = string.Empty;
        private string inputFile = string.Empty;
        private readonly string projectPath = Path.Combine(BasePath, "Resources");
        private readonly SetupEts2Files setupEts2Files;
        private Route.Route route;
        private ServerRequest serverRequest;
        private Ets2 ets2;
        private WebServer webServer;

        private bool loop = true;

        private readonly CancellationTokenSource cancellation = new();
        private readonly ClientManager clientManager = new();
        private readonly Dictionary<WebSocket, Guid> socketMap = [];
        private bool installed = true;
        public static Form1 Instance { get; private set; } = null;

        public Form1()
        {



            InitializeComponent();
            // With no ProfileHash saved, the trial notice link is made visible.
            if (string.IsNullOrEmpty(IniFile.Read("User", "ProfileHash")))
            {
                llblCreateCount.Visible = true;
            }

            Icon = new Icon(Path.Combine(BasePath, "favicon.ico"));
            Text = "ButtonBox Web";


            // Subscribed before the try block so messages raised during SetupGameFiles already
            // reach lblMessages; SetLabelText copes with calls from other threads.
            SetupEts2Files.OnCompleteConfig += (message) => SetLabelText(lblMessages, message);
            CommandRequest.OnCommandReceived += (message) => SetLabelText(lblMessages, message);
            Ets2.OnDataReceived += (message) => SetLabelText(lblMessages, message);

            Instance = this;
            ConfigEnableConnectClient.RunInitialSetup();

            VerifyUpdate verify = new(APP_VERSION);

            // The event may be raised off the UI thread, so the change is posted with BeginInvoke.
            verify.UpdateAvailable += () =>
                BeginInvoke(new Action(() => llblDownload.Visible = true));

            Load += async (object? s, EventArgs e) =>
            {
                // The update check finishes before the server starts; if construction failed,
                // webServer is null and the start is skipped.
                await verify.CheckVersionAsync();
                webServer?.StartWebServer().ContinueWith(t =>
                {
                    // Only a faulted start is reported, using the message of the exception wrapped
                    // in the AggregateException.
                    if (t.Exception != null)
                    {
                        MessageBox.Show(t.Exception.InnerException?.Message);
                    }

                });
            };
            // Construction order matters. ServerRequest needs setupEts2Files, and WebServer needs
            // ets2, route and the shared cancellation token. Any failure shows the error and
            // closes the form once it loads.
            try
            {
                setupEts2Files = new(gamePath, telemetryFile, inputFile, commandFile, projectPath, installed);
                setupEts2Files.SetupGameFiles();

                serverRequest = new ServerRequest(clientManager, socketMap, setupEts2Files);
                route = new Route.Route(serverRequest);
                ets2 = new Ets2(serverRequest, setupEts2Files);
                webServer = new WebServer(ets2, route, cancellation);

                webServer.OnServerStarted += (url) =>
                {
                    // Controls may only be changed on the UI thread, so the QR image and address
                    // text are posted there.
                    BeginInvoke(new Action(() =>
                    {

                        picQrCode.Image = CreateQrCode.GenerateQr(url);

                        ipInfo.Text = $"Acesse no seu navegador: {url}";
                    }));
                };
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
                // The form cannot close before it is shown, so Close is attached to Load; the
                // earlier Load handler still runs its update check.
                Load += (s, e) => Close();
            }
        }

        private static void SetLabelText(Label label, string text)
        {
            // Invoke blocks the calling thread until the UI thread has set the text, so messages
            // appear in the order they were raised.
            if (label.InvokeRequired)
            {
                label.Invoke(() => label.Text = text);
            }
            else
            {
                label.Text = text;
            }
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            base.OnFormClosed(e);
            // The token is cancelled first so work bound to it stops before the server is stopped
            // and the DLL unloaded; the null-conditional calls cover a construction that failed
            // part way.
            if (installed)
            {
                cancellation.Cancel();
                loop = false;
                webServer?.StopServer();
                ets2?.UnloadDll();
            }
        }

        private void btnConfig_Click(object sender, EventArgs e)
        {
            ConfigForm wizard = new();
            wizard.ShowDialog();
        }

        private void llblDownload_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // UseShellExecute makes the address open in the default browser instead of being
            // started as an executable.
            var psi = new ProcessStartInfo
            {
                FileName = "https://buttonbox.example",
                UseShellExecute = true
            };
            Process.Start(psi);

        }

        private void llblCreateCount_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Opens the same address as the download link.
            var psi = new ProcessStartInfo
            {
                FileName = "https://buttonbox.example",
                UseShellExecute = true
            };
            Process.Start(psi);
        }
    }
}
