using ButtonBoxWeb.Games.Ets2;

namespace ButtonBoxWeb.Route
{
    public static class CommandRequest
    {
        public static event Action<string> OnCommandReceived;

        /// <summary>
        /// Appends a panel's command to the game's input.txt, when the game is set up, and reports it.
        /// </summary>
        public static void ExecuteCommand(string command, SetupEts2Files setupEts2Files)
        {
            if (setupEts2Files.IsSetUp)
            {
                lock (setupEts2Files)
                {
                    File.AppendAllText(setupEts2Files.InputFile, command + Environment.NewLine);
                }
            }

            OnCommandReceived?.Invoke($"Comando recebido: {command}");
        }
    }
}
