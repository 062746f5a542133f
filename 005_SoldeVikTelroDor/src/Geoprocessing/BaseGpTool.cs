/*
 * Adapts a ToolBase into a geoprocessing tool by forwarding its names, parameters, validation and
 * execution to the object returned by the abstract Tool property. Parameter wrappers are built
 * once and kept in the same order as the tool's parameters, so validation results and text values
 * are matched by index. Validation, value updates and execution are each queued on QueuedTask
 * without waiting for the queued work to finish.
 */
#nullable enable
using System;
using System.Diagnostics;
using System.Linq;
using ArcGIS.Core.Data;
using ArcGIS.Desktop.Core;
using ArcGIS.Desktop.Core.Geoprocessing;
using ArcGIS.Desktop.Framework.Threading.Tasks;
using SoldeVik.TelroDor.Core;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Tools;
using SoldeVik.TelroDor.Tools.Statistics;

namespace SoldeVik.TelroDor.Geoprocessing;

public abstract class BaseGpTool : IXTGPTool
{
    public virtual string DisplayName => Tool.DisplayName;
    public virtual string Name => Tool.Name;
    public virtual string Description => Tool.Description;
    public virtual string Category => Tool.Category;
    protected GpParameterBase[]? _parameters;

    /// <summary>
    /// Built on first access by converting each tool parameter through GpParameterFactory, then
    /// cached, so later changes to the tool's parameter list are not reflected here.
    /// </summary>
    public GpParameterBase[] Parameters
    {
        get
        {
            Trace.WriteLine("Parameters");
            return _parameters ?? (_parameters = Tool.Parameters.Select(p => GpParameterFactory.CreateParameter(p)).ToArray());
        }
    }

    protected abstract ToolBase Tool { get; }

    public virtual bool IsLicensed
    {
        get
        {
            Trace.WriteLine("=====================================================================");
            if (!LicenseChecker.HasRequiredLicense())
            {
                return false;
            }
            Trace.WriteLine("IsLicensed :: {0}");
            return true;
        }
    }

    public virtual void UpdateMessages()
    {
        Trace.WriteLine("UpdateMessages :: {0}");
        QueuedTask.Run(async () =>
        {
            var parameters = Tool.Parameters;
            int count = parameters.Count;
            for (int i = 0; i < count; i++)
            {
                // A parameter with errors gets only its errors joined by newlines and its warning
                // is cleared, so warnings appear only when there are no errors.
                var log = await Tool.ValidateParameter(parameters[i], false, false);
                Parameters[i].Error = log.HasErrors ? string.Join(Environment.NewLine, log.Errors) : null;
                Parameters[i].Warning = log.HasErrors || !log.HasWarnings ? null : string.Join(Environment.NewLine, log.Warnings);
            }
        });
        Trace.WriteLine("=====================================================================");
    }

    public virtual void UpdateParameters(string[] values)
    {
        Trace.WriteLine("UpdateParameters :: {0}");
        QueuedTask.Run(async () =>
        {
            // Only indices whose current text differs from the incoming value are set, one after
            // another; values must have at least as many entries as the tool has parameters.
            var tasks = Tool.Parameters.Select((p, i) => new { Parameter = p, i })
                .Where(pair =>
                    pair.Parameter.ValueAsText != values[pair.i])
                .Select(pair => pair.i)
                .ToArray();
            
            foreach (int i in tasks)
            {
                await Tool.Parameters[i].SetAsText(values[i]);
            }
        });
        Trace.WriteLine("=====================================================================");
    }
    
    public virtual void Execute(string[] values, ICancelTracker progressor, IToolMessages messages)
    {
        try
        {
            // Runs with the tool's own parameters under the strict option set; the finally block
            // commits statistics for the tool name even if queuing throws.
            QueuedTask.Run(() => Tool.Execute(Tool.Parameters, progressor, OptionSet.Strict, messages));
        }
        finally
        {
            StatisticsManager.CommitProperties(Tool.Name, false, Array.Empty<StatisticsPropertyType>());
        }
    }
}
