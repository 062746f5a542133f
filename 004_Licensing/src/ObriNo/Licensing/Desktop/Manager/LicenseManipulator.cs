/*
 * Declares a static class for licence operations, so it cannot be instantiated and any members it
 * has are shared.
 * They run through the licence service LicenseHolder2.Current (the user's own
 * LocalLicenseService unless one is set): install, uninstall or make active a licence file, ask the
 * licence server to activate a key or for a trial or demo licence, send telemetry to it, read the
 * licence state, keep the proxy settings, and carry out a command-line action.
 */
namespace ObriNo.Licensing.Desktop.Manager
{
    using ObriNo.Licensing.Core;
    using ObriNo.Licensing.Desktop.Manager.Toolkit;
    using System.Windows;
    using global::Licensing;
    using ObriNo.Licensing.Exceptions;
    using System;
    using System.Collections.Generic;
    using System.IO;

    public static class LicenseManipulator
    {
        private const string NotInstalled = "The licence isn't installed.";

        public static ILicenseService Service => LicenseHolder2.Current ??= new LocalLicenseService(LocalLicenseService.DefaultFolder);

        public static void InstallLicense(string path)
        {
            if (!File.Exists(path))
            {
                throw new FileNotFoundException("The licence file doesn't exist.", path);
            }
            byte[] data = File.ReadAllBytes(path);
            Service.Save(data, Service.ReadRecord(data));
        }

        /// <summary>
        /// Uninstalls the installed licence that the licence file holds.
        /// </summary>
        public static void UninstallLicense(string path)
        {
            if (!Service.Remove(File.ReadAllBytes(path)))
            {
                throw new InvalidOperationException(NotInstalled);
            }
        }

        /// <summary>
        /// Makes the installed licence that the licence file holds the active one.
        /// </summary>
        public static void SetActiveLicense(string path)
        {
            if (!Service.SetActive(File.ReadAllBytes(path)))
            {
                throw new InvalidOperationException(NotInstalled);
            }
        }

        public static void ActivateLicense(string key) => Activate(key, ActivationMode.Online);

        /// <summary>
        /// Asks the licence server for a licence (for a key, or without one a trial or demo licence) and
        /// installs it; a refusal is thrown.
        /// </summary>
        private static void Activate(string key, ActivationMode mode)
        {
            ActivationResult result = Service.Query(key, GetSetting(ConfigKey.UserName), GetSetting(ConfigKey.Email), GetSetting(ConfigKey.MachineId), (int)mode);
            if (result.Error != ActivationError.OK)
            {
                throw new ActivationException(result.Error);
            }
            Service.Save(result.Data, Service.ReadRecord(result.Data));
        }

        public static LicenseState GetLicenseState()
        {
            int count = Service.GetCount();
            if (count == 0)
            {
                return LicenseState.eStatusLicenseNotFound;
            }
            for (int i = 0; i < count; i++)
            {
                try
                {
                    if (Service.ReadRecord(Service.ReadBlock(null, i)).IsValid())
                    {
                        return LicenseState.eStatusValid;
                    }
                }
                catch (InvalidDataException)
                {
                }
            }
            return LicenseState.eStatusLicenseLoadError;
        }

        /// <summary>
        /// Sends the licence server the telemetry report of an event, named by its action.
        /// </summary>
        private static void SendTelemetry(ActionType action)
        {
            int status = Service.Register(action.ToString(), null, GetSetting(ConfigKey.UserName), GetSetting(ConfigKey.Email), GetSetting(ConfigKey.MachineId), GetSetting(ConfigKey.ProductVersion), DateTime.UtcNow.ToOADate());
            if (status != (int)ActivationError.OK)
            {
                throw new ActivationException((ActivationError)status);
            }
        }

        internal static string GetSetting(ConfigKey key) => Service.GetText(key.ToString());

        /// <summary>
        /// No proxy host stored means the default settings; an empty one, no proxy.
        /// </summary>
        public static ProxySettingUsage GetProxyUsage()
        {
            string host = GetSetting(ConfigKey.ProxyHost);
            return host == null ? ProxySettingUsage.DefaultSettings : host.Length == 0 ? ProxySettingUsage.WithoutProxy : ProxySettingUsage.WithProxy;
        }

        public static void SetProxy(ProxySettingUsage usage, string host, string port, string user, string password)
        {
            bool withProxy = usage == ProxySettingUsage.WithProxy;
            Service.SetText(ConfigKey.ProxyHost.ToString(), withProxy ? host : usage == ProxySettingUsage.WithoutProxy ? string.Empty : null);
            Service.SetText(ConfigKey.ProxyPort.ToString(), withProxy ? port : null);
            Service.SetText(ConfigKey.ProxyUser.ToString(), withProxy ? user : null);
            Service.SetText(ConfigKey.ProxyPassword.ToString(), withProxy ? password : null);
        }

        /// <summary>
        /// The action named by the "action" argument (name or number); the main window without one.
        /// </summary>
        public static ActionType GetAction(IDictionary<string, string> arguments)
        {
            return arguments.TryGetValue("action", out string action) ? (ActionType)Enum.Parse(typeof(ActionType), action, true) : ActionType.OpenMainWindow;
        }

        /// <summary>
        /// What the install wizard carries out at Finish when an action opens it: activating the key typed
        /// in, or asking for a trial licence; null for the other actions.
        /// </summary>
        public static ActionType? GetWizardAction(ActionType action)
        {
            return action == ActionType.OpenInstallLicense ? ActionType.ActivateLicense
                : action == ActionType.OpenInstallTrialLicense ? ActionType.ActivateTrialLicense : null;
        }

        /// <summary>
        /// Carries out an action that opens no window: "file" names the licence file, "key" the key.
        /// </summary>
        public static void Execute(ActionType action, IDictionary<string, string> arguments)
        {
            switch (action)
            {
                case ActionType.InstallLicense:
                    InstallLicense(arguments["file"]);
                    break;
                case ActionType.ActivateLicense:
                    ActivateLicense(arguments["key"]);
                    break;
                case ActionType.UninstallLicense:
                    UninstallLicense(arguments["file"]);
                    break;
                case ActionType.SetActiveLicense:
                    SetActiveLicense(arguments["file"]);
                    break;
                case ActionType.ActivateTrialLicense:
                    Activate(null, ActivationMode.Trial);
                    break;
                case ActionType.InstallDemoLicense:
                    Activate(null, ActivationMode.Demo);
                    break;
                case ActionType.SendTelemetryOnInstall:
                case ActionType.SendTelemetryOnUninstall:
                    SendTelemetry(action);
                    break;
                default:
                    throw new NotSupportedException(action.ToString());
            }
        }
    }
}
