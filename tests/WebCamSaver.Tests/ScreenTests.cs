/*
 * Runs the two screen-saver windows against a LocalServer and reads their private drawing state by
 * reflection. The quad test lists a static cam, a VB cam and a cam whose picture is never served.
 * It shows a OneScreen, then polls the private buffer until every quarter holds a red or blue
 * picture with lime text and the missing cam is in the bad list. The hourly test shows a
 * ScreenSaver, swaps the served picture and fires timer3_Tick to see the new picture drawn. Each
 * finally block stops capture before disposing the window.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Threading;
using Xunit;

namespace WebCamSaver.Tests
{
    public class ScreenTests
    {
        /// <summary>
        /// GetField returns null for an unknown name, so a misspelt field fails here with a
        /// NullReferenceException. A wrong T fails with an InvalidCastException.
        /// </summary>
        private static T Field<T>(object target, string name)
        {
            return (T)target.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(target);
        }

        [Fact]
        public void QuadScreenDrawsEachCamWithItsDescriptionAndPutsAsideACamWithNoPicture()
        {
            using (new TestHome())
            using (var server = new LocalServer())
            {
                server.Add("/red.png", "image/png", LocalServer.Picture(Color.Red));
                // A VB camera page names the camera's address; its picture is under that.
                server.Add("/blue.html", "text/html", System.Text.Encoding.ASCII.GetBytes(
                    "<applet code=\"LiveApplet.class\"><param name=url value=\"" + server.Url("/") + "\"></applet>"));
                server.Add("/-wvhttp-01-/GetOneShot", "image/png", LocalServer.Picture(Color.Blue));
                var settings = NewUserSettings.Settings;
                // Clearing the list leaves only the three cams added below, so every tile must
                // show one of them.
                settings.CamList.Clear();
                settings.CamList.Add(new WebCam("Red", server.Url("/red.png"), WebCam.WebCamType.WebCamTypeStatic));
                settings.CamList.Add(new WebCam("Blue", server.Url("/blue.html"), WebCam.WebCamType.WebCamTypeVB));
                // /gone.png is never added to the server, so this cam never yields a picture.
                var noPicture = new WebCam("Gone", server.Url("/gone.png"), WebCam.WebCamType.WebCamTypeStatic);
                settings.CamList.Add(noPicture);
                settings.QuadMode = true;
                // Time-zone limits and time-zone text are turned off, so the only text drawn is
                // the description. It is drawn in lime, so the check below can find it by colour
                // alone.
                settings.LimitByTimeZone = false;
                settings.DisplayTimeZone = false;
                settings.TextColor = Color.Lime;
                settings.RefreshScreenInterval = 0.25;
                // A new cam on every pass, so each tile soon tries every cam.
                settings.ChangeCamInterval = 0;

                var screen = new OneScreen(0, true);
                try
                {
                    screen.Show();
                    // These are the screen's live objects, so each poll below sees what has been
                    // drawn since.
                    var buffer = Field<Bitmap>(screen, "_buffer");
                    var bufferLock = Field<object>(screen, "_bufferLock");
                    var badWebCams = Field<List<WebCam>>(screen, "_badWebCams");
                    int width = buffer.Width / 2, height = buffer.Height / 2;
                    // Tile i is in column i % 2 and row i / 2. With an 800x600 buffer, tile 3 is
                    // the rectangle at (400, 300), 400 wide and 300 high.
                    var tiles = Enumerable.Range(0, 4).Select(i => new Rectangle(i % 2 * width, i / 2 * height, width, height)).ToList();

                    Ui.WaitFor(() =>
                    {
                        lock (bufferLock)
                        {
                            return badWebCams.Contains(noPicture) && tiles.All(t =>
                            {
                                // The point is centred across the tile and a quarter of the way
                                // down, inside the picture and above the lower half, where the
                                // description is looked for. For tile 0 of an 800x600 buffer it is
                                // (200, 75).
                                Color centre = buffer.GetPixel(t.X + t.Width / 2, t.Y + t.Height / 4);
                                // Either colour passes because, with a new cam on every pass, a
                                // tile can show the red cam or the blue cam. It must never stay
                                // blank while the missing cam is tried.
                                return (centre.ToArgb() == Color.Red.ToArgb() || centre.ToArgb() == Color.Blue.ToArgb())
                                    && HasColor(buffer, new Rectangle(t.X, t.Y + t.Height / 2, t.Width, t.Height / 2), Color.Lime);
                            });
                        }
                    });
                    // Cams that did serve a picture must not be put aside along with the missing
                    // one.
                    Assert.DoesNotContain(settings.CamList[0], badWebCams);
                    Assert.DoesNotContain(settings.CamList[1], badWebCams);
                }
                finally
                {
                    // The capture threads outlive the form; end them before the next test.
                    foreach (object info in Field<Array>(screen, "_captureInfos"))
                        info.GetType().GetProperty("CaptureUntil").SetValue(info, DateTime.MinValue);
                    screen.Dispose();
                    // The pause gives the capture threads time to reach their past end time before
                    // another test begins.
                    Thread.Sleep(1000);
                }
            }
        }

        [Fact]
        public void TheOlderSaverStartsItsCaptureAgainEveryHour()
        {
            using (new TestHome())
            using (var server = new LocalServer())
            {
                server.Add("/cam.png", "image/png", LocalServer.Picture(Color.Red));
                var settings = NewUserSettings.Settings;
                settings.CamList.Clear();
                settings.CamList.Add(new WebCam("Cam", server.Url("/cam.png"), WebCam.WebCamType.WebCamTypeStatic));
                settings.QuadMode = false;
                settings.SaveUserSettings();

                var saver = new ScreenSaver(0);
                try
                {
                    saver.Show();
                    var buffer = Field<Bitmap>(saver, "imageBuffer");
                    // The centre pixel of the saver's imageBuffer shows which picture is drawn.
                    Func<Color, bool> shows = color => buffer.GetPixel(buffer.Width / 2, buffer.Height / 2).ToArgb() == color.ToArgb();
                    Ui.WaitFor(() => shows(Color.Red));
                    // A static cam is fetched again only after two minutes, unless capture starts anew.
                    server.Add("/cam.png", "image/png", LocalServer.Picture(Color.Blue));
                    // The private timer3_Tick handler is called directly with a null sender, in
                    // place of the hourly timer, so capture starts anew and fetches the blue
                    // picture at once.
                    typeof(ScreenSaver).GetMethod("timer3_Tick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(saver, new object[] { null, EventArgs.Empty });
                    Ui.WaitFor(() => shows(Color.Blue));
                }
                finally
                {
                    // KillScreenSaver is private and is called before Dispose.
                    typeof(ScreenSaver).GetMethod("KillScreenSaver", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(saver, null);
                    saver.Dispose();
                }
            }
        }

        /// <summary>
        /// Only every second pixel on every second row is checked, a quarter of the area. A
        /// one-pixel line on odd rows or columns only would be missed. An empty area returns false.
        /// </summary>
        private static bool HasColor(Bitmap bitmap, Rectangle area, Color color)
        {
            for (int y = area.Top; y < area.Bottom; y += 2)
                for (int x = area.Left; x < area.Right; x += 2)
                    if (bitmap.GetPixel(x, y).ToArgb() == color.ToArgb())
                        return true;
            return false;
        }
    }
}
