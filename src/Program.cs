namespace ButtonBoxWeb
{
    internal static class Program
    {
        [STAThread]
        private static void Main()
        {
            ApplicationConfiguration.Initialize();
            Application.Run(new Form1());
        }
    }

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
#if NET
            Application.SetHighDpiMode(HighDpiMode.SystemAware);
#endif

        }
    }
}
