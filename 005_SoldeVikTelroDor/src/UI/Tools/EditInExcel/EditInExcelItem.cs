/*
 * Runs the edit-in-Excel command when its item is invoked. It checks licensing and that Excel is
 * installed, and can first ask whether to use the UI. Then it either opens a wizard dialog or
 * exports the selected table-of-contents item at once under a progress runner. Click, UI-choice
 * and run-result statistics are committed once, in the finally block. A history entry is written
 * only on the direct export path: after the try on success, or inside the catch blocks on failure.
 */
using System;
using System.Diagnostics;
using System.Threading.Tasks;
using System.Windows;
using MessageBox = ArcGIS.Desktop.Framework.Dialogs.MessageBox;
using SoldeVik.TelroDor.Utilities;
using R = SoldeVik.TelroDor.Properties.Resources;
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
            StatisticsManager.IncreaseValue(Name, StatisticsPropertyType.Click);

            // The early returns inside the try leave the method before the history check at the
            // end, so a missing license, missing Excel or a declined prompt writes no history.
            var result = ToolResult.Success;
            // These are raw Stopwatch ticks, not clock time, and they are stored as Start and
            // Finish in the history entry.
            var startTime = Stopwatch.GetTimestamp();
            var historyEntryTool = new History.Tool
            {
                Name = Name,
                DisplayName = Caption,
                Description = Description
            };
            // This is cleared before the wizard opens, so that path never writes history, whether
            // it succeeds or throws.
            var historyValid = true;
            try
            {
                if (!LicenseManager.IsLicensed())
                {
                    MessageBox.Show(R.LicenseRequiredMessage, Caption, MessageBoxButton.OK, MessageBoxImage.Warning);
                    return;
                }

                if (!OSUtils.IsExcelInstalled())
                {
                    MessageBox.Show(R.ExcelNotInstalledMessage, Caption, MessageBoxButton.OK, MessageBoxImage.Warning);
                    return;
                }

                var tool = XtSingleton<EditInExcelTool>.Instance;

                if (tool.AskAboutUI)
                {
                    var dialog = new MultipleOptionsDialog
                    {
                        DataContext = new EditInExcelUseUIViewModel(),
                        Owner = Application.Current.MainWindow
                    };

                    // Any result other than true, including null, ends the run. Name + "" gives
                    // the same key as Name and turns null into an empty string.
                    if (WindowPersistence.ShowDialog(Name + "", dialog) != true)
                        return;
                }

                var runWithUI = tool.UseUI;
                StatisticsManager
                    .SetValue(Name, StatisticsPropertyType.RunWithUI, runWithUI);

                var tocItem = EditInExcelTool.GetSelectedTocItem();

                // With no selected item there is nothing to export directly, so the wizard opens
                // even when the UI was not requested.
                if (tocItem == null || runWithUI)
                {
                    historyValid = false;

                    await tool.Initialize();
                    await ShowDialog(tool, tocItem);
                }
                else
                {
                    var description = R.EditInExcelExportToolTitle;
                    var error = R.EditInExcelExportToolError;

                    // Export runs under a progress display, and the two resource strings are
                    // passed for its title and its error text.
                    await ProgressTaskRunner.RunWithProgressAsync(description, error, tool.Export);

                    // Success is recorded only if Export returns without throwing.
                    StatisticsManager
                            .SetValue(Name, StatisticsPropertyType.RunResult, RunResultType.Success);
                }
            }
            catch (UserCancelException ex)
            {
                // A cancel writes no history, because the check after the try accepts only
                // Success.
                result = ToolResult.Cancel;
                StatisticsManager
                        .SetValue(Name, StatisticsPropertyType.RunResult, RunResultType.Cancel);
                Log.Warning(ex, Caption);
            }
            catch (ToolException ex)
            {
                result = ToolResult.Failure;
                // Failure history is written here because the check after the try handles only
                // success.
                if (historyValid)
                    RegisterHistory(historyEntryTool, result, startTime, Stopwatch.GetTimestamp());
                StatisticsManager
                        .SetValue(Name, StatisticsPropertyType.RunResult, RunResultType.Failure);
                Log.Warning(ex, Caption);
                // Only a ToolException shows a message box. Other exceptions are just logged.
                MessageBox.Show(R.ToolResultFailed, Caption, MessageBoxButton.OK, MessageBoxImage.Warning);
            }
            catch (Exception ex)
            {
                result = ToolResult.Failure;
                if (historyValid)
                    RegisterHistory(historyEntryTool, result, startTime, Stopwatch.GetTimestamp());
                StatisticsManager
                        .SetValue(Name, StatisticsPropertyType.RunResult, RunResultType.Failure);
                Log.Warning(ex, Caption);
            }
            finally
            {
                // This runs on every exit, including the early returns, so the click and UI-choice
                // values are always committed.
                StatisticsManager.CommitProperties(Name, false);
            }

            if (result == ToolResult.Success && historyValid)
            {
                RegisterHistory(historyEntryTool, result, startTime, Stopwatch.GetTimestamp());
            }
        }

        /// <summary>
        /// Builds an entry keyed by the tool name with an empty parameter list, then saves it
        /// through ExecutionResultLogger.
        /// </summary>
        private void RegisterHistory(History.Tool toolEntry, ToolResult result, long startTime, long stopTime)
        {
            var executionResult = new History.ExecutionResult();
            executionResult.Id = toolEntry.Name;
            executionResult.Tool = toolEntry;
            executionResult.Parameters = new History.ToolParameters { Params = [] };
            executionResult.Status = result;
            executionResult.Start = startTime;
            executionResult.Finish = stopTime;

            ExecutionResultLogger.SaveResult(executionResult);
        }

        private async Task ShowDialog(EditInExcelTool editInExcelTool, IMapNode tocItem)
        {
            var dispatcher = Application.Current.Dispatcher;

            // Off the UI thread, the method re-enters itself on the dispatcher. That inner call
            // has no awaits, so the whole modal dialog runs before the awaited operation
            // completes.
            if (!dispatcher.CheckAccess())
            {
                await dispatcher.InvokeAsync(() => ShowDialog(editInExcelTool, tocItem));
                return;
            }

            var viewModel = new EditInExcelViewModel(editInExcelTool, MapContextProvider.Instance.ActiveContext, tocItem);

            try
            {
                var ui = new XtWizardForm
                {
                    DataContext = viewModel,
                    Owner = Application.Current.MainWindow
                };
                ui.LoadResources(Name);
                // The open-time measurement starts just before the modal dialog blocks.
                StatisticsManager.BeginSetElapsedTimeValue(Name, StatisticsPropertyType.OpenTime);
                WindowPersistence.ShowDialog(Name, ui);
            }
            finally
            {
                // The view model is disposed whether the dialog closes normally or throws.
                viewModel?.Dispose();
            }
        }
    }
}
