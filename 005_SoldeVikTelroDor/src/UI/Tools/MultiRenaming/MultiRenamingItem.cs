/*
 * Opens the multi renaming window from a ribbon button, recording start and end statistics around
 * it. The window is built on the UI dispatcher, bound to a freshly set up view model, and wired
 * for drag and drop and closing.
 */
using System.Threading.Tasks;
using SoldeVik.TelroDor.UI.Common.Commands;
using SoldeVik.TelroDor.UI.View.Dialog;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Tools;
using SoldeVik.TelroDor.Tools.Statistics;
using SoldeVik.TelroDor.UI.ViewModels.MultiRenaming;

namespace SoldeVik.TelroDor.UI.Tools.MultiRenaming
{
	/// <summary>
	/// Button implementation to open the multi renaming window.
	/// </summary>
	public class MultiRenamingItem : BaseCommandItem
	{
        public MultiRenamingItem()
        {
            // The same component name serves as both ID and Name, and ID is also the statistics
            // key.
            ID = Name = ComponentNames.MultiRenaming;
            Category = CategorizedComponent.CaptionOf(ToolCatalog.ToolCategory2.DataTools);
        }

        protected override Task Invoke()
        {
            // The finally block records the end even if building or opening the window throws.
            try
            {
                //Statistics
                SingletonHolder2255.RecordStart(ID, StatisticsPropertyType.Click);
                // Dispatcher.Invoke runs the lambda synchronously on the UI thread, so all of this
                // work is done before Invoke returns.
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
                    // The view model is torn down only when the window closes, not when Invoke
                    // returns.
                    multiRenamingWindow.Closed += (o, e) => viewModel.Teardown();
                    // One drop handler is shared: the view model reads dropped items from it, and
                    // the window is registered as its drop target.
                    var dropSource = new ItemDropHandler();
                    viewModel.DropSource = dropSource;
                    DragDropManager.Instance.Register(multiRenamingWindow, dropSource);
                    //Open Window when is not loaded already
                    WindowPersistence.AttachWindowPersistence(ID, multiRenamingWindow);
                });
            }
            finally
            {
                //Statistics
                SingletonHolder2265.RecordEnd(ID, false);
            }
            return Task.CompletedTask;
		}
	}
}
