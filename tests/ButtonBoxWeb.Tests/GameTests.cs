/*
 * Tests game-folder setup and unload against a fresh temp folder, collecting messages from the
 * static OnCompleteConfig event. Because the event is static, the constructor subscribes and
 * Dispose unsubscribes, which keeps each test's list to its own messages. The last test runs Form1
 * in a separate AppDomain, with ini values preset so the firewall prompt is skipped and the game
 * path points where setup throws.
 */
using System.Windows.Forms;
using ButtonBoxWeb.Commons;
using ButtonBoxWeb.Games.Ets2;
using Timer = System.Windows.Forms.Timer;

namespace ButtonBoxWeb.Tests
{
    public class GameTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance per test, so each test gets its own GUID folder.
        /// </summary>
        private readonly string gamePath = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
        private readonly List<string> messages = [];

        public GameTests() => SetupEts2Files.OnCompleteConfig += messages.Add;

        public void Dispose()
        {
            SetupEts2Files.OnCompleteConfig -= messages.Add;
            if (Directory.Exists(gamePath))
            {
                Directory.Delete(gamePath, true);
            }
        }

        [Fact]
        public void GameFolderIsSetUpWithLoadAndUnloadedOnClose()
        {
            Directory.CreateDirectory(gamePath);
            SetupEts2Files setup = new(gamePath, "", "", "", "", true);
            setup.SetupGameFiles();

            Assert.Equal(Path.Combine(gamePath, "bin", "win_x64", "plugins", "command.txt"), setup.CommandFile);
            Assert.Equal("load", File.ReadAllText(setup.CommandFile));
            Assert.Equal(["Jogo configurado."], messages);

            // ServerRequest can be null here because UnloadDll only touches the command file.
            new Ets2(null, setup).UnloadDll();
            Assert.Equal("unload", File.ReadAllText(setup.CommandFile));
        }

        [Fact]
        public void MissingGameFolderAsksForThePathAndWritesNothing()
        {
            // The folder is never created, so SetupGameFiles takes the not-found branch, IsSetUp
            // stays false, and UnloadDll writes nothing.
            SetupEts2Files setup = new(gamePath, "", "", "", "", true);
            setup.SetupGameFiles();
            new Ets2(null, setup).UnloadDll();

            Assert.Contains("configurar", Assert.Single(messages));
            Assert.False(Directory.Exists(gamePath));
        }

        [Fact]
        public void GameFolderThatCannotBeSetUpShowsTheErrorAndClosesTheWindow()
        {
            Directory.CreateDirectory(gamePath);
            // A file named bin makes creating bin/win_x64/plugins under it throw.
            File.WriteAllText(Path.Combine(gamePath, "bin"), "");
            // These writes go to the shared ini beside the test binaries; the flag skips
            // ConfigEnableConnectClient's prompt.
            IniFile.Write("Setup", "ConnectClient", "1");
            IniFile.Write("Paths", "GamePath", gamePath);
            // In a domain of its own, since the window stays subscribed to the game's and the panel's events.
            AppDomain domain = AppDomain.CreateDomain("Form1", null, AppDomain.CurrentDomain.SetupInformation);
            try
            {
                domain.DoCallBack(RunForm1);
            }
            finally
            {
                AppDomain.Unload(domain);
            }
        }

        private static void RunForm1()
        {
            // Answers the error box that the constructor shows.
            using Timer answer = new() { Interval = 500, Enabled = true };
            // Application.Run returns only when Form1 closes, so the test finishes only if closing
            // the box leads Form1 to close.
            answer.Tick += (s, e) => Application.OpenForms.OfType<Form>().FirstOrDefault(f => f is not Form1)?.Close();
            Application.Run(new Form1());
        }
    }
}
