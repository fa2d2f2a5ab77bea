/*
 * Runs the webcam slideshow on one monitor, split into 1, 4 or 16 tiles. A master form also opens
 * one slave form for each other screen, and closing any of these forms closes the rest. One
 * background thread per tile picks a cam, downloads its image again and again, and draws it with
 * an optional caption into the shared off-screen bitmap under _bufferLock. A WinForms timer
 * invalidates the form so that Paint copies that bitmap to the screen under the same lock. Cam
 * choice goes through _webCamUpdateLock, which guards the random source, the failed-cam list and
 * the recent-pick queue.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.IO;
using System.Net;
using System.Threading;
using System.Windows.Forms;

namespace WebCamSaver
{
    public class OneScreen : Form
    {
        #region Private class

        /// <summary>
        /// Holds the settings and live state of one tile, shared between the UI thread and that
        /// tile's capture thread. CurrentCam is set by the capture thread each time it switches
        /// cam, and OneScreen_MouseDown reads it to find the cam under the pointer.
        /// </summary>
        private class CaptureInfo
        {
            #region Private and Private Auto Properties

            private Rectangle _targetRectangle;
            private NumCams _numCams;
            private WebCam _currentCam;
            private DateTime _captureUntil;
            private int _refreshMins;
            private double _captureIntervalSecs;

            public int RefreshMins { get { return _refreshMins; } set { _refreshMins = value; } }
            public double CaptureIntervalSecs { get { return _captureIntervalSecs; } set { _captureIntervalSecs = value; } }
            public DateTime CaptureUntil { get { return _captureUntil; } set { _captureUntil = value; } }
            public WebCam CurrentCam { get { return _currentCam; } set { _currentCam = value; } }
            public NumCams NumCams { get { return _numCams; } set { _numCams = value; } }
            public Rectangle TargetRectangle { get { return _targetRectangle; } set { _targetRectangle = value; } }
            #endregion

            #region Public Constructor

            public CaptureInfo(Rectangle targetRectangle, NumCams numCams, DateTime captureUntil, int refreshMins, double captureIntervalSecs)
            {
                _targetRectangle = targetRectangle;
                _numCams = numCams;
                _captureUntil = captureUntil;
                _refreshMins = refreshMins;
                _captureIntervalSecs = captureIntervalSecs;
            }
            #endregion
        }
        #endregion
        #region Private enums

        /// <summary>
        /// Picks the tile layout (1, a 2x2 grid or a 4x4 grid) and, in CaptureThread, the caption
        /// font reduction and padding.
        /// </summary>
        private enum NumCams
        {
            NumCams1,
            NumCams4,
            NumCams16,
        }

        #endregion

        #region Private variables

        /// <summary>
        /// Created only on the master, so on a slave it stays null; it lets the master close every
        /// slave it opened.
        /// </summary>
        private List<OneScreen> _slaveScreens;
        private bool _masterScreen;
        private int _screenNumber;
        /// <summary>
        /// Off-screen image the size of the client area; capture threads draw into it and Paint
        /// copies it out, both while holding _bufferLock, so the bitmap is never used by two
        /// threads at once.
        /// </summary>
        private Bitmap _buffer;
        private object _bufferLock;
        /// <summary>
        /// Guards _rng, _badWebCams and _duplicateQ, and is also held while OneScreen_MouseDown
        /// reads the tiles' current cams.
        /// </summary>
        private object _webCamUpdateLock;
        private WebClient _webClient;
        private Random _rng;
        /// <summary>
        /// Cams whose download or decode failed; GetNextCam rejects them for as long as this form
        /// lives.
        /// </summary>
        private List<WebCam> _badWebCams;
        /// <summary>
        /// Most recent picks, capped at a quarter of the cam list, so GetNextCam avoids handing a
        /// cam just shown to another tile. With 40 cams up to 10 are held; with fewer than 4 the
        /// cap is 0 and each pick is dropped again at once.
        /// </summary>
        private Queue<WebCam> _duplicateQ;
        /// <summary>
        /// True while a key is held down; it turns a mouse click into opening the clicked cam's
        /// info page.
        /// </summary>
        private bool _keyDown;
        /// <summary>
        /// Deadline shared by the timer and every capture thread; after it nothing new is
        /// downloaded or painted.
        /// </summary>
        private DateTime _endTime;
        CaptureInfo[] _captureInfos;
        /// <summary>
        /// Stays empty until the first MouseMove, so that first event only records a position and
        /// cannot close the form.
        /// </summary>
        private Point _lastMousePos;
        #endregion
        #region Public Constructor

        public OneScreen(int screenNumber, bool masterScreen)
        {
            _screenNumber = screenNumber;
            _masterScreen = masterScreen;
            _bufferLock = new object();
            _webCamUpdateLock = new object();
            _webClient = new WebClient();
            _rng = new Random();
            _badWebCams = new List<WebCam>();
            _duplicateQ = new Queue<WebCam>();
            if (_masterScreen)
            {
                _slaveScreens = new List<OneScreen>();
            }
            InitializeComponent();
        }
        #endregion

        #region Private methods

        #region Form events
        /// <summary>
        /// Sizes the form to its own screen, draws the footer, builds the tiles and starts one
        /// capture thread per tile. Only the master creates slave forms, one for each other screen
        /// index, and it hooks their FormClosing so that closing any slave also closes the master.
        /// </summary>
        private void OneScreen_Load(object sender, EventArgs e)
        {
            for (int i = Screen.AllScreens.GetLowerBound(0); i <= Screen.AllScreens.GetUpperBound(0); i++)
            {
                if (i == _screenNumber)
                {
                    Bounds = Screen.AllScreens[i].Bounds;
                }
                else if (_masterScreen)
                {
                    OneScreen os = new OneScreen(i, false);
                    os.FormClosing += new System.Windows.Forms.FormClosingEventHandler(slaveOneScreen_FormClosing);
                    os.Show();
                    _slaveScreens.Add(os);
                }
            }

            TopMost = true;
            Cursor.Hide();

            // Created after Bounds is set, so the bitmap matches this screen's size.
            _buffer = new Bitmap(ClientRectangle.Width, ClientRectangle.Height);

            using (var gfx = Graphics.FromImage(_buffer))
            {
                gfx.TextRenderingHint = TextRenderingHint.ClearTypeGridFit;
                gfx.CompositingQuality = CompositingQuality.HighQuality;
                gfx.SmoothingMode = SmoothingMode.HighQuality;
                gfx.FillRectangle(Brushes.Black, 0, 0, _buffer.Width, _buffer.Height);

                using (GraphicsPath gp = new GraphicsPath())
                {
                    // The footer is drawn once onto the black buffer and stays visible only until
                    // a tile image is drawn over that area.
                    gp.AddString("Renterix WebCamSaver - https://webcamsaver.example/",
                                 NewUserSettings.Settings.TextFont.FontFamily,
                                 (int)NewUserSettings.Settings.TextFont.Style,
                                 NewUserSettings.Settings.TextFont.Size,
                                 new PointF(10, ClientRectangle.Height - NewUserSettings.Settings.TextFont.Height - 10),
                                 StringFormat.GenericDefault
                    );
                    using (SolidBrush sb = new SolidBrush(NewUserSettings.Settings.TextColor))
                    {
                        gfx.FillPath(sb, gp);
                    }
                    if (NewUserSettings.Settings.TextOutline)
                    {
                        using (Pen p = new Pen(NewUserSettings.Settings.TextOutlineColor))
                        {
                            gfx.DrawPath(p, gp);
                        }
                    }
                }
            }

            // Sixteen-tile mode wins over four-tile mode when both settings are on. In the 4x4
            // grid, column is i % 4 and row is i / 4. For example, at 1920x1080 each tile is
            // 480x270, and i = 6 gives column 2, row 1, placed at (960, 270). Integer division can
            // leave a strip of a few pixels uncovered on the right or bottom, for example 1366 / 4
            // = 341.
            NumCams numCams = NumCams.NumCams1;
            _endTime = GetEndTime(DateTime.Now);
            if (NewUserSettings.Settings.QuadquadMode)
            {
                numCams = NumCams.NumCams16;
                _captureInfos = new CaptureInfo[16];
                for (int i = 0; i < 16; i++)
                {
                    int x = i % 4;
                    int y = i / 4;
                    int width = ClientRectangle.Width / 4;
                    int height = ClientRectangle.Height / 4;
                    _captureInfos[i] = new CaptureInfo(new Rectangle(x * width, y * height, width, height),
                                                      numCams, _endTime,
                                                      NewUserSettings.Settings.ChangeCamInterval, NewUserSettings.Settings.RefreshScreenInterval);
                }
            }
            else
            if (NewUserSettings.Settings.QuadMode)
            {
                numCams = NumCams.NumCams4;
                _captureInfos = new CaptureInfo[4];
                for (int i = 0; i < 4; i++)
                {
                    int x = i % 2;
                    int y = i / 2;
                    int width = ClientRectangle.Width / 2;
                    int height = ClientRectangle.Height / 2;
                    _captureInfos[i] = new CaptureInfo(new Rectangle(x * width, y * height, width, height),
                                                      numCams, _endTime,
                                                      NewUserSettings.Settings.ChangeCamInterval, NewUserSettings.Settings.RefreshScreenInterval);
                }
            }
            else
            {
                numCams = NumCams.NumCams1;
                _captureInfos = new CaptureInfo[1];
                _captureInfos[0] = new CaptureInfo(ClientRectangle, numCams, _endTime,
                                                      NewUserSettings.Settings.ChangeCamInterval, NewUserSettings.Settings.RefreshScreenInterval);
            }
            // Background threads do not keep the process alive once the forms are gone; each exits
            // on its own at _endTime.
            for (int i = 0; i < _captureInfos.Length; i++)
            {
                Thread t = new Thread(new ParameterizedThreadStart(CaptureThread));
                t.IsBackground = true;
                t.Start(_captureInfos[i]);
            }
            // The timer ticks twice per capture interval: a 2-second RefreshScreenInterval gives
            // 1000 ms, so a new frame reaches the screen within about half an interval.
            timer.Interval = (int)(NewUserSettings.Settings.RefreshScreenInterval * 500);
            timer.Enabled = true;
        }

        /// <summary>
        /// Closing a slave closes the master, and the master then closes the remaining slaves.
        /// </summary>
        private void slaveOneScreen_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (!IsDisposed)
            {
                Close();
            }
        }

        /// <summary>
        /// The master detaches its handler from each slave before closing it, so that the slave's
        /// close does not call back into the master's Close while the master is already closing.
        /// </summary>
        private void OneScreen_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                timer.Stop();
                if (_masterScreen && _slaveScreens != null)
                {
                    foreach (OneScreen os in _slaveScreens)
                    {
                        if (!os.IsDisposed)
                        {
                            os.FormClosing -= new System.Windows.Forms.FormClosingEventHandler(slaveOneScreen_FormClosing);
                            os.Close();
                        }
                    }
                }
            }
            catch (Exception)
            {
                // ignore as there's nothing we can do about it
            }
            finally
            {
                // Undoes the Cursor.Hide from OneScreen_Load even if closing the slaves throws.
                Cursor.Show();
            }
        }

        /// <summary>
        /// The deadline is the start time plus the system's delay from screensaver launch to
        /// monitor power-off, for example 22:00 plus 20 minutes gives 22:20. If that query throws a
        /// Win32Exception, one hour is used instead.
        /// </summary>
        private DateTime GetEndTime(DateTime startTime)
        {
            TimeSpan ts;
            try
            {
                ts = Interop.TimeFromScreensaverLaunchToMonitorPoweroff();
            }
            catch (System.ComponentModel.Win32Exception)
            {
                ts = new TimeSpan(1, 0, 0); // 1 hour
            }
            return startTime + ts;
        }

        /// <summary>
        /// Runs one tile until CaptureUntil passes. Each pass may switch cam, downloads the current
        /// cam's image, builds the caption, draws both into _buffer, and then sleeps for whatever
        /// is left of the capture interval. Any exception outside the inner try ends the thread
        /// quietly, and the finally block disposes its drawing objects and web client.
        /// </summary>
        private void CaptureThread(object captureInfoAsObject)
        {
            WebClient wc = null;
            SolidBrush sb = null;
            Pen p = null;
            Font font = null;
            try
            {
                wc = new WebClient();
                CaptureInfo captureInfo = captureInfoAsObject as CaptureInfo;
                float reduceFont = 1; // larger than 1 will use a smaller font
                var padding = 15; //NumCams.NumCams1
                // Smaller tiles get a smaller caption and tighter inset: 1.5x smaller with 10 px
                // in four-tile mode and 3x smaller with 5 px in sixteen-tile mode, so a 12 pt font
                // becomes 4 pt in a 4x4 grid.
                switch (captureInfo.NumCams)
                {
                    case NumCams.NumCams4:
                        reduceFont = 1.5f;
                        padding = 10;
                        break;
                    case NumCams.NumCams16:
                        reduceFont = 3;
                        padding = 5;
                        break;
                }
                sb = new SolidBrush(NewUserSettings.Settings.TextColor);
                p = new Pen(NewUserSettings.Settings.TextOutlineColor);
                font = new Font(NewUserSettings.Settings.TextFont.FontFamily,
                                NewUserSettings.Settings.TextFont.Size / reduceFont,
                                NewUserSettings.Settings.TextFont.Style);
                // The caption box is the tile inset by the padding on every side; the caption is
                // later aligned near-left and far-bottom inside it.
                var rectangle = new Rectangle(captureInfo.TargetRectangle.X + padding,
                                               captureInfo.TargetRectangle.Y + padding,
                                               captureInfo.TargetRectangle.Width - 2 * padding,
                                               captureInfo.TargetRectangle.Height - 2 * padding);
                bool refreshWebCam = true;
                string imageUrl = null;
                Image imageToDraw = null;
                DateTime nextRefreshWebCam = DateTime.Now;
                string caption = string.Empty;
                while (DateTime.Now <= captureInfo.CaptureUntil)
                {
                    DateTime calcCaptureInterval = DateTime.Now;
                    try
                    {
                        // A cam stays on a tile for RefreshMins minutes, after which a new one is
                        // picked on the next pass.
                        if (DateTime.Now >= nextRefreshWebCam)
                        {
                            refreshWebCam = true;
                        }
                        if (refreshWebCam)
                        {
                            captureInfo.CurrentCam = GetNextCam();
                            imageUrl = GetImageUrl(captureInfo.CurrentCam);
                            refreshWebCam = false;
                            nextRefreshWebCam = DateTime.Now.AddMinutes(captureInfo.RefreshMins);
                        }

                        // The whole image is fetched again on every pass. Network and decode
                        // failures both land in the catch below. The frame is copied off its
                        // stream, and the previous frame is released once the new one is in.
                        Image previousImage = imageToDraw;
                        using (MemoryStream ms = new MemoryStream(wc.DownloadData(imageUrl)))
                        using (Image downloadedImage = Image.FromStream(ms))
                        {
                            imageToDraw = new Bitmap(downloadedImage);
                        }
                        if (previousImage != null)
                        {
                            previousImage.Dispose();
                        }
                        // The time zone is appended only when the description is non-empty and
                        // TzOffset is below 14; otherwise the description is shown alone.
                        caption = string.Empty;
                        if (NewUserSettings.Settings.DisplayDescription)
                        {
                            caption = captureInfo.CurrentCam.Description;
                            if (caption.Length > 0)
                            {
                                if (NewUserSettings.Settings.DisplayTimeZone)
                                {
                                    if (captureInfo.CurrentCam.TzOffset < 14)
                                    {
                                        caption = caption + " - " + TimeZoneStuff.GetTzString(captureInfo.CurrentCam.TzOffset);
                                    }
                                }
                            }
                        }
                    }
                    catch
                    {
                        // The failed cam is never picked again. Because imageToDraw and caption are
                        // not reset here, the previous frame and caption are drawn once more.
                        lock (_webCamUpdateLock)
                        {
                            _badWebCams.Add(captureInfo.CurrentCam);
                        }
                        refreshWebCam = true;
                    }

                    // Nothing is drawn until the first successful download, so the tile keeps the
                    // black background and footer until then.
                    if (imageToDraw != null)
                    {
                        lock (_bufferLock)
                        {
                            using (var gfx = Graphics.FromImage(_buffer))
                            {
                                gfx.TextRenderingHint = TextRenderingHint.ClearTypeGridFit;
                                gfx.CompositingQuality = CompositingQuality.HighQuality;
                                gfx.InterpolationMode = InterpolationMode.HighQualityBicubic;
                                gfx.SmoothingMode = SmoothingMode.HighQuality;
                                gfx.DrawImage(imageToDraw, captureInfo.TargetRectangle);
                                // The black outline separates neighbouring tiles.
                                gfx.DrawRectangle(Pens.Black, captureInfo.TargetRectangle);
                                if (caption.Length > 0)
                                {
                                    using (GraphicsPath gp = new GraphicsPath())
                                    using (StringFormat stringFormat = new StringFormat())
                                    {
                                        stringFormat.Alignment = System.Drawing.StringAlignment.Near;
                                        stringFormat.LineAlignment = System.Drawing.StringAlignment.Far;
                                        // Uses the setting's font family and style but the reduced
                                        // size computed above.
                                        gp.AddString(caption,
                                                     NewUserSettings.Settings.TextFont.FontFamily,
                                                     (int)NewUserSettings.Settings.TextFont.Style,
                                                     font.Size,
                                                     rectangle,
                                                     stringFormat
                                        );
                                        gfx.FillPath(sb, gp);
                                        if (NewUserSettings.Settings.TextOutline)
                                        {
                                            gfx.DrawPath(p, gp);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // After a failure refreshWebCam is true, so there is no sleep and the next cam
                    // is tried at once. Otherwise the pass time is deducted: with a 2 s interval
                    // and a 0.5 s download, the thread sleeps 1500 ms. A download slower than the
                    // interval gives no sleep.
                    if (!refreshWebCam)
                    {
                        TimeSpan interval = DateTime.Now - calcCaptureInterval;
                        if (interval.TotalSeconds < captureInfo.CaptureIntervalSecs)
                        {
                            Thread.Sleep((int)((captureInfo.CaptureIntervalSecs - interval.TotalSeconds) * 1000));
                        }
                    }
                }
            }
            catch (Exception)
            {
                return;
            }
            finally
            {
                if (wc != null)
                {
                    wc.Dispose();
                }
                if (sb != null)
                {
                    sb.Dispose();
                }
                if (p != null)
                {
                    p.Dispose();
                }
                if (font != null)
                {
                    font.Dispose();
                }
            }
        }

        /// <summary>
        /// Draws random cams until one is enabled, not in _badWebCams, not in _duplicateQ and, if
        /// limited, in the time-zone range. rounds starts at the list count and the loop runs while
        /// rounds &gt;= 0, so 8 cams give up to 9 draws. If none passes, the last draw is returned
        /// anyway. It returns null only when the cam list is empty.
        /// </summary>
        private WebCam GetNextCam()
        {
            WebCam webCam = null;
            lock (_webCamUpdateLock)
            {
                if (NewUserSettings.Settings.CamList.Count > 0)
                {
                    int rounds = NewUserSettings.Settings.CamList.Count;
                    bool ok = false;
                    do
                    {
                        webCam = NewUserSettings.Settings.CamList[_rng.Next(NewUserSettings.Settings.CamList.Count)] as WebCam;
                        ok = webCam.Enabled;
                        if (ok)
                        {
                            ok = !_badWebCams.Contains(webCam);
                        }
                        if (ok)
                        {
                            ok = !_duplicateQ.Contains(webCam);
                        }
                        if ((ok) && NewUserSettings.Settings.LimitByTimeZone)
                        {
                            ok = TimeZoneStuff.IsTzInRange(webCam.TzOffset, NewUserSettings.Settings.TzLimitStart, NewUserSettings.Settings.TzLimitEnd);
                        }
                        rounds--;
                    } while (!ok && rounds >= 0);
                    // Every returned cam is recorded, including one that failed the checks; the
                    // oldest entry drops out once the count passes a quarter of the list.
                    _duplicateQ.Enqueue(webCam);
                    if (_duplicateQ.Count > NewUserSettings.Settings.CamList.Count / 4)
                    {
                        _duplicateQ.Dequeue();
                    }
                }
            }
            return webCam;
        }

        /// <summary>
        /// A VB cam with no stored ImageUrl has it resolved through WebCam.GetImageUrl. Any
        /// other type throws, which CaptureThread treats as a bad cam.
        /// </summary>
        private string GetImageUrl(WebCam webCam)
        {
            string imageUrl = null;
            switch (webCam.Type)
            {
                case WebCam.WebCamType.WebCamTypeVB:
                    {
                        if (String.IsNullOrEmpty(webCam.ImageUrl))
                        {
                            imageUrl = WebCam.GetImageUrl(webCam.Url, webCam.ImageUrl, webCam.Type, true);
                        }
                        else
                        {
                            imageUrl = webCam.ImageUrl;
                        }
                        break;
                    }
                case WebCam.WebCamType.WebCamTypeStatic:
                    {
                        // For a static cam, Url is used directly as the image address.
                        imageUrl = webCam.Url;
                        break;
                    }
                default:
                    throw new InvalidOperationException("Unsupported webcam type");
            }
            return imageUrl;
        }

        /// <summary>
        /// Holding _bufferLock keeps a capture thread from drawing into the bitmap while it is
        /// copied to the screen.
        /// </summary>
        private void OneScreen_Paint(object sender, PaintEventArgs e)
        {
            lock (_bufferLock)
            {
                e.Graphics.DrawImageUnscaled(_buffer, 0, 0);
            }
        }

        /// <summary>
        /// Each tick repaints the latest buffer. Once _endTime passes, the timer stops, and the
        /// capture threads stop at the same deadline, so the last frame stays on screen.
        /// </summary>
        private void timer_Tick(object sender, EventArgs e)
        {
            Invalidate();
            if (DateTime.Now >= _endTime)
            {
                timer.Stop();
            }
        }

        /// <summary>
        /// A click while a key is held opens the info page of the cam in the clicked tile, if that
        /// cam has one. Any click then closes the form, with or without a key held.
        /// </summary>
        private void OneScreen_MouseDown(object sender, MouseEventArgs e)
        {
            if (_keyDown)
            {
                Cursor = Cursors.WaitCursor;
                WebCam webCam = null;
                lock (_webCamUpdateLock)
                {
                    for (int i = 0; i < _captureInfos.Length; i++)
                    {
                        if (_captureInfos[i].TargetRectangle.Contains(e.X, e.Y))
                        {
                            webCam = _captureInfos[i].CurrentCam;
                            break;
                        }
                    }
                }
                if (webCam != null)
                {
                    string moreInfoUrl = webCam.GetMoreInfoUrl();
                    if (!String.IsNullOrEmpty(moreInfoUrl))
                    {
                        Utils.OpenUrl(moreInfoUrl);
                    }
                }
                Cursor = Cursors.Default;
            }
            Close();
        }

        /// <summary>
        /// Shows a hand cursor so that a tile can be clicked while the key is held; releasing the
        /// key closes the form.
        /// </summary>
        private void OneScreen_KeyDown(object sender, KeyEventArgs e)
        {
            _keyDown = true;
            Cursor = Cursors.Hand;
            Cursor.Show();
        }

        private void OneScreen_KeyUp(object sender, KeyEventArgs e)
        {
            _keyDown = false;
            Close();
        }

        /// <summary>
        /// Moving more than 10 pixels on either axis since the last event closes the form, for
        /// example (100,100) to (112,100). While a key is held, movement only updates the stored
        /// position.
        /// </summary>
        private void OneScreen_MouseMove(object sender, MouseEventArgs e)
        {
            if (!_keyDown && !_lastMousePos.IsEmpty)
            {
                if (Math.Abs(_lastMousePos.X - e.X) > 10)
                {
                    Close();
                }
                if (Math.Abs(_lastMousePos.Y - e.Y) > 10)
                {
                    Close();
                }
            }
            _lastMousePos = new Point(e.X, e.Y);
        }

        #region Diposal
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion
        #endregion
        #endregion

        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Timer timer;

        /// <summary>
        /// Wires all of the form's event handlers; the timer's interval and start are set in
        /// OneScreen_Load.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.timer = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // timer
            // 
            this.timer.Tick += new System.EventHandler(this.timer_Tick);
            // 
            // OneScreen
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Black;
            this.ClientSize = new System.Drawing.Size(492, 423);
            this.ControlBox = false;
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "OneScreen";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Text = "Renterix WebCamSaver Screen";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OneScreen_FormClosing);
            this.Load += new System.EventHandler(this.OneScreen_Load);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.OneScreen_Paint);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OneScreen_KeyDown);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.OneScreen_KeyUp);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OneScreen_MouseDown);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.OneScreen_MouseMove);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
