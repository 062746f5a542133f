/*
 * Defines a hidden, customizable tool that reads polygon features and writes polyline features,
 * driven by a minimum and a maximum cutoff distance, each with its own units. ConstructParameters
 * builds the input, output and two distance parameters and attaches update handlers that keep the
 * distance units in step with the input's spatial reference. ValidateParameterInternal checks unit
 * compatibility and that the maximum exceeds the minimum once both are converted to the input's
 * unit. Execute converts both distances the same way and hands half of each to
 * SelectionEnvelopeTask. SaveParametersState copies the distances and units into the customizable
 * properties, and LoadParametersState pushes them back after the base state is loaded.
 */
using ArcGIS.Core.Geometry;
using ArcGIS.Desktop.Framework.Threading.Tasks;
using ArcGIS.Desktop.Mapping;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using SoldeVik.TelroDor.Core;
using SoldeVik.TelroDor.Core.Customization_old;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Parameters;
using SoldeVik.TelroDor.Tools.Statistics;
using GeometryType = SoldeVik.TelroDor.Objects.Geometry.GeometryType;

namespace SoldeVik.TelroDor.Tools.OutsideCenterLines
{
    /// <summary>
    /// Tool for generating outside center lines from feature polygons.
    /// </summary>
    [Customizable(CustomizableAttribute.CustomizationGroup.Components, IsHidden = true)]
    public sealed class OutsideCenterLinesTool : ToolBase
    {
        /// <summary>
        /// Keys under which each parameter is added to the collection; validation, execution and
        /// storage all look parameters up by these strings, so a rename must be made here only.
        /// </summary>
        public static class ParameterNames
        {
            public const string InputFeatures = "in_features";
            public const string OutputFeatures = "out_feature_class";
            public const string CutOffDistanceMin = "cutoff_distance_min";
            public const string CutOffDistanceMax = "cutoff_distance_max";
        }

        public const string ToolNameToGenerateDefaultPath = "OutsideCenterLines";

        #region parameters

        /// <summary>
        /// Persisted minimum distance, in the units held by DistanceUnitsMin; filled by
        /// SaveParametersState and written back to the parameter by LoadParametersState.
        /// </summary>
        [CustomizableProperty]
        public double? CutOffDistanceMin { get; private set; }

        [CustomizableProperty]
        public double? CutOffDistanceMax { get; private set; }

        /// <summary>
        /// Saved unit choices, restored to the distance parameters on load and reapplied by the
        /// update handlers when the input changes, if still offered.
        /// </summary>
        [CustomizableProperty]
        public Units DistanceUnitsMin { get; private set; }
        [CustomizableProperty]
        public Units DistanceUnitsMax { get; private set; }

        #endregion parameters

        /// <summary>
        /// Builds the four parameters and wires their handlers; the handlers capture the local
        /// parameter objects, so they act on this collection's instances only.
        /// </summary>
        public override IParameterCollection ConstructParameters()
        {
            // inFeaturesParameter
            var inFeaturesParameter = new SourceItemList(
                Name,
                ParameterNames.InputFeatures, 
                new DatasetOptions
                {
                    DatasetType = XtDatasetType.FeatureClass,
                    GeometryTypes = new[] { GeometryType.Polygon }
                },
                ParameterType.Required, 
                false);

            // Output parameters
            var outputFeatureClassParameter = new OutputFeatureClassParameter(
                Name,
                ParameterNames.OutputFeatures, 
                ParameterType.Required);
            // Output geometry is fixed to polyline even though the input accepts polygons only.
            outputFeatureClassParameter.Geometry = GeometryType.Polyline;
            outputFeatureClassParameter.AddHostParameter(inFeaturesParameter);

            // set up the notification (update output parameter to match input parameter)
            outputFeatureClassParameter.AddUpdateHandler(UpdateOutputFeatureClass);

            // cutoff distance parameters
            var cutoffDistanceParameterMin = new LinearUnitParameter(
                Name,
                ParameterNames.CutOffDistanceMin, 
                ParameterType.Required, 
                ParameterDirection.Input)
            {
                Minimum = -1d,
                Maximum = 1000000
            };
            cutoffDistanceParameterMin.AddHostParameter(inFeaturesParameter);
            // Before any input is chosen the units follow the active map's spatial reference; with
            // no active map view the null-conditional chain passes null.
            cutoffDistanceParameterMin.ApplySpatialReference(MapView.Active?.Map?.SpatialReference);
            cutoffDistanceParameterMin.AddUpdateHandler(() =>
            {
                // With no input, or an input without a first entry, fall back to the map's spatial
                // reference and skip the unit restore.
                if (inFeaturesParameter.IsEmpty2 || inFeaturesParameter.FirstEntry == null)
                {
                    cutoffDistanceParameterMin.ApplySpatialReference(MapView.Active?.Map?.SpatialReference);
                    return Task.CompletedTask;
                }

                // Get the spatial reference of the input dataset
                var sr = inFeaturesParameter.GetSpatialReference();
                cutoffDistanceParameterMin.ApplySpatialReference(sr);

                // After the spatial reference changes, reselect the saved units only if they are
                // among the units now offered; otherwise the parameter keeps whatever units the
                // new reference set.
                var distanceUnits = cutoffDistanceParameterMin.AvailableUnits.ToList();
                if (distanceUnits != null && distanceUnits.Contains(DistanceUnitsMin))
                    cutoffDistanceParameterMin.SelectedUnits = DistanceUnitsMin;

                return Task.CompletedTask;
            });

            // Same wiring as the minimum parameter, but the accepted range starts at 0 rather than
            // -1; validation narrows it further to values above zero.
            var cutoffDistanceParameterMax = new LinearUnitParameter(
                Name,
                ParameterNames.CutOffDistanceMax, 
                ParameterType.Required, 
                ParameterDirection.Input)
            {
                Minimum = 0d,
                Maximum = 1000000
            };
            cutoffDistanceParameterMax.AddHostParameter(inFeaturesParameter);
            cutoffDistanceParameterMax.ApplySpatialReference(MapView.Active?.Map?.SpatialReference);
            cutoffDistanceParameterMax.AddUpdateHandler(() =>
            {
                if (inFeaturesParameter.IsEmpty2 || inFeaturesParameter.FirstEntry == null)
                {
                    cutoffDistanceParameterMax.ApplySpatialReference(MapView.Active?.Map?.SpatialReference);
                    return Task.CompletedTask;
                }

                // Get the spatial reference of the input dataset
                var sr = inFeaturesParameter.GetSpatialReference();
                cutoffDistanceParameterMax.ApplySpatialReference(sr);

                var distanceUnits = cutoffDistanceParameterMax.AvailableUnits.ToList();
                if (distanceUnits != null && distanceUnits.Contains(DistanceUnitsMax))
                    cutoffDistanceParameterMax.SelectedUnits = DistanceUnitsMax;

                return Task.CompletedTask;
            });

            // Added in this order; the collection is read by name everywhere else.
            var parameters = new NamedItemCollection();
            parameters.Add(inFeaturesParameter);
            parameters.Add(outputFeatureClassParameter);
            parameters.Add(cutoffDistanceParameterMin);
            parameters.Add(cutoffDistanceParameterMax);
            return parameters;
        }

        #region parameter notifications

        /// <summary>
        /// Update handler for the output parameter: refreshes it from the current input parameter
        /// through LayerSourceHelpers.DispatchAsync.
        /// </summary>
        private Task UpdateOutputFeatureClass()
        {
            var inputDataSourceParameter = (SourceItemList)Parameters[ParameterNames.InputFeatures];
            var outputFeatureClassParameter = (OutputFeatureClassParameter)Parameters[ParameterNames.OutputFeatures];
            return LayerSourceHelpers.DispatchAsync(Name, outputFeatureClassParameter, inputDataSourceParameter, false, false);
        }

        #endregion parameter notifications

        #region parameter validation

        /// <summary>
        /// Checks one parameter at a time; only the output and the two distance parameters are
        /// examined, and any other name returns the log unchanged.
        /// </summary>
        protected override async Task<IMessageLog> ValidateParameterInternal(IMessageLog result, IParameter param)
        {
            switch (param.Name)
            {
                case ParameterNames.OutputFeatures:
                    // The output is rejected when LayerSourceHelpers finds it incompatible with
                    // the input source.
                    if (!await LayerSourceHelpers.AreSourcesCompatibleAsync(Parameters[ParameterNames.InputFeatures], param))
                        result.AddError(Properties.Resources.OutputFeatureClassIsInvalid, ErrorSeverity.High);
                    break;

                case ParameterNames.CutOffDistanceMin:
                {
                    var inputDataSourceParameter = (SourceItemList)Parameters[ParameterNames.InputFeatures];
                    var cutoffDistanceParameterMin = (LinearUnitParameter)Parameters[ParameterNames.CutOffDistanceMin];
                    var cutoffDistanceParameterMax = (LinearUnitParameter)Parameters[ParameterNames.CutOffDistanceMax];

                    // Nothing is checked until an input exists and both distances have values, so
                    // a partly filled form raises no distance errors.
                    if (inputDataSourceParameter.IsEmpty2
                        || inputDataSourceParameter.FirstEntry == null
                        || !cutoffDistanceParameterMin.Value.HasValue
                        || !cutoffDistanceParameterMax.Value.HasValue)
                        break;

                    try
                    {
                        var inputDataSunit = inputDataSourceParameter.GetSpatialReference().Unit;
                        var unitCutOffDistanceMin = cutoffDistanceParameterMin.SelectedUnits;
                        // Unknown units leave this switch case at once, skipping every distance
                        // check for this pass.
                        if (unitCutOffDistanceMin == Units.Unknown)
                            break;
                        var distanceUnit = UnitCatalog.ToUnit(unitCutOffDistanceMin);

                        // The selected unit must be of the same kind as the input's spatial
                        // reference unit, both linear or both angular; a null input unit matches
                        // neither, so it yields the incompatibility error and the comparison below
                        // is skipped.
                        if ((inputDataSunit is LinearUnit && distanceUnit is LinearUnit)
                            || (inputDataSunit is AngularUnit && distanceUnit is AngularUnit))
                        {
                            // The minimum may be zero but not negative.
                            if (cutoffDistanceParameterMin.Value.GetValueOrDefault() < 0d
                                || !cutoffDistanceParameterMin.Value.HasValue)
                                result.AddError(Properties.Resources.CutOffDistanceIsInvalid, ErrorSeverity.High);
                        }
                        else
                            result.AddError(Properties.Resources.CutOffDistanceUnitsAreIncompatible, ErrorSeverity.High);

                        if (inputDataSunit != null)
                        {
                            // Both distances are converted into the input's unit before comparing,
                            // so mixed units compare correctly: a 2 km minimum and a 500 m maximum
                            // over a metre-based reference give 2000 and 500, and since 500 <=
                            // 2000 the error is added; equal values also fail.
                            double cutOffDistanceMin = UnitConverter.ConvertBetweenUnits(cutoffDistanceParameterMin.Value.Value, UnitCatalog.ToUnit(cutoffDistanceParameterMin.SelectedUnits), inputDataSunit);
                            if (UnitConverter.ConvertBetweenUnits(cutoffDistanceParameterMax.Value.Value, UnitCatalog.ToUnit(cutoffDistanceParameterMax.SelectedUnits), inputDataSunit) <= cutOffDistanceMin)
                                result.AddError(Properties.Resources.CutOffDistanceMaxMustBeGreaterThanMin, ErrorSeverity.High);
                        }
                    }
                    catch
                    {
                    }
                    break;
                }

                // Mirrors the minimum case so that the max-greater-than-min error can appear on
                // whichever distance parameter is being validated.
                case ParameterNames.CutOffDistanceMax:
                {
                    var inputDataSourceParameter = (SourceItemList)Parameters[ParameterNames.InputFeatures];
                    var cutoffDistanceParameterMin = (LinearUnitParameter)Parameters[ParameterNames.CutOffDistanceMin];
                    var cutoffDistanceParameterMax = (LinearUnitParameter)Parameters[ParameterNames.CutOffDistanceMax];

                    if (inputDataSourceParameter.IsEmpty2
                        || inputDataSourceParameter.FirstEntry == null
                        || !cutoffDistanceParameterMin.Value.HasValue
                        || !cutoffDistanceParameterMax.Value.HasValue)
                        break;

                    try
                    {
                        var inputDataSunit = inputDataSourceParameter.GetSpatialReference().Unit;
                        var unitCutOffDistanceMax = cutoffDistanceParameterMax.SelectedUnits;
                        if (unitCutOffDistanceMax == Units.Unknown)
                            break;
                        var distanceUnit = UnitCatalog.ToUnit(unitCutOffDistanceMax);

                        if ((inputDataSunit is LinearUnit && distanceUnit is LinearUnit)
                            || (inputDataSunit is AngularUnit && distanceUnit is AngularUnit))
                        {
                            // Unlike the minimum, the maximum must be strictly positive; zero is
                            // rejected.
                            if (cutoffDistanceParameterMax.Value.GetValueOrDefault() <= 0d
                                || !cutoffDistanceParameterMax.Value.HasValue)
                                result.AddError(Properties.Resources.CutOffDistanceIsInvalid, ErrorSeverity.High);
                        }
                        else
                            result.AddError(Properties.Resources.CutOffDistanceUnitsAreIncompatible, ErrorSeverity.High);

                        if (inputDataSunit != null)
                        {
                            double cutOffDistanceMin = UnitConverter.ConvertBetweenUnits(cutoffDistanceParameterMin.Value.Value, UnitCatalog.ToUnit(cutoffDistanceParameterMin.SelectedUnits), inputDataSunit);
                            if (UnitConverter.ConvertBetweenUnits(cutoffDistanceParameterMax.Value.Value, UnitCatalog.ToUnit(cutoffDistanceParameterMax.SelectedUnits), inputDataSunit) <= cutOffDistanceMin)
                                result.AddError(Properties.Resources.CutOffDistanceMaxMustBeGreaterThanMin, ErrorSeverity.High);
                        }
                    }
                    catch
                    {
                    }
                    break;
                }
            }

            // Ensures the method yields even when no branch awaited anything.
            await Task.Yield();
            return result;
        }

        #endregion parameter validation

        /// <summary>
        /// Reads the parameters, records statistics, converts the distances into the input's unit
        /// and runs SelectionEnvelopeTask against the first input entry.
        /// </summary>
        public override async Task Execute(IParameterCollection parameters, ICancelTracker trackCancel = null, OptionSet options = null, IToolMessages messages = null)
        {
            var inputDataSourceParameter = (SourceItemList)parameters[ParameterNames.InputFeatures];
            var inputDataSource = inputDataSourceParameter.FirstEntry;
            // Selection is used when the options are enabled, when the parameter asks for it, or
            // when the input currently has a selection.
            var useInputSelection = (options != null && options.Enabled)
                || inputDataSourceParameter.UseSelection
                || await inputDataSourceParameter.HasSelection.GetValueAsync();

            var outputFeatureClassParameter = (OutputFeatureClassParameter)parameters[ParameterNames.OutputFeatures];

            // The statistics calls are queued onto QueuedTask.Run and awaited before the distances
            // are read.
            await QueuedTask.Run(() =>
            {
                ParameterStatistics.SetInputDatastoreType(inputDataSourceParameter, Name);
                ParameterStatistics.SetInputRowsCount(inputDataSourceParameter, Name, useInputSelection);
                ParameterStatistics.SetOutputDatastoreType(outputFeatureClassParameter, Name);
            });

            var cutoffDistanceParameterMin = (LinearUnitParameter)parameters[ParameterNames.CutOffDistanceMin];
            var cutoffDistanceParameterMax = (LinearUnitParameter)parameters[ParameterNames.CutOffDistanceMax];
            // An empty distance becomes 0 here.
            double cutOffDistanceMin = cutoffDistanceParameterMin.Value.GetValueOrDefault();
            double cutOffDistanceMax = cutoffDistanceParameterMax.Value.GetValueOrDefault();
            var unitCutOffDistanceMin = cutoffDistanceParameterMin.SelectedUnits;
            var unitCutOffDistanceMax = cutoffDistanceParameterMax.SelectedUnits;

            var inputDataSunitSR = inputDataSourceParameter.GetSpatialReference();
            var inputDataSunit = inputDataSunitSR?.Unit;
            // Without a spatial reference or unit the distances are passed on in their selected
            // units, unconverted.
            if (inputDataSunit != null)
            {
                // Example: 1 km with a metre-based reference becomes 1000.
                cutOffDistanceMin = UnitConverter.ConvertBetweenUnits(cutOffDistanceMin, UnitCatalog.ToUnit(unitCutOffDistanceMin), inputDataSunit);
                cutOffDistanceMax = UnitConverter.ConvertBetweenUnits(cutOffDistanceMax, UnitCatalog.ToUnit(unitCutOffDistanceMax), inputDataSunit);
            }

            // Output
            var outputWorkspaceString = outputFeatureClassParameter.Workspace;
            var outputFeatureClassName = outputFeatureClassParameter.DatasetName;
            var outputFeatureDatasetName = outputFeatureClassParameter.FeatureDatasetName;

            // Offsets take half of each converted distance: a 10 m minimum and a 40 m maximum give
            // XOffset 5 and YOffset 20.
            var centerLinesOptions = new EnvelopeOptions
            {
                FeatureSource = inputDataSource.ToFeatureSource(),
                UseSelection = useInputSelection,
                WorkspacePath = outputWorkspaceString,
                Name = outputFeatureClassName,
                FeatureDatasetName = outputFeatureDatasetName,
                XOffset = cutOffDistanceMin / 2,
                YOffset = cutOffDistanceMax / 2
            };

            // The cancel tracker is passed through as given, and may be null.
            await new SelectionEnvelopeTask(centerLinesOptions).ExecuteAsync(trackCancel);
        }

        #region Storage

        /// <summary>
        /// Restores saved distances after the base load; the maximum is set before the minimum.
        /// </summary>
        public override void LoadParametersState()
        {
            // Get saved settings
            base.LoadParametersState();
            var cutOffDistanceMinParameter = (LinearUnitParameter)Parameters[ParameterNames.CutOffDistanceMin];
            var cutOffDistanceMaxParameter = (LinearUnitParameter)Parameters[ParameterNames.CutOffDistanceMax];

            cutOffDistanceMaxParameter.Value = CutOffDistanceMax;
            cutOffDistanceMaxParameter.SelectedUnits = DistanceUnitsMax;
            // Raised only after both value and units are assigned, so the notification carries the
            // complete pair.
            cutOffDistanceMaxParameter.RaiseValueChanged();

            cutOffDistanceMinParameter.Value = CutOffDistanceMin;
            cutOffDistanceMinParameter.SelectedUnits = DistanceUnitsMin;
            cutOffDistanceMinParameter.RaiseValueChanged();
        }

        /// <summary>
        /// Copies the current distance parameters into the customizable properties after the base
        /// save.
        /// </summary>
        public override void SaveParametersState()
        {
            base.SaveParametersState();

            var cutoffDistanceParameterMin = (LinearUnitParameter)Parameters[ParameterNames.CutOffDistanceMin];
            var cutoffDistanceParameterMax = (LinearUnitParameter)Parameters[ParameterNames.CutOffDistanceMax];

            DistanceUnitsMin = cutoffDistanceParameterMin.SelectedUnits;
            DistanceUnitsMax = cutoffDistanceParameterMax.SelectedUnits;

            // An empty distance is stored as 0, so a later load restores 0 rather than an empty
            // value.
            CutOffDistanceMin = cutoffDistanceParameterMin.Value.GetValueOrDefault();
            CutOffDistanceMax = cutoffDistanceParameterMax.Value.GetValueOrDefault();
        }

        #endregion Storage
    }
}
