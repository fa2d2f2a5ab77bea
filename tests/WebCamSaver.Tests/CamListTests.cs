/*
 * Tests cam list editing in two ways: through the settings form, whose Add, Edit and Delete
 * buttons open the CamSettings dialog that Ui.When fills in, and through an XML import whose
 * per-entry mode decides how each entry merges into CamList. Each test runs inside a TestHome, so
 * the settings start from a fresh folder and hold only what a new run loads.
 */
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace WebCamSaver.Tests
{
    public class CamListTests
    {
        private static WebCam Cam(string description)
        {
            // SingleOrDefault gives null when no cam has the description, which the delete check
            // relies on, and throws if two cams share it.
            return NewUserSettings.Settings.CamList.Cast<WebCam>().SingleOrDefault(c => c.Description == description);
        }

        private static void Select(ListView list, string description)
        {
            // Single throws unless exactly one row shows the description. The selected row is the
            // one that btnEdit and btnDelete act on.
            list.Items.Cast<ListViewItem>().Single(i => i.Text == description).Selected = true;
        }

        [Fact]
        public void AddEditAndDeleteCamsThroughTheSettingsForm()
        {
            using (new TestHome())
            using (var form = new NewSettings())
            {
                // The form is shown so its buttons are visible, since PerformClick does nothing on
                // a button that cannot be selected.
                form.Show();
                var list = Ui.Find<ListView>(form, "lvwCams");
                // The count of cams a fresh settings load starts with. Add must raise it by one,
                // edit must leave it, and delete must bring it back.
                int bundled = NewUserSettings.Settings.CamList.Count;

                // This is registered before the click because btnAdd opens the dialog modally and
                // the click does not return until the dialog closes. The timer runs the handler
                // inside that modal loop.
                var added = Ui.When(f => f is CamSettings, f =>
                {
                    Ui.Find<TextBox>(f, "textBoxDescription").Text = "Aardvark Enclosure";
                    Ui.Find<TextBox>(f, "textBoxUrl").Text = "http://zoo.cams.example/aardvark.jpg";
                    Ui.Find<ComboBox>(f, "comboBoxType").SelectedIndex = 1;
                    var zones = Ui.Find<ComboBox>(f, "comboBoxTimeZone");
                    // Single throws unless exactly one listed zone has offset 5.5.
                    zones.SelectedItem = zones.Items.Cast<TZItem>().Single(z => z.offset == 5.5f);
                    Ui.Click(f, "buttonOK");
                });
                Ui.Click(form, "btnAdd");
                // Rethrows a failure from inside the handler, or fails if the dialog never showed.
                added();
                WebCam cam = Cam("Aardvark Enclosure");
                Assert.Equal(WebCam.WebCamType.WebCamTypeStatic, cam.Type);
                Assert.Equal(5.5f, cam.TzOffset);
                Assert.Equal("http://zoo.cams.example/aardvark.jpg", cam.Url);
                Assert.Contains(list.Items.Cast<ListViewItem>(), i => i.Text == "Aardvark Enclosure");

                Select(list, "Aardvark Enclosure");
                var edited = Ui.When(f => f is CamSettings, f =>
                {
                    Assert.Equal("Aardvark Enclosure", Ui.Find<TextBox>(f, "textBoxDescription").Text);
                    Ui.Find<TextBox>(f, "textBoxDescription").Text = "Zebra Enclosure";
                    Ui.Click(f, "buttonOK");
                });
                Ui.Click(form, "btnEdit");
                edited();
                // Edit changes the same WebCam object in place rather than adding a new one.
                Assert.Same(cam, Cam("Zebra Enclosure"));
                Assert.Equal(bundled + 1, NewUserSettings.Settings.CamList.Count);

                // The list view sorts by description, so its rows are not in CamList order.
                Assert.NotEqual(list.Items[0].Text, ((WebCam)NewUserSettings.Settings.CamList[0]).Description);
                // Because the rows are sorted, this delete must remove the cam whose row was
                // selected, not the cam at the row's index. The later check that Zebra Enclosure
                // survives confirms it.
                Select(list, "Mountain Pass");
                Ui.Click(form, "btnDelete");
                Assert.Null(Cam("Mountain Pass"));
                Assert.Equal(bundled, NewUserSettings.Settings.CamList.Count);
                Assert.Equal(bundled, list.Items.Count);
                Assert.NotNull(Cam("Zebra Enclosure"));
            }
        }

        [Fact]
        public void ImportMergesTheListByItsModes()
        {
            using (new TestHome())
            {
                var settings = NewUserSettings.Settings;
                // Cleared so that only the three cams below take part in the merge.
                settings.CamList.Clear();
                settings.CamList.Add(new WebCam("Kept", "http://a.cams.example/", WebCam.WebCamType.WebCamTypeVB));
                settings.CamList.Add(new WebCam("Switched off", "http://b.cams.example/", WebCam.WebCamType.WebCamTypeVB) { Enabled = false });
                settings.CamList.Add(new WebCam("Dropped", "http://c.cams.example/", WebCam.WebCamType.WebCamTypeVB));

                settings.UpdateCamListFromXML(@"<?xml version=""1.0"" encoding=""utf-8""?>
<webcamlist>
  <webcam description=""Renamed"" url=""HTTP://A.cams.example/"" type=""1"" mode=""update"" tzoffset=""2"" />
  <webcam description=""Switched on"" url=""http://b.cams.example/"" type=""0"" mode=""append"" enabled=""True"" />
  <webcam description=""Dropped"" url=""http://c.cams.example/"" type=""0"" mode=""remove"" />
  <webcam description=""New"" url=""http://d.cams.example/"" type=""1"" mode=""append"" tzoffset=""-3.5"" />
  <webcam description=""Not there"" url=""http://e.cams.example/"" type=""0"" mode=""update"" />
</webcamlist>");

                // The update matched Kept even though its URL has an upper-case scheme and host.
                // The append at an existing URL renamed that cam rather than adding a second one.
                // The remove dropped its cam, and the update with no match added nothing.
                Assert.Equal(new[] { "New", "Renamed", "Switched on" },
                    settings.CamList.Cast<WebCam>().Select(c => c.Description).OrderBy(d => d).ToArray());
                Assert.Equal(WebCam.WebCamType.WebCamTypeStatic, Cam("Renamed").Type);
                Assert.Equal(2f, Cam("Renamed").TzOffset);
                // The append renamed the cam but kept its Enabled false, despite enabled="True" in
                // the entry.
                Assert.False(Cam("Switched on").Enabled);
                Assert.Equal(-3.5f, Cam("New").TzOffset);
            }
        }
    }
}
