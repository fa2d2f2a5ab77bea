/*
 * Supplies shared test support. TestHome gives each test a fresh settings folder and drops the
 * loaded settings. LocalServer answers fixed HTTP requests on the loopback address, and Ui finds
 * controls by name, clicks them, and acts on forms that show later, modal ones included. The
 * assembly attribute turns off parallel runs because these helpers change state the whole process
 * shares: environment variables, the static settings and the UI thread's open forms.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace WebCamSaver.Tests
{
    /// <summary>
    /// Points LocalApplicationData (and ApplicationData) at a new folder and starts the settings
    /// afresh, as a new run of the program would.
    /// </summary>
    internal sealed class TestHome : IDisposable
    {
        /// <summary>
        /// A new Guid in "N" form (32 hex digits, no dashes) gives each TestHome its own folder, so
        /// no test sees another's files.
        /// </summary>
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "wcs-test-" + Guid.NewGuid().ToString("N"));

        public TestHome()
        {
            // Where the special folders are read from these variables, as on Unix-like systems,
            // LocalApplicationData and ApplicationData now fall inside _dir.
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(_dir, "local"));
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(_dir, "roaming"));
            // This runs after the variables are set, so the next settings load reads from the new
            // folder.
            Restart();
        }

        public string SettingsFile
        {
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Renterix Software\\Renterix WebCamSaver\\WebCamSaver.xml"); }
        }

        /// <summary>Drops the loaded settings, so the next use reads the file again.</summary>
        public static void Restart()
        {
            // Clears the private static field by reflection. It throws NullReferenceException if
            // that field is ever renamed.
            typeof(NewUserSettings).GetField("_settings", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        }

        public void Dispose()
        {
            // The settings are dropped before the folder is deleted, so no later test keeps
            // settings loaded from a folder that no longer exists. Only IOException is swallowed,
            // so a failed cleanup of that kind does not fail the test.
            Restart();
            try { Directory.Delete(_dir, true); } catch (IOException) { }
        }
    }

    /// <summary>Serves fixed answers on 127.0.0.1; any other path gets 404.</summary>
    internal sealed class LocalServer : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();
        private readonly Dictionary<string, KeyValuePair<string, byte[]>> _content = new Dictionary<string, KeyValuePair<string, byte[]>>();

        public LocalServer()
        {
            // Binding port 0 lets the system pick a free port. The probe is stopped so that
            // HttpListener can bind that port.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            Port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            // The prefix needs its trailing slash, and requests only match when they are made to
            // host 127.0.0.1.
            _listener.Prefixes.Add("http://127.0.0.1:" + Port + "/");
            _listener.Start();
            // As a background thread it does not keep the test process alive after the run.
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public int Port { get; private set; }

        public string Url(string path) { return "http://127.0.0.1:" + Port + path; }

        public void Add(string path, string contentType, byte[] body)
        {
            // The lock is needed because Serve reads the table from its own thread. Adding a path
            // a second time replaces its answer.
            lock (_content) _content[path] = new KeyValuePair<string, byte[]>(contentType, body);
        }

        /// <summary>
        /// Makes a 64x48 PNG in a single colour, so tests can tell served pictures apart by colour.
        /// </summary>
        public static byte[] Picture(Color color)
        {
            using (var bitmap = new Bitmap(64, 48))
            using (var g = Graphics.FromImage(bitmap))
            using (var ms = new MemoryStream())
            {
                g.Clear(color);
                bitmap.Save(ms, ImageFormat.Png);
                return ms.ToArray();
            }
        }

        private void Serve()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                // GetContext throws once Dispose closes the listener, and the catch ends the
                // thread.
                try { context = _listener.GetContext(); } catch { return; }
                KeyValuePair<string, byte[]> answer;
                bool found;
                // Lookup is by AbsolutePath, so a query string is ignored: "/cam.png?t=1" gets the
                // answer added for "/cam.png".
                lock (_content) found = _content.TryGetValue(context.Request.Url.AbsolutePath, out answer);
                context.Response.StatusCode = found ? 200 : 404;
                if (found)
                {
                    context.Response.ContentType = answer.Key;
                    context.Response.OutputStream.Write(answer.Value, 0, answer.Value.Length);
                }
                // Closing the response sends it. Until then the client keeps waiting.
                context.Response.Close();
            }
        }

        public void Dispose() { _listener.Close(); }
    }

    /// <summary>Drives forms as a user would, modal ones included.</summary>
    internal static class Ui
    {
        public static T Find<T>(Control parent, string name) where T : Control
        {
            // Searches nested controls too. Single throws when the name matches none or more than
            // one control.
            return (T)parent.Controls.Find(name, true).Single();
        }

        public static void Click(Control parent, string name)
        {
            Find<Button>(parent, name).PerformClick();
        }

        /// <summary>
        /// Runs act on the next shown form that match accepts, from a timer on this thread, so it
        /// also runs inside a modal loop. The returned action rethrows what act threw, and fails
        /// if no such form showed.
        /// </summary>
        public static Action When(Func<Form, bool> match, Action<Form> act)
        {
            Exception error = null;
            bool done = false;
            // A Windows Forms timer ticks on this thread's message loop, so it also fires inside
            // ShowDialog or MessageBox.Show. It looks for the form every 100 ms.
            var timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += delegate
            {
                // OpenForms is in opening order, so LastOrDefault takes the newest matching form.
                // A form not yet visible is skipped until a later tick.
                Form form = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible && match(f));
                if (form == null) return;
                // The timer is stopped before act runs, so act runs once even when it pumps
                // messages itself, for example by opening a modal box.
                timer.Stop();
                try { act(form); }
                catch (Exception ex) { error = ex; form.Close(); }
                done = true;
            };
            timer.Start();
            return delegate
            {
                // Disposed so that the timer cannot fire in a later test.
                timer.Dispose();
                // TargetSite names the method that threw; the original exception is kept as the
                // inner one.
                if (error != null) throw new Exception("In " + error.TargetSite + ": " + error.Message, error);
                Assert.True(done, "the expected form did not show");
            };
        }

        /// <summary>The text of a message box shown by MessageBox.Show.</summary>
        public static string MessageText(Form box)
        {
            // Reads a private field of the message box form by reflection. This ties the helper to
            // the WinForms implementation that has that field.
            return (string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box);
        }

        public static bool IsMessageBox(Form form)
        {
            // The message box form is matched by type name because its type is not public.
            return form.GetType().Name == "MessageBoxForm";
        }

        /// <summary>Handles messages until the condition holds, failing after ten seconds.</summary>
        public static void WaitFor(Func<bool> condition)
        {
            DateTime giveUp = DateTime.Now.AddSeconds(10);
            while (!condition())
            {
                Assert.True(DateTime.Now < giveUp, "timed out");
                // DoEvents runs pending messages and timer ticks, so work that finishes on the UI
                // thread can update the controls being waited on.
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }
    }
}
