/*
 * Sets up and runs a tool that reads polygon input features and polygon overlay features, and
 * writes a new polygon feature class, with an optional linear tolerance. ConstructParameters
 * builds four parameters and hosts the overlay, output and tolerance parameters on the input, with
 * handlers that fill the output and tolerance units from it. ValidateParameterInternal checks
 * source compatibility and tolerance sign per parameter. Execute reads the parameters, records
 * statistics and input geometry facts on the QueuedTask worker, then passes a
 * CreateFeaturesParameters bundle to FieldMappingJob.
 */
using ArcGIS.Core.Geometry;
using ArcGIS.Desktop.Framework.Threading.Tasks;
using System.Linq;
using System.Threading.Tasks;
using SoldeVik.TelroDor.Core;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Parameters;
using SoldeVik.TelroDor.Tools.Statistics;

namespace SoldeVik.TelroDor.Tools.UpdatePolygonFeatures
{
    /// <summary>
    /// The update handlers and validation read parameters through the inherited Parameters indexer,
    /// keyed by the constants in ParameterNames.
    /// </summary>
    public sealed class UpdatePolygonFeaturesTool : ToolBase
    {
        /// <summary>
        /// Passed as the first argument to LayerSourceHelpers.DispatchAsync when the output
        /// parameter is updated.
        /// </summary>
        public const string ToolNameToGenerateDefaultPath = "UpdatePolygonLayer";

        public override IParameterCollection ConstructParameters()
        {
            SourceItemList inputDataSourceParameter = new SourceItemList(
                this.Name,
                Properties.Resources.InputFeaturesDisplayName,
                new DatasetOptions
                {
                    DatasetType = XtDatasetType.FeatureClass,
                    GeometryTypes = new[] { Objects.Geometry.GeometryType.Polygon }.ToList()
                },
                ParameterType.Required,
                false
            );

            SourceItemList overlayDataSourceParameter = new SourceItemList(
                this.Name,
                Properties.Resources.OverlayFeaturesDisplayName,
                new DatasetOptions
                {
                    DatasetType = XtDatasetType.FeatureClass,
                    GeometryTypes = new[] { Objects.Geometry.GeometryType.Polygon }.ToList()
                },
                ParameterType.Required,
                false
            );

            // Makes the input parameter the host of the overlay parameter; the output and
            // tolerance parameters get the same host below.
            overlayDataSourceParameter.AddHostParameter(inputDataSourceParameter);

            OutputFeatureClassParameter outputFeatureClassParameter = new OutputFeatureClassParameter(
                this.Name,
                Properties.Resources.OutputFeatureClassDisplayName,
                ParameterType.Required
            );

            outputFeatureClassParameter.SetGeometryType(Objects.Geometry.GeometryType.Polygon);
            outputFeatureClassParameter.AddHostParameter(inputDataSourceParameter);
            // UpdateOutputFeatureClass runs when this parameter updates and fills it via
            // DispatchAsync, using the input parameter.
            outputFeatureClassParameter.AddUpdateHandler(UpdateOutputFeatureClass);

            LinearUnitParameter toleranceParameter = new LinearUnitParameter(
                this.Name,
                Properties.Resources.FuzzyTableMatchingToleranceDisplayName,
                ParameterType.Optional,
                ParameterDirection.Input
            );

            toleranceParameter.AddHostParameter(inputDataSourceParameter);
            // UpdateUnits applies the input's spatial reference to the tolerance parameter.
            toleranceParameter.AddUpdateHandler(UpdateUnits);

            // Execute, validation and the handlers look parameters up by name, so they do not rely
            // on the order of this collection.
            return new NamedItemCollection
            {
                inputDataSourceParameter,
                outputFeatureClassParameter,
                overlayDataSourceParameter,
                toleranceParameter
            };
        }

        public async override Task Execute(IParameterCollection parameters, ICancelTracker trackCancel = null, OptionSet options = null, IToolMessages messages = null)
        {
            var inputDataSourceParameter = (SourceItemList)parameters[ParameterNames.InputFeatures];
            IDataSource inputDataSource = inputDataSourceParameter.FirstEntry;

            // A selection is used only if options are enabled or the parameter asks for it, and
            // the source really has one; with null options and UseSelection false, the && stops
            // before HasSelection is awaited.
            bool useInputSelection = (options?.Enabled == true || inputDataSourceParameter.UseSelection) &&
                await inputDataSourceParameter.HasSelection.GetValueAsync();

            var overlayDataSourceParameter = (SourceItemList)parameters[ParameterNames.OverlayFeatures];
            IDataSource overlayDataSource = overlayDataSourceParameter.FirstEntry;

            bool useOverlaySelection = (options?.Enabled == true || overlayDataSourceParameter.UseSelection) &&
                await overlayDataSourceParameter.HasSelection.GetValueAsync();

            var outputFeatureClassParameter = (OutputFeatureClassParameter)parameters[ParameterNames.OutputFeatureClass];
            // Set properties for the output
            string outputFeatureClassPath = outputFeatureClassParameter.Location;
            string outputFeatureClassName = outputFeatureClassParameter.DatasetName;
            string outputFeatureClassGeodatabasePath = outputFeatureClassParameter.Workspace;

            // The statistics calls run inside QueuedTask.Run, the ArcGIS Pro worker thread. The
            // row counts take the selection flags, so they follow whether a selection is in use.
            await QueuedTask.Run(() => {
                ParameterStatistics.SetInputDatastoreType(inputDataSourceParameter, Name);
                ParameterStatistics.SetInputRowsCount(inputDataSourceParameter, Name, useInputSelection);
                ParameterStatistics.SetOverlayDatastoreType(overlayDataSourceParameter, Name);
                ParameterStatistics.SetOverlayRowsCount(overlayDataSourceParameter, Name, useOverlaySelection);
                ParameterStatistics.SetOutputDatastoreType(outputFeatureClassParameter, Name);
            });

            // Get the optional inputs parameters:
            var toleranceParameter = (LinearUnitParameter)parameters[ParameterNames.Tolerance];
            // The selected units are recorded even when no tolerance value is given.
            StatisticsManager.SetValue(this.Name, StatisticsPropertyType.ToleranceUnits, toleranceParameter.SelectedUnits);

            // The tolerance stays null when the parameter is empty or has no value. For example, a
            // value of 2.5 with units selected gives a Distance of 2.5 with the unit from
            // UnitCatalog. If the units are left at default, Units is null.
            Distance? tolerance = null;
            if (!toleranceParameter.IsEmpty2)
            {
                double? toleranceValue = toleranceParameter.Value;
                if (toleranceValue.HasValue)
                {
                    Distance distance = new Distance();
                    distance.Value = toleranceValue.Value;
                    distance.Units = toleranceParameter.SelectedUnits != default ? UnitCatalog.ToUnit(toleranceParameter.SelectedUnits) : null;
                    tolerance = distance;
                }
            }

            FeatureSource inputFeatureSource = inputDataSource.ToFeatureSource();

            // The overlay source goes into Layer and its selection flag into IsEnabled. The input
            // uses FeatureSource and UseSelection. Options carries the tolerance, which may be
            // null.
            var createFeaturesParameters = new CreateFeaturesParameters
            {
                FeatureSource = inputFeatureSource,
                UseSelection = useInputSelection,

                Layer = overlayDataSource.ToFeatureSource(),
                IsEnabled = useOverlaySelection,

                FeatureDatasetName = outputFeatureClassParameter.FeatureDatasetName,
                Name = outputFeatureClassName,
                WorkspacePath = outputFeatureClassGeodatabasePath,
                Options = tolerance,
            };

            // These defaults are kept only if the worker block below does not assign them; M and Z
            // stay nullable so FieldMappingJob gets null rather than false when they are unknown.
            GeometryType geomType = GeometryType.Unknown;
            bool? hasM = null;
            bool? hasZ = null;

            // The geometry type, measures and Z of the input are read on the QueuedTask worker,
            // like the statistics above.
            await QueuedTask.Run(() => {
                geomType = inputFeatureSource.GetGeometryType();
                hasM = inputFeatureSource.HasMeasures();
                hasZ = inputFeatureSource.GetHasZ();
            });

            // The job is awaited with the caller's cancel tracker, so cancellation reaches the
            // feature creation.
            await new FieldMappingJob(geomType, createFeaturesParameters)
            {
                HasM = hasM,
                HasZ = hasZ,
            }.ExecuteAsync(trackCancel);
        }

        protected override async Task<IMessageLog> ValidateParameterInternal(IMessageLog result, IParameter param)
        {
            // Yields once so the rest of the check always runs as an asynchronous continuation.
            await Task.Yield();

            switch (param.Name)
            {
                case ParameterNames.OverlayFeatures:
                    // Compares the current overlay parameter against the input parameter; an error
                    // is added only when they are reported as not compatible.
                    if (!await LayerSourceHelpers.AreSourcesCompatibleAsync(Parameters[ParameterNames.InputFeatures], param))
                        result.AddError(Properties.Resources.OverlayFeaturesSameAsInput, ErrorSeverity.High);
                    break;

                case ParameterNames.OutputFeatureClass:
                    // Both checks run on their own, so one output parameter can get two errors:
                    // one against the input and one against the overlay.
                    if (!await LayerSourceHelpers.AreSourcesCompatibleAsync(Parameters[ParameterNames.InputFeatures], param))
                        result.AddError(Properties.Resources.OutputSameAsInput, ErrorSeverity.High);
                    if (!await LayerSourceHelpers.AreSourcesCompatibleAsync(Parameters[ParameterNames.OverlayFeatures], param))
                        result.AddError(Properties.Resources.OutputSameAsOverlay, ErrorSeverity.High);
                    break;

                case ParameterNames.Tolerance:
                    // Value is a nullable double, and a null compared with < 0 is false, so an
                    // empty tolerance passes. Zero passes too; only negative values add an error.
                    if (((LinearUnitParameter)param).Value < 0)
                        result.AddError(Properties.Resources.InvalidTolerance, ErrorSeverity.High);
                    break;
            }

            return result;
        }
        private Task UpdateOutputFeatureClass()
        {
            IParameter geomTypeParameter = Parameters[ParameterNames.InputFeatures];
            IParameter outputParameter = Parameters[ParameterNames.OutputFeatureClass];
            // The input parameter goes in as the geometry-type source for the output. The two
            // trailing flags are both false here.
            return LayerSourceHelpers.DispatchAsync(
                ToolNameToGenerateDefaultPath,
                outputParameter,
                geomTypeParameter,
                false,
                false
            );
        }
        private Task UpdateUnits()
        {
            var inputParameter = (SourceItemList)Parameters[ParameterNames.InputFeatures];
            // The tolerance units follow the spatial reference of the current input.
            SpatialReference spatialReference = inputParameter.GetSpatialReference();

            var toleranceParameter = (LinearUnitParameter)Parameters[ParameterNames.Tolerance];
            toleranceParameter.ApplySpatialReference(spatialReference);
            return Task.CompletedTask;
        }

        /// <summary>
        /// These strings are the keys used to look up parameters in Execute, in validation and in
        /// the update handlers.
        /// </summary>
        public static class ParameterNames
        {
            public const string InputFeatures = "in_features";
            public const string OverlayFeatures = "overlay_features";
            public const string OutputFeatureClass = "out_feature_class";
            public const string Tolerance = "tolerance";
        }
    }
}
