using System;
using System.Threading.Tasks;
using ArcGIS.Desktop.Mapping;
using SoldeVik.TelroDor.Tools.ScaleManager;
using SoldeVik.TelroDor.UI.Common.Commands;
using SoldeVik.TelroDor.UI.View;
using SoldeVik.TelroDor.UI.View.Dialog;
using SoldeVik.TelroDor.UI.ViewModels.MapScaleManager;

namespace SoldeVik.TelroDor.UI.Tools.ScaleManager
{
    /// <summary>
    /// Button implementation to launch the map scale manager.
    /// </summary>
    public class ScaleManagerItem : BaseCommandItem
    {
        private readonly MapScaleManagerTool _scaleTool;
        public ScaleManagerItem()
        {
            //Get the tool
            _scaleTool = ScaleManagerTool.Instance;
            //When IsChecked property changed (set in tool constructor) then the UI (toggle) is updated
            _scaleTool.PropertyChanged += OnToolPropertyChanged;
            Caption = _scaleTool.Caption;
            Title = _scaleTool.Caption;
            Image = _scaleTool.Image;
            CommandGuid = _scaleTool.Guid;
            Category = _scaleTool.Category;
            TooltipHeading = _scaleTool.Caption;
            Tooltip = _scaleTool.Tooltip;
        }
        public override bool IsEnabled => MapScaleManagerTool.CanSelect;
        protected override async Task Invoke()
        {
            try
            {
                //Statistics
                Globals.StatisticsTabViewModel.UsageStatisticsWriter(CommandGuid);
                var mapInfo = MapInfo.CreateFromMapView(MapView.Active);
                if (mapInfo == null) return;
                //Get the window-ViewModel to open
                using (var viewModel = new MapScaleManagerViewModel(mapInfo))
                {
                    await viewModel.InitializeAsync();
                    var scaleManagerWindow = new MapScaleManagerWindow
                    {
                        DataContext = viewModel
                    };
                    //Set the window owner and show it
                    scaleManagerWindow.Owner = System.Windows.Application.Current.MainWindow;
                    WindowsManager.ShowDialog(CommandGuid, scaleManagerWindow);

                }
            }
            finally
            {
                //Statistics
                Globals.StatisticsTabViewModel.UsageStatisticsWriter(CommandGuid, false);
            }
        }

        protected override void Dispose()
        {
            _scaleTool.PropertyChanged -= OnToolPropertyChanged;
            GC.SuppressFinalize(this);
        }

        private void OnToolPropertyChanged(object sender, EventArgs e)
        {
            OnPropertyChanged("IsChecked");
            OnPropertyChanged("IsEnabled");
        }
    }
}
