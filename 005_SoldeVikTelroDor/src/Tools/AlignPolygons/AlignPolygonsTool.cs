/*
 * Defines a geoprocessing tool that aligns input polygons to a baseline polyline layer and writes
 * the result to a new polygon feature class. ConstructParameters builds the parameters and links
 * them through host parameters and update handlers, so a change to an upstream value refreshes the
 * dependent output, coordinate system, distance and field parameters. ValidateParameterInternal
 * checks the output, ID field and distance values. Execute reads the parameter values, records
 * statistics on the QueuedTask thread and hands everything to a FeatureAligner.
 * LoadParametersState and SaveParametersState copy values between the parameters and the
 * customizable properties, with the output coordinate system stored as WKT only when the user
 * chose it.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using ArcGIS.Desktop.Framework.Threading.Tasks;
using ArcGIS.Desktop.Mapping;
using SoldeVik.TelroDor.Core;
using SoldeVik.TelroDor.Core.Customization_old;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Objects.Geometry;
using SoldeVik.TelroDor.Parameters;
using SoldeVik.TelroDor.Tools.Statistics;
using SpatialReference = ArcGIS.Core.Geometry.SpatialReference;

namespace SoldeVik.TelroDor.Tools.AlignPolygons
{
    #region Tool Class

    /// <summary>
    /// The tool is registered as a customizable component but marked hidden, and its public
    /// properties below carry the values kept between sessions.
    /// </summary>
    [Customizable(CustomizableAttribute.CustomizationGroup.Components, IsHidden = true)]
    public sealed class AlignPolygonsTool : ToolBase
    {

        /// <summary>
        /// Holds the output coordinate system source last seen by UpdateOutputCS. It is set to
        /// AS_INPUT when the parameters are built and reset by LoadParametersState.
        /// </summary>
        private OutputCSSource _currentOutputCSSource;

        /// <summary>
        /// Saved form of the maximum distance: a nullable amount plus its unit, defaulting to
        /// meters, so a distance left empty stays empty after a save and load.
        /// </summary>
        public sealed class MaxDistanceConfig
        {

            [CustomizableProperty(null)]
            public double? Value { get; set; }

            [CustomizableProperty(typeof(Units), (int)Units.Meters)]
            public Units Units { get; set; }

        }

        #region Parameter Names

        /// <summary>
        /// The string values are the keys used to look parameters up in the collection, so each
        /// must match the name given when the parameter is built.
        /// </summary>
        public static class ParameterNames
        {
            public const string InputFeatures = "in_features";
            public const string BaselineFeatures = "in_baseline";
            public const string OutputFeatures = "out_feature_class";
            public const string OutputCSSource = "output_cs_source";
            public const string OutputCS = "output_cs";
            public const string MaxDistance = "max_distance";
            public const string IdFieldName = "id_field_name";
        }

        #endregion

        #region Constructor

        public AlignPolygonsTool()
        {
        }

        #endregion


        #region Overrides

        /// <summary>
        /// Builds the seven parameters and wires the dependencies. Each AddHostParameter call makes
        /// the dependent parameter respond to changes in its host, and each AddUpdateHandler call
        /// gives the routine that runs when that happens.
        /// </summary>
        public override IParameterCollection ConstructParameters()
        {

            // The input must be a single polygon feature class. The trailing false is passed the
            // same way for the baseline list.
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

            // The baseline must be a polyline feature class, the geometry the polygons are aligned
            // to.
            var baselineParameter = new SourceItemList(
                Name,
                ParameterNames.BaselineFeatures,
                new DatasetOptions
                {
                    DatasetType = XtDatasetType.FeatureClass,
                    GeometryTypes = new[] { GeometryType.Polyline }
                },
                ParameterType.Required,
                false);

            // The output is fixed to polygon geometry, matching the input.
            var outputFCParameter = new OutputFeatureClassParameter(
                Name,
                ParameterNames.OutputFeatures,
                ParameterType.Required);
            outputFCParameter.SetGeometryType(GeometryType.Polygon);

            // The output depends on both inputs so it is refreshed when either one changes, but
            // UpdateOutputFeatureClass derives its default only from the input features.
            outputFCParameter.AddHostParameter(inFeaturesParameter);
            outputFCParameter.AddHostParameter(baselineParameter);
            outputFCParameter.AddUpdateHandler(UpdateOutputFeatureClass);

            // Resetting the field here keeps UpdateOutputCS in step with the default value given
            // to the new enum parameter just below.
            _currentOutputCSSource = OutputCSSource.AS_INPUT;

            var outputCSSourceParameter = new EnumValueParameter<OutputCSSource>(
                Name,
                ParameterNames.OutputCSSource,
                ParameterType.Required,
                ParameterDirection.Input,
                null)
            { Value = _currentOutputCSSource };

            // The output coordinate system is required, but UpdateOutputCS controls whether the
            // user can edit it.
            var outputCSParameter = new SpatialReferenceParameter(
                Name,
                ParameterNames.OutputCS,
                ParameterType.Required,
                ParameterDirection.Input);

            // The coordinate system must follow both the input features, which supply it under
            // AS_INPUT, and the source choice itself.
            outputCSParameter.AddHostParameter(inFeaturesParameter);
            outputCSParameter.AddHostParameter(outputCSSourceParameter);
            outputCSParameter.AddUpdateHandler(UpdateOutputCS);

            // The distance is optional and limited to the range 0 to 1,000,000 in the parameter's
            // selected units.
            var maxDistanceParameter = new LinearUnitParameter(
                Name,
                ParameterNames.MaxDistance,
                ParameterType.Optional,
                ParameterDirection.Input)
                {
                    Minimum = 0,
                    Maximum = 1000000
                };

            maxDistanceParameter.AddHostParameter(inFeaturesParameter);
            maxDistanceParameter.AddHostParameter(outputFCParameter);
            maxDistanceParameter.AddHostParameter(baselineParameter);
            // Applies the spatial reference of the active map, or the input's reference when no
            // map is open, so the units offered match that reference. The handler runs
            // synchronously and returns a completed task.
            maxDistanceParameter.AddUpdateHandler(() =>
            {
                ArcGIS.Desktop.Mapping.MapView mapView = MapView.Active;
                var map = (mapView is null) ? null : mapView.Map;
                SpatialReference sr = (map is not null) ?
                    map.SpatialReference :
                    inFeaturesParameter.GetSpatialReference();
                maxDistanceParameter.ApplySpatialReference(sr);
                return Task.CompletedTask;
            });

            // An optional field for carrying an input ID into the output. It depends on the input
            // and output so its field choices can be checked against both.
            var idFieldParameter = new FieldParameter(
                Name,
                ParameterNames.IdFieldName,
                ParameterType.Optional,
                ParameterDirection.Input);

            idFieldParameter.AddHostParameter(inFeaturesParameter);
            idFieldParameter.AddHostParameter(outputFCParameter);

            // The order here is the order in which the parameters appear in the collection.
            return new NamedItemCollection
            {
                inFeaturesParameter,
                baselineParameter,
                outputFCParameter,
                outputCSSourceParameter,
                outputCSParameter,
                maxDistanceParameter,
                idFieldParameter
            };

        }

        /// <summary>
        /// Only the output, ID field and distance parameters get checks here. Any other parameter
        /// returns the log unchanged.
        /// </summary>
        protected override async Task<IMessageLog> ValidateParameterInternal(
            IMessageLog result, IParameter param)
        {

            var paramName = param.Name;

            switch (paramName)
            {

                case ParameterNames.OutputFeatures:
                {
                    // An error is raised if the output is not compatible with either the input or
                    // the baseline source, so the output cannot replace one of the layers being
                    // read.
                    bool isSameAsSource =
                        !await LayerSourceHelpers.AreSourcesCompatibleAsync(Parameters[ParameterNames.InputFeatures], param) ||
                        !await LayerSourceHelpers.AreSourcesCompatibleAsync(Parameters[ParameterNames.BaselineFeatures], param);
                    if (isSameAsSource)
                        result.AddError(Properties.Resources.MsgOutputSameAsInput, ErrorSeverity.High);
                    break;
                }

                // Checks the chosen ID field against the input's fields and the output dataset.
                // The final true is passed through to the shared validator.
                case ParameterNames.IdFieldName:
                    ParameterValidator.ValidateFeatureFields(result, 
                        (FieldParameter)param,
                        (IDataSourceCollection2)Parameters[ParameterNames.InputFeatures],
                        (IDatasetSource)Parameters[ParameterNames.OutputFeatures],
                        null,
                        true);
                    break;

                case ParameterNames.MaxDistance:
                {
                    var maxDistanceParam = (LinearUnitParameter)param;
                    // An empty distance is valid because the parameter is optional, so no range
                    // check is made.
                    if (maxDistanceParam.IsEmpty2) break;
                    double? maxDistance = maxDistanceParam.Value;
                    if (maxDistance.HasValue && maxDistance < 0)
                        result.AddError(Properties.Resources.MsgInvalidMaxDistance, ErrorSeverity.High);
                    break;
                }

            }

            return result;

        }

        /// <summary>
        /// Reads every parameter, turns the distance into output coordinate system units and starts
        /// the alignment. Cancellation is passed through to the aligner.
        /// </summary>
        public override async Task Execute(IParameterCollection parameters,
            ICancelTracker cancelTracker = null, OptionSet options = null, IToolMessages messages = null)
        {

            var inputDataSourceParameter = (SourceItemList)parameters[ParameterNames.InputFeatures];
            var inputDataSource = inputDataSourceParameter.FirstEntry;
            // The selection is used only if a layer has selected features and either the options
            // are enabled or the parameter asks for it. For example, UseSelection set but nothing
            // selected gives false, so all features are read.
            bool useInputSelection = (options?.Enabled == true ||
                inputDataSourceParameter.UseSelection) &&
                await inputDataSourceParameter.HasSelection.GetValueAsync();

            var baselineDataSourceParameter = (SourceItemList)parameters[ParameterNames.BaselineFeatures];
            var baselineDataSource = baselineDataSourceParameter.FirstEntry;
            bool useBaselineSelection = (options?.Enabled == true ||
                baselineDataSourceParameter.UseSelection) &&
                await baselineDataSourceParameter.HasSelection.GetValueAsync();

            // The output location is split into a dataset name and a workspace, and the aligner
            // takes these instead of the full path.
            var outputFeatureClassParameter = (OutputFeatureClassParameter)parameters[ParameterNames.OutputFeatures];
            string outFeatureClass = outputFeatureClassParameter.Location;
            string outTableName = outputFeatureClassParameter.DatasetName;
            string outputWorkspace = outputFeatureClassParameter.Workspace;

            // The statistics calls run on the QueuedTask thread, which ArcGIS Pro requires for
            // reading data sources. Execute waits for them before going on.
            await QueuedTask.Run(() =>
            {
                ParameterStatistics.SetInputDatastoreType(inputDataSourceParameter, Name);
                ParameterStatistics.SetInputRowsCount(inputDataSourceParameter, Name, useInputSelection);
                ParameterStatistics.SetBaselineDatastoreType(baselineDataSourceParameter, Name);
                ParameterStatistics.SetBaselineRowsCount(baselineDataSourceParameter, Name, useBaselineSelection);
                ParameterStatistics.SetOutputDatastoreType(outputFeatureClassParameter, Name);
            });

            // An empty coordinate system parameter yields null instead of an unwrapped reference.
            var outputCSParameter = (SpatialReferenceParameter)parameters[ParameterNames.OutputCS];
            SpatialReference outputCS = outputCSParameter.IsEmpty2 ?
                null : EnvelopeExtractor.Unwrap<SpatialReference>(outputCSParameter.SpatialReference);

            var addInputIdField = (FieldParameter)parameters[ParameterNames.IdFieldName];
            string inputIdFieldName = addInputIdField.Value;
            // The ID field is added only when its add flag is set and a name that is not
            // whitespace was given. The same result is recorded in the statistics and used for
            // IdFieldName below.
            bool useInputFieldName = addInputIdField.AddField &&
                !string.IsNullOrWhiteSpace(inputIdFieldName);
            StatisticsManager.SetValue(Name, StatisticsPropertyType.AddInputIdField, useInputFieldName);

            var maxDistanceParam = (LinearUnitParameter)parameters[ParameterNames.MaxDistance];
            double? maxDistance = null;
            // The distance is converted only when a value was entered. Otherwise it stays null and
            // is passed as a null Tolerance.
            if (maxDistanceParam.Value.HasValue)
                maxDistance = UnitConverter.ConvertUnitToSpatialReference(
                    maxDistanceParam.Value.Value, UnitCatalog.ToUnit(maxDistanceParam.SelectedUnits), outputCS);

            // Settings are copied from the parameters and the values computed above into the
            // properties the aligner reads.
            var aligner = new FeatureAligner
            {
                SourceLayer = inputDataSource.ToFeatureSource(),
                UseSelectedOnly = useInputSelection,
                TargetLayer = baselineDataSource.ToFeatureSource(),
                TargetIsValid = useBaselineSelection,
                SourceName = outTableName,
                ShapeFieldName = outputFeatureClassParameter.FeatureDatasetName,
                TargetName = outputWorkspace,
                Tolerance = maxDistance,
                SpatialReference = outputCS,
                IdFieldName = (useInputFieldName) ? inputIdFieldName : null
            };

            await aligner.ExecuteAsync(cancelTracker);

        }

        /// <summary>
        /// Restores saved values into the parameters. The base call runs first, and then the source
        /// choice and the field are set to the saved enum.
        /// </summary>
        public override void LoadParametersState()
        {

            base.LoadParametersState();
            ((EnumValueParameter<OutputCSSource>)Parameters[ParameterNames.OutputCSSource]).Value = OutputCSSourceValue;
            _currentOutputCSSource = OutputCSSourceValue;
            // The saved distance is applied only when the active map's spatial reference matches
            // the unit kind: angular units with a geographic map, linear units with a projected
            // map. With no active map, or a mismatch, the parameter keeps its current value.
            if (MaxDistance != null)
            {
                var maxDistanceParam = (LinearUnitParameter)Parameters[ParameterNames.MaxDistance];
                ArcGIS.Desktop.Mapping.MapView mapView = MapView.Active;
                SpatialReference sr = (mapView is null) ? null :
                    (mapView.Map is null) ? null :
                    mapView.Map.SpatialReference;
                maxDistanceParam.ApplySpatialReference(sr);
                if (sr is not null &&
                    ((sr.IsGeographic && UnitCatalog.AngularUnits.Contains(MaxDistance.Units)) ||
                     (sr.IsProjected && UnitCatalog.LinearUnits.Contains(MaxDistance.Units))))
                {
                    maxDistanceParam.Value = MaxDistance.Value;
                    maxDistanceParam.SelectedUnits = MaxDistance.Units;
                }
            }
            
            // The ID field's add flag and name are restored together, but only if a saved IdField
            // exists.
            if (IdField is not null)
            {
                var idFieldParam = (FieldParameter)Parameters[ParameterNames.IdFieldName];
                idFieldParam.AddField = IdField.Add;
                idFieldParam.Value = IdField.FieldName;
            }
            // A custom coordinate system is restored only when the saved choice is OTHER. Under
            // AS_INPUT, UpdateOutputCS supplies it from the input.
            if (OutputCSSourceValue == OutputCSSource.OTHER)
            {
                var outCS = (SpatialReferenceParameter)Parameters[ParameterNames.OutputCS];
                SetOutputCoordinateSystem(outCS);
            }

        }

        /// <summary>
        /// Copies the current parameter values into the properties. MaxDistance and IdField are
        /// created on first save so they are never null afterwards.
        /// </summary>
        public override void SaveParametersState()
        {

            base.SaveParametersState();

            var value = (EnumValueParameter<OutputCSSource>)Parameters[ParameterNames.OutputCSSource];
            OutputCSSourceValue = value.Value;
            if (MaxDistance == null)
            {
                MaxDistance = new MaxDistanceConfig();
            }
            var maxDistanceParam = (LinearUnitParameter)Parameters[ParameterNames.MaxDistance];
            // Both the amount, which may be null, and the selected unit are kept.
            // LoadParametersState later checks that unit against the map.
            MaxDistance.Value = maxDistanceParam.Value;
            MaxDistance.Units = maxDistanceParam.SelectedUnits;
            if (IdField == null)
            {
                IdField = new IdField();
            }
            var idFieldParam = (FieldParameter)Parameters[ParameterNames.IdFieldName];
            IdField.Add = idFieldParam.AddField;
            IdField.FieldName = idFieldParam.Value;
            // The WKT is saved only for OTHER. For AS_INPUT an empty string is stored, which makes
            // SetOutputCoordinateSystem fall back to the map.
            if (OutputCSSourceValue == OutputCSSource.OTHER)
            {
                var outputCSParam = (SpatialReferenceParameter)Parameters[ParameterNames.OutputCS];
                WellKnownText = EnvelopeExtractor.Unwrap<SpatialReference>(outputCSParam.SpatialReference).Wkt;
            }
            else
                WellKnownText = string.Empty;

        }

        #endregion


        #region Properties

        /// <summary>
        /// The source defaults to AS_INPUT, matching the value ConstructParameters gives.
        /// </summary>
        [CustomizableProperty(typeof(OutputCSSource), (int)OutputCSSource.AS_INPUT)]
        public OutputCSSource OutputCSSourceValue { get; set; }

        [CustomizableProperty(null, IsHidden = true)]
        public MaxDistanceConfig MaxDistance { get; set; }

        [CustomizableProperty(null, IsHidden = true)]
        public IdField IdField { get; private set; }

        /// <summary>
        /// WKT of the user-chosen output coordinate system, or empty when the source is AS_INPUT.
        /// </summary>
        [CustomizableProperty("", IsHidden = true)]
        public string WellKnownText { get; private set; }

        #endregion


        #region Private Methods

        /// <summary>
        /// Lets the shared helper derive the output feature class from the input features for this
        /// tool. The two false arguments are passed as they stand.
        /// </summary>
        private Task UpdateOutputFeatureClass()
        {
            var inFeaturesParameter = Parameters[ParameterNames.InputFeatures];
            var outputFCParameter = Parameters[ParameterNames.OutputFeatures];
            return LayerSourceHelpers.DispatchAsync(
                Name,
                outputFCParameter,
                inFeaturesParameter,
                false,
                false);
        }

        /// <summary>
        /// Runs when the input or the source choice changes. Under AS_INPUT it locks the parameter
        /// and fills it from the input. Under OTHER it unlocks the parameter and leaves its value
        /// as it is.
        /// </summary>
        private Task UpdateOutputCS()
        {

            var outputCSSourceParameter = (EnumValueParameter<OutputCSSource>)Parameters[ParameterNames.OutputCSSource];
            var outputCSParameter = (SpatialReferenceParameter)Parameters[ParameterNames.OutputCS];

            // Keeps the field in step with the parameter, and the switch below runs whether or not
            // the value changed.
            if (_currentOutputCSSource != outputCSSourceParameter.Value)
            {
                _currentOutputCSSource = outputCSSourceParameter.Value;
            }

            switch (outputCSSourceParameter.Value)
            {
                case OutputCSSource.AS_INPUT:
                    outputCSParameter.Enabled = false;
                    // The input's spatial reference is read again on every update, so changing the
                    // input updates the locked output coordinate system.
                    SpatialReference sr = ((SourceItemList)Parameters[ParameterNames.InputFeatures]).GetSpatialReference();
                    outputCSParameter.SpatialReference = sr.ObtainProxy();
                    break;
                // Whatever value was last shown stays in place, so the user starts editing from
                // it.
                case OutputCSSource.OTHER:
                    outputCSParameter.Enabled = true;
                    break;
            }

            return Task.CompletedTask;
            
        }

        /// <summary>
        /// Chooses the coordinate system to show under OTHER: the saved WKT if one exists,
        /// otherwise the active map's reference, otherwise null.
        /// </summary>
        private void SetOutputCoordinateSystem(SpatialReferenceParameter outputCSParameter)
        {
            ISpatialReference sr;
            if (!string.IsNullOrEmpty(WellKnownText))
            {
                sr = SpatialReferenceFactory.Instance.CreateFromWkt(WellKnownText);
            }
            else
            {
                // Needed when a saved WKT is empty. The active map's reference is tried, and
                // without a map or view the parameter is set to null.
                ArcGIS.Desktop.Mapping.MapView mapView = MapView.Active;
                SpatialReference mapSR = (mapView is null) ? null :
                    (mapView.Map is null) ? null :
                    mapView.Map.SpatialReference;
                sr = (mapSR is null) ? null : mapSR.ObtainProxy();
            }
            outputCSParameter.SpatialReference = sr;
        }
        #endregion

    }

    #endregion

}
