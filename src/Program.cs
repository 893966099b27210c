namespace ButtonBoxWeb
{
    internal static class ApplicationConfiguration
    {
        /// <summary>
        ///  Initializes the application configuration.
        /// </summary>
        public static void Initialize()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // SystemAware scales once to the system DPI at startup, not per monitor.
            Application.SetHighDpiMode(HighDpiMode.SystemAware);

        }
    }
}
