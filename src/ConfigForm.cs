/*
 * Lets the user edit three settings kept through IniFile: the game path, a comma-separated HWiNFO
 * sensor list and the panel link stored as User/ProfileHash. The boxes are filled on Load and
 * written back on Save, after which the app restarts so the new values are read at startup.
 */
using ButtonBoxWeb.Commons;

namespace ButtonBoxWeb
{
    public partial class ConfigForm : Form
    {
        private static readonly string BasePath = AppDomain.CurrentDomain.BaseDirectory; // Pega o diretório do executável
        private static readonly string iniPath = Path.Combine(BasePath, "_Config/config.ini"); // Caminho do arquivo   
        public ConfigForm()
        {
            InitializeComponent();
            Icon = new Icon("favicon.ico");
            Text = "Configuracao";

            this.Load += ConfigForm_Load;
        }

        private void ConfigForm_Load(object? sender, EventArgs e)
        {
            txtBoxGamePath.Text = IniFile.Read("Paths", "GamePath");
            txtBoxSensorsName.Text = IniFile.Read("Hwinfo", "Sensors");
            txtBoxPanelLink.Text = IniFile.Read("User", "ProfileHash");
        }

        private void txtBoxGamePath_TextChanged(object sender, EventArgs e)
        {

        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            // Each box is saved exactly as typed, with no check on format or emptiness.
            IniFile.Write("Paths", "GamePath", txtBoxGamePath.Text);
            IniFile.Write("Hwinfo", "Sensors", txtBoxSensorsName.Text);
            IniFile.Write("User", "ProfileHash", txtBoxPanelLink.Text);

            MessageBox.Show("Configurações salvas. Reinicie o programa para aplicar as alterações.");

            // Application.Restart closes the forms and launches a new instance, and
            // Environment.Exit then ends this process at once.
            Application.Restart();
            Environment.Exit(0);
        }
    }
}
