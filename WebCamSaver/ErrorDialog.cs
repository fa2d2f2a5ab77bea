using System;
using System.Windows.Forms;

namespace WebCamSaver {
    /// <summary>
    /// Shows an exception that nothing else handled: its message, and its full text below.
    /// </summary>
    public partial class ErrorDialog : Form {
        public ErrorDialog(Exception ex) {
            InitializeComponent();

            labelMessage.Text = ex.Message;
            textBoxDetails.Text = ex.ToString();
        }

        private void buttonOK_Click(object sender, EventArgs e) {
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
