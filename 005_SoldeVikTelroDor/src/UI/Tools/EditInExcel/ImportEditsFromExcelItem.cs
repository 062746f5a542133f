/*
 * Ribbon command that runs the Excel edit import behind a progress display, reports the outcome in
 * a message box and logs a timed execution record. The constructor subscribes to the tool's
 * StateChanged so the enabled state refreshes, and Dispose removes that subscription. Invoke
 * checks that editing is enabled and import is possible, awaits the import, and maps cancellation
 * and failures to a ToolResult. The record is saved once per outcome: failures inside their catch
 * blocks, success after the finally.
 */
using System.Threading.Tasks;
using ArcGIS.Desktop.Framework.Contracts;
using SoldeVik.TelroDor.Core;
using SoldeVik.TelroDor.Exceptions;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Tools.History;
using SoldeVik.TelroDor.Tools.Statistics;
using Tool = SoldeVik.TelroDor.Tools.History.Tool;
using SoldeVik.TelroDor.UI.Common.Commands;
using SoldeVik.TelroDor.Tools.EditInExcel;
using SoldeVik.TelroDor.Utilities;
using System;
using System.Diagnostics;
using System.Windows;
using MessageBox = ArcGIS.Desktop.Framework.Dialogs.MessageBox;
using SoldeVik.TelroDor.Tools;
using R = SoldeVik.TelroDor.Properties.Resources;

namespace SoldeVik.TelroDor.UI.Tools.EditInExcel
{
    public class ImportEditsFromExcelItem : BaseCommandItem
    {
        private readonly EditInExcelTool _editInExcelTool;
        public ImportEditsFromExcelItem()
        {
            ID = ComponentNames.ImportEditsFromExcel;
            // Kept in a field so Dispose can unsubscribe from the same instance the constructor
            // hooked.
            _editInExcelTool = XtSingleton<EditInExcelTool>.Instance;
            _editInExcelTool.StateChanged += IsEnabledChanged;
        }

        public override bool IsEnabled
        {
            get { return EditInExcelTool.CanImport; }
        }

        protected override async Task Invoke()
        {
            SingletonHolder2255.RecordStart(ID, StatisticsPropertyType.Click);
            // Raw Stopwatch ticks, not a wall-clock time; the same units go into the record's
            // Start and Finish.
            long idx = Stopwatch.GetTimestamp();
            ToolResult result = ToolResult.Success;
            Tool exe = new Tool();
            exe.Name = ID;
            try
            {
                try
                {
                    if (!ArcGIS.Desktop.Core.Project.Current.IsEditingEnabled)
                    {
                        MessageBox.Show(R.ErrorTargetNotEditable, Caption, MessageBoxButton.OK, MessageBoxImage.Warning);
                        // Returning here, or at the CanImport check below, skips the success block
                        // at the end, so no execution record or success message is produced; the
                        // finally still runs.
                        return;
                    }

                    // Checked again at click time, since IsEnabled only reflects the last
                    // StateChanged notification.
                    if (!EditInExcelTool.CanImport)
                    {
                        return;
                    }

                    var progressBarCaption = R.SavingEdits;
                    var progressBarUnit = R.ExportReadingExcelRows;

                    var task = ProgressTaskRunner.RunWithProgressAsync(progressBarCaption, progressBarUnit, EditInExcelTool.Import);

                    await task;

                }
                catch (OperationCanceledException)
                {
                    // Cancellation produces no execution record: result is no longer Success, and
                    // neither cancellation handler calls SaveExecution.
                    result = ToolResult.Cancel;
                    MessageBox.Show(R.ToolResultCancelled, Caption);
                }
                catch (UserCancelException)
                {
                    result = ToolResult.Cancel;
                    MessageBox.Show(R.ToolResultCancelled, Caption);
                }
                catch (ToolException ex)
                {
                    result = ToolResult.Failure;
                    // The record is saved here rather than after the finally, because the check at
                    // the end only saves successful runs.
                    SaveExecution(exe, result, idx, Stopwatch.GetTimestamp());
                    Log.Warning(ex, Caption);
                    MessageBox.Show(R.ToolResultFailed, Caption);
                }
                catch (Exception ex)
                {
                    result = ToolResult.Failure;
                    SaveExecution(exe, result, idx, Stopwatch.GetTimestamp());
                    SingletonHolder0275.LogException(ex);
                    MessageBox.Show(string.Concat(R.ToolResultFailed, Environment.NewLine, ex.Message), Caption);
                }
            }
            finally
            {
                // Runs on every path, including the early returns, cancellations and failures.
                SingletonHolder2265.RecordEnd(ID, false);
            }

            if (result == ToolResult.Success)
            {
                SaveExecution(exe, result, idx, Stopwatch.GetTimestamp());
                MessageBox.Show(R.ToolResultSuccess, Caption);
            }
        }

        protected override void Dispose()
        {
            _editInExcelTool.StateChanged -= IsEnabledChanged;
        }

        private void IsEnabledChanged(object sender, EventArgs e)
        {
            // Raising PropertyChanged for IsEnabled makes bound UI read CanImport again.
            OnPropertyChanged(nameof(IsEnabled));
        }

        private static void SaveExecution(Tool tool, ToolResult result, long start, long end)
        {
            ExecutionResult executionResult = new ExecutionResult();
            executionResult.Tool = tool;
            // Import takes no parameters, so an empty parameter list is recorded.
            executionResult.Parameters = new ToolParameters { Params = [] };
            executionResult.Id = tool.Name;
            executionResult.Status = result;
            executionResult.Start = start;
            executionResult.Finish = end;
            ExecutionResultLogger.SaveResult(executionResult);
        }
    }
}
