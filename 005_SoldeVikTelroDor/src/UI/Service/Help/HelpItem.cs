/*
 * Opens the help address stored in the application settings when the help button is clicked, and
 * records the start and end of the click around the attempt.
 */
namespace SoldeVik.TelroDor.UI.Service.Help
{
    using System.Diagnostics;
    using System.Threading.Tasks;
    using System.Windows;
    using SoldeVik.TelroDor.Internal;
    using SoldeVik.TelroDor.UI.Common.Commands;
    using SoldeVik.TelroDor.Tools.Statistics;

    /// <summary>
    /// Button implementation to open the help page.
    /// </summary>
    public sealed class HelpItem : BaseCommandItem
    {
        private readonly bool _licensed = true;
        public HelpItem()
        {
            ID = nameof(HelpItem);
        }

        protected override bool IsLicensed => _licensed;

        protected override Task Invoke()
        {
            try
            {
                SingletonHolder2255.RecordStart(ID, StatisticsPropertyType.Click);
                var psi = new ProcessStartInfo();
                psi.FileName = SoldeVik.TelroDor.Properties.Settings.Default.TelroDor_HelpUrl;
                // Shell execution lets the operating system open the address with its default
                // handler instead of treating it as an executable.
                psi.UseShellExecute = true;
                Process.Start(psi);
            }
            finally
            {
                // This runs in finally, so the end is recorded even when Process.Start throws.
                SingletonHolder2265.RecordEnd(ID, false);
            }

            return Task.CompletedTask;
        }
    }
}
