/*
 * Entry point of the screensaver, which picks display, configure or preview mode from the first
 * argument. Before that, it resets the cam list to defaults when the running file version is newer
 * than the stored CamListVersion. Display mode runs the master OneScreen only if a test web
 * request succeeds. After that it checks for an update at most once a week; without a connection
 * it can start an alternative screensaver instead. Exceptions reaching Main or the global handlers
 * are shown in ErrorDialog.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Net;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

namespace WebCamSaver
{
    static class Program
    {
        #region Private Enums
        private enum ScreenSaverMode
        {
            Display,
            Preview,
            Configure
        }
        #endregion
        #region Static Methods
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.SetCompatibleTextRenderingDefault(false);
            Application.EnableVisualStyles();
            Application.DoEvents();
            // Both handlers are removed again in the finally block at the end of Main.
            Application.ThreadException += new ThreadExceptionEventHandler(Application_ThreadException);
            AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);
            try
            {
                NewUserSettings settings = NewUserSettings.Settings;
                System.Diagnostics.FileVersionInfo fvi = System.Diagnostics.FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location);
                // The version is major plus minor / 100, so file version 3.7 gives 3.07 and 3.12
                // gives 3.12; this matches the two-digit minor sent in the update query.
                var version = fvi.FileMajorPart + fvi.FileMinorPart / 100.0f;
                // When the running file is newer, the stored list is cleared, LoadDefaults is
                // called, the new version is recorded and the settings are saved.
                if (version > settings.CamListVersion)
                {
                    settings.CamList.Clear();
                    settings.LoadDefaults();
                    settings.CamListVersion = version;
                    settings.SaveUserSettings();
                }
                ScreenSaverMode ssm = ScreenSaverMode.Display;
                var previewCaller = 0;
                if (args.Length > 0)
                {
                    try
                    {
                        // "/c" only has to match the first two characters after lower-casing and
                        // trimming, so "/c:1234" selects Configure. "/s" and "/p" must match
                        // exactly. A one-character argument makes Substring throw, and the catch
                        // below falls back to Display.
                        if (args[0].ToLower().Trim().Substring(0, 2) == "/c")
                        {
                            ssm = ScreenSaverMode.Configure;
                        }
                        else if (args[0].ToLower() == "/s")
                        {
                            ssm = ScreenSaverMode.Display;
                        }
                        else if (args[0].ToLower() == "/p")
                        {
                            ssm = ScreenSaverMode.Preview;
                            if (args.Length > 1)
                            {
                                try
                                {
                                    // The second argument is the preview window handle, for
                                    // example "/p 1234"; a non-numeric value leaves 0, and no
                                    // preview is drawn.
                                    previewCaller = Convert.ToInt32(args[1]);
                                }
                                catch
                                {
                                    previewCaller = 0;
                                }
                            }
                        }
                    }
                    catch (Exception)
                    {
                        ssm = ScreenSaverMode.Display;
                    }
                }
                switch (ssm)
                {
                    case ScreenSaverMode.Display:
                        {
                            if (IsInternetUp())
                            {
                                // The flag is cleared before Reload, so the reload runs with it
                                // off.
                                NewUserSettings.Settings.LoadDisabledCams = false;
                                NewUserSettings.Settings.Reload();
                                // Application.Run blocks until the master form closes; the master
                                // opens the other screens itself.
                                for (int i = Screen.AllScreens.GetLowerBound(0); i <= Screen.AllScreens.GetUpperBound(0); i++)
                                {
                                    if (Screen.AllScreens[i].Primary)
                                    {
                                        Application.Run(new OneScreen(i, true));
                                    }
                                }

                                #region check for update
                                // Runs after the screensaver has closed, and only when UpdateDate
                                // has passed. InstanceId is created once, then reused and sent as
                                // 32 hex digits. The minor part is padded to two digits, for
                                // example 3.7 is sent as 3.07. Any non-empty reply is offered as
                                // the download link. The new date is saved whether or not the
                                // request succeeds.
                                if (DateTime.UtcNow >= settings.UpdateDate)
                                {
                                    if (settings.InstanceId == Guid.Empty)
                                    {
                                        settings.InstanceId = Guid.NewGuid();
                                    }
                                    settings.UpdateDate = DateTime.UtcNow.AddDays(7);
                                    string url = null;
                                    try
                                    {
                                        using (WebClient wc = new WebClient())
                                        {
                                            url = wc.DownloadString(String.Format(CultureInfo.InvariantCulture,
                                                                                  "https://webcamsaver.example/Home/UpdateCheck?product=webcamsaver&version={0}.{1:00}&instance={2}",
                                                                                  fvi.FileMajorPart,
                                                                                  fvi.FileMinorPart,
                                                                                  settings.InstanceId.ToString("N")));
                                        }
                                    }
                                    catch (WebException)
                                    {
                                        // no answer from the update server: check again next week
                                    }
                                    if (!String.IsNullOrEmpty(url))
                                    {
                                        if (MessageBox.Show("An update to Renterix WebCamSaver is available. Would you like to download now?",
                                                            "Renterix WebCamSaver Update Available",
                                                            MessageBoxButtons.YesNo,
                                                            MessageBoxIcon.Question)
                                            == DialogResult.Yes)
                                        {
                                            Utils.OpenUrl(url);
                                        }
                                    }
                                    settings.SaveUserSettings();
                                }
                                #endregion
                            }
                            else
                            {
                                #region call alternitive
                                try
                                {
                                    if (settings.DisplayAlternative)
                                    {
                                        // WaitForExit keeps this process running until the
                                        // alternative screensaver exits.
                                        Process p = Process.Start(settings.AlternativePath, "/s");
                                        p.WaitForExit();
                                    }
                                }
                                catch (Exception)
                                {
                                    // we tried -- give up!
                                }
                                #endregion
                            }
                            break;
                        }
                    case ScreenSaverMode.Configure:
                        {
                            Application.Run(new NewSettings());
                            break;
                        }
                    case ScreenSaverMode.Preview:
                        {
                            // Without a usable window handle, preview mode exits at once.
                            if (previewCaller != 0)
                            {
                                Preview p = new Preview(previewCaller);
                                p.RunPreview();
                            }
                            break;
                        }
                }
            }
            catch (Exception ex)
            {
                ExceptionDialog(ex);
            }
            finally
            {
                Application.ThreadException -= new ThreadExceptionEventHandler(Application_ThreadException);
                AppDomain.CurrentDomain.UnhandledException -= new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);
            }
        }

        /// <summary>
        /// Reports a connection when a stream to a fixed site can be opened and closed; any
        /// exception counts as no connection.
        /// </summary>
        private static bool IsInternetUp()
        {
            bool internetUp = false;
            Stream s = null;
            try
            {
                using (WebClient wc = new WebClient())
                {
                    s = wc.OpenRead("https://www.google.com/");
                    s.Close();
                    // Cleared after closing so the finally block closes the stream only when an
                    // exception came after OpenRead succeeded.
                    s = null;
                }
                internetUp = true;
            }
            catch (Exception)
            {
                internetUp = false;
            }
            finally
            {
                if (s != null)
                {
                    s.Close();
                }
            }
            return internetUp;
        }
        #region Exception handlers
        static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            if (e.ExceptionObject is Exception)
            {
                ExceptionDialog(e.ExceptionObject as Exception);
            }
        }

        static void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
        {
            ExceptionDialog(e.Exception);
        }

        /// <summary>
        /// Errors raised while showing the dialog are swallowed, so an exception handler never
        /// throws in turn.
        /// </summary>
        private static void ExceptionDialog(Exception ex)
        {
            try
            {
                using (ErrorDialog errorDialog = new ErrorDialog(ex))
                {
                    errorDialog.ShowDialog();
                }
            }
            catch
            {
                // ignore any exceptions
            }
        }
        #endregion
        #endregion
    }
}
