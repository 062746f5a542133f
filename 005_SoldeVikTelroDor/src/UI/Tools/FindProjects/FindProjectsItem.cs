/*
 * Opens the find-projects window from a command, keeping at most one open at a time. Invoke
 * records the click and, unless a window is already open, builds the window on the UI dispatcher:
 * a fresh tool and view model, asynchronous model initialization, then a window owned by the main
 * window. Closing it records the end, clears the open flag and disposes the model.
 */
using System.Threading.Tasks;
using System.Windows;

using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Tools.FindProjects;
using SoldeVik.TelroDor.Tools.Statistics;
using SoldeVik.TelroDor.UI.Common;
using SoldeVik.TelroDor.UI.Common.Commands;

namespace SoldeVik.TelroDor.UI.Tools.FindProjects
{
    public sealed class FindProjectsItem : BaseCommandItem
    {
        /// <summary>
        /// Static, so every instance shares it. It is set once the window is built and cleared by
        /// the window's Closed handler.
        /// </summary>
        private static bool isOpen = false;
        private ExtentSource2 initializeFrom = ExtentSource2.None;

        public FindProjectsItem()
        {
            FindProjectsTool tool = new();

            Caption = tool.Name;
            Description = tool.Description;
            ID = Name = tool.Name;
            Category = tool.Category;
        }

        protected override Task Invoke()
        {
            try
            {
                var toolName = Name;
                SingletonHolder2255.RecordStart(toolName, StatisticsPropertyType.Click);

                // The early return still runs the finally block, so the end is recorded here too.
                if (isOpen)
                    return Task.CompletedTask;

                Application.Current.Dispatcher.Invoke<Task>(showFindProjectsWindow);
            }
            finally
            {
                SingletonHolder2265.RecordEnd(Name, false);
            }

            return Task.CompletedTask;
        }

        public ExtentSource2 InitializeFrom
        {
            get => initializeFrom;
            set => initializeFrom = value;
        }

        private async Task showFindProjectsWindow()
        {
            // Each window gets its own tool, seeded with the item's InitializeFrom value.
            FindProjectsTool tool = new() { InitializeFrom = InitializeFrom };

            FindProjectsViewModel vm = new(tool);

            await vm.Initialize();

            FindProjectsWindow wnd = new() { DataContext = vm, Owner = Application.Current.MainWindow };

            wnd.Closed += (s, e) =>
            {
                SingletonHolder2265.RecordEnd(Name, false);
                isOpen = false;
                vm.Dispose();
            };

            wnd.DatasetsView.Content = vm.Datasets;
            wnd.FoldersView.Content = vm.Folders;

            isOpen = true;
            StatisticsManager.BeginSetElapsedTimeValue(Name, StatisticsPropertyType.OpenTime);

            WindowPersistence.AttachWindowPersistence(Name, wnd);
        }
    }
}
