/*
 * Lets the user unlock the program in one of two ways: register with an email address and a
 * numeric key, or buy a key by card with the price and tax fetched from a web service. On Load the
 * dialog fills the year, month, state and country lists, reading state and country from XML
 * resources, and queues a thread-pool fetch of the price, which comes back to the UI thread
 * through BeginInvoke. Each state or country change queues a tax lookup tagged with a new sequence
 * number, and only the reply that matches the latest number updates the total. The _closing flag
 * is set when the form starts to close, and from then on background results are dropped.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Resources;
using System.Threading;
using System.Xml;
using System.Security.Cryptography.X509Certificates;
using System.Drawing.Drawing2D;
using System.Text;
using System.Globalization;
using System.Media;
using System.Collections.Generic;

using WebCamBrowser.net.renterix;

namespace WebCamSaver
{
	/// <summary>
	/// Callers read DialogResult: OK after a successful registration or purchase, Cancel from the
	/// Close button.
	/// </summary>
	public class TrialExpiredDialog : System.Windows.Forms.Form
    {
        /// <summary>
        /// Pairs an int year with its display text, so the combo shows the text while the purchase
        /// code reads the number.
        /// </summary>
        private class ComboBoxItemYear
        {
            private int _year;

            public int Year
            {
                get
                {
                    return _year;
                }
            }

            /// <summary>
            /// Private, so instances come only from GetItems.
            /// </summary>
            private ComboBoxItemYear(int year)
            {
                _year = year;
            }

            public override string ToString()
            {
                // Pads to four digits, for example year 5 shows as "0005".
                return _year.ToString("0000", CultureInfo.CurrentCulture);
            }

            public static ComboBoxItemYear[] GetItems()
            {
                var items = new List<ComboBoxItemYear>();

                // Both ends are included, so in year Y the list runs Y, Y+1, ... Y+10, which is 11
                // entries.
                int year = DateTime.Now.Year;
                for (int i = 0; i <= 10; i++)
                    items.Add(new ComboBoxItemYear(year + i));

                return items.ToArray();
            }
        }

        /// <summary>
        /// Keeps the month number used for the order apart from the label shown in the combo.
        /// </summary>
        private class ComboBoxItemMonth
        {
            private int _month;
            private string _displayMonth;

            public int Month
            {
                get
                {
                    return _month;
                }
            }

            public override string ToString()
            {
                return _displayMonth;
            }

            private ComboBoxItemMonth(int month, string displayMonth)
            {
                _month = month;
                _displayMonth = displayMonth;
            }

            public static ComboBoxItemMonth[] GetItems()
            {
                var items = new List<ComboBoxItemMonth>();

                // Twelve fixed entries; the purchase code later formats Month with "00", so 3
                // becomes "03".
                items.Add(new ComboBoxItemMonth(1, "01 - January"));
                items.Add(new ComboBoxItemMonth(2, "02 - February"));
                items.Add(new ComboBoxItemMonth(3, "03 - March"));
                items.Add(new ComboBoxItemMonth(4, "04 - April"));
                items.Add(new ComboBoxItemMonth(5, "05 - May"));
                items.Add(new ComboBoxItemMonth(6, "06 - June"));
                items.Add(new ComboBoxItemMonth(7, "07 - July"));
                items.Add(new ComboBoxItemMonth(8, "08 - August"));
                items.Add(new ComboBoxItemMonth(9, "09 - September"));
                items.Add(new ComboBoxItemMonth(10, "10 - October"));
                items.Add(new ComboBoxItemMonth(11, "11 - November"));
                items.Add(new ComboBoxItemMonth(12, "12 - December"));

                return items.ToArray();
            }
        }

        /// <summary>
        /// One state entry: State holds the value attribute sent to the service, and ToString gives
        /// the element text shown in the list.
        /// </summary>
        private class ComboBoxItemState
        {
            private string _state;
            private string _displayState;

            public string State
            {
                get
                {
                    return _state;
                }
            }

            public override string ToString()
            {
                return _displayState;
            }

            private ComboBoxItemState(string state, string displayState)
            {
                _state = state;
                _displayState = displayState;
            }

            public static ComboBoxItemState[] GetItems()
            {
                List<ComboBoxItemState> items = new List<ComboBoxItemState>();

                // The StateList resource is parsed as XML, and every asp:ListItem start element
                // becomes one item, in document order.
                string stateXml = WebCamSaver.Properties.Resources.StateList;
                using (StringReader stateReader = new StringReader(stateXml))
                using (XmlTextReader xmlReader = new XmlTextReader(stateReader))
                {
                    // With namespace support off, the prefixed name "asp:ListItem" is read as a
                    // plain name, so the resource needs no namespace declaration and Name can be
                    // compared as it stands.
                    xmlReader.Namespaces = false;
                    // A null resolver keeps the reader from fetching any external resource the XML
                    // refers to.
                    xmlReader.XmlResolver = null;

                    while (xmlReader.Read())
                    {
                        if (xmlReader.IsStartElement())
                        {
                            if (xmlReader.Name == "asp:ListItem")
                            {
                                // Arguments run left to right, so GetAttribute reads the value
                                // before ReadString moves the reader past the element text. A
                                // missing value attribute yields a null State.
                                items.Add(new ComboBoxItemState(
                                    xmlReader.GetAttribute("value"),
                                    xmlReader.ReadString()
                                    ));
                            }
                        }
                    }
                }

                return items.ToArray();
            }
        }

        private class ComboBoxItemCountry
        {
            private string _country;
            private string _displayCountry;

            public string Country
            {
                get
                {
                    return _country;
                }
            }

            public override string ToString()
            {
                return _displayCountry;
            }

            private ComboBoxItemCountry(string country, string displayCountry)
            {
                _country = country;
                _displayCountry = displayCountry;
            }

            public static ComboBoxItemCountry[] GetItems()
            {
                List<ComboBoxItemCountry> items = new List<ComboBoxItemCountry>();

                // Same parsing as the state list, applied to the CountryList resource.
                string countryListXml = WebCamSaver.Properties.Resources.CountryList;
                using (StringReader countryListReader = new StringReader(countryListXml))
                using (XmlTextReader xmlReader = new XmlTextReader(countryListReader))
                {
                    xmlReader.Namespaces = false;
                    xmlReader.XmlResolver = null;

                    while (xmlReader.Read())
                    {
                        if (xmlReader.IsStartElement())
                        {
                            if (xmlReader.Name == "asp:ListItem")
                            {
                                items.Add(new ComboBoxItemCountry(
                                    xmlReader.GetAttribute("value"),
                                    xmlReader.ReadString()
                                    ));
                            }
                        }
                    }
                }

                return items.ToArray();
            }
        }

        /// <summary>
        /// Carries one tax request to the worker thread and its answer back. The location fields
        /// are fixed at construction, and the worker fills Tax and Valid.
        /// </summary>
        private class TaxInfo
        {
            /// <summary>
            /// Snapshot of _currentTaxSequence at request time, used to detect stale replies.
            /// </summary>
            private int _sequence;
            private string _country;
            private string _state;
            private string _city;
            private string _zip;

            /// <summary>
            /// Rate in percent; CompleteTaxUpdate divides it by 100.
            /// </summary>
            private decimal _tax;
			private bool _valid;

            public int Sequence
            {
                get
                {
                    return _sequence;
                }
            }

            public string Country
            {
                get
                {
                    return _country;
                }
            }

            public string State
            {
                get
                {
                    return _state;
                }
            }

            public string City
            {
                get
                {
                    return _city;
                }
            }

            public string Zip
            {
                get
                {
                    return _zip;
                }
            }

            public decimal Tax
            {
                get
                {
                    return _tax;
                }
                set
                {
                    _tax = value;
                }
            }

			public bool Valid
			{
				get
				{
					return _valid;
				}
				set
				{
					_valid = value;
				}
			}

            public TaxInfo(int sequence, string country, string state, string city, string zip)
            {
                _sequence = sequence;
                _country = country;
                _state = state;
                _city = city;
                _zip = zip;

                _tax = 0.0m;
				// Starts invalid with a zero rate, so any path that never sets them counts as a
				// failed lookup.
				_valid = false;
            }
        }

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.GroupBox groupBoxRegister;
		private System.Windows.Forms.GroupBox groupBoxPurchase;
		private System.Windows.Forms.Label labelInstructions;
		private System.Windows.Forms.Button buttonClose;
		private System.Windows.Forms.Button buttonRegister;
		private System.Windows.Forms.TextBox textBoxRegsiterKey;
		private System.Windows.Forms.TextBox textBoxRegisterEmail;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label labelPurcahseInstructions;
		private System.Windows.Forms.TextBox textBoxLastName;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.TextBox textBoxFirstName;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.TextBox textBoxAddress1;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.TextBox textBoxAddress2;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.TextBox textBoxCity;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.ComboBox comboBoxState;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.ComboBox comboBoxCountry;
		private System.Windows.Forms.TextBox textBoxZip;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.Label label12;
		private System.Windows.Forms.TextBox textBoxPhone;
		private System.Windows.Forms.TextBox textBoxEmail;
		private System.Windows.Forms.Label label11;
		private System.Windows.Forms.Label label13;
		private System.Windows.Forms.TextBox textBoxCardNumber;
		private System.Windows.Forms.Label label14;
		private System.Windows.Forms.ComboBox comboBoxYear;
		private System.Windows.Forms.ComboBox comboBoxMonth;
		private System.Windows.Forms.Label label15;
		private System.Windows.Forms.TextBox textBoxCardCode;
		private System.Windows.Forms.Button buttonBuyKey;
		private System.Windows.Forms.CheckBox checkBoxOptIn;
		private System.Windows.Forms.Label label16;
		private System.Windows.Forms.LinkLabel linkLabelSwregPrivacy;
		private System.Windows.Forms.Label labelTotal;
		private System.Windows.Forms.LinkLabel linkLabelRenterixStore;
        private ToolTip toolTip;

        /// <summary>
        /// Raised on the UI thread for each tax request; a reply counts only when its Sequence
        /// equals this value.
        /// </summary>
        private int _currentTaxSequence;
        /// <summary>
        /// Stays zero until UpdatePrice gets a successful reply, so tax computed earlier comes out
        /// as 0.00.
        /// </summary>
        private decimal _price;
        /// <summary>
        /// Checked by the worker threads before they marshal, and again by the UI callbacks once
        /// they run.
        /// </summary>
        private bool _closing;

		public TrialExpiredDialog()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

            // Placeholder price text that UpdatePrice replaces once the service answers.
            labelPurcahseInstructions.Text = string.Format(CultureInfo.CurrentCulture, "{0}. All major credit cards accepted. Transactions secured using SSL encryption. Renterix does not store your credit card after purchase. Renterix will refund your order if for any reason you are not satisfied within 30 days of purchase.", "(Loading price...)");

            // Clears the designer's sample total until a price is known.
            labelTotal.Text = string.Empty;

            // Picks the wording and window title according to whether the trial has already
            // expired.
            if (NewUserSettings.Settings.IsTrialExpired())
            {
                labelInstructions.Text = "Thank you for trying Renterix WebCamSaver. Your free trial has now expired. Please enter your registration key or purchase one below to keep using Renterix WebCamSaver.";

                Text = "Trial Expired - Renterix WebCamSaver";
            }
            else
            {
                labelInstructions.Text = "Thank you for trying Renterix WebCamSaver. To continue using Renterix WebCamSaver beyond the free trial enter or purchase a registration key below.";

                Text = "Register Renterix WebCamSaver";
            }
		}

        /// <summary>
        /// Runs on a thread-pool thread. The parameter exists only to fit the WaitCallback
        /// signature.
        /// </summary>
        private void GetPriceThread(object unused)
        {
            bool success = false;
            decimal price = 0.0m;

            try
            {
                // Any exception, whether from creating the service or from the call, is treated as
                // failure, so the UI shows the unavailable message and the pool thread does not
                // fault.
                using (RenterixWebService service = NewUserSettings.GetCWS())
                {
                    success = service.GetPrice(7629, "WebCamSaver", out price);
                }
            }
            catch (Exception)
            {
                success = false;
            }

            if (_closing)
                return;

            // Posts UpdatePrice to the UI thread without waiting, because controls may only be
            // touched there.
            this.BeginInvoke(new PriceUpdateDelegate(UpdatePrice), success, price);
        }

        private void UpdatePrice(bool success, decimal price)
        {
            // Checked again because the form may have started closing after BeginInvoke was
            // queued.
            if (_closing)
                return;

            if (success)
            {
                _price = price;

                labelPurcahseInstructions.Text = string.Format(CultureInfo.CurrentCulture, "{0}. All major credit cards accepted. Transactions secured using SSL encryption. Renterix does not store your credit card after purchase. Renterix will refund your order if for any reason you are not satisfied within 30 days of purchase.", string.Format(CultureInfo.CurrentCulture, "${0:0.00} plus applicable tax", _price));
                // Shows the untaxed total right away; a price of 10.00 gives "Key: $10.00, Tax
                // $0.00, Total $10.00".
                UpdateTotalWithTax(null, 0.0m, _price);
            }
            else
            {
                // Only the purchase group is disabled. Registering with an existing key still
                // works.
                groupBoxPurchase.Enabled = false;

                labelPurcahseInstructions.Text = "The Renterix key purchase service is currently unavailable or down for maintenance. Please visit https://renterix.example/store/ to buy a registration key for Renterix WebCamSaver.";
            }
        }

        private delegate void PriceUpdateDelegate(bool success, decimal price);

        /// <summary>
        /// Queues a tax lookup for the current country, state, city and ZIP. City and ZIP are read
        /// as typed at that moment, because only the two combo handlers call this.
        /// </summary>
        private void StartTaxUpdate()
        {
            var country = comboBoxCountry.SelectedItem as ComboBoxItemCountry;
            var state = comboBoxState.SelectedItem as ComboBoxItemState;

            // With no country selected, nothing is queued and the total keeps its last text.
            if (country != null)
            {
                // Incremented before the request is built, so this request carries the newest
                // number and any reply still pending becomes stale.
                _currentTaxSequence++;

                TaxInfo taxInfo = new TaxInfo(
                    _currentTaxSequence,
                    country.Country,
                    state == null ? string.Empty : state.State,
                    textBoxCity.Text.Trim(),
                    textBoxZip.Text.Trim()
                    );

                ThreadPool.QueueUserWorkItem(new WaitCallback(TaxThread), taxInfo);
            }
        }

        private void TaxThread(object taxInfoObject)
        {
            TaxInfo taxInfo = taxInfoObject as TaxInfo;
            if (taxInfo != null)
            {
                try
                {
                    decimal tax = 0.0m;

                    using (RenterixWebService service = NewUserSettings.GetCWS())
                    {
                        // GetTax reports success through its return value and the rate through the
                        // out parameter; on false the rate is ignored.
                        if (service.GetTax(7629, taxInfo.Country, taxInfo.State, taxInfo.City, taxInfo.Zip, out tax))
                        {
                            taxInfo.Tax = tax;
                            taxInfo.Valid = true;
                        }
                        else
                        {
                            taxInfo.Valid = false;
                        }
                    }
                }
                catch (Exception)
                {
                    // Network or service exceptions also mark the lookup invalid, and it is still
                    // sent back to the UI thread.
                    taxInfo.Valid = false;
                }

                if (_closing)
                    return;

                this.BeginInvoke(new TaxUpdateDelegate(CompleteTaxUpdate), taxInfo);
            }
        }

        private delegate void TaxUpdateDelegate(TaxInfo taxInfo);

        /// <summary>
        /// Runs on the UI thread and applies a tax reply only if it is the newest request.
        /// </summary>
        private void CompleteTaxUpdate(TaxInfo taxInfo)
        {
            if (_closing)
                return;

            if (taxInfo != null)
            {
                // If the country changes twice, requests 1 and 2 are queued. A reply to 1 that
                // arrives after 2 is ignored. One that arrives first is shown and then replaced.
                if (taxInfo.Sequence == _currentTaxSequence)
                {
					if (taxInfo.Valid)
					{
						// Math.Round rounds halves to even by default. A price of 10.00 with Tax
						// 8.25 gives 0.825, which rounds to 0.82, so the total is 10.82.
						decimal tax = Math.Round(_price * (taxInfo.Tax / 100.0m), 2);
						decimal total = _price + tax;

						string taxType = "Tax";
						// "VAT" is used only for a positive rate outside code "US"; a zero rate
						// stays labelled "Tax".
						if (taxInfo.Tax > 0.0m && taxInfo.Country != "US")
							taxType = "VAT";

						UpdateTotalWithTax(taxType, tax, total);
					}
					else
					{
						// A failed lookup shows the bare price with an untotalled tax note instead
						// of a figure.
						labelTotal.Text = string.Format(CultureInfo.CurrentCulture, "Renterix WebCamSaver Key: ${0:0.00} + applicable tax", _price);
					}
				}
            }
        }

        private void UpdateTotalWithTax(string taxType, decimal tax, decimal total)
        {
            // A null label falls back to "Tax", which is how UpdatePrice shows the untaxed total.
            if (taxType == null)
                taxType = "Tax";

            labelTotal.Text = string.Format(CultureInfo.CurrentCulture,
                "Renterix WebCamSaver Key: ${0:0.00}, {1} ${2:0.00}, Total ${3:0.00}",
                _price, 
                taxType,
                tax, 
                total
                );
        }

        #region Event Handlers

        private void TrialExpiredDialog_Load(object sender, EventArgs e)
		{
            // Load runs after the window handle exists, which BeginInvoke in the worker callbacks
            // needs.
            comboBoxYear.Items.AddRange(ComboBoxItemYear.GetItems());
            comboBoxMonth.Items.AddRange(ComboBoxItemMonth.GetItems());
            comboBoxState.Items.AddRange(ComboBoxItemState.GetItems());
            // Setting the index raises SelectedIndexChanged, but no country is chosen yet, so
            // StartTaxUpdate queues nothing. An empty state list would make this assignment throw.
            comboBoxState.SelectedIndex = 0;
            // No country is preselected, so the first tax lookup waits until the user picks one.
            comboBoxCountry.Items.AddRange(ComboBoxItemCountry.GetItems());

            pictureBox1.Image = WebCamSaver.Properties.Resources.wcs_4;

            // Queued last, after the lists are filled, with a null state object.
            ThreadPool.QueueUserWorkItem(new WaitCallback(GetPriceThread));
        }

		#region Register Tab Handlers

        /// <summary>
        /// Opens a fixed web page through Utils.OpenUrl.
        /// </summary>
        private void linkLabelSwregPrivacy_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Utils.OpenUrl("http://usd.swreg.org/privacy.htm");
        }

        /// <summary>
        /// Opens a fixed store page through Utils.OpenUrl, as an alternative to the purchase form.
        /// </summary>
        private void linkLabelRenterixStore_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Utils.OpenUrl("http://renterix.example/link/?link=7002");
        }

        private void buttonRegister_Click(object sender, System.EventArgs e)
		{
			bool success = false;
			try
			{
				// Convert.ToInt32 throws on empty, non-numeric or out-of-range key text; the catch
				// treats that the same as a rejected key.
				success = NewUserSettings.Settings.RegisterUser(textBoxRegisterEmail.Text.Trim(), Convert.ToInt32(textBoxRegsiterKey.Text.Trim()));
			}
			catch
			{
				success = false;
			}

			if (success)
			{
				MessageBox.Show("Thank you for registering Renterix WebCamSaver", 
                    "Renterix WebCamSaver", 
                    MessageBoxButtons.OK, 
                    MessageBoxIcon.Information
                    );

				// DialogResult is set before Close so the caller sees OK.
				DialogResult = DialogResult.OK;
				Close();
			}
			else
			{
				MessageBox.Show("Registration failed - check that your email\r\naddress and key are entered correctly.", 
                    "Renterix WebCamSaver", 
                    MessageBoxButtons.OK, 
                    MessageBoxIcon.Error
                    );
			}
		}

        #endregion // Register Tab Handlers

		#region Purchase Tab Handlers

		/// <summary>
		/// Gathers and validates the billing fields, then places the order synchronously and
		/// registers the returned key.
		/// </summary>
		private void buttonBuyKey_Click(object sender, System.EventArgs e)
		{
			string firstName = textBoxFirstName.Text.Trim();
			string lastName = textBoxLastName.Text.Trim();
			string address1 = textBoxAddress1.Text.Trim();
			string address2 = textBoxAddress2.Text.Trim();
			string city = textBoxCity.Text.Trim();
			string state = string.Empty;
			string zip = textBoxZip.Text.Trim();
			string country = string.Empty;
			string email = textBoxEmail.Text.Trim();
			string phone = textBoxPhone.Text.Trim();
			bool optIn = checkBoxOptIn.Checked;
			string cardNumber = textBoxCardNumber.Text.Trim();
			string cardMonth = string.Empty;
			string cardYear = string.Empty;
			string cardCode = textBoxCardCode.Text.Trim();

            // An unselected combo leaves its value as an empty string, which the checks below
            // report as missing.
            var stateItem = comboBoxState.SelectedItem as ComboBoxItemState;
            if (stateItem != null)
                state = stateItem.State;

            var countryItem = comboBoxCountry.SelectedItem as ComboBoxItemCountry;
            if (countryItem != null)
                country = countryItem.Country;

            var monthItem = comboBoxMonth.SelectedItem as ComboBoxItemMonth;
            // Invariant "00" formatting gives the service two-digit months, for example 3 becomes
            // "03".
            if (monthItem != null)
                cardMonth = monthItem.Month.ToString("00", CultureInfo.InvariantCulture);

            var yearItem = comboBoxYear.SelectedItem as ComboBoxItemYear;
            if (yearItem != null)
                cardYear = yearItem.Year.ToString("0000", CultureInfo.InvariantCulture);

			// Validate

			StringBuilder errorMessage = new StringBuilder();

			if (firstName.Length == 0)
				errorMessage.AppendLine("Enter your first name.");

			if (lastName.Length == 0)
				errorMessage.AppendLine("Enter your last name.");

			if (address1.Length == 0)
				errorMessage.AppendLine("Enter billing address.");
	
			if (city.Length == 0)
				errorMessage.AppendLine("Enter billing address city.");

			// A state is required only when the country code is "US" or "CA"; other countries may
			// leave it empty.
			if (country == "US" || country == "CA") // These have states
			{
				if (state.Length == 0)
					errorMessage.AppendLine("Select the State of your billing address");
			}

			if (zip.Length == 0)
				errorMessage.AppendLine("Enter billind address ZIP or postal code.");

			if (country.Length == 0)
				errorMessage.AppendLine("Select the country of your billing address");

			// Email format is judged by Utils.IsEmailValid, unlike the other fields, which are
			// only checked for being non-empty.
			if (!Utils.IsEmailValid(email))
				errorMessage.AppendLine("Enter a valid email address.");

			if (phone.Length == 0)
				errorMessage.AppendLine("Enter your daytime phone number.");

			if (cardNumber.Length == 0)
				errorMessage.AppendLine("Enter credit card number.");

			if (cardMonth.Length == 0)
				errorMessage.AppendLine("Select credit card expiry month.");

			if (cardYear.Length == 0)
				errorMessage.AppendLine("Select credit card expirty year.");

			if (cardCode.Length == 0)
				errorMessage.AppendLine("Enter credit card security code (3-4 digits from back of card).");

			if (errorMessage.Length == 0)
			{
                // Defaults stay in place if the call throws, so the failure message then shows
                // status -1 and an empty order number.
                int orderStatus = -1;
                string orderNumber = null;
                bool processed = false;
                string orderStatusString = null;
				int licenseKey = -1;
				bool registered = false;

                try
                {
                    // The purchase call blocks the UI thread, so the wait cursor is the only
                    // feedback; finally restores the cursor on every path.
                    Cursor = Cursors.WaitCursor;

                    using (RenterixWebService service = NewUserSettings.GetCWS())
                    {
                        service.Purchase(7629, "WebCamSaver", 
                            firstName, lastName, 
                            email, optIn, 
                            cardNumber, string.Empty, 
                            cardMonth, cardYear, cardCode,
                            address1, address2, 
                            city, state, zip, 
                            country, phone, 
                            out orderStatus, out orderNumber, out processed, out orderStatusString, out licenseKey);

                        // The key is stored locally only when the service says the order was
                        // processed.
                        if (processed)
                            registered = NewUserSettings.Settings.RegisterUser(email, licenseKey);
                    }
                }
                catch (Exception)
                {
                    // An exception anywhere in the block, including in RegisterUser, sends the
                    // flow to the failure message.
                    processed = false;
                }
                finally
                {
                    Cursor = Cursors.Default;
                }

                if (processed)
                {
                    // Status 0 shows plain thanks. Any other status on a processed order adds the
                    // service's status text and code.
                    if (orderStatus == 0)
                        MessageBox.Show(string.Format(CultureInfo.CurrentCulture, "Thank you for purchasing Renterix WebCamSaver.\r\n\r\nYour order number is {0}.\r\n\r\nA receipt including your order number and registration key\r\nwill be sent to {1}.", 
                            orderNumber, 
                            email), 
                            "Order Complete - Renterix WebCamSaver", 
                            MessageBoxButtons.OK, 
                            MessageBoxIcon.Information);
                    else
                        MessageBox.Show(string.Format(CultureInfo.CurrentCulture, "Thank you for purchasing Renterix WebCamSaver.\r\n\r\nYour order number is {0}. Please note that:\r\n{1} ({2})\r\n\r\nA receipt including your order number and registration key\r\nwill be sent to {3}.", 
                            orderNumber, 
                            orderStatusString,
                            orderStatus,
                            email),
                            "Order Complete - Renterix WebCamSaver",
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Information);

                    // A processed order closes the dialog with OK, just like a successful
                    // registration.
                    DialogResult = DialogResult.OK;
                    Close();
                }
                else
                {
                    MessageBox.Show(string.Format(CultureInfo.CurrentCulture, "Your order failed for the following reason:\r\n\r\n{0} ({1})\r\n\r\nPlease try again, or visit the Renterix Store at\r\nhttps://renterix.example/store/ for additional purchase options.\r\n\r\n(Order Number: {2})", 
                        orderStatusString, 
                        orderStatus, 
                        orderNumber), 
                        "Order Failed - Renterix WebCamSaver", 
                        MessageBoxButtons.OK, 
                        MessageBoxIcon.Error);
                }
			}
			else
			{
				// StringBuilder.AppendLine ends each entry with a newline, so the fields appear
				// one per line.
				MessageBox.Show("Please complete the following missing fields:\r\n\r\n" + errorMessage.ToString(), 
                    "Enter missing billing information - Renterix WebCamSaver", 
                    MessageBoxButtons.OK, 
                    MessageBoxIcon.Error);
			}
		}	

		#endregion // Purchase Tab Handlers

		private void buttonClose_Click(object sender, System.EventArgs e)
		{
			// Matches the designer's CancelButton setup, so Escape and this button both end in
			// Cancel.
			DialogResult = DialogResult.Cancel;
			Close();
		}

        private void comboBoxState_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Each state change starts a new lookup and makes older replies stale.
            StartTaxUpdate();
        }

        private void comboBoxCountry_SelectedIndexChanged(object sender, EventArgs e)
        {
            // A country change is what enables tax lookups, since StartTaxUpdate needs a country.
            StartTaxUpdate();
        }

        private void TrialExpiredDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Queued lookups are not cancelled. The flag only keeps their results from being
            // marshalled or applied.
            _closing = true;
        }

        #endregion // Event Handlers

        #region Dispose

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Managed components, including the tooltip created in InitializeComponent, are
			// released only on an explicit Dispose, not during finalization.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

        #endregion // Dispose

        #region Designer generated code
        /// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TrialExpiredDialog));
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.groupBoxRegister = new System.Windows.Forms.GroupBox();
            this.linkLabelRenterixStore = new System.Windows.Forms.LinkLabel();
            this.buttonRegister = new System.Windows.Forms.Button();
            this.textBoxRegsiterKey = new System.Windows.Forms.TextBox();
            this.textBoxRegisterEmail = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.groupBoxPurchase = new System.Windows.Forms.GroupBox();
            this.labelTotal = new System.Windows.Forms.Label();
            this.checkBoxOptIn = new System.Windows.Forms.CheckBox();
            this.buttonBuyKey = new System.Windows.Forms.Button();
            this.label15 = new System.Windows.Forms.Label();
            this.textBoxCardCode = new System.Windows.Forms.TextBox();
            this.label14 = new System.Windows.Forms.Label();
            this.comboBoxYear = new System.Windows.Forms.ComboBox();
            this.comboBoxMonth = new System.Windows.Forms.ComboBox();
            this.label13 = new System.Windows.Forms.Label();
            this.textBoxCardNumber = new System.Windows.Forms.TextBox();
            this.label12 = new System.Windows.Forms.Label();
            this.textBoxPhone = new System.Windows.Forms.TextBox();
            this.textBoxEmail = new System.Windows.Forms.TextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.textBoxZip = new System.Windows.Forms.TextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.comboBoxCountry = new System.Windows.Forms.ComboBox();
            this.label8 = new System.Windows.Forms.Label();
            this.comboBoxState = new System.Windows.Forms.ComboBox();
            this.label7 = new System.Windows.Forms.Label();
            this.textBoxCity = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.textBoxAddress2 = new System.Windows.Forms.TextBox();
            this.textBoxAddress1 = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.textBoxLastName = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.textBoxFirstName = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.labelPurcahseInstructions = new System.Windows.Forms.Label();
            this.labelInstructions = new System.Windows.Forms.Label();
            this.buttonClose = new System.Windows.Forms.Button();
            this.label16 = new System.Windows.Forms.Label();
            this.linkLabelSwregPrivacy = new System.Windows.Forms.LinkLabel();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.groupBoxRegister.SuspendLayout();
            this.groupBoxPurchase.SuspendLayout();
            this.SuspendLayout();
            // 
            // pictureBox1
            // 
            this.pictureBox1.Location = new System.Drawing.Point(12, 12);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(48, 48);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox1.TabIndex = 4;
            this.pictureBox1.TabStop = false;
            // 
            // groupBoxRegister
            // 
            this.groupBoxRegister.Controls.Add(this.linkLabelRenterixStore);
            this.groupBoxRegister.Controls.Add(this.buttonRegister);
            this.groupBoxRegister.Controls.Add(this.textBoxRegsiterKey);
            this.groupBoxRegister.Controls.Add(this.textBoxRegisterEmail);
            this.groupBoxRegister.Controls.Add(this.label2);
            this.groupBoxRegister.Controls.Add(this.label1);
            this.groupBoxRegister.Location = new System.Drawing.Point(69, 55);
            this.groupBoxRegister.Name = "groupBoxRegister";
            this.groupBoxRegister.Size = new System.Drawing.Size(553, 110);
            this.groupBoxRegister.TabIndex = 1;
            this.groupBoxRegister.TabStop = false;
            this.groupBoxRegister.Text = " Enter Registration Key ";
            // 
            // linkLabelRenterixStore
            // 
            this.linkLabelRenterixStore.AutoSize = true;
            this.linkLabelRenterixStore.Location = new System.Drawing.Point(102, 84);
            this.linkLabelRenterixStore.Name = "linkLabelRenterixStore";
            this.linkLabelRenterixStore.Size = new System.Drawing.Size(168, 13);
            this.linkLabelRenterixStore.TabIndex = 4;
            this.linkLabelRenterixStore.TabStop = true;
            this.linkLabelRenterixStore.Text = "Buy key from the Renterix Store";
            this.toolTip.SetToolTip(this.linkLabelRenterixStore, "Click to purchase a key online, or enter your billing information below.");
            this.linkLabelRenterixStore.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelRenterixStore_LinkClicked);
            // 
            // buttonRegister
            // 
            this.buttonRegister.Location = new System.Drawing.Point(472, 79);
            this.buttonRegister.Name = "buttonRegister";
            this.buttonRegister.Size = new System.Drawing.Size(75, 23);
            this.buttonRegister.TabIndex = 5;
            this.buttonRegister.Text = "&Register";
            this.buttonRegister.UseVisualStyleBackColor = true;
            this.buttonRegister.Click += new System.EventHandler(this.buttonRegister_Click);
            // 
            // textBoxRegsiterKey
            // 
            this.textBoxRegsiterKey.Location = new System.Drawing.Point(105, 51);
            this.textBoxRegsiterKey.Name = "textBoxRegsiterKey";
            this.textBoxRegsiterKey.Size = new System.Drawing.Size(442, 22);
            this.textBoxRegsiterKey.TabIndex = 3;
            this.toolTip.SetToolTip(this.textBoxRegsiterKey, "Enter your registration key.");
            // 
            // textBoxRegisterEmail
            // 
            this.textBoxRegisterEmail.Location = new System.Drawing.Point(105, 23);
            this.textBoxRegisterEmail.Name = "textBoxRegisterEmail";
            this.textBoxRegisterEmail.Size = new System.Drawing.Size(442, 22);
            this.textBoxRegisterEmail.TabIndex = 1;
            this.toolTip.SetToolTip(this.textBoxRegisterEmail, "Enter the email address you used to register.");
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(6, 54);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(93, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "Registration &Key:";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 26);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(81, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "&Email Address:";
            // 
            // groupBoxPurchase
            // 
            this.groupBoxPurchase.Controls.Add(this.labelTotal);
            this.groupBoxPurchase.Controls.Add(this.checkBoxOptIn);
            this.groupBoxPurchase.Controls.Add(this.buttonBuyKey);
            this.groupBoxPurchase.Controls.Add(this.label15);
            this.groupBoxPurchase.Controls.Add(this.textBoxCardCode);
            this.groupBoxPurchase.Controls.Add(this.label14);
            this.groupBoxPurchase.Controls.Add(this.comboBoxYear);
            this.groupBoxPurchase.Controls.Add(this.comboBoxMonth);
            this.groupBoxPurchase.Controls.Add(this.label13);
            this.groupBoxPurchase.Controls.Add(this.textBoxCardNumber);
            this.groupBoxPurchase.Controls.Add(this.label12);
            this.groupBoxPurchase.Controls.Add(this.textBoxPhone);
            this.groupBoxPurchase.Controls.Add(this.textBoxEmail);
            this.groupBoxPurchase.Controls.Add(this.label11);
            this.groupBoxPurchase.Controls.Add(this.textBoxZip);
            this.groupBoxPurchase.Controls.Add(this.label10);
            this.groupBoxPurchase.Controls.Add(this.label9);
            this.groupBoxPurchase.Controls.Add(this.comboBoxCountry);
            this.groupBoxPurchase.Controls.Add(this.label8);
            this.groupBoxPurchase.Controls.Add(this.comboBoxState);
            this.groupBoxPurchase.Controls.Add(this.label7);
            this.groupBoxPurchase.Controls.Add(this.textBoxCity);
            this.groupBoxPurchase.Controls.Add(this.label6);
            this.groupBoxPurchase.Controls.Add(this.textBoxAddress2);
            this.groupBoxPurchase.Controls.Add(this.textBoxAddress1);
            this.groupBoxPurchase.Controls.Add(this.label5);
            this.groupBoxPurchase.Controls.Add(this.textBoxLastName);
            this.groupBoxPurchase.Controls.Add(this.label4);
            this.groupBoxPurchase.Controls.Add(this.textBoxFirstName);
            this.groupBoxPurchase.Controls.Add(this.label3);
            this.groupBoxPurchase.Controls.Add(this.labelPurcahseInstructions);
            this.groupBoxPurchase.Location = new System.Drawing.Point(69, 179);
            this.groupBoxPurchase.Name = "groupBoxPurchase";
            this.groupBoxPurchase.Size = new System.Drawing.Size(553, 374);
            this.groupBoxPurchase.TabIndex = 2;
            this.groupBoxPurchase.TabStop = false;
            this.groupBoxPurchase.Text = " Buy Registration Key ";
            // 
            // labelTotal
            // 
            this.labelTotal.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelTotal.Location = new System.Drawing.Point(102, 342);
            this.labelTotal.Name = "labelTotal";
            this.labelTotal.Size = new System.Drawing.Size(364, 23);
            this.labelTotal.TabIndex = 29;
            this.labelTotal.Text = "Renterix WebCamSaver Key: $19.95, Tax $0.00, Total $19.95";
            this.labelTotal.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // checkBoxOptIn
            // 
            this.checkBoxOptIn.AutoSize = true;
            this.checkBoxOptIn.Checked = true;
            this.checkBoxOptIn.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxOptIn.Location = new System.Drawing.Point(105, 245);
            this.checkBoxOptIn.Name = "checkBoxOptIn";
            this.checkBoxOptIn.Size = new System.Drawing.Size(320, 17);
            this.checkBoxOptIn.TabIndex = 21;
            this.checkBoxOptIn.Text = "Send me occasional updates and news from Renterix Software";
            this.checkBoxOptIn.UseVisualStyleBackColor = true;
            // 
            // buttonBuyKey
            // 
            this.buttonBuyKey.Location = new System.Drawing.Point(472, 342);
            this.buttonBuyKey.Name = "buttonBuyKey";
            this.buttonBuyKey.Size = new System.Drawing.Size(75, 23);
            this.buttonBuyKey.TabIndex = 30;
            this.buttonBuyKey.Text = "&Buy Key";
            this.buttonBuyKey.UseVisualStyleBackColor = true;
            this.buttonBuyKey.Click += new System.EventHandler(this.buttonBuyKey_Click);
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(300, 309);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(64, 13);
            this.label15.TabIndex = 27;
            this.label15.Text = "Ca&rd Code:";
            // 
            // textBoxCardCode
            // 
            this.textBoxCardCode.Location = new System.Drawing.Point(373, 306);
            this.textBoxCardCode.Name = "textBoxCardCode";
            this.textBoxCardCode.Size = new System.Drawing.Size(174, 22);
            this.textBoxCardCode.TabIndex = 28;
            this.toolTip.SetToolTip(this.textBoxCardCode, "Enter your credit card security code. This is the 3-4 digits that appear after yo" +
        "ur card number next to the signature strip");
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(6, 309);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(67, 13);
            this.label14.TabIndex = 24;
            this.label14.Text = "E&xpiry Date:";
            // 
            // comboBoxYear
            // 
            this.comboBoxYear.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxYear.FormattingEnabled = true;
            this.comboBoxYear.Location = new System.Drawing.Point(214, 306);
            this.comboBoxYear.Name = "comboBoxYear";
            this.comboBoxYear.Size = new System.Drawing.Size(65, 21);
            this.comboBoxYear.TabIndex = 26;
            this.toolTip.SetToolTip(this.comboBoxYear, "Select the year of your credit card expiry date.");
            // 
            // comboBoxMonth
            // 
            this.comboBoxMonth.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxMonth.FormattingEnabled = true;
            this.comboBoxMonth.Location = new System.Drawing.Point(105, 306);
            this.comboBoxMonth.Name = "comboBoxMonth";
            this.comboBoxMonth.Size = new System.Drawing.Size(103, 21);
            this.comboBoxMonth.TabIndex = 25;
            this.toolTip.SetToolTip(this.comboBoxMonth, "Select the month of your credit card expiry date.");
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(6, 278);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(78, 13);
            this.label13.TabIndex = 22;
            this.label13.Text = "Card &Number:";
            // 
            // textBoxCardNumber
            // 
            this.textBoxCardNumber.Location = new System.Drawing.Point(105, 277);
            this.textBoxCardNumber.Name = "textBoxCardNumber";
            this.textBoxCardNumber.Size = new System.Drawing.Size(442, 22);
            this.textBoxCardNumber.TabIndex = 23;
            this.toolTip.SetToolTip(this.textBoxCardNumber, "Enter your credit card number.");
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(300, 215);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(43, 13);
            this.label12.TabIndex = 19;
            this.label12.Text = "&Phone:";
            // 
            // textBoxPhone
            // 
            this.textBoxPhone.Location = new System.Drawing.Point(373, 212);
            this.textBoxPhone.Name = "textBoxPhone";
            this.textBoxPhone.Size = new System.Drawing.Size(174, 22);
            this.textBoxPhone.TabIndex = 20;
            this.toolTip.SetToolTip(this.textBoxPhone, "Enter your daytime phone number. This will only be used if we need to contact you" +
        " about this order");
            // 
            // textBoxEmail
            // 
            this.textBoxEmail.Location = new System.Drawing.Point(105, 209);
            this.textBoxEmail.Name = "textBoxEmail";
            this.textBoxEmail.Size = new System.Drawing.Size(174, 22);
            this.textBoxEmail.TabIndex = 18;
            this.toolTip.SetToolTip(this.textBoxEmail, "Enter your email address. A receipt will be sent to this email address.");
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(6, 212);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(81, 13);
            this.label11.TabIndex = 17;
            this.label11.Text = "E&mail Address:";
            // 
            // textBoxZip
            // 
            this.textBoxZip.Location = new System.Drawing.Point(105, 181);
            this.textBoxZip.Name = "textBoxZip";
            this.textBoxZip.Size = new System.Drawing.Size(174, 22);
            this.textBoxZip.TabIndex = 14;
            this.toolTip.SetToolTip(this.textBoxZip, "Enter the ZIP or postal code of your billing address.");
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(6, 186);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(87, 13);
            this.label10.TabIndex = 13;
            this.label10.Text = "&ZIP / Post Code:";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(300, 186);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(51, 13);
            this.label9.TabIndex = 15;
            this.label9.Text = "C&ountry:";
            // 
            // comboBoxCountry
            // 
            this.comboBoxCountry.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxCountry.FormattingEnabled = true;
            this.comboBoxCountry.Location = new System.Drawing.Point(373, 185);
            this.comboBoxCountry.Name = "comboBoxCountry";
            this.comboBoxCountry.Size = new System.Drawing.Size(174, 21);
            this.comboBoxCountry.TabIndex = 16;
            this.toolTip.SetToolTip(this.comboBoxCountry, "Select the country of your billing address.");
            this.comboBoxCountry.SelectedIndexChanged += new System.EventHandler(this.comboBoxCountry_SelectedIndexChanged);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(300, 159);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(36, 13);
            this.label8.TabIndex = 11;
            this.label8.Text = "&State:";
            // 
            // comboBoxState
            // 
            this.comboBoxState.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxState.FormattingEnabled = true;
            this.comboBoxState.Location = new System.Drawing.Point(373, 156);
            this.comboBoxState.Name = "comboBoxState";
            this.comboBoxState.Size = new System.Drawing.Size(174, 21);
            this.comboBoxState.TabIndex = 12;
            this.toolTip.SetToolTip(this.comboBoxState, "If in the USA or Canada select the state of your billing address.");
            this.comboBoxState.SelectedIndexChanged += new System.EventHandler(this.comboBoxState_SelectedIndexChanged);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(6, 156);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(29, 13);
            this.label7.TabIndex = 9;
            this.label7.Text = "&City:";
            // 
            // textBoxCity
            // 
            this.textBoxCity.Location = new System.Drawing.Point(105, 153);
            this.textBoxCity.Name = "textBoxCity";
            this.textBoxCity.Size = new System.Drawing.Size(174, 22);
            this.textBoxCity.TabIndex = 10;
            this.toolTip.SetToolTip(this.textBoxCity, "Enter the city of your billing address.");
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(6, 128);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(60, 13);
            this.label6.TabIndex = 7;
            this.label6.Text = "A&ddress 2:";
            // 
            // textBoxAddress2
            // 
            this.textBoxAddress2.Location = new System.Drawing.Point(105, 125);
            this.textBoxAddress2.Name = "textBoxAddress2";
            this.textBoxAddress2.Size = new System.Drawing.Size(442, 22);
            this.textBoxAddress2.TabIndex = 8;
            this.toolTip.SetToolTip(this.textBoxAddress2, "Enter the second line (if necessary) of your billing address.");
            // 
            // textBoxAddress1
            // 
            this.textBoxAddress1.Location = new System.Drawing.Point(105, 97);
            this.textBoxAddress1.Name = "textBoxAddress1";
            this.textBoxAddress1.Size = new System.Drawing.Size(442, 22);
            this.textBoxAddress1.TabIndex = 6;
            this.toolTip.SetToolTip(this.textBoxAddress1, "Enter the first line of your billing address.");
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(6, 100);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(60, 13);
            this.label5.TabIndex = 5;
            this.label5.Text = "&Address 1:";
            // 
            // textBoxLastName
            // 
            this.textBoxLastName.Location = new System.Drawing.Point(373, 69);
            this.textBoxLastName.Name = "textBoxLastName";
            this.textBoxLastName.Size = new System.Drawing.Size(174, 22);
            this.textBoxLastName.TabIndex = 4;
            this.toolTip.SetToolTip(this.textBoxLastName, "Enter your last name as it appears on your credit card.");
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(300, 72);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(62, 13);
            this.label4.TabIndex = 3;
            this.label4.Text = "&Last Name:";
            // 
            // textBoxFirstName
            // 
            this.textBoxFirstName.Location = new System.Drawing.Point(105, 69);
            this.textBoxFirstName.Name = "textBoxFirstName";
            this.textBoxFirstName.Size = new System.Drawing.Size(174, 22);
            this.textBoxFirstName.TabIndex = 2;
            this.toolTip.SetToolTip(this.textBoxFirstName, "Enter your first name as it appears on your credit card.");
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(6, 72);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(64, 13);
            this.label3.TabIndex = 1;
            this.label3.Text = "&First Name:";
            // 
            // labelPurcahseInstructions
            // 
            this.labelPurcahseInstructions.Location = new System.Drawing.Point(6, 22);
            this.labelPurcahseInstructions.Name = "labelPurcahseInstructions";
            this.labelPurcahseInstructions.Size = new System.Drawing.Size(541, 40);
            this.labelPurcahseInstructions.TabIndex = 0;
            this.labelPurcahseInstructions.Text = resources.GetString("labelPurcahseInstructions.Text");
            // 
            // labelInstructions
            // 
            this.labelInstructions.Location = new System.Drawing.Point(69, 12);
            this.labelInstructions.Name = "labelInstructions";
            this.labelInstructions.Size = new System.Drawing.Size(553, 31);
            this.labelInstructions.TabIndex = 0;
            this.labelInstructions.Text = "Thank you for trying Renterix WebCamSaver. Your free trial has now expired. Please" +
    " enter your registration key or purchase one below to keep using Renterix WebCamS" +
    "aver.";
            // 
            // buttonClose
            // 
            this.buttonClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonClose.Location = new System.Drawing.Point(541, 576);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(75, 23);
            this.buttonClose.TabIndex = 5;
            this.buttonClose.Text = "Close";
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Font = new System.Drawing.Font("Segoe UI", 6.75F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label16.Location = new System.Drawing.Point(67, 576);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(282, 12);
            this.label16.TabIndex = 3;
            this.label16.Text = "E-commerce services are provided by SWREG, Inc, an e-commerce reseller.";
            // 
            // linkLabelSwregPrivacy
            // 
            this.linkLabelSwregPrivacy.AutoSize = true;
            this.linkLabelSwregPrivacy.Font = new System.Drawing.Font("Segoe UI", 6.75F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.linkLabelSwregPrivacy.Location = new System.Drawing.Point(67, 587);
            this.linkLabelSwregPrivacy.Name = "linkLabelSwregPrivacy";
            this.linkLabelSwregPrivacy.Size = new System.Drawing.Size(85, 12);
            this.linkLabelSwregPrivacy.TabIndex = 4;
            this.linkLabelSwregPrivacy.TabStop = true;
            this.linkLabelSwregPrivacy.Text = "SWREG Privacy Policy";
            this.linkLabelSwregPrivacy.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelSwregPrivacy_LinkClicked);
            // 
            // TrialExpiredDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonClose;
            this.ClientSize = new System.Drawing.Size(634, 609);
            this.Controls.Add(this.linkLabelSwregPrivacy);
            this.Controls.Add(this.label16);
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.labelInstructions);
            this.Controls.Add(this.groupBoxPurchase);
            this.Controls.Add(this.groupBoxRegister);
            this.Controls.Add(this.pictureBox1);
            this.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "TrialExpiredDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Trial Expired - Renterix WebCamSaver";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.TrialExpiredDialog_FormClosing);
            this.Load += new System.EventHandler(this.TrialExpiredDialog_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.groupBoxRegister.ResumeLayout(false);
            this.groupBoxRegister.PerformLayout();
            this.groupBoxPurchase.ResumeLayout(false);
            this.groupBoxPurchase.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion
    }
}
