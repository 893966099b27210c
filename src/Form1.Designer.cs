namespace ButtonBoxWeb
{
    partial class Form1
    {
        /// <summary>
        ///  Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Label lblMessages;
        private Label ipInfo;
        private PictureBox picQrCode;
        private Button btnConfig;
        private LinkLabel llblDownload;
        private LinkLabel llblCreateCount;

        /// <summary>
        ///  Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        ///  Required method for Designer support - do not modify
        ///  the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            lblMessages = new Label();
            ipInfo = new Label();
            picQrCode = new PictureBox();
            btnConfig = new Button();
            llblDownload = new LinkLabel();
            llblCreateCount = new LinkLabel();
            ((System.ComponentModel.ISupportInitialize)picQrCode).BeginInit();
            SuspendLayout();
            // 
            // lblMessages
            // 
            lblMessages.AutoSize = true;
            lblMessages.Location = new Point(32, 19);
            lblMessages.Name = "lblMessages";
            lblMessages.Size = new Size(67, 15);
            lblMessages.TabIndex = 0;
            lblMessages.Text = "Mensagens";
            // 
            // ipInfo
            // 
            ipInfo.AutoSize = true;
            ipInfo.Location = new Point(32, 49);
            ipInfo.Name = "ipInfo";
            ipInfo.Size = new Size(38, 15);
            ipInfo.TabIndex = 1;
            ipInfo.Text = "IPInfo";
            // 
            // picQrCode
            // 
            picQrCode.Location = new Point(32, 77);
            picQrCode.Name = "picQrCode";
            picQrCode.Size = new Size(96, 96);
            picQrCode.SizeMode = PictureBoxSizeMode.Zoom;
            picQrCode.TabIndex = 2;
            picQrCode.TabStop = false;
            // 
            // btnConfig
            // 
            btnConfig.Location = new Point(32, 243);
            btnConfig.Name = "btnConfig";
            btnConfig.Size = new Size(75, 23);
            btnConfig.TabIndex = 3;
            btnConfig.Text = "configurar";
            btnConfig.UseVisualStyleBackColor = true;
            btnConfig.Click += btnConfig_Click;
            // 
            // llblDownload
            // 
            llblDownload.AutoSize = true;
            llblDownload.Location = new Point(32, 382);
            llblDownload.Name = "llblDownload";
            llblDownload.Size = new Size(245, 15);
            llblDownload.TabIndex = 4;
            llblDownload.TabStop = true;
            llblDownload.Text = "Nova versão disponível clique aqui pra baixar";
            llblDownload.Visible = false;
            llblDownload.LinkClicked += llblDownload_LinkClicked;
            // 
            // llblCreateCount
            // 
            llblCreateCount.AutoSize = true;
            llblCreateCount.Location = new Point(32, 185);
            llblCreateCount.Name = "llblCreateCount";
            llblCreateCount.Size = new Size(180, 15);
            llblCreateCount.TabIndex = 5;
            llblCreateCount.TabStop = true;
            llblCreateCount.Text = "Voce esta usando o trial de 7 dias";
            llblCreateCount.Visible = false;
            llblCreateCount.LinkClicked += llblCreateCount_LinkClicked;
            // 
            // Form1
            // 
            AutoScaleDimensions = new SizeF(7F, 15F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(800, 450);
            Controls.Add(llblCreateCount);
            Controls.Add(llblDownload);
            Controls.Add(btnConfig);
            Controls.Add(picQrCode);
            Controls.Add(ipInfo);
            Controls.Add(lblMessages);
            Name = "Form1";
            Text = "Form1";
            ((System.ComponentModel.ISupportInitialize)picQrCode).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion
    }
}
