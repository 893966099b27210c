using ButtonBoxWeb.Route;

namespace ButtonBoxWeb.Games.Ets2
{
    public class Ets2(ServerRequest serverRequest, SetupEts2Files setupEts2Files)
    {
        public static event Action<string> OnDataReceived;

        /// <summary>
        /// Sends the game's telemetry to every panel, and to OnDataReceived, each time its text changes.
        /// </summary>
        public async Task ReadTelemetryAsync(CancellationToken token)
        {
            string last = null;
            while (!token.IsCancellationRequested)
            {
                string text = null;
                try
                {
                    text = setupEts2Files.IsSetUp && File.Exists(setupEts2Files.TelemetryFile) ? File.ReadAllText(setupEts2Files.TelemetryFile).Trim() : null;
                }
                catch (IOException)
                {
                    // The game is writing it: read again next round.
                }

                if (text != null && text != last)
                {
                    last = text;
                    await serverRequest.BroadcastAsync(text);
                    OnDataReceived?.Invoke(text);
                }

                try
                {
                    await Task.Delay(250, token).ConfigureAwait(false);
                }
                catch (TaskCanceledException)
                {
                    return;
                }
            }
        }

        /// <summary>
        /// Tells the plugin to release the game's files.
        /// </summary>
        public void UnloadDll()
        {
            if (setupEts2Files.IsSetUp)
            {
                File.WriteAllText(setupEts2Files.CommandFile, "unload");
            }
        }
    }
}
