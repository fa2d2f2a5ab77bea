/*
 * Runs a multi-monitor webcam screen saver: Main reads the screen-saver switch and then opens
 * settings, draws a preview, registers the saver, or shows full-screen forms. In display mode it
 * first probes camera URLs and refreshes the camera list, then runs a form on the primary screen,
 * which opens one more form per other screen in its Load handler. Each form owns a CaptureThread
 * whose OnImageChange event makes HandleNewImage draw the latest frame into an off-screen bitmap,
 * and Paint copies that bitmap to the window. Input on any form ends every form: a secondary form
 * raises OnOtherScreenQuit, and the primary form closes the secondaries, stops its capture thread
 * and closes itself.
 */
using System;
using System.Drawing;
using System.Drawing.Text;
using System.Collections;
using System.ComponentModel;
using System.IO;
using System.Diagnostics;
using System.Threading;
using System.Windows.Forms;
using System.Net;
using System.Xml.XPath;
using System.Security.Principal;
using Microsoft.Win32;

namespace WebCamSaver
{
   /// <summary>
   /// Full-screen borderless form for one monitor. The instance on the primary screen also owns and
   /// shuts down the forms for the other monitors.
   /// </summary>
   public class ScreenSaver : System.Windows.Forms.Form
   {
      /// <summary>
      /// Main maps /c to Configure, /s to Display, /p to Preview and /u to Setup, and uses Display
      /// when no argument is given.
      /// </summary>
      private enum ScreenSaverMode {Display, Preview, Configure, Setup};

      /// <summary>
      /// Raised by a secondary-screen form when it gets input, so that the primary form can end the
      /// whole saver.
      /// </summary>
      public delegate void OtherScreenQuit();

      private System.ComponentModel.IContainer components;

      int screenNumber;
      /// <summary>
      /// One-shot timer that starts the capture thread shortly after construction, and again after
      /// each hourly restart.
      /// </summary>
      private System.Windows.Forms.Timer timer1;

      Point initialMousePosition;
      /// <summary>
      /// Switches to the next camera every ChangeCamInterval minutes, and is only enabled when more
      /// than one camera is configured.
      /// </summary>
      private System.Windows.Forms.Timer timer2;
      private NewUserSettings userSettings;
      String nagText;
      bool displayNag;

      bool capUp;
      Brush textBrush;
      CaptureThread capThread;
      /// <summary>
      /// Hourly timer that replaces the capture thread with a fresh one.
      /// </summary>
      private System.Windows.Forms.Timer timer3;
      Thread theCapThread;
      /// <summary>
      /// Off-screen frame that HandleNewImage draws into and Paint stretches over the client area;
      /// it is sized once in the constructor.
      /// </summary>
      Image imageBuffer;
      /// <summary>
      /// Half and quarter point-size copies of the user's text font, used for the 2x2 and 4x4 grid
      /// labels.
      /// </summary>
      Font smallFont, smallSmallFont;

      /// <summary>
      /// Created only on the primary-screen instance, so only code that checks Primary may touch
      /// it.
      /// </summary>
      ArrayList otherScreens;

      bool debugWindow;

      // events must be declared outside any methods
      public event OtherScreenQuit OnOtherScreenQuit;

      //General constructor
      public ScreenSaver(int screenNumber)
      {
         //
         // Required for Windows Form Designer support
         //
         InitializeComponent();

         debugWindow = false;
         
         // Only the primary form keeps a list of secondary forms; on secondary forms the list
         // stays null.
         if (Screen.AllScreens[screenNumber].Primary)
         {
            otherScreens = new ArrayList();
         }

         // At this point ClientSize is still the designer's 800x600, so the buffer is 800x600
         // whatever the monitor's size, and Paint scales it to fit.
         imageBuffer = new Bitmap(this.ClientRectangle.Width, this.ClientRectangle.Height);

         this.screenNumber = screenNumber;
         this.SetStyle(ControlStyles.Opaque,true);
         this.SetStyle(ControlStyles.DoubleBuffer,true);
         this.SetStyle(ControlStyles.AllPaintingInWmPaint,true);
         this.SetStyle(ControlStyles.UserPaint,true);

         this.UpdateStyles();

         // load up the settings, if this doesn't work, just quit.
         try
         {
            // If the settings fail to load, or the camera list is empty, construction stops early
            // and none of the fonts, brushes, timers or capture thread are set up.
            userSettings = NewUserSettings.LoadSettings();
         }
         catch (Exception ex)
         {
            this.Close();
            return;
         }
         if (userSettings.CamList.Count == 0)
         {
            this.Close();
            return;
         }

         // Point sizes are divided by 2 and 4, so a 24pt text font gives 12pt and 6pt label fonts.
         smallFont = new Font(userSettings.TextFont.Name, userSettings.TextFont.SizeInPoints/2, userSettings.TextFont.Style, GraphicsUnit.Point, userSettings.TextFont.GdiCharSet, userSettings.TextFont.GdiVerticalFont);
         smallSmallFont = new Font(userSettings.TextFont.Name, userSettings.TextFont.SizeInPoints/4, userSettings.TextFont.Style, GraphicsUnit.Point, userSettings.TextFont.GdiCharSet, userSettings.TextFont.GdiVerticalFont);

         nagText = "";
         displayNag = false;

         capUp = false;

         // TimeSpan.Days counts whole days only, so 7 days and 23 hours still reads as 7. Days 3
         // to 7 show a day-count notice, and from day 8 on the notice changes and the intervals
         // are slowed.
         if (!userSettings.IsUserRegistered())
         {
            TimeSpan ts = DateTime.Now - userSettings.InstallDate;
            if (ts.Days > 7)
            {
               displayNag = true;
               nagText = "Trial expired - visit http://www.renterix.example/";
               // In seconds, so the capture thread receives 10000 ms. The camera interval becomes
               // 1440 minutes, which puts timer2 at 86,400,000 ms.
               userSettings.RefreshScreenInterval = 10;
               userSettings.ChangeCamInterval = 60 * 24;
            }
            else if (ts.Days > 2)
            {
               displayNag = true;
               nagText = "Day " + ts.Days.ToString() + " of free trial - http://www.renterix.example/";
            }
         }

         textBrush = new SolidBrush(userSettings.TextColor);

         // The refresh interval is given in seconds and converted here to whole milliseconds; this
         // form is passed to the thread as well.
         capThread = new CaptureThread(ref userSettings, (int)(userSettings.RefreshScreenInterval * 1000), this);
         capThread.OnImageChange += new CaptureThread.NewImageHandler(HandleNewImage);

         // restart the capture thread every hour.
         timer3.Interval = 3600000;  // 1 hour.
         timer3.Enabled = true;

         // set the timer to wait the required number of minutes before it kicks in.
         if (userSettings.CamList.Count > 1)
         {
            // Minutes to milliseconds: for example, 5 minutes gives 300000 ms.
            timer2.Interval = userSettings.ChangeCamInterval * 60000;
            timer2.Enabled = true;
         }
         else
         {
            timer2.Enabled = false;
         }

         // set the timer.
         timer1.Interval = 200; //ms
         // This 200 ms value replaces the designer's 250 ms. The capture thread is not started
         // until this timer first fires.
         timer1.Enabled = true;
      }

      /// <summary>
      /// Clean up any resources being used.
      /// </summary>
      protected override void Dispose( bool disposing )
      {
         // Only managed components are disposed here; the timers belong to components.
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
         this.components = new System.ComponentModel.Container();
         this.timer1 = new System.Windows.Forms.Timer(this.components);
         this.timer2 = new System.Windows.Forms.Timer(this.components);
         this.timer3 = new System.Windows.Forms.Timer(this.components);
         this.SuspendLayout();
         // 
         // timer1
         // 
         this.timer1.Interval = 250;
         this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
         // 
         // timer2
         // 
         this.timer2.Tick += new System.EventHandler(this.timer2_Tick);
         // 
         // timer3
         // 
         this.timer3.Tick += new System.EventHandler(this.timer3_Tick);
         // 
         // ScreenSaver
         // 
         this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
         this.BackColor = System.Drawing.Color.Black;
         this.ClientSize = new System.Drawing.Size(800, 600);
         this.ControlBox = false;
         this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
         this.MaximizeBox = false;
         this.MinimizeBox = false;
         this.Name = "ScreenSaver";
         this.ShowInTaskbar = false;
         this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
         this.Text = "Renterix WebCamSaver";
         this.Paint += new System.Windows.Forms.PaintEventHandler(this.ScreenSaver_Paint);
         this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.ScreenSaver_MouseMove);
         this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ScreenSaver_KeyDown);
         this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ScreenSaver_MouseDown);
         this.Load += new System.EventHandler(this.ScreenSaver_Load);
         this.ResumeLayout(false);
      }
      #endregion

      /// <summary>
      /// The main entry point for the application.
      /// </summary>
      [STAThread]
      static void Main(string[] args)
      {
         int hwnd = 0;

         try
         {
            // DoEvents here lets pending messages run before any form or network work begins.
            Application.EnableVisualStyles();
            Application.DoEvents();

            ScreenSaverMode currentMode = ScreenSaverMode.Display;
            int nScreen = 0;

            if (args.Length > 0)
            {
               // Only the first two characters are compared, so forms such as "/c:1234" also
               // select Configure. The other switches must match exactly.
               if (args[0].ToLower().Trim().Substring(0, 2) == "/c")
                  currentMode = ScreenSaverMode.Configure;
               else if (args[0].ToLower() == "/s")
                  currentMode = ScreenSaverMode.Display;
               else if (args[0].ToLower() == "/p")
               {
                  currentMode = ScreenSaverMode.Preview;
                  // The preview window handle is the second argument; without it hwnd stays 0 and
                  // nothing is drawn.
                  if (args.Length > 1) //get the window of the preview box
                     hwnd = Convert.ToInt32(args[1]);
               }
               else if (args[0].ToLower() == "/u")
                  currentMode = ScreenSaverMode.Setup;
            }


            switch (currentMode)
            {
               case ScreenSaverMode.Configure:
                  Application.Run(new NewSettings());
                  break;

               case ScreenSaverMode.Display:
                  // if we can't load the settings, don't even bother checking for an update
                  // just to be sure, don't display the newsettings form if we can't load the settings

                  if (InternetUp())
                  {
                     // The update check runs only when a camera URL answered, because it needs
                     // network access.
                     CheckForUpdates();

                     // Only the primary screen gets a form here; that form opens the forms for the
                     // other screens itself in its Load handler.
                     for (nScreen = Screen.AllScreens.GetLowerBound(0); nScreen <= Screen.AllScreens.GetUpperBound(0); nScreen++)
                     {
                        if (Screen.AllScreens[nScreen].Primary)
                        {
                           // Blocks until the primary form closes, which happens once the user's
                           // input ends the saver on any screen.
                           Application.Run(new ScreenSaver(nScreen));

                           try
                           {
                              // Settings are reloaded after the saver ends; if the notice period
                              // is over, the settings form is opened.
                              NewUserSettings userSettings = NewUserSettings.LoadSettings();
                              if (!userSettings.IsUserRegistered())
                              {
                                 TimeSpan ts = DateTime.Now - userSettings.InstallDate;
                                 if (ts.Days > 7)
                                 {
                                    Application.Run(new NewSettings());
                                 }
                              }
                           }
                           catch
                           {
                           }
                           // Stops after the first primary screen so that only one saver session
                           // runs.
                           break;
                        }
                     }
                  }
                  else
                  {
                     try
                     {
                        // display in alternative saver if set
                        NewUserSettings userSettings = NewUserSettings.LoadSettings();
                        // When no camera answers, the user's alternative saver can run instead; it
                        // is started with /s and this process waits for it to exit.
                        if (userSettings.DisplayAlternative)
                        {
                           System.Diagnostics.Process p = System.Diagnostics.Process.Start(userSettings.AlternativePath, "/s");
                           p.WaitForExit();
                        }
                     }
                     catch (Exception ex)
                     {
                     }
                  }
                  break;

               case ScreenSaverMode.Preview:
                  // if the cameras can't be reached, show nothing in the preview

                  if (hwnd != 0)
                  {
                     if (InternetUp())
                     {
                        Preview previewScreen = new Preview(hwnd);
                        previewScreen.RunPreview();
                     }
                  }
                  break;

               case ScreenSaverMode.Setup:
                  // Registry errors inside are swallowed, so /u always returns without a message.
                  SetupRegistry();
                  break;
            }
         }
         catch
         {
         }
      }

      private static void SetupRegistry()
      {
         // This function changes the registry entry for the current screen saver
         // file to point at this screensaver.  This is because
         // some apps (Visual Studio.NET, for example), call your screen saver with
         // the /a switch, and expect a file path as the /a switch argument.

         try
         {
            // Get the current screen saver file
            string currentSaver = Application.ExecutablePath;

            // Change to the .scr file
            string newSaver = currentSaver.Substring(0, currentSaver.LastIndexOf(".")) + ".scr";

            // And convert to short path names
            string convPath = ShellPathNameConvert.Convert.ToShortPathName(newSaver);

            // Finally, write to registry
            Microsoft.Win32.RegistryKey key =
               Registry.CurrentUser.OpenSubKey("Control Panel\\Desktop", true);
            // Writes under HKEY_CURRENT_USER only, so the change affects the current user.
            key.SetValue("SCRNSAVE.EXE", convPath);
         }
         catch (Exception ex)
         {
         }
      }

      /// <summary>
      /// Refreshes the camera list from an XML document downloaded from a fixed URL, at most once
      /// every 7 days.
      /// </summary>
      private static void CheckForUpdates()
      {
         // NOTE: this method assumes that the internet is up.
         // if it's not, an exception should be thrown, and caught
         try
         {
            NewUserSettings userSettings = NewUserSettings.LoadSettings();
            // Any failure skips the save, so UpdateDate is not advanced and the download is tried
            // again on the next run.
            if (userSettings.AutoUpdate)
            {
               // if we've not updated within the last week, do it
               if ((DateTime.Now - userSettings.UpdateDate).Days >= 7)
               {
                  WebClient cli = new WebClient();
                  cli.Headers.Add("user-agent", "Mozilla/4.0 (compatible; MSIE 6.0; Windows NT 5.2;)");
                  Stream data = cli.OpenRead("http://www.renterix.example/link?link=7001");
                  StreamReader reader = new StreamReader(data);
                  string s = reader.ReadToEnd();
                  reader.Close();

                  // The list is changed first and the date is stamped after it; only then is
                  // everything saved together.
                  userSettings.UpdateCamListFromXML(s);
                  userSettings.UpdateDate = DateTime.Now;
                  userSettings.SaveUserSettings();
               }
            }
         }
         catch (Exception ex)
         {
         }
      }

      /// <summary>
      /// Treats the network as reachable if any of the first five cameras in the list can be
      /// opened.
      /// </summary>
      private static bool InternetUp()
      {
         bool internetUp = false;
         try
         {
            NewUserSettings userSettings = NewUserSettings.LoadSettings();

            // With no cameras, or if the settings fail to load, the result stays false.
            if (userSettings.CamList.Count >= 1)
            {
               // For example, with 3 cameras all 3 are tried, and with 12 cameras only the first 5
               // are.
               int nNumToCheck = 5;
               if (userSettings.CamList.Count < nNumToCheck)
                  nNumToCheck = userSettings.CamList.Count;

               // ok, now let's download a camera to see if it's up
               WebClient cli = new WebClient();
               cli.Headers.Add("user-agent", "Mozilla/4.0 (compatible; MSIE 6.0; Windows NT 5.2;)");

               for (int nNumTested = 0; nNumTested < nNumToCheck; nNumTested ++)
               {
                  // try the cams in list order
                  WebCam cam = (WebCam)userSettings.CamList[nNumTested];

                  try
                  {
                     Stream data = cli.OpenRead(cam.Url);
                     data.Close();
                     // Webcam is up.
                     internetUp = true;
                     // Stops at the first camera that opens; a failure only moves on to the next
                     // camera.
                     break;
                  }
                  catch (Exception ex)
                  {
                     internetUp = false;
                  }
               }
            }
         }
         catch (Exception ex)
         {
            internetUp = false;
         }

         return (internetUp);
      }

      private void ScreenSaver_Load(object sender, System.EventArgs e)
      {
         // While debugWindow is set, the form keeps its designer size, the cursor stays visible,
         // and KillScreenSaver ignores input.
         if (!debugWindow)
         {
            // set the bounds to the bounds of the appropriate sceen
            this.Bounds = Screen.AllScreens[screenNumber].Bounds;

            // hide the cursor.
            Cursor.Hide();
            // make sure the window is always on top
            TopMost = true;
         }
         
         // create windows for every other screen
         if (Screen.AllScreens[screenNumber].Primary)
         {
            // Each secondary form is created by the primary one and reports input back to it
            // through OnOtherScreenQuit.
            for (int j = Screen.AllScreens.GetLowerBound(0); j <= Screen.AllScreens.GetUpperBound(0); j++)
            {
               // don't show a form for the primary screen!
               if (!Screen.AllScreens[j].Primary)
               {
                  ScreenSaver newScreen = new ScreenSaver(j);
                  // event handler to process non-primary screen actions.
                  newScreen.OnOtherScreenQuit += new OtherScreenQuit(DoOnOtherScreenQuit);

                  newScreen.Show();
                  // Kept so that KillScreenSaver can close these forms later.
                  otherScreens.Add(newScreen);
               }
            }
         }
      }

      /// <summary>
      /// The N key moves to the next camera when there is more than one; any other key, or N with a
      /// single camera, ends the saver.
      /// </summary>
      private void ScreenSaver_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
      {
         if (e.KeyCode == Keys.N)
         {
            if (userSettings.CamList.Count > 1)
            {
               PickNewCam();
               // Restarting the timer makes the automatic switch wait a full interval after the
               // manual one.
               timer2.Stop();
               timer2.Start();
            }
            else
            {
               KillScreenSaver();
            }
         }
         else
         {
            KillScreenSaver();
         }
      }

      /// <summary>
      /// The first move event only records the cursor position, since windows get one when they
      /// appear. Any later move to a different spot ends the saver.
      /// </summary>
      private void ScreenSaver_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
      {
         // Close the screen saver if the mouse moves.
         if (!initialMousePosition.IsEmpty)
         {
            // Point (0,0) counts as unset, so events at that spot only record the position.
            if (initialMousePosition != new Point(e.X, e.Y))
               KillScreenSaver();
         }

         initialMousePosition = new Point(e.X, e.Y);
      }

      private void ScreenSaver_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
      {
         KillScreenSaver();
      }

      /// <summary>
      /// On the primary form this shuts down every form and returns control to Main; on a secondary
      /// form it only asks the primary form to do so.
      /// </summary>
      private void KillScreenSaver()
      {
         if (debugWindow) return;

         // kill all windows.
         if (Screen.AllScreens[screenNumber].Primary)
         {
            // Secondary forms are closed first, each stopping its own capture thread, before the
            // primary form's thread and timers are stopped.
            if (otherScreens.Count > 0)
            {
               for (int j = 0; j < otherScreens.Count; j++)
               {
                  ScreenSaver thisScreen = (ScreenSaver)otherScreens[j];
                  thisScreen.KillOtherScreen();
               }
            }

            // Turn off the thread.
            capThread.QuitThread();

            // turn off the timers.
            timer1.Enabled = false;
            timer2.Enabled = false;

            // show the cursor again and close.
            Cursor.Show();
            // Closing the primary form makes Application.Run in Main return.
            this.Close();
         }
         else
         {
            // A secondary form does not close itself here; the primary form's handler calls
            // KillOtherScreen on it.
            if (OnOtherScreenQuit != null)
            {
               OnOtherScreenQuit();
            }
         }
      }

      /// <summary>
      /// Called by the primary form. It does not show the cursor again; the primary form does that
      /// once.
      /// </summary>
      public void KillOtherScreen()
      {
         // Turn off the thread.
         capThread.QuitThread();

         // turn off the timers.
         timer1.Enabled = false;
         timer2.Enabled = false;

         this.Close();
   }

      /// <summary>
      /// Only signals the capture thread; the frame arrives later through OnImageChange.
      /// </summary>
      private void PickNewCam()
      {
         capThread.SignalNewCam();
      }

      private void timer1_Tick(object sender, System.EventArgs e)
      {
         // The timer turns itself off so that each tick starts exactly one capture thread; the
         // hourly restart turns it back on.
         timer1.Enabled = false;

         // Signalled before the thread starts, so the first loop iteration already has a camera
         // request.
         PickNewCam();

         theCapThread = new Thread(new ThreadStart(capThread.ThreadEntry));
         theCapThread.Name = "CapThread";
         theCapThread.Start();

         // From now on Paint draws the frame buffer instead of the black splash text.
         capUp = true;
      }

      private void timer2_Tick(object sender, System.EventArgs e)
      {
         PickNewCam();
      }

      /// <summary>
      /// Handles OnImageChange: it draws the capture thread's current frame into the buffer tile
      /// for CurrentCam, then forces a repaint.
      /// </summary>
      private void HandleNewImage()
      {
         // Locks on the capture thread object while reading Img and CurrentCam.
         lock(capThread)
         {
            // render the image
            Graphics g = Graphics.FromImage(imageBuffer);
            // 4x4 mode: camera index i goes to column i % 4 and row i / 4. With the 800x600
            // buffer, tiles are 200x150, so camera 6 lands at (400, 150).
            if (userSettings.QuadquadMode)
            {
               int w = imageBuffer.Width / 4;
               int h = imageBuffer.Height / 4;
               
               Rectangle r = new Rectangle(0, 0, w, h);

               // An index outside 0 to 15 matches no case and is drawn in the top-left tile.
               switch (capThread.CurrentCam)
               {
                  case 0:
                     r.X = 0;
                     r.Y = 0;
                     break;
                  case 1:
                     r.X = w;
                     r.Y = 0;
                     break;
                  case 2:
                     r.X = w * 2;
                     r.Y = 0;
                     break;
                  case 3:
                     r.X = w * 3;
                     r.Y = 0;
                     break;
                  case 4:
                     r.X = 0;
                     r.Y = h;
                     break;
                  case 5:
                     r.X = w;
                     r.Y = h;
                     break;
                  case 6:
                     r.X = w * 2;
                     r.Y = h;
                     break;
                  case 7:
                     r.X = w * 3;
                     r.Y = h;
                     break;
                  case 8:
                     r.X = 0;
                     r.Y = h * 2;
                     break;
                  case 9:
                     r.X = w;
                     r.Y = h * 2;
                     break;
                  case 10:
                     r.X = w * 2;
                     r.Y = h * 2;
                     break;
                  case 11:
                     r.X = w * 3;
                     r.Y = h * 2;
                     break;
                  case 12:
                     r.X = 0;
                     r.Y = h * 3;
                     break;
                  case 13:
                     r.X = w;
                     r.Y = h * 3;
                     break;
                  case 14:
                     r.X = w * 2;
                     r.Y = h * 3;
                     break;
                  case 15:
                     r.X = w * 3;
                     r.Y = h * 3;
                     break;
               }

               g.DrawImage(capThread.Img, r);
            }
            else if (userSettings.QuadMode)
            {
               // 2x2 mode: 0 is top-left, 1 top-right, 2 bottom-left and 3 bottom-right. Any other
               // index stays top-left.
               Rectangle r = new Rectangle(0, 0, imageBuffer.Width / 2, imageBuffer.Height / 2);
               switch (capThread.CurrentCam)
               {
                  case 1:
                     r.X = imageBuffer.Width / 2;
                     break;
                  case 2:
                     r.Y = imageBuffer.Height / 2;
                     break;
                  case 3:
                     r.X = imageBuffer.Width / 2;
                     r.Y = imageBuffer.Height / 2;
                     break;
               }

               g.DrawImage(capThread.Img, r);
            }
            else
            {
               // Single-camera mode draws each frame over the whole buffer.
               g.DrawImage(capThread.Img, new Rectangle (0, 0, imageBuffer.Width, imageBuffer.Height));
            }
            g.Dispose();
         }

         // Update paints right away rather than waiting for the queue, and DoEvents then handles
         // pending messages.
         this.Invalidate();
         this.Update();
         System.Windows.Forms.Application.DoEvents();
      }

      private void ScreenSaver_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
      {
         // capUp is false until timer1 first fires, so until then only a black screen with a title
         // line is drawn.
         if (capUp)
         {
            try
            {
               e.Graphics.DrawImage(imageBuffer, this.ClientRectangle);
            }
            catch (Exception ex)
            {
               // If the buffer cannot be drawn, the descriptions and the notice are skipped for
               // this paint.
               return;
            }

            if (userSettings.DisplayDescription)
            {
               if (userSettings.QuadquadMode)
               {
                  // The division is done in integers before the result becomes float, so 1366 / 4
                  // gives 341 and not 341.5.
                  float w = this.ClientRectangle.Width / 4;
                  float h = this.ClientRectangle.Height / 4;

                  // Each label sits 5 px right of its cell's left edge, with its baseline area
                  // ending 5 px above the cell's bottom. This matches the tile order used in
                  // HandleNewImage.
                  e.Graphics.DrawString(capThread.GetQuadDescription(0), smallSmallFont, textBrush, 5, h - smallSmallFont.Height - 5);
                  e.Graphics.DrawString(capThread.GetQuadDescription(1), smallSmallFont, textBrush, w + 5, h - smallSmallFont.Height - 5);
                  e.Graphics.DrawString(capThread.GetQuadDescription(2), smallSmallFont, textBrush, (w * 2) + 5, h - smallSmallFont.Height - 5);
                  e.Graphics.DrawString(capThread.GetQuadDescription(3), smallSmallFont, textBrush, (w * 3) + 5, h - smallSmallFont.Height - 5);
                  e.Graphics.DrawString(capThread.GetQuadDescription(4), smallSmallFont, textBrush, 5, (h * 2) - smallSmallFont.Height - 5);
                  e.Graphics.DrawString(capThread.GetQuadDescription(5), smallSmallFont, textBrush, w + 5, (h * 2) - smallSmallFont.Height - 5);
                  e.Graphics.DrawString(capThread.GetQuadDescription(6), smallSmallFont, textBrush, (w * 2) + 5, (h * 2) - smallSmallFont.Height - 5);
                  e.Graphics.DrawString(capThread.GetQuadDescription(7), smallSmallFont, textBrush, (w * 3) + 5, (h * 2) - smallSmallFont.Height - 5);
                  e.Graphics.DrawString(capThread.GetQuadDescription(8), smallSmallFont, textBrush, 5, (h * 3) - smallSmallFont.Height - 5);
                  e.Graphics.DrawString(capThread.GetQuadDescription(9), smallSmallFont, textBrush, w + 5, (h * 3) - smallSmallFont.Height - 5);
                  e.Graphics.DrawString(capThread.GetQuadDescription(10), smallSmallFont, textBrush, (w * 2) + 5, (h * 3) - smallSmallFont.Height - 5);
                  e.Graphics.DrawString(capThread.GetQuadDescription(11), smallSmallFont, textBrush, (w * 3) + 5, (h * 3) - smallSmallFont.Height - 5);
                  e.Graphics.DrawString(capThread.GetQuadDescription(12), smallSmallFont, textBrush, 5, (h * 4) - smallSmallFont.Height - 5);
                  e.Graphics.DrawString(capThread.GetQuadDescription(13), smallSmallFont, textBrush, w + 5, (h * 4) - smallSmallFont.Height - 5);
                  e.Graphics.DrawString(capThread.GetQuadDescription(14), smallSmallFont, textBrush, (w * 2) + 5, (h * 4) - smallSmallFont.Height - 5);
                  e.Graphics.DrawString(capThread.GetQuadDescription(15), smallSmallFont, textBrush, (w * 3) + 5, (h * 4) - smallSmallFont.Height - 5);

               }
               else if (userSettings.QuadMode)
               {
                  // Labels use 10 px margins at the bottom-left of each half-screen quadrant, in
                  // the same 0 to 3 order as the quad tiles.
                  e.Graphics.DrawString(capThread.GetQuadDescription(0), smallFont, textBrush, 10, (this.ClientRectangle.Height/2) - smallFont.Height - 10);
                  e.Graphics.DrawString(capThread.GetQuadDescription(1), smallFont, textBrush, (this.ClientRectangle.Width/2) + 10, (this.ClientRectangle.Height/2) - smallFont.Height - 10);
                  e.Graphics.DrawString(capThread.GetQuadDescription(2), smallFont, textBrush, 10, this.ClientRectangle.Height - smallFont.Height - 10);
                  e.Graphics.DrawString(capThread.GetQuadDescription(3), smallFont, textBrush, (this.ClientRectangle.Width/2) + 10, this.ClientRectangle.Height - smallFont.Height - 10);

               }
               else
               {
                  e.Graphics.DrawString(capThread.GetQuadDescription(0), userSettings.TextFont, textBrush, 10, this.ClientRectangle.Height - userSettings.TextFont.Height - 10);
               }
            }
         }
         else
         {
            e.Graphics.FillRectangle(Brushes.Black, this.ClientRectangle);
            e.Graphics.DrawString("Renterix WebCamSaver - http://www.renterix.example/", userSettings.TextFont, textBrush, 10, this.ClientRectangle.Height - userSettings.TextFont.Height - 10);
         }

         // The notice text is drawn at the top-left over whatever else was painted.
         if (displayNag)
         {
            e.Graphics.DrawString(nagText, userSettings.TextFont, textBrush, 10, 10);
         }

         e.Graphics.Flush(System.Drawing.Drawing2D.FlushIntention.Flush);
      
         // Each paint raises the form back to the top so that other windows do not stay in front
         // of the saver.
         this.TopMost = true;
         this.BringToFront();
      }

      /// <summary>
      /// A new CaptureThread is built with the same settings and image handler. Setting timer1
      /// starts its thread about 200 ms later and asks for a new camera.
      /// </summary>
      private void timer3_Tick(object sender, System.EventArgs e)
      {
         // quit the cap thread every hour, and start a new one.
         capThread.QuitThread();
         capThread = new CaptureThread(ref userSettings, (int)(userSettings.RefreshScreenInterval * 1000), this);
         capThread.OnImageChange += new CaptureThread.NewImageHandler(HandleNewImage);
         timer1.Enabled = true;
      }

      /// <summary>
      /// Runs on the primary form when a secondary form reports input, and ends the whole saver
      /// from there.
      /// </summary>
      private void DoOnOtherScreenQuit()
      {
         KillScreenSaver();
      }
   }
}
