/*
 * Builds a geoprocessing tool that reads polygon features from an input source and has
 * SelectionExtentTask write them to an output feature class. ConstructParameters creates three
 * parameters: the input, an output that refreshes itself from the input, and an optional id field
 * that depends on both. Validation checks that the output matches the input and checks the id
 * field. Execute records statistics, gathers the parameter values into TaskOptions and runs the
 * task. LoadParametersState and SaveParametersState copy the id-field settings to and from the
 * IdField property.
 */
using System;
using System.Threading.Tasks;
using ArcGIS.Desktop.Framework.Threading.Tasks;
using SoldeVik.TelroDor.Core;
using SoldeVik.TelroDor.Core.Customization_old;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Objects.Geometry;
using SoldeVik.TelroDor.Parameters;
using SoldeVik.TelroDor.Tools.Statistics;

namespace SoldeVik.TelroDor.Tools.DivideOverlappingAreas;

[Customizable(CustomizableAttribute.CustomizationGroup.Components, IsHidden = true)]
public sealed class SplitOverlappingPolygonsTool : ToolBase
{
    /// <summary>
    /// Parameter keys. Other members index Parameters with matching string literals, so a renamed
    /// key here must also be changed in those literals.
    /// </summary>
    public static class ParameterNames
    {
        public const string InputFeatures = "in_features";
        public const string OutputFeatures = "out_feature_class";
        public const string IdFieldName = "id_field_name";
    }

    [CustomizableProperty]
    public bool FillInHoles { get; private set; }

    /// <summary>
    /// Stays null until SaveParametersState first runs. While it is null, LoadParametersState
    /// leaves the id-field parameter at its defaults.
    /// </summary>
    [CustomizableProperty]
    public IdField? IdField { get; private set; }

    public override IParameterCollection ConstructParameters()
    {
        // Only polygon feature classes are offered as input.
        var inputDataSourceParameter = new SourceItemList(
            Category,
            ParameterNames.InputFeatures,
            new DatasetOptions
            {
                DatasetType = XtDatasetType.FeatureClass,
                GeometryTypes = new[] { GeometryType.Polygon }
            },
            ParameterType.Required,
            false);
        
        var outputFeatureClassParameter = new OutputFeatureClassParameter(
            Category,
            ParameterNames.OutputFeatures,
            ParameterType.Required);

        // When the input changes, the output's update handler calls UpdateOutputFeatureClass to
        // derive its value.
        outputFeatureClassParameter.AddHostParameter(inputDataSourceParameter);
        
        outputFeatureClassParameter.AddUpdateHandler(new Func<Task>(UpdateOutputFeatureClass));

        var idFieldName = new FieldParameter(
            Category,
            ParameterNames.IdFieldName,
            ParameterType.Optional,
            ParameterDirection.Input);

        // The id field is hosted by both the input and the output, which matches
        // ValidateParameterInternal reading both of them.
        idFieldName.AddHostParameter(inputDataSourceParameter);
        idFieldName.AddHostParameter(outputFeatureClassParameter);

        return new NamedItemCollection {
            inputDataSourceParameter,
            outputFeatureClassParameter,
            idFieldName
        };
    }

    private Task UpdateOutputFeatureClass()
    {
        var outputFeatureClassParameter = Parameters["out_feature_class"];
        var inputDataSource = Parameters["in_features"];

        return LayerSourceHelpers.DispatchAsync(Category, outputFeatureClassParameter, inputDataSource, false, false);
    }

    protected override async Task<IMessageLog> ValidateParameterInternal(IMessageLog result, IParameter param)
    {
        switch (param.Name)
        {
            case "out_feature_class":
                // An output that is not compatible with the input source gets a high-severity
                // error with the polygon message.
                if (!await LayerSourceHelpers.AreSourcesCompatibleAsync(Parameters["in_features"], param))
                {
                    result.AddError(Properties.Resources.MustBePolygon, ErrorSeverity.High);
                }

                break;

            case "id_field_name":
                // The casts rely on the parameter types created in ConstructParameters.
                ParameterValidator.ValidateOidFields(
                    result,
                    (FieldParameter)param,
                    (IDataSourceCollection2)Parameters["in_features"],
                    (IDatasetSource)Parameters["out_feature_class"],
                    null,
                    true);

                break;
        }

        return result;
    }

    public override async Task Execute(
        IParameterCollection parameters,
        ICancelTracker? trackCancel = null, 
        OptionSet? options = null,
        IToolMessages? messages = null)
    {
        var inputDataSourceParameter = (SourceItemList)parameters["in_features"];
        // Only the first entry of the input list is processed.
        var dataSource = inputDataSourceParameter.FirstEntry;

        // Because || short-circuits, HasSelection is awaited only when the options are not enabled
        // and UseSelection is false.
        var useSelection = options?.Enabled == true || 
                           inputDataSourceParameter.UseSelection ||
                           await inputDataSourceParameter.HasSelection.GetValueAsync();

        var outputFeatureClassParameter = (OutputFeatureClassParameter)parameters["out_feature_class"];

        // These statistics calls run inside QueuedTask.Run, ArcGIS Pro's worker thread.
        await QueuedTask.Run(() =>
        {
            ParameterStatistics.SetInputDatastoreType(inputDataSourceParameter, Category);
            ParameterStatistics.SetInputRowsCount(inputDataSourceParameter, Category, useSelection);
            ParameterStatistics.SetOutputDatastoreType(outputFeatureClassParameter, Category);
        }, TaskCreationOptions.None);

        var outputWorkspace = outputFeatureClassParameter.Workspace;
        var outputName = outputFeatureClassParameter.DatasetName;
        var outputPath = outputFeatureClassParameter.Location;

        var p = (FieldParameter)parameters["id_field_name"];
        var idFieldName = p.Value;
        // An id field is added only if the parameter is enabled and has a name. For example,
        // enabled with "" gives false, but "" is still passed on as SourceIdFieldName.
        var addIdField = p.Enabled && !string.IsNullOrEmpty(idFieldName);

        StatisticsManager.SetValue(Category, StatisticsPropertyType.AddInputIdField, addIdField);

        var taskOptions = new TaskOptions
        {
            FeatureSource = dataSource.ToFeatureSource(),
            UseSelection = useSelection,
            WorkspacePath = outputWorkspace,
            Name = outputName,
            FeatureDatasetName = outputFeatureClassParameter.FeatureDatasetName,
            AddSourceIdField = addIdField,
            SourceIdFieldName = idFieldName
        };

        await new SelectionExtentTask(taskOptions).ExecuteAsync(trackCancel);
    }

    public override void LoadParametersState()
    {
        base.LoadParametersState();

        // With no saved state, the parameter keeps whatever base.LoadParametersState gave it.
        if (IdField != null)
        {
            var p = (FieldParameter)Parameters["id_field_name"];
            p.Value = IdField.FieldName;
            p.Enabled = IdField.Add;
        }
    }

    public override void SaveParametersState()
    {
        base.SaveParametersState();

        // Created on first save, so after any save IdField is non-null and the next load will
        // apply it.
        if (IdField == null)
        {
            IdField = new IdField();
        }

        var p = (FieldParameter)Parameters["id_field_name"];
        IdField.Add = p.Enabled;
        IdField.FieldName = p.Value;
    }
}
