/*
 * Asks once per install, guarded by the [Setup] ConnectClient flag in the ini file, for an inbound
 * TCP allow rule on the server's port. It warns the user, then runs netsh elevated through the
 * shell and waits for it before setting the flag.
 */
using System.ComponentModel;
using System.Diagnostics;

namespace ButtonBoxWeb.Commons
{
    /// <summary>
    /// First run: opens the server's port in Windows' firewall so that phones on the network reach it.
    /// </summary>
    public static class ConfigEnableConnectClient
    {
        public static void RunInitialSetup()
        {
            if (IniFile.Read("Setup", "ConnectClient") == "1")
            {
                return;
            }

            MessageBox.Show(Form1.Instance, "Para o celular acessar o painel, o Windows vai pedir permissão para liberar a porta " +
                $"{WebServer.Port} no firewall.", "ButtonBox Web");
            // UseShellExecute is required for the runas verb to raise the elevation prompt;
            // declining that prompt surfaces as the Win32Exception caught below.
            try
            {
                using Process netsh = Process.Start(new ProcessStartInfo
                {
                    FileName = "netsh",
                    Arguments = $"advfirewall firewall add rule name=\"ButtonBox Web\" dir=in action=allow protocol=TCP localport={WebServer.Port}",
                    Verb = "runas",
                    UseShellExecute = true
                });
                netsh.WaitForExit();
                // A refused elevation throws before this line, so the flag stays unset and the
                // next start asks again.
                IniFile.Write("Setup", "ConnectClient", "1");
            }
            catch (Win32Exception)
            {
                MessageBox.Show(Form1.Instance, "Permissão negada: o celular pode não conseguir acessar o painel.", "ButtonBox Web");
            }
        }
    }
}
