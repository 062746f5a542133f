/*
 * Opens the map scale manager as a dialog for the active map context. The button mirrors the state
 * of the shared MapScaleManagerTool singleton through StateChanged, and statistics are recorded
 * around each click.
 */
using System;
using System.Threading.Tasks;
using ArcGIS.Desktop.Mapping;
using SoldeVik.TelroDor.Tools.ScaleManager;
using SoldeVik.TelroDor.UI.Common.Commands;
using SoldeVik.TelroDor.UI.View;
using SoldeVik.TelroDor.UI.View.Dialog;
using SoldeVik.TelroDor.UI.ViewModels.MapScaleManager;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Tools.Statistics;
using SoldeVik.TelroDor.Utilities;

namespace SoldeVik.TelroDor.UI.Tools.ScaleManager
{
    /// <summary>
    /// Button implementation to launch the map scale manager.
    /// </summary>
    public class ScaleManagerItem : BaseCommandItem
    {
        /// <summary>
        /// Shared singleton instance. It holds this item's handler until Dispose removes it.
        /// </summary>
        private readonly MapScaleManagerTool _scaleTool;
        public ScaleManagerItem()
        {
            //Get the tool
            _scaleTool = XtSingleton<MapScaleManagerTool>.Instance;
            //When IsChecked property changed (set in tool constructor) then the UI (toggle) is updated
            _scaleTool.StateChanged += OnToolPropertyChanged;
            Caption = _scaleTool.DisplayName;
            // Name, category and description all come from the tool, so the button matches the
            // tool's metadata.
            ID = Name = _scaleTool.Name;
            Category = _scaleTool.Category;
            Description = _scaleTool.Description;
        }
        /// <summary>
        /// Read each time the ribbon queries it. OnToolPropertyChanged tells the ribbon to query
        /// again.
        /// </summary>
        public override bool IsEnabled => MapScaleManagerTool.IsAvailable();
        protected override async Task Invoke()
        {
            // The finally block records the end on every path, including the early return when no
            // map is active.
            try
            {
                //Statistics
                SingletonHolder2255.RecordStart(ID, StatisticsPropertyType.Click);
                var mapInfo = MapContextProvider.Instance.ActiveContext;
                // With no active map context, nothing is shown.
                if (mapInfo == null) return;
                //Get the window-ViewModel to open
                using (var viewModel = new MapScaleManagerViewModel(mapInfo))
                {
                    // Initialization completes before the window is created and bound.
                    await viewModel.Initialize();
                    var scaleManagerWindow = new MapScaleManagerWindow
                    {
                        DataContext = viewModel
                    };
                    //Set the window owner and show it
                    scaleManagerWindow.Owner = System.Windows.Application.Current.MainWindow;
                    // The view model is disposed as soon as this call returns, so it must not be
                    // used after the window's lifetime ends here.
                    WindowPersistence.ShowDialog(ID, scaleManagerWindow);

                }
            }
            finally
            {
                //Statistics
                SingletonHolder2265.RecordEnd(ID, false);
            }
        }

        /// <summary>
        /// Removing the handler lets the singleton tool stop referencing this item.
        /// </summary>
        protected override void Dispose()
        {
            _scaleTool.StateChanged -= OnToolPropertyChanged;
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Both flags are raised, so any tool state change makes the ribbon re-read enabled as well
        /// as checked.
        /// </summary>
        private void OnToolPropertyChanged(object sender, EventArgs e)
        {
            OnPropertyChanged("IsChecked");
            OnPropertyChanged("IsEnabled");
        }
    }
}
