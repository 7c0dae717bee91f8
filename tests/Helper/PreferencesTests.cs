/*
 * Exercises the settings layer through its view models. Each test points the per-user folder at a
 * temporary folder and deletes the settings file. It then applies values through a view model
 * command and builds a new PersistenceManager, which shows that the values came back from the file
 * rather than from memory. The updater's proxy argument is built by WebProxyManager from the same
 * persisted settings.
 */
using System;
using System.IO;
using V5LiteHelper.Preferences;
using Xunit;

namespace V5Lite.Tests.Helper
{
    // One class, so the tests that share the settings file run one after another.
    public class PreferencesTests
    {
        // The per-user folder is moved into a test folder (Mono reads it from XDG_DATA_HOME), and each test starts with no settings file.
        private static readonly string Folder = Path.Combine(Path.GetTempPath(), "V5LiteHelperTests");
        private static readonly string SettingFile = Path.Combine(Folder, "V-CUBE", "V5Lite", "Log", "HelperSetting.conf");

        /// <summary>
        /// XDG_DATA_HOME must be set before the manager is built, since the file path comes from
        /// the per-user folder. Deleting the file first makes each test begin from the defaults.
        /// </summary>
        private static PersistenceManager Fresh()
        {
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Folder);
            if (File.Exists(SettingFile))
            {
                File.Delete(SettingFile);
            }
            return new PersistenceManager();
        }

        private static string ProxyArgument(PersistenceManager persistenceManager)
        {
            // Builds the command-line proxy text handed to the updater from whatever the manager
            // holds at the moment of the call.
            return new WebProxyManager(persistenceManager).GetWyUpdateInfo().GetProxyCommandArgument();
        }

        [Fact]
        public void FirstGuidanceShowsUntilCleared()
        {
            // The manager from Fresh writes the flag, and a second manager over the same file
            // reads it back as false. A fresh start after deletion returns to the default, true.
            Fresh().SetShowFirstGuidance(false);
            Assert.False(new PersistenceManager().ShowFirstGuidance());
            Assert.True(Fresh().ShowFirstGuidance());
        }

        [Fact]
        public void ServerUrlIsSetAndReset()
        {
            var persistenceManager = Fresh();
            var vm = new ServerPreferenceVM(persistenceManager);
            Assert.Equal("https://meeting-server.example", vm.ServerURL);
            // With nothing stored, the view model shows a default URL while the manager itself has
            // no value.
            Assert.False(persistenceManager.GetServerURL().HasValue);

            vm.ServerURL = "https://server.example/a?b=c";
            vm.ApplyServerURLCommand.Execute(null);
            // A new view model over the same manager shows the applied URL, query string included.
            Assert.Equal("https://server.example/a?b=c", new ServerPreferenceVM(persistenceManager).ServerURL);

            vm.ResetServerURLCommand.Execute(null);
            // Reset clears the stored value, so even a manager built anew from the file falls back
            // to the default.
            Assert.Equal("https://meeting-server.example", new ServerPreferenceVM(new PersistenceManager()).ServerURL);
        }

        [Fact]
        public void NetworkSettingsAreSavedAndThePasswordStoredProtected()
        {
            var persistenceManager = Fresh();
            var vm = new NetworkPreferenceVM(persistenceManager);
            vm.UseTCP = true;
            vm.UseProxySetting = true;
            vm.IsSecure = true;
            vm.ServerName = "proxy.example";
            vm.PortNumber = "8080";
            vm.UsePasswordAuthentication = true;
            // The user name and password contain quotes and backslashes so that both the round
            // trip and the escaping in the proxy argument are tested.
            vm.UserName = "us\"er";
            vm.Password = "p\\\"w\\";
            vm.ApplyNetworkSettingCommand.Execute(null);

            var read = new NetworkPreferenceVM(new PersistenceManager());
            Assert.True(read.UseTCP && read.UseProxySetting && read.IsSecure && read.UsePasswordAuthentication);
            Assert.Equal("proxy.example", read.ServerName);
            Assert.Equal("8080", read.PortNumber);
            Assert.Equal("us\"er", read.UserName);
            Assert.Equal("p\\\"w\\", read.Password);
            // The raw file must not contain the password text.
            Assert.DoesNotContain("p\\\"w", File.ReadAllText(SettingFile));

            // Quotes are escaped, and backslashes before a quote or the closing quote are doubled.
            Assert.Equal("-proxy:\"http://proxy.example:8080/\" -proxyu:\"us\\\"er\" -proxyp:\"p\\\\\\\"w\\\\\"", ProxyArgument(persistenceManager));
        }

        [Fact]
        public void UpdaterProxyArgumentFollowsTheProxySettings()
        {
            var persistenceManager = Fresh();
            // A fresh file has no proxy, so the argument is empty.
            Assert.Equal("", ProxyArgument(persistenceManager));

            var vm = new NetworkPreferenceVM(persistenceManager);
            vm.UseProxySetting = true;
            // The expected URL has a single slash after the port, so the trailing slash on the
            // server name is not carried into it.
            vm.ServerName = "proxy.example/";
            vm.PortNumber = "3128";
            vm.UserName = "user";
            vm.Password = "secret";
            vm.ApplyNetworkSettingCommand.Execute(null);
            // Without password authentication the user and password are left out.
            Assert.Equal("-proxy:\"http://proxy.example:3128/\"  ", ProxyArgument(persistenceManager));

            vm.UseProxySetting = false;
            vm.ApplyNetworkSettingCommand.Execute(null);
            Assert.Equal("", ProxyArgument(persistenceManager));
        }

        [Fact]
        public void BandWidthSelectionsAreSaved()
        {
            var persistenceManager = Fresh();
            var vm = new BandWidthPreferenceVM(persistenceManager);
            // Defaults on a fresh file are best quality, no send limit and advanced mode off.
            // Assert.Same shows that the view model hands out the shared static items, not copies.
            Assert.Same(VideoQualityItem.Best, vm.SelectedVideoQuality);
            Assert.Same(BandWidthItem.NoLimit, vm.SelectedSendBandWidth);
            Assert.False(vm.IsAdvanced);

            int saved = 0;
            // Counts PreferenceSaved raises, so the test can check that one apply raises it
            // exactly once after four property changes.
            vm.PreferenceSaved += () => saved++;
            vm.SelectedVideoQuality = VideoQualityItem.Low;
            vm.IsAdvanced = true;
            vm.SelectedSendBandWidth = BandWidthItem.BPS_512k;
            vm.SelectedReceiveBandWidth = BandWidthItem.BPS_3_0m;
            vm.ApplyBandWidthPreferenceCommand.Execute(null);
            Assert.Equal(1, saved);

            var read = new BandWidthPreferenceVM(new PersistenceManager());
            Assert.Same(VideoQualityItem.Low, read.SelectedVideoQuality);
            // With advanced mode on, the send band width selector is enabled and the video quality
            // selector is disabled.
            Assert.True(read.IsAdvanced && read.IsSendBandWidthEnabled && !read.IsVideoQualityEnabled);
            Assert.Same(BandWidthItem.BPS_512k, read.SelectedSendBandWidth);
            Assert.Same(BandWidthItem.BPS_3_0m, read.SelectedReceiveBandWidth);
        }
    }
}
