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
        private static bool isOpen = false;
        private ExtentSource2 initializeFrom = ExtentSource2.None;

        public FindProjectsItem()
        {
            FindProjectsTool tool = new();

            Caption = tool.Name;
            TooltipHeading = tool.Name;
            Tooltip = tool.Description;
            LargeImage = tool.LargeImage;
            SmallImage = tool.SmallImage;
            ToolName = tool.Name;
            Condition = tool.Condition;
        }

        protected override Task Invoke()
        {
            try
            {
                var toolName = ToolName;
                StatisticsHelper.RecordStart(toolName, StatisticsPropertyType.Click);

                if (isOpen)
                    return Task.CompletedTask;

                Application.Current.Dispatcher.Invoke<Task>(showFindProjectsWindow);
            }
            finally
            {
                StatisticsHelper.RecordEnd(ToolName, false);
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
            FindProjectsTool tool = new() { InitializeFrom = InitializeFrom };

            FindProjectsViewModel vm = new(tool);

            await vm.Initialize();

            FindProjectsWindow wnd = new() { DataContext = vm, Owner = Application.Current.MainWindow };

            wnd.Closed += (s, e) =>
            {
                StatisticsHelper.RecordEnd(ToolName, false);
                isOpen = false;
                vm.StopUpdateImageTee();
            };

            Module.Instance.Bind(wnd.DatasetsView, new CollectionViewModel(vm.Datasets));
            Module.Instance.Bind(wnd.FoldersView, new CollectionViewModel(vm.Folders));

            isOpen = true;
            StatisticsHelper.StartTimer(ToolName, StatisticsPropertyType.OpenTime);

            WindowHelper.Show(ToolName, wnd);
        }
    }
}
