using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using Microsoft.Win32;
using ObriNo.Licensing.Core;

namespace SoldeVik.TelroDor.Licensing
{
    /// <summary>
    /// Descrive una licenza.
    /// </summary>
    public sealed class License
    {
        /// <summary>
        /// Target product identifier.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private const string c_TargetProductId = "2";
        /// <summary>
        /// Application feature code.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private const int c_AppFeature = 101;
        /// <summary>
        /// Application feature that allows the free tools.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private const int c_AppFeature25 = 102;
        /// <summary>
        /// Application feature that allows the paid tools.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private const int c_AppFeature26 = 103;

        /// <summary>
        /// Synchronizes the thread content.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly object m_SyncRoot = new();

        /// <summary>
        /// Final license.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ObriNo.Licensing.Core.License m_Lic;
        /// <summary>
        /// Last update.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DateTime m_LastUpdate = DateTime.MinValue;
        /// <summary>
        /// Active flag.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool m_Active = true;
        /// <summary>
        /// Target product.
        /// </summary>
        private readonly String m_TargetProduct = c_TargetProductId;

        /// <summary>
        /// Indicates that a dongle was detected.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool m_LicenseCore;

        /// <summary>
        /// Last used dongle serial number.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string m_LastDetectedDongleSN;
        /// <summary>
        /// Last used dongle code.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string m_LastDetectedDongleMode;
        /// <summary>
        /// Last used dongle name.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string m_LastDetectedDeviceName;

        /// <summary>
        /// Inits a private version of this lic.
        /// </summary>
        /// <param name="c"></param>
        private License(ComponentChecker c) { lic = c; }

        /// <summary>
        /// License instance.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static License m_Current;
        /// <summary>
        /// Gets the static instance of this class.
        /// </summary>
        public static License Current => m_Current ??= new License(new ComponentChecker());

        /// <summary>
        /// Gets the component checker of the main extension.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly ComponentChecker lic;

        /// <summary>
        /// Version of the licensed product.
        /// </summary>
        public static String Version => ProductInfo.Current.Version.ToString();

        /// <summary>
        /// Gets a value indicating if the license is a corporate one.
        /// </summary>
        public bool Corporate => IsCorporate(Lic);

        /// <summary>
        /// Gets a value indicating if the license is a single one.
        /// </summary>
        public bool Single => IsSingle(Lic);

        /// <summary>
        /// Gets a value indicating if the license is a demo.
        /// </summary>
        public bool Demo => IsDemo(Lic);

        /// <summary>
        /// Gets a value indicating if the license is a trial.
        /// </summary>
        public bool Trial => IsTrial(Lic);

        /// <summary>
        /// Gets a value indicating if the license allows the free tools only.
        /// </summary>
        public bool Free => IsFree(Lic);

        /// <summary>
        /// Gets a value indicating if the license is perpetual.
        /// </summary>
        public bool Perpetual => IsPerpetual(Lic);

        /// <summary>
        /// Gets a value indicating if the license is a subscription.
        /// </summary>
        public bool Subscription => IsSubscription(Lic);

        /// <summary>
        /// Owner of the license.
        /// </summary>
        public string Owner => GetOwner(Lic);

        /// <summary>
        /// Company of the license.
        /// </summary>
        public string Company => GetCompany(Lic);

        /// <summary>
        /// Host id of the license.
        /// </summary>
        public string HostId => GetHostId(Lic);

        /// <summary>
        /// Product of the license.
        /// </summary>
        public string Product => GetProduct(Lic);

        /// <summary>
        /// Days left before the license expires.
        /// </summary>
        public int DaysLeft => GetDaysLeft(Lic);

        /// <summary>
        /// Days left before the maintenance expires.
        /// </summary>
        public int MaintenanceDaysLeft => GetMaintenanceDaysLeft(Lic);

        /// <summary>
        /// Extra time left.
        /// </summary>
        public TimeSpan ExtraTimeLeft => GetExtraTimeLeft(Lic);

        /// <summary>
        /// Number of extra days.
        /// </summary>
        public int ExtraDaysCount => GetExtraDaysCount(Lic);

        /// <summary>
        /// Expiration date of the license.
        /// </summary>
        public DateTime? ExpirationDate => GetExpirationDate(Lic);

        /// <summary>
        /// Expiration date of the maintenance.
        /// </summary>
        public DateTime? MaintenanceExpirationDate => GetMaintenanceExpirationDate(Lic);

        /// <summary>
        /// Gets a value indicating if the free tools are allowed.
        /// </summary>
        public bool FreeToolsAllowed => AreFreeToolsAllowed(Lic);

        /// <summary>
        /// Gets a value indicating if the paid tools are allowed.
        /// </summary>
        public bool PaidToolsAllowed => ArePaidToolsAllowed(Lic);

        /// <summary>
        /// Hash code of the current license.
        /// </summary>
        internal int LicenseHashCode => GetHash(Lic);

        /// <summary>
        /// Applies a selector to a license, or returns the default value when there is none.
        /// </summary>
        private static T Get<T>(ObriNo.Licensing.Core.License a, Func<ObriNo.Licensing.Core.License, T> b)
        {
            if (a == null)
                return default;
            return b(a);
        }

        private static bool IsCorporate(ObriNo.Licensing.Core.License a) =>
            Get(a, lic => lic.LicenseType == LicenseType.Corporate);

        private static bool IsSingle(ObriNo.Licensing.Core.License a) =>
            Get(a, lic => lic.LicenseType == LicenseType.Single);

        private static bool IsDemo(ObriNo.Licensing.Core.License a) =>
            Get(a, lic => lic.LicenseType == LicenseType.Demo);

        private static bool IsTrial(ObriNo.Licensing.Core.License a) =>
            Get(a, lic => lic.LicenseType == LicenseType.Trial);

        private static bool IsFree(ObriNo.Licensing.Core.License a) =>
            AreFreeToolsAllowed(a) && !ArePaidToolsAllowed(a);

        private static bool IsPerpetual(ObriNo.Licensing.Core.License a) =>
            Get(a, lic => lic.UsageType == LicenseUsageType.Perpetual);

        private static bool IsSubscription(ObriNo.Licensing.Core.License a) =>
            Get(a, lic => lic.UsageType == LicenseUsageType.Subscription);

        private static string GetOwner(ObriNo.Licensing.Core.License a) =>
            Get(a, lic => lic.Owner);

        private static string GetCompany(ObriNo.Licensing.Core.License a) =>
            Get(a, lic => lic.Company);

        private static string GetHostId(ObriNo.Licensing.Core.License a) =>
            Get(a, lic =>
            {
                int? hostId = lic.HostId;
                if (!hostId.HasValue)
                    return string.Empty;

                string high = HighWord(lic.HostId.Value).ToString("", CultureInfo.InvariantCulture);
                string separator = "";
                string low = LowWord(lic.HostId.Value).ToString("", CultureInfo.InvariantCulture);
                return string.Concat(high, separator, low);
            });

        private static string GetProduct(ObriNo.Licensing.Core.License a) =>
            Get(a, lic => lic.Product);

        private static int GetDaysLeft(ObriNo.Licensing.Core.License a) =>
            Get(a, lic =>
            {
                TimeSpan? timeLeft = lic.TimeLeft;
                if (!timeLeft.HasValue)
                    return int.MaxValue;
                return (int)Math.Floor(lic.TimeLeft.Value.TotalDays);
            });

        private static int GetMaintenanceDaysLeft(ObriNo.Licensing.Core.License a) =>
            Get(a, lic => (int)Math.Floor(lic.MaintenanceTimeLeft.TotalDays));

        private static TimeSpan GetExtraTimeLeft(ObriNo.Licensing.Core.License a) =>
            Get(a, lic => lic.ExtraTimeLeft.GetValueOrDefault(new TimeSpan(0L)));

        private static int GetExtraDaysCount(ObriNo.Licensing.Core.License a) =>
            Get(a, lic => lic.ExtraDaysCount.GetValueOrDefault(0));

        private static bool AreFreeToolsAllowed(ObriNo.Licensing.Core.License a) =>
            Get(a, lic => Convert.ToBoolean(lic.GetFeatureValue(c_AppFeature25)));

        private static bool ArePaidToolsAllowed(ObriNo.Licensing.Core.License a) =>
            Get(a, lic => Convert.ToBoolean(lic.GetFeatureValue(c_AppFeature26)));

        private static int GetHash(ObriNo.Licensing.Core.License a) =>
            Get(a, lic => lic.GetHashCode());

        private static DateTime? GetExpirationDate(ObriNo.Licensing.Core.License a) =>
            Get(a, lic => lic.ExpirationDate);

        private static DateTime? GetMaintenanceExpirationDate(ObriNo.Licensing.Core.License a) =>
            Get(a, lic => lic.MaintenanceExpirationDate);

        private static int HighWord(int a) => a >> 16 & 0xFFFF;

        private static int LowWord(int a) => a & 0xFFFF;

        /// <summary>
        /// Lic.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public ObriNo.Licensing.Core.License Lic
        {
            get
            {
                ObriNo.Licensing.Core.License final;
                try
                {
                    if (m_Lic is null || (DateTime.Now - m_LastUpdate).TotalSeconds > 60d)
                    {
                        ObriNo.Licensing.Core.License[] allChecks = ProductInfo.Current.Version.Licenses.Where(IsUsable).ToArray();
                        ObriNo.Licensing.Core.License current = allChecks.FirstOrDefault(check => check.State == LicenseState.Active);

                        if (m_Lic is null || current is null || GetHash(m_Lic) != GetHash(current))
                        {
                            Rese();
                            m_Lic = current;
                        }

                        m_LastUpdate = DateTime.Now;
                    }

                    final = m_Lic;
                }
                catch (Exception exception)
                {
                    Log.Error(exception, "Lic");
                    throw;
                }
                return final;
            }
        }

        /// <summary>
        /// Gets a value indicating if the license is empty.
        /// </summary>
        public bool IsEmpty => Lic == null;

        /// <summary>
        /// Checks if a license can be used on this host.
        /// </summary>
        /// <param name="a"></param>
        /// <returns></returns>
        private bool IsHostValid(ObriNo.Licensing.Core.License a)
        {
            if (a == null) return false;
            if (IsDemo(a)) return false;
            if (!a.IsHostBound) return true;

            int? hostId = a.HostId;
            if (!hostId.HasValue) return false;
            return hostId.Value == LicenseHost.CurrentHostId;
        }

        /// <summary>
        /// Resets license.
        /// </summary>
        private void Rese()
        {
            m_LastUpdate = DateTime.MinValue;

            if (m_Lic is null)
                return;

            m_Lic.Dispose();
            m_Lic = null;

            lock (m_SyncRoot)
            {
                m_LicenseCore = false;

                m_LastDetectedDongleSN = null;
                m_LastDetectedDongleMode = null;
                m_LastDetectedDeviceName = null;
            }
        }

        /// <summary>
        /// Resets this extension.
        /// </summary>
        public void Reset() { Rese(); }

        /// <summary>
        /// Stores the data of a detected dongle.
        /// </summary>
        private void Insta(object a, DongleEventArgs b)
        {
            lock (m_SyncRoot)
            {
                m_LicenseCore = true;
                m_LastDetectedDongleSN = b.SerialNumber;
                m_LastDetectedDongleMode = b.Mode;
                m_LastDetectedDeviceName = b.DeviceName;
            }
        }

        /// <summary>
        /// Checks whether a component is licensed; unless silent, offers to resolve license issues.
        /// </summary>
        public bool CheckComponent(string component, bool silent=false)
        {
            if (Lic == null && !silent)
                return HandleIssue(LicenseIssue.NoLicense) && CheckComponent(component, true);

            if (lic.IsAvailable(this, component, true))
                return true;

            if (silent)
                return false;

            LicenseIssue issue = this.GetIssue();
            if (issue == LicenseIssue.Unknown)
            {
                Log.Info("", Array.Empty<object>());
                return HandleIssue(LicenseIssue.Invalid) && CheckComponent(component, true);
            }

            return HandleIssue(issue) && CheckComponent(component, true);
        }

        /// <summary>
        /// Lets the issue handler resolve a license issue.
        /// </summary>
        /// <param name="a"></param>
        /// <returns></returns>
        private bool HandleIssue(LicenseIssue a)
        {
            try
            {
                LicenseIssueHandler handler = Activator.CreateInstance(Type.GetType("")) as LicenseIssueHandler;
                return handler != null && handler.Handle(a);
            }
            catch (Exception e)
            {
                Log.Warning(e, "");
            }
            return false;
        }

        /// <summary>
        /// Creates the process of the license manager.
        /// </summary>
        private static Process CreateManagerProcess(bool a, string b)
        {
            string path;
            using (RegistryKey baseKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32))
            using (RegistryKey key = baseKey.OpenSubKey("", false))
            {
                if (key == null)
                    throw new FileNotFoundException(Properties.Resources.LicenseManagerNotFound);

                path = Convert.ToString(key.GetValue("", null));
                if (!File.Exists(path))
                    throw new FileNotFoundException(Properties.Resources.LicenseManagerNotFound, path);
            }

            ProcessStartInfo startInfo = new ProcessStartInfo
            {
                UseShellExecute = true,
                CreateNoWindow = !a,
                WorkingDirectory = Path.GetDirectoryName(path),
                FileName = path,
                Arguments = b
            };

            return new Process { StartInfo = startInfo, EnableRaisingEvents = true };
        }

        /// <summary>
        /// Runs the license manager and reports, once it exits, whether the license changed.
        /// </summary>
        private void RunManager(Process a, Action<bool> b, int c)
        {
            SynchronizationContext context = SynchronizationContext.Current;
            EventHandler exited = null;
            exited = (sender, args) =>
            {
                if (sender is Process process)
                    process.Exited -= exited;

                context.Post(state =>
                {
                    Rese();
                    b?.Invoke(c != LicenseHashCode);
                }, null);
            };

            a.Exited += exited;
            a.Start();
            a.WaitForInputIdle(2000);
        }

        /// <summary>
        /// Arguments passed to the license manager.
        /// </summary>
        private enum LicManagerArgs
        {
            /// <summary>
            /// Manager version.
            /// </summary>
            ManagerVersion = 1,
            /// <summary>
            /// Action type.
            /// </summary>
            ActionType = 2,
            /// <summary>
            /// Version (revision) global identifier.
            /// </summary>
            VersionGlobalId = 4,
            /// <summary>
            /// License ID.
            /// </summary>
            LicenseHashCode = 8,
        }

        /// <summary>
        /// Write field.
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        /// <param name="c"></param>
        private static void AppendArgument(StringBuilder a, LicManagerArgs b, object c)
        {
            if (!Enum.IsDefined(typeof(LicManagerArgs), b))
                return;
            if (a.Length > 0 && a[a.Length - 1] != ' ')
                _ = a.Append("");
            switch (b)
            {
                case LicManagerArgs.ManagerVersion:
                    _ = a.AppendFormat("", c);
                    return;
                case LicManagerArgs.ActionType:
                    _ = a.AppendFormat("", c);
                    return;
                case LicManagerArgs.VersionGlobalId:
                    _ = a.AppendFormat("", c);
                    return;
                case LicManagerArgs.LicenseHashCode:
                    _ = a.AppendFormat("", c);
                    return;
            }
        }

        /// <summary>
        /// Opens the license manager to install a license.
        /// </summary>
        public void OpenInstallDialog(Action<bool> closeDialogAction)
        {
            StringBuilder arguments = new StringBuilder();
            AppendArgument(arguments, LicManagerArgs.ManagerVersion, "");
            AppendArgument(arguments, LicManagerArgs.ActionType, "");
            AppendArgument(arguments, LicManagerArgs.VersionGlobalId, Version);

            Process process = CreateManagerProcess(true, arguments.ToString());
            RunManager(process, closeDialogAction, LicenseHashCode);
        }

        /// <summary>
        /// Gets a value indicating if the current license can be uninstalled.
        /// </summary>
        public bool CanUninstallCurrentLicense() => CanUninstall(Lic);

        private static bool CanUninstall(ObriNo.Licensing.Core.License a) => a != null;

        /// <summary>
        /// Opens the license manager to uninstall the current license.
        /// </summary>
        public void UninstallLicense(Action<bool> action)
        {
            ObriNo.Licensing.Core.License current = Lic;
            if (!CanUninstall(current))
                return;

            int hash = GetHash(current);

            StringBuilder arguments = new StringBuilder();
            AppendArgument(arguments, LicManagerArgs.ManagerVersion, "");
            AppendArgument(arguments, LicManagerArgs.ActionType, "");
            AppendArgument(arguments, LicManagerArgs.VersionGlobalId, current.Version.ToString());
            AppendArgument(arguments, LicManagerArgs.LicenseHashCode, hash);

            Process process = CreateManagerProcess(false, arguments.ToString());
            RunManager(process, action, hash);
        }

        /// <summary>
        /// Refreshes the current license.
        /// </summary>
        [DebuggerHidden]
        public void Update()
        {
            try
            {
                if (IsEmpty)
                    return;

                ObriNo.Licensing.Core.License current = Lic;
                if (current != null)
                    m_Lic = current.Refresh();
            }
            catch (Exception e)
            {
                Log.Error(e, "");
            }
        }

        /// <summary>
        /// Checks if a license belongs to this product and can be used on this host.
        /// </summary>
        private bool IsUsable(ObriNo.Licensing.Core.License a)
        {
            return a.ProductId == ProductInfo.Current.Id && IsHostValid(a);
        }

        /// <summary>
        /// Checks the availability of licensed components.
        /// </summary>
        internal sealed class ComponentChecker
        {
            internal bool IsAvailable(License a, string b, bool c = false)
            {
                if (a.Lic == null)
                    return false;

                TimeSpan? timeLeft = a.Lic.GetComponentTimeLeft(b);
                if (!timeLeft.HasValue)
                    return true;

                if (timeLeft.Value.TotalSeconds > 0d)
                    return true;

                return a.ExtraTimeLeft.TotalSeconds > 0d;
            }
        }
    }
}
