namespace ButtonBoxWeb.Commons
{
    /// <summary>
    /// Compares this version with the one served at [Update] Url.
    /// </summary>
    public class VerifyUpdate(string version)
    {
        private const string DefaultUrl = "https://buttonbox.example/version";

        public event Action UpdateAvailable;

        /// <summary>
        /// Raises UpdateAvailable when the served version is newer. Offline or on any HTTP failure
        /// it returns quietly, since Form1 starts the server only after it.
        /// </summary>
        public async Task CheckVersionAsync()
        {
            string url = IniFile.Read("Update", "Url");
            try
            {
                using HttpClient client = new() { Timeout = TimeSpan.FromSeconds(5) };
                string body = await client.GetStringAsync(url == "" ? DefaultUrl : url);
                if (Version.TryParse(body.Trim().Trim('"', '\''), out Version latest) && latest > new Version(version))
                {
                    UpdateAvailable?.Invoke();
                }
            }
            catch (Exception)
            {
                // No update check this time.
            }
        }
    }
}
