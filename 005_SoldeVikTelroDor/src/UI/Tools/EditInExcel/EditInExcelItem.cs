using System;
using System.Diagnostics;
using System.Threading.Tasks;
using System.Windows;
using SoldeVik.TelroDor.Core;
using SoldeVik.TelroDor.Exceptions;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Tools.EditInExcel;
using SoldeVik.TelroDor.Tools.Statistics;
using SoldeVik.TelroDor.UI.Common.Commands;
using SoldeVik.TelroDor.UI.View;
using SoldeVik.TelroDor.UI.ViewModels;
using History = SoldeVik.TelroDor.Tools.History;

namespace SoldeVik.TelroDor.UI.Tools.EditInExcel
{
    public class EditInExcelItem : ToolItem<EditInExcelTool>
    {
        protected override async Task Invoke()
        {
            StatisticsManager.TrackTimeAndStart(Name, StatisticsPropertyType.Click);

            var result = ToolResult.Success;
            var startTime = Stopwatch.GetTimestamp();
            var historyEntryTool = new History.Tool
            {
                Name = Name,
                Caption = Caption,
                Category = Category
            };
            var historyValid = true;
            try
            {
                if (!LicenseManager.IsLicensed())
                {
                    Notifications.Instance.ShowWarningMessage(Strings.LicenseRequiredMessage, Caption);
                    return;
                }

                if (!ExcelUtils.IsExcelInstalled())
                {
                    Notifications.Instance.ShowWarningMessage(Strings.ExcelNotInstalledMessage, Caption);
                    return;
                }

                var tool = EditInExcelTool.Instance;

                if (tool.Busy)
                {
                    var dialog = new MultipleOptionsDialog
                    {
                        DataContext = new EditInExcelBusyViewModel(),
                        Owner = Application.Current.MainWindow
                    };

                    if (WindowManager.ShowDialog(Name + "", dialog) != true)
                        return;

                    tool.Cancel();
                }

                tool = new EditInExcelTool();

                var runWithUI = tool.RunWithUI;
                StatisticsManager
                    .Track(Name, StatisticsPropertyType.RunWithUI, runWithUI);

                var tocItem = ArcGisViewUtils.GetSelectedTocItem();

                if (tocItem == null || runWithUI)
                {
                    historyValid = false;

                    await tool.InitializeAsync();
                    await ShowDialog(tool, tocItem);
                }
                else
                {
                    var description = Strings.EditInExcelExportToolTitle;
                    var error = Strings.EditInExcelExportToolError;

                    await Notifications.Instance.RunTool(description, error, tool.Export);

                    StatisticsManager
                            .Track(Name, StatisticsPropertyType.RunResult, RunResultType.Success);
                }
            }
            catch (UserCancelException ex)
            {
                result = ToolResult.Cancel;
                StatisticsManager
                        .Track(Name, StatisticsPropertyType.RunResult, RunResultType.Cancel);
                Notifications.Log(ex, "");
            }
            catch (ToolException ex)
            {
                result = ToolResult.Failure;
                if (historyValid)
                    RegisterHistory(historyEntryTool, result, startTime, Stopwatch.GetTimestamp());
                StatisticsManager
                        .Track(Name, StatisticsPropertyType.RunResult, RunResultType.Failure);
                Notifications.Log(ex, "");
                Notifications.Instance.ShowWarningMessage(Strings.OperationFailedMessage, Caption);
            }
            catch (Exception ex)
            {
                result = ToolResult.Failure;
                if (historyValid)
                    RegisterHistory(historyEntryTool, result, startTime, Stopwatch.GetTimestamp());
                StatisticsManager
                        .Track(Name, StatisticsPropertyType.RunResult, RunResultType.Failure);
                Notifications.Log(ex, "");
            }
            finally
            {
                StatisticsManager.TrackTimeAndStop(Name, false);
            }

            if (result == ToolResult.Success && historyValid)
            {
                RegisterHistory(historyEntryTool, result, startTime, Stopwatch.GetTimestamp());
            }
        }

        private void RegisterHistory(History.Tool toolEntry, ToolResult result, long startTime, long stopTime)
        {
            var executionResult = new History.ExecutionResult();
            executionResult.SetToolEntry(toolEntry);
            executionResult.SetToolResult(result);
            executionResult.SetStartTime(startTime);
            executionResult.SetStopTime(stopTime);

            Registry.RegisterHistory(executionResult.ToHistoryEntry());
        }

        private async Task ShowDialog(EditInExcelTool editInExcelTool, IMapNode tocItem)
        {
            var dispatcher = Application.Current.Dispatcher;

            if (!dispatcher.CheckAccess())
            {
                await dispatcher.InvokeAsync(() => ShowDialog(editInExcelTool, tocItem));
                return;
            }

            var viewModel = new EditInExcelViewModel(editInExcelTool, ApplicationRef.CurrentProject, tocItem)
            {
                IsDialog = true
            };

            try
            {
                var ui = new SimpleWizardWindow
                {
                    DataContext = viewModel,
                    Owner = Application.Current.MainWindow
                };
                ui.ToolName = Name;
                StatisticsManager.TrackTimeAndStart(Name, StatisticsPropertyType.OpenTime);
                WindowManager.ShowDialog(Name, ui);
            }
            finally
            {
                viewModel?.Dispose();
            }
        }
    }
}
