namespace SoldeVik.TelroDor.UI.Service.Register
{
    using System.Threading.Tasks;
    using SoldeVik.TelroDor.Core.Customization_old;
    using SoldeVik.TelroDor.UI.Common.Commands;
    using SoldeVik.TelroDor.Tools.Statistics;
    using Utilities;

    /// <summary>
    /// Button implementation to register the product.
    /// </summary>
    public sealed class RegisterItem : BaseCommandItem
    {
        private readonly bool _licensed = true;
        public RegisterItem()
        {
            ID = ResourceStrings.RegisterID;
            Caption = ResourceStrings.RegisterCaption;
            Icon = ResourceStrings.RegisterImage;
            Tooltip = ResourceStrings.RegisterID;
            DisabledTooltip = ResourceStrings.RegisterDisabledTooltip;
            ToggleModeAllowed = true;
        }

        protected override bool IsLicensed => _licensed;

        protected override Task Invoke()
        {
            try
            {
                this.LogToolUsage(StatisticsPropertyType.Click);
                LicenseManager.Instance.Register(null);
            }
            finally
            {
                this.ResetPendingState();
            }

            return Task.CompletedTask;
        }

    }
}
