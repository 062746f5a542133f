/*
 * Turns point or multipoint features into a polygon output feature class, using a numeric field as
 * the weight. ConstructParameters builds six linked parameters, and Validate checks each one by
 * name as it changes. Execute reads the values, records usage statistics, works out an extent and
 * passes everything as a WeightSettings to SpatialFeatureExporter. SaveParametersState and
 * LoadParametersState keep the id field choice in the IdField property, which is separate from the
 * base parameter state.
 */
using System;
using System.Threading.Tasks;
using ArcGIS.Core.Data;
using ArcGIS.Core.Geometry;
using ArcGIS.Desktop.Framework.Threading.Tasks;
using SoldeVik.TelroDor.Core;
using SoldeVik.TelroDor.Core.Customization_old;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Logging;
using SoldeVik.TelroDor.Objects.Geometry;
using SoldeVik.TelroDor.Parameters;
using SoldeVik.TelroDor.Tools.Statistics;
using SoldeVik.TelroDor.UI.ViewModels;
using Envelope = ArcGIS.Core.Geometry.Envelope;
using GeometryType = SoldeVik.TelroDor.Objects.Geometry.GeometryType;

namespace SoldeVik.TelroDor.Tools.WeightedThiessenPolygons
{
    [Customizable(CustomizableAttribute.CustomizationGroup.Components)]
    public sealed class WeightedThiessenPolygonsTool : ToolBase
    {
        /// <summary>
        /// Hides the base ParameterNames, and its keys index this.Parameters. Each key must match
        /// the name given to the matching constructor in ConstructParameters, or the casting
        /// accessors below fail.
        /// </summary>
        public new static class ParameterNames
        {
            /// <summary>
            /// Name of the parameter containing the feature source.
            /// </summary>
            public const string InputFeatures = "in_features";

            /// <summary>
            /// Name of the parameter containing the output feature class name and path.
            /// </summary>
            public const string OutputFeatureClass = "out_feature_class";

            /// <summary>
            /// Name of the parameter containing the extent.
            /// </summary>
            public const string Extent = "extent";

            /// <summary>
            /// Name of the parameter containing the name of the field to use to weight the tessellation.
            /// </summary>
            public const string WeightByField = "weight_by_field";

            /// <summary>
            /// Key of the linear unit parameter whose value Execute passes to the exporter as
            /// WeightSettings.Weight.
            /// </summary>
            public const string Densify = "densify";

            /// <summary>
            /// Key of the optional field parameter that asks for the source id to be copied into
            /// the output.
            /// </summary>
            public const string IdFieldName = "id_field_name";
        }

        #region Parameters

        /// <summary>
        /// These accessors cast without checking, so they assume the collection built by
        /// ConstructParameters.
        /// </summary>
        public SourceItemList InputFeaturesParameter => (SourceItemList)this.Parameters[ParameterNames.InputFeatures];

        public OutputFeatureClassParameter OutputFeatureClassParameter => (OutputFeatureClassParameter)this.Parameters[ParameterNames.OutputFeatureClass];

        public EnvelopeParameter ExtentParameter => (EnvelopeParameter)this.Parameters[ParameterNames.Extent];

        public FieldSelector WeightByFieldParameter => (FieldSelector)this.Parameters[ParameterNames.WeightByField];

        public LinearUnitParameter DensifyValueParameter => (LinearUnitParameter)this.Parameters[ParameterNames.Densify];

        [CustomizableProperty(false, IsHidden = true)]
        public bool UseExtent { get; set; } = false;

        /// <summary>
        /// Filled by SaveParametersState and read back by LoadParametersState; it stays null until
        /// the first save.
        /// </summary>
        [CustomizableProperty(null, IsHidden = true)]
        public IdField IdField { get; private set; }

        public FieldParameter IdFieldParameter => (FieldParameter)this.Parameters[ParameterNames.IdFieldName];

        /// <summary>
        /// Passed to the exporter as WeightSettings.FilterEnabled.
        /// </summary>
        [CustomizableProperty(true)]
        public bool ExpandExtent { get; set; }

        #endregion

        /// <summary>
        /// Name of the tool to generate the default output path.
        /// </summary>
        public const string ToolNameToGenerateDefaultPath = "WeightedThiessenPolygons";

        /// <summary>
        /// Builds the parameters and links them through host parameters and update handlers; the
        /// returned collection holds them in this order.
        /// </summary>
        public override IParameterCollection ConstructParameters()
        {
            // Only feature classes with point or multipoint geometry are offered as input.
            SourceItemList inputFeaturesParameter = new SourceItemList(this.Name, ParameterNames.InputFeatures, new DatasetOptions
            {
                DatasetType = XtDatasetType.FeatureClass,
                GeometryTypes = new GeometryType[] { GeometryType.Point, GeometryType.Multipoint }
            }, ParameterType.Required, false);

            OutputFeatureClassParameter outputFeatureClassParameter = new OutputFeatureClassParameter(this.Name, ParameterNames.OutputFeatureClass, ParameterType.Required)
            {
                Geometry = GeometryType.Polygon
            };
            // UpdateOutputFeatureClass works out the default output from this tool's path name and
            // the input features.
            outputFeatureClassParameter.AddHostParameter(inputFeaturesParameter);
            outputFeatureClassParameter.AddUpdateHandler(UpdateOutputFeatureClass);

            EnvelopeParameter extentParameter = new EnvelopeParameter(this.Name, ParameterNames.Extent, ParameterType.Optional, ParameterDirection.Input);
            // The direction is reversed here: the extent parameter is made a host of the input,
            // while the later parameters take the input as their host.
            inputFeaturesParameter.AddHostParameter(extentParameter);

            FieldSelector weightByFieldParameter = new FieldSelector(this.Name, ParameterNames.WeightByField, ParameterType.Required, ParameterDirection.Input);
            // The weight field can only be a numeric field of the input.
            weightByFieldParameter.AddFilters(FieldFilterBase.Numeric);
            weightByFieldParameter.AddHostParameter(inputFeaturesParameter);

            // Defaults to 0, and Execute also uses 0 when the value is null.
            LinearUnitParameter densifyValueParameter = new LinearUnitParameter(this.Name, ParameterNames.Densify, ParameterType.Optional, ParameterDirection.Input)
            {
                Value = 0d
            };
            densifyValueParameter.AddHostParameter(inputFeaturesParameter);
            densifyValueParameter.AddHostParameter(outputFeatureClassParameter);
            // UpdateUnits keeps the unit parameter in line with the input's spatial reference.
            densifyValueParameter.AddUpdateHandler(UpdateUnits);

            FieldParameter idFieldParameter = new FieldParameter(this.Name, ParameterNames.IdFieldName, ParameterType.Optional, ParameterDirection.Input);
            idFieldParameter.AddHostParameter(inputFeaturesParameter);
            idFieldParameter.AddHostParameter(outputFeatureClassParameter);

            return new NamedItemCollection()
            {
                inputFeaturesParameter,
                outputFeatureClassParameter,
                extentParameter,
                weightByFieldParameter,
                densifyValueParameter,
                idFieldParameter
            };
        }

        /// <summary>
        /// Passes the tool name together with the output and input parameters to
        /// LayerSourceHelpers.DispatchAsync and returns its task.
        /// </summary>
        private Task UpdateOutputFeatureClass()
        {
            IParameter outputFeatureClassParameter = this.Parameters[ParameterNames.OutputFeatureClass];
            IParameter inputFeaturesParameter = this.Parameters[ParameterNames.InputFeatures];
            return LayerSourceHelpers.DispatchAsync(ToolNameToGenerateDefaultPath, outputFeatureClassParameter, inputFeaturesParameter, false, false);
        }

        /// <summary>
        /// Reads the spatial reference from the input features each time it runs and applies it to
        /// the densify parameter. The work is synchronous, so it returns an already completed task.
        /// </summary>
        private Task UpdateUnits()
        {
            LinearUnitParameter parameter = (LinearUnitParameter)this.Parameters[ParameterNames.Densify];
            SpatialReference spatialReferenceValue = ((SourceItemList)this.Parameters[ParameterNames.InputFeatures]).GetSpatialReference();
            parameter.ApplySpatialReference(spatialReferenceValue);
            return Task.CompletedTask;
        }

        /// <summary>
        /// Routes validation by parameter name; the weight and densify parameters match no branch,
        /// so the log comes back unchanged for them.
        /// </summary>
        private async Task<IMessageLog> Validate(IMessageLog result, IParameter param)
        {
            string name = param.Name;
            #region Input Features
            if (name == ParameterNames.InputFeatures)
            {
                // When a high or critical error is already logged, the input is not opened again
                // to count points.
                if (result.HasError(ErrorSeverity.High) || result.HasError(ErrorSeverity.Critical))
                    return result;

                // ValidateInputDataset returns an empty string when it has nothing to report.
                result.AddError(await ValidateInputDataset(), ErrorSeverity.Unspecified);
            }
            #endregion
            #region Extent
            else if (name == ParameterNames.Extent)
            {
                ValidateExtent(result, param);
            }
            #endregion
            #region Output Feature Class
            else if (name == ParameterNames.OutputFeatureClass)
            {
                result.AddError(await ValidateOutputDataset(), ErrorSeverity.Unspecified);
            }
            #endregion
            #region Id Field
            else if (name == ParameterNames.IdFieldName)
            {
                // Checks the chosen id field against both the input and the output dataset.
                ParameterValidator.ValidateOidFields(result, (FieldParameter)param,
                    (IDataSourceCollection2)this.Parameters[ParameterNames.InputFeatures],
                    (IDatasetSource)this.Parameters[ParameterNames.OutputFeatureClass], null, true);
            }
            #endregion
            return result;
        }

        protected override async Task<IMessageLog> ValidateParameterInternal(IMessageLog result, IParameter param)
        {
            return await Validate(result, param);
        }

        /// <summary>
        /// Gathers the parameter values, records statistics and runs the export; the cancel tracker
        /// is passed on to the exporter.
        /// </summary>
        public override async Task Execute(IParameterCollection parameters, ICancelTracker trackCancel = null, OptionSet options = null, IToolMessages messages = null)
        {
            SourceItemList inputDataSourceParameter = (SourceItemList)parameters[ParameterNames.InputFeatures];
            IDataSource inputDataSource = inputDataSourceParameter.FirstEntry;
            FeatureSource featureSource = inputDataSource.ToFeatureSource();
            // The selection is used only when the option is on and the input really has a
            // selection.
            bool useSelection = inputDataSourceParameter.UseSelection && await inputDataSourceParameter.HasSelection.GetValueAsync();

            OutputFeatureClassParameter outputFeatureClassParameter = (OutputFeatureClassParameter)parameters[ParameterNames.OutputFeatureClass];
            string outputWorkspacePath = outputFeatureClassParameter.Workspace;
            string outputDatasetName = outputFeatureClassParameter.DatasetName;
            string outputFeatureDatasetName = outputFeatureClassParameter.FeatureDatasetName;

            // Statistics about the input and output data stores and the input row count are
            // collected on the QueuedTask thread.
            await QueuedTask.Run(() =>
            {
                ParameterStatistics.SetInputDatastoreType(inputDataSourceParameter, Name);
                ParameterStatistics.SetInputRowsCount(inputDataSourceParameter, Name, useSelection);
                ParameterStatistics.SetOutputDatastoreType(outputFeatureClassParameter, Name);
            });

            string weightFieldName = ((FieldSelector)parameters[ParameterNames.WeightByField]).SelectedFieldName;
            FieldParameter idFieldParameter = (FieldParameter)parameters[ParameterNames.IdFieldName];
            string idFieldName = idFieldParameter.ValueAsText;
            // The source id is copied only when the id parameter is enabled and names a field.
            bool addInputIdField = idFieldParameter.Enabled && !string.IsNullOrEmpty(idFieldName);
            StatisticsManager.SetValue(this.Name, StatisticsPropertyType.AddInputIdField, addInputIdField);

            var extentValue = ((EnvelopeParameter)this.Parameters[ParameterNames.Extent]).Extent;
            Envelope extent = extentValue == null ? null : EnvelopeExtractor.Unwrap<Envelope>(extentValue);
            // With no usable extent, one is computed from the feature source, honouring the
            // selection. useExtent stays false, so the statistics show that the user gave no
            // extent.
            bool useExtent = !extent.IsNullOrEmpty();
            if (!useExtent)
                extent = await QueuedTask.Run(() => InstanceHolder37411.GetExtent(featureSource, useSelection, null, false));
            StatisticsManager.SetValue(this.Name, StatisticsPropertyType.UseExtent, useExtent);

            double? densifyValue = ((LinearUnitParameter)parameters[ParameterNames.Densify]).Value;

            // Gathers all the export inputs. The extent is always set here, either the user's own
            // or the computed one.
            WeightSettings settings = new WeightSettings
            {
                FeatureSource = featureSource,
                UseSelection = useSelection,
                WorkspacePath = outputWorkspacePath,
                Name = outputDatasetName,
                FeatureDatasetName = outputFeatureDatasetName,
                WeightFieldName = weightFieldName,
                Extent = extent,
                FilterEnabled = this.ExpandExtent,
                Weight = densifyValue.GetValueOrDefault(0d),
                AddSourceIdField = addInputIdField,
                SourceIdFieldName = idFieldName
            };
            // The exporter does all the geometry work and writes the output; the tool finishes
            // when it completes.
            await new SpatialFeatureExporter(settings).ExecuteAsync(trackCancel);
        }

        /// <summary>
        /// Saves the base state first, then creates IdField on first use and copies in the id
        /// field's enabled flag and text.
        /// </summary>
        public override void SaveParametersState()
        {
            base.SaveParametersState();
            FieldParameter idFieldParameter = (FieldParameter)this.Parameters[ParameterNames.IdFieldName];
            this.IdField ??= new IdField();
            this.IdField.Add = idFieldParameter.Enabled;
            this.IdField.FieldName = idFieldParameter.ValueAsText;
        }

        /// <summary>
        /// With no saved IdField, the id parameter is disabled and its text set to null.
        /// </summary>
        public override void LoadParametersState()
        {
            base.LoadParametersState();
            FieldParameter idFieldParameter = (FieldParameter)this.Parameters[ParameterNames.IdFieldName];
            idFieldParameter.Enabled = this.IdField?.Add ?? false;
            idFieldParameter.ValueAsText = this.IdField?.FieldName;
        }

        #region Validate Input Dataset
        /// <summary>
        /// Returns a message when the input can't be read or has fewer than two points; otherwise
        /// it returns an empty string. An empty or failed source also returns an empty string, so
        /// nothing is reported here.
        /// </summary>
        private async Task<string> ValidateInputDataset()
        {
            SourceItemList inputFeatures = (SourceItemList)this.Parameters[ParameterNames.InputFeatures];
            if (inputFeatures.IsEmpty2)
            {
                return string.Empty;
            }

            IDataSource dataSource = inputFeatures.FirstEntry;
            if (dataSource == null || dataSource is FailedDataSource)
            {
                return string.Empty;
            }

            FeatureSource featureSource = dataSource.ToFeatureSource();
            if (featureSource == null)
                return Properties.Resources.FailedToReadWeightedThiessenPolygonsToolInputFeatures;

            bool useSelection = inputFeatures.UseSelection && await inputFeatures.HasSelection.GetValueAsync();

            var extentValue = ((EnvelopeParameter)this.Parameters[ParameterNames.Extent]).Extent;
            Envelope extent = extentValue == null ? null : EnvelopeExtractor.Unwrap<Envelope>(extentValue);
            SpatialQueryFilter filter = null;
            // Counting is limited to a user extent only when that extent has positive width and
            // height. The extent is projected into the source's spatial reference unless that
            // reference is unknown.
            if (!extent.IsNullOrEmpty() && extent.Width > 0d && extent.Height > 0d)
            {
                var spatialReference = featureSource.SpatialReference;
                if (!spatialReference.IsUnknown)
                    extent = extent.ProjectTo(spatialReference);

                // Only the geometry field is fetched, because only shapes are counted.
                filter = new SpatialQueryFilter
                {
                    FilterGeometry = extent,
                    SpatialRelationship = SpatialRelationship.Intersects,
                    SubFields = featureSource.GetGeometryFieldName()
                };
            }

            try
            {
                FeatureQuery query = new FeatureQuery
                {
                    Source = featureSource,
                    UseSelection = useSelection,
                    Filter = filter
                };
                long count = 0;
                using (RowCursor cursor = query.OpenCursor(null, out count))
                {
                    if (cursor == null)
                        return Properties.Resources.FailedToReadWeightedThiessenPolygonsToolInputFeatures;

                    int pointCount = 0;
                    // The scan stops at the first row that is not a feature, or once at least two
                    // points are counted. For example, two single points give 1 then 2 and then
                    // stop, and one multipoint with 5 points gives 5 and stops at the next row.
                    while (cursor.MoveNext())
                    {
                        Feature feature = cursor.Current as Feature;
                        if (feature == null || pointCount >= 2)
                            break;

                        // If reading a shape throws, that feature is skipped and not counted, and
                        // the scan goes on.
                        try
                        {
                            var shape = feature.GetShape();
                            if (!shape.IsNullOrEmpty())
                            {
                                if (shape.GeometryType == ArcGIS.Core.Geometry.GeometryType.Multipoint)
                                    pointCount += shape.PointCount;
                                else
                                    pointCount++;
                            }
                        }
                        catch
                        {
                        }
                    }

                    // The message says whether the shortage was inside the extent or across the
                    // whole input.
                    if (pointCount < 2)
                        return filter != null
                            ? Properties.Resources.WeightedThiessenPolygonsToolNotEnoughPointsInExtent
                            : Properties.Resources.WeightedThiessenPolygonsToolNotEnoughPoints;
                }
            }
            catch (Exception ex)
            {
                // Any failure to query is logged and reported as an unreadable input, not thrown.
                Log.Error(ex, nameof(ValidateInputDataset));
                return Properties.Resources.FailedToReadWeightedThiessenPolygonsToolInputFeatures;
            }

            return string.Empty;
        }
        #endregion

        #region Validate Extent
        /// <summary>
        /// The tolerance is the envelope's XY tolerance, or 1e-10 without a spatial reference. A
        /// null or empty envelope fails, as does a width or height below the tolerance; with a
        /// tolerance of 0.001, a width of 0.0005 gives the error.
        /// </summary>
        private void ValidateExtent(IMessageLog result, IParameter param)
        {
            var envelope = EnvelopeExtractor.Unwrap<Envelope>(((EnvelopeParameter)param).Extent);
            double tolerance = envelope?.SpatialReference?.XYTolerance ?? 1e-10;
            if (envelope == null || envelope.IsEmpty || envelope.Width < tolerance || envelope.Height < tolerance)
                result.AddError(Properties.Resources.InvalidWeightedThiessenPolygonsToolParameterValueExtent, ErrorSeverity.Unspecified);
        }
        #endregion

        #region Validate Output Dataset
        /// <summary>
        /// Returns a message when LayerSourceHelpers finds the input and output incompatible, and
        /// an empty string otherwise.
        /// </summary>
        private async Task<string> ValidateOutputDataset()
        {
            if (!await LayerSourceHelpers.AreSourcesCompatibleAsync(this.InputFeaturesParameter, this.OutputFeatureClassParameter))
                return Properties.Resources.InvalidWeightedThiessenPolygonsToolParameterValueOutputFeatureClass;
            return string.Empty;
        }
        #endregion
    }
}
