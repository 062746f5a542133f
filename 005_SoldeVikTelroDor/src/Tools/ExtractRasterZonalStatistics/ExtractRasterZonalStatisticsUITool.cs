/*
 * Provides a hidden, customizable UI tool that shows one parameter set for raster zonal statistics
 * and forwards the work to one of two singleton tools, picked by an output-type choice.
 * ConstructParameters takes the new-table runner's parameters, adds an enum parameter for
 * appending to the input table or writing a new table, and links the parameters as hosts of one
 * another. GetRealTool maps that choice to a concrete tool, and validation is sent to that tool,
 * while Execute always throws. SaveParametersState copies the output type and, for each statistic,
 * an inclusion flag and a field name into customizable properties; LoadParametersState writes them
 * back into the parameters.
 */
#nullable enable
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using System.Xml.Serialization;
using ESRI.ArcGIS.ItemIndex;
using SoldeVik.TelroDor.Core;
using SoldeVik.TelroDor.Core.Customization_old;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Parameters;
using SoldeVik.TelroDor.Utilities;

namespace SoldeVik.TelroDor.Tools.ExtractRasterZonalStatistics;

[Customizable(CustomizableAttribute.CustomizationGroup.Components, IsHidden = true)]
public sealed class ExtractRasterZonalStatisticsUITool : ToolBase
{
    /// <summary>
    /// Both tools come from XtSingleton, so any state they hold is shared with every other user of
    /// the same instances.
    /// </summary>
    private readonly ZonalStatisticsRunner _newTableTool = XtSingleton<ZonalStatisticsRunner>.Instance;
    private readonly RasterZonalStatisticsWorkflowTool _appendTool = XtSingleton<RasterZonalStatisticsWorkflowTool>.Instance;

    public override IParameterCollection ConstructParameters()
    {
        // The collection starts as the new-table runner's set, so the "InputTable" and
        // "StatisticsParameters" names looked up below must exist in it.
        IParameterCollection parameters = _newTableTool.ConstructParameters();
        IParameter inputTableParam = parameters["InputTable"];

        EnumValueParameter<RasterStatisticsOutputType> rasterStatisticsOutputParam =
            new EnumValueParameter<RasterStatisticsOutputType>(Name,
                "RasterStatisticsOutput",
                ParameterType.Required,
                ParameterDirection.Input);
        // Starts on InputTable, the same default the CustomizableProperty attribute gives
        // RasterStatisticsOutput.
        rasterStatisticsOutputParam.Value = RasterStatisticsOutputType.InputTable;

        // The link is registered in both directions, so the output choice and the input table are
        // each a host of the other.
        rasterStatisticsOutputParam.AddHostParameter(inputTableParam);

        ((ToolParameter2)inputTableParam).AddHostParameter(rasterStatisticsOutputParam);

        // The statistics choice is made a host of the output choice only after the output choice
        // has been added to the collection.
        parameters.Add(rasterStatisticsOutputParam);

        ((EnumChoiceParameter<StatisticsParameter>)parameters["StatisticsParameters"])
            .AddHostParameter(rasterStatisticsOutputParam);

        return parameters;
    }

    public override IToolDefinition GetRealTool(IParameterCollection parameters)
    {
        // InputTable selects the append workflow tool and NewTable selects the runner; any other
        // value, such as an undefined integer cast to the enum, throws
        // ArgumentOutOfRangeException.
        switch (((EnumValueParameter<RasterStatisticsOutputType>)parameters["RasterStatisticsOutput"]).Value)
        {
            case RasterStatisticsOutputType.InputTable:
                return _appendTool;

            case RasterStatisticsOutputType.NewTable:
                return _newTableTool;

            default:
                throw new ArgumentOutOfRangeException(nameof(parameters));
        }
    }

    protected override Task<IMessageLog> ValidateParameterInternal(IMessageLog result, IParameter param)
    {
        // Uses this tool's own Parameters rather than an argument, and casts the result, so both
        // singletons must derive from RasterZonalStatisticsBaseTool or an InvalidCastException is
        // thrown.
        return ((RasterZonalStatisticsBaseTool)GetRealTool(Parameters)).ValidateParameter(result,
            param, Parameters);
    }

    public override Task Execute(IParameterCollection parameters,
        ICancelTracker? trackCancel = default, OptionSet? options = default,
        IToolMessages? messages = default)
    {
        // This wrapper never runs anything itself.
        throw new NotSupportedException();
    }

    public override void SaveParametersState()
    {
        EnumValueParameter<RasterStatisticsOutputType> parameter =
            (EnumValueParameter<RasterStatisticsOutputType>)Parameters["RasterStatisticsOutput"];
        RasterStatisticsOutput = parameter.Value;

        EnumChoiceParameter<StatisticsParameter> statisticsChoiceParameter =
            (EnumChoiceParameter<StatisticsParameter>)Parameters["StatisticsParameters"];
        // A key present in DisplayNames is treated as a selected statistic, and its value becomes
        // the saved field name.
        IReadOnlyDictionary<StatisticsParameter, string> statisticsParameters =
            statisticsChoiceParameter.DisplayNames;

        // Each config is created if it is null, so all seven are non-null after a save. For a
        // missing key, Add becomes false and FieldName keeps its earlier value. Example: with only
        // MIN and SUM present, Min.Add and Sum.Add are true and the other five are false.
        Count ??= new CountConfig();
        Count.Add = statisticsParameters.TryGetValue(StatisticsParameter.COUNT, out string? countFieldName);
        if (Count.Add)
            Count.FieldName = countFieldName!;

        Min ??= new MinConfig();
        Min.Add = statisticsParameters.TryGetValue(StatisticsParameter.MIN, out string? minFieldName);
        if (Min.Add)
            Min.FieldName = minFieldName!;

        Max ??= new MaxConfig();
        Max.Add = statisticsParameters.TryGetValue(StatisticsParameter.MAX, out string? maxFieldName);
        if (Max.Add)
            Max.FieldName = maxFieldName!;

        Range ??= new RangeConfig();
        Range.Add = statisticsParameters.TryGetValue(StatisticsParameter.RANGE, out string? rangeFieldName);
        if (Range.Add)
            Range.FieldName = rangeFieldName!;

        Sum ??= new SumConfig();
        Sum.Add = statisticsParameters.TryGetValue(StatisticsParameter.SUM, out string? sumFieldName);
        if (Sum.Add)
            Sum.FieldName = sumFieldName!;

        Mean ??= new MeanConfig();
        Mean.Add = statisticsParameters.TryGetValue(StatisticsParameter.MEAN, out string? meanFieldName);
        if (Mean.Add)
            Mean.FieldName = meanFieldName!;

        StDev ??= new StDevConfig();
        StDev.Add = statisticsParameters.TryGetValue(StatisticsParameter.STDEV, out string? stdevFieldName);
        if (StDev.Add)
            StDev.FieldName = stdevFieldName!;
    }

    public override void LoadParametersState()
    {
        // Bundles the growing key list with the choice parameter so both can be handed by ref to
        // ApplyStatisticParameter.
        ParametersState loadState = new ParametersState();

        ((EnumValueParameter<RasterStatisticsOutputType>)Parameters["RasterStatisticsOutput"])
            .Value = RasterStatisticsOutput;

        loadState.selectedParametersKeys = new List<StatisticsParameter>();
        loadState.statisticsParameter =
            (EnumChoiceParameter<StatisticsParameter>)Parameters["StatisticsParameters"];

        // A null config is skipped, so that statistic stays unselected and its default field name
        // is left as it was. The call order here (COUNT, MIN, MAX, MEAN, RANGE, STDEV, SUM) sets
        // the order of Keys, which differs from the order used when saving.
        if (Count is not null)
        {
            ApplyStatisticParameter(
                StatisticsParameter.COUNT,
                Count.Add,
                Count.FieldName,
                ref loadState);
        }

        if (Min is not null)
        {
            ApplyStatisticParameter(StatisticsParameter.MIN,
                Min.Add,
                Min.FieldName,
                ref loadState);
        }

        if (Max is not null)
        {
            ApplyStatisticParameter(StatisticsParameter.MAX,
                Max.Add,
                Max.FieldName,
                ref loadState);
        }

        if (Mean is not null)
        {
            ApplyStatisticParameter(StatisticsParameter.MEAN,
                Mean.Add,
                Mean.FieldName,
                ref loadState);
        }

        if (Range is not null)
        {
            ApplyStatisticParameter(StatisticsParameter.RANGE,
                Range.Add,
                Range.FieldName,
                ref loadState);
        }

        if (StDev is not null)
        {
            ApplyStatisticParameter(StatisticsParameter.STDEV,
                StDev.Add,
                StDev.FieldName,
                ref loadState);
        }

        if (Sum is not null)
        {
            ApplyStatisticParameter(StatisticsParameter.SUM,
                Sum.Add,
                Sum.FieldName,
                ref loadState);
        }

        // Keys is assigned once with the whole list; if every config is null or not added, it
        // receives an empty list.
        loadState.statisticsParameter.Keys = loadState.selectedParametersKeys;
    }

    /// <summary>
    /// The key is added only when add is true, but the field name is written to both the
    /// description and DefaultFieldNames either way, so unselected statistics still keep their
    /// names. Passing by ref avoids copying the struct; the list is a reference and is shared in
    /// either case.
    /// </summary>
    internal static void ApplyStatisticParameter(StatisticsParameter parameter, bool add, string fieldName, ref ParametersState state)
    {
        if (add)
        {
            state.selectedParametersKeys.Add(parameter);
        }

        state.statisticsParameter.Descriptions[parameter].DefaultFieldName = fieldName;
        state.statisticsParameter.DefaultFieldNames[parameter] = fieldName;
    }

    /// <summary>
    /// The enum default is given as its int value because the attribute takes a type and an
    /// integer.
    /// </summary>
    [CustomizableProperty(typeof(RasterStatisticsOutputType), (int)RasterStatisticsOutputType.InputTable)]
    public RasterStatisticsOutputType RasterStatisticsOutput { get; set; }

    /// <summary>
    /// Null until a save runs or customization sets it; LoadParametersState skips a null config.
    /// </summary>
    [CustomizableProperty(default(CountConfig))]
    public CountConfig? Count { get; set; }

    [CustomizableProperty(default(MinConfig))]
    public MinConfig? Min { get; set; }

    [CustomizableProperty(default(MaxConfig))]
    public MaxConfig? Max { get; set; }

    [CustomizableProperty(default(RangeConfig))]
    public RangeConfig? Range { get; set; }

    [CustomizableProperty(default(SumConfig))]
    public SumConfig? Sum { get; set; }

    [CustomizableProperty(default(MeanConfig))]
    public MeanConfig? Mean { get; set; }

    [CustomizableProperty(default(StDevConfig))]
    public StDevConfig? StDev { get; set; }

    /// <summary>
    /// A config created with new starts with Add false and FieldName null; the attribute values are
    /// only declared customization defaults, not initial values.
    /// </summary>
    public sealed class CountConfig
    {
        [CustomizableProperty(true)]
        public bool Add { get; set; }

        [CustomizableProperty("Count_Val")]
        public string FieldName { get; set; }
    }

    public sealed class MinConfig
    {
        [CustomizableProperty(true)]
        public bool Add { get; set; }

        [CustomizableProperty("Min_Val")]
        public string FieldName { get; set; }
    }

    public sealed class MaxConfig
    {
        [CustomizableProperty(true)]
        public bool Add { get; set; }

        [CustomizableProperty("Max_Val")]
        public string FieldName { get; set; }
    }

    public sealed class RangeConfig
    {
        [CustomizableProperty(true)]
        public bool Add { get; set; }

        [CustomizableProperty("Range_Val")]
        public string FieldName { get; set; }
    }

    public sealed class SumConfig
    {
        [CustomizableProperty(true)]
        public bool Add { get; set; }

        [CustomizableProperty("Sum_Val")]
        public string FieldName { get; set; }
    }

    public sealed class MeanConfig
    {
        [CustomizableProperty(true)]
        public bool Add { get; set; }

        [CustomizableProperty("Mean_Val")]
        public string FieldName { get; set; }
    }

    public sealed class StDevConfig
    {
        [CustomizableProperty(true)]
        public bool Add { get; set; }

        [CustomizableProperty("StDev_Val")]
        public string FieldName { get; set; }
    }

    /// <summary>
    /// Auto layout lets the runtime order the two reference fields however it chooses.
    /// </summary>
    [StructLayout(LayoutKind.Auto)]
    internal struct ParametersState
    {
        public List<StatisticsParameter> selectedParametersKeys;
        public EnumChoiceParameter<StatisticsParameter> statisticsParameter;
    }
}
