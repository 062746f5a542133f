using System.Threading.Tasks;
using SoldeVik.TelroDor.UI.Common.Commands;
using SoldeVik.TelroDor.UI.View.Dialog;

namespace SoldeVik.TelroDor.UI.Tools.MultiRenaming
{
	/// <summary>
	/// Button implementation to open the multi renaming window.
	/// </summary>
	public class MultiRenamingItem : BaseCommandItem
	{
        public MultiRenamingItem()
        {
            Image = ToolImages.MultiRenaming;
            CommandGuid = ToolGuids.MultiRenaming;
            Category = ToolCategories.Data;
        }

        protected override Task Invoke()
        {
            try
            {
                //Statistics
                Globals.StatisticsTabViewModel.UsageStatisticsWriter(CommandGuid);
                System.Windows.Application.Current.Dispatcher.Invoke(() =>
                {
                    MultiRenamingViewModel viewModel = new MultiRenamingViewModel();
                    viewModel.Setup();
                    //Create the Window asociated with the viewModel
                    var multiRenamingWindow = new MultiRenamingWindow
                    {
                        DataContext = viewModel
                    };
                    multiRenamingWindow.Owner = System.Windows.Application.Current.MainWindow;
                    multiRenamingWindow.Closed += (o, e) => viewModel.Teardown();
                    var dropSource = new MultiRenamingDropSource();
                    viewModel.DropSource = dropSource;
                    DragDropManager.Instance.Register(multiRenamingWindow, dropSource);
                    //Open Window when is not loaded already
                    WindowsManager.Show(CommandGuid, multiRenamingWindow);
                });
            }
            finally
            {
                //Statistics
                Globals.StatisticsTabViewModel.UsageStatisticsWriter(CommandGuid, false);
            }
            return Task.CompletedTask;
		}
	}
}
