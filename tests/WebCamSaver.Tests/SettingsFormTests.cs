/*
 * Checks that the NewSettings form fills txtChange, txtRefresh and chkDescription from saved
 * settings, and that btnOK writes the edited values to the settings file. Each TestHome.Restart
 * rereads that file. Text that isn't a number saves 10 and 0.25.
 */
using System.Windows.Forms;
using Xunit;

namespace WebCamSaver.Tests
{
    public class SettingsFormTests
    {
        [Fact]
        public void SettingsFormShowsSavedValuesAndOkSavesWhatWasTyped()
        {
            using (new TestHome())
            {
                NewUserSettings.Settings.ChangeCamInterval = 7;
                NewUserSettings.Settings.RefreshScreenInterval = 2;
                NewUserSettings.Settings.DisplayDescription = false;
                NewUserSettings.Settings.SaveUserSettings();
                // Restarting makes the form load the values from the file rather than from the
                // object just changed.
                TestHome.Restart();

                using (var form = new NewSettings())
                {
                    form.Show();
                    Assert.Equal("7", Ui.Find<TextBox>(form, "txtChange").Text);
                    Assert.Equal("2", Ui.Find<TextBox>(form, "txtRefresh").Text);
                    Assert.False(Ui.Find<CheckBox>(form, "chkDescription").Checked);
                    Ui.Find<TextBox>(form, "txtChange").Text = "12";
                    Ui.Find<TextBox>(form, "txtRefresh").Text = "4";
                    Ui.Find<CheckBox>(form, "chkDescription").Checked = true;
                    Ui.Click(form, "btnOK");
                }
                // Each restart after OK confirms the values reached the settings file.
                TestHome.Restart();
                Assert.Equal(12, NewUserSettings.Settings.ChangeCamInterval);
                Assert.Equal(4.0, NewUserSettings.Settings.RefreshScreenInterval);
                Assert.True(NewUserSettings.Settings.DisplayDescription);

                // What is not a number saves the form's fallback.
                using (var form = new NewSettings())
                {
                    form.Show();
                    Ui.Find<TextBox>(form, "txtChange").Text = "ten";
                    Ui.Find<TextBox>(form, "txtRefresh").Text = "soon";
                    Ui.Click(form, "btnOK");
                }
                TestHome.Restart();
                // The form falls back to 10 and 0.25, not to the 12 and 4 saved before.
                Assert.Equal(10, NewUserSettings.Settings.ChangeCamInterval);
                Assert.Equal(0.25, NewUserSettings.Settings.RefreshScreenInterval);
            }
        }
    }
}
