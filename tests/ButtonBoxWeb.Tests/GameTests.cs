using ButtonBoxWeb.Games.Ets2;

namespace ButtonBoxWeb.Tests
{
    public class GameTests : IDisposable
    {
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

            new Ets2(null, setup).UnloadDll();
            Assert.Equal("unload", File.ReadAllText(setup.CommandFile));
        }

        [Fact]
        public void MissingGameFolderAsksForThePathAndWritesNothing()
        {
            SetupEts2Files setup = new(gamePath, "", "", "", "", true);
            setup.SetupGameFiles();
            new Ets2(null, setup).UnloadDll();

            Assert.Contains("configurar", Assert.Single(messages));
            Assert.False(Directory.Exists(gamePath));
        }
    }
}
