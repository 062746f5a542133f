/*
 * Declares a static class for licence operations, so it cannot be instantiated and any members it
 * has are shared.
 * They run through the licence service LicenseHolder2.Current (the user's own
 * LocalLicenseService unless one is set): install a licence file, activate a key on the licence
 * server, read the licence state, keep the proxy settings, and carry out a command-line action.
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

        public static void ActivateLicense(string key)
        {
            ActivationResult result = Service.Query(key, GetSetting(ConfigKey.UserName), GetSetting(ConfigKey.Email), GetSetting(ConfigKey.MachineId), (int)ActivationMode.Online);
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
                default:
                    throw new NotSupportedException(action.ToString());
            }
        }
    }
}
