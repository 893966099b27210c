namespace ButtonBoxWeb.Games.Ets2
{
    /// <summary>
    /// The files shared with the game's plugin in &lt;gamePath&gt;/bin/win_x64/plugins. An empty name takes
    /// the default one. projectPath and installed are taken as Form1 passes them; nothing reads them here.
    /// </summary>
    public class SetupEts2Files(string gamePath, string telemetryFile, string inputFile, string commandFile, string projectPath, bool installed)
    {
        private static readonly string PluginFolder = Path.Combine("bin", "win_x64", "plugins");

        public static event Action<string> OnCompleteConfig;

        public string TelemetryFile { get; } = PluginFile(gamePath, telemetryFile, "telemetry.txt");
        public string InputFile { get; } = PluginFile(gamePath, inputFile, "input.txt");
        public string CommandFile { get; } = PluginFile(gamePath, commandFile, "command.txt");

        /// <summary>
        /// True once SetupGameFiles found the game's folder.
        /// </summary>
        public bool IsSetUp { get; private set; }

        public void SetupGameFiles()
        {
            if (!Directory.Exists(gamePath))
            {
                OnCompleteConfig?.Invoke("Jogo não encontrado: informe o caminho do jogo em \"configurar\".");
                return;
            }

            Directory.CreateDirectory(Path.Combine(gamePath, PluginFolder));
            File.WriteAllText(CommandFile, "load");
            IsSetUp = true;
            OnCompleteConfig?.Invoke("Jogo configurado.");
        }

        private static string PluginFile(string gamePath, string name, string defaultName) =>
            Path.Combine(gamePath, PluginFolder, name == "" ? defaultName : name);
    }
}
