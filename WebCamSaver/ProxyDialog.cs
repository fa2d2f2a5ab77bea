/*
 * Edits the proxy fields of the shared NewUserSettings.Settings object in a fixed dialog. The
 * constructor copies the stored values into the controls. Every checkbox change and every edit of
 * the server or port text calls UpdateState, which enables the controls and the OK button to
 * match. OK writes the trimmed values back and closes with DialogResult.OK. Cancel closes without
 * writing anything.
 */
using System;
using System.Windows.Forms;

namespace WebCamSaver {
    public partial class ProxyDialog : Form {
        public ProxyDialog() {
            // Must run first so the controls exist. Since it also wires the change handlers, the
            // assignments below can already trigger UpdateState.
            InitializeComponent();

            checkBoxUseProxyServer.Checked = NewUserSettings.Settings.UseProxyServer;
            textBoxProxyServer.Text = NewUserSettings.Settings.ProxyServer == null ? string.Empty : NewUserSettings.Settings.ProxyServer;
            // The port text is never empty after ToString, so this assignment raises TextChanged
            // and runs UpdateState during construction.
            textBoxProxyPort.Text = NewUserSettings.Settings.ProxyPort.ToString(System.Globalization.CultureInfo.CurrentCulture);
            checkBoxUseProxyServerCredentials.Checked = NewUserSettings.Settings.UseProxyServerAuthentication;
            textBoxProxyUser.Text = NewUserSettings.Settings.ProxyUser == null ? string.Empty : NewUserSettings.Settings.ProxyUser;
            textBoxProxyPass.Text = NewUserSettings.Settings.ProxyPass == null ? string.Empty : NewUserSettings.Settings.ProxyPass;
            textBoxProxyDomain.Text = NewUserSettings.Settings.ProxyDomain == null ? string.Empty : NewUserSettings.Settings.ProxyDomain;

            toolTip.SetToolTip(checkBoxUseProxyServer, @"Check if you need to specify a proxy server. Leave unchecked to use the system default proxy server settings. Ask your system administrator if you're not sure what to enter below.");
            toolTip.SetToolTip(textBoxProxyServer, @"Enter the host name or IP address of your HTTP proxy server.");
            toolTip.SetToolTip(textBoxProxyPort, @"Enter the port (0-65535) used by your HTTP proxy server.");
            toolTip.SetToolTip(checkBoxUseProxyServerCredentials, @"Check if your proxy server requires authentication.");
            toolTip.SetToolTip(textBoxProxyUser, @"Enter the username for your HTTP proxy server.");
            toolTip.SetToolTip(textBoxProxyPass, @"Enter the password for your HTTP proxy server.");
            toolTip.SetToolTip(textBoxProxyDomain, @"Enter the domain for your HTTP proxy server. Leave this field blank if a domain is not required.");
        }

        /// <summary>
        /// Shows the credential fields only when both checkboxes are ticked. OK is enabled only
        /// when the proxy is off, or when the port parses into 0..65535 and the trimmed server name
        /// is not empty. For example, server "proxy" with port "8080" enables OK, while "70000",
        /// "abc" or a blank server disables it.
        /// </summary>
        private void UpdateState() {
            // Stays true when the proxy is unchecked, so OK is then enabled whatever the text
            // boxes hold.
            bool enabled = true;

            if (checkBoxUseProxyServer.Checked) {
                textBoxProxyServer.Enabled = true;
                textBoxProxyPort.Enabled = true;
                checkBoxUseProxyServerCredentials.Enabled = true;

                int port;
                if (int.TryParse(textBoxProxyPort.Text.Trim(), System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.CurrentCulture, out port)) {
                    enabled = (port >= 0 && port <= 65535 && !string.IsNullOrEmpty(textBoxProxyServer.Text.Trim()));
                }
                else {
                    enabled = false;
                }

                // The credential fields are never validated, so they do not affect the OK button.
                if (checkBoxUseProxyServerCredentials.Checked) {
                    textBoxProxyUser.Enabled = true;
                    textBoxProxyPass.Enabled = true;
                    textBoxProxyDomain.Enabled = true;
                }
                else {
                    textBoxProxyUser.Enabled = false;
                    textBoxProxyPass.Enabled = false;
                    textBoxProxyDomain.Enabled = false;
                }
            }
            else {
                textBoxProxyServer.Enabled = false;
                textBoxProxyPort.Enabled = false;
                checkBoxUseProxyServerCredentials.Enabled = false;
                textBoxProxyUser.Enabled = false;
                textBoxProxyPass.Enabled = false;
                textBoxProxyDomain.Enabled = false;
            }

            buttonOK.Enabled = enabled;
        }

        private void checkBoxUseProxyServer_CheckedChanged(object sender, EventArgs e) {
            UpdateState();
        }

        private void checkBoxUseProxyServerCredentials_CheckedChanged(object sender, EventArgs e) {
            UpdateState();
        }

        private void textBoxProxyServer_TextChanged(object sender, EventArgs e) {
            UpdateState();
        }

        private void textBoxProxyPort_TextChanged(object sender, EventArgs e) {
            UpdateState();
        }

        private void buttonOK_Click(object sender, EventArgs e) {
            // All fields are saved even when their checkbox is off, so they come back when the
            // dialog is reopened.
            NewUserSettings.Settings.UseProxyServer = checkBoxUseProxyServer.Checked;
            NewUserSettings.Settings.ProxyServer = textBoxProxyServer.Text.Trim();
            int port;
            // The port is stored only when it parses. Otherwise the previously stored port stays,
            // which can happen when the proxy is unchecked and the port text is invalid.
            if (int.TryParse(textBoxProxyPort.Text.Trim(), System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.CurrentCulture, out port)) {
                NewUserSettings.Settings.ProxyPort = port;
            }
            NewUserSettings.Settings.UseProxyServerAuthentication = checkBoxUseProxyServerCredentials.Checked;
            NewUserSettings.Settings.ProxyUser = textBoxProxyUser.Text.Trim();
            NewUserSettings.Settings.ProxyPass = textBoxProxyPass.Text.Trim();
            NewUserSettings.Settings.ProxyDomain = textBoxProxyDomain.Text.Trim();

            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// The settings object is only written in buttonOK_Click, so cancelling leaves it as it
        /// was.
        /// </summary>
        private void buttonCancel_Click(object sender, EventArgs e) {
            DialogResult = DialogResult.Cancel;
            Close();
        }
    }
}
