namespace SoldeVik.TelroDor.UI.Service.Customize
{
    using System.Linq.Expressions;
    using System.Threading.Tasks;
    using SoldeVik.TelroDor.Core.Customization_old;
    using SoldeVik.TelroDor.Internal;
    using SoldeVik.TelroDor.Tools.Settings;
    using SoldeVik.TelroDor.UI.Common.Commands;
    using SoldeVik.TelroDor.UI.ViewModels;
    using SoldeVik.TelroDor.UI.View;
    using Utilities;
    using SoldeVik.TelroDor.Tools.Statistics;

    /// <summary>
    /// Button implementation to show the customization dialog.
    /// </summary>
    public sealed class CustomizeItem : BaseCommandItem
    {
        private readonly bool _licensed = true;
        public CustomizeItem()
        {
            ID = ResourceStrings.CustomizeID;
            Caption = ResourceStrings.CustomizeCaption;
            Icon = ResourceStrings.CustomizeImage;
            Tooltip = ResourceStrings.CustomizeID;
            DisabledTooltip = ResourceStrings.CustomizeDisabledTooltip;
            ToggleModeAllowed = true;
        }

        protected override bool IsLicensed => _licensed;

        protected override Task Invoke()
        {
            this.LogToolUsage(StatisticsPropertyType.Click);

            var behavior = XtSingleton<BehaviorSettings>.Instance;
            var playSound = XtSingleton<NotificationsSettings>.Instance.Sound.PlaySuccessNotificationSound;
            var addOutputToMap = behavior.AddOutputToMap;
            var fillInputFromToc = behavior.FillInputFromToc;
            var showForGpTools = XtSingleton<NotificationsSettings>.Instance.GeoprocessingToolsEnabled;
            var showForXtTools = XtSingleton<NotificationsSettings>.Instance.XtToolsEnabled;
            var successSound = XtSingleton<NotificationsSettings>.Instance.Sound.SuccessSound;
            var failSound = XtSingleton<NotificationsSettings>.Instance.Sound.FailureSound;
            var overwriteIfExists = behavior.OverwriteExistingOutput;
            var generateLogFile = behavior.GenerateLogFile;
            var sendStatistics = behavior.SendStatistics;
            var showLeftPanel = behavior.ShowLeftPanel;
            var colorSchemeValue = behavior.ColorSchemeValue;
            var generateDefaultOutput = behavior.GenerateDefaultOutput;
            var uiScaleFactorValue = behavior.UiScaleFactorValue;
            var openOutputFolderValue = behavior.OpenOutputFolderValue;
            var customizeViewModel = new CustomizeViewModel(CoreInterface.ProSettingsManager.GetPropertyManager(typeof(BehaviorSettings)), null);
            new CustomizeDialog { DataContext = customizeViewModel, Owner = System.Windows.Application.Current.MainWindow }.ShowDialog();
            // Check which settings changed and send statistics
            if (behavior.AddOutputToMap != addOutputToMap)
            {
                this.LogToolUsage(StatisticsPropertyType.BehaviorAddOutputToMap, behavior.AddOutputToMap);
            }

            if (behavior.OverwriteExistingOutput != overwriteIfExists)
            {
                this.LogToolUsage(StatisticsPropertyType.BehaviorOverwriteExistingOutputDataset, behavior.OverwriteExistingOutput);
            }

            if (behavior.GenerateLogFile != generateLogFile)
            {
                CoreInterface.Logger.Reset();
                this.LogToolUsage(StatisticsPropertyType.BehaviorGenerateLogFile, behavior.GenerateLogFile);
            }

            if (behavior.SendStatistics != sendStatistics)
            {
                this.LogToolUsage(StatisticsPropertyType.BehaviorSendStatistics, behavior.SendStatistics);
            }

            if (behavior.FillInputFromToc != fillInputFromToc)
            {
                this.LogToolUsage(StatisticsPropertyType.BehaviorFillInputFromToc, behavior.FillInputFromToc);
            }

            if (behavior.GenerateDefaultOutput != generateDefaultOutput)
            {
                this.LogToolUsage(StatisticsPropertyType.BehaviorGenerateDefaultOutput, behavior.GenerateDefaultOutput);
            }

            if (behavior.ShowLeftPanel != showLeftPanel)
            {
                this.LogToolUsage(StatisticsPropertyType.BehaviorShowLeftPanel, behavior.ShowLeftPanel);
            }

            if (behavior.UiScaleFactorValue != uiScaleFactorValue)
            {
                this.LogToolUsage(StatisticsPropertyType.BehaviorUiScaleFactorValue, behavior.UiScaleFactorValue);
            }

            if (behavior.ColorSchemeValue != colorSchemeValue)
            {
                this.LogToolUsage(StatisticsPropertyType.BehaviorColorSchemeValue, behavior.ColorSchemeValue.ToString());
            }

            if (behavior.OpenOutputFolderValue != openOutputFolderValue)
            {
                this.LogToolUsage(StatisticsPropertyType.BehaviorOpenOutputFolderValue, behavior.OpenOutputFolderValue);
            }

            if (XtSingleton<NotificationsSettings>.Instance.GeoprocessingToolsEnabled != showForGpTools)
            {
                this.LogToolUsage(StatisticsPropertyType.NotificationsShowForGPTools, XtSingleton<NotificationsSettings>.Instance.GeoprocessingToolsEnabled);
            }

            if (XtSingleton<NotificationsSettings>.Instance.XtToolsEnabled != showForXtTools)
            {
                this.LogToolUsage(StatisticsPropertyType.NotificationsShowForXTTools, XtSingleton<NotificationsSettings>.Instance.XtToolsEnabled);
            }

            if (XtSingleton<NotificationsSettings>.Instance.Sound.PlaySuccessNotificationSound != playSound)
            {
                this.LogToolUsage(StatisticsPropertyType.NotificationsPlaySound, XtSingleton<NotificationsSettings>.Instance.Sound.PlaySuccessNotificationSound);
            }

            PropertyHelper.GetPropertyInfo<SoundSettings, string>(sound => sound.SuccessSound);
            if (!string.Equals(XtSingleton<NotificationsSettings>.Instance.Sound.SuccessSound, successSound, System.StringComparison.InvariantCultureIgnoreCase))
            {
                this.LogToolUsage(StatisticsPropertyType.NotificationsSuccessSoundChanged, true);
            }

            PropertyHelper.GetPropertyInfo<SoundSettings, string>(sound => sound.FailureSound);
            if (!string.Equals(XtSingleton<NotificationsSettings>.Instance.Sound.FailureSound, failSound, System.StringComparison.InvariantCultureIgnoreCase))
            {
                this.LogToolUsage(StatisticsPropertyType.NotificationsFailSoundChanged, true);
            }

            this.ResetPendingState();
            return Task.CompletedTask;
        }
    }
}
