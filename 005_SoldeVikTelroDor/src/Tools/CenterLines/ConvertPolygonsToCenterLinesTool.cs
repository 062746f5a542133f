/*
 * Converts polygon features into polyline center lines. ConstructParameters builds three
 * parameters: a required polygon input, a required polyline output hosted on that input, and an
 * optional ID field hosted on both. Execute reads those parameters, records statistics, and packs
 * the values into a PolylineEditArgs that PolylineEditTool uses to do the conversion.
 * SaveParametersState and LoadParametersState copy the ID field's enabled flag and name to and
 * from the IdField property.
 */
using System.Threading.Tasks;
using ArcGIS.Desktop.Framework.Threading.Tasks;
using SoldeVik.TelroDor.Core;
using SoldeVik.TelroDor.Core.Customization_old;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Objects.Geometry;
using SoldeVik.TelroDor.Parameters;
using SoldeVik.TelroDor.Tools.Statistics;

namespace SoldeVik.TelroDor.Tools.CenterLines;

[Customizable(CustomizableAttribute.CustomizationGroup.Components, IsHidden = true)]
public sealed class ConvertPolygonsToCenterLinesTool : ToolBase
{
    public const string ToolNameToGenerateDefaultPath = "CenterLines";

    /// <summary>
    /// Stays null until SaveParametersState first runs. While it is null, LoadParametersState
    /// leaves the ID field parameter as it is.
    /// </summary>
    [CustomizableProperty(IsHidden = true)]
    public IdField IdField { get; private set; }


    public override IParameterCollection ConstructParameters()
    {
        var inputDataSourceParameter = new SourceItemList(Name,
            ParameterNames.InputFeatures,
            new DatasetOptions
            {
                DatasetType = XtDatasetType.FeatureClass,
                GeometryTypes = new GeometryType[] { GeometryType.Polygon }
            },
            ParameterType.Required,
            false);

        var outputFeatureClassParameter = new OutputFeatureClassParameter(Name,
            ParameterNames.OutputFeatures,
            ParameterType.Required)
        {
            Geometry = GeometryType.Polyline
        };

        // The output is tied to the input, so UpdateOutputFeatureClass reads both parameters when
        // it runs.
        outputFeatureClassParameter.AddHostParameter(inputDataSourceParameter);
        outputFeatureClassParameter.AddUpdateHandler(UpdateOutputFeatureClass);

        // Hosted by both the input and the output, which matches the validation that checks the
        // field against both sources.
        var optionalIdFieldNameParameter = new FieldParameter(Name, ParameterNames.IdFieldName, ParameterType.Optional, ParameterDirection.Input);

        optionalIdFieldNameParameter.AddHostParameter(inputDataSourceParameter);
        optionalIdFieldNameParameter.AddHostParameter(outputFeatureClassParameter);

        var parameters = new NamedItemCollection
        {
            inputDataSourceParameter,
            outputFeatureClassParameter,
            optionalIdFieldNameParameter
        };

        return parameters;
    }

    public async override Task Execute(IParameterCollection parameters,
        ICancelTracker trackCancel = null,
        OptionSet options = null,
        IToolMessages messages = null)
    {
        var inputDataSourceParameter = (SourceItemList)(parameters[ParameterNames.InputFeatures]);
        // Only FirstEntry is converted, so any further entries in the list are ignored.
        var inputDataSource = inputDataSourceParameter.FirstEntry;

        // The selection is used if the options are enabled, the parameter sets UseSelection, or
        // the source has a selection. Short-circuiting means HasSelection is awaited only when the
        // first two are false.
        var useSelection = options?.Enabled == true || inputDataSourceParameter.UseSelection || await inputDataSourceParameter.HasSelection.GetValueAsync();

        var outputFeatureClassParameter = (OutputFeatureClassParameter)(parameters[ParameterNames.OutputFeatures]);

        // The statistics calls run inside QueuedTask.Run, the ArcGIS Pro worker thread used for
        // data access.
        await QueuedTask.Run(() =>
        {
            ParameterStatistics.SetInputDatastoreType(inputDataSourceParameter, Name);
            ParameterStatistics.SetInputRowsCount(inputDataSourceParameter, Name, useSelection);
            ParameterStatistics.SetOutputDatastoreType(outputFeatureClassParameter, Name);
        });

        var workspacePath = outputFeatureClassParameter.Workspace;
        var featureDatasetName = outputFeatureClassParameter.FeatureDatasetName;
        var name = outputFeatureClassParameter.DatasetName;

        var idFieldParameter = (FieldParameter)parameters[ParameterNames.IdFieldName];
        var idFieldName = idFieldParameter.Value;
        // The ID is copied only when the parameter is enabled and the name is non-empty. For
        // example, enabled with an empty name gives false, and the empty name is still passed as
        // SourceIdFieldName.
        var addInputIdField = idFieldParameter.Enabled && !string.IsNullOrEmpty(idFieldName);

        StatisticsManager.SetValue(Name, StatisticsPropertyType.AddInputIdField, addInputIdField);

        var args = new PolylineEditArgs
        {
            FeatureSource = inputDataSource.ToFeatureSource(),
            UseSelection = useSelection,
            WorkspacePath = workspacePath,
            FeatureDatasetName = featureDatasetName,
            Name = name,
            AddSourceIdField = addInputIdField,
            SourceIdFieldName = idFieldName
        };

        // PolylineEditTool does all the geometry work. trackCancel is passed through unchanged and
        // may be null.
        await new PolylineEditTool(args).ExecuteAsync(trackCancel);
    }

    protected override async Task<IMessageLog> ValidateParameterInternal(IMessageLog result,
        IParameter param)
    {
        // Task.Yield makes every path asynchronous, including the early return for the input
        // parameter.
        await Task.Yield();

        var name = param.Name;

        // No checks are made on the input here, so the result comes back unchanged.
        if (name == ParameterNames.InputFeatures)
            return result;

        if (name == ParameterNames.OutputFeatures)
        {
            // Adds a high-severity error when the output cannot be paired with the current input
            // source.
            if (!await LayerSourceHelpers.AreSourcesCompatibleAsync(Parameters[ParameterNames.InputFeatures], param))
                result.AddError(ValidationMessages.InvalidOutput, ErrorSeverity.High);
        }
        else if (name == ParameterNames.IdFieldName)
        {
            // The casts assume each parameter has this exact type. A parameter of another type
            // makes the cast throw InvalidCastException.
            ParameterValidator.ValidateFeatureFields(result,
                (FieldParameter)param,
                (IDataSourceCollection2)Parameters[ParameterNames.InputFeatures],
                (IDatasetSource)Parameters[ParameterNames.OutputFeatures],
                null,
                true);
        }

        return result;
    }

    private Task UpdateOutputFeatureClass()
    {
        IParameter outputDataSource = Parameters[ParameterNames.OutputFeatures];
        IParameter inputDataSource = Parameters[ParameterNames.InputFeatures];

        return LayerSourceHelpers.DispatchAsync(Name, outputDataSource, inputDataSource, false, false);
    }


    public override void SaveParametersState()
    {
        base.SaveParametersState();

        // Created on first save, so a load before any save finds null and skips.
        if (IdField == null)
            IdField = new IdField();

        var param = (FieldParameter)Parameters[ParameterNames.IdFieldName];
        // Both the enabled flag and the name are saved, so a disabled field keeps its name for the
        // next load.
        IdField.Add = param.Enabled;
        IdField.FieldName = param.Value;
    }

    public override void LoadParametersState()
    {
        base.LoadParametersState();

        if (IdField == null)
            return;
        
        var param = (FieldParameter)Parameters[ParameterNames.IdFieldName];
        param.Enabled = IdField.Add;
        param.Value = IdField.FieldName;
    }

    public static class ParameterNames
    {
        /// <summary>
        /// These strings are the keys for every Parameters lookup in this class.
        /// </summary>
        public const string InputFeatures = "in_features";
        public const string OutputFeatures = "out_feature_class";
        public const string IdFieldName = "id_field_name";
    }
}
