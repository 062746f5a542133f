/*
 * Opens the customization dialog modally and, after it closes, reports to statistics each behavior
 * and notification setting the user changed. Invoke first records the click, then takes a snapshot
 * of the current values and shows the dialog. It then compares each setting with its snapshot and
 * sends only the changed ones to the statistics manager under this command's ID. A change to the
 * logging switch also initializes the logger again. The end of the click is recorded after the
 * last comparison.
 */
namespace SoldeVik.TelroDor.UI.Service.Customize
{
    using System.Linq.Expressions;
    using System.Threading.Tasks;
    using SoldeVik.TelroDor.Core.Customization_old;
    using SoldeVik.TelroDor.Logging;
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
        /// <summary>
        /// Never assigned after construction, so IsLicensed is always true for this command.
        /// </summary>
        private readonly bool _licensed = true;
        public CustomizeItem()
        {
            // The class name becomes the ID, and the ID keys every statistics entry that Invoke
            // writes.
            ID = nameof(CustomizeItem);
        }

        protected override bool IsLicensed => _licensed;

        protected override Task Invoke()
        {
            SingletonHolder2255.RecordStart(ID, StatisticsPropertyType.Click);

            // The snapshot is taken before the dialog opens because the dialog may change these
            // settings in place, and the comparisons below need the old values.
            var behavior = XtSingleton<BehaviorSettings>.Instance;
            var playSound = XtSingleton<NotificationsSettings>.Instance.Sounds.PlaySound;
            var addOutputToMap = behavior.AddOutputToMap;
            var fillInputFromToc = behavior.FillInputWithSelectedLayersFromToc;
            var showForGpTools = XtSingleton<NotificationsSettings>.Instance.Show.ForGeoprocessingTools;
            var showForXtTools = XtSingleton<NotificationsSettings>.Instance.Show.ForXToolsProTools;
            var successSound = XtSingleton<NotificationsSettings>.Instance.Sounds.SuccessSound;
            var failSound = XtSingleton<NotificationsSettings>.Instance.Sounds.FailureSound;
            var overwriteIfExists = behavior.OverwriteExistingOutputDataset;
            var generateLogFile = behavior.EnableLog;
            var sendStatistics = behavior.ParticipateInQualityImprovementProgram;
            var showLeftPanel = behavior.View.ShowLeftPanelInDialogs;
            var colorSchemeValue = behavior.Theme.Accent;
            var generateDefaultOutput = behavior.GenerateDefaultOutputValue;
            var uiScaleFactorValue = behavior.View.UIScale;
            var openOutputFolderValue = behavior.OpenOutputFolderOption;
            // The view model gets the customizers that ToolCustomizer finds in the assembly
            // defining BehaviorSettings, with null as its second argument.
            var customizeViewModel = new CustomizeViewModel(ToolCustomizer.GetAll(typeof(BehaviorSettings).Assembly), null);
            // ShowDialog blocks until the dialog closes, so every check below sees the values as
            // the user left them; the main window is set as the owner.
            new CustomizeDialog { DataContext = customizeViewModel, Owner = System.Windows.Application.Current.MainWindow }.ShowDialog();
            // Check which settings changed and send statistics
            if (behavior.AddOutputToMap != addOutputToMap)
            {
                StatisticsManager.SetValue(ID, StatisticsPropertyType.BehaviorAddOutputToMap, behavior.AddOutputToMap);
            }

            if (behavior.OverwriteExistingOutputDataset != overwriteIfExists)
            {
                StatisticsManager.SetValue(ID, StatisticsPropertyType.BehaviorOverwriteExistingOutputDataset, behavior.OverwriteExistingOutputDataset);
            }

            if (behavior.EnableLog != generateLogFile)
            {
                // This is the only change that does more than record a statistic: the logger is
                // initialized again with new parameters before the new EnableLog value is
                // recorded.
                Logger.Initialize(new ArcGISPro.TelroDorModule.LoggerParameters());
                StatisticsManager.SetValue(ID, StatisticsPropertyType.BehaviorGenerateLogFile, behavior.EnableLog);
            }

            if (behavior.ParticipateInQualityImprovementProgram != sendStatistics)
            {
                StatisticsManager.SetValue(ID, StatisticsPropertyType.BehaviorSendStatistics, behavior.ParticipateInQualityImprovementProgram);
            }

            if (behavior.FillInputWithSelectedLayersFromToc != fillInputFromToc)
            {
                StatisticsManager.SetValue(ID, StatisticsPropertyType.BehaviorFillInputFromToc, behavior.FillInputWithSelectedLayersFromToc);
            }

            if (behavior.GenerateDefaultOutputValue != generateDefaultOutput)
            {
                StatisticsManager.SetValue(ID, StatisticsPropertyType.BehaviorGenerateDefaultOutput, behavior.GenerateDefaultOutputValue);
            }

            if (behavior.View.ShowLeftPanelInDialogs != showLeftPanel)
            {
                StatisticsManager.SetValue(ID, StatisticsPropertyType.BehaviorShowLeftPanel, behavior.View.ShowLeftPanelInDialogs);
            }

            if (behavior.View.UIScale != uiScaleFactorValue)
            {
                StatisticsManager.SetValue(ID, StatisticsPropertyType.BehaviorUiScaleFactorValue, behavior.View.UIScale);
            }

            if (behavior.Theme.Accent != colorSchemeValue)
            {
                // Unlike the other settings, the accent is recorded in its string form.
                StatisticsManager.SetValue(ID, StatisticsPropertyType.BehaviorColorSchemeValue, behavior.Theme.Accent.ToString());
            }

            if (behavior.OpenOutputFolderOption != openOutputFolderValue)
            {
                StatisticsManager.SetValue(ID, StatisticsPropertyType.BehaviorOpenOutputFolderValue, behavior.OpenOutputFolderOption);
            }

            // The notification settings are read again from the singleton instance at each
            // comparison instead of through a held reference.
            if (XtSingleton<NotificationsSettings>.Instance.Show.ForGeoprocessingTools != showForGpTools)
            {
                StatisticsManager.SetValue(ID, StatisticsPropertyType.NotificationsShowForGPTools, XtSingleton<NotificationsSettings>.Instance.Show.ForGeoprocessingTools);
            }

            if (XtSingleton<NotificationsSettings>.Instance.Show.ForXToolsProTools != showForXtTools)
            {
                StatisticsManager.SetValue(ID, StatisticsPropertyType.NotificationsShowForXTTools, XtSingleton<NotificationsSettings>.Instance.Show.ForXToolsProTools);
            }

            if (XtSingleton<NotificationsSettings>.Instance.Sounds.PlaySound != playSound)
            {
                StatisticsManager.SetValue(ID, StatisticsPropertyType.NotificationsPlaySound, XtSingleton<NotificationsSettings>.Instance.Sounds.PlaySound);
            }

            PropertyHelper.GetPropertyInfo<SoundSettings, string>(sound => sound.SuccessSound);
            // Sound names are compared ignoring case under the invariant culture, so changing only
            // the letter case, for example A.wav to a.wav, counts as unchanged; only the fact of a
            // change is recorded, as true, not the new sound.
            if (!string.Equals(XtSingleton<NotificationsSettings>.Instance.Sounds.SuccessSound, successSound, System.StringComparison.InvariantCultureIgnoreCase))
            {
                StatisticsManager.SetValue(ID, StatisticsPropertyType.NotificationsSuccessSoundChanged, true);
            }

            PropertyHelper.GetPropertyInfo<SoundSettings, string>(sound => sound.FailureSound);
            if (!string.Equals(XtSingleton<NotificationsSettings>.Instance.Sounds.FailureSound, failSound, System.StringComparison.InvariantCultureIgnoreCase))
            {
                StatisticsManager.SetValue(ID, StatisticsPropertyType.NotificationsFailSoundChanged, true);
            }

            // The end of the click is recorded with false as the second argument, which closes the
            // start recorded at the top.
            SingletonHolder2265.RecordEnd(ID, false);
            // All the work runs synchronously on the calling thread, so an already completed task
            // is returned.
            return Task.CompletedTask;
        }
    }
}
