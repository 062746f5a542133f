/*
 * Defines a tool that takes point or multipoint features, an optional extent, an output polygon
 * feature class and an optional ID field, checks them, and passes them to EnvelopeSelectionTool.
 * ConstructParameters builds and links the four parameters. ValidateParameterInternal checks each
 * one as it changes, and for the input calls ValidateInputDataset, which counts points and needs
 * at least two. Execute reads the same parameters, records usage statistics, falls back to the
 * input's own extent when none is given, and packs everything into SelectionParameters.
 * SaveParametersState and LoadParametersState copy the ID field settings between the parameter and
 * the IdField property.
 */
using System;
using System.Threading.Tasks;
using ArcGIS.Core.Data;
using ArcGIS.Core.Geometry;
using ArcGIS.Desktop.Framework.Threading.Tasks;
using SoldeVik.TelroDor.Core;
using SoldeVik.TelroDor.Core.Customization_old;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Objects.Geometry;
using SoldeVik.TelroDor.Parameters;
using SoldeVik.TelroDor.Tools.Statistics;
using SoldeVik.TelroDor.Logging;
using Envelope = ArcGIS.Core.Geometry.Envelope;
using GeometryType = SoldeVik.TelroDor.Objects.Geometry.GeometryType;

namespace SoldeVik.TelroDor.Tools.BuildThiessenPolygons
{
    [Customizable(CustomizableAttribute.CustomizationGroup.Components)]
    public sealed class BuildThiessenPolygonsTool : ToolBase
    {
        /// <summary>
        /// These names are used both to build the collection in ConstructParameters and to look
        /// parameters up by key, so a changed value must stay the same in both places.
        /// </summary>
        public static class ParameterNames
        {
            public const string InputFeatures = "in_features";
            public const string OutputFeatureClass = "out_feature_class";
            public const string Extent = "extent";
            public const string IdFieldName = "id_field_name";
        }

        /// <summary>
        /// Each accessor casts the entry stored under its key to the type ConstructParameters
        /// created for it, so a type changed there must also change here.
        /// </summary>
        public SourceItemList InputFeaturesParameter =>
            (SourceItemList)Parameters[ParameterNames.InputFeatures];

        public OutputFeatureClassParameter OutputFeatureClassParameter =>
            (OutputFeatureClassParameter)Parameters[ParameterNames.OutputFeatureClass];

        public EnvelopeParameter ExtentParameter =>
            (EnvelopeParameter)Parameters[ParameterNames.Extent];

        public FieldParameter IdFieldParameter =>
            (FieldParameter)Parameters[ParameterNames.IdFieldName];

        /// <summary>
        /// Passed to LayerSourceHelpers.DispatchAsync by UpdateOutputFeatureClass when the output
        /// parameter refreshes.
        /// </summary>
        public const string ToolNameToGenerateDefaultPath = "ThiessenPolygons";

        public override IParameterCollection ConstructParameters()
        {
            var inputOptions = new DatasetOptions();
            inputOptions.DatasetType = XtDatasetType.FeatureClass;
            // Only point and multipoint feature classes are offered as input, which matches the
            // point counting in ValidateInputDataset.
            inputOptions.GeometryTypes = new[] { GeometryType.Point, GeometryType.Multipoint };

            var inputFeatures = new SourceItemList(
                Name,
                ParameterNames.InputFeatures,
                inputOptions,
                ParameterType.Required,
                false);

            var extent = new EnvelopeParameter(
                Name,
                ParameterNames.Extent,
                ParameterType.Optional,
                ParameterDirection.Input);

            // Links the optional extent to the input features parameter.
            inputFeatures.AddHostParameter(extent);

            var outputFeatureClass = new OutputFeatureClassParameter(
                Name,
                ParameterNames.OutputFeatureClass,
                ParameterType.Required);
            // The output is always created as a polygon feature class, whatever the input
            // geometry.
            outputFeatureClass.SetGeometryType(GeometryType.Polygon);

            // The output depends on the input, and UpdateOutputFeatureClass runs whenever the
            // output parameter updates.
            outputFeatureClass.AddHostParameter(inputFeatures);
            outputFeatureClass.AddUpdateHandler(UpdateOutputFeatureClass);

            var idField = new FieldParameter(
                Name,
                ParameterNames.IdFieldName,
                ParameterType.Optional,
                ParameterDirection.Input);

            // The ID field is hosted by both input and output, so it can be checked against either
            // side in ValidateOidFields.
            idField.AddHostParameter(inputFeatures);
            idField.AddHostParameter(outputFeatureClass);

            // The order of addition is the order of the parameters in the collection.
            var parameters = new NamedItemCollection();
            parameters.Add(inputFeatures);
            parameters.Add(extent);
            parameters.Add(outputFeatureClass);
            parameters.Add(idField);
            return parameters;
        }

        /// <summary>
        /// Defaults to true and reaches EnvelopeSelectionTool as FilterEnabled.
        /// </summary>
        [CustomizableProperty(true)]
        public bool ExpandExtent { get; set; }

        /// <summary>
        /// Holds the ID field's enabled flag and name between SaveParametersState and
        /// LoadParametersState; it has a private setter.
        /// </summary>
        [CustomizableProperty(null, IsHidden = true)]
        public IdField IdField { get; private set; }

        [CustomizableProperty(false, IsHidden = true)]
        public bool UseExtent { get; set; }

        protected override async Task<IMessageLog> ValidateParameterInternal(IMessageLog result, IParameter param)
        {
            switch (param.Name)
            {
                case ParameterNames.InputFeatures:
                    // If a critical error is already logged, the costly dataset scan is skipped.
                    if (result.HasError(ErrorSeverity.Critical) || result.HasError(ErrorSeverity.Critical))
                    {
                        break;
                    }
                    // ValidateInputDataset returns either a message text or an empty string, and
                    // that text is logged with High severity.
                    var inputDataset = await ValidateInputDataset();
                    result.AddError(inputDataset, ErrorSeverity.High);
                    break;

                case ParameterNames.Extent:
                    var envelope = EnvelopeExtractor.Unwrap<Envelope>(((EnvelopeParameter)param).Extent);
                    // Without a spatial reference the tolerance falls back to 1e-10. For example,
                    // an extent around a single point has width 0, which is below any tolerance,
                    // so it is rejected.
                    var tolerance = envelope?.SpatialReference?.XYTolerance ?? 1e-10;
                    if (envelope == null || envelope.IsEmpty || envelope.Width < tolerance || envelope.Height < tolerance)
                    {
                        result.AddError(Properties.Resources.ErrorInvalidExtent, ErrorSeverity.High);
                    }
                    break;

                case ParameterNames.OutputFeatureClass:
                    // The output is checked for compatibility with the input features, not on its
                    // own.
                    var isOutputValid = await LayerSourceHelpers.AreSourcesCompatibleAsync(Parameters[ParameterNames.InputFeatures], param);
                    if (!isOutputValid)
                    {
                        result.AddError(Properties.Resources.ErrorOutputFeatureClassIsInvalid, ErrorSeverity.High);
                    }
                    break;

                case ParameterNames.IdFieldName:
                    // Checks the chosen ID field against the input sources and the output dataset.
                    ParameterValidator.ValidateOidFields(
                        result,
                        (FieldParameter)param,
                        (IDataSourceCollection2)Parameters[ParameterNames.InputFeatures],
                        (IDatasetSource)Parameters[ParameterNames.OutputFeatureClass],
                        null,
                        true);
                    break;
            }
            return result;
        }

        public override async Task Execute(IParameterCollection parameters, ICancelTracker trackCancel = null, OptionSet options = null, IToolMessages messages = null)
        {
            var inputDataSourceParameter = (SourceItemList)parameters[ParameterNames.InputFeatures];
            // Only the first entry of the input list is used.
            var inputDataSource = inputDataSourceParameter.FirstEntry;
            var inputFeatureSource = inputDataSource.ToFeatureSource();

            // This reads as (options enabled) OR (parameter asks for the selection). Either way,
            // the selection is used only if HasSelection confirms one exists. A request with no
            // selected rows falls back to all rows.
            var useInputSelection = options != null && options.Enabled ||
                                    inputDataSourceParameter.UseSelection;
            if (useInputSelection)
            {
                useInputSelection = await inputDataSourceParameter.HasSelection.GetValueAsync();
            }

            var outputFeatureClass = (OutputFeatureClassParameter)parameters[ParameterNames.OutputFeatureClass];

            var outputFeatureClassWorkspace = outputFeatureClass.Workspace;

            var outputFeatureClassName = outputFeatureClass.DatasetName;

            var outputFeatureClassPath = outputFeatureClass.Location;

            // The statistics calls run on the queued worker thread.
            await QueuedTask.Run(() =>
            {
                ParameterStatistics.SetInputDatastoreType(inputDataSourceParameter, Name);
                ParameterStatistics.SetInputRowsCount(inputDataSourceParameter, Name, useInputSelection);
                ParameterStatistics.SetOutputDatastoreType(outputFeatureClass, Name);
            });

            var idField = (FieldParameter)parameters[ParameterNames.IdFieldName];
            var idFieldName = idField.Value;
            // The source ID field is added only when the parameter is enabled and a name is filled
            // in. An enabled parameter with an empty name adds nothing.
            var useNonZeroBasedIds = idField.Enabled && !string.IsNullOrEmpty(idFieldName);

            StatisticsManager.SetValue(Name, StatisticsPropertyType.AddInputIdField, useNonZeroBasedIds);

            var tempExtent = ExtentParameter.Extent;
            var extent = EnvelopeExtractor.Unwrap<Envelope>(tempExtent);
            // useExtent records whether the user gave an extent, before any fallback replaces it.
            var useExtent = !extent.IsNullOrEmpty();

            if (!useExtent)
            {
                // With no usable extent, the extent is taken from the input source, honouring the
                // selection, on the queued worker thread.
                extent = await QueuedTask.Run(() => InstanceHolder37411.GetExtent(inputFeatureSource, useInputSelection, null, false));
            }

            StatisticsManager.SetValue(Name, StatisticsPropertyType.UseExtent, useExtent);
            // The extent here is always either the user's extent or the computed one. ExpandExtent
            // is passed as FilterEnabled, and the ID settings as AddSourceIdField and
            // SourceIdFieldName.
            var arg = new SelectionParameters
            {
                FeatureSource = inputFeatureSource,
                UseSelection = useInputSelection,
                WorkspacePath = outputFeatureClassWorkspace,
                Name = outputFeatureClassName,
                FeatureDatasetName = outputFeatureClass.FeatureDatasetName,
                Extent = extent,
                FilterEnabled = ExpandExtent,
                AddSourceIdField = useNonZeroBasedIds,
                SourceIdFieldName = idFieldName
            };

            // Cancellation is handled through trackCancel inside EnvelopeSelectionTool.
            await new EnvelopeSelectionTool(arg).ExecuteAsync(trackCancel);
        }

        public override void SaveParametersState()
        {
            // The base state is saved first, then the ID field's enabled flag and name are written
            // into IdField.
            base.SaveParametersState();
            var idFieldParameter = (FieldParameter)Parameters[ParameterNames.IdFieldName];
            IdField.Add = idFieldParameter.Enabled;
            IdField.FieldName = idFieldParameter.Value;
        }

        public override void LoadParametersState()
        {
            base.LoadParametersState();
            var idFieldParameter = (FieldParameter)Parameters[ParameterNames.IdFieldName];
            // The value is restored before the enabled flag, the reverse of the save order.
            idFieldParameter.Value = IdField.FieldName;
            idFieldParameter.Enabled = IdField.Add;
        }

        private Task UpdateOutputFeatureClass()
        {
            var inputFeatures = Parameters[ParameterNames.InputFeatures];
            var outputFeatureClass = Parameters[ParameterNames.OutputFeatureClass];
            // The two false arguments are passed unchanged to DispatchAsync.
            return LayerSourceHelpers.DispatchAsync(ToolNameToGenerateDefaultPath, outputFeatureClass, inputFeatures, false, false);
        }

        private async Task<string> ValidateInputDataset()
        {
            var d = InputFeaturesParameter;
            // An empty or failed input returns an empty string, so this check adds no message for
            // it.
            if (d.IsEmpty2)
            {
                return string.Empty;
            }
            var inputDataSource = d.FirstEntry;
            if (inputDataSource == null || inputDataSource is FailedDataSource)
            {
                return string.Empty;
            }
            var inputFeatureSource = inputDataSource.ToFeatureSource();
            if (inputFeatureSource == null)
            {
                // A source that cannot be turned into a feature source gives an error, unlike a
                // missing entry.
                return Properties.Resources.ErrorCouldNotGetDataset;
            }
            // The same two-step selection check as in Execute, but without the options override.
            var useInputSelection = d.UseSelection;
            if (useInputSelection)
            {
                useInputSelection = await d.HasSelection.GetValueAsync();
            }
            var tempExtent = this.ExtentParameter.Extent;
            var extent = EnvelopeExtractor.Unwrap<Envelope>(tempExtent);
            SpatialQueryFilter spatialFilter = null;
            // Only a non-empty extent with positive width and height becomes a spatial filter. A
            // zero-width extent means every feature is counted.
            if (!extent.IsNullOrEmpty() && extent.Width > 0.0 && extent.Height > 0.0)
            {
                var spatialReference = inputFeatureSource.GetSpatialReference();
                if (spatialReference != null)
                {
                    // The extent is projected into the input's spatial reference when one exists,
                    // so the intersection test compares matching coordinates.
                    extent = extent.ProjectTo(spatialReference);
                }
                spatialFilter = new SpatialQueryFilter
                {
                    FilterGeometry = extent,
                    SpatialRelationship = SpatialRelationship.Intersects,
                    SubFields = inputFeatureSource.GetGeometryFieldName()
                };
            }
            try
            {
                // The query combines the optional extent filter with the optional selection, and
                // the cursor walks the rows that match.
                var tableDef = new FeatureQuery();
                tableDef.Source = inputFeatureSource;
                tableDef.Filter = spatialFilter;
                tableDef.UseSelection = useInputSelection;
                long rowCount = 0L;
                var featureCursor = tableDef.OpenCursor(null, out rowCount);
                try
                {
                    if (featureCursor == null)
                    {
                        return Properties.Resources.ErrorCouldNotGetDataset;
                    }
                    var featureCount = 0;
                    // Counting stops as soon as two points are found or a row is not a Feature, so
                    // large inputs are not read in full.
                    while (featureCursor.MoveNext())
                    {
                        // The check runs before the current row is counted, so reaching two ends
                        // the loop on the next row.
                        if (featureCursor.Current is not ArcGIS.Core.Data.Feature featureCur || featureCount >= 2)
                        {
                            break;
                        }
                        try
                        {
                            // Null or empty shapes add nothing, and shapes that throw while being
                            // read are skipped silently.
                            var shape = featureCur.GetShape();
                            if (!shape.IsNullOrEmpty())
                            {
                                if (shape.GeometryType == ArcGIS.Core.Geometry.GeometryType.Multipoint)
                                {
                                    // A multipoint counts each of its points. For example, one
                                    // multipoint with 3 points gives a count of 3 and passes
                                    // alone, while two rows where one has an empty shape give 1
                                    // and fail.
                                    featureCount += ((ArcGIS.Core.Geometry.Multipoint)shape).PointCount;
                                }
                                else
                                {
                                    featureCount++;
                                }
                            }
                        }
                        catch
                        {
                        }
                    }
                    if (featureCount < 2)
                    {
                        // With an extent filter, the message says too few features fall within the
                        // extent; otherwise it says the input has too few features.
                        return (spatialFilter != null) ? Properties.Resources.InputToToolNeedsMoreThanOneCoincidentFeature : Properties.Resources.InputToToolNeedsMoreThanOneFeature;
                    }
                }
                finally
                {
                    // The cursor is disposed on every path out of the loop, including the early
                    // return.
                    if (featureCursor != null)
                    {
                        featureCursor.Dispose();
                    }
                }
            }
            catch (Exception ex)
            {
                // Any error while querying is logged and reported as the same "could not get
                // dataset" message.
                Log.Error(ex, Properties.Resources.ErrorCouldNotGetDataset);
                return Properties.Resources.ErrorCouldNotGetDataset;
            }
            return string.Empty;
        }
    }
}
