namespace SoldeVik.TelroDor.UI.Service.Help
{
    using System.Diagnostics;
    using System.Threading.Tasks;
    using System.Windows;
    using SoldeVik.TelroDor.Core.Customization_old;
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
            ID = ResourceStrings.HelpID;
            Caption = ResourceStrings.HelpCaption;
            Icon = ResourceStrings.HelpImage;
            Tooltip = ResourceStrings.HelpID;
            DisabledTooltip = ResourceStrings.HelpID;
            ToggleModeAllowed = true;
        }

        protected override bool IsLicensed => _licensed;

        protected override Task Invoke()
        {
            try
            {
                this.LogToolUsage(StatisticsPropertyType.Click);
                var psi = new ProcessStartInfo();
                psi.FileName = ResourceStrings.HelpURL;
                psi.UseShellExecute = true;
                Process.Start(psi);
            }
            finally
            {
                this.ResetPendingState();
            }

            return Task.CompletedTask;
        }
    }
}
