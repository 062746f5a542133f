using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading.Tasks;

namespace SoldeVik.TelroDor.UI.ViewModels
{
    // The system information the About window's "more information" shows, and its days-left text.
    public partial class AboutViewModel
    {
        private static Task<IDictionary<string, string>> GetSystemInfo() => Task.Run<IDictionary<string, string>>(() => new Dictionary<string, string>
        {
            { "Machine", Environment.MachineName },
            { "Processors", Environment.ProcessorCount.ToString(CultureInfo.InvariantCulture) },
            { "Architecture", RuntimeInformation.OSArchitecture.ToString() },
            { "Memory (MB)", (GC.GetGCMemoryInfo().TotalAvailableMemoryBytes / (1024 * 1024)).ToString(CultureInfo.InvariantCulture) },
            { "Runtime", RuntimeInformation.FrameworkDescription },
        });

        private static IDictionary<string, string> GetClientInfo() => new Dictionary<string, string>
        {
            { "Version", Assembly.GetExecutingAssembly().GetName().Version?.ToString() },
            { "Licence", LicenseManager.Instance.LicenseType ?? string.Empty },
            { "Culture", CultureInfo.CurrentUICulture.Name },
        };

        private static IDictionary<string, string> GetWindowsInfo() => new Dictionary<string, string>
        {
            { "Operating system", RuntimeInformation.OSDescription },
            { "64-bit", Environment.Is64BitOperatingSystem.ToString() },
            { "User", Environment.UserName },
        };

        private static string GetDaysLeftText(int daysLeft) => string.Format(daysLeft switch
        {
            1 => Properties.Resources.XtLicenseNotificationWindow_Days1,
            > 1 and < 5 => Properties.Resources.XtLicenseNotificationWindow_Days24,
            _ => Properties.Resources.XtLicenseNotificationWindow_Days
        } ?? "{0}", daysLeft);
    }
}
