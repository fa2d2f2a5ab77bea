/*
 * Keeps the program's user preferences, proxy settings, registration data and webcam list in one
 * lazily created shared instance, and stores them as an XML file under the user's local
 * application data folder. Loading reads that file, or the same path under roaming application
 * data, through one forward XML pass that maps each element name onto a field, with a fallback per
 * element so one bad value leaves the rest intact. Webcam elements are merged into the list by URL
 * rather than appended, and the embedded default list is applied the same way on top of saved
 * entries. Each completed save and each load that reads to the end pushes the proxy settings onto
 * WebRequest.DefaultWebProxy, so network calls made afterwards use them.
 */
using System;
using System.IO;
using System.Text;
using System.Drawing;
using System.Net;
using System.Reflection;
using System.Xml;
using System.Collections;
using System.Globalization;
using System.Threading;

namespace WebCamSaver
{
	/// <summary>
	/// Every setting sits in a private field behind a plain get/set property, so values set through
	/// properties are stored as given; limits such as the minimum intervals apply only when values
	/// come back through the XML reader.
	/// </summary>
	public class NewUserSettings
	{
        /// <summary>
        /// The same constant is passed to Utils.EncryptString when writing and to
        /// Utils.DecryptString when reading the proxy credentials, so changing it changes the key
        /// used for text already in the file; a credential whose decryption throws is read back as
        /// null.
        /// </summary>
        public const string ProductName = "Renterix WebCamSaver";
		/// <summary>
		/// Holds WebCam objects, since the save loop casts each entry; HandleUpdateElement re-sorts
		/// it with WebCamUrlComparer on every merge, so after any webcam element has been read its
		/// order follows that comparer, not insertion order.
		/// </summary>
		private ArrayList camList;
		
		private bool displayDescription;
		private bool displayAlternative;
		private bool autoUpdate;
        private bool quadMode;
		private string alternativePath;
		/// <summary>
		/// The constructor starts these at 3, 1500 and 1.0; the reader raises stored values below
		/// 1, 1 and 0.25 up to those floors.
		/// </summary>
		private int changeCamInterval;
		private int webTimeout;
		private double refreshScreenInterval;
        private string userEmail;
	    private int userKey;
        /// <summary>
        /// Only year, month and day are saved, so any time of day is lost on reload; IsTrialExpired
        /// measures elapsed time from this value.
        /// </summary>
        private DateTime installDate;
        private DateTime updateDate;
        private Font textFont;
        private Color textColor;
        private bool quadquadMode;
        private bool displayTimeZone;
        private bool limitByTimeZone;
        /// <summary>
        /// Both limits are built on one fixed constant date and only Hour and Minute are written
        /// and read back, so only their time of day carries meaning.
        /// </summary>
        private DateTime tzLimitStart;
        private DateTime tzLimitEnd;

        /// <summary>
        /// Cache behind Settings; null until the first access.
        /// </summary>
        private static NewUserSettings _settings;

        private bool textOutline;
        private Color textOutlineColor;

        /// <summary>
        /// Guid.Empty until LoadSettings assigns a new one; a stored id that can't be parsed also
        /// reads back as Guid.Empty and is then replaced and saved.
        /// </summary>
        private Guid instanceId;

        private bool useProxyServer;
        private string proxyServer;
        private int proxyPort;
        private bool useProxyServerAuthentication;
        private string proxyUser;
        /// <summary>
        /// Held as plain text in memory; written to the file only through Utils.EncryptString and
        /// only when non-empty.
        /// </summary>
        private string proxyPass;
        private string proxyDomain;

        /// <summary>
        /// Written and read with the invariant culture, so a value such as 1.5 keeps a dot as
        /// separator under any locale; falls back to 1.0 when unreadable.
        /// </summary>
        private float camListVersion;
		
        /// <summary>
        /// The first access runs LoadSettings, which may write the settings file; later accesses
        /// return the same instance, so Reload and property setters change the object every caller
        /// shares.
        /// </summary>
        public static NewUserSettings Settings
        {
            get
            {
                if (_settings == null)
                {
                    _settings = NewUserSettings.LoadSettings();
                }
                return _settings;
            }
        }

        /// <summary>
        /// Applies the stored proxy choice to WebRequest.DefaultWebProxy, the process-wide default
        /// for requests that set no proxy of their own. With UseProxyServer off it restores the
        /// system proxy, so turning the option off undoes a custom proxy applied earlier. Any
        /// exception thrown while building the proxy is swallowed before the assignment, which
        /// leaves the earlier default in place.
        /// </summary>
        public void UpdateProxyServer()
        {
            try
            {
                if (this.useProxyServer)
                {
                    WebProxy wp = new WebProxy(proxyServer, proxyPort);
                    // With authentication off, no credentials are set on the WebProxy even if
                    // ProxyUser and ProxyPass hold values.
                    if (this.useProxyServerAuthentication)
                    {
                        NetworkCredential nc;
                        if (string.IsNullOrEmpty(this.proxyDomain))
                        {
                            nc = new NetworkCredential(proxyUser, proxyPass);
                        }
                        else
                        {
                            nc = new NetworkCredential(proxyUser, proxyPass, proxyDomain);
                        }
                        wp.Credentials = nc;
                    }
                    WebRequest.DefaultWebProxy = wp;
                }
                else
                {
                    WebRequest.DefaultWebProxy = WebRequest.GetSystemWebProxy();
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Empties the webcam list first, because merging by URL would otherwise keep entries that
        /// were deleted from the file. The list is cleared before the file is opened, so if it
        /// can't be opened (GetLoadPath may return the roaming path when no file is there) the
        /// swallowed exception leaves the list empty. Other settings aren't reset, so elements
        /// absent from the file keep their current values.
        /// </summary>
        public void Reload()
        {
            try
            {
                camList.Clear();
                string loadPath = GetLoadPath();
                UpdateSettingsFromXML(File.OpenRead(loadPath));
            }
            catch(Exception)
            {
            }
        }

        /// <summary>
        /// When false, UpdateSettingsFromXML skips webcam elements whose enabled attribute reads as
        /// false. Settings loads at first access with the default true, so this flag only affects
        /// later Reload, UpdateCamListFromXML and LoadDefaults calls on the instance.
        /// </summary>
        private bool loadDisabledCams = true;

        /// <summary>
        /// Sets every default first and, only when fullInit is true, then merges the embedded
        /// default webcam list and writes the file. LoadNewNewSettings passes false so stored
        /// values can overlay the defaults without an extra save; LoadSettings passes true only
        /// when reading threw. With fullInit a save that still fails after its retries throws out
        /// of the constructor.
        /// </summary>
        private NewUserSettings(bool fullInit)
        {
            this.DisplayDescription = true;
            this.DisplayAlternative = false;
            this.AutoUpdate = true;
            this.QuadMode = true;
            this.AlternativePath = "";
            this.ChangeCamInterval = 3;
            webTimeout = 1500;
            this.RefreshScreenInterval = 1.0;
            this.userEmail = "";
            this.userKey = 0;
            // The system message box font family at 36 points; the save writes SizeInPoints, so
            // this reads back as 36.
            textFont = new Font(SystemFonts.MessageBoxFont.FontFamily, 36.0f);
            textColor = Color.Gold;
            textOutlineColor = Color.Black;
            textOutline = false;
            camList = new ArrayList();
            // Midnight of the current local day: a first run at 15:40 stores 00:00 of that day,
            // which is also all the date-only XML form can hold.
            installDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 0, 0, 0, 0);
            // A fixed constant date, replaced only by an updateDate element in a loaded file.
            updateDate = new DateTime(1973, 08, 10);

            this.QuadquadMode = false;
            this.DisplayTimeZone = true;
            this.LimitByTimeZone = true;
            // Default window 6:00 to 20:00; the date part is constant and ignored by both save and
            // load.
            this.TzLimitStart = new DateTime(1973, 08, 10, 6, 0, 0);
            this.TzLimitEnd = new DateTime(1973, 08, 10, 20, 0, 0);

            this.UseProxyServer = false;
            this.UseProxyServerAuthentication = false;
            this.ProxyServer = null;
            // The same value the reader falls back to when proxyPort text isn't an integer.
            this.ProxyPort = 8080;
            this.ProxyUser = null;
            this.ProxyPass = null;
            this.ProxyDomain = null;

            this.camListVersion = 1.0F;

            if (fullInit)
            {
                LoadDefaults();
                SaveUserSettings();
            }
        }

        public bool LoadDisabledCams
        {
            get 
            {
                return this.loadDisabledCams;
            }
            set
            {
                this.loadDisabledCams = value;
            }
        }
        public bool QuadquadMode
        {
            get
            {
                return this.quadquadMode;
            }
            set
            {
                this.quadquadMode = value;
            }
        }

        public bool DisplayTimeZone
        {
            get
            {
                return this.displayTimeZone;
            }
            set
            {
                this.displayTimeZone = value;
            }
        }

        public bool LimitByTimeZone
        {
            get
            {
                return this.limitByTimeZone;
            }
            set
            {
                this.limitByTimeZone = value;
            }
        }

        public DateTime TzLimitStart
        {
            get
            {
                return this.tzLimitStart;
            }
            set
            {
                this.tzLimitStart = value;
            }
        }

        public DateTime TzLimitEnd
        {
            get
            {
                return this.tzLimitEnd;
            }
            set
            {
                this.tzLimitEnd = value;
            }
        }

        public Font TextFont
        {
            get
            {
                return textFont;
            }
            set
            {
                textFont = value;
            }
        }

        public Color TextColor
        {
            get
            {
                return textColor;
            }
            set
            {
                textColor = value;
            }
        }

        /// <summary>
        /// The setter replaces the list object itself; it must hold only WebCam items, because the
        /// save casts each entry and HandleUpdateElement sorts and searches it with
        /// WebCamUrlComparer.
        /// </summary>
        public ArrayList CamList
        {
            get
            {
                return camList;
            }
            set
            {
                camList = value;
            }
        }

        public bool QuadMode
        {
            get
            {
                return quadMode;
            }
            set
            {
                quadMode = value;
            }
        }

        public DateTime InstallDate
        {
            get
            {
                return installDate;
            }
            set
            {
                installDate = value;
            }
        }

        public DateTime UpdateDate
        {
            get
            {
                return updateDate;
            }
            set
            {
                updateDate = value;
            }
        }

		public bool DisplayDescription
		{
			get
			{
				return displayDescription;
			}
			set
			{
				displayDescription = value;
			}
		}

		public bool DisplayAlternative
		{
			get
			{
				return displayAlternative;
			}
			set
			{
				displayAlternative = value;
			}
		}

		public bool AutoUpdate
		{
			get
			{
				return autoUpdate;
			}
			set
			{
				autoUpdate = value;
			}
		}

		public string AlternativePath
		{
			get
			{
				return alternativePath;
			}
			set
			{
				alternativePath = value;
			}
		}

		public int ChangeCamInterval
		{
			get
			{
				return changeCamInterval;
			}
			set
			{
				changeCamInterval = value;
			}
		}

		public int WebTimeout
		{
			get
			{
				return webTimeout;
			}
			set
			{
				webTimeout = value;
			}
		}

		public double RefreshScreenInterval
		{
			get
			{
				return refreshScreenInterval;
			}
			set
			{
				refreshScreenInterval = value;
			}
		}

        public string UserEmail
		{
			get
			{
				return userEmail;
			}
			set
			{
				userEmail = value;
			}
		}

        public int UserKey
        {
            get
            {
                return userKey;
            }
            set
            {
                userKey = value;
            }
        }
 
        public bool TextOutline
        {
            get
            {
                return textOutline;
            }
            set
            {
                textOutline = value;
            }
        }

        public Color TextOutlineColor
        {
            get
            {
                return textOutlineColor;
            }
            set
            {
                textOutlineColor = value;
            }
        }

        public Guid InstanceId
        {
            get
            {
                return instanceId;
            }
            set
            {
                instanceId = value;
            }
        }

        public string ProxyDomain
        {
            get
            {
                return proxyDomain;
            }
            set
            {
                proxyDomain = value;
            }
        }

        public bool UseProxyServer
        {
            get
            {
                return this.useProxyServer;
            }
            set
            {
                this.useProxyServer = value;
            }
        }

        public string ProxyServer
        {
            get 
            {
                return this.proxyServer;
            }
            set
            {
                this.proxyServer = value;
            }
        }

        public int ProxyPort
        {
            get 
            {
                return this.proxyPort;
            }
            set
            {
                this.proxyPort = value;
            }
        }

        public bool UseProxyServerAuthentication
        {
            get 
            {
                return this.useProxyServerAuthentication;
            }
            set
            {
                this.useProxyServerAuthentication = value;
            }
        }

        public string ProxyUser
        {
            get 
            {
                return this.proxyUser;
            }
            set
            {
                this.proxyUser = value;
            }
        }

        public string ProxyPass
        {
            get 
            {
                return this.proxyPass;
            }
            set
            {
                this.proxyPass = value;
            }
        }

        public float CamListVersion
        {
            get
            {
                return this.camListVersion;
            }
            set
            {
                this.camListVersion = value;
            }
        }

        /// <summary>
        /// Builds the settings in three passes: read the file, fall back to a fully initialised
        /// instance if reading threw, then repair an empty instance id and an empty webcam list,
        /// saving after each repair. Example: with no settings file, LoadNewNewSettings returns
        /// constructor defaults with an empty list and Guid.Empty, so this method assigns a new id
        /// and saves, then merges the embedded defaults and saves again. A save that still fails
        /// after SaveUserSettings' retries propagates to the caller.
        /// </summary>
        public static NewUserSettings LoadSettings()
        {
            NewUserSettings newSettings = LoadNewNewSettings();
            if (newSettings == null)
            {
                // Reached only when LoadNewNewSettings caught an exception; the full constructor
                // merges the defaults and saves, and the id check below then costs a second save.
                newSettings = new NewUserSettings(true);
            }
            if (newSettings != null)
            {
                if (newSettings.InstanceId == Guid.Empty)
                { //if not defined, define it now.
                    // Saved at once so the next start reads the same id instead of generating
                    // another.
                    newSettings.InstanceId = Guid.NewGuid();
                    newSettings.SaveUserSettings();
                }

                // A file that loaded but yielded no webcams, for example because every webcam
                // element failed to parse, also gets the embedded defaults merged in.
                if (newSettings.CamList.Count == 0)
                {
                    newSettings.LoadDefaults();
                    newSettings.SaveUserSettings();
                }
            }
            
            return newSettings;
        }

        /// <summary>
        /// Prefers the file under local application data and falls back to the same relative path
        /// under roaming application data; the fallback is returned without checking that it
        /// exists, so callers must cope with a missing file. Saves always go to the local path, so
        /// once one save succeeds, later reads find the file there.
        /// </summary>
        private static string GetLoadPath()
        {
            string loadPath =
                Path.Combine(
                     Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
                    "Renterix Software\\Renterix WebCamSaver\\WebCamSaver.xml");
            if (!File.Exists(loadPath))
            {
                loadPath =
                    Path.Combine(
                         Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
                        "Renterix Software\\Renterix WebCamSaver\\WebCamSaver.xml");
            }

            return loadPath;
        }

		/// <summary>
		/// Returns constructor defaults when no file exists and defaults overlaid with the file's
		/// values when it does. It returns null only if something outside the XML parsing throws,
		/// such as constructing the instance, resolving the path or opening the file, because
		/// UpdateSettingsFromXML swallows its own errors. A corrupt file therefore doesn't yield
		/// null: fields read before the bad spot keep their values.
		/// </summary>
		private static NewUserSettings LoadNewNewSettings()
		{
			NewUserSettings settings = null;

			try
			{
				// Built without fullInit so reading doesn't first write a default file; the file
				// then overlays only the elements it contains.
				settings = new NewUserSettings(false);

				string loadPath = GetLoadPath();

                if (File.Exists(loadPath))
                {
                    // Not wrapped in using: the reader in UpdateSettingsFromXML is created with
                    // CloseInput, which closes this stream when the reader is disposed.
                    Stream s = File.OpenRead(loadPath);
                    settings.UpdateSettingsFromXML(s);
                }
			}
			catch
			{
				settings = null;
			}

			return settings;
		}



		/// <summary>
		/// Makes up to five attempts, sleeping 250 ms times the failure count between them: 250,
		/// 500, 750 and 1000 ms, 2.5 s in all, so a temporary failure can clear before the next
		/// attempt. The fifth failure rethrows the last exception to the caller.
		/// </summary>
		public void SaveUserSettings()
		{
            // tries counts failures, not attempts; the loop exits only through break on success or
            // throw on the fifth failure.
            for (int tries = 0;;)
            {
                try
                {
                    InternalSaveUserSettings();
                    break;
                }
                catch (Exception)
                {
                    tries++;
                    if (tries < 5)
                    {
                        Thread.Sleep(250 * tries);
                    }
                    else
                    {
                        throw;
                    }
                }
            }
		}

		/// <summary>
		/// Rewrites the whole file from the current fields as UTF-8, creating the folder first
		/// because opening the file for writing fails when its folder is missing. Element and
		/// attribute names must match the case labels in UpdateSettingsFromXML, which dispatches on
		/// names alone; a renamed element would be ignored on the next load and its field would
		/// keep its constructor default. After the file is closed it reapplies the proxy, so proxy
		/// property changes take effect on save.
		/// </summary>
		private void InternalSaveUserSettings()
		{
            string saveDir =
                Path.Combine(
                    Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
                    "Renterix Software\\Renterix WebCamSaver");

            string savePath =
                Path.Combine(saveDir, "WebCamSaver.xml");

            // CreateDirectory also creates any missing parent folders.
            if (!Directory.Exists(saveDir))
            {
                Directory.CreateDirectory(saveDir);	
            }

            UTF8Encoding encoding = new UTF8Encoding();
            using (XmlTextWriter writer = new XmlTextWriter(savePath, encoding))
            {
                // Indentation only affects layout; the reader ignores whitespace.
                writer.Formatting = Formatting.Indented;
                writer.WriteStartDocument();

                writer.WriteStartElement("newusersettings");

                writer.WriteStartElement("instanceId");
                // Written in Guid's default hyphenated format, which the Guid(string) constructor
                // accepts on load.
                writer.WriteAttributeString("setting", this.instanceId.ToString());
                writer.WriteEndElement();

                // Proxy values are stored as element text rather than a setting attribute, and the
                // reader fetches them with ReadString; WriteValue writes booleans as lowercase
                // true/false, which Convert.ToBoolean accepts on load.
                writer.WriteStartElement("useProxyServer");
                writer.WriteValue(this.useProxyServer);
                writer.WriteEndElement();

                // Null or empty proxy host, user, password and domain are left out, so on load
                // those fields keep their constructor value of null.
                if (!string.IsNullOrEmpty(this.proxyServer))
                {
                    writer.WriteStartElement("proxyServer");
                    writer.WriteString(this.proxyServer);
                    writer.WriteEndElement();
                }

                writer.WriteStartElement("proxyPort");
                writer.WriteValue(this.proxyPort);
                writer.WriteEndElement();

                writer.WriteStartElement("useProxyServerAuthentication");
                writer.WriteValue(this.useProxyServerAuthentication);
                writer.WriteEndElement();

                if (!string.IsNullOrEmpty(this.proxyUser))
                {
                    writer.WriteStartElement("proxyUser");
                    // The reader passes this text to Utils.DecryptString with the same ProductName
                    // key.
                    writer.WriteString(Utils.EncryptString(this.proxyUser, ProductName));
                    writer.WriteEndElement();
                }

                if (!string.IsNullOrEmpty(this.proxyPass))
                {
                    writer.WriteStartElement("proxyPass");
                    writer.WriteString(Utils.EncryptString(this.proxyPass, ProductName));
                    writer.WriteEndElement();
                }

                if (!string.IsNullOrEmpty(this.proxyDomain))
                {
                    writer.WriteStartElement("proxyDomain");
                    writer.WriteString(Utils.EncryptString(this.proxyDomain, ProductName));
                    writer.WriteEndElement();
                }

                writer.WriteStartElement("camListVersion");
                writer.WriteAttributeString("setting", this.CamListVersion.ToString(CultureInfo.InvariantCulture));
                writer.WriteEndElement();

                writer.WriteStartElement("displayDescription");
                // bool.ToString gives "True" or "False", and the reader tests for exactly "True",
                // so the two sides must stay in step.
                writer.WriteAttributeString("setting", DisplayDescription.ToString());
                writer.WriteEndElement();

                writer.WriteStartElement("displayAlternative");
                writer.WriteAttributeString("setting", DisplayAlternative.ToString());
                writer.WriteEndElement();
            
                writer.WriteStartElement("autoUpdate");
                writer.WriteAttributeString("setting", AutoUpdate.ToString());
                writer.WriteEndElement();
            
                writer.WriteStartElement("quadMode");
                writer.WriteAttributeString("setting", QuadMode.ToString());
                writer.WriteEndElement();
            
                writer.WriteStartElement("alternativePath");
                writer.WriteAttributeString("setting", AlternativePath);
                writer.WriteEndElement();
            
                writer.WriteStartElement("changeCamInterval");
                // Numbers use the invariant culture so a file written under one locale parses
                // under another; a RefreshScreenInterval of 0.5 is stored as "0.5", never "0,5".
                writer.WriteAttributeString("setting", ChangeCamInterval.ToString(CultureInfo.InvariantCulture));
                writer.WriteEndElement();
            
                writer.WriteStartElement("webTimeout");
                writer.WriteAttributeString("setting", this.WebTimeout.ToString(CultureInfo.InvariantCulture));
                writer.WriteEndElement();
            
                writer.WriteStartElement("refreshScreenInterval");
                writer.WriteAttributeString("setting", RefreshScreenInterval.ToString(CultureInfo.InvariantCulture));
                writer.WriteEndElement();
            
                writer.WriteStartElement("userEmail");
                writer.WriteAttributeString("setting", UserEmail);
                writer.WriteEndElement();
            
                writer.WriteStartElement("userKey");
                writer.WriteAttributeString("setting", UserKey.ToString(CultureInfo.InvariantCulture));
                writer.WriteEndElement();
            
                writer.WriteStartElement("installDate");
                // Only year, month and day are stored; the reader rebuilds midnight of that date.
                writer.WriteAttributeString("year", InstallDate.Year.ToString(CultureInfo.InvariantCulture));
                writer.WriteAttributeString("month", InstallDate.Month.ToString(CultureInfo.InvariantCulture));
                writer.WriteAttributeString("day", InstallDate.Day.ToString(CultureInfo.InvariantCulture));
                writer.WriteEndElement();

                writer.WriteStartElement("updateDate");
                writer.WriteAttributeString("year", UpdateDate.Year.ToString(CultureInfo.InvariantCulture));
                writer.WriteAttributeString("month", UpdateDate.Month.ToString(CultureInfo.InvariantCulture));
                writer.WriteAttributeString("day", UpdateDate.Day.ToString(CultureInfo.InvariantCulture));
                writer.WriteEndElement();

                writer.WriteStartElement("textFont");
                // Stored as name, point size, FontStyle flags as an integer and GDI character set,
                // the four values the reader passes back to the Font constructor with
                // GraphicsUnit.Point; Bold with Italic is stored as style 3.
                writer.WriteAttributeString("name", textFont.Name.ToString());
                writer.WriteAttributeString("size", textFont.SizeInPoints.ToString(CultureInfo.InvariantCulture));
                int style = (int)textFont.Style;
                writer.WriteAttributeString("style", style.ToString(CultureInfo.InvariantCulture));
                writer.WriteAttributeString("charset", textFont.GdiCharSet.ToString(CultureInfo.InvariantCulture));
                writer.WriteEndElement();

                writer.WriteStartElement("textColor");
                // Stored as four 0–255 channels rather than a name, so a named colour such as Gold
                // comes back as an equal ARGB value that is no longer the named colour.
                writer.WriteAttributeString("a", TextColor.A.ToString(CultureInfo.InvariantCulture));
                writer.WriteAttributeString("r", TextColor.R.ToString(CultureInfo.InvariantCulture));
                writer.WriteAttributeString("g", TextColor.G.ToString(CultureInfo.InvariantCulture));
                writer.WriteAttributeString("b", TextColor.B.ToString(CultureInfo.InvariantCulture));
                writer.WriteEndElement();

                writer.WriteStartElement("textOutlineColor");
                writer.WriteAttributeString("a", TextOutlineColor.A.ToString(CultureInfo.InvariantCulture));
                writer.WriteAttributeString("r", TextOutlineColor.R.ToString(CultureInfo.InvariantCulture));
                writer.WriteAttributeString("g", TextOutlineColor.G.ToString(CultureInfo.InvariantCulture));
                writer.WriteAttributeString("b", TextOutlineColor.B.ToString(CultureInfo.InvariantCulture));
                writer.WriteEndElement();

                writer.WriteStartElement("textOutline");
                writer.WriteAttributeString("setting", TextOutline.ToString());
                writer.WriteEndElement();

                writer.WriteStartElement("quadquadMode");
                writer.WriteAttributeString("setting", QuadquadMode.ToString());
                writer.WriteEndElement();

                writer.WriteStartElement("displayTimeZone");
                writer.WriteAttributeString("setting", DisplayTimeZone.ToString());
                writer.WriteEndElement();

                writer.WriteStartElement("limitByTimeZone");
                writer.WriteAttributeString("setting", LimitByTimeZone.ToString());
                writer.WriteEndElement();

                writer.WriteStartElement("tzLimitStart");
                // Only hour and minute are stored; the reader rebuilds the value on its fixed date
                // with seconds set to zero.
                writer.WriteAttributeString("hour", TzLimitStart.Hour.ToString(CultureInfo.InvariantCulture));
                writer.WriteAttributeString("minute", TzLimitStart.Minute.ToString(CultureInfo.InvariantCulture));
                writer.WriteEndElement();

                writer.WriteStartElement("tzLimitEnd");
                writer.WriteAttributeString("hour", TzLimitEnd.Hour.ToString(CultureInfo.InvariantCulture));
                writer.WriteAttributeString("minute", TzLimitEnd.Minute.ToString(CultureInfo.InvariantCulture));
                writer.WriteEndElement();

                // Every entry is written with mode "user", which HandleUpdateElement treats as
                // add-or-update, so a saved list reloads into the same entries keyed by URL.
                writer.WriteStartElement("webcamlist");
                for (int i = 0; i < CamList.Count; i++)
                {
                    WebCam cam = (WebCam)CamList[i];
                    int type = (int)cam.Type;
                    writer.WriteStartElement("webcam");
                    writer.WriteAttributeString("description", cam.Description);
                    writer.WriteAttributeString("url", cam.Url);
                    writer.WriteAttributeString("type", type.ToString(CultureInfo.InvariantCulture));
                    writer.WriteAttributeString("mode", "user");
                    writer.WriteAttributeString("tzoffset", cam.TzOffset.ToString(CultureInfo.InvariantCulture));
                    writer.WriteAttributeString("updatesecs", cam.UpdateSecs.ToString(CultureInfo.InvariantCulture));
                    // With no imageUrl attribute the reader passes null through, so a null value
                    // survives the round trip.
                    if (cam.ImageUrl != null)
                        writer.WriteAttributeString("imageUrl", cam.ImageUrl);
                    // Stored as raw ticks so the full date and time round-trip; files without this
                    // attribute get a fixed fallback date on load.
                    writer.WriteAttributeString("addedTicks", cam.Added.Ticks.ToString(CultureInfo.InvariantCulture));
                    // The reader parses this with Convert.ToBoolean and uses true when it is
                    // missing or unreadable.
                    writer.WriteAttributeString("enabled", cam.Enabled.ToString());
                    writer.WriteAttributeString("country", cam.Country);
                    // The reader maps a missing id to -1, and drops the whole entry if the id
                    // isn't an integer.
                    writer.WriteAttributeString("id", cam.DirectoryId.ToString(CultureInfo.InvariantCulture));
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();

                writer.WriteEndElement();

                writer.WriteEndDocument();
            }

            // Runs only if the write completed; a failed write throws past it into the retry loop
            // of SaveUserSettings, which repeats the whole write including this step.
            this.UpdateProxyServer();
        }

        /// <summary>
        /// Merges every recognised element, not only webcams, and the stream is closed afterwards
        /// through the reader's CloseInput setting. Errors are swallowed, so a malformed document
        /// is never reported to the caller.
        /// </summary>
        public void UpdateCamListFromXML(Stream xmlStream)
        {
            UpdateSettingsFromXML(xmlStream);
        }

        public void UpdateCamListFromXML(string xml)
        {
            // The string becomes UTF-8 bytes so the stream-based reader can parse it; a null
            // string throws from GetBytes here, before the reader's error handling is reached.
            UpdateSettingsFromXML(new MemoryStream(Encoding.UTF8.GetBytes(xml)));
        }

        /// <summary>
        /// Asks the registration key check about the stored email and key.
        /// </summary>
        public bool IsUserRegistered()
        {
            // Uses the email and key held in memory, so values set through UserEmail or UserKey
            // count at once, even before they are saved.
            return RegistrationKeyCheck.IsValid(userEmail, userKey);
        }

        /// <summary>
        /// Keeps and saves the email and key only when the key check accepts them.
        /// </summary>
        public bool RegisterUser(string email, int key)
        {
            // A rejected pair leaves the stored email, key and file untouched; an accepted pair is
            // saved at once, and a save failing five times throws out of this method after the
            // fields have already changed.
            if (!RegistrationKeyCheck.IsValid(email, key))
            {
                return false;
            }
            UserEmail = email;
            UserKey = key;
            SaveUserSettings();
            return true;
        }

        /// <summary>
        /// The trial lasts 7 whole days from InstallDate; day 8 is past it.
        /// </summary>
        public bool IsTrialExpired()
        {
            // Example: with InstallDate at midnight of day 0, at 23:59 on day 7 the span is 7 days
            // 23 hours, Days is 7 and the trial has not expired; from midnight of day 8 Days is 8.
            // Registration is tested first, so a registered user never expires.
            return !IsUserRegistered() && (DateTime.Now - InstallDate).Days > 7;
        }

        /// <summary>
        /// A new connection to the key purchase service; the caller disposes it.
        /// </summary>
        public static WebCamBrowser.net.renterix.RenterixWebService GetCWS()
        {
            return new WebCamBrowser.net.renterix.RenterixWebService();
        }

		/// <summary>
		/// Makes a single forward pass over every node, dispatching on the node's name. Each case
		/// has its own try, so one bad value falls back to a fixed default or to the current value
		/// without stopping the rest, and unlisted elements are ignored. Values overwrite fields in
		/// document order, so when an element appears twice the last one wins, while webcams are
		/// merged by URL. A malformed document stops reading at the fault, keeps what was read so
		/// far and skips the proxy update at the end.
		/// </summary>
		private void UpdateSettingsFromXML(Stream xmlStream)
		{
            try
            {
                // Comments and whitespace are skipped so only meaningful nodes reach the switch;
                // ConformanceLevel.Document requires a single root element, and CloseInput closes
                // the passed stream when the reader is disposed.
                XmlReaderSettings xrs = new XmlReaderSettings();
                xrs.CheckCharacters = true;
                xrs.CloseInput = true;
                xrs.ConformanceLevel = ConformanceLevel.Document;
                xrs.IgnoreComments = true;
                xrs.IgnoreWhitespace = true;

                using (XmlReader reader = XmlReader.Create(xmlStream, xrs))
                {
                    while (reader.Read())
                    {
                        // Only element names are matched; attributes are read with GetAttribute on
                        // the element node, and the wrapper elements newusersettings and
                        // webcamlist match no case.
                        switch (reader.Name)
                        {
                            case "webcam":
                                try
                                {
                                    string description = reader.GetAttribute("description");
                                    string url = reader.GetAttribute("url");
                                    string type = reader.GetAttribute("type");
                                    string mode = reader.GetAttribute("mode");
                                    string tzoffset = reader.GetAttribute("tzoffset");
                                    string updateSecs = reader.GetAttribute("updatesecs");
                                    string imageUrl = reader.GetAttribute("imageUrl");
                                    string addedTicks = reader.GetAttribute("addedTicks");
                                    DateTime added;
                                    string enabledString = reader.GetAttribute("enabled");
                                    bool enabled;
                                    int directoryId;
                                    string directoryIdString = reader.GetAttribute("id");
                                    string country = reader.GetAttribute("country");

                                    // Missing attributes get defaults: tzoffset "99", updatesecs
                                    // "120", country empty; HandleUpdateElement parses the two
                                    // numeric strings again with its own fallbacks.
                                    if (tzoffset == null)
                                        tzoffset = "99";
                                    if (updateSecs == null)
                                        updateSecs = "120";
                                    if (country == null)
                                        country = string.Empty;

                                    // A missing attribute, text that isn't an integer, or a tick
                                    // count out of DateTime's range all end at the same fixed
                                    // fallback date.
                                    if (addedTicks == null)
                                    {
                                        added = new DateTime(2006, 1, 1);
                                    }
                                    else
                                    {
                                        try
                                        {
                                            added = new DateTime(Convert.ToInt64(addedTicks, CultureInfo.InvariantCulture));
                                        }
                                        catch
                                        {
                                            added = new DateTime(2006, 1, 1);
                                        }
                                    }

                                    // Missing or not a boolean string means enabled, so a list
                                    // without the attribute loads with every camera on.
                                    if (enabledString == null)
                                    {
                                        enabled = true;
                                    }
                                    else
                                    {
                                        try
                                        {
                                            enabled = Convert.ToBoolean(enabledString);
                                        }
                                        catch
                                        {
                                            enabled = true;
                                        }
                                    }

                                    // A missing type converts to 0 (Convert.ToInt32 of null),
                                    // giving the enum's zero value; a non-numeric type throws and
                                    // the outer catch drops the whole webcam element. The cast
                                    // doesn't check that the number is a defined member.
                                    WebCam.WebCamType camType = (WebCam.WebCamType)Convert.ToInt32(type, CultureInfo.InvariantCulture);

                                    if (directoryIdString == null)
                                        directoryId = -1;
                                    else
                                        directoryId = Convert.ToInt32(directoryIdString, CultureInfo.InvariantCulture);

                                    // With loadDisabledCams false, disabled entries are skipped
                                    // before merging, so they neither add an entry nor update a
                                    // matching one.
                                    bool use = true;
                                    if (!loadDisabledCams)
                                    {
                                        use = enabled;
                                    }
                                    if (use)
                                        HandleUpdateElement(description, url, camType, mode, tzoffset, updateSecs, imageUrl, added, enabled, directoryId, country);
                                }
                                catch { }
                                break;
                            case "useProxyServer":
                                try
                                {
                                    // ReadString returns the element's text; anything other than
                                    // true or false in any letter case turns the option off.
                                    this.useProxyServer = Convert.ToBoolean(reader.ReadString());
                                }
                                catch
                                {
                                    this.useProxyServer = false;
                                }
                                break;
                            case "proxyServer":
                                // The host text is kept as is; it is first used when
                                // UpdateProxyServer builds the WebProxy.
                                this.proxyServer = reader.ReadString();
                                break;
                            case "proxyPort":
                                try
                                {
                                    // A non-integer port falls back to 8080, the constructor
                                    // default.
                                    this.proxyPort = Convert.ToInt32(reader.ReadString(), CultureInfo.InvariantCulture);
                                }
                                catch
                                {
                                    this.proxyPort = 8080;
                                }
                                break;

                            case "useProxyServerAuthentication":
                                try
                                {
                                    this.useProxyServerAuthentication = Convert.ToBoolean(reader.ReadString());
                                }
                                catch
                                {
                                    this.useProxyServerAuthentication = false;
                                }
                                break;
                            case "proxyUser":
                                try
                                {
                                    // A credential that fails to decrypt becomes null, and the
                                    // three credentials are read independently, so a file can load
                                    // with a user but no password.
                                    this.proxyUser =
                                        Utils.DecryptString(reader.ReadString(), ProductName);
                                }
                                catch
                                {
                                    this.proxyUser = null;
                                }
                                break;
                            case "proxyPass":
                                try
                                {
                                    this.proxyPass =
                                        Utils.DecryptString(reader.ReadString(), ProductName);
                                }
                                catch
                                {
                                    this.proxyPass = null;
                                }
                                break;
                            case "proxyDomain":
                                try
                                {
                                    this.proxyDomain =
                                        Utils.DecryptString(reader.ReadString(), ProductName);
                                }
                                catch
                                {
                                    this.proxyDomain = null;
                                }
                                break;

                            case "instanceId":
                                try
                                {
                                    // A missing or malformed id becomes Guid.Empty, which makes
                                    // LoadSettings generate and save a new one; when reached
                                    // through Reload the id stays empty.
                                    this.instanceId = new Guid(reader.GetAttribute("setting"));
                                }
                                catch
                                {
                                    this.instanceId = Guid.Empty;
                                }
                                break;

                            case "camListVersion":
                                try
                                {
                                    this.camListVersion =
                                        Convert.ToSingle(reader.GetAttribute("setting"), CultureInfo.InvariantCulture);
                                }
                                catch
                                {
                                    this.camListVersion = 1.0F;
                                }
                                break;

                            case "quadquadMode":
                                try
                                {
                                    string booleanSetting = reader.GetAttribute("setting");
                                    // Only the exact string "True", as bool.ToString writes it,
                                    // sets the flag; setting="true", a missing attribute or any
                                    // other text clears it. The display and mode flags below
                                    // follow the same rule.
                                    if ("True" == booleanSetting) QuadquadMode = true;
                                    else QuadquadMode = false;
                                }
                                catch { }
                                break;
                            case "textOutline":
                                try
                                {
                                    string booleanSetting = reader.GetAttribute("setting");
                                    if ("True" == booleanSetting) TextOutline = true;
                                    else TextOutline = false;
                                }
                                catch { }
                                break;
                            case "displayTimeZone":
                                try
                                {
                                    string booleanSetting = reader.GetAttribute("setting");
                                    if ("True" == booleanSetting) DisplayTimeZone = true;
                                    else DisplayTimeZone = false;
                                }
                                catch { }
                                break;
                            case "limitByTimeZone":
                                try
                                {
                                    string booleanSetting = reader.GetAttribute("setting");
                                    if ("True" == booleanSetting) LimitByTimeZone = true;
                                    else LimitByTimeZone = false;
                                }
                                catch { }
                                break;
                            case "tzLimitStart":
                                try
                                {
                                    string hour = reader.GetAttribute("hour");
                                    string minute = reader.GetAttribute("minute");

                                    // Missing attributes convert to 0 and give midnight; an hour
                                    // above 23 or a minute above 59 makes the DateTime constructor
                                    // throw, leaving the previous limit unchanged.
                                    int hr = Convert.ToInt32(hour, CultureInfo.InvariantCulture);
                                    int min = Convert.ToInt32(minute, CultureInfo.InvariantCulture);

                                    // Built on the same fixed date as the constructor defaults, so
                                    // start and end differ only in time of day.
                                    this.TzLimitStart = new DateTime(1973, 08, 10, hr, min, 0);
                                }
                                catch { }
                                break;
                            case "tzLimitEnd":
                                try
                                {
                                    string hour = reader.GetAttribute("hour");
                                    string minute = reader.GetAttribute("minute");

                                    int hr = Convert.ToInt32(hour, CultureInfo.InvariantCulture);
                                    int min = Convert.ToInt32(minute, CultureInfo.InvariantCulture);

                                    this.TzLimitEnd = new DateTime(1973, 08, 10, hr, min, 0);
                                }
                                catch { }
                                break;

                            case "displayDescription":
                                try
                                {
                                    string booleanSetting = reader.GetAttribute("setting");
                                    if ("True" == booleanSetting) DisplayDescription = true;
                                    else DisplayDescription = false;
                                }
                                catch { }
                                break;
                            case "displayAlternative":
                                try
                                {
                                    string booleanSetting = reader.GetAttribute("setting");
                                    if ("True" == booleanSetting) DisplayAlternative = true;
                                    else DisplayAlternative = false;
                                }
                                catch { }
                                break;
                            case "autoUpdate":
                                try
                                {
                                    string booleanSetting = reader.GetAttribute("setting");
                                    if ("True" == booleanSetting) AutoUpdate = true;
                                    else AutoUpdate = false;
                                }
                                catch { }
                                break;
                            case "quadMode":
                                try
                                {
                                    string booleanSetting = reader.GetAttribute("setting");
                                    if ("True" == booleanSetting) QuadMode = true;
                                    else QuadMode = false;
                                }
                                catch { }
                                break;
                            case "alternativePath":
                                try
                                {
                                    // A missing attribute stores null, not an empty string.
                                    AlternativePath = reader.GetAttribute("setting");
                                }
                                catch { }
                                break;
                            case "changeCamInterval":
                                try
                                {
                                    string interval = reader.GetAttribute("setting");
                                    // A missing setting converts to 0 and is raised to 1; "-5"
                                    // also becomes 1, "10" stays 10, and non-numeric text keeps
                                    // the current interval.
                                    int intervalInt = Convert.ToInt32(interval, CultureInfo.InvariantCulture);

                                    if (intervalInt < 1) intervalInt = 1;

                                    ChangeCamInterval = intervalInt;
                                }
                                catch { }
                                break;
                            case "webTimeout":
                                try
                                {
                                    string timeout = reader.GetAttribute("setting");
                                    int timeoutInt = Convert.ToInt32(timeout, CultureInfo.InvariantCulture);

                                    // Same floor of 1 as changeCamInterval: "0" becomes 1 and
                                    // "1500" stays 1500.
                                    if (timeoutInt < 1) timeoutInt = 1;

                                    WebTimeout = timeoutInt;
                                }
                                catch { }
                                break;
                            case "refreshScreenInterval":
                                try
                                {
                                    string interval = reader.GetAttribute("setting");
                                    double intervalDouble = Convert.ToDouble(interval, CultureInfo.InvariantCulture);

                                    // Floor of 0.25: "0.1" becomes 0.25, and a missing setting,
                                    // converted to 0, also ends at 0.25. The invariant culture
                                    // expects a dot as decimal separator.
                                    if (intervalDouble < 0.25) intervalDouble = 0.25;

                                    RefreshScreenInterval = intervalDouble;
                                }
                                catch { }
                                break;
                            case "userEmail":
                                try
                                {
                                    // A missing attribute stores null, which IsUserRegistered then
                                    // passes to the key check.
                                    UserEmail = reader.GetAttribute("setting");
                                }
                                catch { }
                                break;
                            case "userKey":
                                try
                                {
                                    string userKeyString = reader.GetAttribute("setting");
                                    // A missing key converts to 0, the constructor default; a
                                    // non-numeric key keeps the current value.
                                    int userKeyInt = Convert.ToInt32(userKeyString, CultureInfo.InvariantCulture);
                                    UserKey = userKeyInt;
                                }
                                catch { }
                                break;
                            case "installDate":
                                try
                                {
                                    string year = reader.GetAttribute("year");
                                    string month = reader.GetAttribute("month");
                                    string day = reader.GetAttribute("day");

                                    int y = Convert.ToInt32(year, CultureInfo.InvariantCulture);
                                    int m = Convert.ToInt32(month, CultureInfo.InvariantCulture);
                                    int d = Convert.ToInt32(day, CultureInfo.InvariantCulture);

                                    // Rebuilt at midnight; impossible dates such as month 13 or 30
                                    // February throw and keep the current value, which for a
                                    // freshly constructed instance is today's midnight, the value
                                    // IsTrialExpired then counts from.
                                    InstallDate = new DateTime(y, m, d);
                                }
                                catch { }
                                break;

                            case "updateDate":
                                try
                                {
                                    string year = reader.GetAttribute("year");
                                    string month = reader.GetAttribute("month");
                                    string day = reader.GetAttribute("day");

                                    int y = Convert.ToInt32(year, CultureInfo.InvariantCulture);
                                    int m = Convert.ToInt32(month, CultureInfo.InvariantCulture);
                                    int d = Convert.ToInt32(day, CultureInfo.InvariantCulture);

                                    // Same rules as installDate: missing parts convert to 0 and
                                    // make the constructor throw, keeping the current value.
                                    UpdateDate = new DateTime(y, m, d);
                                }
                                catch { }
                                break;

                            case "textFont":
                                try
                                {
                                    string fontName = reader.GetAttribute("name");
                                    string fontSize = reader.GetAttribute("size");
                                    string fontStyle = reader.GetAttribute("style");
                                    string fontCharSet = reader.GetAttribute("charset");

                                    float fs = Convert.ToSingle(fontSize, CultureInfo.InvariantCulture);
                                    int fstyle = Convert.ToInt32(fontStyle, CultureInfo.InvariantCulture);
                                    byte cs = Convert.ToByte(fontCharSet, CultureInfo.InvariantCulture);

                                    // The size is taken as points, matching the SizeInPoints the
                                    // save writes; a charset above 255 fails Convert.ToByte and
                                    // keeps the current font.
                                    TextFont = new Font(fontName, fs, (FontStyle)fstyle, GraphicsUnit.Point, cs);
                                }
                                catch { }
                                break;
                            case "textColor":
                                try
                                {
                                    string a = reader.GetAttribute("a");
                                    string r = reader.GetAttribute("r");
                                    string g = reader.GetAttribute("g");
                                    string b = reader.GetAttribute("b");

                                    int aa = Convert.ToInt32(a, CultureInfo.InvariantCulture);
                                    int rr = Convert.ToInt32(r, CultureInfo.InvariantCulture);
                                    int gg = Convert.ToInt32(g, CultureInfo.InvariantCulture);
                                    int bb = Convert.ToInt32(b, CultureInfo.InvariantCulture);

                                    // Any channel outside 0–255 makes Color.FromArgb throw,
                                    // keeping the current colour.
                                    this.TextColor = Color.FromArgb(aa, rr, gg, bb);
                                }
                                catch { }
                                break;
                            case "textOutlineColor":
                                try
                                {
                                    string a = reader.GetAttribute("a");
                                    string r = reader.GetAttribute("r");
                                    string g = reader.GetAttribute("g");
                                    string b = reader.GetAttribute("b");

                                    int aa = Convert.ToInt32(a, CultureInfo.InvariantCulture);
                                    int rr = Convert.ToInt32(r, CultureInfo.InvariantCulture);
                                    int gg = Convert.ToInt32(g, CultureInfo.InvariantCulture);
                                    int bb = Convert.ToInt32(b, CultureInfo.InvariantCulture);

                                    this.TextOutlineColor = Color.FromArgb(aa, rr, gg, bb);
                                }
                                catch { }
                                break;

                        }
                    }
                }

                // Reached only after the whole document was read without an uncaught error, so
                // newly loaded proxy settings take effect here; a malformed document leaves the
                // process-wide proxy as it was.
                this.UpdateProxyServer();

            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Merges one parsed webcam into camList by URL according to mode. "remove" deletes a
        /// matching entry and "update" changes a match but ignores unknown URLs; every other mode,
        /// including "user", "append", a missing mode or unknown text, changes a match or adds a
        /// new entry. A matching entry keeps its own Enabled flag and UpdateSecs, and its other
        /// fields are overwritten. Errors are swallowed, so a bad element is simply not merged.
        /// </summary>
        private void HandleUpdateElement(string description, string url, WebCam.WebCamType type, string mode, string tzoffset,
                                                            string updateSecs, string imageUrl, DateTime added, bool enabled, int directoryId, string country)
        {
            try
            {
                WebCamUrlComparer comparer = new WebCamUrlComparer();

                WebCam urlKey = new WebCam();
                urlKey.Url = url;

                float tzoffsetFloat = 99;

                // TryParse sets the out value to 0 on failure, so 99 is assigned again; "-5.5"
                // gives -5.5, while null or "abc" gives 99.
                if (!float.TryParse(tzoffset, NumberStyles.Float, CultureInfo.InvariantCulture, out tzoffsetFloat))
                    tzoffsetFloat = 99;

                int updateSecsInt;
                try
                {
                    // "abc" falls back to 120; a missing attribute already arrives as "120" from
                    // the caller.
                    updateSecsInt = Convert.ToInt32(updateSecs, CultureInfo.InvariantCulture);
                }
                catch
                {
                    updateSecsInt = 120;
                }

                // BinarySearch only works on a list sorted by the same comparer, so the list is
                // re-sorted on every call; a new entry is appended at the end and sorted in on the
                // next call. The probe carries only Url, so the search depends on the comparer
                // reading Url.
                camList.Sort(comparer);
                int index = camList.BinarySearch(urlKey, comparer);

                if (index >= 0)
                {
                    // The enabled state of an entry already in the list wins over the incoming
                    // one, so merging a file or the defaults can't turn an existing camera on or
                    // off.
                    enabled = ((WebCam)camList[index]).Enabled;
                }

                // The last test alone admits every mode except "remove", so the named modes add
                // nothing to the condition.
                if (mode == "user" || mode == "append" || mode == "update"
                    || (mode != "remove"))
                {
                    if (index >= 0)
                    {
                        WebCam destination = (WebCam)camList[index];
                        destination.Description = description;
                        destination.Type = type;
                        destination.TzOffset = tzoffsetFloat;
                        destination.ImageUrl = imageUrl;
                        destination.Added = added;
                        destination.Enabled = enabled;
                        destination.DirectoryId = directoryId;
                        destination.Country = country;
                    }
                    else if (mode != "update")
                        camList.Add(new WebCam(description, url, type, tzoffsetFloat, updateSecsInt, imageUrl, added, enabled, directoryId, country));
                }
                else if ((mode == "remove") && (index >= 0))
                {
                    camList.RemoveAt(index);
                }
            }
            catch { }
        }

        /// <summary>
        /// Merges the webcam list embedded in the assembly as a manifest resource into the current
        /// list and applies any other recognised settings it contains, without saving; the
        /// constructor and LoadSettings follow it with SaveUserSettings. If the resource is
        /// missing, GetManifestResourceStream returns null, the reader fails inside
        /// UpdateSettingsFromXML's swallowed error, and nothing changes. Existing entries keep
        /// their Enabled state under the merge rules.
        /// </summary>
        public void LoadDefaults()
        {
            try
            {
                // The using disposes the resource stream even though the reader's CloseInput
                // setting has already closed it; disposing a stream twice is harmless.
                using (Stream strm = Assembly.GetAssembly(GetType()).GetManifestResourceStream("WebCamSaver.default.wcl"))
                {
                    UpdateCamListFromXML(strm);
                }
            }
            catch { }
        }
    }
}
