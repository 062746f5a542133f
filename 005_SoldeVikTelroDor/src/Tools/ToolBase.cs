/*
 * Provides the shared base for tools. It builds the parameter collection on first use and hooks
 * each parameter's change event so that the parameter and the parameters depending on it are
 * revalidated. Validation runs on the ArcGIS QueuedTask, and execution results are mapped to
 * Success, Cancel or Failure, recorded in statistics and then published. Parameters created by the
 * getter are the same ones that Initialize later gives validation callbacks, and change handling
 * uses those callbacks for dependent parameters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using ArcGIS.Desktop.Framework.Threading.Tasks;
using SoldeVik.TelroDor.Core;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Properties;
using SoldeVik.TelroDor.Tools.History;
using SoldeVik.TelroDor.Tools.Settings;
using SoldeVik.TelroDor.Tools.Statistics;
using SoldeVik.TelroDor.Utilities;

namespace SoldeVik.TelroDor.Tools;

public abstract class ToolBase : CategorizedComponent, IToolDefinition, IToolMetadata, IDisplayable, INamed
{
    /// <summary>
    /// Filled only by the Parameters getter; SubscribeToParameterEvents reads this field directly,
    /// so it needs the getter to have run first.
    /// </summary>
    private IParameterCollection _parameters;

    public abstract IParameterCollection ConstructParameters();

    protected abstract Task<IMessageLog> ValidateParameterInternal(IMessageLog result, IParameter param);

    public abstract Task Execute(IParameterCollection parameters, ICancelTracker trackCancel = null, OptionSet options = null, IToolMessages messages = null);

    /// <summary>
    /// Keyed by parameter name, so revalidating a parameter replaces its earlier entry.
    /// </summary>
    private readonly Dictionary<string, IMessageLog> _validationResults = new Dictionary<string, IMessageLog>();

    protected AsyncLock Lock { get; } = new AsyncLock();

    public ToolBase()
    {
    }

    public IParameterCollection Parameters
    {
        get
        {
            // Subscription happens only together with the first construction, so repeated reads do
            // not attach the handler again.
            if (_parameters == null)
            {
                _parameters = ConstructParameters();
                SubscribeToParameterEvents();
            }

            return _parameters;
        }
    }

    public virtual bool AddToHistory => true;

    public async Task Initialize()
    {
        // Yielding first returns control to the caller before the parameters are built and the
        // subclass hook runs.
        await Task.Yield();

        var parameters = Parameters;

        foreach (var p in parameters.OfType<ToolParameter2>())
        {
            // Parameter_ValueChanged calls this callback for parameters that depend on a changed
            // one; parameters that are not ToolParameter2 get no callback and are skipped there.
            p.ExecuteCallback = () => ValidateParameter(p, false, false);
        }

        // Only the first data source collection found is set to the project default.
        var sr = parameters.OfType<IDataSourceCollection2>().FirstOrDefault();
        if (sr != null)
            sr.UseProjectDefault = true;

        await OnInitialize();
    }

    /// <summary>
    /// Update parameter values using internal names to identify parameters.
    /// </summary>
    public async Task ApplyValues(IEnumerable<KeyValuePair<string, string>> values)
    {
        // A null sequence changes nothing; otherwise each value is looked up by internal name and
        // awaited one at a time, in enumeration order.
        if (values is not null)
            foreach (var kv in values)
            {
                await Parameters[kv.Key].SetAsText(kv.Value);
            }
    }

    protected virtual async Task OnInitialize()
    {
        await Task.Yield();
    }

    public void SubscribeToParameterEvents()
    {
        foreach (var parameter in _parameters)
        {
            parameter.ValueChanged += Parameter_ValueChanged;
        }
    }

    /// <summary>
    /// Because this is async void, exceptions cannot reach whoever raised the event, so they are
    /// logged here. Each dependent's failure is swallowed on its own so that the remaining
    /// dependents are still validated.
    /// </summary>
    private async void Parameter_ValueChanged(IParameter parameter)
    {
        try
        {
            await ((ToolParameter2)parameter).Validate();

            // Also validate any parameters that indicate dependence on the current parameter
            foreach (var p in _parameters.Where(x => x.HostParameters.Contains(parameter)))
            {
                try
                {
                    var validate = ((ToolParameter2)p).ExecuteCallback;
                    if (validate != null)
                        await validate();
                }
                catch { }
            }
        }
        catch (Exception ex)
        {
            Log.Error(ex, "Parameter_ValueChanged");
        }
    }

    public virtual void ValidateParameters(IParameterCollection parameters)
    {
        foreach (var parameter in parameters)
        {
        }
    }

    /// <summary>
    /// Returns a High-severity error when there are no parameters or the parameter is null. An
    /// exception thrown during validation is turned into a High-severity log that carries the
    /// exception text, so callers always get a result rather than a throw from validation itself.
    /// </summary>
    public async Task<IMessageLog> ValidateParameter(IParameter param, bool invokedFromGpTool = false, bool forceValidate = false)
    {
        IMessageLog result = null;

        if (Parameters == null || param == null)
            return ValidationHelpers.FromError(string.Empty, ErrorSeverity.High);

        result = ValidationHelpers.CreateForTarget(param);

        try
        {
            await QueuedTask.Run(async () =>
            {
                result = ValidationHelpers.CreateForTarget(param);
                result = await ValidateParameterInternal(result, param);
            }, TaskCreationOptions.None);
        }
        catch (Exception ex)
        {
            Log.Error(ex, "Validation of {0} failed.", param.Name);
            result = ValidationHelpers.FromError(string.Format(SoldeVik.TelroDor.Properties.Resources.ParameterValidationFailed, param.DisplayName, ex.ToString()), ErrorSeverity.High);
        }

        // Display text is refreshed for the parameter and its dependents whether validation
        // succeeded or failed.
        param.SetValueFromText(nameof(IParameter.DisplayValue));

        foreach (var p in Parameters.Where(x => x.HostParameters.Contains(param)))
        {
            p.SetValueFromText(nameof(IParameter.DisplayValue));
        }

        _validationResults[param.Name] = result.Clone();

        return result;
    }

    private static List<ToolParameter> GetEnvironments()
    {
        var be = XtSingleton<BehaviorSettings>.Instance;
        return [
            new ToolParameter() { Name = "PROPAGATERELATED", Value = be.PropagateRelated.ToString() },
            new ToolParameter() { Name = "CHANGERELATED", Value = be.ChangeRelated.ToString() }
        ];
    }

    public async Task<ExecutionResult> ExecuteAsync(IParameterCollection parameters, ICancelTracker trackCancel = null, OptionSet options = null)
    {
        ExecutionResult result = null;
        ToolMessages messages = new ToolMessages();
        try
        {
            await Execute(parameters, trackCancel, options, messages);

            // Success statistics are skipped only when the keep-open setting is on and there are
            // errors or warnings; for example, keep-open on with one warning skips them, while
            // keep-open off always saves them.
            if (!XtSingleton<BehaviorSettings>.Instance.KeepDialogOpenIfThereAreMessages || !messages.HasErrors && !messages.HasWarnings)
                SaveStatistics(new ExecutionResult(ToolResult.Success, messages));

            result = new ExecutionResult(ToolResult.Success, messages);
        }
        catch (OperationCanceledException)
        {
            SaveStatistics(new ExecutionResult(ToolResult.Cancel, messages));

            result = new ExecutionResult(ToolResult.Cancel, messages);
        }
        catch (Exception ex) when (ex.Message.Contains("Operation cancelled", StringComparison.OrdinalIgnoreCase))//ArcGIS.Core.CallbackFailedException
        {
            SaveStatistics(new ExecutionResult(ToolResult.Cancel, messages));

            result = new ExecutionResult(ToolResult.Cancel, messages);
        }
        catch (Exception ex)
        {
            var report = messages.BuildError();
            Log.Error(ex, "Executing tool" + report + $"\r\n//SDK: {AutoUpdater.ProductSdkVersion}");

            SaveStatistics(new ExecutionResult(ToolResult.Failure, messages, ex));

            result = new ExecutionResult(ToolResult.Failure, messages, ex);
        }

        // Every outcome gets the same identifying data attached and is published before it is
        // returned.
        result.Id = Name;
        result.Tool = new History.Tool(this);
        result.Parameters = new ToolParameters(parameters);
        ExecutionResultMessenger.Publish(new ExecutionResultEventArgs2(result));
        return result;
    }

    private void SaveStatistics(ExecutionResult result)
    {
        try
        {
            var messages = result.Messages;

            if (messages.HasErrors || messages.HasWarnings)
                StatisticsManager.SetValue(Name, StatisticsPropertyType.FinishedWithMessages, true);

            var r = result.Status;

            // An unknown status throws here; the catch at the end of the method swallows it, so
            // the statistics for that run are simply not recorded.
            RunResultType resultType = r switch
            {
                ToolResult.Success => RunResultType.Success,
                ToolResult.Cancel => RunResultType.Cancel,
                ToolResult.Failure => RunResultType.Failure,
                _ => throw new ArgumentOutOfRangeException()
            };

            StatisticsManager.SetValue(Name, StatisticsPropertyType.RunResult, resultType);

            // OpenTime and Click are committed immediately only after a failure; for other
            // outcomes they stay pending until SaveState commits them.
            if (r != ToolResult.Failure)
                return;

            StatisticsManager.CommitProperties(Name, true,
                StatisticsPropertyType.OpenTime,
                StatisticsPropertyType.Click);
        }
        catch { } // don't crash the product over statistics
    }

    public void SaveState()
    {
        // Pending statistics for this tool are committed before its state is serialized.
        StatisticsManager.CommitProperties(Name);
        ToolStateSerializer.Save(this);
    }

    public virtual void SaveParametersState() { }

    public void LoadState()
    {
        ToolStateSerializer.Load(this);
    }

    public virtual void LoadParametersState() { }

    public virtual IParameterCollection FilterParameters(IParameterCollection parameters)
    {
        return parameters;
    }

    /// <summary>
    /// Null by default.
    /// </summary>
    public virtual IToolDefinition GetRealTool(IParameterCollection parameters) => null;
}
