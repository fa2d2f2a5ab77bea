using System;
using System.Windows.Forms;

namespace WebCamSaver {
    /// <summary>
    /// Adds or edits one cam. OK writes the fields into the cam it was given; Cancel leaves the
    /// cam as it was.
    /// </summary>
    public partial class CamSettings : Form {
        private WebCam cam;

        public CamSettings(bool edit, ref WebCam cam, ref NewUserSettings userSettings) {
            InitializeComponent();

            this.cam = cam;
            Text = (edit ? "Edit Web Cam" : "Add Web Cam") + " - Renterix WebCamSaver";

            // The item order matches WebCam.WebCamType: VB is 0, static is 1.
            comboBoxType.Items.Add("VB camera page");
            comboBoxType.Items.Add("Static picture");
            comboBoxTimeZone.Items.AddRange(TZItem.GetTZItems());

            textBoxDescription.Text = cam.Description;
            textBoxUrl.Text = cam.Url;
            comboBoxType.SelectedIndex = cam.Type == WebCam.WebCamType.WebCamTypeStatic ? 1 : 0;
            // "Unknown" (99), the first item, stays selected when no listed zone matches.
            comboBoxTimeZone.SelectedIndex = 0;
            for (int i = 0; i < comboBoxTimeZone.Items.Count; i++) {
                if (((TZItem)comboBoxTimeZone.Items[i]).offset == cam.TzOffset) {
                    comboBoxTimeZone.SelectedIndex = i;
                    break;
                }
            }
        }

        private void buttonOK_Click(object sender, EventArgs e) {
            string url = textBoxUrl.Text.Trim();
            WebCam.WebCamType type = comboBoxType.SelectedIndex == 1 ? WebCam.WebCamType.WebCamTypeStatic : WebCam.WebCamType.WebCamTypeVB;
            // A picture address found on the old page does not belong to a new page.
            if (cam.Url != url || cam.Type != type) {
                cam.ImageUrl = string.Empty;
            }
            cam.Description = textBoxDescription.Text.Trim();
            cam.Url = url;
            cam.Type = type;
            cam.TzOffset = ((TZItem)comboBoxTimeZone.SelectedItem).offset;

            DialogResult = DialogResult.OK;
            Close();
        }

        private void buttonCancel_Click(object sender, EventArgs e) {
            DialogResult = DialogResult.Cancel;
            Close();
        }
    }
}
