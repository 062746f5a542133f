/*
 * Builds the parameter set for a polygon alignment tool, keeps the output coordinate system
 * parameter in step with the chosen coordinate system source, validates the output, ID field and
 * maximum deviation, and on execution copies the parameter values into an AlignmentSettings that
 * PolygonAlignmentOperation runs. LoadParametersState and SaveParametersState copy values between
 * the live parameters and the customizable properties. The coordinate system is persisted as WKT
 * only when the source is OTHER. _currentOutputCSSource mirrors the option parameter's value and
 * is set on construction, on update and on load.
 */
namespace SoldeVik.TelroDor.Tools.SquareOffPolygons;

using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ArcGIS.Desktop.Framework.Threading.Tasks;
using ArcGIS.Desktop.Mapping;
using SoldeVik.TelroDor.Core;
using SoldeVik.TelroDor.Core.Customization_old;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Objects.Geometry;
using SoldeVik.TelroDor.Parameters;
using SoldeVik.TelroDor.Tools.Parameters;
using SoldeVik.TelroDor.Tools.Statistics;
using SpatialReference = ArcGIS.Core.Geometry.SpatialReference;


[Customizable(CustomizableAttribute.CustomizationGroup.Components, IsHidden = true)]
public sealed class SquareOffPolygonsTool : ToolBase
{
    /// <summary>
    /// The inclusive range 1 to 44 serves both as the IntValueParameter bounds and as the check in
    /// ValidateParameterInternal, so both places stay consistent when these change.
    /// </summary>
    private const int MinimumMaxDeviation = 1;
    private const int MaximumMaxDeviation = 44;
    /// <summary>
    /// The customizable default of 10 on MaxDeviation below matches this value. Statistics also
    /// measure the chosen deviation against it.
    /// </summary>
    private const int DefaultMaxDeviation = 10;
    /// <summary>
    /// Holds the last option value seen; it starts at AS_INPUT in ConstructParameters and is
    /// overwritten from the option parameter in UpdateOutputCS and LoadParametersState.
    /// </summary>
    private OutputCSSource _currentOutputCSSource;

    [CustomizableProperty(typeof(OutputCSSource), 0)]
    public OutputCSSource OutputCSSourceValue { get; set; }
    [CustomizableProperty(10, IsHidden = true)]
    public int MaxDeviation { get; set; }
    [CustomizableProperty(null, IsHidden = true)]
    public IdField IdField { get; private set; }
    [CustomizableProperty("", IsHidden = true)]
    public string WellKnownText { get; private set; }

    private Dictionary<string, ISpatialReference> _otherCS = new Dictionary<string, ISpatialReference>();

    /// <summary>
    /// Parameters are added in a fixed order, and the names used here are the keys later read
    /// through the Parameters and parameters indexers in the other methods.
    /// </summary>
    public override IParameterCollection ConstructParameters()
    {
        DatasetOptions inputOptions = new DatasetOptions();
        inputOptions.DatasetType = XtDatasetType.FeatureClass;
        inputOptions.GeometryTypes = new[] { GeometryType.Polygon };
        SourceItemList inputFeatures = new (Name, ParameterNames.InputFeatures, inputOptions, ParameterType.Required, false);

        OutputFeatureClassParameter outputFeatures = new (Name, ParameterNames.OutputFeatures, ParameterType.Required);
        outputFeatures.SetGeometryType(GeometryType.Polygon);
        outputFeatures.AddHostParameter(inputFeatures);
        outputFeatures.AddUpdateHandler(UpdateOutputFeatureClass);

        // The initial choice is AS_INPUT, which is why the coordinate system parameter below
        // starts disabled.
        _currentOutputCSSource = OutputCSSource.AS_INPUT;

        // NOTE: Cannot update parameter from non-UI thread.
        EnumValueParameter<OutputCSSource> outputCSOptionParameter = new (Name, ParameterNames.OutputCSOption, ParameterType.Required, ParameterDirection.Input, null)
        {
            Value = _currentOutputCSSource,
        };

        // The input and option parameters are its hosts and UpdateOutputCS its update handler, so
        // its enabled state and value follow the option chosen.
        SpatialReferenceParameter outputCSParameter = new (Name, ParameterNames.OutputCS, ParameterType.Required, ParameterDirection.Input)
            {
                Enabled = false
            };
        outputCSParameter.AddHostParameter(inputFeatures);
        outputCSParameter.AddHostParameter(outputCSOptionParameter);
        outputCSParameter.AddUpdateHandler(UpdateOutputCS);

        IntValueParameter maxDeviationParameter = new (Name, ParameterNames.MaxDeviation, ParameterType.Required, ParameterDirection.Input)
            {
                Minimum = MinimumMaxDeviation,
                Maximum = MaximumMaxDeviation,
                Value = DefaultMaxDeviation,
            };

        // Optional; with both input and output as hosts, the field is validated against both in
        // ValidateParameterInternal.
        FieldParameter idFieldParameter = new(Name, ParameterNames.IdFieldName, ParameterType.Optional, ParameterDirection.Input);
        idFieldParameter.AddHostParameter(inputFeatures);
        idFieldParameter.AddHostParameter(outputFeatures);

        NamedItemCollection parameters = new NamedItemCollection();
        parameters.Add(inputFeatures);
        parameters.Add(outputFeatures);
        parameters.Add(outputCSOptionParameter);
        parameters.Add(outputCSParameter);
        parameters.Add(maxDeviationParameter);
        parameters.Add(idFieldParameter);
        return parameters;
    }

    /// <summary>
    /// Delegates output refresh to LayerSourceHelpers.DispatchAsync, passing the output parameter
    /// first, then the input, with both flags false.
    /// </summary>
    private Task UpdateOutputFeatureClass()
    {
        return LayerSourceHelpers.DispatchAsync(
            Name,
            Parameters[ParameterNames.OutputFeatures],
            Parameters[ParameterNames.InputFeatures],
            false,
            false);
    }

    /// <summary>
    /// With AS_INPUT the coordinate system is locked and filled from the input feature source. With
    /// OTHER it is unlocked and keeps whatever value it already holds. Any other option value
    /// changes nothing.
    /// </summary>
    private async Task UpdateOutputCS()
    {
        // These literal keys equal ParameterNames.OutputCSOption and ParameterNames.OutputCS.
        var outputCSOptionParameter = (EnumValueParameter<OutputCSSource>)Parameters["output_cs_source"];
        var outputCSParameter = (SpatialReferenceParameter)Parameters["output_cs"];
        if (_currentOutputCSSource != outputCSOptionParameter.Value)
        {
            _currentOutputCSSource = outputCSOptionParameter.Value;
        }

        var outputCSOptionValue = outputCSOptionParameter.Value;
        if (outputCSOptionValue == OutputCSSource.AS_INPUT)
        {
            outputCSParameter.Enabled = false;
            var inputSpatialReference = await GetInputFeatureClassCS();
            outputCSParameter.SpatialReference = inputSpatialReference.ObtainProxy();
        }
        else if (outputCSOptionValue == OutputCSSource.OTHER)
        {
            outputCSParameter.Enabled = true;
        }
    }

    /// <summary>
    /// Input features get no extra checks here. Parameters other than the three handled branches
    /// come back with the log unchanged.
    /// </summary>
    protected override async Task<IMessageLog> ValidateParameterInternal(IMessageLog result, IParameter param)
    {
        var parameterName = param.Name;
        if (parameterName == ParameterNames.InputFeatures)
            return result;

        if (parameterName == ParameterNames.OutputFeatures)
        {
            // An error is added when LayerSourceHelpers reports the output as not compatible with
            // the input.
            if (!await LayerSourceHelpers.AreSourcesCompatibleAsync(Parameters[ParameterNames.InputFeatures], param))
                result.AddError(Properties.Resources.OutputMatchesInputMessage, ErrorSeverity.High);
        }
        else if (parameterName == ParameterNames.IdFieldName)
        {
            ParameterValidator.ValidateFeatureFields(
                result,
                (FieldParameter)param,
                (IDataSourceCollection2)Parameters[ParameterNames.InputFeatures],
                (IDatasetSource)Parameters[ParameterNames.OutputFeatures],
                null,
                true);
        }
        else if (parameterName == ParameterNames.MaxDeviation)
        {
            var maxDeviationParameter = (IntValueParameter)param;
            // Only a present, non-empty value is range checked, so an empty deviation adds no
            // error here. For example, 45 exceeds 44 and adds an error formatted with 1 and 44,
            // while 44 passes.
            if (!maxDeviationParameter.IsEmpty2 &&
                maxDeviationParameter.Value.HasValue &&
                (maxDeviationParameter.Value < MinimumMaxDeviation || maxDeviationParameter.Value > MaximumMaxDeviation))
            {
                result.AddError(
                    string.Format(Properties.Resources.ValueOutOfRangeFormat, MinimumMaxDeviation, MaximumMaxDeviation), ErrorSeverity.High);
            }
        }

        return result;
    }
    
    public override async Task Execute(IParameterCollection parameters, ICancelTracker trackCancel = null, OptionSet options = null, IToolMessages messages = null)
    {
        var inputDataSourceParameter = (SourceItemList)parameters["in_features"];
        var inputDataSource = inputDataSourceParameter.FirstEntry;
        // Selection is considered if either the option set is enabled or the parameter asks for
        // it. It is then used only if the source actually has a selection; otherwise the whole
        // source is processed.
        var checkInputSelection = (options != null && options.Enabled) || inputDataSourceParameter.UseSelection;
        var useInputSelection = checkInputSelection && await inputDataSourceParameter.HasSelection.GetValueAsync();
        var outputFeatureClassParameter = (OutputFeatureClassParameter)parameters["out_feature_class"];

        // The statistics calls run inside QueuedTask.Run, on the ArcGIS Pro worker thread.
        await QueuedTask.Run(() =>
        {
            ParameterStatistics.SetInputDatastoreType(inputDataSourceParameter, Name);
            ParameterStatistics.SetInputRowsCount(inputDataSourceParameter, Name, useInputSelection);
            ParameterStatistics.SetOutputDatastoreType(outputFeatureClassParameter, Name);
        });

        string outputWorkspace = outputFeatureClassParameter.Workspace;
        string outputDataset = outputFeatureClassParameter.FeatureDatasetName;
        string outputName = outputFeatureClassParameter.DatasetName;

        var outputCS = (SpatialReferenceParameter)parameters["output_cs"];
        // An empty coordinate system parameter yields a null Crs in the settings.
        SpatialReference outputCSValue = outputCS.IsEmpty2 ? null : EnvelopeExtractor.Unwrap<SpatialReference>(outputCS.SpatialReference);

        var idFieldParameter = (FieldParameter)parameters["id_field_name"];
        string idFieldValue = idFieldParameter.Value;
        // The source ID field is added only when the AddField flag is set and a field name is
        // given; an empty name disables it even if the flag is on.
        bool addIdField = idFieldParameter.AddField && !string.IsNullOrEmpty(idFieldValue);

        StatisticsManager.SetValue(Name, StatisticsPropertyType.AddInputIdField, (object)addIdField);

        // The integer parameter value is widened to double because the settings carry the
        // deviation as a double Angle.
        double? maxDeviationValue = ((IntValueParameter)parameters["max_deviation"]).Value;
        double maxDeviation = maxDeviationValue.Value;
        // Records the chosen deviation relative to the default of 10.
        ParameterStatistics.SetValuePosition(Name, maxDeviation, DefaultMaxDeviation, StatisticsPropertyType.MaximumDeviation);

        AlignmentSettings settings = new ()
        {
            FeatureSource = inputDataSource.ToFeatureSource(),
            UseSelection = useInputSelection,
            WorkspacePath = outputWorkspace,
            FeatureDatasetName = outputDataset,
            Name = outputName,
            Crs = outputCSValue,
            AddSourceIdField = addIdField,
            SourceIdFieldName = idFieldValue,
            Angle = maxDeviation
        };

        // All output creation is left to PolygonAlignmentOperation, with cancellation passed
        // through from trackCancel.
        await new PolygonAlignmentOperation(settings).ExecuteAsync(trackCancel);
    }
    
    /// <summary>
    /// Returns null when no input is set or the first entry gives no feature source; otherwise the
    /// spatial reference is read inside QueuedTask.Run.
    /// </summary>
    private async Task<SpatialReference> GetInputFeatureClassCS()
    {
        var param = (SourceItemList)Parameters[ParameterNames.InputFeatures];
        if (param.IsEmpty2)
            return null;

        var inputDataSource = param.FirstEntry;
        var inputFeatrueSource = inputDataSource.ToFeatureSource();
        if (inputFeatrueSource == null)
            return null;

        return await QueuedTask.Run(() => inputFeatrueSource.GetSpatialReference());
    }

    /// <summary>
    /// Saved WKT takes priority. Without it, the active map's spatial reference is used, or null
    /// when there is no active map view or map.
    /// </summary>
    private void SetOutputCoordinateSystem(SpatialReferenceParameter outputCSParameter) =>
        outputCSParameter.SpatialReference = !string.IsNullOrEmpty(WellKnownText)
                                                ? ArcGIS.Core.Geometry.SpatialReferenceBuilder.CreateSpatialReference(WellKnownText).ObtainProxy()
                                                : MapView.Active?.Map?.SpatialReference?.ObtainProxy();

    /// <summary>
    /// The option is restored before the coordinate system because only OTHER restores a stored
    /// system. With AS_INPUT the value is left to UpdateOutputCS, which fills it from the input.
    /// </summary>
    public override void LoadParametersState()
    {
        base.LoadParametersState();

        ((EnumValueParameter<OutputCSSource>)Parameters["output_cs_source"]).Value = OutputCSSourceValue;
        _currentOutputCSSource = OutputCSSourceValue;
        ((IntValueParameter)Parameters["max_deviation"]).Value = MaxDeviation;

        // Without a saved IdField, the ID field parameter keeps its current settings.
        if (IdField != null) {
            var idFieldParameter = (FieldParameter)Parameters["id_field_name"];
            idFieldParameter.AddField = IdField.Add;
            idFieldParameter.Value = IdField.FieldName;
        }

        if (OutputCSSourceValue == OutputCSSource.OTHER)
        {
            SetOutputCoordinateSystem((SpatialReferenceParameter)Parameters["output_cs"]);
        }
    }
    
    /// <summary>
    /// A null deviation is saved as 0. IdField is created on first save, and WKT is kept only for
    /// OTHER.
    /// </summary>
    public override void SaveParametersState()
    {
        base.SaveParametersState();
        var outputCSOptionParameter = (EnumValueParameter<OutputCSSource>)Parameters["output_cs_source"];
        OutputCSSourceValue = outputCSOptionParameter.Value;
        var maxDeviationParameter = (IntValueParameter)Parameters["max_deviation"];
        MaxDeviation = (int)maxDeviationParameter.Value.GetValueOrDefault();

        if (IdField == null)
        {
            IdField = new IdField();
        }

        var idField = (FieldParameter)Parameters["id_field_name"];
        IdField.Add = idField.AddField;
        IdField.FieldName = idField.Value;

        if (OutputCSSourceValue == OutputCSSource.OTHER)
        {
            var outputCS = (SpatialReferenceParameter)Parameters["output_cs"];
            // If the stored reference cannot be unwrapped, an empty string is saved, so a later
            // load falls back to the active map's spatial reference.
            WellKnownText = EnvelopeExtractor.Unwrap<SpatialReference>(outputCS.SpatialReference)?.Wkt ?? string.Empty;
        }
        else
        {
            WellKnownText = string.Empty;
        }
    }

    /// <summary>
    /// Keys shared by parameter construction, validation and state handling; the literal strings
    /// used elsewhere in the class must stay equal to these.
    /// </summary>
    public static class ParameterNames
    {
        public const string InputFeatures = "in_features";
        public const string OutputFeatures = "out_feature_class";
        public const string OutputCSOption = "output_cs_source";
        public const string OutputCS = "output_cs";
        public const string MaxDeviation = "max_deviation";
        public const string IdFieldName = "id_field_name";
    }
}
