using System;
using System.IO;
using Licensing;
using ObriNo.Licensing.Core;
using ObriNo.Licensing.Desktop.Manager;
using ObriNo.Licensing.Desktop.Manager.Toolkit;
using ObriNo.Licensing.Exceptions;
using Xunit;

namespace TelroDor.Tests.Licensing
{
    // The licence manager's jobs through LicenseManipulator, on a licence service in a temporary folder.
    public class LicenseManagerTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "TelroDorLicensing", Guid.NewGuid().ToString("N"));

        public LicenseManagerTests()
        {
            LicenseHolder2.Current = new LocalLicenseService(this.folder);
        }

        public void Dispose()
        {
            LicenseHolder2.Current = null;
            if (Directory.Exists(this.folder))
            {
                Directory.Delete(this.folder, true);
            }
        }

        [Fact]
        public void Activation_from_the_command_line_is_refused_by_the_server_and_leaves_no_licence()
        {
            var arguments = CommandLineInterpreter.Parse(new[] { "/action:ActivateLicense", "-KEY:ABCD-1234", "stray" });
            Assert.Equal(ActionType.ActivateLicense, LicenseManipulator.GetAction(arguments));

            var refused = Assert.Throws<ActivationException>(() => LicenseManipulator.Execute(LicenseManipulator.GetAction(arguments), arguments));
            Assert.Equal(ActivationError.CDKeyNotFound, refused.Error);
            Assert.Equal("CDKEY not found", refused.Message);
            Assert.Equal(LicenseState.eStatusLicenseNotFound, LicenseManipulator.GetLicenseState());
        }

        [Fact]
        public void Command_line_opens_the_main_window_by_default_and_rejects_actions_it_cant_carry_out()
        {
            Assert.Equal(ActionType.OpenMainWindow, LicenseManipulator.GetAction(CommandLineInterpreter.Parse(new string[0])));
            var arguments = CommandLineInterpreter.Parse(new[] { "/action:14" });
            Assert.Equal(ActionType.UninstallLicense, LicenseManipulator.GetAction(arguments));
            Assert.Throws<NotSupportedException>(() => LicenseManipulator.Execute(ActionType.UninstallLicense, arguments));
        }

        [Fact]
        public void Installing_a_missing_or_malformed_licence_file_is_refused()
        {
            var missing = CommandLineInterpreter.Parse(new[] { "/action:InstallLicense", "/file:" + Path.Combine(this.folder, "none.lic") });
            Assert.Throws<FileNotFoundException>(() => LicenseManipulator.Execute(LicenseManipulator.GetAction(missing), missing));

            Directory.CreateDirectory(this.folder);
            string malformed = Path.Combine(this.folder, "malformed.lic");
            File.WriteAllText(malformed, "not a licence");
            Assert.Throws<InvalidDataException>(() => LicenseManipulator.InstallLicense(malformed));
            Assert.Equal(LicenseState.eStatusLicenseNotFound, LicenseManipulator.GetLicenseState());
        }

        [Fact]
        public void An_installed_licence_that_cant_be_read_is_a_load_error_not_a_valid_licence()
        {
            Directory.CreateDirectory(Path.Combine(this.folder, "Licenses"));
            File.WriteAllBytes(Path.Combine(this.folder, "Licenses", "copied.lic"), new byte[] { 1, 2, 3 });

            Assert.Equal(LicenseState.eStatusLicenseLoadError, LicenseManipulator.GetLicenseState());
        }

        [Fact]
        public void Proxy_settings_are_kept_for_the_next_start_and_each_usage_reads_back()
        {
            LicenseManipulator.SetProxy(ProxySettingUsage.WithProxy, "proxy.local", "8080", "user", "secret");
            LicenseHolder2.Current = new LocalLicenseService(this.folder);
            Assert.Equal(ProxySettingUsage.WithProxy, LicenseManipulator.GetProxyUsage());
            Assert.Equal("8080", LicenseManipulator.GetSetting(ConfigKey.ProxyPort));

            LicenseManipulator.SetProxy(ProxySettingUsage.WithoutProxy, "proxy.local", "8080", "user", "secret");
            Assert.Equal(ProxySettingUsage.WithoutProxy, LicenseManipulator.GetProxyUsage());
            Assert.Null(LicenseManipulator.GetSetting(ConfigKey.ProxyPassword));

            LicenseManipulator.SetProxy(ProxySettingUsage.DefaultSettings, null, null, null, null);
            Assert.Equal(ProxySettingUsage.DefaultSettings, LicenseManipulator.GetProxyUsage());
        }
    }
}
