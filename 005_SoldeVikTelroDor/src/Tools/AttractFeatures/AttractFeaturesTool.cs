/*
 * Builds and runs a tool that reads input features and baseline features and writes an output
 * feature class through a BaselineCrossingTransformer. ConstructParameters creates six parameters
 * and links them through host parameters and update handlers. UpdateCrossingOption keeps the
 * crossing choice consistent with the baseline geometry type. ValidateParameterInternal checks
 * output compatibility, the ID field and the sign of the maximum distance. Execute reads the
 * parameter values, records statistics, converts the distance into the input's spatial reference
 * units and awaits the transformer. SaveParametersState and LoadParametersState copy the distance,
 * crossing option and ID field to and from the hidden customizable properties.
 */
using SoldeVik.TelroDor.Parameters;
using System;
using System.Linq;
using System.Reflection.Metadata;
using System.Threading.Tasks;
using SoldeVik.TelroDor.Core;
using SoldeVik.TelroDor.Core.Customization_old;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Objects.Geometry;
using SoldeVik.TelroDor.Tools.Statistics;
using SoldeVik.TelroDor.UI.ViewModels;
using ArcGIS.Core.Data;
using ArcGIS.Desktop.Framework;
using ArcGIS.Desktop.Mapping;
using SoldeVik.TelroDor.Parameters;

namespace SoldeVik.TelroDor.Tools.AttractFeatures
{
    /// <summary>
    /// The class and its three customizable properties are all marked hidden, so they hold saved
    /// state rather than visible options.
    /// </summary>
    [Customizable(CustomizableAttribute.CustomizationGroup.Components, IsHidden = true)]
    public sealed class AttractFeaturesTool : ToolBase
    {
        /// <summary>
        /// These keys are shared by ConstructParameters, the update handlers, validation and
        /// Execute; the validation switch matches on these exact strings, so each parameter must be
        /// built with the same constant it is looked up by.
        /// </summary>
        public static class ParameterNames
        {
            public const string InputFeatures = @"in_features";
            public const string BaselineFeatures = @"in_baseline";
            public const string OutputFeatures = @"out_feature_class";
            public const string BaselineCrossingOption = @"in_baseline_crossing";
            public const string MaxDistance = @"max_distance";
            public const string IdFieldName = @"id_field_name";
        }

        /// <summary>
        /// Saves the distance together with the units it was entered in, so LoadParametersState can
        /// restore it only when those units suit the active map's spatial reference.
        /// </summary>
        public sealed class MaxDistanceConfig
        {
            [CustomizableProperty]
            public double? Value { get; set; }

            [CustomizableProperty(typeof(Units), 0)]
            public Units Units { get; set; }
        }

        [CustomizableProperty(IsHidden = true)]
        public MaxDistanceConfig MaxDistance { get; set; }

        [CustomizableProperty(typeof(BaselineCrossingOption), 1, IsHidden = true)]
        public BaselineCrossingOption BaselineCrossing { get; set; }

        /// <summary>
        /// Used only as the initial value of a newly built crossing parameter; UpdateCrossingOption
        /// resets to ATTRACT by naming the enum member directly.
        /// </summary>
        private const BaselineCrossingOption DefaultBaselineCrossing = BaselineCrossingOption.ATTRACT;

        [CustomizableProperty(IsHidden = true)]
        public IdField IdField { get; private set; }

        public override IParameterCollection ConstructParameters()
        {
            // Input accepts multipoint geometry, while the baseline list below does not.
            var inFeaturesParameter = new SourceItemList(Name, ParameterNames.InputFeatures,
                new DatasetOptions
                {
                    DatasetType = XtDatasetType.FeatureClass,
                    GeometryTypes = new[] { GeometryType.Point, GeometryType.Multipoint, GeometryType.Polyline, GeometryType.Polygon }
                },
                ParameterType.Required, false);

            var baselineParameter = new SourceItemList(Name, ParameterNames.BaselineFeatures,
                new DatasetOptions
                {
                    DatasetType = XtDatasetType.FeatureClass,
                    GeometryTypes = new[] { GeometryType.Point, GeometryType.Polyline, GeometryType.Polygon }
                },
                ParameterType.Required, false);

            var outputFCParameter = new OutputFeatureClassParameter(Name, ParameterNames.OutputFeatures, ParameterType.Required);
            // The output is hosted by both source lists, and UpdateOutputFeatureClass is
            // registered as its update handler.
            outputFCParameter.AddHostParameter(inFeaturesParameter);
            outputFCParameter.AddHostParameter(baselineParameter);
            outputFCParameter.AddUpdateHandler(UpdateOutputFeatureClass);

            var crossingParameter = new EnumValueParameter<BaselineCrossingOption>(Name, ParameterNames.BaselineCrossingOption,
                ParameterType.Required, ParameterDirection.Input, null) { Value = DefaultBaselineCrossing };
            // Hosting on the baseline lets UpdateCrossingOption enable, disable or reset this
            // parameter according to the baseline's geometry.
            crossingParameter.AddHostParameter(baselineParameter);
            crossingParameter.AddUpdateHandler(UpdateCrossingOption);

            // Minimum = 0 is backed by an explicit negative check in ValidateParameterInternal.
            var maxDistanceParameter = new LinearUnitParameter(Name, ParameterNames.MaxDistance, ParameterType.Optional, ParameterDirection.Input)
            {
                Minimum = 0
            };
            maxDistanceParameter.AddHostParameter(inFeaturesParameter);

            var idFieldParameter = new FieldParameter(Name, ParameterNames.IdFieldName, ParameterType.Optional, ParameterDirection.Input);
            idFieldParameter.AddHostParameter(inFeaturesParameter);
            // The ID field depends on both the input and the output, matching the two sources
            // passed to ValidateOidFields.
            idFieldParameter.AddHostParameter(outputFCParameter);

            return new NamedItemCollection
            {
                inFeaturesParameter, baselineParameter, outputFCParameter, crossingParameter, maxDistanceParameter, idFieldParameter
            };
        }

        private Task UpdateOutputFeatureClass()
        {
            var inFeaturesParameter = (SourceItemList)Parameters[ParameterNames.InputFeatures];
            var outFeaturesParameter = (OutputFeatureClassParameter)Parameters[ParameterNames.OutputFeatures];
            
            // The output settings are derived from the input features only, even though the
            // baseline is also a host.
            return LayerSourceHelpers.DispatchAsync(Name, outFeaturesParameter, inFeaturesParameter, false, false);
        }

        /// <summary>
        /// Example: with a point baseline the option is disabled and set to SKIP; switching to a
        /// polyline baseline re-enables it and sets ATTRACT; switching between two polygon
        /// baselines leaves an enabled user choice untouched.
        /// </summary>
        private Task UpdateCrossingOption()
        {
            var crossingParameter = (EnumValueParameter<BaselineCrossingOption>)Parameters[ParameterNames.BaselineCrossingOption];

            var baselineDataSource = ((IDataSourceCollection2)Parameters[ParameterNames.BaselineFeatures]).Selected;
            // With no usable baseline the option is only re-enabled; its current value is kept.
            if (baselineDataSource == null || baselineDataSource is FailedDataSource)
            {
                crossingParameter.Enabled = true;
                return Task.CompletedTask;
            }

            // A point baseline forces SKIP and locks the option, so the user cannot pick another
            // value.
            if (baselineDataSource.ToFeatureSource().GetGeometryType().ToGeometryType() == GeometryType.Point)
            {
                crossingParameter.Enabled = false;
                crossingParameter.Value = BaselineCrossingOption.SKIP;
                return Task.CompletedTask;
            }

            // ATTRACT is reapplied only when returning from the disabled state, which can only be
            // the point-baseline case above.
            if (!crossingParameter.Enabled)
            {
                crossingParameter.Enabled = true;
                crossingParameter.Value = BaselineCrossingOption.ATTRACT;
            }

            return Task.CompletedTask;
        }

        /// <summary>
        /// Appends any problems for the given parameter to result and returns that same log;
        /// parameters not named in the switch pass through unchanged.
        /// </summary>
        protected override async Task<IMessageLog> ValidateParameterInternal(IMessageLog result, IParameter param)
        {
            switch (param.Name)
            {
                case ParameterNames.OutputFeatures:
                    // The output must be compatible with both the input and the baseline; either
                    // failure adds the same single high-severity message.
                    if (!await SelfHolder0683.CheckCompatibility(param, Parameters[ParameterNames.InputFeatures])
                        || !await SelfHolder0683.CheckCompatibility(param, Parameters[ParameterNames.BaselineFeatures]))
                    {
                        StaticHolder057.cwby(result, SelfHolder0693.GetMessage(), ErrorSeverity.High);
                    }

                    break;

                case ParameterNames.IdFieldName:
                    ParameterValidator.ValidateOidFields(result, (FieldParameter)param,
                        (IDataSourceCollection2)Parameters[ParameterNames.InputFeatures],
                        (IDatasetSource)Parameters[ParameterNames.OutputFeatures], null, true);
                    break;

                case ParameterNames.MaxDistance:
                    var maxDistanceParameter = (LinearUnitParameter)param;
                    // The distance is checked only before it has been marked validated, and only
                    // when a value is present: -5 is reported, while 0 and an empty value pass.
                    if (!maxDistanceParameter.HasBeenValidated)
                    {
                        var maxDistanceValue = maxDistanceParameter.Value;
                        if (maxDistanceValue.HasValue)
                        {
                            var v = maxDistanceValue;
                            if (v < 0)
                            {
                                StaticHolder057.cwby(result, InstanceHolder2844.GetNegativeMaxDistanceMessage(), ErrorSeverity.High);
                            }
                        }
                    }

                    break;
            }

            return result;
        }

        public override async Task Execute(IParameterCollection parameters, ICancelTracker trackCancel = null, OptionSet options = null, IToolMessages messages = null)
        {
            var inputDataSourceParameter = (SourceItemList)parameters[ParameterNames.InputFeatures];
            var inputDataSource = inputDataSourceParameter.FirstEntry;
            // Selection is used if options are enabled or UseSelection is set; only when both are
            // false is HasSelection awaited.
            var useInputSelection = (options != null && options.Enabled) || inputDataSourceParameter.UseSelection || await inputDataSourceParameter.HasSelection.GetValueAsync();

            var baselineDataSourceParameter = (SourceItemList)parameters[ParameterNames.BaselineFeatures];
            var baselineDataSource = baselineDataSourceParameter.FirstEntry;
            var useBaselineSelection = (options != null && options.Enabled) || baselineDataSourceParameter.UseSelection || await baselineDataSourceParameter.HasSelection.GetValueAsync();

            var outputPathParameter = (OutputFeatureClassParameter)parameters[ParameterNames.OutputFeatures];
            var outputFeatureClass = outputPathParameter.DatasetName;
            var outputPath = outputPathParameter.Workspace;
            var outFeatureClassSubDir = outputPathParameter.FeatureDatasetName;

            // Statistics on datastore types and row counts are recorded before the transform
            // starts, using the same selection flags that the transformer receives.
            await SingletonHolder3035.codd(() =>
            {
                ParameterStatistics.SetInputDatastoreType(inputDataSourceParameter, Name);
                ParameterStatistics.SetInputRowsCount(inputDataSourceParameter, Name, useInputSelection);
                ParameterStatistics.SetBaselineDatastoreType(baselineDataSourceParameter, Name);
                ParameterStatistics.SetBaselineRowsCount(baselineDataSourceParameter, Name, useBaselineSelection);
                ParameterStatistics.SetOutputDatastoreType(outputPathParameter, Name);
            }, TaskCreationOptions.None);

            var idFieldParameter = (FieldParameter)parameters[ParameterNames.IdFieldName];
            var idFieldName = idFieldParameter.Value;
            
            // An ID field is written only when the parameter is enabled and names a field; a
            // disabled parameter that still holds a name adds none.
            bool addInputIdField = idFieldParameter.Enabled && !string.IsNullOrEmpty(idFieldName);
            
            SingletonHolder2475.SetStatistic(Name, StatisticsPropertyType.AddInputIdField, addInputIdField);

            LinearUnitParameter maxDistanceParameter = (LinearUnitParameter)parameters[ParameterNames.MaxDistance];
            // Stays null when no distance was entered, so the transformer receives a null
            // Tolerance.
            double? maxDistValue = default;
            if (maxDistanceParameter.Value.HasValue)
            {
                var maxDistanceBuildValue = maxDistanceParameter.Value;
                var inputSR = inputDataSourceParameter.GetSpatialReference();
                // The entered value is converted from its selected units into units of the input
                // features' spatial reference before it reaches the transformer.
                double calcMaxDistValue = UnitConverter.ConvertUnitToSpatialReference(maxDistanceBuildValue.Value, UnitCatalog.ToUnit(maxDistanceParameter.SelectedUnits), inputSR);
                maxDistValue = calcMaxDistValue;
            }

            var crossingParameter = (EnumValueParameter<BaselineCrossingOption>)parameters[ParameterNames.BaselineCrossingOption];
            // IdFieldName is null unless addInputIdField is true, so the flag and the name always
            // agree.
            var transformer = new BaselineCrossingTransformer
            {
                SourceLayer = inputDataSource.ToFeatureSource(),
                UseSelectedOnly = useInputSelection,
                TargetLayer = baselineDataSource.ToFeatureSource(),
                TargetIsValid = useBaselineSelection,
                TargetName = outputPath,
                SourceName = outputFeatureClass,
                ShapeFieldName = outFeatureClassSubDir,
                Tolerance = maxDistValue,
                BaselineCrossing = crossingParameter.Value,
                IdFieldName = addInputIdField ? idFieldName : null
            };

            // trackCancel may be null, as Execute's default allows.
            await transformer.ExecuteAsync(trackCancel);
        }

        /// <summary>
        /// Runs the base load first, then applies the saved values; the crossing option is restored
        /// unconditionally, while the distance and ID field are restored only if they were saved.
        /// </summary>
        public override void LoadParametersState()
        {
            base.LoadParametersState();

            // MaxDistance is null until SaveParametersState has run at least once.
            if (MaxDistance != default)
            {
                var maxDistanceParameter = (LinearUnitParameter)Parameters[ParameterNames.MaxDistance];
                var mapView = MapView.Active;
                var sr = mapView != null && mapView.Map != null
                    ? mapView.Map.SpatialReference
                    : null;

                // The active map's spatial reference, or null with no open map, is applied to the
                // parameter even when the saved value is then skipped.
                maxDistanceParameter.ApplySpatialReference(sr);
                if (sr is not null)
                {
                    // The saved value is restored only if its units fit the map: angular units for
                    // a geographic reference, linear units for a projected one; any other
                    // combination, or no map, leaves the parameter's own value.
                    if ((sr.IsGeographic && UnitCatalog.AngularUnits.Contains(MaxDistance.Units))
                        || (sr.IsProjected && UnitCatalog.LinearUnits.Contains(MaxDistance.Units)))
                    {
                        maxDistanceParameter.Value = MaxDistance.Value;
                        maxDistanceParameter.SelectedUnits = MaxDistance.Units;
                    }
                }
            }

            ((EnumValueParameter<BaselineCrossingOption>)Parameters[ParameterNames.BaselineCrossingOption]).Value = BaselineCrossing;

            // The saved Add flag controls the parameter's Enabled state, mirroring
            // SaveParametersState.
            if (IdField != default)
            {
                var idFieldParameter = (FieldParameter)Parameters[ParameterNames.IdFieldName];
                idFieldParameter.Value = IdField.FieldName;
                idFieldParameter.Enabled = IdField.Add;
            }
        }

        public override void SaveParametersState()
        {
            base.SaveParametersState();

            // The config objects are created on first save, so that LoadParametersState can tell a
            // missing state from a saved one.
            if (MaxDistance == null)
            {
                MaxDistance = new MaxDistanceConfig();
            }

            var maxDistanceParameter = (LinearUnitParameter)Parameters[ParameterNames.MaxDistance];
            // A cleared distance is saved as null, and a later load then sets the parameter's
            // value to null whenever the units check passes.
            MaxDistance.Value = maxDistanceParameter.Value;
            MaxDistance.Units = maxDistanceParameter.SelectedUnits;

            var crossingParameter = (EnumValueParameter<BaselineCrossingOption>)Parameters[ParameterNames.BaselineCrossingOption];
            BaselineCrossing = crossingParameter.Value;

            if (IdField == default)
            {
                IdField = new IdField();
            }

            var idFieldParameter = (FieldParameter)Parameters[ParameterNames.IdFieldName];
            // Enabled is stored as Add, and Execute treats a disabled parameter as not adding an
            // ID field.
            IdField.Add = idFieldParameter.Enabled;
            IdField.FieldName = idFieldParameter.Value;
        }
    }
}
