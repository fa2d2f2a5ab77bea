namespace WebCamSaver {
    partial class ProxyDialog {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProxyDialog));
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.checkBoxUseProxyServer = new System.Windows.Forms.CheckBox();
            this.checkBoxUseProxyServerCredentials = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.textBoxProxyServer = new System.Windows.Forms.TextBox();
            this.textBoxProxyPort = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.textBoxProxyUser = new System.Windows.Forms.TextBox();
            this.textBoxProxyPass = new System.Windows.Forms.TextBox();
            this.textBoxProxyDomain = new System.Windows.Forms.TextBox();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.SuspendLayout();
            // 
            // buttonOK
            // 
            this.buttonOK.Location = new System.Drawing.Point(240, 231);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 12;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(321, 231);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 13;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // checkBoxUseProxyServer
            // 
            this.checkBoxUseProxyServer.AutoSize = true;
            this.checkBoxUseProxyServer.Location = new System.Drawing.Point(12, 12);
            this.checkBoxUseProxyServer.Name = "checkBoxUseProxyServer";
            this.checkBoxUseProxyServer.Size = new System.Drawing.Size(109, 17);
            this.checkBoxUseProxyServer.TabIndex = 0;
            this.checkBoxUseProxyServer.Text = "&Use Proxy Server";
            this.checkBoxUseProxyServer.UseVisualStyleBackColor = true;
            this.checkBoxUseProxyServer.CheckedChanged += new System.EventHandler(this.checkBoxUseProxyServer_CheckedChanged);
            // 
            // checkBoxUseProxyServerCredentials
            // 
            this.checkBoxUseProxyServerCredentials.AutoSize = true;
            this.checkBoxUseProxyServerCredentials.Location = new System.Drawing.Point(12, 104);
            this.checkBoxUseProxyServerCredentials.Name = "checkBoxUseProxyServerCredentials";
            this.checkBoxUseProxyServerCredentials.Size = new System.Drawing.Size(170, 17);
            this.checkBoxUseProxyServerCredentials.TabIndex = 5;
            this.checkBoxUseProxyServerCredentials.Text = "&Set Proxy Server Credentials:";
            this.checkBoxUseProxyServerCredentials.UseVisualStyleBackColor = true;
            this.checkBoxUseProxyServerCredentials.CheckedChanged += new System.EventHandler(this.checkBoxUseProxyServerCredentials_CheckedChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(30, 38);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(71, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "&Proxy Server:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(30, 66);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(95, 13);
            this.label2.TabIndex = 3;
            this.label2.Text = "Proxy Server P&ort:";
            // 
            // textBoxProxyServer
            // 
            this.textBoxProxyServer.Location = new System.Drawing.Point(131, 35);
            this.textBoxProxyServer.Name = "textBoxProxyServer";
            this.textBoxProxyServer.Size = new System.Drawing.Size(265, 22);
            this.textBoxProxyServer.TabIndex = 2;
            this.textBoxProxyServer.TextChanged += new System.EventHandler(this.textBoxProxyServer_TextChanged);
            // 
            // textBoxProxyPort
            // 
            this.textBoxProxyPort.Location = new System.Drawing.Point(131, 63);
            this.textBoxProxyPort.Name = "textBoxProxyPort";
            this.textBoxProxyPort.Size = new System.Drawing.Size(265, 22);
            this.textBoxProxyPort.TabIndex = 4;
            this.textBoxProxyPort.TextChanged += new System.EventHandler(this.textBoxProxyPort_TextChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(30, 130);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(61, 13);
            this.label3.TabIndex = 6;
            this.label3.Text = "&Username:";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(30, 158);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(59, 13);
            this.label4.TabIndex = 8;
            this.label4.Text = "&Password:";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(30, 186);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(50, 13);
            this.label5.TabIndex = 10;
            this.label5.Text = "&Domain:";
            // 
            // textBoxProxyUser
            // 
            this.textBoxProxyUser.Location = new System.Drawing.Point(131, 127);
            this.textBoxProxyUser.Name = "textBoxProxyUser";
            this.textBoxProxyUser.Size = new System.Drawing.Size(265, 22);
            this.textBoxProxyUser.TabIndex = 7;
            // 
            // textBoxProxyPass
            // 
            this.textBoxProxyPass.Location = new System.Drawing.Point(131, 155);
            this.textBoxProxyPass.Name = "textBoxProxyPass";
            this.textBoxProxyPass.Size = new System.Drawing.Size(265, 22);
            this.textBoxProxyPass.TabIndex = 9;
            this.textBoxProxyPass.UseSystemPasswordChar = true;
            // 
            // textBoxProxyDomain
            // 
            this.textBoxProxyDomain.Location = new System.Drawing.Point(131, 183);
            this.textBoxProxyDomain.Name = "textBoxProxyDomain";
            this.textBoxProxyDomain.Size = new System.Drawing.Size(265, 22);
            this.textBoxProxyDomain.TabIndex = 11;
            // 
            // ProxyDialog
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(408, 266);
            this.Controls.Add(this.textBoxProxyDomain);
            this.Controls.Add(this.textBoxProxyPass);
            this.Controls.Add(this.textBoxProxyUser);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.textBoxProxyPort);
            this.Controls.Add(this.textBoxProxyServer);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.checkBoxUseProxyServerCredentials);
            this.Controls.Add(this.checkBoxUseProxyServer);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "ProxyDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Proxy Server Settings - Renterix WebCamSaver";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.CheckBox checkBoxUseProxyServer;
        private System.Windows.Forms.CheckBox checkBoxUseProxyServerCredentials;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox textBoxProxyServer;
        private System.Windows.Forms.TextBox textBoxProxyPort;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox textBoxProxyUser;
        private System.Windows.Forms.TextBox textBoxProxyPass;
        private System.Windows.Forms.TextBox textBoxProxyDomain;
        private System.Windows.Forms.ToolTip toolTip;
    }
}
