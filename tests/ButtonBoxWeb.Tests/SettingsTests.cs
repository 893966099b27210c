/*
 * Tests IniFile round trips and the update check against the real ini beside the test binaries.
 * The assembly attribute turns off parallel runs because these tests and others share that file,
 * and the web panel tests bind a fixed port.
 */
using System.Net;
using System.Text;
using ButtonBoxWeb.Commons;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ButtonBoxWeb.Tests
{
    public class SettingsTests
    {
        [Fact]
        public void SavedValuesAreReadBackAndOtherKeysKept()
        {
            string iniPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "_Config", "config.ini");
            if (File.Exists(iniPath))
            {
                // Deleting the file first checks the empty result for a missing file and fixes the
                // expected line order.
                File.Delete(iniPath);
            }

            Assert.Equal("", IniFile.Read("Paths", "GamePath"));
            IniFile.Write("Paths", "GamePath", "C:/Jogos/ETS2");
            IniFile.Write("User", "ProfileHash", "abc");
            IniFile.Write("Paths", "Extra", "x");
            // A value containing '=' survives, since Read cuts only after the key and its first
            // '='.
            IniFile.Write("Paths", "GamePath", "D:/ETS2=novo");

            Assert.Equal("D:/ETS2=novo", IniFile.Read("Paths", "GamePath"));
            Assert.Equal("x", IniFile.Read("Paths", "Extra"));
            Assert.Equal("abc", IniFile.Read("User", "ProfileHash"));
            // A key that exists only in another section is not found, because FindKey searches
            // only within the requested section.
            Assert.Equal("", IniFile.Read("User", "GamePath"));
            // Extra lands at the end of [Paths], before [User], because Write inserts at
            // sectionEnd.
            Assert.Equal(["[Paths]", "GamePath=D:/ETS2=novo", "Extra=x", "[User]", "ProfileHash=abc"], File.ReadAllLines(iniPath));
        }

        [Theory]
        [InlineData("\"1.0.0.1\"\n", true)]
        [InlineData("1.0.0.0", false)]
        [InlineData(null, false)]
        public async Task UpdateIsAnnouncedOnlyForANewerServedVersion(string served, bool announced)
        {
            // In the null case nothing listens on this URL, so the request fails and
            // CheckVersionAsync must return without raising.
            IniFile.Write("Update", "Url", "http://127.0.0.1:8765/version");
            using HttpListener server = new();
            if (served != null)
            {
                server.Prefixes.Add("http://127.0.0.1:8765/");
                server.Start();
                // The listener answers a single request; the quotes and newline in the first case
                // exercise the trimming in CheckVersionAsync.
                _ = server.GetContextAsync().ContinueWith(t =>
                {
                    byte[] body = Encoding.UTF8.GetBytes(served);
                    t.Result.Response.OutputStream.Write(body, 0, body.Length);
                    t.Result.Response.Close();
                });
            }

            bool raised = false;
            VerifyUpdate verify = new("1.0.0.0");
            verify.UpdateAvailable += () => raised = true;
            await verify.CheckVersionAsync();

            Assert.Equal(announced, raised);
        }
    }
}
