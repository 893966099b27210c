namespace ButtonBoxWeb
{
    partial class ConfigForm
    {
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.TextBox txtBoxGamePath;
        private System.Windows.Forms.Label lblGamePath;
        private System.Windows.Forms.Button btnSave;
        private Label lblSensorNames;
        private TextBox txtBoxSensorsName;
        private Label lblHelpSensorsName;
        private Label lblPanelLink;
        private TextBox txtBoxPanelLink;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            txtBoxGamePath = new TextBox();
            lblGamePath = new Label();
            btnSave = new Button();
            lblSensorNames = new Label();
            txtBoxSensorsName = new TextBox();
            lblHelpSensorsName = new Label();
            lblPanelLink = new Label();
            txtBoxPanelLink = new TextBox();
            SuspendLayout();
            // 
            // txtBoxGamePath
            // 
            txtBoxGamePath.Location = new Point(12, 27);
            txtBoxGamePath.Name = "txtBoxGamePath";
            txtBoxGamePath.Size = new Size(663, 23);
            txtBoxGamePath.TabIndex = 0;
            txtBoxGamePath.TextChanged += txtBoxGamePath_TextChanged;
            // 
            // lblGamePath
            // 
            lblGamePath.AutoSize = true;
            lblGamePath.Location = new Point(12, 9);
            lblGamePath.Name = "lblGamePath";
            lblGamePath.Size = new Size(157, 15);
            lblGamePath.TabIndex = 1;
            lblGamePath.Text = "Caminho completo do jogo:";
            // 
            // btnSave
            // 
            btnSave.Location = new Point(12, 243);
            btnSave.Name = "btnSave";
            btnSave.Size = new Size(75, 23);
            btnSave.TabIndex = 2;
            btnSave.Text = "Salvar";
            btnSave.UseVisualStyleBackColor = true;
            btnSave.Click += btnSave_Click;
            // 
            // lblSensorNames
            // 
            lblSensorNames.AutoSize = true;
            lblSensorNames.Location = new Point(12, 64);
            lblSensorNames.Name = "lblSensorNames";
            lblSensorNames.Size = new Size(296, 15);
            lblSensorNames.TabIndex = 3;
            lblSensorNames.Text = "Sensores (precisa do HWINFO instalado e configurado)";
            // 
            // txtBoxSensorsName
            // 
            txtBoxSensorsName.Location = new Point(12, 97);
            txtBoxSensorsName.Name = "txtBoxSensorsName";
            txtBoxSensorsName.Size = new Size(663, 23);
            txtBoxSensorsName.TabIndex = 4;
            // 
            // lblHelpSensorsName
            // 
            lblHelpSensorsName.AutoSize = true;
            lblHelpSensorsName.Location = new Point(12, 79);
            lblHelpSensorsName.Name = "lblHelpSensorsName";
            lblHelpSensorsName.Size = new Size(495, 15);
            lblHelpSensorsName.TabIndex = 5;
            lblHelpSensorsName.Text = "Separe com vírgula, utilize apenas letras, sem acentuações e underscore que é esse simbolo _";
            // 
            // lblPanelLink
            // 
            lblPanelLink.AutoSize = true;
            lblPanelLink.Location = new Point(12, 142);
            lblPanelLink.Name = "lblPanelLink";
            lblPanelLink.Size = new Size(102, 15);
            lblPanelLink.TabIndex = 6;
            lblPanelLink.Text = "Link do seu painel";
            // 
            // txtBoxPanelLink
            // 
            txtBoxPanelLink.Location = new Point(14, 160);
            txtBoxPanelLink.Name = "txtBoxPanelLink";
            txtBoxPanelLink.Size = new Size(661, 23);
            txtBoxPanelLink.TabIndex = 7;
            // 
            // ConfigForm
            // 
            AutoScaleDimensions = new SizeF(7F, 15F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(800, 450);
            Controls.Add(txtBoxPanelLink);
            Controls.Add(lblPanelLink);
            Controls.Add(lblHelpSensorsName);
            Controls.Add(txtBoxSensorsName);
            Controls.Add(lblSensorNames);
            Controls.Add(btnSave);
            Controls.Add(lblGamePath);
            Controls.Add(txtBoxGamePath);
            Name = "ConfigForm";
            Text = "ConfigForm";
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
