/*
 * Checks the saver's time and cam rules: whether a cam's time-zone offset falls inside an allowed
 * window, including windows that wrap past midnight and a machine set to Sydney time, the one-hour
 * capture end, the order of addresses GetMoreInfoUrl prefers, and how a VB cam page gives its
 * picture address. The last two tests serve pages from a LocalServer inside a TestHome scope and
 * drive WebCam.GetImageUrl and CaptureThread.ParseAndGetImage from start to finish. Private
 * members are reached by reflection.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Text;
using Xunit;

namespace WebCamSaver.Tests
{
    public class RulesTests
    {
        /// <summary>
        /// Only the hour varies and the rest of the value is fixed, so the asserts below depend on
        /// the hour alone.
        /// </summary>
        private static DateTime At(int hour)
        {
            return new DateTime(1973, 8, 10, hour, 0, 0);
        }

        [Fact]
        public void TimeZoneRangeWithinADayAndAcrossMidnight()
        {
            // An offset that puts the cam's clock at 12:xx, or 13:xx where this machine adds
            // daylight saving time.
            float noon = 12 - DateTime.UtcNow.Hour;
            // With UTC hour 9, noon is 3 and the cam reads 12:xx, which lies inside 11 to 15.
            Assert.True(TimeZoneStuff.IsTzInRange(noon, At(11), At(15)));
            // Neither 12 nor 13 falls between 16 and 20.
            Assert.False(TimeZoneStuff.IsTzInRange(noon, At(16), At(20)));
            // The start is later than the end, so the window wraps past midnight, from 22 through
            // to 15 the next day, and it covers 12 and 13.
            Assert.True(TimeZoneStuff.IsTzInRange(noon, At(22), At(15)));
            // This window also wraps but stops at 6, so a cam at 12 or 13 falls outside it.
            Assert.False(TimeZoneStuff.IsTzInRange(noon, At(22), At(6)));
        }

        [Fact]
        public void TheCamClockCountsDaylightSavingTimeSouthOfTheEquator()
        {
            // Sydney's daylight saving time runs from October into April; offset 10 is its
            // standard time, so the cam's clock reads this machine's clock all year.
            string tz = Environment.GetEnvironmentVariable("TZ");
            Environment.SetEnvironmentVariable("TZ", "Australia/Sydney");
            // Clearing the cached zone data lets DateTime.Now and TimeZoneInfo.Local pick up the
            // new TZ value instead of the zone read earlier.
            TimeZoneInfo.ClearCachedData();
            try
            {
                DateTime now = DateTime.Now;
                // The 40-minute window around local time passes only if offset 10 plus any
                // daylight saving time in force matches Sydney's clock in either season.
                Assert.True(TimeZoneStuff.IsTzInRange(10, now.AddMinutes(-20), now.AddMinutes(20)));
            }
            finally
            {
                // tz may be null, and setting null removes the variable again. Clearing the cache
                // a second time lets later tests see the machine's own zone.
                Environment.SetEnvironmentVariable("TZ", tz);
                TimeZoneInfo.ClearCachedData();
            }
        }

        [Fact]
        public void CaptureEndsAfterOneHourWhereTheSystemCannotTell()
        {
            using (new TestHome())
            using (var screen = new OneScreen(0, true))
            {
                var start = new DateTime(2026, 1, 2, 10, 0, 0);
                // GetEndTime is private and is called by reflection with the start time. The test
                // expects exactly one hour added.
                var end = (DateTime)typeof(OneScreen).GetMethod("GetEndTime", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(screen, new object[] { start });
                Assert.Equal(start.AddHours(1), end);
            }
        }

        [Fact]
        public void MoreInfoPrefersTheDirectoryIdThenThePageThenThePicture()
        {
            // With DirectoryId 42 the link is the directory's page, so the address ends in
            // Cam.aspx?id=42.
            var cam = new WebCam("Cam", "http://page.cams.example/", WebCam.WebCamType.WebCamTypeVB) { ImageUrl = "http://page.cams.example/shot.jpg", DirectoryId = 42 };
            Assert.EndsWith("Cam.aspx?id=42", cam.GetMoreInfoUrl());
            // -1 counts as no directory id, so the page Url is used next.
            cam.DirectoryId = -1;
            Assert.Equal("http://page.cams.example/", cam.GetMoreInfoUrl());
            // With an empty page Url, the picture address is the last fallback.
            cam.Url = "";
            Assert.Equal("http://page.cams.example/shot.jpg", cam.GetMoreInfoUrl());
        }

        [Fact]
        public void TheVbPictureAddressComesFromTheCamPage()
        {
            using (new TestHome())
            using (var server = new LocalServer())
            {
                // Upper-case tags and attributes must still match, and the host keeps its own
                // casing when /-wvhttp-01-/GetOneShot is appended.
                server.Add("/live.html", "text/html", Encoding.ASCII.GetBytes(
                    "<html><APPLET CODE=\"LiveApplet.class\"><PARAM NAME=URL VALUE=\"HTTP://Cam.Example:8080\"></APPLET></html>"));
                server.Add("/plain.html", "text/html", Encoding.ASCII.GetBytes("<html><img src=\"http://cam.example/a.jpg\"></html>"));

                Assert.Equal("HTTP://Cam.Example:8080/-wvhttp-01-/GetOneShot",
                    WebCam.GetImageUrl(server.Url("/live.html"), null, WebCam.WebCamType.WebCamTypeVB, false));
                // A page with no applet URL parameter yields no address, and the call throws
                // instead of returning one.
                Assert.Throws<InvalidOperationException>(() =>
                    WebCam.GetImageUrl(server.Url("/plain.html"), null, WebCam.WebCamType.WebCamTypeVB, false));
            }
        }

        [Fact]
        public void ACamLookupGetsThePictureNamedOnTheCamPage()
        {
            using (new TestHome())
            using (var server = new LocalServer())
            {
                // The applet parameter points back at this server's /lobby, so the GetOneShot
                // request below is served locally.
                server.Add("/live.html", "text/html", Encoding.ASCII.GetBytes(
                    "<applet code=\"LiveApplet.class\"><param name=url value=\"" + server.Url("/lobby") + "\"></applet>"));
                server.Add("/lobby/-wvhttp-01-/GetOneShot", "image/png", LocalServer.Picture(Color.Red));
                NewUserSettings settings = NewUserSettings.Settings;
                var lookup = new CaptureThread(ref settings);
                lookup.ParseAndGetImage(server.Url("/live.html"), WebCam.WebCamType.WebCamTypeVB);
                Assert.True(lookup.ImgAvailable);
                // A picture fetched this way is labelled "Cam Lookup" in quad position 0.
                Assert.Equal("Cam Lookup", lookup.GetQuadDescription(0));
                // The centre of the served picture is red, so pixel (1,1) shows that the fetched
                // bitmap is the served picture.
                Assert.Equal(Color.Red.ToArgb(), ((Bitmap)lookup.Img).GetPixel(1, 1).ToArgb());
                lookup.FreeImage();
            }
        }
    }
}
