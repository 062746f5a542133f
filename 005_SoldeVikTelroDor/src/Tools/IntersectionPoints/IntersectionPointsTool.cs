/*
 * Sets up and runs a geoprocessing tool that takes one input and one overlay source of polyline or
 * polygon feature classes and writes a point feature class. ConstructParameters builds the four
 * parameters, and the output parameter is hosted by both sources. Validation checks the output
 * against each source. Execute records usage statistics, takes the first entry of each source
 * list, works out the Z flags, and hands a FeatureClassTaskOptions to FeatureClassTask. The
 * RemoveDuplicates property keeps the duplicate choice as a bool between saving and loading
 * parameter state.
 */
using System;
using ArcGIS.Desktop.Framework.Threading.Tasks;
using System.Threading.Tasks;
using SoldeVik.TelroDor.Core;
using SoldeVik.TelroDor.Core.Customization_old;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Objects.Geometry;
using SoldeVik.TelroDor.Parameters;
using SoldeVik.TelroDor.Tools.Statistics;

namespace SoldeVik.TelroDor.Tools.IntersectionPoints;

[Customizable(CustomizableAttribute.CustomizationGroup.Components)]
public sealed class IntersectionPointsTool : ToolBase
{
    /// <summary>
    /// These keys index the Parameters collection. The accessors below and Execute look parameters
    /// up by them, so each key must match the name given in ConstructParameters.
    /// </summary>
    public static class ParameterNames
    {
        public const string InputFeatures = "in_features";
        public const string OverlayFeatures = "overlay_features";
        public const string OutputFeatures = "out_feature_class";
        public const string RemoveDuplicate = "remove_duplicates";
    }

    /// <summary>
    /// Each accessor looks up and casts the parameter on every read, so the cast fails if a
    /// different parameter type is stored under the key.
    /// </summary>
    private SourceItemList InputFeaturesParameter => (SourceItemList)Parameters[ParameterNames.InputFeatures];
    private OutputFeatureClassParameter OutputFeatureClassParameter => (OutputFeatureClassParameter)Parameters[ParameterNames.OutputFeatures];
    private SourceItemList OverlayFeaturesParameter => (SourceItemList)Parameters[ParameterNames.OverlayFeatures];
    private EnumValueParameter<RemoveDuplicatesType> RemoveDuplicateParameter => (EnumValueParameter<RemoveDuplicatesType>)Parameters[ParameterNames.RemoveDuplicate];

    /// <summary>
    /// A hidden customizable bool that mirrors the enum parameter, so the duplicate choice survives
    /// a save and load of parameter state.
    /// </summary>
    [CustomizableProperty(true, IsHidden = true)]
    public bool RemoveDuplicates { get; private set; }

    /// <summary>
    /// Read only in Execute, where the output gets Z values only if the input feature source has Z
    /// and this is true.
    /// </summary>
    [CustomizableProperty(true)]
    public bool ZAware { get; private set; }

    public override IParameterCollection ConstructParameters()
    {
        // input features
        var inputOptions = new DatasetOptions();
        inputOptions.DatasetType = XtDatasetType.FeatureClass;
        inputOptions.GeometryTypes = new[] { GeometryType.Polyline, GeometryType.Polygon };
        var input = new SourceItemList(Name, ParameterNames.InputFeatures, inputOptions, ParameterType.Required, false);

        // overlay features
        var overlayOptions = new DatasetOptions();
        overlayOptions.DatasetType = XtDatasetType.FeatureClass;
        overlayOptions.GeometryTypes = new[] { GeometryType.Polyline, GeometryType.Polygon };
        var overlay = new SourceItemList(Name, ParameterNames.OverlayFeatures, overlayOptions, ParameterType.Required, false);

        // output
        var output = new OutputFeatureClassParameter(Name, ParameterNames.OutputFeatures, ParameterType.Required);
        output.Geometry = GeometryType.Point;
        // Both sources are registered as hosts of the output parameter, and the update handler
        // below runs when the output needs refreshing.
        output.AddHostParameter(input);
        output.AddHostParameter(overlay);
        output.AddUpdateHandler(UpdateOutputFeatureClass);

        // remove duplicates
        var removeDuplicates = new EnumValueParameter<RemoveDuplicatesType>(Name, ParameterNames.RemoveDuplicate, ParameterType.Required, ParameterDirection.Input, null);

        var parameters = new NamedItemCollection { input, output, overlay, removeDuplicates };
        return parameters;
    }

    private Task UpdateOutputFeatureClass()
    {
        var outputAsParameter = Parameters[ParameterNames.OutputFeatures];
        var inputAsParameter = Parameters[ParameterNames.InputFeatures];
        // Only the input parameter is passed as the source here, and the overlay is not used for
        // this update.
        return LayerSourceHelpers.DispatchAsync(Name, outputAsParameter, inputAsParameter, false, false);
    }

    protected override async Task<IMessageLog> ValidateParameterInternal(IMessageLog result, IParameter param)
    {
        // Only the output parameter is checked. Because || short-circuits, the overlay check is
        // skipped once the input is found incompatible, and one error is added either way.
        if (ParameterNames.OutputFeatures == param.Name)
        {
            if (!await LayerSourceHelpers.AreSourcesCompatibleAsync(InputFeaturesParameter, param) || !await LayerSourceHelpers.AreSourcesCompatibleAsync(OverlayFeaturesParameter, param))
            {
                result.AddError(Properties.Resources.IntersectionPointsValidationError, ErrorSeverity.High);
            }
        }
        return result;
    }

    public override async Task Execute(IParameterCollection parameters, ICancelTracker trackCancel = null, OptionSet options = null, IToolMessages messages = null)
    {
        // Statistics are recorded before any parameter is read, so they are written even if the
        // later steps throw.
        await WriteStatistics();

        var inputRows = (SourceItemList)parameters[ParameterNames.InputFeatures];
        // Only the first entry of each source list is used, and any further entries are ignored.
        var inputDataSource = inputRows.FirstEntry;

        bool inputHasZ = false;
        // HasZAsync is queried only when UseZ is set, otherwise inputHasZ stays false. The overlay
        // follows the same pattern.
        if (inputRows.UseZ)
        {
            inputHasZ = await inputRows.HasZAsync();
        }

        var overlayRows = (SourceItemList)parameters[ParameterNames.OverlayFeatures];
        var overlayDataSource = overlayRows.FirstEntry;

        bool overlayHasZ = false;
        if (overlayRows.UseZ)
        {
            overlayHasZ = await overlayRows.HasZAsync();
        }

        var executorParameters = new FeatureClassTaskOptions
        {
            DataSource = inputDataSource.ToFeatureSource(),
            InputHasZ = inputHasZ,
            OverlayRows = overlayDataSource.ToFeatureSource(),
            OverlayHasZ = overlayHasZ,
            Path = OutputFeatureClassParameter.Workspace,
            FeatureDatasetName = OutputFeatureClassParameter.FeatureDatasetName,
            Name = OutputFeatureClassParameter.DatasetName,
            SpatialReference = InputFeaturesParameter.GetSpatialReference(),
            RemoveDuplicates = RemoveDuplicateParameter.Value == RemoveDuplicatesType.REMOVE_DUPLICATES
        };

        // Output Z comes from the feature source's own Z flag combined with ZAware, not from
        // inputHasZ. For example, if the input has Z, ZAware is true and the overlay lacks Z, then
        // HasZ is true and Enabled is false.
        bool outputShouldHasZ = await QueuedTask.Run<bool>(() => ((FeatureSource)executorParameters.DataSource).GetHasZ() && ZAware);
        // The non-short-circuit & means the overlay's GetHasZ is called even when outputShouldHasZ
        // is false.
        bool useOverlayZ = await QueuedTask.Run<bool>(() => outputShouldHasZ & executorParameters.OverlayRows.GetHasZ());

        var executor = new FeatureClassTask(executorParameters);
        executor.HasZ = outputShouldHasZ;
        executor.Enabled = useOverlayZ;
        await executor.ExecuteAsync(trackCancel);
    }

    private async Task WriteStatistics()
    {
        await QueuedTask.Run(() =>
        {
            ParameterStatistics.SetInputDatastoreType(InputFeaturesParameter, Name);
            InputFeaturesParameter.WriteZStatistics(Name, InputFeaturesParameter.UseZ);
            ParameterStatistics.SetOverlayDatastoreType(OverlayFeaturesParameter, Name);
            OverlayFeaturesParameter.WriteZStatistics(Name, OverlayFeaturesParameter.UseZ);
            ParameterStatistics.SetOutputDatastoreType(OutputFeatureClassParameter, Name);
        });
        // This runs outside QueuedTask and records whether the enum equals REMOVE_DUPLICATES.
        StatisticsManager.SetValue(Name, StatisticsPropertyType.RemoveDuplicates, RemoveDuplicateParameter.Value == RemoveDuplicatesType.REMOVE_DUPLICATES);
    }

    public override void SaveParametersState()
    {
        base.SaveParametersState();
        // Any value other than REMOVE_DUPLICATES is stored as false.
        RemoveDuplicates = RemoveDuplicateParameter.Value == RemoveDuplicatesType.REMOVE_DUPLICATES;
    }

    public override void LoadParametersState()
    {
        base.LoadParametersState();
        // The bool is mapped back to the enum, and base state is loaded first so it cannot
        // overwrite this value.
        RemoveDuplicateParameter.Value = RemoveDuplicates ? RemoveDuplicatesType.REMOVE_DUPLICATES : RemoveDuplicatesType.KEEP_DUPLICATES;
    }
}
