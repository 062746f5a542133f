using System;
using System.IO;
using System.Linq;
using Licensing;
using ObriNo.Licensing.Core;
using ObriNo.Licensing.Desktop.Manager;
using ObriNo.Licensing.Desktop.Manager.Toolkit;
using ObriNo.Licensing.Exceptions;
using LicenseServer;
using Xunit;

namespace TelroDor.Tests.Licensing
{
    // The licence manager's jobs through LicenseManipulator, on a licence service in a temporary folder.
    public class LicenseManagerTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "TelroDorLicensing" + Guid.NewGuid().ToString("N"));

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

        private static void Run(params string[] args)
        {
            var arguments = CommandLineInterpreter.Parse(args);
            LicenseManipulator.Execute(LicenseManipulator.GetAction(arguments), arguments);
        }

        private static string Write(string path, params byte[] data)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllBytes(path, data);
            return path;
        }

        [Fact]
        public void Command_line_opens_the_main_window_by_default_and_refuses_a_misspelt_or_unknown_action()
        {
            Assert.Equal(ActionType.OpenMainWindow, LicenseManipulator.GetAction(CommandLineInterpreter.Parse(new string[0])));
            Assert.Null(LicenseManipulator.GetWizardAction(ActionType.OpenMainWindow));
            Assert.Throws<ArgumentException>(() => Run("/action:InstallLicence"));
            Assert.Throws<NotSupportedException>(() => Run("/action:99"));
        }

        [Fact]
        public void The_trial_wizard_and_the_trial_and_demo_actions_ask_the_server_which_refuses_them()
        {
            ActionType? finish = LicenseManipulator.GetWizardAction(LicenseManipulator.GetAction(CommandLineInterpreter.Parse(new[] { "/action:2" })));
            Assert.Equal(ActionType.ActivateTrialLicense, finish);
            Assert.Equal(ActionType.ActivateLicense, LicenseManipulator.GetWizardAction(ActionType.OpenInstallLicense));

            foreach (string action in new[] { "/action:ActivateTrialLicense", "/action:11" })
            {
                var refused = Assert.Throws<ActivationException>(() => Run(action));
                Assert.Equal(ActivationError.VersionNotFound, refused.Error);
            }
            Assert.Equal(LicenseState.eStatusLicenseNotFound, LicenseManipulator.GetLicenseState());
        }

        [Fact]
        public void Uninstalling_removes_the_installed_licence_the_file_holds_and_refuses_one_not_installed()
        {
            string installed = Write(Path.Combine(this.folder, "Licenses", "copied.lic"), 1, 2, 3);
            string given = Write(Path.Combine(this.folder, "given.lic"), 1, 2, 3);

            Run("/action:UninstallLicense", "/file:" + given);
            Assert.False(File.Exists(installed));
            Assert.Equal(LicenseState.eStatusLicenseNotFound, LicenseManipulator.GetLicenseState());
            Assert.Throws<InvalidOperationException>(() => Run("/action:14", "/file:" + given));
        }

        [Fact]
        public void The_licence_set_active_is_read_first_and_one_not_installed_is_refused()
        {
            Write(Path.Combine(this.folder, "Licenses", "a.lic"), 1);
            Write(Path.Combine(this.folder, "Licenses", "b.lic"), 2);

            Run("/action:SetActiveLicense", "/file:" + Write(Path.Combine(this.folder, "given.lic"), 2));
            Assert.Equal(new byte[] { 2 }, new LocalLicenseService(this.folder).ReadBlock(null, 0));
            Assert.Throws<InvalidOperationException>(() => Run("/action:15", "/file:" + Write(Path.Combine(this.folder, "other.lic"), 3)));
        }

        [Fact]
        public void Telemetry_on_install_and_uninstall_reaches_the_licence_server()
        {
            string machine = Guid.NewGuid().ToString();
            LicenseManipulator.Service.SetText(ConfigKey.MachineId.ToString(), machine);

            Run("/action:SendTelemetryOnInstall");
            Run("/action:22");
            Assert.Equal(new[] { "SendTelemetryOnInstall", "SendTelemetryOnUninstall" },
                TelemetryServer.Received.Where(r => r.MachineId == machine).Select(r => r.Name));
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
