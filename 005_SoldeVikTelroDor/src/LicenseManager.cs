/*
 * The add-in's licence manager: the installed licence of this machine, read through the licence
 * service of the licence manager (part 004), the checks that the add-in's commands and tools make
 * against it, and the licence jobs (install, uninstall, update, floating seat) that License hands to it.
 * Without a valid installed licence every check refuses.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Licensing;
using ObriNo.Licensing.Core;
using ObriNo.Licensing.Desktop.Manager;
using ObriNo.Licensing.Exceptions;
using License = ObriNo.Licensing.Core.License;
using LicenseState = ObriNo.Licensing.LicenseState;

namespace SoldeVik.TelroDor
{
    public sealed class LicenseManager
    {
        /// <summary>
        /// When each licence check named by a key was last made.
        /// </summary>
        private static readonly Dictionary<string, DateTime> lastChecks = new Dictionary<string, DateTime>();

        private LicenseManager()
        {
        }

        public static LicenseManager Current { get; } = new LicenseManager();

        public static LicenseManager Instance => Current;

        /// <summary>
        /// The major version of this product, the one a version-bound licence must name.
        /// </summary>
        public static int ProductVersion => typeof(LicenseManager).Assembly.GetName().Version.Major;

        /// <summary>
        /// The installed licence that isn't bound to another host; null without one.
        /// </summary>
        public License License => ReadLicenses().FirstOrDefault(l => !l.NeedHostID || l.HostID == GetHostID());

        public License LicenseInfo => License;

        public bool IsLicenseInstalled => License != null;

        public string Product => License?.Product;

        public string UserName => License?.User;

        public string CompanyName => License?.Company;

        public string LicenseType => License?.Type.ToString();

        public DateTime? ExpirationDate => License?.ExpirationDate;

        public DateTime? MaintenanceExpirationDate => License?.MaintenanceExpirationDate;

        public bool HasMaintenance => MaintenanceExpirationDate != null;

        public bool IsTrial => License?.UsageType == LicenseUsageType.Trial;

        public bool IsSubscription => License?.UsageType == LicenseUsageType.Subscription;

        public bool IsActivated => License?.ActivationDate != null;

        public bool IsExpired => License?.Expired == true;

        /// <summary>
        /// Whole days before the licence expires: none without a licence, int.MaxValue when it doesn't expire.
        /// </summary>
        public int DaysLeft => License is License license ? ToDays(license.DaysLeft) : 0;

        public int MaintenanceDaysLeft => License is License license ? ToDays(license.MaintenanceDaysLeft) : 0;

        private static int ToDays(TimeSpan? time) => time.HasValue ? (int)Math.Floor(time.Value.TotalDays) : int.MaxValue;

        public static bool IsLicensed() => Current.License is License license && !license.Expired;

        /// <summary>
        /// A feature is enabled when the unexpired licence names it; one it names for maintenance also
        /// needs maintenance days left. With silent false the caller may tell the user why not.
        /// </summary>
        public bool IsFeatureEnabled(string feature, bool silent)
        {
            License license = License;
            if (license == null || license.Expired)
            {
                return false;
            }
            switch (license.GetComponentUsage(feature))
            {
                case ComponentUsage.License:
                    return true;
                case ComponentUsage.Maintenance:
                    return license.MaintenanceDaysLeft > TimeSpan.Zero;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Activates (updates) the installed licence on the licence server.
        /// </summary>
        public void Activate() => License?.Update();

        /// <summary>
        /// Opens the licence manager program to install or activate a licence; once it exits,
        /// tells whether the licence changed.
        /// </summary>
        public void Register(Action<bool> licenseChanged)
        {
            string manager = Path.ChangeExtension(typeof(LicenseManipulator).Assembly.Location, ".exe");
            if (!File.Exists(manager))
            {
                throw new FileNotFoundException("The licence manager isn't installed.", manager);
            }
            Guid? before = License?.GlobalId;
            Process process = new Process
            {
                StartInfo = new ProcessStartInfo(manager, "/action:" + ObriNo.Licensing.Desktop.Manager.ActionType.OpenInstallLicense) { UseShellExecute = true },
                EnableRaisingEvents = true
            };
            process.Exited += (sender, e) => licenseChanged?.Invoke(License?.GlobalId != before);
            process.Start();
        }

        /// <summary>
        /// The licences the licence service holds that its engine reads as valid.
        /// </summary>
        private static IEnumerable<License> ReadLicenses()
        {
            ILicenseService service = LicenseManipulator.Service;
            int count = service.GetCount();
            for (int i = 0; i < count; i++)
            {
                byte[] block = service.ReadBlock(null, i);
                ILicenseData data;
                try
                {
                    data = service.ReadRecord(block);
                }
                catch (InvalidDataException)
                {
                    continue;
                }
                if (data.IsValid())
                {
                    yield return new License(new _License(data), new _LicenseProtection(service.GetExpiry(block)), LicenseState.Ready);
                }
            }
        }

        /// <summary>
        /// The licence service keeps one store, the user's, whatever storage is asked for.
        /// </summary>
        internal void WriteLicense(ProtectionData protection, _License license, LicenseStorage storage)
        {
            LicenseManipulator.Service.Save(license.Serialize(), license.Data);
        }

        internal static LicenseStorage GetStorage(_License license) =>
            ReadLicenses().Any(l => l.GlobalId == license.GlobalId) ? LicenseStorage.Local : LicenseStorage.Memory;

        public static bool InstallLicense(License license, LicenseStorage storage) => license.Install(storage);

        /// <summary>
        /// Uninstalls the licence from the licence service; false when the service doesn't hold it.
        /// </summary>
        public static bool RemoveLicense(License license) => LicenseManipulator.Service.Remove(license._License.Serialize());

        /// <summary>
        /// Asks the licence server for the licence's update; on refusal its ActivationException is thrown.
        /// </summary>
        internal static License __UpdateLicense(string globalId, ProtectionData protection)
        {
            LicenseManipulator.ActivateLicense(globalId);
            return ReadLicenses().FirstOrDefault(l => l.GlobalId.ToString() == globalId);
        }

        /// <summary>
        /// The update through a proxy: the licence service takes its proxy from the licence manager's settings.
        /// </summary>
        internal static License DisplayBrokenProtection(string globalId, ProtectionData protection, string proxyHost, int proxyPort) =>
            __UpdateLicense(globalId, protection);

        internal static bool IsCheckDue(string key, TimeSpan interval)
        {
            lock (lastChecks)
            {
                return !lastChecks.TryGetValue(key, out DateTime last) || DateTime.UtcNow - last >= interval;
            }
        }

        internal static void CHV(string key)
        {
            lock (lastChecks)
            {
                lastChecks[key] = DateTime.UtcNow;
            }
        }

        /// <summary>
        /// This machine's host id, from its name.
        /// </summary>
        public static int GetHostID() => BitConverter.ToInt32(SHA256.HashData(Encoding.UTF8.GetBytes(Environment.MachineName)), 0);

        /// <summary>
        /// A floating licence that holds no seat on this machine.
        /// </summary>
        public static bool IsFloatingEmpty(License license) =>
            license.Type == ObriNo.Licensing.Core.LicenseType.Floating && license.State != LicenseState.Ready;

        public static string GenerateStateKey(License license) => license.GlobalId.ToString("N") + GetHostID().ToString("X8");

        /// <summary>
        /// Asks the licence server for a seat of a floating licence; a refusal leaves the licence as it is.
        /// </summary>
        public static bool LicenseStateUpdate(License license, string stateKey)
        {
            try
            {
                LicenseManipulator.ActivateLicense(stateKey);
            }
            catch (ActivationException)
            {
                return false;
            }
            license.__SetState(LicenseState.Ready);
            return true;
        }
    }
}
