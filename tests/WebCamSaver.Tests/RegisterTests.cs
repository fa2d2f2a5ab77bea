/*
 * Tests registration and key buying. Any key typed into the register dialog is refused, since
 * RegistrationKeyCheck.IsValid always returns false, and the user stays unregistered. The trial
 * ends after its seventh day. The buy form shows the price with tax from RenterixWebService,
 * checks its fields, and reports the order as failed because Purchase never processes it.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using WebCamBrowser.net.renterix;
using Xunit;

namespace WebCamSaver.Tests
{
    public class RegisterTests
    {
        [Fact]
        public void AKeyIsRefusedAndTheTrialRunsSevenDays()
        {
            using (new TestHome())
            using (var form = new NewSettings())
            {
                form.Show();
                string message = null;
                // The inner When is registered inside the outer handler, so its timer finds the
                // message box that buttonRegister opens while the outer handler is still running.
                var registered = Ui.When(f => f is TrialExpiredDialog, f =>
                {
                    Assert.Equal("Register Renterix WebCamSaver", f.Text);
                    Ui.Find<TextBox>(f, "textBoxRegisterEmail").Text = "someone@example.com";
                    Ui.Find<TextBox>(f, "textBoxRegsiterKey").Text = "123456";
                    var answered = Ui.When(Ui.IsMessageBox, box => { message = Ui.MessageText(box); box.Close(); });
                    Ui.Click(f, "buttonRegister");
                    answered();
                    Ui.Click(f, "buttonClose");
                });
                Ui.Click(form, "btnRegister");
                registered();
                Assert.StartsWith("Registration failed", message);
                // The Register button stays visible because the user is still unregistered.
                Assert.True(Ui.Find<Button>(form, "btnRegister").Visible);
                Assert.False(NewUserSettings.Settings.IsUserRegistered());
                // A refused key leaves no key (0) or email ("") stored.
                Assert.Equal(0, NewUserSettings.Settings.UserKey);
                Assert.Equal("", NewUserSettings.Settings.UserEmail);

                // An install 7 days ago is still in trial and 8 days ago is expired, so the trial
                // lasts through the seventh day.
                NewUserSettings.Settings.InstallDate = DateTime.Today.AddDays(-7);
                Assert.False(NewUserSettings.Settings.IsTrialExpired());
                NewUserSettings.Settings.InstallDate = DateTime.Today.AddDays(-8);
                Assert.True(NewUserSettings.Settings.IsTrialExpired());
            }
        }

        [Fact]
        public void BuyingAKeyShowsTheTotalChecksTheFieldsAndFailsUnpaid()
        {
            using (new TestHome())
            using (var dialog = new TrialExpiredDialog())
            {
                dialog.Show();
                var total = Ui.Find<Label>(dialog, "labelTotal");
                // The total label stays empty until the price and tax arrive, and WaitFor pumps
                // messages until then.
                Ui.WaitFor(() => total.Text.Length > 0);
                Assert.Equal("Renterix WebCamSaver Key: $19.95, Tax $0.00, Total $19.95", total.Text);

                // TaxRate is static and shared by every test, so it is put back to 0 in the
                // finally block.
                RenterixWebService.TaxRate = 20m;
                try
                {
                    var country = Ui.Find<ComboBox>(dialog, "comboBoxCountry");
                    country.SelectedItem = country.Items.Cast<object>().Single(c => c.ToString() == "United Kingdom");
                    Ui.WaitFor(() => total.Text.Contains("VAT"));
                    // 20% of 19.95 is 3.99, and 19.95 + 3.99 = 23.94. For the United Kingdom the
                    // label says VAT instead of Tax.
                    Assert.Equal("Renterix WebCamSaver Key: $19.95, VAT $3.99, Total $23.94", total.Text);
                }
                finally
                {
                    RenterixWebService.TaxRate = 0m;
                }

                // With every field empty, the first complaint is about the first name.
                Assert.Contains("Enter your first name.", BuyKey(dialog));

                foreach (var field in new[] { "textBoxFirstName", "textBoxLastName", "textBoxAddress1", "textBoxCity", "textBoxZip", "textBoxPhone", "textBoxCardNumber", "textBoxCardCode" })
                    Ui.Find<TextBox>(dialog, field).Text = "1";
                Ui.Find<TextBox>(dialog, "textBoxEmail").Text = "buyer@example.com";
                Ui.Find<ComboBox>(dialog, "comboBoxMonth").SelectedIndex = 0;
                Ui.Find<ComboBox>(dialog, "comboBoxYear").SelectedIndex = 1;
                string answer = BuyKey(dialog);
                // The fields now pass their checks and the order is sent, but Purchase answers
                // unprocessed. The dialog stays open and no key is stored.
                Assert.True(answer.StartsWith("Your order failed"), answer);
                Assert.True(dialog.Visible);
                Assert.False(NewUserSettings.Settings.IsUserRegistered());
            }
        }

        /// <summary>
        /// Clicks Buy Key and returns the text of the message box it opens. The handler is
        /// registered first because that box is modal.
        /// </summary>
        private static string BuyKey(Form dialog)
        {
            string message = null;
            var answered = Ui.When(Ui.IsMessageBox, box => { message = Ui.MessageText(box); box.Close(); });
            Ui.Click(dialog, "buttonBuyKey");
            answered();
            return message;
        }
    }
}
