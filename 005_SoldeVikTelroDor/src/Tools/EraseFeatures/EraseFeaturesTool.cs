/*
 * Defines an erase tool as a set of parameters, a validator and a run step that hands the work to
 * CreateFeaturesTask. ConstructParameters builds four parameters: input features, erase features,
 * an output feature class tied to the input, and an optional non-negative tolerance. Execute reads
 * those parameters and settles whether each source uses its selection. It records statistics,
 * builds a CreateFeaturesParameters object and a Distance tolerance, and reads the input geometry
 * type and M/Z flags. It then runs the task. ValidateParameterInternal checks one parameter at a
 * time, looking up the others by name.
 */
using SoldeVik.TelroDor.Parameters;
using ArcGIS.Desktop.Framework.Threading.Tasks;
using System;
using System.Threading.Tasks;
using SoldeVik.TelroDor.Core;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Objects.Geometry;
using SoldeVik.TelroDor.Tools.Statistics;
using SoldeVik.TelroDor.Parameters;

namespace SoldeVik.TelroDor.Tools.EraseFeatures
{
    public sealed class EraseFeaturesTool : ToolBase
    {
        public override IParameterCollection ConstructParameters()
        {
            // Both feature lists accept the same four geometry types, so any point, multipoint,
            // line or polygon class can be used on either side.
            var allTypes = new[] { GeometryType.Point, GeometryType.Multipoint, GeometryType.Polyline, GeometryType.Polygon };
            var inFeaturesParameter = new SourceItemList(Name, "in_features",
                new DatasetOptions { DatasetType = XtDatasetType.FeatureClass, GeometryTypes = allTypes }, ParameterType.Required, false);
            var eraseFeaturesParameter = new SourceItemList(Name, "erase_features",
                new DatasetOptions { DatasetType = XtDatasetType.FeatureClass, GeometryTypes = allTypes }, ParameterType.Required, false);

            var outputFCParameter = new OutputFeatureClassParameter(Name, "out_feature_class", ParameterType.Required);
            // The output is linked to the input features list, and UpdateOutputFeatureClass is
            // registered as its update handler.
            outputFCParameter.AddHostParameter(inFeaturesParameter);
            outputFCParameter.AddUpdateHandler(UpdateOutputFeatureClass);

            // The minimum of 0 is also enforced by the "erase_tolerance_units" check in
            // ValidateParameterInternal.
            var toleranceParameter = new LinearUnitParameter(Name, "erase_tolerance_units", ParameterType.Optional, ParameterDirection.Input)
            {
                Minimum = 0
            };
            toleranceParameter.AddHostParameter(inFeaturesParameter);

            // The names given here are the keys that Execute, validation and the update handlers
            // use to look parameters up.
            return new NamedItemCollection { inFeaturesParameter, eraseFeaturesParameter, outputFCParameter, toleranceParameter };
        }

        public override async Task Execute(IParameterCollection parameters, ICancelTracker trackCancel = null, OptionSet options = null, IToolMessages messages = null)
        {
            #region Settings

            var inputDataSourceParameter = (SourceItemList)parameters["in_features"];
            var inputDataSourceDesc = inputDataSourceParameter.FirstEntry;

            // && binds tighter than ||, so this is (options != null && options.Enabled) ||
            // UseSelection. Example: with options null and UseSelection false, the result is
            // false, so the awaited HasSelection value decides it.
            bool useInputSelection = options != null && options.Enabled || inputDataSourceParameter.UseSelection;
            if (!useInputSelection)
            {
                useInputSelection = await inputDataSourceParameter.HasSelection.GetValueAsync();
            }

            var overlayDataSourceParameter = (SourceItemList)parameters["erase_features"];
            var overlayDataSourceDesc = overlayDataSourceParameter.FirstEntry;

            // The erase features use the same rule as the input, worked out separately, so one
            // source can use its selection while the other does not.
            bool useOverlaySelection = options != null && options.Enabled || overlayDataSourceParameter.UseSelection;
            if (!useOverlaySelection)
            {
                useOverlaySelection = await overlayDataSourceParameter.HasSelection.GetValueAsync();
            }

            var outputFeatureClassParameter = (OutputFeatureClassParameter)parameters["out_feature_class"];

            var outputWorkspace = outputFeatureClassParameter.Workspace;
            var outputDataset = outputFeatureClassParameter.DatasetName;
            // The FeatureDatasetName value ends up in the FeatureDatasetName slot of
            // CreateFeaturesParameters, while DatasetName becomes Name.
            var outputName = outputFeatureClassParameter.FeatureDatasetName;

            // The statistics calls run inside QueuedTask.Run, the ArcGIS Pro worker queue.
            await QueuedTask.Run(() =>
            {
                ParameterStatistics.SetInputDatastoreType(inputDataSourceParameter, Name);
                ParameterStatistics.SetInputRowsCount(inputDataSourceParameter, Name, useInputSelection);
                ParameterStatistics.SetOverlayDatastoreType(overlayDataSourceParameter, Name);
                ParameterStatistics.SetOverlayRowsCount(overlayDataSourceParameter, Name, useOverlaySelection);
                ParameterStatistics.SetOutputDatastoreType(outputFeatureClassParameter, Name);
            });

            var eraseToleranceUnitsParam = (LinearUnitParameter)parameters["erase_tolerance_units"];
            // The selected units are recorded even when no tolerance value is entered.
            StatisticsManager.SetValue(Name, StatisticsPropertyType.ToleranceUnits, eraseToleranceUnitsParam.SelectedUnits);

            Distance eraseTolerance = null;
            // eraseTolerance stays null unless the parameter is non-empty and holds a value. Units
            // is null when SelectedUnits is the default. Example: a value of 2.5 with units U set
            // gives Distance { Value = 2.5, Units = UnitCatalog.ToUnit(U) }.
            if (!eraseToleranceUnitsParam.IsEmpty2)
            {
                double? eraseToleranceValue = eraseToleranceUnitsParam.Value;
                if (eraseToleranceValue.HasValue)
                {
                    eraseTolerance = new Distance
                    {
                        Value = eraseToleranceValue.Value,
                        Units = eraseToleranceUnitsParam.SelectedUnits != default ? UnitCatalog.ToUnit(eraseToleranceUnitsParam.SelectedUnits) : null
                    };
                }
            }

            #endregion Settings

            #region Inputs

            //Create inputFeatureSource
            var inputFeatureSource = inputDataSourceDesc?.ToFeatureSource();

            //Create erase features
            var createParameters = new CreateFeaturesParameters
            {
                FeatureSource = inputFeatureSource,
                UseSelection = useInputSelection,
                Layer = overlayDataSourceDesc?.ToFeatureSource(),
                IsEnabled = useOverlaySelection,
                WorkspacePath = outputWorkspace,
                Name = outputDataset,
                FeatureDatasetName = outputName,
                Options = eraseTolerance
            };

            #endregion Inputs

            //Determine whether the input feature type we are working with is comprised of M and/or Z values
            ArcGIS.Core.Geometry.GeometryType geomType = ArcGIS.Core.Geometry.GeometryType.Unknown;
            // These start as null and are filled from the input source inside the queued call
            // below.
            bool? hasM = null;
            bool? hasZ = null;
            // Geometry type, measures and Z-awareness are read on the ArcGIS worker queue, before
            // the task is built, because the constructor needs geomType.
            await QueuedTask.Run(() =>
            {
                geomType = inputFeatureSource.GetGeometryType();
                hasM = inputFeatureSource.HasMeasures();
                hasZ = inputFeatureSource.GetHasZ();
            });

            #region Setup and Execute Tool

            // This uses the ArcGIS.Core.Geometry geometry type, not the project's own GeometryType
            // used in validation.
            var createFeaturesTask = new CreateFeaturesTask(geomType, createParameters)
            {
                HasM = hasM,
                HasZ = hasZ
            };

            // trackCancel may be null, since that is its default.
            await createFeaturesTask.ExecuteAsync(trackCancel);

            #endregion Setup and Execute Tool
        }

        /// <summary>
        /// Parameters whose names match no case are returned with the log unchanged.
        /// </summary>
        protected override async Task<IMessageLog> ValidateParameterInternal(IMessageLog result, IParameter param)
        {
            // Yielding makes the rest of the method run as a continuation rather than
            // synchronously on the caller's stack.
            await Task.Yield();

            switch (param.Name)
            {
                case "erase_features":
                    var inputDataSourceParameter = (SourceItemList)Parameters["in_features"];
                    // The geometry comparison runs only when the two sources pass this
                    // compatibility check, so each call adds at most one of the two errors.
                    if (!await LayerSourceHelpers.AreSourcesCompatibleAsync(inputDataSourceParameter, param))
                    {
                        result.AddError(Messages.InputAndEraseFeaturesMustDiffer, ErrorSeverity.High);
                    }
                    else
                    {
                        var inputFeatureSource = inputDataSourceParameter.FirstEntry?.ToFeatureSource();
                        GeometryType inputGeometryType = inputFeatureSource == null
                            ? GeometryType.Unknown
                            : inputFeatureSource.GetGeometryType().ObtainProxy();

                        var eraseFeatureSource = ((SourceItemList)param).FirstEntry?.ToFeatureSource();
                        GeometryType eraseGeometryType = eraseFeatureSource == null
                            ? GeometryType.Unknown
                            : eraseFeatureSource.GetGeometryType().ObtainProxy();

                        // The check relies on the declared order of GeometryType. An erase type
                        // that sorts below the input type is rejected. If either type is Unknown,
                        // including when a source has no first entry, the check is skipped.
                        if (inputGeometryType != GeometryType.Unknown && eraseGeometryType != GeometryType.Unknown && eraseGeometryType < inputGeometryType)
                        {
                            result.AddError(Messages.ThatGeometryTypeIsNotSupp, ErrorSeverity.High);
                        }
                    }
                    break;
                case "out_feature_class":
                    // The two checks are independent, so an output matching both inputs gets both
                    // errors.
                    if (!await LayerSourceHelpers.AreSourcesCompatibleAsync(Parameters["in_features"], param))
                    {
                        result.AddError(Messages.OutputMustDifferFromInput, ErrorSeverity.High);
                    }
                    if (!await LayerSourceHelpers.AreSourcesCompatibleAsync(Parameters["erase_features"], param))
                    {
                        result.AddError(Messages.OutputMustDifferFromErase, ErrorSeverity.High);
                    }
                    break;
                case "erase_tolerance_units":
                    // Value is compared as a nullable, so an empty value compares false and
                    // passes.
                    if (((LinearUnitParameter)param).Value < 0)
                    {
                        result.AddError(Messages.NegativeValuesAreNotVali, ErrorSeverity.High);
                    }
                    break;
            }

            return result;
        }

        /// <summary>
        /// This handler passes the output and input parameters to LayerSourceHelpers.DispatchAsync
        /// with both flags set to false.
        /// </summary>
        private Task UpdateOutputFeatureClass()
        {
            IParameter optionalOutputFeatureClassParam = Parameters["out_feature_class"];
            IParameter inputDataSourceParam = Parameters["in_features"];
            return LayerSourceHelpers.DispatchAsync(Name, optionalOutputFeatureClassParam, inputDataSourceParam, false, false);
        }

        /// <summary>
        /// Applies the input's spatial reference to the tolerance parameter, synchronously, and
        /// returns an already completed task.
        /// </summary>
        private Task UpdateUnits()
        {
            ArcGIS.Core.Geometry.SpatialReference spatialReference;
            spatialReference = ((SourceItemList)Parameters["in_features"]).GetSpatialReference();
            LinearUnitParameter eraseToleranceUnitsParam = (LinearUnitParameter)Parameters["erase_tolerance_units"];
            eraseToleranceUnitsParam.ApplySpatialReference(spatialReference);
            return Task.CompletedTask;
        }
    }
}
