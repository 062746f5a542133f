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

namespace SoldeVik.TelroDor.UI.Tools.EditInExcel
{
    public class ImportEditsFromExcelItem : BaseCommandItem
    {
        private readonly EditInExcelTool _editInExcelTool;
        public ImportEditsFromExcelItem()
        {
            _editInExcelTool = XtSingleton<EditInExcelTool>.Instance;
            _editInExcelTool.IsEnabledChanged += IsEnabledChanged;
        }

        public override bool IsEnabled
        {
            get { return EditInExcelTool.IsEnabled; }
        }

        protected override async Task Invoke()
        {
            UsageTracker.Increment(StatisticsIdentifier, StatisticsPropertyType.Click);
            long idx = ToolStatistics.NextIndex();
            ToolResult result = ToolResult.Success;
            Tool exe = new Tool();
            exe.Id = StatisticsIdentifier;
            exe.Parameters = ToolParameterExtractor.Extract(this);
            exe.MapData = MapInformationProvider.Get(this);
            try
            {
                try
                {
                    if (!XtMapUtils.IsDataEdit())
                    {
                        Overlay.ErrorHandler.PublishWarning(Overlay.Container, Caption.AlertNotEditing, ToolParameterExtractor.Extract(this));
                        return;
                    }

                    if (!EditInExcelTool.IsEnabled)
                    {
                        return;
                    }

                    var progressBarCaption = Caption.ProgressBarExportData;
                    var progressBarUnit = Caption.UnitObjects;

                    var task = Module.Container.Overlay.Container.RunWithProgress(progressBarCaption, progressBarUnit, EditInExcelTool.Import);

                    await task;

                }
                catch (OperationCanceledException)
                {
                    result = ToolResult.Cancel;
                    Module.Container.Overlay.ErrorHandler.PublishFinished(Module.Container.Overlay.Container, Caption.WarningCanceled, Caption.ApplicationName);
                }
                catch (UserCancelException)
                {
                    result = ToolResult.Cancel;
                    Module.Container.Overlay.ErrorHandler.PublishFinished(Module.Container.Overlay.Container, Caption.WarningCanceled, Caption.ApplicationName);
                }
                catch (ToolException ex)
                {
                    result = ToolResult.Failure;
                    SaveExecution(exe, result, idx, ToolStatistics.NextIndex());
                    Logger.Warn(ex, Caption.LogA1x10);
                    Module.Container.Overlay.ShowClosableMessageBox(Module.Container.Overlay.Container, Caption.WarningFailed, Caption.ApplicationName);
                }
                catch (Exception ex)
                {
                    result = ToolResult.Failure;
                    SaveExecution(exe, result, idx, ToolStatistics.NextIndex());
                    Core.Reporting.ReportException(ex);
                    Module.Container.Overlay.ShowClosableMessageBox(Module.Container.Overlay.Container, string.Concat(Caption.ErrorUnexpected, Environment.NewLine, ex.Message), Caption.ApplicationName);
                }
            }
            finally
            {
                UsageTracker.Decrement(StatisticsIdentifier, false);
            }

            if (result == ToolResult.Success)
            {
                SaveExecution(exe, result, idx, ToolStatistics.NextIndex());
                Module.Container.Overlay.ErrorHandler.PublishFinished(Module.Container.Overlay.Container, Caption.WarningDone, Caption.ApplicationName);
            }
        }

        protected override void Dispose()
        {
            _editInExcelTool.IsEnabledChanged -= IsEnabledChanged;
            OverlayManager.ResetItem(this);
        }

        private void IsEnabledChanged(object sender, EventArgs e)
        {
            OverlayManager.NotifyView(this, Caption.ChangedIsEnabled);
        }

        private static void SaveExecution(Tool tool, ToolResult result, long start, long end)
        {
            ExecutionResult executionResult = new ExecutionResult();
            executionResult.Tool = tool;
            executionResult.Result = result;
            executionResult.Start = start;
            executionResult.End = end;
            ToolStatistics.Save(ToolStatistics.Serialize(executionResult));
        }
    }
}
