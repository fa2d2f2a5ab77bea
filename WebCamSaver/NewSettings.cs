/*
 * Settings dialog for the webcam screensaver. The constructor copies the shared NewUserSettings
 * object into the controls, and OK copies the controls back and saves them. The camera list view
 * mirrors userSettings.CamList, and each row's Tag holds the index of its cam in that list. Add,
 * edit, delete, import and clear first change CamList or a cam in it, then add rows or rebuild
 * them, and UpdateQuadMode keeps the quad option in step with the row count. Font and color go
 * into userSettings as soon as they are picked, while the other values wait for OK; Cancel only
 * closes the form.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Diagnostics;
using System.IO;
using System.Xml;
using System.Xml.XPath;
using System.Text;


namespace WebCamSaver
{
	/// <summary>
	/// Summary description for NewSettings.
	/// </summary>
	public class NewSettings : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.ListView lvwCams;
		private System.ComponentModel.Container components;
		private System.Windows.Forms.Button btnAdd;
		private System.Windows.Forms.Button btnEdit;
		private System.Windows.Forms.Button btnDelete;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Button btnRegister;
		private System.Windows.Forms.CheckBox chkDescription;
		private System.Windows.Forms.CheckBox chkAlternative;
		private System.Windows.Forms.ComboBox cboAlternative;
		private System.Windows.Forms.TextBox txtChange;
		private System.Windows.Forms.TextBox txtRefresh;
		private System.Windows.Forms.Button btnLoad;
		private System.Windows.Forms.Button btnSave;
		private System.Windows.Forms.Button btnFont;
		private System.Windows.Forms.CheckBox chkUpdate;
		private System.Windows.Forms.Button btnColor;
		private System.Windows.Forms.LinkLabel linkLabel1;
		private System.Windows.Forms.Label lblCopy;
		private System.Windows.Forms.Button btnHelp;
		private System.Windows.Forms.LinkLabel lnkMore;
        private System.Windows.Forms.CheckBox chkQuad;

		/// <summary>
		/// Shared settings object that the whole dialog reads from and writes to; CamSettings
		/// dialogs get it by ref as well.
		/// </summary>
		private NewUserSettings userSettings;

		public NewSettings()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

            // add version
            try
            {
                // Get this file's version
                System.Diagnostics.FileVersionInfo myFileVersion = System.Diagnostics.FileVersionInfo.GetVersionInfo(Application.ExecutablePath);
                String strVersion = "Version " + myFileVersion.ProductMajorPart.ToString() + "." + myFileVersion.ProductMinorPart.ToString("00") + "."
                    + myFileVersion.ProductBuildPart.ToString("0000") + " " + myFileVersion.LegalCopyright;
                lblCopy.Text = strVersion;
            }
            catch
            {
                lblCopy.Text = "(c)copyright Renterix Software";
            }

			// Columns are added here rather than in InitializeComponent; PopulateCamList fills
			// them in the same order, description first and then URL as the sub-item.
			this.lvwCams.Columns.Add("Description", 200, HorizontalAlignment.Left);
			this.lvwCams.Columns.Add("URL", 250, HorizontalAlignment.Left);
			
			// user settings
			userSettings = NewUserSettings.Settings;
			
			// hide register button if already registered
			if (userSettings.IsUserRegistered()) {
				// IsUserRegistered is checked again after the register dialog closes, so the
				// button can also vanish later.
				this.btnRegister.Visible = false;
			}

			// populate controls
			chkUpdate.Checked = userSettings.AutoUpdate;
			chkDescription.Checked = userSettings.DisplayDescription;
			// Setting Checked to true raises CheckedChanged, which enables the combo box; setting
			// it to false is no change from the default, so no event fires.
			chkAlternative.Checked = userSettings.DisplayAlternative;
			chkQuad.Checked = userSettings.QuadMode;
			// This explicit disable covers the false case, where the event handler never ran.
			if (!userSettings.DisplayAlternative) {
				this.cboAlternative.Enabled = false;
			}
			txtChange.Text = userSettings.ChangeCamInterval.ToString();
			txtRefresh.Text = userSettings.RefreshScreenInterval.ToString();
			
			// Order matters: the cam list must be filled before UpdateListButtons, which then sees
			// no selection and disables Edit and Delete.
			PopulateCamList();
			PopulateScreenSaverList();
			UpdateListButtons();
			// As with the alternative box, setting chkDescription to false raises no event, so the
			// font and color button state is applied directly here.
			DoFontColorState();

		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only the designer's component container is disposed; the controls go with the base
			// form.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.lvwCams = new System.Windows.Forms.ListView();
            this.btnAdd = new System.Windows.Forms.Button();
            this.btnEdit = new System.Windows.Forms.Button();
            this.btnDelete = new System.Windows.Forms.Button();
            this.txtChange = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.txtRefresh = new System.Windows.Forms.TextBox();
            this.chkAlternative = new System.Windows.Forms.CheckBox();
            this.cboAlternative = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.chkDescription = new System.Windows.Forms.CheckBox();
            this.label4 = new System.Windows.Forms.Label();
            this.btnRegister = new System.Windows.Forms.Button();
            this.btnLoad = new System.Windows.Forms.Button();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnFont = new System.Windows.Forms.Button();
            this.chkUpdate = new System.Windows.Forms.CheckBox();
            this.btnColor = new System.Windows.Forms.Button();
            this.linkLabel1 = new System.Windows.Forms.LinkLabel();
            this.lblCopy = new System.Windows.Forms.Label();
            this.btnHelp = new System.Windows.Forms.Button();
            this.lnkMore = new System.Windows.Forms.LinkLabel();
            this.chkQuad = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // btnOK
            // 
            this.btnOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnOK.Location = new System.Drawing.Point(472, 8);
            this.btnOK.Name = "btnOK";
            this.btnOK.TabIndex = 18;
            this.btnOK.Text = "OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnCancel.Location = new System.Drawing.Point(472, 40);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.TabIndex = 19;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // lvwCams
            // 
            this.lvwCams.FullRowSelect = true;
            this.lvwCams.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.lvwCams.HideSelection = false;
            this.lvwCams.Location = new System.Drawing.Point(8, 240);
            this.lvwCams.MultiSelect = false;
            this.lvwCams.Name = "lvwCams";
            this.lvwCams.Size = new System.Drawing.Size(456, 168);
            this.lvwCams.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.lvwCams.TabIndex = 15;
            this.lvwCams.View = System.Windows.Forms.View.Details;
            this.lvwCams.SelectedIndexChanged += new System.EventHandler(this.lvwCams_SelectedIndexChanged);
            this.lvwCams.DoubleClick += new System.EventHandler(this.lvwCams_DoubleClick);
            this.lvwCams.KeyDown += new System.Windows.Forms.KeyEventHandler(this.lvwCams_KeyDown);
            // 
            // btnAdd
            // 
            this.btnAdd.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnAdd.Location = new System.Drawing.Point(472, 240);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.TabIndex = 22;
            this.btnAdd.Text = "&Add";
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // btnEdit
            // 
            this.btnEdit.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnEdit.Location = new System.Drawing.Point(472, 272);
            this.btnEdit.Name = "btnEdit";
            this.btnEdit.TabIndex = 23;
            this.btnEdit.Text = "&Edit";
            this.btnEdit.Click += new System.EventHandler(this.btnEdit_Click);
            // 
            // btnDelete
            // 
            this.btnDelete.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnDelete.Location = new System.Drawing.Point(472, 304);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.TabIndex = 24;
            this.btnDelete.Text = "&Delete";
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // txtChange
            // 
            this.txtChange.Location = new System.Drawing.Point(176, 144);
            this.txtChange.Name = "txtChange";
            this.txtChange.TabIndex = 10;
            this.txtChange.Text = "";
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(0, 144);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(176, 20);
            this.label1.TabIndex = 9;
            this.label1.Text = "Change WebCam (minutes):";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(0, 176);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(176, 20);
            this.label2.TabIndex = 11;
            this.label2.Text = "Refresh screensaver (seconds):";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtRefresh
            // 
            this.txtRefresh.Location = new System.Drawing.Point(176, 176);
            this.txtRefresh.Name = "txtRefresh";
            this.txtRefresh.TabIndex = 12;
            this.txtRefresh.Text = "";
            // 
            // chkAlternative
            // 
            this.chkAlternative.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chkAlternative.Location = new System.Drawing.Point(8, 80);
            this.chkAlternative.Name = "chkAlternative";
            this.chkAlternative.Size = new System.Drawing.Size(400, 24);
            this.chkAlternative.TabIndex = 6;
            this.chkAlternative.Text = "Display alternative screensaver when not connected to the Internet:";
            this.chkAlternative.CheckedChanged += new System.EventHandler(this.chkAlternative_CheckedChanged);
            // 
            // cboAlternative
            // 
            this.cboAlternative.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboAlternative.Location = new System.Drawing.Point(176, 104);
            this.cboAlternative.Name = "cboAlternative";
            this.cboAlternative.Size = new System.Drawing.Size(264, 21);
            this.cboAlternative.TabIndex = 8;
            this.cboAlternative.SelectedIndexChanged += new System.EventHandler(this.cboAlternative_SelectedIndexChanged);
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(0, 104);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(176, 21);
            this.label3.TabIndex = 7;
            this.label3.Text = "Alternative screensaver:";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // chkDescription
            // 
            this.chkDescription.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chkDescription.Location = new System.Drawing.Point(8, 8);
            this.chkDescription.Name = "chkDescription";
            this.chkDescription.Size = new System.Drawing.Size(176, 24);
            this.chkDescription.TabIndex = 1;
            this.chkDescription.Text = "Display web cam description:";
            this.chkDescription.CheckedChanged += new System.EventHandler(this.chkDescription_CheckedChanged);
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(8, 216);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(100, 16);
            this.label4.TabIndex = 13;
            this.label4.Text = "Web cams:";
            // 
            // btnRegister
            // 
            this.btnRegister.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnRegister.Location = new System.Drawing.Point(472, 104);
            this.btnRegister.Name = "btnRegister";
            this.btnRegister.Size = new System.Drawing.Size(75, 46);
            this.btnRegister.TabIndex = 21;
            this.btnRegister.Text = "&Register";
            this.btnRegister.Click += new System.EventHandler(this.btnRegister_Click);
            // 
            // btnLoad
            // 
            this.btnLoad.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnLoad.Location = new System.Drawing.Point(472, 352);
            this.btnLoad.Name = "btnLoad";
            this.btnLoad.TabIndex = 25;
            this.btnLoad.Text = "&Import";
            this.btnLoad.Click += new System.EventHandler(this.btnLoad_Click);
            // 
            // btnSave
            // 
            this.btnSave.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnSave.Location = new System.Drawing.Point(472, 384);
            this.btnSave.Name = "btnSave";
            this.btnSave.TabIndex = 26;
            this.btnSave.Text = "E&xport";
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnFont
            // 
            this.btnFont.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnFont.Location = new System.Drawing.Point(192, 8);
            this.btnFont.Name = "btnFont";
            this.btnFont.TabIndex = 2;
            this.btnFont.Text = "&Font";
            this.btnFont.Click += new System.EventHandler(this.btnFont_Click);
            // 
            // chkUpdate
            // 
            this.chkUpdate.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chkUpdate.Location = new System.Drawing.Point(8, 56);
            this.chkUpdate.Name = "chkUpdate";
            this.chkUpdate.Size = new System.Drawing.Size(400, 24);
            this.chkUpdate.TabIndex = 5;
            this.chkUpdate.Text = "Automatically download web cam updates from www.renterix.net";
            // 
            // btnColor
            // 
            this.btnColor.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnColor.Location = new System.Drawing.Point(272, 8);
            this.btnColor.Name = "btnColor";
            this.btnColor.TabIndex = 3;
            this.btnColor.Text = "&Color";
            this.btnColor.Click += new System.EventHandler(this.btnColor_Click);
            // 
            // linkLabel1
            // 
            this.linkLabel1.Location = new System.Drawing.Point(344, 424);
            this.linkLabel1.Name = "linkLabel1";
            this.linkLabel1.Size = new System.Drawing.Size(120, 16);
            this.linkLabel1.TabIndex = 17;
            this.linkLabel1.TabStop = true;
            this.linkLabel1.Text = "http://www.renterix.net/";
            this.linkLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.linkLabel1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
            // 
            // lblCopy
            // 
            this.lblCopy.Location = new System.Drawing.Point(8, 424);
            this.lblCopy.Name = "lblCopy";
            this.lblCopy.Size = new System.Drawing.Size(328, 16);
            this.lblCopy.TabIndex = 16;
            this.lblCopy.Text = "Version x.xx.xxxx (c)copyright xxxx Renterix Software";
            this.lblCopy.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btnHelp
            // 
            this.btnHelp.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnHelp.Location = new System.Drawing.Point(472, 72);
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.TabIndex = 20;
            this.btnHelp.Text = "Online &Help";
            this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
            // 
            // lnkMore
            // 
            this.lnkMore.Location = new System.Drawing.Point(336, 216);
            this.lnkMore.Name = "lnkMore";
            this.lnkMore.Size = new System.Drawing.Size(128, 16);
            this.lnkMore.TabIndex = 14;
            this.lnkMore.TabStop = true;
            this.lnkMore.Text = "Find more web cams";
            this.lnkMore.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lnkMore.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkMore_LinkClicked);
            // 
            // chkQuad
            // 
            this.chkQuad.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.chkQuad.Location = new System.Drawing.Point(8, 32);
            this.chkQuad.Name = "chkQuad";
            this.chkQuad.Size = new System.Drawing.Size(400, 24);
            this.chkQuad.TabIndex = 4;
            this.chkQuad.Text = "&Quad mode (display four web cams)";
            // 
            // Settings
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(554, 448);
            this.Controls.Add(this.chkQuad);
            this.Controls.Add(this.lnkMore);
            this.Controls.Add(this.btnHelp);
            this.Controls.Add(this.lblCopy);
            this.Controls.Add(this.linkLabel1);
            this.Controls.Add(this.btnColor);
            this.Controls.Add(this.btnFont);
            this.Controls.Add(this.chkUpdate);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.btnLoad);
            this.Controls.Add(this.btnRegister);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.chkDescription);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.cboAlternative);
            this.Controls.Add(this.chkAlternative);
            this.Controls.Add(this.txtRefresh);
            this.Controls.Add(this.txtChange);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btnDelete);
            this.Controls.Add(this.btnEdit);
            this.Controls.Add(this.btnAdd);
            this.Controls.Add(this.lvwCams);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Settings";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Text = "Renterix WebCamSaver Settings";
            this.ResumeLayout(false);

        }
		#endregion

		/// <summary>
		/// Quad mode needs at least four cams. Below that it is forced off and locked. At four or
		/// more the saved choice comes back when the box was locked; an unsaved choice stays.
		/// </summary>
		private void UpdateQuadMode() {
            // For example, with three cams the box is unchecked and greyed out; adding a fourth
            // re-enables it and restores the saved QuadMode, because the box was disabled before.
            if (this.lvwCams.Items.Count >= 4) {
                if (!this.chkQuad.Enabled) {
                    this.chkQuad.Checked = this.userSettings.QuadMode;
                }
                this.chkQuad.Enabled = true;
            } else {
                this.chkQuad.Checked = false;
                this.chkQuad.Enabled = false;
            }
		}

		/// <summary>
		/// Copies every control back into userSettings, falls back to defaults for values that fail
		/// to parse, saves once, and closes.
		/// </summary>
		private void btnOK_Click(object sender, System.EventArgs e)
		{
			//get values from controls and store them in userSettings
			userSettings.DisplayDescription = chkDescription.Checked;
			userSettings.DisplayAlternative = chkAlternative.Checked;
			userSettings.AutoUpdate = chkUpdate.Checked;
			userSettings.QuadMode = chkQuad.Checked;
			try
			{
				// With no screensaver selected, SelectedItem is null and reading FullPath throws,
				// so the catch switches the alternative off and clears its path.
				CboItem curItem = (CboItem)cboAlternative.SelectedItem;
				userSettings.AlternativePath = curItem.FullPath;
			}
			catch
			{
				userSettings.DisplayAlternative = false;
				userSettings.AlternativePath = "";
			}
			try
			{
				// Empty or non-numeric text throws from Convert.ToInt32 and leaves the interval at
				// 10 minutes.
				userSettings.ChangeCamInterval = Convert.ToInt32(txtChange.Text);
			}
			catch
			{
				userSettings.ChangeCamInterval = 10;
			}
			try
			{
				// Parsed with the current culture's number format; text that fails to parse gives
				// 0.25 seconds.
				userSettings.RefreshScreenInterval = Convert.ToDouble(txtRefresh.Text);
			}
			catch
			{
				userSettings.RefreshScreenInterval = 0.25;
			}
			
			
			//save settings
			userSettings.SaveUserSettings();
			
			//close form
			Close();
		}

		/// <summary>
		/// Nothing is saved, but font and color changes already sit in the shared userSettings
		/// object.
		/// </summary>
		private void btnCancel_Click(object sender, System.EventArgs e)
		{
            Close();
		}

		private void PopulateCamList()
		{
			lvwCams.Items.Clear();
			// Rows are built in CamList order, but the view sorts them ascending by description,
			// so a row's display position need not match its list index.
			for (int i = 0; i < userSettings.CamList.Count; i++)
			{
				WebCam curCam = (WebCam)userSettings.CamList[i];
				ListViewItem lvi = new ListViewItem(curCam.Description);
				lvi.SubItems.Add(curCam.Url);
				// This index is why Edit and Delete can find the cam even though the view is
				// sorted.
				lvi.Tag = i;	//this will store the relative position in the webcams collection
				lvwCams.Items.Add(lvi);
			}

			// Every rebuild re-evaluates quad mode against the new row count.
			UpdateQuadMode();
		}

		private void PopulateScreenSaverList()
		{
			try
			{
				// Lists the .scr files in the Windows system directory, each shown by its
				// file-version description.
				DirectoryInfo curDir = new DirectoryInfo(Environment.SystemDirectory);
				FileInfo[] curFiles = curDir.GetFiles("*.scr");
				int index;

				FileVersionInfo curInfo;
				CboItem item;

				//try to populate each of the items
				foreach(FileInfo cur in curFiles)
				{
					curInfo = FileVersionInfo.GetVersionInfo(cur.FullName);
					item = new CboItem(cur.FullName, curInfo.FileDescription);
					index = cboAlternative.Items.Add(item);

					//is this the alternative screensaver?	If yes, then set as the selected item
					if (item.FullPath == userSettings.AlternativePath) {
						// A path match with the saved AlternativePath preselects that entry; with
						// no match the box stays without a selection, which OK treats as no
						// alternative.
						cboAlternative.SelectedIndex = index;
					}
				}
			}
			catch
			{
				// Any failure, such as an unreadable file's version info, empties the whole list
				// rather than leaving it partly filled.
				cboAlternative.Items.Clear();
			}
		}

		private void UpdateListButtons()
		{
			// Edit and Delete act on exactly one row; MultiSelect is off, so the count is 0 or 1.
			if ( 1 == lvwCams.SelectedItems.Count ) {
				btnEdit.Enabled = true;
				btnDelete.Enabled = true;
			} else {
				btnEdit.Enabled = false;
				btnDelete.Enabled = false;
			}
		}

        /// <summary>
        /// Combo box entry pairing a screensaver's full path with the text shown for it.
        /// </summary>
        public class CboItem
        {
            private string fullPath;
            private string description;

            public CboItem(string fullPath, string description)
            {
                this.FullPath = fullPath;
                this.Description = description;
            }

            public string FullPath
            {
                get { return this.fullPath; }
                set { this.fullPath = value; }
            }

            public string Description
            {
                get { return this.description; }
                set { this.description = value; }
            }

            // what to display in the combo box
            public override string ToString()
            {
                // The combo box displays an item through ToString, so the description is what the
                // user sees.
                return this.Description;
            }

        }

		private void btnAdd_Click(object sender, System.EventArgs e)
		{
			//create a new cam
			WebCam cam = new WebCam();
			
			//create new cam settings dialog and show it
			CamSettings csDialog = new CamSettings(false, ref cam, ref userSettings);
			
			// CamSettings fills in the cam passed by ref; it is added to CamList only on OK, so
			// Cancel leaves the list unchanged.
			if (DialogResult.OK == csDialog.ShowDialog(this)) {
				//if user pressed "OK", then add the cam to the list
				int relativePosition = this.userSettings.CamList.Add(cam);
				ListViewItem newLVI = new ListViewItem(cam.Description);
				
				//must make a new item
				newLVI.SubItems.Add(cam.Url);
				// CamList.Add returns the new index, which becomes the row's Tag, just as
				// PopulateCamList would set it.
				newLVI.Tag = relativePosition;
				
				//add item to the list view
				lvwCams.Items.Add(newLVI);

				this.UpdateQuadMode();
			}
			// Modal dialogs are not disposed on close, so this is done by hand after the result is
			// read.
			csDialog.Dispose();
		}

		private void btnEdit_Click(object sender, System.EventArgs e)
		{
			//ensure selection
			if ( 1 == lvwCams.SelectedItems.Count ) {
				//the first item is the most important!
				//we only want the relative position of the item
				int relativePosition = (int)lvwCams.SelectedItems[0].Tag;
				// The dialog edits this cam object in place, so on OK the row is rebuilt from its
				// new description and URL.
				WebCam cam = (WebCam)userSettings.CamList[relativePosition];
				CamSettings csDialog = new CamSettings(true, ref cam, ref userSettings);
				
				if (DialogResult.OK == csDialog.ShowDialog(this))
				{
					//remove the old item from the list view
					lvwCams.SelectedItems[0].Remove();

					//must make a new item
					ListViewItem newLVI = new ListViewItem(cam.Description);
					newLVI.SubItems.Add(cam.Url);
					// The edited cam keeps its place in CamList, so the old index is reused; the
					// sorted view places the new row.
					newLVI.Tag = relativePosition;
					
					//put it in the list view
					lvwCams.Items.Add(newLVI);
				}
				csDialog.Dispose();
			}
		}

		private void btnDelete_Click(object sender, System.EventArgs e)
		{
			//ensure selection
			if ( 1 == lvwCams.SelectedItems.Count ) {
				//remove the entry
				//the first item is the most important!
				//we only want the relative position of the item
				int relativePosition = (int)lvwCams.SelectedItems[0].Tag;
				// Removing from CamList shifts every later index down by one, so rows after it
				// would carry stale Tags; the full rebuild below gives fresh ones.
				lvwCams.SelectedItems[0].Remove();
				userSettings.CamList.RemoveAt(relativePosition);

				//rebuild the entire list view widget...it's easier
				PopulateCamList();
			}
		}

		private void lvwCams_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Keeps Edit and Delete enabled only while a single row is selected.
			UpdateListButtons();

		}

		private void lvwCams_DoubleClick(object sender, System.EventArgs e)
		{
			// Double-click reuses the Edit path, including its single-selection check.
			btnEdit_Click(sender, e);
		}

		private void chkAlternative_CheckedChanged(object sender, System.EventArgs e)
		{
			// The combo box is usable only while the alternative screensaver option is on.
			if (chkAlternative.Checked) { 
				cboAlternative.Enabled = true;
			} else {
				cboAlternative.Enabled = false;
			}
		}

        private void btnFont_Click(object sender, System.EventArgs e)
        {
            FontDialog fontD = new FontDialog();

            //set defaults
            fontD.ShowColor = false;
            fontD.ShowEffects = false;
            fontD.FontMustExist = true;
            // Opens on the current font; only OK writes the choice back.
            fontD.Font = this.userSettings.TextFont;

            if (DialogResult.OK == fontD.ShowDialog(this))
            {
                this.userSettings.TextFont = fontD.Font;
            }
        }

        private void btnColor_Click(object sender, System.EventArgs e)
        {
            ColorDialog colorD = new ColorDialog();

            //set defaults
            colorD.Color = this.userSettings.TextColor;
            colorD.AllowFullOpen = true;
            colorD.FullOpen = true;
            colorD.AnyColor = true;
            // Limits the choice to solid colors, with the custom color panel already open.
            colorD.SolidColorOnly = true;

            if (DialogResult.OK == colorD.ShowDialog(this))
            {
                // Written to userSettings straight away, before OK is pressed.
                this.userSettings.TextColor = colorD.Color;
            }
        }

        private void btnLoad_Click(object sender, System.EventArgs e)
        {

            OpenFileDialog fd = new OpenFileDialog();
            fd.Filter = "Web Cam List files (*.wcl)|*.wcl|All files (*.*)|*.*";
            fd.RestoreDirectory = true;
            fd.CheckFileExists = true;
            fd.CheckPathExists = true;

            // The file must exist; its whole text is read and handed to UpdateCamListFromXML, then
            // the view is rebuilt from the resulting CamList.
            if (DialogResult.OK == fd.ShowDialog(this))
            {
                // The wait cursor is reset below only if no exception occurs on the way.
                Cursor = Cursors.WaitCursor;
                Stream strm;
                if ((strm = fd.OpenFile()) != null)
                {
                    StreamReader reader = new StreamReader(strm);
                    String strXML = reader.ReadToEnd();
                    reader.Close();

                    // How the XML is merged into CamList is left to UpdateCamListFromXML; the
                    // rebuild afterwards also updates quad mode.
                    this.userSettings.UpdateCamListFromXML(strXML);
                    this.PopulateCamList();
                }
                Cursor = Cursors.Default;
            }
        }

        private void btnSave_Click(object sender, System.EventArgs e)
        {
            SaveFileDialog fd = new SaveFileDialog();
            fd.Filter = "Web Cam List files (*.wcl)|*.wcl|All files (*.*)|*.*";
            fd.RestoreDirectory = true;
            fd.OverwritePrompt = true;

            if (DialogResult.OK == fd.ShowDialog(this))
            {
                Cursor = Cursors.WaitCursor;
                Stream strm;
                if ((strm = fd.OpenFile()) != null)
                {
                    //time to write the WebCamSaver file
                    //I'm going to write with an XmlTextWriter (seemed easiest)
                    UTF8Encoding utf8 = new UTF8Encoding();
                    // Writes UTF-8 with indented output, in the form webcamlist holding one webcam
                    // element per cam.
                    XmlTextWriter writer = new XmlTextWriter(strm, utf8);
                    writer.Formatting = System.Xml.Formatting.Indented;

                    //start the document
                    writer.WriteStartDocument();

                    //write the root start node
                    writer.WriteStartElement("webcamlist");

                    //iterate through the cams
                    int intTypeHelper;

                    for (int i = 0; i < this.userSettings.CamList.Count; i++)
                    {
                        WebCam cam = (WebCam)this.userSettings.CamList[i];
                        // The cam's type is written as the number of its enum value; for example,
                        // a value of 2 appears as type="2".
                        intTypeHelper = (int)cam.Type;

                        //start the node
                        writer.WriteStartElement("webcam");

                        //write the attributes
                        writer.WriteAttributeString("description", cam.Description);
                        writer.WriteAttributeString("url", cam.Url);
                        writer.WriteAttributeString("type", intTypeHelper.ToString());
                        // Every exported cam is marked as user mode, whatever its origin.
                        writer.WriteAttributeString("mode", "user");

                        //end the node
                        writer.WriteEndElement();
                    }

                    //write the root end node
                    writer.WriteEndElement();

                    //end the document
                    writer.WriteEndDocument();
                    
                    //close the writer
                    writer.Close();

                    //close the stream
                    strm.Close();
                }
                Cursor = Cursors.Default;
            }
        }

        private void linkLabel1_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            // The label's text is the address, so starting it as a process opens it in the default
            // browser.
            Process.Start(this.linkLabel1.Text);
        }

        private void btnHelp_Click(object sender, System.EventArgs e)
        {
            // The fixed address opens the online help in the default browser.
            Process.Start("http://www.renterix.net/link/?link=7003");
        }

        private void btnRegister_Click(object sender, System.EventArgs e)
        {
            TrialExpiredDialog curFrm = new TrialExpiredDialog();
            // Registration is checked again only after OK, and the button is hidden once it
            // succeeds.
            if (DialogResult.OK == curFrm.ShowDialog(this))
            {
                if (this.userSettings.IsUserRegistered())
                {
                    this.btnRegister.Visible = false;
                }
            }
            curFrm.Dispose();
        }

        private void DoFontColorState()
        {
            // Font and color matter only when the description is displayed, so they follow that
            // checkbox.
            if (this.chkDescription.Checked)
            {
                this.btnFont.Enabled = true;
                this.btnColor.Enabled = true;
            }
            else
            {
                this.btnFont.Enabled = false;
                this.btnColor.Enabled = false;
            }
        }

        private void chkDescription_CheckedChanged(object sender, System.EventArgs e)
        {
            this.DoFontColorState();
        }

        private void lnkMore_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            // Opens a page listing more cams in the default browser.
            Process.Start("http://www.renterix.net/link/?link=7005");
        }

        private void cboAlternative_SelectedIndexChanged(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// Delete all cams when pressing "d".
        /// </summary>
        private void lvwCams_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // Reacts to the D key in the list view whether or not Shift, Ctrl or Alt is held, and
            // asks before clearing.
            if (e.KeyCode == Keys.D)
            {
                if (DialogResult.Yes ==
                    MessageBox.Show(this, "Do you want to remove all web cams?",
                    "Renterix WebCamSaver", MessageBoxButtons.YesNo, MessageBoxIcon.Question))
                {
                    // Clears the settings' list first, then rebuilds the view, which also turns
                    // quad mode off.
                    userSettings.CamList.Clear();
                    PopulateCamList();
                }
            }
        }
    }
}
