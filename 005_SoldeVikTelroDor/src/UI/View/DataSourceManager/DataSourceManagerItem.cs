using ArcGIS.Desktop.Mapping;
using System;
using System.Threading.Tasks;
using SoldeVik.TelroDor.Tools.Statistics;
using SoldeVik.TelroDor.UI.Common.Commands;
using SoldeVik.TelroDor.UI.View.Dialog;
using SoldeVik.TelroDor.UI.ViewModels.DataSourceManager;
using SoldeVik.TelroDor.Utilities;
using SoldeVik.TelroDor.Tools.DataSourceManager;
using ArcGIS.Desktop.Core;
using ArcGIS.Desktop.Catalog;

namespace SoldeVik.TelroDor.UI.View.DataSourceManager
{
    public sealed class DataSourceManagerItem : BaseCommandItem
    {
        #region Private Fields

        private readonly DataSourceManagerTool dataSourceManagerTool;

        #endregion Private Fields
        #region Public Constructors

        public DataSourceManagerItem()
        {
            dataSourceManagerTool = XtSingleton<DataSourceManagerTool>.Instance;

            dataSourceManagerTool.StateChanged += DataSourceManagerItem_InteractiveSelectionSourceChanged;

            Caption = dataSourceManagerTool.Caption;
            TooltipHeading = dataSourceManagerTool.Caption;
            Tooltip = dataSourceManagerTool.Description;
            SmallImage = dataSourceManagerTool.SmallImage;
            LargeImage = dataSourceManagerTool.LargeImage;
            DisabledTooltipHeading = dataSourceManagerTool.Caption;
            DisabledTooltip = dataSourceManagerTool.DisabledTooltip;
        }

        #endregion Public Constructors
        #region Public Properties

        public override bool IsEnabled => dataSourceManagerTool.IsAvailable;
        #endregion Public Properties
        #region Protected Methods

        protected override async Task Invoke()
        {
            try
            {
                var list = await dataSourceManagerTool.GetTocElements();

                if (list != null && list.Count > 0)
                {
                    StatisticsService.RecordStart(Id, StatisticsPropertyType.Click);

                    using (var vm = new DSMToolViewModel(dataSourceManagerTool, list))
                    {
                        var window = new DataSourceManagerWindow { DataContext = vm };

                        window.Owner = ProApp.Current.Window;

                        StatisticsService.OpenTimeStatistic(Id, StatisticsPropertyType.OpenTime);

                        bool withoutLeftPanel = !SettingsManager.ShowLeftPanel;

                        if (withoutLeftPanel)
                        {
                            StatisticsService.SaveSetting(Id, StatisticsPropertyType.ShowWithoutLeftPanel, withoutLeftPanel);
                        }

                        DialogHelper.ShowDialog(Id, window);
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionHandler.LogException(ex);
            }
            finally
            {
                StatisticsService.RecordEnd(Id, false);
            }
        }

        protected sealed override void Dispose()
        {
            dataSourceManagerTool.StateChanged -= DataSourceManagerItem_InteractiveSelectionSourceChanged;

            base.Dispose();
        }

        #endregion Protected Methods
        #region Private Methods

        private void DataSourceManagerItem_InteractiveSelectionSourceChanged(object sender, System.EventArgs e)
        {
            OnPropertyChanged(nameof(IsEnabled));
        }

        #endregion Private Methods
    }
}
