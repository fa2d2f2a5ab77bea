/*
 * Round-trips settings through the settings file inside a TestHome. Values are set and saved, then
 * read back after TestHome.Restart yields a fresh NewUserSettings.Settings. The second test saves
 * an edited list under an old cam-list version and runs Program.Main with /p. After another
 * restart it expects the bundled list and version 3.05.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using Xunit;

namespace WebCamSaver.Tests
{
    public class SettingsFileTests
    {
        [Fact]
        public void SettingsSurviveARestart()
        {
            using (var home = new TestHome())
            {
                var settings = NewUserSettings.Settings;
                settings.ChangeCamInterval = 5;
                settings.RefreshScreenInterval = 0.5;
                // Only the font name that results is compared, not the generic family, since the
                // name GenericSerif resolves to differs between machines.
                settings.TextFont = new Font(FontFamily.GenericSerif, 20f, FontStyle.Bold);
                settings.TextColor = Color.FromArgb(255, 10, 20, 30);
                // An alpha of 128 checks that the outline colour keeps its transparency through
                // the file.
                settings.TextOutlineColor = Color.FromArgb(128, 40, 50, 60);
                settings.TzLimitStart = new DateTime(2000, 1, 1, 22, 30, 0);
                // The end is earlier than the start, a window across midnight. Only the time of
                // day is asserted after loading.
                settings.TzLimitEnd = new DateTime(2000, 1, 1, 5, 15, 0);
                settings.AutoUpdate = false;
                settings.ProxyUser = "proxy-user";
                settings.ProxyPass = "proxy-secret";
                settings.SaveUserSettings();
                Assert.DoesNotContain("proxy-secret", File.ReadAllText(home.SettingsFile));

                TestHome.Restart();
                var loaded = NewUserSettings.Settings;
                // NotSame proves that Restart gives a new object, so the values below come from
                // the file.
                Assert.NotSame(settings, loaded);
                Assert.Equal(5, loaded.ChangeCamInterval);
                Assert.Equal(0.5, loaded.RefreshScreenInterval);
                Assert.Equal(settings.TextFont.Name, loaded.TextFont.Name);
                Assert.Equal(20f, loaded.TextFont.SizeInPoints);
                Assert.Equal(FontStyle.Bold, loaded.TextFont.Style);
                Assert.Equal(settings.TextColor.ToArgb(), loaded.TextColor.ToArgb());
                Assert.Equal(settings.TextOutlineColor.ToArgb(), loaded.TextOutlineColor.ToArgb());
                Assert.Equal(new TimeSpan(22, 30, 0), loaded.TzLimitStart.TimeOfDay);
                Assert.Equal(new TimeSpan(5, 15, 0), loaded.TzLimitEnd.TimeOfDay);
                Assert.False(loaded.AutoUpdate);
                Assert.Equal("proxy-user", loaded.ProxyUser);
                Assert.Equal("proxy-secret", loaded.ProxyPass);
            }
        }

        [Fact]
        public void ANewerVersionReplacesAnEditedListWithTheBundledOne()
        {
            using (new TestHome())
            {
                var settings = NewUserSettings.Settings;
                // The bundled list is captured from the fresh home's defaults. It is sorted
                // because the order is not part of the check.
                var bundled = settings.CamList.Cast<WebCam>().Select(c => c.Url).OrderBy(u => u).ToArray();
                settings.CamList.Clear();
                settings.CamList.Add(new WebCam("Mine", "http://mine.cams.example/", WebCam.WebCamType.WebCamTypeStatic));
                // 1.0 is below the expected 3.05, so Main should count the saved list as outdated.
                settings.CamListVersion = 1.0f;
                settings.SaveUserSettings();
                TestHome.Restart();

                // No preview window handle, so Main only does its start-up work.
                typeof(NewUserSettings).Assembly.GetType("WebCamSaver.Program")
                    .GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static)
                    .Invoke(null, new object[] { new[] { "/p" } });

                // A second restart rereads what Main saved, instead of any object still held in
                // memory.
                TestHome.Restart();
                Assert.Equal(bundled, NewUserSettings.Settings.CamList.Cast<WebCam>().Select(c => c.Url).OrderBy(u => u).ToArray());
                Assert.Equal(3.05f, NewUserSettings.Settings.CamListVersion);
            }
        }
    }
}
